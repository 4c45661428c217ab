/*
 * Wraps one row of an APD calculation parameter table as a typed object. Each property reads and
 * writes a column whose name is the property name with a "pl" prefix, using the base class's
 * raw-value helpers and passing the property name alongside. Nullable value types, enums and byte
 * arrays each go through their own helper overload. CreateRules adds to the base rule list a
 * required-value rule for ten fields and a maximum-length rule for fourteen string fields, each
 * backed by a private check method. InitDefaultValues gives a new row a generated ID and zeroes
 * four of its five short fields, leaving DelExported unset.
 */
using DalreTix.Base.DataObjects;
using System;
using System.Collections.Generic;
using System.Data;

namespace Britetor.Data.DataObjects {
	public class vlAPDCalcParamsDataObject : slDataObject {

		/// <summary>
		/// The row and context are handed straight to the base, and no column is read or defaulted
		/// here, so defaults come only from InitDefaultValues.
		/// </summary>
		public vlAPDCalcParamsDataObject(DataRow row, slDataObjectContext dataObjectContext)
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

		public DateTime? PaymDateTo {
			get {
				return base.GetRawValue<DateTime?>("plPaymDateTo");
			}
			set {
				base.SetRawValueNullable<DateTime>("plPaymDateTo", "PaymDateTo", value);
			}
		}

		public string UserID {
			get {
				return base.GetRawValue<string>("plUserID");
			}
			set {
				base.SetRawValueString("plUserID", "UserID", value);
			}
		}

		public string WrpsID {
			get {
				return base.GetRawValue<string>("plWrpsID");
			}
			set {
				base.SetRawValueString("plWrpsID", "WrpsID", value);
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

		public string Sites {
			get {
				return base.GetRawValue<string>("plSites");
			}
			set {
				base.SetRawValueString("plSites", "Sites", value);
			}
		}

		public DateTime? StopDate {
			get {
				return base.GetRawValue<DateTime?>("plStopDate");
			}
			set {
				base.SetRawValueNullable<DateTime>("plStopDate", "StopDate", value);
			}
		}

		public DateTime? PaymDateFrom {
			get {
				return base.GetRawValue<DateTime?>("plPaymDateFrom");
			}
			set {
				base.SetRawValueNullable<DateTime>("plPaymDateFrom", "PaymDateFrom", value);
			}
		}

		public string PeriIDs {
			get {
				return base.GetRawValue<string>("plPeriIDs");
			}
			set {
				base.SetRawValueString("plPeriIDs", "PeriIDs", value);
			}
		}

		/// <summary>
		/// Read through the enum helper with the enum's type, so the stored number maps to a
		/// StatementTypeEnum member. It is written back as a nullable enum and no rule requires it.
		/// </summary>
		public StatementTypeEnum? StatementType {
			get {
				return base.GetRawValueEnum<StatementTypeEnum?>(typeof(StatementTypeEnum), "plStatementType");
			}
			set {
				base.SetRawValueNullable<StatementTypeEnum>("plStatementType", "StatementType", value);
			}
		}

		/// <summary>
		/// CreateRules requires this field, but InitDefaultValues does not set it, so it fails its
		/// rule unless the caller assigns it or the row already holds a value.
		/// </summary>
		public short? DelExported {
			get {
				return base.GetRawValue<short?>("plDelExported");
			}
			set {
				base.SetRawValueNullable<short>("plDelExported", "DelExported", value);
			}
		}

		public string DelIDs {
			get {
				return base.GetRawValue<string>("plDelIDs");
			}
			set {
				base.SetRawValueString("plDelIDs", "DelIDs", value);
			}
		}

		/// <summary>
		/// Stored as raw bytes through the plain SetRawValue overload rather than the string or
		/// nullable helpers. No rule checks its presence or length.
		/// </summary>
		public Byte[] EmplIDs {
			get {
				return base.GetRawValue<byte[]>("plEmplIDs");
			}
			set {
				base.SetRawValue<byte[]>("plEmplIDs", "EmplIDs", value);
			}
		}

		/// <summary>
		/// Mapped through the enum helper like StatementType and not required by any rule.
		/// </summary>
		public PaymentAreaEnum? PaymentArea {
			get {
				return base.GetRawValueEnum<PaymentAreaEnum?>(typeof(PaymentAreaEnum), "plPaymentArea");
			}
			set {
				base.SetRawValueNullable<PaymentAreaEnum>("plPaymentArea", "PaymentArea", value);
			}
		}

		public InstTypeEnum? InstType {
			get {
				return base.GetRawValueEnum<InstTypeEnum?>(typeof(InstTypeEnum), "plInstType");
			}
			set {
				base.SetRawValueNullable<InstTypeEnum>("plInstType", "InstType", value);
			}
		}

		public string Type {
			get {
				return base.GetRawValue<string>("plType");
			}
			set {
				base.SetRawValueString("plType", "Type", value);
			}
		}

		public string Comments {
			get {
				return base.GetRawValue<string>("plComments");
			}
			set {
				base.SetRawValueString("plComments", "Comments", value);
			}
		}

		public short? RetroAsRegular {
			get {
				return base.GetRawValue<short?>("plRetroAsRegular");
			}
			set {
				base.SetRawValueNullable<short>("plRetroAsRegular", "RetroAsRegular", value);
			}
		}

		public short? RetroNotPaymDate {
			get {
				return base.GetRawValue<short?>("plRetroNotPaymDate");
			}
			set {
				base.SetRawValueNullable<short>("plRetroNotPaymDate", "RetroNotPaymDate", value);
			}
		}

		public DateTime? SubmissionDate {
			get {
				return base.GetRawValue<DateTime?>("plSubmissionDate");
			}
			set {
				base.SetRawValueNullable<DateTime>("plSubmissionDate", "SubmissionDate", value);
			}
		}

		public string ProjID {
			get {
				return base.GetRawValue<string>("plProjID");
			}
			set {
				base.SetRawValueString("plProjID", "ProjID", value);
			}
		}

		public short? IsBuilding {
			get {
				return base.GetRawValue<short?>("plIsBuilding");
			}
			set {
				base.SetRawValueNullable<short>("plIsBuilding", "IsBuilding", value);
			}
		}

		public string WadeIDs {
			get {
				return base.GetRawValue<string>("plWadeIDs");
			}
			set {
				base.SetRawValueString("plWadeIDs", "WadeIDs", value);
			}
		}

		/// <summary>
		/// InitDefaultValues zeroes this field along with the other three flags, but unlike them it
		/// is not in the required list.
		/// </summary>
		public short? ResetHistoric {
			get {
				return base.GetRawValue<short?>("plResetHistoric");
			}
			set {
				base.SetRawValueNullable<short>("plResetHistoric", "ResetHistoric", value);
			}
		}

		/// <summary>
		/// A byte array like EmplIDs, with no rule attached.
		/// </summary>
		public Byte[] EmplCategory {
			get {
				return base.GetRawValue<byte[]>("plEmplCategory");
			}
			set {
				base.SetRawValue<byte[]>("plEmplCategory", "EmplCategory", value);
			}
		}

		/// <summary>
		/// The From and To values are capped at 50 characters and ContCodes at 250 by the size
		/// rules. The same 50/250 split applies to the employment-code and person-code filters
		/// below.
		/// </summary>
		public string ContCodeFrom {
			get {
				return base.GetRawValue<string>("plContCodeFrom");
			}
			set {
				base.SetRawValueString("plContCodeFrom", "ContCodeFrom", value);
			}
		}

		public string ContCodes {
			get {
				return base.GetRawValue<string>("plContCodes");
			}
			set {
				base.SetRawValueString("plContCodes", "ContCodes", value);
			}
		}

		public string ContCodeTo {
			get {
				return base.GetRawValue<string>("plContCodeTo");
			}
			set {
				base.SetRawValueString("plContCodeTo", "ContCodeTo", value);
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


	#region Rules		

		/// <summary>
		/// Each check returns true when the field is valid. The message paired with it in
		/// CreateRules describes the false case.
		/// </summary>
		private bool CheckNull_ID() {
			return this.ID != null;
		}
		
		private bool CheckNull_UserID() {
			return this.UserID != null;
		}
		
		private bool CheckNull_WrpsID() {
			return this.WrpsID != null;
		}
		
		private bool CheckNull_Companies() {
			return this.Companies != null;
		}
		
		private bool CheckNull_Sites() {
			return this.Sites != null;
		}
		
		private bool CheckNull_PeriIDs() {
			return this.PeriIDs != null;
		}
		
		/// <summary>
		/// Lifting the short? to int? keeps null as null, so this is true exactly when DelExported
		/// has a value. For example, 0 passes and null fails.
		/// </summary>
		private bool CheckNull_DelExported() {
			return (this.DelExported.HasValue ? (int?)this.DelExported : default(int?)) != null;
		}
		
		private bool CheckNull_RetroAsRegular() {
			return (this.RetroAsRegular.HasValue ? (int?)this.RetroAsRegular : default(int?)) != null;
		}
		
		private bool CheckNull_RetroNotPaymDate() {
			return (this.RetroNotPaymDate.HasValue ? (int?)this.RetroNotPaymDate : default(int?)) != null;
		}
		
		private bool CheckNull_IsBuilding() {
			return (this.IsBuilding.HasValue ? (int?)this.IsBuilding : default(int?)) != null;
		}

		/// <summary>
		/// Size checks pass on null, so a missing value is reported only by the matching null rule.
		/// For example, a 4000-character Companies passes and a 4001-character one fails.
		/// </summary>
		private bool CheckSize_Companies() {
			return (this.Companies == null || this.Companies.Length <= 4000);
		}
		
		private bool CheckSize_Sites() {
			return (this.Sites == null || this.Sites.Length <= 4000);
		}
		
		/// <summary>
		/// PeriIDs is both required and capped at 2000 characters, half the limit for Companies and
		/// Sites.
		/// </summary>
		private bool CheckSize_PeriIDs() {
			return (this.PeriIDs == null || this.PeriIDs.Length <= 2000);
		}
		
		/// <summary>
		/// Comments has no null rule, so it is optional, but it is capped at 50 characters.
		/// </summary>
		private bool CheckSize_Comments() {
			return (this.Comments == null || this.Comments.Length <= 50);
		}
		
		/// <summary>
		/// WadeIDs is optional and capped at 4000 characters.
		/// </summary>
		private bool CheckSize_WadeIDs() {
			return (this.WadeIDs == null || this.WadeIDs.Length <= 4000);
		}
		
		private bool CheckSize_ContCodeFrom() {
			return (this.ContCodeFrom == null || this.ContCodeFrom.Length <= 50);
		}
		
		private bool CheckSize_ContCodes() {
			return (this.ContCodes == null || this.ContCodes.Length <= 250);
		}
		
		private bool CheckSize_ContCodeTo() {
			return (this.ContCodeTo == null || this.ContCodeTo.Length <= 50);
		}
		
		private bool CheckSize_EmploymentCodeFlt() {
			return (this.EmploymentCodeFlt == null || this.EmploymentCodeFlt.Length <= 250);
		}
		
		private bool CheckSize_EmploymentCodeFltFrom() {
			return (this.EmploymentCodeFltFrom == null || this.EmploymentCodeFltFrom.Length <= 50);
		}
		
		private bool CheckSize_EmploymentCodeFltTo() {
			return (this.EmploymentCodeFltTo == null || this.EmploymentCodeFltTo.Length <= 50);
		}
		
		private bool CheckSize_PersonCodeFlt() {
			return (this.PersonCodeFlt == null || this.PersonCodeFlt.Length <= 250);
		}
		
		private bool CheckSize_PersonCodeFltFrom() {
			return (this.PersonCodeFltFrom == null || this.PersonCodeFltFrom.Length <= 50);
		}
		
		private bool CheckSize_PersonCodeFltTo() {
			return (this.PersonCodeFltTo == null || this.PersonCodeFltTo.Length <= 50);
		}


		/// <summary>
		/// Starts from the base list and appends, so any base rules come first. All null rules are
		/// added before the length rules, and Companies, Sites and PeriIDs each get one rule of
		/// each kind under the same property name.
		/// </summary>
		protected override List<slRule> CreateRules() {
			List<slRule> rules = base.CreateRules();
						
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));			
			rules.Add(new SimpleRule("UserID", "User cannot be null", new SimpleRuleDelegate(CheckNull_UserID)));			
			rules.Add(new SimpleRule("WrpsID", "Workpost cannot be null", new SimpleRuleDelegate(CheckNull_WrpsID)));			
			rules.Add(new SimpleRule("Companies", "Companies cannot be null", new SimpleRuleDelegate(CheckNull_Companies)));			
			rules.Add(new SimpleRule("Sites", "Sites cannot be null", new SimpleRuleDelegate(CheckNull_Sites)));			
			rules.Add(new SimpleRule("PeriIDs", "Periods cannot be null", new SimpleRuleDelegate(CheckNull_PeriIDs)));			
			rules.Add(new SimpleRule("DelExported", "DelExported cannot be null", new SimpleRuleDelegate(CheckNull_DelExported)));			
			rules.Add(new SimpleRule("RetroAsRegular", "Flag retroactive as regular cannot be null", new SimpleRuleDelegate(CheckNull_RetroAsRegular)));			
			rules.Add(new SimpleRule("RetroNotPaymDate", "Flag retroactive not by payment date cannot be null", new SimpleRuleDelegate(CheckNull_RetroNotPaymDate)));			
			rules.Add(new SimpleRule("IsBuilding", "Is building cannot be null", new SimpleRuleDelegate(CheckNull_IsBuilding)));			
			rules.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Companies)));			
			rules.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Sites)));			
			rules.Add(new SimpleRule("PeriIDs", "PeriIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PeriIDs)));			
			rules.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comments)));			
			rules.Add(new SimpleRule("WadeIDs", "WadeIDs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_WadeIDs)));			
			rules.Add(new SimpleRule("ContCodeFrom", "ContCodeFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_ContCodeFrom)));			
			rules.Add(new SimpleRule("ContCodes", "ContCodes exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_ContCodes)));			
			rules.Add(new SimpleRule("ContCodeTo", "ContCodeTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_ContCodeTo)));			
			rules.Add(new SimpleRule("EmploymentCodeFlt", "EmploymentCodeFlt exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFlt)));			
			rules.Add(new SimpleRule("EmploymentCodeFltFrom", "EmploymentCodeFltFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFltFrom)));			
			rules.Add(new SimpleRule("EmploymentCodeFltTo", "EmploymentCodeFltTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmploymentCodeFltTo)));			
			rules.Add(new SimpleRule("PersonCodeFlt", "PersonCodeFlt exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFlt)));			
			rules.Add(new SimpleRule("PersonCodeFltFrom", "PersonCodeFltFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFltFrom)));			
			rules.Add(new SimpleRule("PersonCodeFltTo", "PersonCodeFltTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PersonCodeFltTo)));

			return rules;
		}

	#endregion

		/// <summary>
		/// Generates the ID through the overridable NewGuid and sets four flags to 0. UserID,
		/// WrpsID, Companies, Sites, PeriIDs and DelExported are left as the row holds them, so
		/// they still fail their null rules unless filled in.
		/// </summary>
		public override void InitDefaultValues() {
			this.ID = this.NewGuid();
			this.RetroAsRegular = 0;
			this.RetroNotPaymDate = 0;
			this.IsBuilding = 0;
			this.ResetHistoric = 0;
		}

		/// <summary>
		/// Override for special custom Guid generators
		/// </summary>
		public virtual string NewGuid() {
			// Returns slSys.NewGuid() in string form, which matches the string ID property it
			// feeds.
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		/// <summary>
		/// Values are stored as their int numbers. Other is 99 and EDOEAPNew, though declared last,
		/// is 20, so ordering by value differs from declaration order.
		/// </summary>
		public enum InstTypeEnum : int {
			Ika = 1,
			EtaaEngSect = 2,
			EtaaHealthSect = 3,
			EtaaLawSect = 4,
			TeaitCommSect = 5,
			TeaitPharma = 6,
			TeaitChem = 7,
			TeaitFood = 8,
			TeaitDrink = 9,
			EteapepOil = 10,
			TeaEapaeSe = 11,
			TeaitTourist = 12,
			TeaitPrivateEduc = 13,
			TapitPharma = 14,
			TapitPrivate = 15,
			NAT = 16,
			EtapMME = 17,
			EDOEAP = 18,
			MTPY = 19,
			Other = 99,
			EDOEAPNew = 20,
		}

		/// <summary>
		/// Numbered 1 to 5 with no zero member, so a stored or default 0 does not match any named
		/// value.
		/// </summary>
		public enum PaymentAreaEnum : int {
			EteCash = 1,
			EteTransfer = 2,
			Internetbanking = 3,
			D24 = 4,
			DOY = 5,
		}

		/// <summary>
		/// Has the same names and numbers as the nested StatementTypeEnum of
		/// vlAPDExportParamsDataObject, but it is a separate type, so moving a value between the
		/// two needs a cast.
		/// </summary>
		public enum StatementTypeEnum : int {
			Normal = 1,
			Stopped = 2,
			Resubmission = 3,
			Additional = 4,
		}
	}
}
