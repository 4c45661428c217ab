using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plBenefitLiabilityCollection.
	/// </summary>
	public class plBenefitLiabilityCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plBenefitLiabilityCollection"/> class.
		/// </summary>
		public plBenefitLiabilityCollection() : base(typeof(plBenefitLiabilityDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plBenefitLiabilityDataContext DataContext
		{ 
			get
			{
				// The cast throws if another context type is attached.
				return (plBenefitLiabilityDataContext)base.DataObjectContext;
			}
		}
		
		/// <summary>
		/// Gets the name of the table.
		/// </summary>
		/// <value>The name of the table.</value>
		public override string TableName
		{
			get
			{
				// The table backing these mappings.
				return "plBenefitLiability";
			}
		}

		private slBindingCollectionView<plBenefitLiabilityDataObject> _View;
		/// <summary>
		/// Returns plBenefitLiabilityCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plBenefitLiabilityDataObject))]
		public slBindingCollectionView<plBenefitLiabilityDataObject> DefaultView
		{
			get
			{
				if(_View == null)
				{
					// Created on first access and shared by all callers.
					_View = new slBindingCollectionView<plBenefitLiabilityDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plBenefitLiabilityDataObject"/> at the specified index.
		/// </summary>
		public virtual plBenefitLiabilityDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plBenefitLiabilityDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plBenefitLiabilityDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plBenefitLiabilityDataObject value)
		{ 
            // Returns the index from AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plBenefitLiabilityDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plBenefitLiabilityDataObject New()
		{ 
			// Links the new item to its parent.
			return (plBenefitLiabilityDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			// BlkdID and BltpID refer to the kind and type records (plBenefitLiabilityKd and
			// plBenefitLiabilityTp).
			MetaData.FieldMappings.Add("BlkdID", "plBlkdID");
			MetaData.FieldMappings.Add("BltpID", "plBltpID");
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
			MetaData.FieldMappings.Add("PersID", "plPersID");
			MetaData.FieldMappings.Add("CurrID", "plCurrID");
			MetaData.FieldMappings.Add("RequestDate", "plRequestDate");
			// The decimal-places rule for Amount references CurrID, so CurrID must stay mapped. It
			// is declared before the column mapping for Amount.
			MetaData.DecimalMappings.Add("Amount", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("Amount", "plAmount");
			MetaData.FieldMappings.Add("Phase", "plPhase");
			MetaData.FieldMappings.Add("EffectiveDate", "plEffectiveDate");
			MetaData.FieldMappings.Add("ApprovalDate", "plApprovalDate");
			MetaData.FieldMappings.Add("Name", "plName");
			MetaData.FieldMappings.Add("Surname", "plSurname");

			
			
			
			
		}
		#region LINQ Support methods

		public plBenefitLiabilityDataObject Find(Predicate<plBenefitLiabilityDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plBenefitLiabilityDataObject>(match);
		}

		public System.Collections.Generic.List<plBenefitLiabilityDataObject> FindAll(Predicate<plBenefitLiabilityDataObject> match)
		{
			return base.FindAll<plBenefitLiabilityDataObject>(match);
		}
		#endregion
	}
}
