using DalreTix.Base;
using DalreTix.Base.DataObjects;
using System;
using System.Collections.Generic;
using System.Data;




namespace Britetor.Data.DataObjects { 


	/// <summary>
	/// DataObject about table plvlExportE4Params
	/// </summary>
	public class vlExportE4ParamsDataObject : slDataObject {
		#region Constructors

		/// <summary>
		/// Creates a new instance of the slDataObject class.
		/// </summary>
		/// <param name="row">DataRow with all column information.</param>
		/// <param name="dataObjectContext">A processing context.</param>
		public vlExportE4ParamsDataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext) {
		}
		#endregion

		/// <summary>
		/// Get Raw ID from row in the datarow.
		/// Set a value in the slDataObject to ID
		/// 	Is default null
		/// </summary>
		public string ID { get { return GetRawValue<string>("plID"); } set{SetRawValueString("plID", "ID",value);} }
	
		/// <summary>
		/// Get Raw CompsIDs from row in the datarow.
		/// Set a value in the slDataObject to CompsIDs
		/// 	Is default null
		/// </summary>
		public string CompsIDs { get { return GetRawValue<string>("plCompsIDs"); } set{SetRawValueString("plCompsIDs", "CompsIDs",value);} }
	
		/// <summary>
		/// Get Raw CompSitesIDs from row in the datarow.
		/// Set a value in the slDataObject to CompSitesIDs
		/// 	Is default null
		/// </summary>
		public string CompSitesIDs { get { return GetRawValue<string>("plCompSitesIDs"); } set{SetRawValueString("plCompSitesIDs", "CompSitesIDs",value);} }
	
		/// <summary>
		/// Get Raw DateHistoricalData from row in the datarow.
		/// Set a value in the slDataObject to DateHistoricalData
		/// 	Is default null
		/// </summary>
		public DateTime? DateHistoricalData { get { return GetRawValue<DateTime?>("plDateHistoricalData"); } set{SetRawValueNullable<DateTime>("plDateHistoricalData", "DateHistoricalData",value);} }
	
		/// <summary>
		/// Get Raw FromDateOfHire from row in the datarow.
		/// Set a value in the slDataObject to FromDateOfHire
		/// 	Is default null
		/// </summary>
		public DateTime? FromDateOfHire { get { return GetRawValue<DateTime?>("plFromDateOfHire"); } set{SetRawValueNullable<DateTime>("plFromDateOfHire", "FromDateOfHire",value);} }
	
		/// <summary>
		/// Get Raw ToDateOfHire from row in the datarow.
		/// Set a value in the slDataObject to ToDateOfHire
		/// 	Is default null
		/// </summary>
		public DateTime? ToDateOfHire { get { return GetRawValue<DateTime?>("plToDateOfHire"); } set{SetRawValueNullable<DateTime>("plToDateOfHire", "ToDateOfHire",value);} }
	
		/// <summary>
		/// Get Raw Activity from row in the datarow.
		/// Set a value in the slDataObject to Activity
		/// 	Is default null
		/// </summary>
		public string Activity { get { return GetRawValue<string>("plActivity"); } set{SetRawValueString("plActivity", "Activity",value);} }
	
		/// <summary>
		/// Get Raw EmploymentModelIDs from row in the datarow.
		/// Set a value in the slDataObject to EmploymentModelIDs
		/// 	Is default null
		/// </summary>
		public string EmploymentModelIDs { get { return GetRawValue<string>("plEmploymentModelIDs"); } set{SetRawValueString("plEmploymentModelIDs", "EmploymentModelIDs",value);} }
	
		/// <summary>
		/// Get Raw SpecialtyIDs from row in the datarow.
		/// Set a value in the slDataObject to SpecialtyIDs
		/// 	Is default null
		/// </summary>
		public string SpecialtyIDs { get { return GetRawValue<string>("plSpecialtyIDs"); } set{SetRawValueString("plSpecialtyIDs", "SpecialtyIDs",value);} }
	
		/// <summary>
		/// Get Raw EmploymentCodeFlt from row in the datarow.
		/// Set a value in the slDataObject to EmploymentCodeFlt
		/// 	Is default null
		/// </summary>
		public string EmploymentCodeFlt { get { return GetRawValue<string>("plEmploymentCodeFlt"); } set{SetRawValueString("plEmploymentCodeFlt", "EmploymentCodeFlt",value);} }
	
		/// <summary>
		/// Get Raw EmploymentCodeFltFrom from row in the datarow.
		/// Set a value in the slDataObject to EmploymentCodeFltFrom
		/// 	Is default null
		/// </summary>
		public string EmploymentCodeFltFrom { get { return GetRawValue<string>("plEmploymentCodeFltFrom"); } set{SetRawValueString("plEmploymentCodeFltFrom", "EmploymentCodeFltFrom",value);} }

		/// <summary>
		/// Get Raw EmploymentCodeFltTo from row in the datarow.
		/// Set a value in the slDataObject to EmploymentCodeFltTo
		/// 	Is default null
		/// </summary>
		public string EmploymentCodeFltTo { get { return GetRawValue<string>("plEmploymentCodeFltTo"); } set{SetRawValueString("plEmploymentCodeFltTo", "EmploymentCodeFltTo",value);} }
	
		/// <summary>
		/// Get Raw PersonCodeFlt from row in the datarow.
		/// Set a value in the slDataObject to PersonCodeFlt
		/// 	Is default null
		/// </summary>
		public string PersonCodeFlt { get { return GetRawValue<string>("plPersonCodeFlt"); } set{SetRawValueString("plPersonCodeFlt", "PersonCodeFlt",value);} }
	
		/// <summary>
		/// Get Raw PersonCodeFltFrom from row in the datarow.
		/// Set a value in the slDataObject to PersonCodeFltFrom
		/// 	Is default null
		/// </summary>
		public string PersonCodeFltFrom { get { return GetRawValue<string>("plPersonCodeFltFrom"); } set{SetRawValueString("plPersonCodeFltFrom", "PersonCodeFltFrom",value);} }
	
		/// <summary>
		/// Get Raw PersonCodeFltTo from row in the datarow.
		/// Set a value in the slDataObject to PersonCodeFltTo
		/// 	Is default null
		/// </summary>
		public string PersonCodeFltTo { get { return GetRawValue<string>("plPersonCodeFltTo"); } set{SetRawValueString("plPersonCodeFltTo", "PersonCodeFltTo",value);} }
	
		/// <summary>
		/// Get Raw PathFile from row in the datarow.
		/// Set a value in the slDataObject to PathFile
		/// 	Is default null
		/// </summary>
		public string PathFile { get { return GetRawValue<string>("PlpathFile"); } set{SetRawValueString("PlpathFile", "PathFile",value);} }
	
		/// <summary>
		/// Get Raw Fdate from row in the datarow.
		/// Set a value in the slDataObject to Fdate
		/// 	Is default null
		/// </summary>
		public DateTime? Fdate { get { return GetRawValue<DateTime?>("plFdate"); } set{SetRawValueNullable<DateTime>("plFdate", "Fdate",value);} }
	
		/// <summary>
		/// Get Raw TDate from row in the datarow.
		/// Set a value in the slDataObject to TDate
		/// 	Is default null
		/// </summary>
		public DateTime? TDate { get { return GetRawValue<DateTime?>("plTDate"); } set{SetRawValueNullable<DateTime>("plTDate", "TDate",value);} }

		/// <summary>
		/// Get Raw ChangedSalary from row in the datarow.
		/// Set a value in the slDataObject to ChangedSalary
		/// 	Is default null
		/// </summary>
		public short? ChangedSalary { get { return GetRawValue<short?>("plChangedSalary"); } set{SetRawValueNullable<short>("plChangedSalary", "ChangedSalary",value);} }
	
		/// <summary>
		/// Get Raw ChangedEmplModel from row in the datarow.
		/// Set a value in the slDataObject to ChangedEmplModel
		/// 	Is default null
		/// </summary>
		public short? ChangedEmplModel { get { return GetRawValue<short?>("plChangedEmplModel"); } set{SetRawValueNullable<short>("plChangedEmplModel", "ChangedEmplModel",value);} }
	
		/// <summary>
		/// Get Raw Active from row in the datarow.
		/// Set a value in the slDataObject to Active
		/// 	Is default 2
		/// </summary>
		public ActiveEnum? Active { get { return GetRawValueEnum<ActiveEnum?>(typeof(ActiveEnum),"plActive"); } set{SetRawValueNullable<ActiveEnum>("plActive", "Active",value);} }
	
		/// <summary>
		/// Get Raw SepeComm from row in the datarow.
		/// Set a value in the slDataObject to SepeComm
		/// 	Is default 1
		/// </summary>
		public SepeCommEnum? SepeComm { get { return GetRawValueEnum<SepeCommEnum?>(typeof(SepeCommEnum),"plSepeComm"); } set{SetRawValueNullable<SepeCommEnum>("plSepeComm", "SepeComm",value);} }
	
		/// <summary>
		/// Get Raw ExportType from row in the datarow.
		/// Set a value in the slDataObject to ExportType
		/// 	Is default null
		/// </summary>
		public ExportTypeEnum? ExportType { get { return GetRawValueEnum<ExportTypeEnum?>(typeof(ExportTypeEnum),"plExportType"); } set{SetRawValueNullable<ExportTypeEnum>("plExportType", "ExportType",value);} }
	
		/// <summary>
		/// Get Raw Comments from row in the datarow.
		/// Set a value in the slDataObject to Comments
		/// 	Is default null
		/// </summary>
		public string Comments { get { return GetRawValue<string>("plComments"); } set{SetRawValueString("plComments", "Comments",value);} }
	
		/// <summary>
		/// Get Raw EmplIDs from row in the datarow.
		/// Set a value in the slDataObject to EmplIDs
		/// 	Is default null
		/// </summary>
		public Byte[] EmplIDs { get { return GetRawValue<Byte[]>("plEmplIDs"); } set{SetRawValue<Byte[]>("plEmplIDs", "EmplIDs",value);} }
	

		#region Methods
		/// <summary>
		/// As in the E3 record, each check returns true when the field passes, and only a null
		/// value fails a CheckNull rule. An empty string still counts as present.
		/// </summary>
		private bool CheckNull_ID() {
			return !(ID == null);
		}
		private bool CheckNull_CompsIDs() {
			return !(CompsIDs == null);
		}
		private bool CheckNull_CompSitesIDs() {
			return !(CompSitesIDs == null);
		}
		/// <summary>
		/// PathFile maps to the column "PlpathFile", which has an uppercase P and a lowercase p
		/// unlike the other "pl" columns. The property reads and writes that exact name.
		/// </summary>
		private bool CheckNull_PathFile() {
			return !(PathFile == null);
		}
		/// <summary>
		/// The Active rule requires a value. The defaults described in the property comments (2 for
		/// Active, 1 for SepeComm) are not applied by InitDefaultValues here.
		/// </summary>
		private bool CheckNull_Active() {
			return Active != null;
		}

		/// <summary>
		/// Null passes the size rule so that a missing value is reported only by CheckNull. For
		/// example, a 50-character CompsIDs passes and a 51-character one fails.
		/// </summary>
		private bool CheckSize_CompsIDs() {
			return (CompsIDs == null || CompsIDs.Length <= 50);
		}

		private bool CheckSize_CompSitesIDs() {
			return (CompSitesIDs == null || CompSitesIDs.Length <= 4000);
		}

		/// <summary>
		/// Activity is optional, since it has no null rule, and is limited to 50 characters.
		/// </summary>
		private bool CheckSize_Activity() {
			return (Activity == null || Activity.Length <= 50);
		}

		private bool CheckSize_EmploymentModelIDs() {
			return (EmploymentModelIDs == null || EmploymentModelIDs.Length <= 4000);
		}

		private bool CheckSize_SpecialtyIDs() {
			return (SpecialtyIDs == null || SpecialtyIDs.Length <= 2000);
		}

		/// <summary>
		/// All six employment and person code filters share one 25-character limit, and the limit
		/// is inclusive.
		/// </summary>
		private bool CheckSize_EmploymentCodeFlt() {
			return (EmploymentCodeFlt == null || EmploymentCodeFlt.Length <= 25);
		}

		private bool CheckSize_EmploymentCodeFltFrom() {
			return (EmploymentCodeFltFrom == null || EmploymentCodeFltFrom.Length <= 25);
		}

		private bool CheckSize_EmploymentCodeFltTo() {
			return (EmploymentCodeFltTo == null || EmploymentCodeFltTo.Length <= 25);
		}

		private bool CheckSize_PersonCodeFlt() {
			return (PersonCodeFlt == null || PersonCodeFlt.Length <= 25);
		}

		private bool CheckSize_PersonCodeFltFrom() {
			return (PersonCodeFltFrom == null || PersonCodeFltFrom.Length <= 25);
		}

		private bool CheckSize_PersonCodeFltTo() {
			return (PersonCodeFltTo == null || PersonCodeFltTo.Length <= 25);
		}

		private bool CheckSize_PathFile() {
			return (PathFile == null || PathFile.Length <= 250);
		}

		/// <summary>
		/// Comments allows up to 200 characters. The rule measures Length in UTF-16 code units, not
		/// in bytes.
		/// </summary>
		private bool CheckSize_Comments() {
			return (Comments == null || Comments.Length <= 200);
		}


        /// <summary>
        /// The list starts from the base rules, and the null rules are added ahead of the size
        /// rules. The date fields, ChangedSalary, ChangedEmplModel, SepeComm, ExportType and
        /// EmplIDs get no rules from this class.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> list = base.CreateRules();

            list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            list.Add(new SimpleRule("CompsIDs", "Companies ID cannot be null", new SimpleRuleDelegate(CheckNull_CompsIDs)));
            list.Add(new SimpleRule("CompSitesIDs", "Companies Sites cannot be null", new SimpleRuleDelegate(CheckNull_CompSitesIDs)));
            list.Add(new SimpleRule("PathFile", "PathFile cannot be null", new SimpleRuleDelegate(CheckNull_PathFile)));
            list.Add(new SimpleRule("Active", "Active cannot be null", new SimpleRuleDelegate(CheckNull_Active)));


			list.Add(new SimpleRule("CompsIDs", "CompsIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CompsIDs)));

			list.Add(new SimpleRule("CompSitesIDs", "CompSitesIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CompSitesIDs)));

			list.Add(new SimpleRule("Activity", "Activity exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Activity)));

			list.Add(new SimpleRule("EmploymentModelIDs", "EmploymentModelIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentModelIDs)));

			list.Add(new SimpleRule("SpecialtyIDs", "SpecialtyIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_SpecialtyIDs)));

			list.Add(new SimpleRule("EmploymentCodeFlt", "EmploymentCodeFlt exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFlt)));

			list.Add(new SimpleRule("EmploymentCodeFltFrom", "EmploymentCodeFltFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFltFrom)));

			list.Add(new SimpleRule("EmploymentCodeFltTo", "EmploymentCodeFltTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFltTo)));

			list.Add(new SimpleRule("PersonCodeFlt", "PersonCodeFlt exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFlt)));

			list.Add(new SimpleRule("PersonCodeFltFrom", "PersonCodeFltFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFltFrom)));

			list.Add(new SimpleRule("PersonCodeFltTo", "PersonCodeFltTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFltTo)));

			list.Add(new SimpleRule("PathFile", "PathFile exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PathFile)));

			list.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comments)));

            return list;
        }
		#endregion

        #region Enumerated types
        /// <summary>
        /// Enumerated type for "Active" column's values
        /// </summary>
        public enum ActiveEnum
        {
            /// <summary>
            /// These values are stored in "plActive". Renumbering them would change the meaning of
            /// rows already saved.
            /// </summary>
            Active = 1,
            Inactive = 2,
            Both = 3
        }
        #endregion

        #region Enumerated types

        /// <summary>
        /// Enumerated type for "ExportType" column's values
        /// </summary>
        public enum ExportTypeEnum
        {
            /// <summary>
            /// This ExportTypeEnum is nested in the E4 class and is a different type from the E3
            /// one of the same name. Values stored in "plExportType" for E4 mean Comp or Site.
            /// </summary>
            Comp = 1,
            Site = 2
        }
        #endregion

        #region Enumerated types

        /// <summary>
        /// Enumerated type for "SepeComm" column's values
        /// </summary>
        public enum SepeCommEnum
        {
            /// <summary>
            /// The values are stored in "plSepeComm", and the property comment gives 1 (EmplModel)
            /// as the default.
            /// </summary>
            EmplModel = 1,
            Empl = 2
        }
        #endregion

		/// <summary>
		/// Only the ID is assigned for a new record. Required fields such as CompsIDs,
		/// CompSitesIDs, PathFile and Active stay empty until they are set, so the rules fail until
		/// then.
		/// </summary>
		public override void InitDefaultValues()
        {
            ID = NewGuid ();
        }

        /// <summary>
        /// NewGuid is virtual so a subclass can replace how IDs are generated. The value is the
        /// string form of the result of slSys.NewGuid.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString ();
        }
    }


}
