/*
 * Wraps one DataRow as a typed record whose properties read and write columns named with a "pl"
 * prefix through the base class's raw-value helpers. Nine of its ten properties get a not-null
 * rule in CreateRules, each backed by a private CheckNull_ method, and FideIDHist alone has none.
 * A new object gets its ID from InitDefaultValues, which calls the overridable NewGuid. The base
 * class decides when the rules run and when defaults are set.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class plPerIrregularWageDataObject : slDataObject 
	{
		/// <summary>
		/// Holds no state of its own: the row and context go straight to slDataObject, and every
		/// property below reads and writes through it.
		/// </summary>
		public plPerIrregularWageDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

		//------------------------------------------------------------------------
		// Business data object properties and custom methods
		//------------------------------------------------------------------------
			
		//ID
		public string ID
		{
			// Each getter names the column with its "pl" prefix, while each setter passes both
			// that column name and the bare property name.
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		//PeriID
		public string PeriID
		{
			get { return GetRawValue<string>("plPeriID"); }
			set { SetRawValueString("plPeriID", "PeriID", value); }
		}

		//PatyID
		public string PatyID
		{
			get { return GetRawValue<string>("plPatyID"); }
			set { SetRawValueString("plPatyID", "PatyID", value); }
		}

		//PaprID
		public string PaprID
		{
			get { return GetRawValue<string>("plPaprID"); }
			set { SetRawValueString("plPaprID", "PaprID", value); }
		}

		//Attempt
		public short? Attempt
		{
			// Attempt and CalcBase are nullable value types, so they use the nullable setter and
			// can hold null until their rules flag it.
			get { return GetRawValue<short?>("plAttempt"); }
			set { SetRawValueNullable<short>("plAttempt", "Attempt", value); }
		}

		//CalcBase
		public decimal? CalcBase
		{
			get { return GetRawValue<decimal?>("plCalcBase"); }
			set { SetRawValueNullable<decimal>("plCalcBase", "CalcBase", value); }
		}

		//CurrID
		public string CurrID
		{
			get { return GetRawValue<string>("plCurrID"); }
			set { SetRawValueString("plCurrID", "CurrID", value); }
		}

		//FideIDHist
		public string FideIDHist
		{
			// FideIDHist has no CheckNull_ method and no rule, so null is accepted for it.
			get { return GetRawValue<string>("plFideIDHist"); }
			set { SetRawValueString("plFideIDHist", "FideIDHist", value); }
		}

		//SciiID
		public string SciiID
		{
			get { return GetRawValue<string>("plSciiID"); }
			set { SetRawValueString("plSciiID", "SciiID", value); }
		}

		//PediID
		public string PediID
		{
			get { return GetRawValue<string>("plPediID"); }
			set { SetRawValueString("plPediID", "PediID", value); }
		}
		

	
	
		//------------------------------------------------------------------------
		//Define business rules
	
		private bool CheckNull_ID()
		{
			// Returns false when ID is null, which pairs with the "cannot be null" message of its
			// rule. Every CheckNull_ method below follows the same pattern.
			if (ID == null) return false;
			return true;
		}

		private bool CheckNull_PeriID()
		{
			if (PeriID == null) return false;
			return true;
		}

		private bool CheckNull_PatyID()
		{
			if (PatyID == null) return false;
			return true;
		}

		private bool CheckNull_PaprID()
		{
			if (PaprID == null) return false;
			return true;
		}

		private bool CheckNull_Attempt()
		{
			if (Attempt == null) return false;
			return true;
		}

		private bool CheckNull_CalcBase()
		{
			if (CalcBase == null) return false;
			return true;
		}

		private bool CheckNull_CurrID()
		{
			if (CurrID == null) return false;
			return true;
		}

		private bool CheckNull_SciiID()
		{
			if (SciiID == null) return false;
			return true;
		}

		private bool CheckNull_PediID()
		{
			if (PediID == null) return false;
			return true;
		}


	
		//------------------------------------------------------------------------
		protected override List<slRule> CreateRules()
		{
			// Starts from the base list so inherited rules are kept, then appends one rule per
			// checked property. The first argument ties each rule to its property name.
			List<slRule> rules = base.CreateRules();

			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("PeriID", "Period cannot be null", CheckNull_PeriID));
			rules.Add(new SimpleRule("PatyID", "Payroll type cannot be null", CheckNull_PatyID));
			rules.Add(new SimpleRule("PaprID", "Payroll process cannot be null", CheckNull_PaprID));
			rules.Add(new SimpleRule("Attempt", "Attempt cannot be null", CheckNull_Attempt));
			rules.Add(new SimpleRule("CalcBase", "Calculation base cannot be null", CheckNull_CalcBase));
			rules.Add(new SimpleRule("CurrID", "Currency cannot be null", CheckNull_CurrID));
			rules.Add(new SimpleRule("SciiID", "Social insurance institution cannot be null", CheckNull_SciiID));
			rules.Add(new SimpleRule("PediID", "Periodic cannot be null", CheckNull_PediID));

			return rules;
		}

		//------------------------------------------------------------------------
		//Init default values
		
		public override void InitDefaultValues()
		{
			// Only ID gets a default, and no other property is assigned here.
			ID = NewGuid();
		}


		//------------------------------------------------------------------------
		// Internal object functions
		//------------------------------------------------------------------------
 		public virtual string NewGuid()
		{
			// Being virtual, this can be overridden to change how IDs are made. By default it
			// returns the string form of slSys.NewGuid().
			return slSys.NewGuid().ToString();
		}
	}
}
