using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plBenefitLiabilityTpCollection.
	/// </summary>
	public class plBenefitLiabilityTpCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plBenefitLiabilityTpCollection"/> class.
		/// </summary>
		public plBenefitLiabilityTpCollection() : base(typeof(plBenefitLiabilityTpDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plBenefitLiabilityTpDataContext DataContext
		{ 
			get
			{
				// The cast throws if another context type is attached.
				return (plBenefitLiabilityTpDataContext)base.DataObjectContext;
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
				// The table name for these types.
				return "plBenefitLiabilityTp";
			}
		}

		private slBindingCollectionView<plBenefitLiabilityTpDataObject> _View;
		/// <summary>
		/// Returns plBenefitLiabilityTpCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plBenefitLiabilityTpDataObject))]
		public slBindingCollectionView<plBenefitLiabilityTpDataObject> DefaultView
		{
			get
			{
				if(_View == null)
				{
					// Created once and shared.
					_View = new slBindingCollectionView<plBenefitLiabilityTpDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plBenefitLiabilityTpDataObject"/> at the specified index.
		/// </summary>
		public virtual plBenefitLiabilityTpDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plBenefitLiabilityTpDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plBenefitLiabilityTpDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plBenefitLiabilityTpDataObject value)
		{ 
            // Returns the index from AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plBenefitLiabilityTpDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plBenefitLiabilityTpDataObject New()
		{ 
			// Links the new item to its parent.
			return (plBenefitLiabilityTpDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			// FideID shares its name with the FideID column in plAppEntFieldDefCollection.
			MetaData.FieldMappings.Add("FideID", "plFideID");

			// The signature uses Code and Description, separated by a semicolon. Both must remain
			// mapped.
			MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}
		#region LINQ Support methods

		public plBenefitLiabilityTpDataObject Find(Predicate<plBenefitLiabilityTpDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plBenefitLiabilityTpDataObject>(match);
		}

		public System.Collections.Generic.List<plBenefitLiabilityTpDataObject> FindAll(Predicate<plBenefitLiabilityTpDataObject> match)
		{
			return base.FindAll<plBenefitLiabilityTpDataObject>(match);
		}
		#endregion
	}
}
