/*
 * Wraps one DataRow of employment-model data as a typed object, each property read and written by
 * inherited helpers under a column named "pl" plus the property name. Twelve decimal properties,
 * ten weekly figures and two monthly day counts, pass every assigned value through GetRoundedValue
 * with the property's name before storing it. WorkSystem and EmplSystem are nullable enums.
 * CreateRules requires nineteen properties to be non-null and caps three string lengths.
 * InitDefaultValues fills ten of those nineteen, leaving Code, Description, PakiID and six weekly
 * figures for the caller to set before the rules pass.
 */
namespace Britetor.Data.DataObjects {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using DalreTix.Base.DataObjects;
    using DalreTix.Base;
    #endregion Using Directives

    /// <summary >
    /// Employment model
    /// </summary >
    public class plEmploymentModelDataObject : slDataObject {

        #region Constructor

        /// <summary>
        /// Passes the row and context to the base constructor; the class holds no fields of its
        /// own, so all state goes through inherited members.
        /// </summary>
        public plEmploymentModelDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row,dataObjectContext) {
        }

        #endregion

        #region Properties

        /// <summary >
        /// ID
        /// </summary >
        public string ID {
            get {
                // Getter and setter must name the same column, plID; the setter also passes "ID"
                // as the property name.
                return GetRawValue< string >("plID");
            }
            set {
                SetRawValueString("plID", "ID", value);
            }
        }

	
        /// <summary >
        /// RevNum
        /// </summary >
        public System.Nullable< int > RevNum {
            get {
                // Required by CheckNull_RevNum; InitDefaultValues sets 1 so a new model passes.
                return GetRawValue< System.Nullable<int> >("plRevNum");
            }
            set {
                SetRawValueNullable< Int32 >("plRevNum", "RevNum", value);
            }
        }

	
        /// <summary >
        /// Code
        /// </summary >
        public string Code {
            get {
                // Code has both a null rule and a 50-character length rule, and no default, so a
                // new model fails CheckNull_Code until it is set.
                return GetRawValue< string >("plCode");
            }
            set {
                SetRawValueString("plCode", "Code", value);
            }
        }

	
        /// <summary >
        /// Description
        /// </summary >
        public string Description {
            get {
                // Here Description must be non-null as well as at most 100 characters, unlike in
                // plEmplProgrammesDataObject, where null is allowed.
                return GetRawValue< string >("plDescription");
            }
            set {
                SetRawValueString("plDescription", "Description", value);
            }
        }

	
        /// <summary >
        /// WorkSystem
        /// </summary >
		/// <remarks>
		///	<para>Indefinite</para>
		///	<para>Fixed Term</para>
		///	<para>Project Based</para>
		///	</remarks> 
        public System.Nullable< plEmploymentModelDataObject.WorkSystemEnum > WorkSystem {
            get {
                // WorkSystemEnum has Indefinite = 1, FixedTerm = 2 and ProjectBased = 3;
                // InitDefaultValues picks Indefinite.
                return GetRawValueEnum< Britetor.Data.DataObjects.plEmploymentModelDataObject.WorkSystemEnum? >(typeof(Britetor.Data.DataObjects.plEmploymentModelDataObject.WorkSystemEnum), "plWorkSystem");
            }
            set {
                SetRawValueNullable< plEmploymentModelDataObject.WorkSystemEnum >("plWorkSystem", "WorkSystem", value);
            }
        }

	
        /// <summary >
        /// EmplSystem
        /// </summary >
		/// <remarks>
		///	<para>Full</para>
		///	<para>Part Time Intermittent</para>
		///	<para>Part Time Rotation</para>
		///	<para>Regular Part Time</para>
		///	</remarks> 
        public System.Nullable< plEmploymentModelDataObject.EmplSystemEnum > EmplSystem {
            get {
                // EmplSystemEnum runs from Full = 1 to RegularPartTime = 4; InitDefaultValues
                // picks Full, and no enum has a member for 0.
                return GetRawValueEnum< Britetor.Data.DataObjects.plEmploymentModelDataObject.EmplSystemEnum? >(typeof(Britetor.Data.DataObjects.plEmploymentModelDataObject.EmplSystemEnum), "plEmplSystem");
            }
            set {
                SetRawValueNullable< plEmploymentModelDataObject.EmplSystemEnum >("plEmplSystem", "EmplSystem", value);
            }
        }

	
        /// <summary >
        /// WeekLegalDays
        /// </summary >
        public System.Nullable< decimal > WeekLegalDays {
            get {
                // Returns whatever was stored, which is the rounded form produced by the setter,
                // not necessarily the number originally assigned.
                return GetRawValue< System.Nullable<decimal> >("plWeekLegalDays");
            }
            set {
                // The incoming value is replaced by GetRoundedValue's result for "WeekLegalDays"
                // before it is stored, so reading the property back can return a different number
                // from the one assigned.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekLegalDays");
				SetRawValueNullable< decimal >("plWeekLegalDays", "WeekLegalDays", value);
            }
        }

	
        /// <summary >
        /// WeekConvDays
        /// </summary >
        public System.Nullable< decimal > WeekConvDays {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekConvDays");
            }
            set {
                // The name string passed to GetRoundedValue is this property's own name; when
                // copying a setter, the name must be changed too, or the value is rounded under
                // another property's name.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekConvDays");
				SetRawValueNullable< decimal >("plWeekConvDays", "WeekConvDays", value);
            }
        }

	
        /// <summary >
        /// WeekRealDays
        /// </summary >
        public System.Nullable< decimal > WeekRealDays {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekRealDays");
            }
            set {
                // Required but given no default, so a new model fails CheckNull_WeekRealDays until
                // this is set.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekRealDays");
				SetRawValueNullable< decimal >("plWeekRealDays", "WeekRealDays", value);
            }
        }

	
        /// <summary >
        /// WeekFullDays
        /// </summary >
        public System.Nullable< decimal > WeekFullDays {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekFullDays");
            }
            set {
                // Also required without a default; rounded the same way as the other decimal
                // figures.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekFullDays");
				SetRawValueNullable< decimal >("plWeekFullDays", "WeekFullDays", value);
            }
        }

	
        /// <summary >
        /// WeekPartTimeDays
        /// </summary >
        public System.Nullable< decimal > WeekPartTimeDays {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekPartTimeDays");
            }
            set {
                // Required without a default; no rule checks it against WeekFullDays or any other
                // day count.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekPartTimeDays");
				SetRawValueNullable< decimal >("plWeekPartTimeDays", "WeekPartTimeDays", value);
            }
        }

	
        /// <summary >
        /// WeekLegalHours
        /// </summary >
        public System.Nullable< decimal > WeekLegalHours {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekLegalHours");
            }
            set {
                // Defaults to 40 alongside WeekLegalDays = 5, giving 40 / 5 = 8 hours a day, but
                // nothing recomputes one when the other changes.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekLegalHours");
				SetRawValueNullable< decimal >("plWeekLegalHours", "WeekLegalHours", value);
            }
        }

	
        /// <summary >
        /// WeekConvHours
        /// </summary >
        public System.Nullable< decimal > WeekConvHours {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekConvHours");
            }
            set {
                // Defaults to 45 alongside WeekConvDays = 6, giving 45 / 6 = 7.5 hours a day;
                // again no rule ties the two together.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekConvHours");
				SetRawValueNullable< decimal >("plWeekConvHours", "WeekConvHours", value);
            }
        }

	
        /// <summary >
        /// WeekRealHours
        /// </summary >
        public System.Nullable< decimal > WeekRealHours {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekRealHours");
            }
            set {
                // Required without a default; it goes through the same rounding step before it is
                // stored.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekRealHours");
				SetRawValueNullable< decimal >("plWeekRealHours", "WeekRealHours", value);
            }
        }

	
        /// <summary >
        /// WeekFullHours
        /// </summary >
        public System.Nullable< decimal > WeekFullHours {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekFullHours");
            }
            set {
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekFullHours");
				SetRawValueNullable< decimal >("plWeekFullHours", "WeekFullHours", value);
            }
        }

	
        /// <summary >
        /// WeekPartTimeHours
        /// </summary >
        public System.Nullable< decimal > WeekPartTimeHours {
            get {
                return GetRawValue< System.Nullable<decimal> >("plWeekPartTimeHours");
            }
            set {
                // The last of the six weekly figures with no default; the other five are
                // WeekRealDays, WeekFullDays, WeekPartTimeDays, WeekRealHours and WeekFullHours.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "WeekPartTimeHours");
				SetRawValueNullable< decimal >("plWeekPartTimeHours", "WeekPartTimeHours", value);
            }
        }

	
        /// <summary >
        /// MonthRealDays
        /// </summary >
        public System.Nullable< decimal > MonthRealDays {
            get {
                return GetRawValue< System.Nullable<decimal> >("plMonthRealDays");
            }
            set {
                // Defaults to 25, the same as MonthInsuredDays; no rule requires the two to match
                // or limits either to a month's length.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "MonthRealDays");
				SetRawValueNullable< decimal >("plMonthRealDays", "MonthRealDays", value);
            }
        }

	
        /// <summary >
        /// MonthInsuredDays
        /// </summary >
        public System.Nullable< decimal > MonthInsuredDays {
            get {
                return GetRawValue< System.Nullable<decimal> >("plMonthInsuredDays");
            }
            set {
                // Rounded and stored like the weekly figures; required, and defaulted to 25.
                value = (System.Nullable<decimal>)GetRoundedValue(value, "MonthInsuredDays");
				SetRawValueNullable< decimal >("plMonthInsuredDays", "MonthInsuredDays", value);
            }
        }

	
        /// <summary >
        /// PakiID
        /// </summary >
        public string PakiID {
            get {
                return GetRawValue< string >("plPakiID");
            }
            set {
                // Required by CheckNull_PakiID with no default and no length rule.
                SetRawValueString("plPakiID", "PakiID", value);
            }
        }

	
        /// <summary >
        /// Comment
        /// </summary >
        public string Comment {
            get {
                return GetRawValue< string >("plComment");
            }
            set {
                // Optional; only its length is checked, up to 255 characters.
                SetRawValueString("plComment", "Comment", value);
            }
        }

	

        #endregion

        #region Enumerators
        /// <summary>
        /// Employment System enum
        /// </summary>
		/// <remarks>
		///	<para>Full</para>
		///	<para>Part Time Intermittent</para>
		///	<para>Part Time Rotation</para>
		///	<para>Regular Part Time</para>
		///	</remarks> 
        public enum EmplSystemEnum {
			/// <summary >
			/// Full
			/// </summary >
            Full = 1,
			/// <summary >
			/// Part Time Intermittent
			/// </summary >
            PartTimeIntermittent = 2,
			/// <summary >
			/// Part Time Rotation
			/// </summary >
            PartTimeRotation = 3,
			/// <summary >
			/// Regular Part Time
			/// </summary >
            RegularPartTime = 4,
        }
        /// <summary>
        /// Work System enum
        /// </summary>
		/// <remarks>
		///	<para>Indefinite</para>
		///	<para>Fixed Term</para>
		///	<para>Project Based</para>
		///	</remarks> 
        public enum WorkSystemEnum {
			/// <summary >
			/// Indefinite
			/// </summary >
            Indefinite = 1,
			/// <summary >
			/// Fixed Term
			/// </summary >
            FixedTerm = 2,
			/// <summary >
			/// Project Based
			/// </summary >
            ProjectBased = 3,
        }

        #endregion Enumerators

        #region Internals


        bool CheckNull_ID() {
            // True while ID holds a value; false pairs with "ID cannot be null" in CreateRules.
            return ID != null;
        }
	
        bool CheckNull_RevNum() {
            return RevNum != null;
        }
	
        bool CheckNull_Code() {
            return Code != null;
        }
	
        bool CheckNull_Description() {
            return Description != null;
        }
	
        bool CheckNull_WorkSystem() {
            return WorkSystem != null;
        }
	
        bool CheckNull_EmplSystem() {
            return EmplSystem != null;
        }
	
        bool CheckNull_WeekLegalDays() {
            // Only null fails; a value of 0 passes, since no rule here checks ranges on the
            // decimal figures.
            return WeekLegalDays != null;
        }
	
        bool CheckNull_WeekConvDays() {
            return WeekConvDays != null;
        }
	
        bool CheckNull_WeekRealDays() {
            return WeekRealDays != null;
        }
	
        bool CheckNull_WeekFullDays() {
            return WeekFullDays != null;
        }
	
        bool CheckNull_WeekPartTimeDays() {
            return WeekPartTimeDays != null;
        }
	
        bool CheckNull_WeekLegalHours() {
            return WeekLegalHours != null;
        }
	
        bool CheckNull_WeekConvHours() {
            return WeekConvHours != null;
        }
	
        bool CheckNull_WeekRealHours() {
            return WeekRealHours != null;
        }
	
        bool CheckNull_WeekFullHours() {
            return WeekFullHours != null;
        }
	
        bool CheckNull_WeekPartTimeHours() {
            return WeekPartTimeHours != null;
        }
	
        bool CheckNull_MonthRealDays() {
            return MonthRealDays != null;
        }
	
        bool CheckNull_MonthInsuredDays() {
            return MonthInsuredDays != null;
        }
	
        bool CheckNull_PakiID() {
            // Fails on a fresh model, since InitDefaultValues does not set PakiID.
            return PakiID != null;
        }
	

        bool CheckSize_Code() {
			// Null passes because CheckNull_Code reports it; 50 characters pass and 51 fail.
			return Code == null || Code.Length <= 50;
        }

	
        bool CheckSize_Description() {
			return Description == null || Description.Length <= 100;
        }

	
        bool CheckSize_Comment() {
			// Null passes and, with no null rule for Comment, null is a valid value.
			return Comment == null || Comment.Length <= 255;
        }

	
        protected override List< slRule > CreateRules() {
            // Starts from the base list so inherited rules are kept, then appends nineteen null
            // checks followed by three length checks.
            List< slRule > rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
            rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
            rules.Add(new SimpleRule("Description", "Description cannot be null", new SimpleRuleDelegate(CheckNull_Description)));
            rules.Add(new SimpleRule("WorkSystem", "Work system cannot be null", new SimpleRuleDelegate(CheckNull_WorkSystem)));
            rules.Add(new SimpleRule("EmplSystem", "Employment system cannot be null", new SimpleRuleDelegate(CheckNull_EmplSystem)));
            rules.Add(new SimpleRule("WeekLegalDays", "Weekly legal days cannot be null", new SimpleRuleDelegate(CheckNull_WeekLegalDays)));
            rules.Add(new SimpleRule("WeekConvDays", "Weekly conventional days cannot be null", new SimpleRuleDelegate(CheckNull_WeekConvDays)));
            rules.Add(new SimpleRule("WeekRealDays", "Weekly real days cannot be null", new SimpleRuleDelegate(CheckNull_WeekRealDays)));
            rules.Add(new SimpleRule("WeekFullDays", "Weekly full employment days cannot be null", new SimpleRuleDelegate(CheckNull_WeekFullDays)));
            rules.Add(new SimpleRule("WeekPartTimeDays", "Weekly part time days cannot be null", new SimpleRuleDelegate(CheckNull_WeekPartTimeDays)));
            rules.Add(new SimpleRule("WeekLegalHours", "Weekly legal hours cannot be null", new SimpleRuleDelegate(CheckNull_WeekLegalHours)));
            rules.Add(new SimpleRule("WeekConvHours", "Weekly conventional hours cannot be null", new SimpleRuleDelegate(CheckNull_WeekConvHours)));
            rules.Add(new SimpleRule("WeekRealHours", "Weekly real hours cannot be null", new SimpleRuleDelegate(CheckNull_WeekRealHours)));
            rules.Add(new SimpleRule("WeekFullHours", "Weekly full employment hours cannot be null", new SimpleRuleDelegate(CheckNull_WeekFullHours)));
            rules.Add(new SimpleRule("WeekPartTimeHours", "Weekly part time hours cannot be null", new SimpleRuleDelegate(CheckNull_WeekPartTimeHours)));
            rules.Add(new SimpleRule("MonthRealDays", "Monthly real days cannot be null", new SimpleRuleDelegate(CheckNull_MonthRealDays)));
            rules.Add(new SimpleRule("MonthInsuredDays", "Monthly insured days cannot be null", new SimpleRuleDelegate(CheckNull_MonthInsuredDays)));
            // With this, nine of the nineteen null rules fail on a freshly defaulted model: Code,
            // Description, PakiID and the six weekly figures without defaults.
            rules.Add(new SimpleRule("PakiID", "Payment kind cannot be null", new SimpleRuleDelegate(CheckNull_PakiID)));
	
            // A null Code fails only the null rule and an over-long Code only this one, so each
            // fault gives one message.
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
            rules.Add(new SimpleRule("Comment", "Comment exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comment)));
	
            return rules;
        }

        /// <summary >
        /// InitDefaultValues
        /// </summary >
        public override void InitDefaultValues() {
			// Every default goes through its property setter, so the decimal values also pass
			// through GetRoundedValue before being stored.
			ID = NewGuid();
RevNum = 1;
// Legal week: 5 days and 40 hours.
WeekLegalDays = 5;
WeekLegalHours = 40;
// Conventional week: 6 days and 45 hours.
WeekConvDays = 6;
WeekConvHours = 45;
// Both monthly counts start at 25.
MonthRealDays = 25;
MonthInsuredDays = 25;
// Both enum defaults are the members numbered 1.
EmplSystem = Britetor.Data.DataObjects.plEmploymentModelDataObject.EmplSystemEnum.Full;
WorkSystem = Britetor.Data.DataObjects.plEmploymentModelDataObject.WorkSystemEnum.Indefinite;
        }

        #endregion Internals
        
        #region NewGuid
        /// <summary >
        /// Gets a new sequenced guid
        /// </summary >
        public virtual string NewGuid() {
            // Virtual, so a subclass can supply IDs another way; the result is the string form of
            // slSys.NewGuid().
            return slSys.NewGuid().ToString();
        }
        #endregion NewGuid
    }
}
