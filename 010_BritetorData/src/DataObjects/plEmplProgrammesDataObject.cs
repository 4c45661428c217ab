/*
 * Wraps one DataRow of employment-programme data as a typed object, reading and writing each
 * property through inherited helpers under a column named "pl" plus the property name. ProgramType
 * and SubsidyType are nullable enums read with GetRawValueEnum and written with
 * SetRawValueNullable. HistoricData is built on first read and bound to this object and its
 * context. CreateRules extends the base rule list with null and length checks. InitDefaultValues
 * gives a new object an ID and revision 1, but Code stays null, so the Code null rule fails until
 * a caller sets it.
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
    /// Employment programmes
    /// </summary >
    public class plEmplProgrammesDataObject : slDataObject {
	/// <summary>
	/// Stays null until HistoricData is first read; after that every read returns this same
	/// instance.
	/// </summary>
	private plHistoricCollection _HistoricData;
	
        #region Constructor

        /// <summary>
        /// Hands the row and context straight to the base constructor; the properties below read
        /// and write through inherited members, not through fields of their own.
        /// </summary>
        public plEmplProgrammesDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row,dataObjectContext) {
        }

        #endregion

        #region Properties

        /// <summary >
        /// ID
        /// </summary >
        public string ID {
            get {
                // The getter and setter must name the same column string; the setter also passes
                // the property name "ID" alongside it.
                return GetRawValue< string >("plID");
            }
            set {
                SetRawValueString("plID", "ID", value);
            }
        }

	
        /// <summary >
        /// Code
        /// </summary >
        public string Code {
            get {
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
                // Description has no null rule, so null is allowed; only its length is checked, up
                // to 100 characters.
                return GetRawValue< string >("plDescription");
            }
            set {
                SetRawValueString("plDescription", "Description", value);
            }
        }

	
        /// <summary >
        /// RevNum
        /// </summary >
        public System.Nullable< int > RevNum {
            get {
                // Nullable here, yet CheckNull_RevNum requires a value; InitDefaultValues sets 1
                // so a new object passes that rule.
                return GetRawValue< System.Nullable<int> >("plRevNum");
            }
            set {
                SetRawValueNullable< Int32 >("plRevNum", "RevNum", value);
            }
        }

	
        /// <summary >
        /// ProgramType
        /// </summary >
		/// <remarks>
		///	<para>Unemployed</para>
		///	<para>Job Preservation</para>
		///	</remarks> 
        public System.Nullable< plEmplProgrammesDataObject.ProgramTypeEnum > ProgramType {
            get {
                // The result type is nullable and no rule requires ProgramType, so callers must
                // handle null; the named members are Unemployed = 1 and JobPreserv = 2, with none
                // for 0.
                return GetRawValueEnum< Britetor.Data.DataObjects.plEmplProgrammesDataObject.ProgramTypeEnum? >(typeof(Britetor.Data.DataObjects.plEmplProgrammesDataObject.ProgramTypeEnum), "plProgramType");
            }
            set {
                SetRawValueNullable< plEmplProgrammesDataObject.ProgramTypeEnum >("plProgramType", "ProgramType", value);
            }
        }

	
        /// <summary >
        /// SubsidyType
        /// </summary >
		/// <remarks>
		///	<para>Subsidize of social insurance contribution</para>
		///	<para>Voucher</para>
		///	</remarks> 
        public System.Nullable< plEmplProgrammesDataObject.SubsidyTypeEnum > SubsidyType {
            get {
                // Same pattern as ProgramType, using SubsidyTypeEnum with members 1 and 2; also
                // optional under CreateRules.
                return GetRawValueEnum< Britetor.Data.DataObjects.plEmplProgrammesDataObject.SubsidyTypeEnum? >(typeof(Britetor.Data.DataObjects.plEmplProgrammesDataObject.SubsidyTypeEnum), "plSubsidyType");
            }
            set {
                SetRawValueNullable< plEmplProgrammesDataObject.SubsidyTypeEnum >("plSubsidyType", "SubsidyType", value);
            }
        }

	
        /// <summary >
        /// ProgramDuration
        /// </summary >
        public System.Nullable< int > ProgramDuration {
            get {
                // No rule covers ProgramDuration, so null, zero or negative values all pass
                // validation.
                return GetRawValue< System.Nullable<int> >("plProgramDuration");
            }
            set {
                SetRawValueNullable< Int32 >("plProgramDuration", "ProgramDuration", value);
            }
        }

	
        /// <summary >
        /// Decision
        /// </summary >
        public string Decision {
            get {
                return GetRawValue< string >("plDecision");
            }
            set {
                // The 255-character limit is checked by CheckSize_Decision in CreateRules, not by
                // this setter; MiniDecision has the same limit.
                SetRawValueString("plDecision", "Decision", value);
            }
        }

	
        /// <summary >
        /// MiniDecision
        /// </summary >
        public string MiniDecision {
            get {
                return GetRawValue< string >("plMiniDecision");
            }
            set {
                SetRawValueString("plMiniDecision", "MiniDecision", value);
            }
        }

	
        /// <summary >
        /// HistoricData collection
        /// </summary >
        [slTypedCollection(typeof(plHistoricDataObject))]
        public plHistoricCollection HistoricData {
            get {
                // Built only on first read; ParentObject, RelationName and DataObjectContext are
                // all set before the instance is returned, tying it to this object and the same
                // context.
                if (_HistoricData == null) {
                    _HistoricData = new plHistoricCollection();
                    _HistoricData.ParentObject = this;
                    _HistoricData.RelationName = "plEmplProgrammesplIDToplHistoricplEntityIDRel";
                    _HistoricData.DataObjectContext = this.DataObjectContext;
				}
                return _HistoricData;
            }
        }
	
        #endregion

        #region Enumerators
        /// <summary>
        /// Program Type enum
        /// </summary>
		/// <remarks>
		///	<para>Unemployed</para>
		///	<para>Job Preservation</para>
		///	</remarks> 
        public enum ProgramTypeEnum {
			/// <summary >
			/// Unemployed
			/// </summary >
            Unemployed = 1,
			/// <summary >
			/// Job Preservation
			/// </summary >
            JobPreserv = 2,
        }
        /// <summary>
        /// Subsidy Type enum
        /// </summary>
		/// <remarks>
		///	<para>Subsidize of social insurance contribution</para>
		///	<para>Voucher</para>
		///	</remarks> 
        public enum SubsidyTypeEnum {
			/// <summary >
			/// Subsidize of social insurance contribution
			/// </summary >
            SubsSocInsContr = 1,
			/// <summary >
			/// Voucher
			/// </summary >
            Voucher = 2,
        }

        #endregion Enumerators

        #region Internals


        bool CheckNull_ID() {
            // True while ID holds a value; false pairs with the message "ID cannot be null" in
            // CreateRules.
            return ID != null;
        }
	
        bool CheckNull_Code() {
            return Code != null;
        }
	
        bool CheckNull_RevNum() {
            return RevNum != null;
        }
	

        bool CheckSize_Code() {
			// Null passes because CheckNull_Code reports it separately; otherwise 50 characters
			// pass and 51 fail.
			return Code == null || Code.Length <= 50;
        }

	
        bool CheckSize_Description() {
			return Description == null || Description.Length <= 100;
        }

	
        bool CheckSize_Decision() {
			return Decision == null || Decision.Length <= 255;
        }

	
        bool CheckSize_MiniDecision() {
			return MiniDecision == null || MiniDecision.Length <= 255;
        }

	
        protected override List< slRule > CreateRules() {
            // Starts from the base list so inherited rules are kept, then appends null checks
            // followed by length checks.
            List< slRule > rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
	
            // Code carries two rules: a null Code fails only the null rule, a 60-character Code
            // fails only this one, so each fault yields one message.
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
            rules.Add(new SimpleRule("Decision", "Decision exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Decision)));
            rules.Add(new SimpleRule("MiniDecision", "MiniDecision exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_MiniDecision)));
	
            return rules;
        }

        /// <summary >
        /// InitDefaultValues
        /// </summary >
        public override void InitDefaultValues() {
			// Both values go through the property setters, so they are written to the row like any
			// other assignment.
			ID = NewGuid();
RevNum = 1;
        }

        #endregion Internals
        
        #region NewGuid
        /// <summary >
        /// Gets a new sequenced guid
        /// </summary >
        public virtual string NewGuid() {
            // Virtual, so a subclass can supply IDs another way; the stored ID is the string form
            // of slSys.NewGuid()'s result.
            return slSys.NewGuid().ToString();
        }
        #endregion NewGuid
    }
}
