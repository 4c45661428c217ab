/*
 * Wraps one DataRow of line data as a typed object, mapping each property to a column named "pl"
 * plus the property name through inherited read and write helpers. State and Kind are nullable
 * enums read with GetRawValueEnum; the dates and the short-typed fields are plain nullable values.
 * PlanAbsenceAnalysis is a related collection created on first read and bound to this line and its
 * context. CreateRules adds five null checks and no length checks. InitDefaultValues fills ID,
 * Insured and IsFinalized but leaves LineDate and State null, so a new line fails those two rules
 * until a caller sets them.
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
    /// Employee planned shift templates lines
    /// </summary >
    public class plEmplShiftTeLineDataObject : slDataObject {
	/// <summary>
	/// Null until PlanAbsenceAnalysis is first read; from then on the same instance is returned.
	/// </summary>
	private plAbsenceAnalysisCollection _PlanAbsenceAnalysis;
	
        #region Constructor

        /// <summary>
        /// Passes the row and context to the base constructor; all properties below go through
        /// inherited members.
        /// </summary>
        public plEmplShiftTeLineDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row,dataObjectContext) {
        }

        #endregion

        #region Properties

        /// <summary >
        /// ID
        /// </summary >
        public string ID {
            get {
                // Reads column plID; the setter writes the same column and passes "ID" as the
                // property name, so both strings must stay in step.
                return GetRawValue< string >("plID");
            }
            set {
                SetRawValueString("plID", "ID", value);
            }
        }

	
        /// <summary >
        /// EsteID
        /// </summary >
        public string EsteID {
            get {
                // EsteID has no rule, so null or a string of any length passes validation.
                return GetRawValue< string >("plEsteID");
            }
            set {
                SetRawValueString("plEsteID", "EsteID", value);
            }
        }

	
        /// <summary >
        /// LineDate
        /// </summary >
        public System.Nullable< DateTime > LineDate {
            get {
                // Required by CheckNull_LineDate but never set by InitDefaultValues, so a caller
                // must assign it before the rules pass.
                return GetRawValue< System.Nullable<DateTime> >("plLineDate");
            }
            set {
                SetRawValueNullable< DateTime >("plLineDate", "LineDate", value);
            }
        }

	
        /// <summary >
        /// PasdID
        /// </summary >
        public string PasdID {
            get {
                return GetRawValue< string >("plPasdID");
            }
            set {
                SetRawValueString("plPasdID", "PasdID", value);
            }
        }

	
        /// <summary >
        /// Insured
        /// </summary >
        public System.Nullable< short > Insured {
            get {
                // Stored as a nullable short; InitDefaultValues sets 0, which is not null and so
                // passes CheckNull_Insured.
                return GetRawValue< System.Nullable<short> >("plInsured");
            }
            set {
                SetRawValueNullable< Int16 >("plInsured", "Insured", value);
            }
        }

	
        /// <summary >
        /// KnownFrom
        /// </summary >
        public System.Nullable< DateTime > KnownFrom {
            get {
                // KnownFrom and KnownTo are both optional, and no rule in CreateRules compares
                // them, so any pair of dates, or nulls, passes.
                return GetRawValue< System.Nullable<DateTime> >("plKnownFrom");
            }
            set {
                SetRawValueNullable< DateTime >("plKnownFrom", "KnownFrom", value);
            }
        }

	
        /// <summary >
        /// KnownTo
        /// </summary >
        public System.Nullable< DateTime > KnownTo {
            get {
                return GetRawValue< System.Nullable<DateTime> >("plKnownTo");
            }
            set {
                SetRawValueNullable< DateTime >("plKnownTo", "KnownTo", value);
            }
        }

	
        /// <summary >
        /// IsFinalized
        /// </summary >
        public System.Nullable< short > IsFinalized {
            get {
                // Same handling as Insured: nullable short, required, defaulted to 0.
                return GetRawValue< System.Nullable<short> >("plIsFinalized");
            }
            set {
                SetRawValueNullable< Int16 >("plIsFinalized", "IsFinalized", value);
            }
        }

	
        /// <summary >
        /// State
        /// </summary >
		/// <remarks>
		///	<para>Scheduled</para>
		///	<para>Real</para>
		///	</remarks> 
        public System.Nullable< plEmplShiftTeLineDataObject.StateEnum > State {
            get {
                // Read as StateEnum with members Scheduled = 1 and Real = 2; required, but given
                // no default.
                return GetRawValueEnum< Britetor.Data.DataObjects.plEmplShiftTeLineDataObject.StateEnum? >(typeof(Britetor.Data.DataObjects.plEmplShiftTeLineDataObject.StateEnum), "plState");
            }
            set {
                // The enum is stored through SetRawValueNullable, so assigning null writes an
                // empty value that CheckNull_State then reports.
                SetRawValueNullable< plEmplShiftTeLineDataObject.StateEnum >("plState", "State", value);
            }
        }

	
        /// <summary >
        /// PrevPasdID
        /// </summary >
        public string PrevPasdID {
            get {
                return GetRawValue< string >("plPrevPasdID");
            }
            set {
                SetRawValueString("plPrevPasdID", "PrevPasdID", value);
            }
        }

	
        /// <summary >
        /// DateMod
        /// </summary >
        public System.Nullable< DateTime > DateMod {
            get {
                // Not set anywhere in this class; it keeps whatever value the row or a caller
                // provides.
                return GetRawValue< System.Nullable<DateTime> >("plDateMod");
            }
            set {
                SetRawValueNullable< DateTime >("plDateMod", "DateMod", value);
            }
        }

	
        /// <summary >
        /// AbseID
        /// </summary >
        public string AbseID {
            get {
                return GetRawValue< string >("plAbseID");
            }
            set {
                SetRawValueString("plAbseID", "AbseID", value);
            }
        }

	
        /// <summary >
        /// Kind
        /// </summary >
		/// <remarks>
		///	<para>Work</para>
		///	<para>Rest</para>
		///	</remarks> 
        public System.Nullable< plEmplShiftTeLineDataObject.KindEnum > Kind {
            get {
                // Kind uses KindEnum with Work = 1 and Rest = 2; no rule requires it, so callers
                // must handle null.
                return GetRawValueEnum< Britetor.Data.DataObjects.plEmplShiftTeLineDataObject.KindEnum? >(typeof(Britetor.Data.DataObjects.plEmplShiftTeLineDataObject.KindEnum), "plKind");
            }
            set {
                SetRawValueNullable< plEmplShiftTeLineDataObject.KindEnum >("plKind", "Kind", value);
            }
        }

	
        /// <summary >
        /// ChPasdID
        /// </summary >
        public System.Nullable< short > ChPasdID {
            get {
                // ChPasdID is a nullable short, unlike the string-typed PasdID and PrevPasdID
                // columns.
                return GetRawValue< System.Nullable<short> >("plChPasdID");
            }
            set {
                SetRawValueNullable< Int16 >("plChPasdID", "ChPasdID", value);
            }
        }

	
        /// <summary >
        /// PlanAbsenceAnalysis collection
        /// </summary >
        [slTypedCollection(typeof(plAbsenceAnalysisDataObject))]
        public plAbsenceAnalysisCollection PlanAbsenceAnalysis {
            get {
                // Built only on first read; parent, relation name and context are set before the
                // instance is returned.
                if (_PlanAbsenceAnalysis == null) {
                    _PlanAbsenceAnalysis = new plAbsenceAnalysisCollection();
                    _PlanAbsenceAnalysis.ParentObject = this;
                    _PlanAbsenceAnalysis.RelationName = "plEmplShiftTeLineplIDToplAbsenceAnalysisplEstlIDRel";
                    _PlanAbsenceAnalysis.DataObjectContext = this.DataObjectContext;
				}
                return _PlanAbsenceAnalysis;
            }
        }
	
        #endregion

        #region Enumerators
        /// <summary>
        /// Kind enum
        /// </summary>
		/// <remarks>
		///	<para>Work</para>
		///	<para>Rest</para>
		///	</remarks> 
        public enum KindEnum {
			/// <summary >
			/// Work
			/// </summary >
            Work = 1,
			/// <summary >
			/// Rest
			/// </summary >
            Rest = 2,
        }
        /// <summary>
        /// State enum
        /// </summary>
		/// <remarks>
		///	<para>Scheduled</para>
		///	<para>Real</para>
		///	</remarks> 
        public enum StateEnum {
			/// <summary >
			/// Scheduled
			/// </summary >
            Scheduled = 1,
			/// <summary >
			/// Real
			/// </summary >
            Real = 2,
        }

        #endregion Enumerators

        #region Internals


        bool CheckNull_ID() {
            // True while ID holds a value; false pairs with "ID cannot be null" in CreateRules.
            return ID != null;
        }
	
        bool CheckNull_LineDate() {
            return LineDate != null;
        }
	
        bool CheckNull_Insured() {
            // Only null fails; 0, the default, passes.
            return Insured != null;
        }
	
        bool CheckNull_IsFinalized() {
            return IsFinalized != null;
        }
	
        bool CheckNull_State() {
            // Fails on a fresh object, because InitDefaultValues does not set State.
            return State != null;
        }
	

        protected override List< slRule > CreateRules() {
            // Starts from the base list so inherited rules are kept, then appends the five null
            // checks.
            List< slRule > rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            rules.Add(new SimpleRule("LineDate", "Date cannot be null", new SimpleRuleDelegate(CheckNull_LineDate)));
            rules.Add(new SimpleRule("Insured", "Insured cannot be null", new SimpleRuleDelegate(CheckNull_Insured)));
            rules.Add(new SimpleRule("IsFinalized", "Finalized cannot be null", new SimpleRuleDelegate(CheckNull_IsFinalized)));
            // There are no length rules in this class, so string columns are not size-checked by
            // this object.
            rules.Add(new SimpleRule("State", "State (Scheduled/Real) cannot be null", new SimpleRuleDelegate(CheckNull_State)));
	
            return rules;
        }

        /// <summary >
        /// InitDefaultValues
        /// </summary >
        public override void InitDefaultValues() {
			// ID comes from the overridable NewGuid; Insured and IsFinalized start at 0. LineDate
			// and State are left null.
			ID = NewGuid();
Insured = 0;
IsFinalized = 0;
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
