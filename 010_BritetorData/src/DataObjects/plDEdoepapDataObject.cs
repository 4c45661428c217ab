/*
 * Wraps one DataRow as a typed record. Each property reads and writes the column named by
 * prefixing "pl" to the property name, and every write also passes the property name. Money
 * setters first run the value through GetRoundedValue with the property name and store the result,
 * while strings and WorkDays are stored as given. CreateRules adds not-null checks for ID and
 * HedoID and length limits for three text fields on top of the base rules. InitDefaultValues fills
 * ID from NewGuid.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{	
	public class plDEdoepapDataObject : slDataObject
	{

		/// <summary>
		/// Both arguments go straight to slDataObject, which holds the row and context that every
		/// getter and setter below works through.
		/// </summary>
		public plDEdoepapDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext ) { }


        #region Property declarations


		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		public string HedoID
		{
			get { return GetRawValue<string>("plHedoID"); }
			set { SetRawValueString("plHedoID", "HedoID", value); }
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

		public string PatyID
		{
			get { return GetRawValue<string>("plPatyID"); }
			set { SetRawValueString("plPatyID", "PatyID", value); }
		}

		public int? WorkDays
		{
			get { return GetRawValue<int?>("plWorkDays"); }
			set { SetRawValueNullable("plWorkDays", "WorkDays", value); }
		}

		public string CurrID
		{
			get { return GetRawValue<string>("plCurrID"); }
			set { SetRawValueString("plCurrID", "CurrID", value); }
		}

		public decimal? TotalSalary
		{
			get { return GetRawValue<decimal?>("plTotalSalary"); }
			// The incoming value is replaced by GetRoundedValue's result before it is stored, so
			// the column holds the rounded amount rather than what the caller passed;
			// EmployerCharge and EmployeeCharge follow the same pattern.
			set { value = (decimal?)GetRoundedValue(value, "TotalSalary"); SetRawValueNullable("plTotalSalary", "TotalSalary", value); }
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

		public string WakiID
		{
			get { return GetRawValue<string>("plWakiID"); }
			set { SetRawValueString("plWakiID", "WakiID", value); }
		}

		public string Specialty
		{
			get { return GetRawValue<string>("plSpecialty"); }
			set { SetRawValueString("plSpecialty", "Specialty", value); }
		}

		public string WakiIDCode
		{
			get { return GetRawValue<string>("plWakiIDCode"); }
			set { SetRawValueString("plWakiIDCode", "WakiIDCode", value); }
		}




        #endregion

		#region Rules

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_HedoID()
		{
			return HedoID != null;
		}

		/// <summary>
		/// A null AMKA passes, since only ID and HedoID carry not-null rules; a value of 11
		/// characters passes and one of 12 fails.
		/// </summary>
		private bool CheckSize_AMKA()
		{
			return AMKA == null || AMKA.Length <= 11;
		}

		private bool CheckSize_Comments()
		{
			return Comments == null || Comments.Length <= 50;
		}

		private bool CheckSize_WakiIDCode()
		{
			return WakiIDCode == null || WakiIDCode.Length <= 100;
		}
		
		/// <summary>
		/// Starts from the base list so inherited rules stay in force, then appends one rule per
		/// check, each reported against the property name it is given.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("HedoID", "HedoID cannot be null", new SimpleRuleDelegate(CheckNull_HedoID)));
			rules.Add(new SimpleRule("AMKA", "AMKA exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AMKA)));
			rules.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comments)));
			rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_WakiIDCode)));
			return rules;
		}


		#endregion

		#region Methods: Create, Load, CreateCopy, Save, Delete


		public override void InitDefaultValues()
		{
			// ID is the only default set here, so HedoID stays null and fails its not-null rule
			// until the caller assigns it.
			ID = NewGuid();
		}

		/// <summary>
		/// Virtual so a subclass can supply its own key; the default turns slSys.NewGuid() into its
		/// string form.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

		#endregion

	}
}
