using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// The plCoverageCodeNumDataObject represents a data object for the plCoverageCodeNum table.
	/// </summary>
	public class plCoverageCodeNumDataObject : slDataObject
	{
		# region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="row">The value of the corresponding DataRow.</param>
		/// <param name="dataObjectContext">The data object context that this object belongs to.</param>
		public plCoverageCodeNumDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
		{
		}

		# endregion

		# region Object Properties

		/// <summary>
		/// Reads or writes the value of the <c>plID</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public string ID
		{
			get { return GetRawValue<string>( "plID" ); }
			set { SetRawValueString( "plID", "ID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plRevNum</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public Int32? RevNum
		{
			get { return GetRawValue<Int32?>( "plRevNum" ); }
			set { SetRawValueNullable<Int32>( "plRevNum", "RevNum", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plCode</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public string Code
		{
			get { return GetRawValue<string>( "plCode" ); }
			set { SetRawValueString( "plCode", "Code", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plDescription</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public string Description
		{
			get { return GetRawValue<string>( "plDescription" ); }
			set { SetRawValueString( "plDescription", "Description", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plEmployeeFactor</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public decimal? EmployeeFactor
		{
			get { return GetRawValue<decimal?>( "plEmployeeFactor" ); }
			set
			{
				// The value is rounded before it is stored, so reading the property back can
				// differ from what was assigned, in its decimal places.
				value = (decimal?)GetRoundedValue( value, "EmployeeFactor" );
				SetRawValueNullable<decimal>( "plEmployeeFactor", "EmployeeFactor", value );
			}
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plEmployerFactor</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public decimal? EmployerFactor
		{
			get { return GetRawValue<decimal?>( "plEmployerFactor" ); }
			set
			{
				// Rounded by the same call as EmployeeFactor, keyed by its own property name.
				value = (decimal?)GetRoundedValue( value, "EmployerFactor" );
				SetRawValueNullable<decimal>( "plEmployerFactor", "EmployerFactor", value );
			}
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plTotalFactor</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public decimal? TotalFactor
		{
			get { return GetRawValue<decimal?>( "plTotalFactor" ); }
			set
			{
				// TotalFactor is rounded on its own and is not computed here from the other two
				// factors; all three are set and stored independently.
				value = (decimal?)GetRoundedValue( value, "TotalFactor" );
				SetRawValueNullable<decimal>( "plTotalFactor", "TotalFactor", value );
			}
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plaMonth</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public Int16? aMonth
		{
			get { return GetRawValue<Int16?>( "plaMonth" ); }
			// aMonth and aYear are plain Int16 fields with no range rule, so month 0 and year 0
			// pass validation.
			set { SetRawValueNullable<Int16>( "plaMonth", "aMonth", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plaYear</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public Int16? aYear
		{
			get { return GetRawValue<Int16?>( "plaYear" ); }
			set { SetRawValueNullable<Int16>( "plaYear", "aYear", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plIsUserDefined</c> field of the Data Provider Layer's plCoverageCodeNum Data Table.
		/// </summary>
		public Int16? IsUserDefined
		{
			get { return GetRawValue<Int16?>( "plIsUserDefined" ); }
			// IsUserDefined is an Int16 flag; the defaults use 1 for rows created through code.
			set { SetRawValueNullable<Int16>( "plIsUserDefined", "IsUserDefined", value ); }
		}
		
		# endregion

		# region Validation Rules

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_RevNum()
		{
			return RevNum != null;
		}

		private bool CheckNull_Code()
		{
			return Code != null;
		}

		private bool CheckNull_Description()
		{
			return Description != null;
		}

		private bool CheckNull_EmployeeFactor()
		{
			return EmployeeFactor != null;
		}

		private bool CheckNull_EmployerFactor()
		{
			return EmployerFactor != null;
		}

		private bool CheckNull_TotalFactor()
		{
			return TotalFactor != null;
		}

		private bool CheckNull_aMonth()
		{
			// The Int16? is widened to int? only for the null test; the result is the same as
			// testing the field directly.
			return (int?)aMonth != null;
		}

		private bool CheckNull_aYear()
		{
			return (int?)aYear != null;
		}

		private bool CheckNull_IsUserDefined()
		{
			return (int?)IsUserDefined != null;
		}

		/// <summary>
		/// A null Code passes this size check; the separate null rule reports it, so each failure
		/// gives its own message.
		/// </summary>
		private bool CheckSize_Code()
		{
			// Code allows at most 10 characters, for example "ABCDEFGHIJ" passes and one more
			// character fails.
			return Code == null || Code.Length <= 10;
		}

		private bool CheckSize_Description()
		{
			// Description may hold up to 1000 characters and, unlike in other objects here, must
			// also be present.
			return Description == null || Description.Length <= 1000;
		}


		/// <summary>
		/// Implementation of the validation scheme for plCoverageCodeNum.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add( new SimpleRule( "ID", "ID cannot be null", CheckNull_ID ) );
			rules.Add( new SimpleRule( "RevNum", "Revision number cannot be null", CheckNull_RevNum ) );
			rules.Add( new SimpleRule( "Code", "Code cannot be null", CheckNull_Code ) );
			// Description and Code have no default, so a new coverage code fails validation until
			// the caller sets both.
			rules.Add( new SimpleRule( "Description", "Description cannot be null", CheckNull_Description ) );
			rules.Add( new SimpleRule( "EmployeeFactor", "Employee factor cannot be null", CheckNull_EmployeeFactor ) );
			rules.Add( new SimpleRule( "EmployerFactor", "Employer factor cannot be null", CheckNull_EmployerFactor ) );
			rules.Add( new SimpleRule( "TotalFactor", "Total factor cannot be null", CheckNull_TotalFactor ) );
			rules.Add( new SimpleRule( "aMonth", "Month cannot be null", CheckNull_aMonth ) );
			rules.Add( new SimpleRule( "aYear", "Year cannot be null", CheckNull_aYear ) );
			rules.Add( new SimpleRule( "IsUserDefined", "User defined cannot be null", CheckNull_IsUserDefined ) );
			rules.Add( new SimpleRule( "Code", "Code exceeds the maximum length assigned", CheckSize_Code ) );
			rules.Add( new SimpleRule( "Description", "Description exceeds the maximum length assigned", CheckSize_Description ) );
			return rules;
		}
		# endregion

		# region Default Values

		/// <summary>
		/// Sets the values assigned by default when an object is created through code.
		/// </summary>
		public override void InitDefaultValues()
		{
			// Every other required field gets a default here, so only Code and Description are
			// left for the caller.
			RevNum = 1;
			ID = NewGuid();
			// Month and year default to 0 and all factors to 0; these pass the null rules but are
			// not checked against any range.
			aMonth = 0;
			aYear = 0;
			EmployeeFactor = 0;
			EmployerFactor = 0;
			// Rows made through code are marked user defined with 1.
			IsUserDefined = 1;
			TotalFactor = 0;
		}
		# endregion

		# region Methods

		/// <summary>
		/// This method is called when the <c>ID</c> property is null and a value is required for the <c>ID</c> property.
		/// It creates a new string with the value of a new Guid. You can override this method to provide a new custom
		/// value for the <c>ID</c> property.
		/// </summary>
		public virtual string NewGuid()
		{
			// Each call returns a fresh value, so two objects created in a row never share an ID
			// through this default.
			return slSys.NewGuid().ToString();
		}

		# endregion

	}
}
