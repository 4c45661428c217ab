/*
 * Wraps one DataRow that pairs PemeID with PatyID under its own ID, each held in a "pl"-prefixed
 * string column. CreateRules appends a not-null rule for all three properties after the base
 * rules. InitDefaultValues gives a new object its ID through the overridable NewGuid.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class plPeriodicDimPatyDataObject : slDataObject 
	{
		public plPeriodicDimPatyDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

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

		//PatyID
		public string PatyID
		{
			get { return GetRawValue<string>("plPatyID"); }
			set { SetRawValueString("plPatyID", "PatyID", value); }
		}

	
	
		//------------------------------------------------------------------------
		//Define business rules
	
		private bool CheckNull_ID()
		{
			// Returns false when ID is null, so its rule reports "ID cannot be null". PemeID and
			// PatyID are checked the same way.
			if (ID == null) return false;
			return true;
		}

		private bool CheckNull_PemeID()
		{
			if (PemeID == null) return false;
			return true;
		}

		private bool CheckNull_PatyID()
		{
			if (PatyID == null) return false;
			return true;
		}


	
		//------------------------------------------------------------------------
		protected override List<slRule> CreateRules()
		{
			// Inherited rules come first, then one not-null rule per property.
			List<slRule> rules = base.CreateRules();

			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("PemeID", "Periodic dimension cannot be null", CheckNull_PemeID));
			rules.Add(new SimpleRule("PatyID", "Payroll type cannot be null", CheckNull_PatyID));

			return rules;
		}

		//------------------------------------------------------------------------
		//Init default values
		
		public override void InitDefaultValues()
		{
			// Only ID gets a default, and PemeID and PatyID are not touched here.
			ID = NewGuid();
		}


		//------------------------------------------------------------------------
		// Internal object functions
		//------------------------------------------------------------------------
 		public virtual string NewGuid()
		{
			// Returns slSys.NewGuid() as a string, and a subclass may override it.
			return slSys.NewGuid().ToString();
		}
	}
}
