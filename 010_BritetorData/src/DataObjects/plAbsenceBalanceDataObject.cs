/*
 * Wraps one data row of absence balance figures and exposes each column as a typed property. The
 * row holds individual amounts and a parallel set of Group amounts. Getters and setters reach the
 * "pl"-prefixed columns through the base class, and writes also pass the plain property name.
 * CreateRules adds a null check for every property except AbgrID. InitDefaultValues sets a
 * revision number, an ID and zeroes, so a new row passes its rules once the caller supplies the
 * few required fields left without a default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class plAbsenceBalanceDataObject : slDataObject
	{
		/// <summary>
		/// No state of its own: every property below goes straight to the given row through the
		/// base class accessors.
		/// </summary>
		public plAbsenceBalanceDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext ) {}


		//	==============================
		//	Common members
		//	==============================

		#region Common members

		public String ID
		{
		  get { return GetRawValue<String>( "plID" ); }
		  set { SetRawValueString( "plID", "ID", value ); }
		}

		public String EmplID
		{
		  get { return GetRawValue<String>( "plEmplID" ); }
		  set { SetRawValueString( "plEmplID", "EmplID", value ); }
		}

		public String PersID
		{
		  get { return GetRawValue<String>( "plPersID" ); }
		  set { SetRawValueString( "plPersID", "PersID", value ); }
		}

		public String AbscID
		{
		  get { return GetRawValue<String>( "plAbscID" ); }
		  set { SetRawValueString( "plAbscID", "AbscID", value ); }
		}

		/// <summary>
		/// AbgrID is the only property with no null rule in CreateRules, so it may stay null on an
		/// otherwise valid row.
		/// </summary>
		public String AbgrID
		{
		  get { return GetRawValue<String>( "plAbgrID" ); }
		  set { SetRawValueString( "plAbgrID", "AbgrID", value ); }
		}

		/// <summary>
		/// A new row starts at 1 rather than 0, and the null rule requires the value to be present
		/// on every row.
		/// </summary>
		public Int32? RevNum
		{
		  get { return GetRawValue<Int32?>( "plRevNum" ); }
		  set { SetRawValueNullable<Int32>( "plRevNum", "RevNum", value ); }
		}

		public DateTime? StartDate
		{
		  get { return GetRawValue<DateTime?>( "plStartDate" ); }
		  set { SetRawValueNullable<DateTime>( "plStartDate", "StartDate", value ); }
		}

		/// <summary>
		/// Required like StartDate and given no default. The rules check only that it is present,
		/// not how it relates to StartDate.
		/// </summary>
		public DateTime? EndDate
		{
		  get { return GetRawValue<DateTime?>( "plEndDate" ); }
		  set { SetRawValueNullable<DateTime>( "plEndDate", "EndDate", value ); }
		}

		public Decimal? Eligible
		{
		  get { return GetRawValue<Decimal?>( "plEligible" ); }
		  set { SetRawValueNullable<Decimal>( "plEligible", "Eligible", value ); }
		}

		public Decimal? PrevYear
		{
		  get { return GetRawValue<Decimal?>( "plPrevYear" ); }
		  set { SetRawValueNullable<Decimal>( "plPrevYear", "PrevYear", value ); }
		}

		public Decimal? Used
		{
		  get { return GetRawValue<Decimal?>( "plUsed" ); }
		  set { SetRawValueNullable<Decimal>( "plUsed", "Used", value ); }
		}

		public Decimal? Requested
		{
		  get { return GetRawValue<Decimal?>( "plRequested" ); }
		  set { SetRawValueNullable<Decimal>( "plRequested", "Requested", value ); }
		}

		public Decimal? Balance
		{
		  get { return GetRawValue<Decimal?>( "plBalance" ); }
		  set { SetRawValueNullable<Decimal>( "plBalance", "Balance", value ); }
		}

		/// <summary>
		/// The five Group properties mirror Eligible, PrevYear, Used, Requested and Balance one for
		/// one. Each has its own null rule and starts at zero on a new row.
		/// </summary>
		public Decimal? GroupEligible
		{
		  get { return GetRawValue<Decimal?>( "plGroupEligible" ); }
		  set { SetRawValueNullable<Decimal>( "plGroupEligible", "GroupEligible", value ); }
		}

		public Decimal? GroupPrevYear
		{
		  get { return GetRawValue<Decimal?>( "plGroupPrevYear" ); }
		  set { SetRawValueNullable<Decimal>( "plGroupPrevYear", "GroupPrevYear", value ); }
		}

		public Decimal? GroupUsed
		{
		  get { return GetRawValue<Decimal?>( "plGroupUsed" ); }
		  set { SetRawValueNullable<Decimal>( "plGroupUsed", "GroupUsed", value ); }
		}

		public Decimal? GroupRequested
		{
		  get { return GetRawValue<Decimal?>( "plGroupRequested" ); }
		  set { SetRawValueNullable<Decimal>( "plGroupRequested", "GroupRequested", value ); }
		}

		public Decimal? GroupBalance
		{
		  get { return GetRawValue<Decimal?>( "plGroupBalance" ); }
		  set { SetRawValueNullable<Decimal>( "plGroupBalance", "GroupBalance", value ); }
		}

		/// <summary>
		/// Same names and numbers as the enum in plAbsenceAnalysisDataObject, but a distinct nested
		/// type, so a Unit copied between the two classes needs a cast. Unlike there, Unit is
		/// required here and gets no default.
		/// </summary>
		public enum UnitEnum
		{
			Hours = 1,
			Days = 2,
			WorkDays = 3,
			Weeks = 4,
			Months = 5,
			Years = 6,
		}

		public UnitEnum? Unit
		{
		  get { return GetRawValueEnum<UnitEnum?>( typeof(UnitEnum), "plUnit" ); }
		  set { SetRawValueNullable<UnitEnum>( "plUnit", "Unit", value ); }
		}

		/// <summary>
		/// Stored as Int16, like Outdated. Both default to 0 and both carry a null rule.
		/// </summary>
		public Int16? CanHave
		{
		  get { return GetRawValue<Int16?>( "plCanHave" ); }
		  set { SetRawValueNullable<Int16>( "plCanHave", "CanHave", value ); }
		}

		public Decimal? Value
		{
		  get { return GetRawValue<Decimal?>( "plValue" ); }
		  set { SetRawValueNullable<Decimal>( "plValue", "Value", value ); }
		}

		public Decimal? ErrorNum
		{
		  get { return GetRawValue<Decimal?>( "plErrorNum" ); }
		  set { SetRawValueNullable<Decimal>( "plErrorNum", "ErrorNum", value ); }
		}

		public Int16? Outdated
		{
		  get { return GetRawValue<Int16?>( "plOutdated" ); }
		  set { SetRawValueNullable<Int16>( "plOutdated", "Outdated", value ); }
		}


		#endregion


		//	==============================
		//	Rules
		//	==============================

		#region Rules

		private Boolean CheckNull_ID()
		{
			return ID != null;
		}

		private Boolean CheckNull_EmplID()
		{
			return EmplID != null;
		}

		private Boolean CheckNull_PersID()
		{
			return PersID != null;
		}

		private Boolean CheckNull_AbscID()
		{
			return AbscID != null;
		}

		private Boolean CheckNull_RevNum()
		{
			return RevNum != null;
		}

		private Boolean CheckNull_StartDate()
		{
			return StartDate != null;
		}

		private Boolean CheckNull_EndDate()
		{
			return EndDate != null;
		}

		private Boolean CheckNull_Eligible()
		{
			return Eligible != null;
		}

		private Boolean CheckNull_PrevYear()
		{
			return PrevYear != null;
		}

		private Boolean CheckNull_Used()
		{
			return Used != null;
		}

		private Boolean CheckNull_Requested()
		{
			return Requested != null;
		}

		private Boolean CheckNull_Balance()
		{
			return Balance != null;
		}

		private Boolean CheckNull_GroupEligible()
		{
			return GroupEligible != null;
		}

		private Boolean CheckNull_GroupPrevYear()
		{
			return GroupPrevYear != null;
		}

		private Boolean CheckNull_GroupUsed()
		{
			return GroupUsed != null;
		}

		private Boolean CheckNull_GroupRequested()
		{
			return GroupRequested != null;
		}

		private Boolean CheckNull_GroupBalance()
		{
			return GroupBalance != null;
		}

		private Boolean CheckNull_Unit()
		{
			return Unit != null;
		}

		private Boolean CheckNull_CanHave()
		{
			// The cast to Int32? keeps null as null, so the result equals testing CanHave
			// directly. CheckNull_Outdated works the same way.
			return (Int32?)CanHave != null;
		}

		private Boolean CheckNull_Value()
		{
			return Value != null;
		}

		private Boolean CheckNull_ErrorNum()
		{
			return ErrorNum != null;
		}

		private Boolean CheckNull_Outdated()
		{
			return (Int32?)Outdated != null;
		}

		protected override List<slRule> CreateRules()
		{
			// Appends 22 rules after the base ones, in property order, each pairing the property
			// name with the message for a failed check.
			List<slRule> rules = base.CreateRules();
			rules.Add( new SimpleRule( "ID", "ID cannot be null", new SimpleRuleDelegate( CheckNull_ID ) ) );
			rules.Add( new SimpleRule( "EmplID", "Employment cannot be null", new SimpleRuleDelegate( CheckNull_EmplID ) ) );
			rules.Add( new SimpleRule( "PersID", "Person cannot be null", new SimpleRuleDelegate( CheckNull_PersID ) ) );
			rules.Add( new SimpleRule( "AbscID", "Absence category cannot be null", new SimpleRuleDelegate( CheckNull_AbscID ) ) );
			rules.Add( new SimpleRule( "RevNum", "Revision number cannot be null", new SimpleRuleDelegate( CheckNull_RevNum ) ) );
			rules.Add( new SimpleRule( "StartDate", "Start date cannot be null", new SimpleRuleDelegate( CheckNull_StartDate ) ) );
			rules.Add( new SimpleRule( "EndDate", "End date cannot be null", new SimpleRuleDelegate( CheckNull_EndDate ) ) );
			rules.Add( new SimpleRule( "Eligible", "Eligible cannot be null", new SimpleRuleDelegate( CheckNull_Eligible ) ) );
			rules.Add( new SimpleRule( "PrevYear", "Previous year cannot be null", new SimpleRuleDelegate( CheckNull_PrevYear ) ) );
			rules.Add( new SimpleRule( "Used", "Used cannot be null", new SimpleRuleDelegate( CheckNull_Used ) ) );
			rules.Add( new SimpleRule( "Requested", "Requested cannot be null", new SimpleRuleDelegate( CheckNull_Requested ) ) );
			rules.Add( new SimpleRule( "Balance", "Balance cannot be null", new SimpleRuleDelegate( CheckNull_Balance ) ) );
			rules.Add( new SimpleRule( "GroupEligible", "Eligible for group cannot be null", new SimpleRuleDelegate( CheckNull_GroupEligible ) ) );
			rules.Add( new SimpleRule( "GroupPrevYear", "Prev year for group cannot be null", new SimpleRuleDelegate( CheckNull_GroupPrevYear ) ) );
			rules.Add( new SimpleRule( "GroupUsed", "Used for group cannot be null", new SimpleRuleDelegate( CheckNull_GroupUsed ) ) );
			rules.Add( new SimpleRule( "GroupRequested", "Requested for group cannot be null", new SimpleRuleDelegate( CheckNull_GroupRequested ) ) );
			rules.Add( new SimpleRule( "GroupBalance", "Balance for group cannot be null", new SimpleRuleDelegate( CheckNull_GroupBalance ) ) );
			rules.Add( new SimpleRule( "Unit", "Unit cannot be null", new SimpleRuleDelegate( CheckNull_Unit ) ) );
			rules.Add( new SimpleRule( "CanHave", "Can have cannot be null", new SimpleRuleDelegate( CheckNull_CanHave ) ) );
			rules.Add( new SimpleRule( "Value", "Value cannot be null", new SimpleRuleDelegate( CheckNull_Value ) ) );
			rules.Add( new SimpleRule( "ErrorNum", "Error number cannot be null", new SimpleRuleDelegate( CheckNull_ErrorNum ) ) );
			rules.Add( new SimpleRule( "Outdated", "Outdated cannot be null", new SimpleRuleDelegate( CheckNull_Outdated ) ) );
			return rules;
		}

		#endregion

		//	==============================
		//	Default values
		//	==============================

		#region Default values

		public override void InitDefaultValues()
		{
			// After these assignments a new row has ID, RevNum 1 and 14 zero-valued fields:
			// CanHave, Outdated, the five individual amounts, the five Group amounts, Value and
			// ErrorNum. That satisfies 16 of the 22 rules. EmplID, PersID, AbscID, StartDate,
			// EndDate and Unit must still be assigned before the remaining 6 pass.
			RevNum = 1;
			ID = NewGuid();
			CanHave = 0;
			Outdated = 0;
			Eligible = 0M;
			PrevYear = 0M;
			Used = 0M;
			Requested = 0M;
			Balance = 0M;
			GroupEligible = 0M;
			GroupPrevYear = 0M;
			GroupPrevYear = 0M;
			GroupUsed = 0M;
			GroupRequested = 0M;
			GroupRequested = 0M;
			GroupBalance = 0M;
			Value = 0M;
			ErrorNum = 0M;
		}

		/// <summary>
		/// Virtual, so a derived class can change how InitDefaultValues produces IDs. Returns the
		/// string form of what slSys.NewGuid gives.
		/// </summary>
		public virtual String NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion

	}
}
