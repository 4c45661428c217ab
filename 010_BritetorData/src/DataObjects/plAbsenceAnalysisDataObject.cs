/*
 * Wraps one data row for an absence analysis line and exposes each column as a typed property.
 * Each getter reads a column whose name is the property name with a "pl" prefix, through the base
 * class. Each setter passes that column name and the plain property name to the base class.
 * CreateRules adds null checks to the base rules. InitDefaultValues fills the ID and the three
 * money columns, so a new row still needs its other required fields set by the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class plAbsenceAnalysisDataObject : slDataObject
	{
		/// <summary>
		/// Keeps no state of its own: every property below reads and writes the given row through
		/// the base class accessors.
		/// </summary>
		public plAbsenceAnalysisDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext ) {}


		//	==============================
		//	Common members
		//	==============================

		#region Common members

		public String ID
		{
		  get { return GetRawValue<String>( "plID" ); }
		  set { SetRawValueString( "plID", "ID", value ); }
		}

		public String AbseID
		{
		  get { return GetRawValue<String>( "plAbseID" ); }
		  set { SetRawValueString( "plAbseID", "AbseID", value ); }
		}

		public Int32? LineNum
		{
		  get { return GetRawValue<Int32?>( "plLineNum" ); }
		  set { SetRawValueNullable<Int32>( "plLineNum", "LineNum", value ); }
		}

		public DateTime? StartDate
		{
		  get { return GetRawValue<DateTime?>( "plStartDate" ); }
		  set { SetRawValueNullable<DateTime>( "plStartDate", "StartDate", value ); }
		}

		public Decimal? Value
		{
		  get { return GetRawValue<Decimal?>( "plValue" ); }
		  set { SetRawValueNullable<Decimal>( "plValue", "Value", value ); }
		}

		/// <summary>
		/// Members are numbered from 1, so no member has the value 0. The Type getter converts the
		/// stored column through GetRawValueEnum with this type.
		/// </summary>
		public enum TypeEnum
		{
			Payable = 1,
			PayableSuspended = 2,
			PayableSubsidy= 3,
			NonPayable = 4,
		}

		public TypeEnum? Type
		{
		  get { return GetRawValueEnum<TypeEnum?>( typeof(TypeEnum), "plType" ); }
		  set { SetRawValueNullable<TypeEnum>( "plType", "Type", value ); }
		}

		public Decimal? OfficeSubsidy
		{
		  get { return GetRawValue<Decimal?>( "plOfficeSubsidy" ); }
		  // The incoming value is replaced by the result of GetRoundedValue, keyed by the property
		  // name, before it is stored, so reading the property back can return a different number
		  // than was assigned. EmployerSubsidy below takes the same path.
		  set { value = (Decimal?)GetRoundedValue( value, "OfficeSubsidy" ); SetRawValueNullable<Decimal>( "plOfficeSubsidy", "OfficeSubsidy", value ); }
		}

		public Decimal? EmployerSubsidy
		{
		  get { return GetRawValue<Decimal?>( "plEmployerSubsidy" ); }
		  set { value = (Decimal?)GetRoundedValue( value, "EmployerSubsidy" ); SetRawValueNullable<Decimal>( "plEmployerSubsidy", "EmployerSubsidy", value ); }
		}

		public String EsteID
		{
		  get { return GetRawValue<String>( "plEsteID" ); }
		  set { SetRawValueString( "plEsteID", "EsteID", value ); }
		}

		public String EstlID
		{
		  get { return GetRawValue<String>( "plEstlID" ); }
		  set { SetRawValueString( "plEstlID", "EstlID", value ); }
		}

		public String CurrIDBook
		{
		  get { return GetRawValue<String>( "plCurrIDBook" ); }
		  set { SetRawValueString( "plCurrIDBook", "CurrIDBook", value ); }
		}

		public String AbscID
		{
		  get { return GetRawValue<String>( "plAbscID" ); }
		  set { SetRawValueString( "plAbscID", "AbscID", value ); }
		}

		public Decimal? Duration
		{
		  get { return GetRawValue<Decimal?>( "plDuration" ); }
		  set { SetRawValueNullable<Decimal>( "plDuration", "Duration", value ); }
		}

		/// <summary>
		/// This enum is nested in this class, so it is a separate type from the enum of the same
		/// name in plAbsenceBalanceDataObject. Values move between the two only by a cast, matched
		/// by number.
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

		public Int16? FinalForCanc
		{
		  get { return GetRawValue<Int16?>( "plFinalForCanc" ); }
		  set { SetRawValueNullable<Int16>( "plFinalForCanc", "FinalForCanc", value ); }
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

		private Boolean CheckNull_AbseID()
		{
			return AbseID != null;
		}

		private Boolean CheckNull_LineNum()
		{
			return LineNum != null;
		}

		private Boolean CheckNull_StartDate()
		{
			return StartDate != null;
		}

		private Boolean CheckNull_Value()
		{
			return Value != null;
		}

		private Boolean CheckNull_Type()
		{
			return Type != null;
		}

		private Boolean CheckNull_OfficeSubsidy()
		{
			return OfficeSubsidy != null;
		}

		private Boolean CheckNull_EmployerSubsidy()
		{
			return EmployerSubsidy != null;
		}

		private Boolean CheckNull_CurrIDBook()
		{
			return CurrIDBook != null;
		}

		/// <summary>
		/// Starts from the base rule list and appends one null check per required property, each
		/// paired with its property name and message. EsteID, EstlID, AbscID, Duration, Unit and
		/// FinalForCanc get no rule here, so they may stay null.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add( new SimpleRule( "ID", "ID cannot be null", new SimpleRuleDelegate( CheckNull_ID ) ) );
			rules.Add( new SimpleRule( "AbseID", "Absence cannot be null", new SimpleRuleDelegate( CheckNull_AbseID ) ) );
			rules.Add( new SimpleRule( "LineNum", "Line number cannot be null", new SimpleRuleDelegate( CheckNull_LineNum ) ) );
			rules.Add( new SimpleRule( "StartDate", "Date cannot be null", new SimpleRuleDelegate( CheckNull_StartDate ) ) );
			rules.Add( new SimpleRule( "Value", "Value cannot be null", new SimpleRuleDelegate( CheckNull_Value ) ) );
			rules.Add( new SimpleRule( "Type", "Type cannot be null", new SimpleRuleDelegate( CheckNull_Type ) ) );
			rules.Add( new SimpleRule( "OfficeSubsidy", "Social institution subsidy cannot be null", new SimpleRuleDelegate( CheckNull_OfficeSubsidy ) ) );
			rules.Add( new SimpleRule( "EmployerSubsidy", "Employee subsidy cannot be null", new SimpleRuleDelegate( CheckNull_EmployerSubsidy ) ) );
			rules.Add( new SimpleRule( "CurrIDBook", "Book currency cannot be null", new SimpleRuleDelegate( CheckNull_CurrIDBook ) ) );
			return rules;
		}

		#endregion

		//	==============================
		//	Default values
		//	==============================

		#region Default values

		public override void InitDefaultValues()
		{
			// Gives a new row a fresh ID and zero for Value and both subsidies, which satisfies
			// four of the nine null rules. AbseID, LineNum, StartDate, Type and CurrIDBook have no
			// default and must be assigned before their rules pass. The zero subsidies still go
			// through GetRoundedValue in their setters.
			ID = NewGuid();
			Value = 0M;
			OfficeSubsidy = 0M;
			EmployerSubsidy = 0M;
		}

		/// <summary>
		/// Virtual, so a derived class can change how InitDefaultValues produces IDs. Returns the
		/// string form of whatever slSys.NewGuid gives.
		/// </summary>
		public virtual String NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion

	}
}
