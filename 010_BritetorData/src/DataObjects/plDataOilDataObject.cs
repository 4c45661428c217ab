/*
 * Wraps one DataRow as a typed record holding identity fields, year-month strings, dates, day and
 * hour counts, a stamp type and several money amounts, each mapped to its "pl"-prefixed column.
 * StampType goes through GetRawValueEnum with the StampTypeEnum type, so the stored number reads
 * back as an enum member. Decimal setters round through GetRoundedValue before storing.
 * CreateRules adds not-null checks for ID and HeoiID and length limits for five text fields to the
 * base rules. InitDefaultValues sets a new string GUID as ID and zeroes WorkDays and every
 * decimal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{	
	public class plDataOilDataObject : slDataObject
	{

		/// <summary>
		/// Row and context are handed unchanged to slDataObject, which every accessor below reads
		/// and writes through.
		/// </summary>
		public plDataOilDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext ) { }


        #region Property declarations


		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		public string HeoiID
		{
			get { return GetRawValue<string>("plHeoiID"); }
			set { SetRawValueString("plHeoiID", "HeoiID", value); }
		}

		public string EmplID
		{
			get { return GetRawValue<string>("plEmplID"); }
			set { SetRawValueString("plEmplID", "EmplID", value); }
		}

		public string AMKA
		{
			get { return GetRawValue<string>("plAMKA"); }
			set { SetRawValueString("plAMKA", "AMKA", value); }
		}

		public string TIN
		{
			get { return GetRawValue<string>("plTIN"); }
			set { SetRawValueString("plTIN", "TIN", value); }
		}

		public string PatyID
		{
			get { return GetRawValue<string>("plPatyID"); }
			set { SetRawValueString("plPatyID", "PatyID", value); }
		}

		public string SalaryYearMonth
		{
			get { return GetRawValue<string>("plSalaryYearMonth"); }
			set { SetRawValueString("plSalaryYearMonth", "SalaryYearMonth", value); }
		}

		public string YearMonthStart
		{
			get { return GetRawValue<string>("plYearMonthStart"); }
			set { SetRawValueString("plYearMonthStart", "YearMonthStart", value); }
		}

		public string YearMonthEnd
		{
			get { return GetRawValue<string>("plYearMonthEnd"); }
			set { SetRawValueString("plYearMonthEnd", "YearMonthEnd", value); }
		}

		public int? WorkDays
		{
			get { return GetRawValue<int?>("plWorkDays"); }
			set { SetRawValueNullable("plWorkDays", "WorkDays", value); }
		}

		public StampTypeEnum? StampType
		{
			// The getter passes both the nullable type argument and typeof(StampTypeEnum) to
			// convert the raw column value, while the setter stores the nullable enum like any
			// other nullable value.
			get { return GetRawValueEnum<StampTypeEnum?>(typeof(StampTypeEnum), "plStampType"); }
			set { SetRawValueNullable("plStampType", "StampType", value); }
		}

		public decimal? OvertimeHours
		{
			get { return GetRawValue<decimal?>("plOvertimeHours"); }
			// OvertimeHours is decimal, so it goes through the same GetRoundedValue step as the
			// amounts below, keyed by its own property name.
			set { value = (decimal?)GetRoundedValue(value, "OvertimeHours"); SetRawValueNullable("plOvertimeHours", "OvertimeHours", value); }
		}

		public string CurrID
		{
			get { return GetRawValue<string>("plCurrID"); }
			set { SetRawValueString("plCurrID", "CurrID", value); }
		}

		public decimal? TotalSalary
		{
			get { return GetRawValue<decimal?>("plTotalSalary"); }
			set { value = (decimal?)GetRoundedValue(value, "TotalSalary"); SetRawValueNullable("plTotalSalary", "TotalSalary", value); }
		}

		public decimal? InsuredSalary
		{
			get { return GetRawValue<decimal?>("plInsuredSalary"); }
			set { value = (decimal?)GetRoundedValue(value, "InsuredSalary"); SetRawValueNullable("plInsuredSalary", "InsuredSalary", value); }
		}

		public decimal? EmployerCharge
		{
			get { return GetRawValue<decimal?>("plEmployerCharge"); }
			set { value = (decimal?)GetRoundedValue(value, "EmployerCharge"); SetRawValueNullable("plEmployerCharge", "EmployerCharge", value); }
		}

		public decimal? EmployeeCharge
		{
			get { return GetRawValue<decimal?>("plEmployeeCharge"); }
			set { value = (decimal?)GetRoundedValue(value, "EmployeeCharge"); SetRawValueNullable("plEmployeeCharge", "EmployeeCharge", value); }
		}

		public string Comments
		{
			get { return GetRawValue<string>("plComments"); }
			set { SetRawValueString("plComments", "Comments", value); }
		}

		/// <summary>
		/// IncomeType is a short code kept beside the text in IncomeTypeDescr; the two are set
		/// independently and nothing here keeps them in step.
		/// </summary>
		public short? IncomeType
		{
			get { return GetRawValue<short?>("plIncomeType"); }
			set { SetRawValueNullable("plIncomeType", "IncomeType", value); }
		}

		public string WakiID
		{
			get { return GetRawValue<string>("plWakiID"); }
			set { SetRawValueString("plWakiID", "WakiID", value); }
		}

		public string IncomeTypeDescr
		{
			get { return GetRawValue<string>("plIncomeTypeDescr"); }
			set { SetRawValueString("plIncomeTypeDescr", "IncomeTypeDescr", value); }
		}

		public decimal? Salary
		{
			get { return GetRawValue<decimal?>("plSalary"); }
			set { value = (decimal?)GetRoundedValue(value, "Salary"); SetRawValueNullable("plSalary", "Salary", value); }
		}

		/// <summary>
		/// MonthStart and MonthEnd are DateTime columns separate from the YearMonthStart and
		/// YearMonthEnd strings; setting one pair does not update the other.
		/// </summary>
		public DateTime? MonthStart
		{
			get { return GetRawValue<DateTime?>("plMonthStart"); }
			set { SetRawValueNullable("plMonthStart", "MonthStart", value); }
		}

		public DateTime? MonthEnd
		{
			get { return GetRawValue<DateTime?>("plMonthEnd"); }
			set { SetRawValueNullable("plMonthEnd", "MonthEnd", value); }
		}

		public string WakiIDCode
		{
			get { return GetRawValue<string>("plWakiIDCode"); }
			set { SetRawValueString("plWakiIDCode", "WakiIDCode", value); }
		}



		/// <summary>
		/// The member values 1 and 2 are the numbers stored in plStampType, so renumbering them
		/// would change how existing rows read back.
		/// </summary>
		public enum StampTypeEnum
		{
						
			Normal = 1,
						
			Heavy = 2,
						
		}


        #endregion

		#region Rules

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_HeoiID()
		{
			return HeoiID != null;
		}

		private bool CheckSize_AMKA()
		{
			return AMKA == null || AMKA.Length <= 11;
		}

		/// <summary>
		/// TIN may be null; any value of up to 9 characters passes, so a 9-character value passes
		/// and a 10-character one fails.
		/// </summary>
		private bool CheckSize_TIN()
		{
			return TIN == null || TIN.Length <= 9;
		}

		private bool CheckSize_Comments()
		{
			return Comments == null || Comments.Length <= 50;
		}

		/// <summary>
		/// Same 50-character limit as Comments, and a null description passes.
		/// </summary>
		private bool CheckSize_IncomeTypeDescr()
		{
			return IncomeTypeDescr == null || IncomeTypeDescr.Length <= 50;
		}

		private bool CheckSize_WakiIDCode()
		{
			return WakiIDCode == null || WakiIDCode.Length <= 100;
		}
		
		/// <summary>
		/// Appends seven rules to the base list, two not-null checks and five length checks, each
		/// reported against the property it names.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("HeoiID", "HeoiID cannot be null", new SimpleRuleDelegate(CheckNull_HeoiID)));
			rules.Add(new SimpleRule("AMKA", "AMKA exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AMKA)));
			rules.Add(new SimpleRule("TIN", "TIN exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_TIN)));
			rules.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comments)));
			rules.Add(new SimpleRule("IncomeTypeDescr", "IncomeTypeDescr exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_IncomeTypeDescr)));
			rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_WakiIDCode)));
			return rules;
		}


		#endregion

		#region Methods: Create, Load, CreateCopy, Save, Delete


		/// <summary>
		/// WorkDays and every decimal start at 0 rather than null on a new record, and the decimal
		/// zeros still pass through GetRoundedValue in their setters. IncomeType, StampType, the
		/// dates and the strings other than ID stay unset, and HeoiID must be assigned before its
		/// not-null rule passes.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			WorkDays = 0;
			OvertimeHours = 0;
			TotalSalary = 0;
			InsuredSalary = 0;
			EmployerCharge = 0;
			EmployeeCharge = 0;
			Salary = 0;
		}

		/// <summary>
		/// Virtual so a subclass can supply its own key; the default is the string form of
		/// slSys.NewGuid().
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

		#endregion

	}
}
