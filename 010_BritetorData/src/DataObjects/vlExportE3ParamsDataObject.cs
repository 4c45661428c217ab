using DalreTix.Base;
using DalreTix.Base.DataObjects;
using System;
using System.Collections.Generic;
using System.Data;




namespace Britetor.Data.DataObjects { 


	/// <summary>
	/// DataObject about table plvlExportE3Params
	/// </summary>
	public class vlExportE3ParamsDataObject : slDataObject {
		#region Constructors

		/// <summary>
		/// Creates a new instance of the slDataObject class.
		/// </summary>
		/// <param name="row">DataRow with all column information.</param>
		/// <param name="dataObjectContext">A processing context.</param>
		public vlExportE3ParamsDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		/// Get Raw Active from row in the datarow.
		/// Set a value in the slDataObject to Active
		/// 	Is default 2
		/// </summary>
		public ActiveEnum? Active { get { return GetRawValueEnum<ActiveEnum?>(typeof(ActiveEnum),"plActive"); } set{SetRawValueNullable<ActiveEnum>("plActive", "Active",value);} }
	
		/// <summary>
		/// Get Raw EmplIDs from row in the datarow.
		/// Set a value in the slDataObject to EmplIDs
		/// 	Is default null
		/// </summary>
		public Byte[] EmplIDs { get { return GetRawValue<Byte[]>("plEmplIDs"); } set{SetRawValue<Byte[]>("plEmplIDs", "EmplIDs",value);} }
	
		/// <summary>
		/// Get Raw File from row in the datarow.
		/// Set a value in the slDataObject to File
		/// 	Is default null
		/// </summary>
		public string File { get { return GetRawValue<string>("plFile"); } set{SetRawValueString("plFile", "File",value);} }
	
		/// <summary>
		/// Get Raw ExportType from row in the datarow.
		/// Set a value in the slDataObject to ExportType
		/// 	Is default null
		/// </summary>
		public ExportTypeEnum? ExportType { get { return GetRawValueEnum<ExportTypeEnum?>(typeof(ExportTypeEnum),"plExportType"); } set{SetRawValueNullable<ExportTypeEnum>("plExportType", "ExportType",value);} }
	
		/// <summary>
		/// Get Raw UserName from row in the datarow.
		/// Set a value in the slDataObject to UserName
		/// 	Is default null
		/// </summary>
		public string UserName { get { return GetRawValue<string>("plUserName"); } set{SetRawValueString("plUserName", "UserName",value);} }
	
		/// <summary>
		/// Get Raw Password from row in the datarow.
		/// Set a value in the slDataObject to Password
		/// 	Is default null
		/// </summary>
		public string Password { get { return GetRawValue<string>("plPassword"); } set{SetRawValueString("plPassword", "Password",value);} }
	
		/// <summary>
		/// Get Raw Site from row in the datarow.
		/// Set a value in the slDataObject to Site
		/// 	Is default null
		/// </summary>
		public string Site { get { return GetRawValue<string>("plSite"); } set{SetRawValueString("plSite", "Site",value);} }
	
		/// <summary>
		/// Get Raw UserID from row in the datarow.
		/// Set a value in the slDataObject to UserID
		/// 	Is default null
		/// </summary>
		public string UserID { get { return GetRawValue<string>("plUserID"); } set{SetRawValueString("plUserID", "UserID",value);} }
	
		/// <summary>
		/// Get Raw WrpsID from row in the datarow.
		/// Set a value in the slDataObject to WrpsID
		/// 	Is default null
		/// </summary>
		public string WrpsID { get { return GetRawValue<string>("plWrpsID"); } set{SetRawValueString("plWrpsID", "WrpsID",value);} }
	
		/// <summary>
		/// Get Raw Execution from row in the datarow.
		/// Set a value in the slDataObject to Execution
		/// 	Is default null
		/// </summary>
		public string Execution { get { return GetRawValue<string>("plExecution"); } set{SetRawValueString("plExecution", "Execution",value);} }
	
		/// <summary>
		/// Get Raw ExecutionTime from row in the datarow.
		/// Set a value in the slDataObject to ExecutionTime
		/// 	Is default null
		/// </summary>
		public string ExecutionTime { get { return GetRawValue<string>("plExecutionTime"); } set{SetRawValueString("plExecutionTime", "ExecutionTime",value);} }
	
		/// <summary>
		/// Get Raw UploadFile from row in the datarow.
		/// Set a value in the slDataObject to UploadFile
		/// 	Is default null
		/// </summary>
		public short? UploadFile { get { return GetRawValue<short?>("plUploadFile"); } set{SetRawValueNullable<short>("plUploadFile", "UploadFile",value);} }
	

		#region Methods
		/// <summary>
		/// The CheckNull methods serve as rule delegates for CreateRules and return true when the
		/// field passes. A false result means the record breaks the rule and the field is reported
		/// with the message attached in CreateRules.
		/// </summary>
		private bool CheckNull_ID() {
			// Only null fails this rule. An empty string passes, so a value of zero length still
			// satisfies the requirement.
			return !(ID == null);
		}
		private bool CheckNull_CompsIDs() {
			return !(CompsIDs == null);
		}
		private bool CheckNull_CompSitesIDs() {
			return !(CompSitesIDs == null);
		}
		/// <summary>
		/// PathFile reads and writes the column "PlpathFile", which is spelled differently from the
		/// other "pl" columns. Any rename of that column has to keep the two strings in the
		/// property in step.
		/// </summary>
		private bool CheckNull_PathFile() {
			return !(PathFile == null);
		}
		/// <summary>
		/// Active is a nullable enum, so null means the column holds no value. The rule requires a
		/// value even though the property comment describes a default of 2 (Inactive).
		/// </summary>
		private bool CheckNull_Active() {
			return Active != null;
		}

		/// <summary>
		/// Each CheckSize method treats null as passing and leaves the null case to CheckNull. A
		/// field with no value therefore fails at most once, under its null rule, and never under
		/// both rules. For example, a 51-character CompsIDs fails only this rule, while a null
		/// CompsIDs fails only CheckNull_CompsIDs.
		/// </summary>
		private bool CheckSize_CompsIDs() {
			// CompsIDs is limited to 50 characters, which is far below CompSitesIDs at 4000. If
			// CompsIDs is built as a joined list of identifiers, each extra entry adds its own
			// length plus any separator.
			return (CompsIDs == null || CompsIDs.Length <= 50);
		}

		private bool CheckSize_CompSitesIDs() {
			// The limit is inclusive, so a string of exactly 4000 characters passes and one of
			// 4001 fails. Length counts UTF-16 code units, so a character outside the Basic
			// Multilingual Plane counts as 2.
			return (CompSitesIDs == null || CompSitesIDs.Length <= 4000);
		}

		private bool CheckSize_EmploymentModelIDs() {
			return (EmploymentModelIDs == null || EmploymentModelIDs.Length <= 4000);
		}

		private bool CheckSize_SpecialtyIDs() {
			return (SpecialtyIDs == null || SpecialtyIDs.Length <= 2000);
		}

		/// <summary>
		/// The six code filters (single, From and To for both employment and person codes) all
		/// share the same 25-character limit. A change to one of them would normally be made to all
		/// six.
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

		/// <summary>
		/// PathFile allows 250 characters while File allows 255. The two limits differ and are
		/// checked separately, so a path and a file name each have their own limit.
		/// </summary>
		private bool CheckSize_PathFile() {
			return (PathFile == null || PathFile.Length <= 250);
		}

		private bool CheckSize_File() {
			return (File == null || File.Length <= 255);
		}

		private bool CheckSize_UserName() {
			return (UserName == null || UserName.Length <= 100);
		}

		/// <summary>
		/// The limit counts the characters of Password exactly as it is stored in the record. No
		/// hashing or encoding is applied in this class.
		/// </summary>
		private bool CheckSize_Password() {
			return (Password == null || Password.Length <= 100);
		}

		private bool CheckSize_Site() {
			return (Site == null || Site.Length <= 200);
		}

		private bool CheckSize_UserID() {
			return (UserID == null || UserID.Length <= 200);
		}

		private bool CheckSize_WrpsID() {
			return (WrpsID == null || WrpsID.Length <= 200);
		}

		private bool CheckSize_Execution() {
			return (Execution == null || Execution.Length <= 200);
		}

		private bool CheckSize_ExecutionTime() {
			return (ExecutionTime == null || ExecutionTime.Length <= 200);
		}


        /// <summary>
        /// The base rules come first and this class appends its own, so the order of the list
        /// decides the order of the messages. The null rules go before the size rules, so a missing
        /// field is reported before any length issue.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> list = base.CreateRules();

            // The ID is required, but InitDefaultValues fills it for a new record. This rule
            // therefore catches mostly records whose ID was cleared afterwards, or rows loaded
            // with no ID.
            list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            list.Add(new SimpleRule("CompsIDs", "Companies ID cannot be null", new SimpleRuleDelegate(CheckNull_CompsIDs)));
            list.Add(new SimpleRule("CompSitesIDs", "Companies Sites cannot be null", new SimpleRuleDelegate(CheckNull_CompSitesIDs)));
            list.Add(new SimpleRule("PathFile", "PathFile cannot be null", new SimpleRuleDelegate(CheckNull_PathFile)));
            list.Add(new SimpleRule("Active", "Active cannot be null", new SimpleRuleDelegate(CheckNull_Active)));


			// CompsIDs has two rules. The null rule above and this size rule attach to the same
			// field name, and at most one of them fails for any given value.
			list.Add(new SimpleRule("CompsIDs", "CompsIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CompsIDs)));

			list.Add(new SimpleRule("CompSitesIDs", "CompSitesIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CompSitesIDs)));

			list.Add(new SimpleRule("EmploymentModelIDs", "EmploymentModelIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentModelIDs)));

			list.Add(new SimpleRule("SpecialtyIDs", "SpecialtyIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_SpecialtyIDs)));

			list.Add(new SimpleRule("EmploymentCodeFlt", "EmploymentCodeFlt exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFlt)));

			list.Add(new SimpleRule("EmploymentCodeFltFrom", "EmploymentCodeFltFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFltFrom)));

			list.Add(new SimpleRule("EmploymentCodeFltTo", "EmploymentCodeFltTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFltTo)));

			list.Add(new SimpleRule("PersonCodeFlt", "PersonCodeFlt exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFlt)));

			list.Add(new SimpleRule("PersonCodeFltFrom", "PersonCodeFltFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFltFrom)));

			list.Add(new SimpleRule("PersonCodeFltTo", "PersonCodeFltTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFltTo)));

			// Any field without a rule here, such as the dates, ExportType, EmplIDs and
			// UploadFile, has neither a null check nor a length check from this class.
			list.Add(new SimpleRule("PathFile", "PathFile exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PathFile)));

			list.Add(new SimpleRule("File", "File exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_File)));

			list.Add(new SimpleRule("UserName", "UserName exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_UserName)));

			list.Add(new SimpleRule("Password", "Password exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Password)));

			list.Add(new SimpleRule("Site", "Site exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Site)));

			list.Add(new SimpleRule("UserID", "UserID exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_UserID)));

			list.Add(new SimpleRule("WrpsID", "WrpsID exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_WrpsID)));

			list.Add(new SimpleRule("Execution", "Execution exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Execution)));

			list.Add(new SimpleRule("ExecutionTime", "ExecutionTime exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_ExecutionTime)));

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
            /// These numbers are stored in the "plActive" column, so changing any of them would
            /// change how saved rows are read. Rows already stored with the old value would map to
            /// a different member or to none.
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
            /// The values 1 and 2 are persisted in "plExportType". This enum is separate from the
            /// ExportTypeEnum of the same name in vlExportE4ParamsDataObject, and the two have
            /// different members.
            /// </summary>
            Warn = 1,
            Dismis = 2
        }
        #endregion

		/// <summary>
		/// InitDefaultValues sets only the ID. Every other field keeps whatever the row gives it,
		/// so Active has no value here unless something else sets it, and it must be set before the
		/// Active rule can pass.
		/// </summary>
		public override void InitDefaultValues()
        {
            ID = NewGuid ();
        }

        /// <summary>
        /// NewGuid is virtual so a subclass can supply a different ID, for example a fixed value
        /// for tests. The result is the string form of the value returned by slSys.NewGuid.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString ();
        }
    }


}
