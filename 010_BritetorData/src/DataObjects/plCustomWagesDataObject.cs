using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// The plCustomWagesDataObject represents a data object for the plCustomWages table.
	/// </summary>
	public class plCustomWagesDataObject : slDataObject
	{
		# region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="row">The value of the corresponding DataRow.</param>
		/// <param name="dataObjectContext">The data object context that this object belongs to.</param>
		public plCustomWagesDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
		{
		}

		# endregion

		# region Object Properties

		/// <summary>
		/// Reads or writes the value of the <c>plID</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public string ID
		{
			get { return GetRawValue<string>( "plID" ); }
			set { SetRawValueString( "plID", "ID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plDescription</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public string Description
		{
			get { return GetRawValue<string>( "plDescription" ); }
			set { SetRawValueString( "plDescription", "Description", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plCategory</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public CategoryEnum? Category
		{
			// The stored column value is turned into the enum through GetRawValueEnum; the numeric
			// values in the enums below are what the column holds.
			get { return GetRawValueEnum<CategoryEnum?>( typeof ( CategoryEnum ), "plCategory" ); }
			set { SetRawValueNullable<CategoryEnum>( "plCategory", "Category", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plKind</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public KindEnum? Kind
		{
			get { return GetRawValueEnum<KindEnum?>( typeof ( KindEnum ), "plKind" ); }
			set { SetRawValueNullable<KindEnum>( "plKind", "Kind", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plSurcharges</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public string Surcharges
		{
			get { return GetRawValue<string>( "plSurcharges" ); }
			set { SetRawValueString( "plSurcharges", "Surcharges", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plTaxation</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public TaxationEnum? Taxation
		{
			get { return GetRawValueEnum<TaxationEnum?>( typeof ( TaxationEnum ), "plTaxation" ); }
			set { SetRawValueNullable<TaxationEnum>( "plTaxation", "Taxation", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plRevNum</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public Int32? RevNum
		{
			get { return GetRawValue<Int32?>( "plRevNum" ); }
			set { SetRawValueNullable<Int32>( "plRevNum", "RevNum", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plCode</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public string Code
		{
			get { return GetRawValue<string>( "plCode" ); }
			set { SetRawValueString( "plCode", "Code", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plNotes</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public string Notes
		{
			get { return GetRawValue<string>( "plNotes" ); }
			set { SetRawValueString( "plNotes", "Notes", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plWageType</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public WageTypeEnum? WageType
		{
			get { return GetRawValueEnum<WageTypeEnum?>( typeof ( WageTypeEnum ), "plWageType" ); }
			set { SetRawValueNullable<WageTypeEnum>( "plWageType", "WageType", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plPacnIDOther</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public string PacnIDOther
		{
			get { return GetRawValue<string>( "plPacnIDOther" ); }
			// PacnIDOther has no rule of any kind, so it may stay null.
			set { SetRawValueString( "plPacnIDOther", "PacnIDOther", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plIsFromServer</c> field of the Data Provider Layer's plCustomWages Data Table.
		/// </summary>
		public Int16? IsFromServer
		{
			get { return GetRawValue<Int16?>( "plIsFromServer" ); }
			set { SetRawValueNullable<Int16>( "plIsFromServer", "IsFromServer", value ); }
		}
		
		/// <summary>
		/// Built on first read and then reused, so all callers share one detail collection per
		/// custom wage.
		/// </summary>
		private plCustomWagesDetCollection _WagesDet = null;
		
		/// <summary>
		/// Reads the collection of WagesDet data objects related to this object.
		/// </summary>
		[slTypedCollection( typeof( plCustomWagesDetDataObject ) )]
		public plCustomWagesDetCollection WagesDet
		{
			get
			{
				if( _WagesDet == null )
				{
					_WagesDet = new plCustomWagesDetCollection();
					_WagesDet.ParentObject = this;
					// Links this wage's plID to plCuwaID on the detail rows; renaming either side
					// needs this string changed too.
					_WagesDet.RelationName = "plCustomWagesplIDToplCustomWagesDetplCuwaIDRel";
					_WagesDet.DataObjectContext = this.DataObjectContext;
				}

				return _WagesDet;
			}
		}
		
		#region Enum Definitions

		/// <summary>
		/// The explicit numbers are what the enum columns hold; changing or reusing a number
		/// changes the meaning of rows already stored.
		/// </summary>
		public enum CategoryEnum
		{
			/// <summary>
			/// Values start at 1, so 0 matches no member of this enum.
			/// </summary>
			WagePerEmpl = 1,
			WageFixed = 2,
			PerDays = 3,
			PerHours = 4,
			PerHoursUp = 5,
			Bonus = 6,
			DayWageM = 7,
			DayWageE = 8,
			DayWageP = 9,
		}

		/// <summary>
		/// Values start at 1, so 0 matches no member of this enum.
		/// </summary>
		public enum KindEnum
		{
			Work = 1,
			Overtime = 2,
			/// <summary>
			/// KindEnum.Bonus (3) and CategoryEnum.Bonus (6) are separate values in separate
			/// columns.
			/// </summary>
			Bonus = 3,
			Other = 4,
		}

		/// <summary>
		/// Values start at 1, so 0 matches no member of this enum.
		/// </summary>
		public enum TaxationEnum
		{
			Regular = 1,
			Irregular = 2,
			Custom = 3,
		}

		/// <summary>
		/// Values start at 1, so 0 matches no member of this enum; Wage (1) is the default set for
		/// new rows.
		/// </summary>
		public enum WageTypeEnum
		{
			Wage = 1,
			PWage = 2,
			PCharge = 3,
		}

		#endregion

		#endregion

		# region Validation Rules

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		/// <summary>
		/// Description is the only text field that must be present; Code, Notes and Surcharges may
		/// stay null.
		/// </summary>
		private bool CheckNull_Description()
		{
			return Description != null;
		}

		private bool CheckNull_RevNum()
		{
			return RevNum != null;
		}

		private bool CheckSize_Description()
		{
			return Description == null || Description.Length <= 100;
		}

		private bool CheckSize_Surcharges()
		{
			// Surcharges is stored as text limited to 100 characters, and may be null.
			return Surcharges == null || Surcharges.Length <= 100;
		}

		private bool CheckSize_Code()
		{
			// Code may be null here, unlike in the contract and coverage code objects, but if set
			// it must be at most 50 characters.
			return Code == null || Code.Length <= 50;
		}


		/// <summary>
		/// Implementation of the validation scheme for plCustomWages.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add( new SimpleRule( "ID", "ID cannot be null", CheckNull_ID ) );
			// Description has no default, so a new custom wage fails validation until the caller
			// sets it.
			rules.Add( new SimpleRule( "Description", "Description cannot be null", CheckNull_Description ) );
			rules.Add( new SimpleRule( "RevNum", "Revision number cannot be null", CheckNull_RevNum ) );
			rules.Add( new SimpleRule( "Description", "Description exceeds the maximum length assigned", CheckSize_Description ) );
			// Category, Kind and Taxation have no rules, so they may stay null.
			rules.Add( new SimpleRule( "Surcharges", "Surcharges exceeds the maximum length assigned", CheckSize_Surcharges ) );
			rules.Add( new SimpleRule( "Code", "Code exceeds the maximum length assigned", CheckSize_Code ) );
			return rules;
		}
		# endregion

		# region Default Values

		/// <summary>
		/// Sets the values assigned by default when an object is created through code.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RevNum = 1;
			// IsFromServer defaults to 0 for rows created through code.
			IsFromServer = 0;
			// WageType is the only enum given a default.
			WageType = WageTypeEnum.Wage;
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
