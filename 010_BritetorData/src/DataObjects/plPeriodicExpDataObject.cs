/*
 * Wraps one DataRow with ID, LupeID, PediID and a DomainExp enum, each in a "pl"-prefixed column.
 * Rules from CreateRules demand ID, PediID and DomainExp, and LupeID has no rule, so it may stay
 * null. The nested DomainExpEnum defines the values DomainExp can take. InitDefaultValues gives a
 * new object its ID.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class plPeriodicExpDataObject : slDataObject 
	{
		public plPeriodicExpDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

		//------------------------------------------------------------------------
		// Business data object properties and custom methods
		//------------------------------------------------------------------------
			
		//ID
		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		//LupeID
		public string LupeID
		{
			get { return GetRawValue<string>("plLupeID"); }
			set { SetRawValueString("plLupeID", "LupeID", value); }
		}

		//PediID
		public string PediID
		{
			get { return GetRawValue<string>("plPediID"); }
			set { SetRawValueString("plPediID", "PediID", value); }
		}

		//DomainExp
		public DomainExpEnum? DomainExp
		{
			// The getter passes typeof(DomainExpEnum) to GetRawValueEnum so the raw column value
			// comes back as the nested enum, and the setter stores it through the nullable path.
			// The enum's members are 1 and 2, so none of them has the value 0.
			get { return GetRawValueEnum<DomainExpEnum?>(typeof(DomainExpEnum), "plDomainExp"); }
			set { SetRawValueNullable<DomainExpEnum>("plDomainExp", "DomainExp", value); }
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

		private bool CheckNull_DomainExp()
		{
			// Checks for null only, so any value GetRawValueEnum returns passes.
			if (DomainExp == null) return false;
			return true;
		}


	
		//------------------------------------------------------------------------
		protected override List<slRule> CreateRules()
		{
			// LupeID is absent from this list, so it is the one property left unchecked.
			List<slRule> rules = base.CreateRules();

			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("PediID", "Periodic ID cannot be null", CheckNull_PediID));
			rules.Add(new SimpleRule("DomainExp", "DomainExp cannot be null", CheckNull_DomainExp));

			return rules;
		}

		//------------------------------------------------------------------------
		//Init default values
		
		public override void InitDefaultValues()
		{
			// DomainExp is not set here, so it keeps whatever the row holds until a caller assigns
			// it.
			ID = NewGuid();
		}


		//------------------------------------------------------------------------
		// Internal object functions
		//------------------------------------------------------------------------
 		public virtual string NewGuid()
		{
			// Returns slSys.NewGuid() as a string, and being virtual it can be overridden.
			return slSys.NewGuid().ToString();
		}


 		//------------------------------------------------------------------------
		// Enums
		//------------------------------------------------------------------------
		public enum DomainExpEnum{ FinEntExp = 1, LedEnExp = 2 }


	}
}
