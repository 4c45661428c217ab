/*
 * Presents one DataRow as a typed set of bank export parameters. Each scalar property maps to the
 * row column of the same name with a "pl" prefix, through the base raw-value helpers, and
 * EmplStatus goes through the base enum reader. PayrollEvents builds a child collection on first
 * read and binds it to this object, a fixed relation name and the context current at that moment.
 * CreateRules adds required-field and maximum-length checks to the inherited rules, and some
 * properties carry both kinds. InitDefaultValues gives ID a new GUID string and leaves every other
 * property as the row holds it.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Parametri per esportazione bancaria
	/// </summary>
	public class vlBankExportParamsDataObject: slDataObject
	{
		#region generated code				

		#region enumerator
		/// <summary>
		/// The explicit values fix the numbers the members convert to and from: Inactive is 0 and
		/// Active is 1. Reordering the members keeps these numbers, but changing the values would
		/// not.
		/// </summary>
		public /*enum*/ enum EmplStatusEnum 
		{
			Inactive = 0,
			Active = 1,
		}
		#endregion

		#region po
		/// <summary>
		/// Required by CheckNull_ID and has no length rule. InitDefaultValues fills it with a GUID
		/// string.
		/// </summary>
		public /*pid*/ string ID
		{
			get
			{
				return GetRawValue<string>("plID");
			}
			set
			{
				SetRawValueString("plID", "ID", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// PeriID, PatyID, PaprID and PaleID each have only a null rule, whose messages name them
		/// period, payroll type, payroll process and payroll level. No length limit is checked for
		/// any of them.
		/// </summary>
		public /*pid*/ string PeriID
		{
			get
			{
				return GetRawValue<string>("plPeriID");
			}
			set
			{
				SetRawValueString("plPeriID", "PeriID", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string PatyID
		{
			get
			{
				return GetRawValue<string>("plPatyID");
			}
			set
			{
				SetRawValueString("plPatyID", "PatyID", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string PaprID
		{
			get
			{
				return GetRawValue<string>("plPaprID");
			}
			set
			{
				SetRawValueString("plPaprID", "PaprID", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string PaleID
		{
			get
			{
				return GetRawValue<string>("plPaleID");
			}
			set
			{
				SetRawValueString("plPaleID", "PaleID", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required by CheckNull_Attempt, which uses != null and so behaves like HasValue on this
		/// Int16?. Any value in the Int16 range passes validation, including zero and negative
		/// numbers.
		/// </summary>
		public /*pid*/ Int16? Attempt
		{
			get
			{
				return (Int16?)GetRawValue<Int16?>("plAttempt");
			}
			set
			{
				SetRawValueNullable<Int16>("plAttempt", "Attempt", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// CodeFrom and CodeTo may each be null and are limited to 50 characters. No rule checks
		/// that they form an ordered range.
		/// </summary>
		public /*pid*/ string CodeFrom
		{
			get
			{
				return GetRawValue<string>("plCodeFrom");
			}
			set
			{
				SetRawValueString("plCodeFrom", "CodeFrom", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string CodeTo
		{
			get
			{
				return GetRawValue<string>("plCodeTo");
			}
			set
			{
				SetRawValueString("plCodeTo", "CodeTo", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Optional and limited to 250 characters by CheckSize_Codes.
		/// </summary>
		public /*pid*/ string Codes
		{
			get
			{
				return GetRawValue<string>("plCodes");
			}
			set
			{
				SetRawValueString("plCodes", "Codes", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required by CheckNull_PaymentDate, which tests HasValue. No rule limits which date is
		/// accepted.
		/// </summary>
		public /*pid*/ DateTime? PaymentDate
		{
			get
			{
				return GetRawValue<DateTime?>("plPaymentDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string UserID
		{
			get
			{
				return GetRawValue<string>("plUserID");
			}
			set
			{
				SetRawValueString("plUserID", "UserID", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string WrpsID
		{
			get
			{
				return GetRawValue<string>("plWrpsID");
			}
			set
			{
				SetRawValueString("plWrpsID", "WrpsID", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Must be non-null and no longer than 4000 characters. An empty string passes both rules,
		/// because only null is rejected.
		/// </summary>
		public /*pid*/ string Companies
		{
			get
			{
				return GetRawValue<string>("plCompanies");
			}
			set
			{
				SetRawValueString("plCompanies", "Companies", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Optional, with the same 4000-character limit as Companies.
		/// </summary>
		public /*pid*/ string Sites
		{
			get
			{
				return GetRawValue<string>("plSites");
			}
			set
			{
				SetRawValueString("plSites", "Sites", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string EmplCodes
		{
			get
			{
				return GetRawValue<string>("plEmplCodes");
			}
			set
			{
				SetRawValueString("plEmplCodes", "EmplCodes", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string EmplCodeFrom
		{
			get
			{
				return GetRawValue<string>("plEmplCodeFrom");
			}
			set
			{
				SetRawValueString("plEmplCodeFrom", "EmplCodeFrom", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string EmplCodeTo
		{
			get
			{
				return GetRawValue<string>("plEmplCodeTo");
			}
			set
			{
				SetRawValueString("plEmplCodeTo", "EmplCodeTo", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// No rule covers this property, so null and any length are accepted.
		/// </summary>
		public /*pid*/ string PaevID
		{
			get
			{
				return GetRawValue<string>("plPaevID");
			}
			set
			{
				SetRawValueString("plPaevID", "PaevID", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// EmplModels, PatmIDs and PaspIDs are optional and each is limited to 2000 characters.
		/// </summary>
		public /*pid*/ string EmplModels
		{
			get
			{
				return GetRawValue<string>("plEmplModels");
			}
			set
			{
				SetRawValueString("plEmplModels", "EmplModels", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string PatmIDs
		{
			get
			{
				return GetRawValue<string>("plPatmIDs");
			}
			set
			{
				SetRawValueString("plPatmIDs", "PatmIDs", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// No rule covers EmplModelID, PrefID, RegnID or PayKinds, so each may be null or of any
		/// length.
		/// </summary>
		public /*pid*/ string EmplModelID
		{
			get
			{
				return GetRawValue<string>("plEmplModelID");
			}
			set
			{
				SetRawValueString("plEmplModelID", "EmplModelID", value);
			}
		}
		#endregion

		#region enum
		/// <summary>
		/// Reads through the enum-aware base getter, which receives the enum type explicitly, and
		/// writes as a nullable value. No rule covers it, so a null status passes validation.
		/// </summary>
		public /*pid*/ EmplStatusEnum? EmplStatus
		{
			get
			{
				return GetRawValueEnum<EmplStatusEnum?>(typeof(EmplStatusEnum), "plEmplStatus");
			}
			set
			{
				SetRawValueNullable<EmplStatusEnum>("plEmplStatus", "EmplStatus", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string PrefID
		{
			get
			{
				return GetRawValue<string>("plPrefID");
			}
			set
			{
				SetRawValueString("plPrefID", "PrefID", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string RegnID
		{
			get
			{
				return GetRawValue<string>("plRegnID");
			}
			set
			{
				SetRawValueString("plRegnID", "RegnID", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string PaspIDs
		{
			get
			{
				return GetRawValue<string>("plPaspIDs");
			}
			set
			{
				SetRawValueString("plPaspIDs", "PaspIDs", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string PayKinds
		{
			get
			{
				return GetRawValue<string>("plPayKinds");
			}
			set
			{
				SetRawValueString("plPayKinds", "PayKinds", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required by CheckNull_BankID, with no length limit.
		/// </summary>
		public /*pid*/ string BankID
		{
			get
			{
				return GetRawValue<string>("plBankID");
			}
			set
			{
				SetRawValueString("plBankID", "BankID", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Carries two rules: it must be non-null and at most 30 characters long. A 31-character
		/// value passes the null rule and fails the size rule.
		/// </summary>
		public /*pid*/ string NumPaymentOrder
		{
			get
			{
				return GetRawValue<string>("plNumPaymentOrder");
			}
			set
			{
				SetRawValueString("plNumPaymentOrder", "NumPaymentOrder", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// CodeCustBank and ContractNumber are both required and limited to 50 characters each.
		/// </summary>
		public /*pid*/ string CodeCustBank
		{
			get
			{
				return GetRawValue<string>("plCodeCustBank");
			}
			set
			{
				SetRawValueString("plCodeCustBank", "CodeCustBank", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string ContractNumber
		{
			get
			{
				return GetRawValue<string>("plContractNumber");
			}
			set
			{
				SetRawValueString("plContractNumber", "ContractNumber", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Optional but limited to 30 characters.
		/// </summary>
		public /*pid*/ string Justification
		{
			get
			{
				return GetRawValue<string>("plJustification");
			}
			set
			{
				SetRawValueString("plJustification", "Justification", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required and at most 3 characters. A three-character value passes, a four-character one
		/// fails the size rule, and null fails only the null rule.
		/// </summary>
		public /*pid*/ string SerialNumFloppy
		{
			get
			{
				return GetRawValue<string>("plSerialNumFloppy");
			}
			set
			{
				SetRawValueString("plSerialNumFloppy", "SerialNumFloppy", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required and at most 10 characters.
		/// </summary>
		public /*pid*/ string AlphaNet
		{
			get
			{
				return GetRawValue<string>("plAlphaNet");
			}
			set
			{
				SetRawValueString("plAlphaNet", "AlphaNet", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required by CheckNull_SubmissionDate, which tests HasValue.
		/// </summary>
		public /*pid*/ DateTime? SubmissionDate
		{
			get
			{
				return GetRawValue<DateTime?>("plSubmissionDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plSubmissionDate", "SubmissionDate", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// PayDatefrom and PayDateTo are optional. No rule requires the start to come before the
		/// end.
		/// </summary>
		public /*pid*/ DateTime? PayDatefrom
		{
			get
			{
				return GetRawValue<DateTime?>("plPayDatefrom");
			}
			set
			{
				SetRawValueNullable<DateTime>("plPayDatefrom", "PayDatefrom", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ DateTime? PayDateTo
		{
			get
			{
				return GetRawValue<DateTime?>("plPayDateTo");
			}
			set
			{
				SetRawValueNullable<DateTime>("plPayDateTo", "PayDateTo", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Optional and limited to 50 characters.
		/// </summary>
		public /*pid*/ string BankAccountMaster
		{
			get
			{
				return GetRawValue<string>("plBankAccountMaster");
			}
			set
			{
				SetRawValueString("plBankAccountMaster", "BankAccountMaster", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required and at most 6 characters.
		/// </summary>
		public /*pid*/ string PaymentOrderCode
		{
			get
			{
				return GetRawValue<string>("plPaymentOrderCode");
			}
			set
			{
				SetRawValueString("plPaymentOrderCode", "PaymentOrderCode", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required and at most 12 characters.
		/// </summary>
		public /*pid*/ string BranchBIC
		{
			get
			{
				return GetRawValue<string>("plBranchBIC");
			}
			set
			{
				SetRawValueString("plBranchBIC", "BranchBIC", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Required and at most 3 characters.
		/// </summary>
		public /*pid*/ string OrgCode
		{
			get
			{
				return GetRawValue<string>("plOrgCode");
			}
			set
			{
				SetRawValueString("plOrgCode", "OrgCode", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Optional and at most 3 characters.
		/// </summary>
		public /*pid*/ string EurobankCode
		{
			get
			{
				return GetRawValue<string>("plEurobankCode");
			}
			set
			{
				SetRawValueString("plEurobankCode", "EurobankCode", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Nullable Int16 with no rule, so null and any Int16 value are accepted.
		/// </summary>
		public /*pid*/ Int16? PayrollCalc
		{
			get
			{
				return (Int16?)GetRawValue<Int16?>("plPayrollCalc");
			}
			set
			{
				SetRawValueNullable<Int16>("plPayrollCalc", "PayrollCalc", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Optional and limited to 100 characters.
		/// </summary>
		public /*pid*/ string BankAccountNum
		{
			get
			{
				return GetRawValue<string>("plBankAccountNum");
			}
			set
			{
				SetRawValueString("plBankAccountNum", "BankAccountNum", value);
			}
		}
		#endregion

		#region data obj target
		/// <summary>
		/// Backing cache for PayrollEvents. It stays null until the property is first read.
		/// </summary>
		private vlBankExpPayEventCollection _PayrollEvents;
		/// <summary>
		/// Marks vlBankExpPayEventDataObject as the element type of the collection.
		/// </summary>
		[slTypedCollection(typeof(vlBankExpPayEventDataObject))]
		public vlBankExpPayEventCollection PayrollEvents
		{
			get
			{
				// The collection is created only on the first read. Its parent, relation name and
				// the DataObjectContext of that moment are assigned once, and later reads return
				// the same instance without updating them.
				if (_PayrollEvents == null)
				{
					_PayrollEvents = new vlBankExpPayEventCollection();
					_PayrollEvents.ParentObject = this;
					_PayrollEvents.RelationName = "vlBankExportParamsplIDTovlBankExpPayEventplBankExIDRel";
					_PayrollEvents.DataObjectContext = DataObjectContext;
				}
				return _PayrollEvents;
			}
		}
		#endregion

		/// <summary>
		/// Forwards the row and context to the base only. PayrollEvents is not built here but on
		/// first access.
		/// </summary>
		public /*dc*/ vlBankExportParamsDataObject(System.Data.DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
			
		}
		#endregion

		#region rules
		#region null/not null
		private bool CheckNull_ID()
		{
			return ID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_PeriID()
		{
			return PeriID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_PatyID()
		{
			return PatyID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_PaprID()
		{
			return PaprID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_PaleID()
		{
			return PaleID != null;
		}
		#endregion

		#region null/not null
		/// <summary>
		/// For an Int16? the != null test is equivalent to HasValue, so this matches the date
		/// checks.
		/// </summary>
		private bool CheckNull_Attempt()
		{
			return Attempt != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_PaymentDate()
		{
			return PaymentDate.HasValue;
		}
		#endregion

		#region null/not null
		private bool CheckNull_UserID()
		{
			return UserID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_WrpsID()
		{
			return WrpsID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_Companies()
		{
			return Companies != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_BankID()
		{
			return BankID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_NumPaymentOrder()
		{
			return NumPaymentOrder != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_CodeCustBank()
		{
			return CodeCustBank != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_ContractNumber()
		{
			return ContractNumber != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_SerialNumFloppy()
		{
			return SerialNumFloppy != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_AlphaNet()
		{
			return AlphaNet != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_SubmissionDate()
		{
			return SubmissionDate.HasValue;
		}
		#endregion

		#region null/not null
		private bool CheckNull_PaymentOrderCode()
		{
			return PaymentOrderCode != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_BranchBIC()
		{
			return BranchBIC != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_OrgCode()
		{
			return OrgCode != null;
		}
		#endregion

		#region size greater than 50
		/// <summary>
		/// A null value counts as within the limit, so this rule fails only on a string of 51 or
		/// more characters.
		/// </summary>
		private bool CheckSize_CodeFrom()
		{
			return CodeFrom == null || CodeFrom.Length <= 50;
		}
		#endregion

		#region size greater than 50
		private bool CheckSize_CodeTo()
		{
			return CodeTo == null || CodeTo.Length <= 50;
		}
		#endregion

		#region size greater than 250
		private bool CheckSize_Codes()
		{
			return Codes == null || Codes.Length <= 250;
		}
		#endregion

		#region size greater than 4000
		/// <summary>
		/// Null passes here because CheckNull_Companies reports it separately. A null Companies
		/// therefore produces one failure, not two.
		/// </summary>
		private bool CheckSize_Companies()
		{
			return Companies == null || Companies.Length <= 4000;
		}
		#endregion

		#region size greater than 4000
		private bool CheckSize_Sites()
		{
			return Sites == null || Sites.Length <= 4000;
		}
		#endregion

		#region size greater than 250
		private bool CheckSize_EmplCodes()
		{
			return EmplCodes == null || EmplCodes.Length <= 250;
		}
		#endregion

		#region size greater than 50
		private bool CheckSize_EmplCodeFrom()
		{
			return EmplCodeFrom == null || EmplCodeFrom.Length <= 50;
		}
		#endregion

		#region size greater than 50
		private bool CheckSize_EmplCodeTo()
		{
			return EmplCodeTo == null || EmplCodeTo.Length <= 50;
		}
		#endregion

		#region size greater than 2000
		/// <summary>
		/// The 2000-character limit here is the same one applied by CheckSize_PatmIDs and
		/// CheckSize_PaspIDs.
		/// </summary>
		private bool CheckSize_EmplModels()
		{
			return EmplModels == null || EmplModels.Length <= 2000;
		}
		#endregion

		#region size greater than 2000
		private bool CheckSize_PatmIDs()
		{
			return PatmIDs == null || PatmIDs.Length <= 2000;
		}
		#endregion

		#region size greater than 2000
		private bool CheckSize_PaspIDs()
		{
			return PaspIDs == null || PaspIDs.Length <= 2000;
		}
		#endregion

		#region size greater than 30
		private bool CheckSize_NumPaymentOrder()
		{
			return NumPaymentOrder == null || NumPaymentOrder.Length <= 30;
		}
		#endregion

		#region size greater than 50
		private bool CheckSize_CodeCustBank()
		{
			return CodeCustBank == null || CodeCustBank.Length <= 50;
		}
		#endregion

		#region size greater than 50
		private bool CheckSize_ContractNumber()
		{
			return ContractNumber == null || ContractNumber.Length <= 50;
		}
		#endregion

		#region size greater than 30
		private bool CheckSize_Justification()
		{
			return Justification == null || Justification.Length <= 30;
		}
		#endregion

		#region size greater than 3
		/// <summary>
		/// The limit is inclusive: a length of 3 returns true and a length of 4 returns false.
		/// </summary>
		private bool CheckSize_SerialNumFloppy()
		{
			return SerialNumFloppy == null || SerialNumFloppy.Length <= 3;
		}
		#endregion

		#region size greater than 10
		private bool CheckSize_AlphaNet()
		{
			return AlphaNet == null || AlphaNet.Length <= 10;
		}
		#endregion

		#region size greater than 50
		private bool CheckSize_BankAccountMaster()
		{
			return BankAccountMaster == null || BankAccountMaster.Length <= 50;
		}
		#endregion

		#region size greater than 6
		private bool CheckSize_PaymentOrderCode()
		{
			return PaymentOrderCode == null || PaymentOrderCode.Length <= 6;
		}
		#endregion

		#region size greater than 12
		private bool CheckSize_BranchBIC()
		{
			return BranchBIC == null || BranchBIC.Length <= 12;
		}
		#endregion

		#region size greater than 3
		private bool CheckSize_OrgCode()
		{
			return OrgCode == null || OrgCode.Length <= 3;
		}
		#endregion

		#region size greater than 3
		private bool CheckSize_EurobankCode()
		{
			return EurobankCode == null || EurobankCode.Length <= 3;
		}
		#endregion

		#region size greater than 100
		private bool CheckSize_BankAccountNum()
		{
			return BankAccountNum == null || BankAccountNum.Length <= 100;
		}
		#endregion

		/// <summary>
		/// Keeps the inherited rules first, then appends all the null rules, then all the size
		/// rules. Properties with both kinds get two entries under the same property name. Some
		/// messages use friendlier wording than the property name, such as "Bank" for BankID.
		/// </summary>
		protected override System.Collections.Generic.List<slRule> CreateRules()
		{
			System.Collections.Generic.List<slRule> list = base.CreateRules();
			
			list.Add(new SimpleRule("ID", "ID cannot be null",new SimpleRuleDelegate(CheckNull_ID)));
			list.Add(new SimpleRule("PeriID", "Period cannot be null",new SimpleRuleDelegate(CheckNull_PeriID)));
			list.Add(new SimpleRule("PatyID", "Payroll type cannot be null",new SimpleRuleDelegate(CheckNull_PatyID)));
			list.Add(new SimpleRule("PaprID", "Payroll process cannot be null",new SimpleRuleDelegate(CheckNull_PaprID)));
			list.Add(new SimpleRule("PaleID", "Payroll level cannot be null",new SimpleRuleDelegate(CheckNull_PaleID)));
			list.Add(new SimpleRule("Attempt", "Attempt cannot be null",new SimpleRuleDelegate(CheckNull_Attempt)));
			list.Add(new SimpleRule("PaymentDate", "Payment date cannot be null",new SimpleRuleDelegate(CheckNull_PaymentDate)));
			list.Add(new SimpleRule("UserID", "User cannot be null",new SimpleRuleDelegate(CheckNull_UserID)));
			list.Add(new SimpleRule("WrpsID", "Workpost cannot be null",new SimpleRuleDelegate(CheckNull_WrpsID)));
			list.Add(new SimpleRule("Companies", "Companies cannot be null",new SimpleRuleDelegate(CheckNull_Companies)));
			list.Add(new SimpleRule("BankID", "Bank cannot be null",new SimpleRuleDelegate(CheckNull_BankID)));
			list.Add(new SimpleRule("NumPaymentOrder", "Number payment order cannot be null",new SimpleRuleDelegate(CheckNull_NumPaymentOrder)));
			list.Add(new SimpleRule("CodeCustBank", "Code customer bank cannot be null",new SimpleRuleDelegate(CheckNull_CodeCustBank)));
			list.Add(new SimpleRule("ContractNumber", "Contract number cannot be null",new SimpleRuleDelegate(CheckNull_ContractNumber)));
			list.Add(new SimpleRule("SerialNumFloppy", "Serial number floppy cannot be null",new SimpleRuleDelegate(CheckNull_SerialNumFloppy)));
			list.Add(new SimpleRule("AlphaNet", "Alphanet cannot be null",new SimpleRuleDelegate(CheckNull_AlphaNet)));
			list.Add(new SimpleRule("SubmissionDate", "SubmissionDate cannot be null",new SimpleRuleDelegate(CheckNull_SubmissionDate)));
			list.Add(new SimpleRule("PaymentOrderCode", "Payment order code cannot be null",new SimpleRuleDelegate(CheckNull_PaymentOrderCode)));
			list.Add(new SimpleRule("BranchBIC", "BranchBIC cannot be null",new SimpleRuleDelegate(CheckNull_BranchBIC)));
			list.Add(new SimpleRule("OrgCode", "OrgCode cannot be null",new SimpleRuleDelegate(CheckNull_OrgCode)));
			// From here on every delegate treats null as valid. Optional fields such as Sites,
			// EmplModels or EurobankCode can be left unset without any rule failing.
			list.Add(new SimpleRule("CodeFrom", "CodeFrom exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_CodeFrom)));
			list.Add(new SimpleRule("CodeTo", "CodeTo exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_CodeTo)));
			list.Add(new SimpleRule("Codes", "Codes exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_Codes)));
			list.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_Companies)));
			list.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_Sites)));
			list.Add(new SimpleRule("EmplCodes", "EmplCodes exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_EmplCodes)));
			list.Add(new SimpleRule("EmplCodeFrom", "EmplCodeFrom exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_EmplCodeFrom)));
			list.Add(new SimpleRule("EmplCodeTo", "EmplCodeTo exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_EmplCodeTo)));
			list.Add(new SimpleRule("EmplModels", "EmplModels exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_EmplModels)));
			list.Add(new SimpleRule("PatmIDs", "PatmIDs exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_PatmIDs)));
			list.Add(new SimpleRule("PaspIDs", "PaspIDs exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_PaspIDs)));
			list.Add(new SimpleRule("NumPaymentOrder", "NumPaymentOrder exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_NumPaymentOrder)));
			list.Add(new SimpleRule("CodeCustBank", "CodeCustBank exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_CodeCustBank)));
			list.Add(new SimpleRule("ContractNumber", "ContractNumber exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_ContractNumber)));
			list.Add(new SimpleRule("Justification", "Justification exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_Justification)));
			list.Add(new SimpleRule("SerialNumFloppy", "SerialNumFloppy exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_SerialNumFloppy)));
			list.Add(new SimpleRule("AlphaNet", "AlphaNet exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_AlphaNet)));
			list.Add(new SimpleRule("BankAccountMaster", "BankAccountMaster exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_BankAccountMaster)));
			list.Add(new SimpleRule("PaymentOrderCode", "PaymentOrderCode exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_PaymentOrderCode)));
			list.Add(new SimpleRule("BranchBIC", "BranchBIC exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_BranchBIC)));
			list.Add(new SimpleRule("OrgCode", "OrgCode exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_OrgCode)));
			list.Add(new SimpleRule("EurobankCode", "EurobankCode exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_EurobankCode)));
			list.Add(new SimpleRule("BankAccountNum", "BankAccountNum exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_BankAccountNum)));
			return list;
		}
		#endregion

		/// <summary>
		/// Sets only ID and does not call the base version. PaymentDate, BankID and the other
		/// required fields stay as the row holds them and fail their null rules until a caller sets
		/// them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}
		/// <summary>
		/// Virtual, so a derived class can change the ID that InitDefaultValues assigns. This
		/// version returns the string form of slSys.NewGuid().
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

	}

}
