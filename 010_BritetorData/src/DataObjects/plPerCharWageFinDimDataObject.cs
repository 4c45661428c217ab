/*
 * Wraps one System.Data.DataRow as a typed object: each property reads and writes the column of
 * the same name prefixed with "pl", through the base class's helpers, and each setter passes both
 * the column name and the property name. Most decimal setters first pass the value through
 * GetRoundedValue. CreateRules adds not-null checks to the base class's rules. InitDefaultValues
 * gives a new row an ID and zeroed amounts, but leaves the currency, the dimension links and the
 * two type fields for the caller to set before those rules can pass.
 */
namespace Britetor.Data.DataObjects
{
	public class plPerCharWageFinDimDataObject:
		DalreTix.Base.DataObjects.slDataObject
	{
		/// <summary>
		/// The row and context go to the base class unchanged, and no defaults are set here, so a
		/// new row only gets them when InitDefaultValues is called.
		/// </summary>
		public plPerCharWageFinDimDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}

		#region Properties

		/// <summary>
		/// Required by CheckNull_ID; InitDefaultValues fills it with a fresh GUID string from
		/// NewGuid.
		/// </summary>
		public string ID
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

		public string PecwID
		{
			get
			{
				return GetRawValue<string>("plPecwID");
			}
			set
			{
				SetRawValueString("plPecwID", "PecwID", value);
			}
		}

		public string PedeID
		{
			get
			{
				return GetRawValue<string>("plPedeID");
			}
			set
			{
				SetRawValueString("plPedeID", "PedeID", value);
			}
		}

		public string CurrID
		{
			get
			{
				return GetRawValue<string>("plCurrID");
			}
			set
			{
				SetRawValueString("plCurrID", "CurrID", value);
			}
		}

		/// <summary>
		/// The hours and days amounts have no not-null rule, unlike most of the money amounts
		/// below, so null is a valid stored value here.
		/// </summary>
		public decimal? FloatValueHours
		{
			get
			{
				return GetRawValue<decimal?>("plFloatValueHours");
			}
			set
			{
				// The value is rounded before it is stored, so reading the property back can
				// return a different number from the one assigned; GetRoundedValue is given the
				// property name, so the rounding applied is chosen by the base class for that
				// name.
				value = (decimal?)GetRoundedValue(value, "FloatValueHours");
				SetRawValueNullable<decimal>("plFloatValueHours", "FloatValueHours", value);
			}
		}

		public decimal? FloatValueDays
		{
			get
			{
				return GetRawValue<decimal?>("plFloatValueDays");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "FloatValueDays");
				SetRawValueNullable<decimal>("plFloatValueDays", "FloatValueDays", value);
			}
		}

		public decimal? EmployerCharge
		{
			get
			{
				return GetRawValue<decimal?>("plEmployerCharge");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "EmployerCharge");
				SetRawValueNullable<decimal>("plEmployerCharge", "EmployerCharge", value);
			}
		}

		public decimal? RealWages
		{
			get
			{
				return GetRawValue<decimal?>("plRealWages");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "RealWages");
				SetRawValueNullable<decimal>("plRealWages", "RealWages", value);
			}
		}

		public decimal? OaedWages
		{
			get
			{
				return GetRawValue<decimal?>("plOaedWages");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "OaedWages");
				SetRawValueNullable<decimal>("plOaedWages", "OaedWages", value);
			}
		}

		public decimal? Factor
		{
			get
			{
				return GetRawValue<decimal?>("plFactor");
			}
			set
			{
				// Unlike the amount setters, Factor stores the assigned value without passing it
				// through GetRoundedValue. No rule requires it and it gets no default.
				SetRawValueNullable<decimal>("plFactor", "Factor", value);
			}
		}

		/// <summary>Factor = 1|Value = 2</summary>
		public enum DistrTypeEnum
		{
			/// <summary>plPerCharWageFinDimDataObject.DistrType.Factor</summary>
			Factor = 1,
			/// <summary>plPerCharWageFinDimDataObject.DistrType.Value</summary>
			Value = 2,
		}

		/// <summary>
		/// The getter converts the raw column through GetRawValueEnum, which is handed the enum
		/// type explicitly. The property is required by CheckNull_DistrType but never defaulted, so
		/// a new row fails validation until it is set.
		/// </summary>
		public DistrTypeEnum? DistrType
		{
			get
			{
				return GetRawValueEnum<DistrTypeEnum?>(typeof(DistrTypeEnum), "plDistrType");
			}
			set
			{
				SetRawValueNullable<DistrTypeEnum>("plDistrType", "DistrType", value);
			}
		}

		public string FdslID
		{
			get
			{
				return GetRawValue<string>("plFdslID");
			}
			set
			{
				SetRawValueString("plFdslID", "FdslID", value);
			}
		}

		public string FdstID
		{
			get
			{
				return GetRawValue<string>("plFdstID");
			}
			set
			{
				SetRawValueString("plFdstID", "FdstID", value);
			}
		}

		public string FdtnID
		{
			get
			{
				return GetRawValue<string>("plFdtnID");
			}
			set
			{
				SetRawValueString("plFdtnID", "FdtnID", value);
			}
		}

		public string FdgrID
		{
			get
			{
				return GetRawValue<string>("plFdgrID");
			}
			set
			{
				SetRawValueString("plFdgrID", "FdgrID", value);
			}
		}

		/// <summary>
		/// FdgrID and FdgrOrderNo carry no rules, so both may stay null.
		/// </summary>
		public short? FdgrOrderNo
		{
			get
			{
				return GetRawValue<short?>("plFdgrOrderNo");
			}
			set
			{
				SetRawValueNullable<short>("plFdgrOrderNo", "FdgrOrderNo", value);
			}
		}

		/// <summary>Optional = 1|Mandatory = 2</summary>
		public enum AssignTypeEnum
		{
			/// <summary>plPerCharWageFinDimDataObject.AssignType.Optional</summary>
			Optional = 1,
			/// <summary>plPerCharWageFinDimDataObject.AssignType.Mandatory</summary>
			Mandatory = 2,
		}

		/// <summary>
		/// Like DistrType, this is required by a rule but left null by InitDefaultValues.
		/// </summary>
		public AssignTypeEnum? AssignType
		{
			get
			{
				return GetRawValueEnum<AssignTypeEnum?>(typeof(AssignTypeEnum), "plAssignType");
			}
			set
			{
				SetRawValueNullable<AssignTypeEnum>("plAssignType", "AssignType", value);
			}
		}

		public decimal? SickSubsidy
		{
			get
			{
				return GetRawValue<decimal?>("plSickSubsidy");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "SickSubsidy");
				SetRawValueNullable<decimal>("plSickSubsidy", "SickSubsidy", value);
			}
		}

		public decimal? FloatValueMoney
		{
			get
			{
				return GetRawValue<decimal?>("plFloatValueMoney");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "FloatValueMoney");
				SetRawValueNullable<decimal>("plFloatValueMoney", "FloatValueMoney", value);
			}
		}

		public decimal? EEE
		{
			get
			{
				return GetRawValue<decimal?>("plEEE");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "EEE");
				SetRawValueNullable<decimal>("plEEE", "EEE", value);
			}
		}

		public decimal? Reduction
		{
			get
			{
				return GetRawValue<decimal?>("plReduction");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "Reduction");
				SetRawValueNullable<decimal>("plReduction", "Reduction", value);
			}
		}

		public decimal? EmployeeCharge
		{
			get
			{
				return GetRawValue<decimal?>("plEmployeeCharge");
			}
			set
			{
				value = (decimal?)GetRoundedValue(value, "EmployeeCharge");
				SetRawValueNullable<decimal>("plEmployeeCharge", "EmployeeCharge", value);
			}
		}

		#endregion

		#region Rules

		/// <summary>
		/// Each check returns true when the value is present: string columns are compared against
		/// null, and nullable columns use HasValue.
		/// </summary>
		private bool CheckNull_ID()
		{
			return !(ID == null);
		}
		private bool CheckNull_CurrID()
		{
			return !(CurrID == null);
		}
		private bool CheckNull_EmployerCharge()
		{
			return EmployerCharge.HasValue;
		}
		private bool CheckNull_RealWages()
		{
			return RealWages.HasValue;
		}
		private bool CheckNull_DistrType()
		{
			return DistrType.HasValue;
		}
		private bool CheckNull_FdslID()
		{
			return !(FdslID == null);
		}
		private bool CheckNull_FdstID()
		{
			return !(FdstID == null);
		}
		private bool CheckNull_FdtnID()
		{
			return !(FdtnID == null);
		}
		private bool CheckNull_AssignType()
		{
			return AssignType.HasValue;
		}
		private bool CheckNull_FloatValueMoney()
		{
			return FloatValueMoney.HasValue;
		}
		private bool CheckNull_EEE()
		{
			return EEE.HasValue;
		}
		private bool CheckNull_Reduction()
		{
			return Reduction.HasValue;
		}
		private bool CheckNull_EmployeeCharge()
		{
			return EmployeeCharge.HasValue;
		}

		/// <summary>
		/// Appends to the base class's list rather than replacing it, so the base rules still run.
		/// Each SimpleRule links a property name, its message and one predicate above. Columns with
		/// no entry here, such as PecwID, PedeID, OaedWages, Factor and SickSubsidy, accept null.
		/// </summary>
		protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules()
		{
			System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> rules = base.CreateRules();
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("CurrID", "Currency cannot be null", CheckNull_CurrID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("EmployerCharge", "Employer charge (book currency) cannot be null", CheckNull_EmployerCharge));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("RealWages", "Real wages cannot be null", CheckNull_RealWages));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("DistrType", "Distribution type cannot be null", CheckNull_DistrType));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("FdslID", "Financial dimension structure line cannot be null", CheckNull_FdslID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("FdstID", "Financial dimension structure cannot be null", CheckNull_FdstID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("FdtnID", "Financial dimension node cannot be null", CheckNull_FdtnID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("AssignType", "Assignment type cannot be null", CheckNull_AssignType));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("FloatValueMoney", "Field definition representing money value (book currency) cannot be null", CheckNull_FloatValueMoney));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("EEE", "EEE (book currency) cannot be null", CheckNull_EEE));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Reduction", "Primary pension sector reduction (book currency) cannot be null", CheckNull_Reduction));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("EmployeeCharge", "Employee charge (book currency) cannot be null", CheckNull_EmployeeCharge));
			return rules;
		}

		#endregion

		#region Default values

		/// <summary>
		/// Assigns through the property setters, so the zeroed amounts go through the same rounding
		/// as any other input. ID and every amount with a not-null rule get a value here. CurrID,
		/// DistrType, AssignType and the FdslID, FdstID and FdtnID links stay null, so their rules
		/// fail until the caller fills them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			EmployerCharge = 0;
			RealWages = 0;
			OaedWages = 0;
			SickSubsidy = 0;
			FloatValueMoney = 0;
			EEE = 0;
			Reduction = 0;
			EmployeeCharge = 0;
		}

		/// <summary>
		/// Virtual, so a subclass can supply its own IDs. The default turns the GUID from
		/// slSys.NewGuid into its string form.
		/// </summary>
		public virtual string NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion
	}
}
