/*
 * Wraps one row of an APD export parameter table in typed properties, each reading and writing a
 * "pl"-prefixed column through the base raw-value helpers. CreateRules appends to the base list
 * required-value rules for six fields and maximum-length rules for nine string fields.
 * InitDefaultValues only assigns a new ID from the overridable NewGuid, so the other required
 * fields must come from the caller or the row.
 */
using DalreTix.Base.DataObjects;
using System;
using System.Collections.Generic;
using System.Data;

namespace Britetor.Data.DataObjects {
	public class vlAPDExportParamsDataObject : slDataObject {

		/// <summary>
		/// The base takes the row and context unchanged, and nothing is defaulted here.
		/// </summary>
		public vlAPDExportParamsDataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext) {
		}

		public string ID {
			get {
				return base.GetRawValue<string>("plID");
			}
			set {
				base.SetRawValueString("plID", "ID", value);
			}
		}

		public string Sites {
			get {
				return base.GetRawValue<string>("plSites");
			}
			set {
				base.SetRawValueString("plSites", "Sites", value);
			}
		}

		public string Companies {
			get {
				return base.GetRawValue<string>("plCompanies");
			}
			set {
				base.SetRawValueString("plCompanies", "Companies", value);
			}
		}

		public string FilePath {
			get {
				return base.GetRawValue<string>("plFilePath");
			}
			set {
				base.SetRawValueString("plFilePath", "FilePath", value);
			}
		}

		/// <summary>
		/// A plain short with no enum mapping. It is required but gets no default, so it must be
		/// set before the rules pass.
		/// </summary>
		public short? ExportType {
			get {
				return base.GetRawValue<short?>("plExportType");
			}
			set {
				base.SetRawValueNullable<short>("plExportType", "ExportType", value);
			}
		}

		/// <summary>
		/// The person-code and employment-code filters are capped at 25 characters here, below the
		/// 50 and 250 limits the calc parameters allow for the same names, so a value copied from
		/// there can fail these rules.
		/// </summary>
		public string PersonCodeFlt {
			get {
				return base.GetRawValue<string>("plPersonCodeFlt");
			}
			set {
				base.SetRawValueString("plPersonCodeFlt", "PersonCodeFlt", value);
			}
		}

		public string PersonCodeFltFrom {
			get {
				return base.GetRawValue<string>("plPersonCodeFltFrom");
			}
			set {
				base.SetRawValueString("plPersonCodeFltFrom", "PersonCodeFltFrom", value);
			}
		}

		public string PersonCodeFltTo {
			get {
				return base.GetRawValue<string>("plPersonCodeFltTo");
			}
			set {
				base.SetRawValueString("plPersonCodeFltTo", "PersonCodeFltTo", value);
			}
		}

		public string EmploymentCodeFlt {
			get {
				return base.GetRawValue<string>("plEmploymentCodeFlt");
			}
			set {
				base.SetRawValueString("plEmploymentCodeFlt", "EmploymentCodeFlt", value);
			}
		}

		public string EmploymentCodeFltFrom {
			get {
				return base.GetRawValue<string>("plEmploymentCodeFltFrom");
			}
			set {
				base.SetRawValueString("plEmploymentCodeFltFrom", "EmploymentCodeFltFrom", value);
			}
		}

		public string EmploymentCodeFltTo {
			get {
				return base.GetRawValue<string>("plEmploymentCodeFltTo");
			}
			set {
				base.SetRawValueString("plEmploymentCodeFltTo", "EmploymentCodeFltTo", value);
			}
		}

		/// <summary>
		/// Required by CreateRules and not defaulted.
		/// </summary>
		public string HeaderID {
			get {
				return base.GetRawValue<string>("plHeaderID");
			}
			set {
				base.SetRawValueString("plHeaderID", "HeaderID", value);
			}
		}

		/// <summary>
		/// Optional: no rule covers SubmissionDate, StatementType or PeriID.
		/// </summary>
		public DateTime? SubmissionDate {
			get {
				return base.GetRawValue<DateTime?>("plSubmissionDate");
			}
			set {
				base.SetRawValueNullable<DateTime>("plSubmissionDate", "SubmissionDate", value);
			}
		}

		public StatementTypeEnum? StatementType {
			get {
				return base.GetRawValueEnum<StatementTypeEnum?>(typeof(StatementTypeEnum), "plStatementType");
			}
			set {
				base.SetRawValueNullable<StatementTypeEnum>("plStatementType", "StatementType", value);
			}
		}

		public string PeriID {
			get {
				return base.GetRawValue<string>("plPeriID");
			}
			set {
				base.SetRawValueString("plPeriID", "PeriID", value);
			}
		}


	#region Rules		

		private bool CheckNull_ID() {
			return this.ID != null;
		}
		
		private bool CheckNull_Sites() {
			return this.Sites != null;
		}
		
		private bool CheckNull_Companies() {
			return this.Companies != null;
		}
		
		private bool CheckNull_FilePath() {
			return this.FilePath != null;
		}
		
		/// <summary>
		/// True exactly when ExportType has a value, since null stays null after the int?
		/// conversion.
		/// </summary>
		private bool CheckNull_ExportType() {
			return (this.ExportType.HasValue ? (int?)this.ExportType : default(int?)) != null;
		}
		
		private bool CheckNull_HeaderID() {
			return this.HeaderID != null;
		}
		

		/// <summary>
		/// Size checks pass on null, leaving absence to the null rules.
		/// </summary>
		private bool CheckSize_Sites() {
			return (this.Sites == null || this.Sites.Length <= 4000);
		}
		
		private bool CheckSize_Companies() {
			return (this.Companies == null || this.Companies.Length <= 4000);
		}
		
		/// <summary>
		/// For example, a 151-character FilePath fails this rule, while a null one fails only
		/// CheckNull_FilePath.
		/// </summary>
		private bool CheckSize_FilePath() {
			return (this.FilePath == null || this.FilePath.Length <= 150);
		}
		
		private bool CheckSize_PersonCodeFlt() {
			return (this.PersonCodeFlt == null || this.PersonCodeFlt.Length <= 25);
		}
		
		private bool CheckSize_PersonCodeFltFrom() {
			return (this.PersonCodeFltFrom == null || this.PersonCodeFltFrom.Length <= 25);
		}
		
		private bool CheckSize_PersonCodeFltTo() {
			return (this.PersonCodeFltTo == null || this.PersonCodeFltTo.Length <= 25);
		}
		
		private bool CheckSize_EmploymentCodeFlt() {
			return (this.EmploymentCodeFlt == null || this.EmploymentCodeFlt.Length <= 25);
		}
		
		private bool CheckSize_EmploymentCodeFltFrom() {
			return (this.EmploymentCodeFltFrom == null || this.EmploymentCodeFltFrom.Length <= 25);
		}
		
		private bool CheckSize_EmploymentCodeFltTo() {
			return (this.EmploymentCodeFltTo == null || this.EmploymentCodeFltTo.Length <= 25);
		}


		/// <summary>
		/// Base rules come first, then the six null rules, then the nine length rules. Sites,
		/// Companies and FilePath each get one rule of each kind.
		/// </summary>
		protected override List<slRule> CreateRules() {
			List<slRule> rules = base.CreateRules();
						
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));			
			rules.Add(new SimpleRule("Sites", "Sites cannot be null", new SimpleRuleDelegate(CheckNull_Sites)));			
			rules.Add(new SimpleRule("Companies", "Companies cannot be null", new SimpleRuleDelegate(CheckNull_Companies)));			
			rules.Add(new SimpleRule("FilePath", "FilePath cannot be null", new SimpleRuleDelegate(CheckNull_FilePath)));			
			rules.Add(new SimpleRule("ExportType", "Export Type cannot be null", new SimpleRuleDelegate(CheckNull_ExportType)));			
			rules.Add(new SimpleRule("HeaderID", "Header APD cannot be null", new SimpleRuleDelegate(CheckNull_HeaderID)));			
			rules.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Sites)));			
			rules.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Companies)));			
			rules.Add(new SimpleRule("FilePath", "FilePath exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_FilePath)));			
			rules.Add(new SimpleRule("PersonCodeFlt", "PersonCodeFlt exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFlt)));			
			rules.Add(new SimpleRule("PersonCodeFltFrom", "PersonCodeFltFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFltFrom)));			
			rules.Add(new SimpleRule("PersonCodeFltTo", "PersonCodeFltTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFltTo)));			
			rules.Add(new SimpleRule("EmploymentCodeFlt", "EmploymentCodeFlt exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFlt)));			
			rules.Add(new SimpleRule("EmploymentCodeFltFrom", "EmploymentCodeFltFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFltFrom)));			
			rules.Add(new SimpleRule("EmploymentCodeFltTo", "EmploymentCodeFltTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFltTo)));

			return rules;
		}

	#endregion

		/// <summary>
		/// Only the ID is set, so Sites, Companies, FilePath, ExportType and HeaderID stay as the
		/// row holds them.
		/// </summary>
		public override void InitDefaultValues() {
			this.ID = this.NewGuid();
		}

		/// <summary>
		/// Override for special custom Guid generators
		/// </summary>
		public virtual string NewGuid() {
			// Returns slSys.NewGuid() in string form for the string ID column.
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		/// <summary>
		/// A separate nested type from the calc object's StatementTypeEnum, with the same values 1
		/// to 4 and no zero member.
		/// </summary>
		public enum StatementTypeEnum : int {
			Normal = 1,
			Stopped = 2,
			Resubmission = 3,
			Additional = 4,
		}
	}
}
