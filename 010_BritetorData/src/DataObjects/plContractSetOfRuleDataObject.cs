using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// The plContractSetOfRuleDataObject represents a data object for the plContractSetOfRule table.
	/// </summary>
	public class plContractSetOfRuleDataObject : slDataObject
	{
		# region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="row">The value of the corresponding DataRow.</param>
		/// <param name="dataObjectContext">The data object context that this object belongs to.</param>
		public plContractSetOfRuleDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
		{
		}

		# endregion

		# region Object Properties

		/// <summary>
		/// Reads or writes the value of the <c>plID</c> field of the Data Provider Layer's plContractSetOfRule Data Table.
		/// </summary>
		public string ID
		{
			get { return GetRawValue<string>( "plID" ); }
			set { SetRawValueString( "plID", "ID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plCoctID</c> field of the Data Provider Layer's plContractSetOfRule Data Table.
		/// </summary>
		public string CoctID
		{
			get { return GetRawValue<string>( "plCoctID" ); }
			set { SetRawValueString( "plCoctID", "CoctID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plSofrID</c> field of the Data Provider Layer's plContractSetOfRule Data Table.
		/// </summary>
		public string SofrID
		{
			get { return GetRawValue<string>( "plSofrID" ); }
			set { SetRawValueString( "plSofrID", "SofrID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plCalcOrder</c> field of the Data Provider Layer's plContractSetOfRule Data Table.
		/// </summary>
		public Int32? CalcOrder
		{
			// CalcOrder holds the position of this rule set within the contract's calculation
			// order.
			get { return GetRawValue<Int32?>( "plCalcOrder" ); }
			set { SetRawValueNullable<Int32>( "plCalcOrder", "CalcOrder", value ); }
		}
		
		# endregion

		# region Validation Rules

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_CoctID()
		{
			return CoctID != null;
		}

		private bool CheckNull_SofrID()
		{
			return SofrID != null;
		}

		private bool CheckNull_CalcOrder()
		{
			// Every rule set attached to a contract must carry a calculation order; there is no
			// default for it.
			return CalcOrder != null;
		}


		/// <summary>
		/// Implementation of the validation scheme for plContractSetOfRule.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add( new SimpleRule( "ID", "ID cannot be null", CheckNull_ID ) );
			// CoctID points back to the owning contract through the relation set up in the
			// contract's SetOfRules collection.
			rules.Add( new SimpleRule( "CoctID", "Contract cannot be null", CheckNull_CoctID ) );
			rules.Add( new SimpleRule( "SofrID", "Set of rules cannot be null", CheckNull_SofrID ) );
			// CalcOrder must be set by the caller, as the defaults below fill only the ID.
			rules.Add( new SimpleRule( "CalcOrder", "Calculation order cannot be null", CheckNull_CalcOrder ) );
			return rules;
		}
		# endregion

		# region Default Values

		/// <summary>
		/// Sets the values assigned by default when an object is created through code.
		/// </summary>
		public override void InitDefaultValues()
		{
			// Only the ID gets a default; CoctID, SofrID and CalcOrder stay null, so a new row
			// fails validation until all three are set.
			ID = NewGuid();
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
