/*
 * Wraps one DataRow holding a PediID, a DateFrom/DateTo pair and a Percent, all in "pl"-prefixed
 * columns. CreateRules requires ID, PediID and both dates to be non-null. Percent has no rule:
 * InitDefaultValues gives it 0, and its setter rounds every assigned value through GetRoundedValue
 * before storing it. No rule compares DateFrom with DateTo, so their order is not checked here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class plPeriodicEmplPrgDataObject : slDataObject 
	{
		public plPeriodicEmplPrgDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

		//------------------------------------------------------------------------
		// Business data object properties and custom methods
		//------------------------------------------------------------------------
			
		//ID
		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		//PediID
		public string PediID
		{
			get { return GetRawValue<string>("plPediID"); }
			set { SetRawValueString("plPediID", "PediID", value); }
		}

		//DateFrom
		public DateTime? DateFrom
		{
			// Dates use the nullable setter, so null can be assigned and is only caught by the
			// not-null rules below.
			get { return GetRawValue<DateTime?>("plDateFrom"); }
			set { SetRawValueNullable<DateTime>("plDateFrom", "DateFrom", value); }
		}

		//DateTo
		public DateTime? DateTo
		{
			get { return GetRawValue<DateTime?>("plDateTo"); }
			set { SetRawValueNullable<DateTime>("plDateTo", "DateTo", value); }
		}

		//Percent
		public decimal? Percent
		{
			get { return GetRawValue<decimal?>("plPercent"); }
			// The incoming value is replaced by its rounded form, keyed by "Percent", before it is
			// stored. A read after a set therefore returns the rounded figure, not the exact one
			// assigned.
			set { value = (decimal?)(GetRoundedValue(value, "Percent")); SetRawValueNullable<decimal>("plPercent", "Percent", value); }
		}
		

	
	
		//------------------------------------------------------------------------
		//Define business rules
	
		private bool CheckNull_ID()
		{
			if (ID == null) return false;
			return true;
		}

		private bool CheckNull_PediID()
		{
			if (PediID == null) return false;
			return true;
		}

		/// <summary>
		/// DateFrom and DateTo are checked separately, and each is checked only for null.
		/// </summary>
		private bool CheckNull_DateFrom()
		{
			if (DateFrom == null) return false;
			return true;
		}

		private bool CheckNull_DateTo()
		{
			if (DateTo == null) return false;
			return true;
		}


	
		//------------------------------------------------------------------------
		protected override List<slRule> CreateRules()
		{
			// Four rules follow the base ones, and Percent is left out, so a null Percent passes
			// validation.
			List<slRule> rules = base.CreateRules();

			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("PediID", "Periodic cannot be null", CheckNull_PediID));
			rules.Add(new SimpleRule("DateFrom", "From date cannot be null", CheckNull_DateFrom));
			rules.Add(new SimpleRule("DateTo", "To date cannot be null", CheckNull_DateTo));

			return rules;
		}

		//------------------------------------------------------------------------
		//Init default values
		
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			// Assigning 0 goes through the rounding setter too, so the default takes the same path
			// as any other value.
			Percent = 0;
		}


		//------------------------------------------------------------------------
		// Internal object functions
		//------------------------------------------------------------------------
 		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
