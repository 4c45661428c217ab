/*
 * Wraps one DataRow that links PemeID and PaprID under its own ID, each held in a "pl"-prefixed
 * string column. CreateRules adds a not-null rule for all three properties on top of the base
 * rules. InitDefaultValues fills ID from the overridable NewGuid.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class plPeriodicDimPaprDataObject : slDataObject 
	{
		public plPeriodicDimPaprDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

		//------------------------------------------------------------------------
		// Business data object properties and custom methods
		//------------------------------------------------------------------------
			
		//ID
		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		//PemeID
		public string PemeID
		{
			get { return GetRawValue<string>("plPemeID"); }
			set { SetRawValueString("plPemeID", "PemeID", value); }
		}

		//PaprID
		public string PaprID
		{
			get { return GetRawValue<string>("plPaprID"); }
			set { SetRawValueString("plPaprID", "PaprID", value); }
		}

	
	
		//------------------------------------------------------------------------
		//Define business rules
	
		private bool CheckNull_ID()
		{
			// Returns false when ID is null, which makes the "ID cannot be null" rule apply. The
			// two checks below work the same way.
			if (ID == null) return false;
			return true;
		}

		private bool CheckNull_PemeID()
		{
			if (PemeID == null) return false;
			return true;
		}

		private bool CheckNull_PaprID()
		{
			if (PaprID == null) return false;
			return true;
		}


	
		//------------------------------------------------------------------------
		protected override List<slRule> CreateRules()
		{
			// Base rules are kept first, and the three not-null rules follow in property order.
			List<slRule> rules = base.CreateRules();

			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("PemeID", "Periodic dimension cannot be null", CheckNull_PemeID));
			rules.Add(new SimpleRule("PaprID", "Payroll process cannot be null", CheckNull_PaprID));

			return rules;
		}

		//------------------------------------------------------------------------
		//Init default values
		
		public override void InitDefaultValues()
		{
			// Only ID is set here, so PemeID and PaprID are left to the row or the caller.
			ID = NewGuid();
		}


		//------------------------------------------------------------------------
		// Internal object functions
		//------------------------------------------------------------------------
 		public virtual string NewGuid()
		{
			// Returns slSys.NewGuid() as a string, and an override can change how new IDs are
			// formed.
			return slSys.NewGuid().ToString();
		}
	}
}
