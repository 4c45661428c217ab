using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plBenefitLiabilityKdCollection.
	/// </summary>
	public class plBenefitLiabilityKdCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plBenefitLiabilityKdCollection"/> class.
		/// </summary>
		public plBenefitLiabilityKdCollection() : base(typeof(plBenefitLiabilityKdDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plBenefitLiabilityKdDataContext DataContext
		{ 
			get
			{
				// The cast throws if another context type is attached.
				return (plBenefitLiabilityKdDataContext)base.DataObjectContext;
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
				// The table name for these kinds.
				return "plBenefitLiabilityKd";
			}
		}

		private slBindingCollectionView<plBenefitLiabilityKdDataObject> _View;
		/// <summary>
		/// Returns plBenefitLiabilityKdCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plBenefitLiabilityKdDataObject))]
		public slBindingCollectionView<plBenefitLiabilityKdDataObject> DefaultView
		{
			get
			{
				if(_View == null)
				{
					// Lazily created and reused.
					_View = new slBindingCollectionView<plBenefitLiabilityKdDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plBenefitLiabilityKdDataObject"/> at the specified index.
		/// </summary>
		public virtual plBenefitLiabilityKdDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plBenefitLiabilityKdDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plBenefitLiabilityKdDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plBenefitLiabilityKdDataObject value)
		{ 
            // Index as returned by AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plBenefitLiabilityKdDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plBenefitLiabilityKdDataObject New()
		{ 
			// Links the new item to its parent.
			return (plBenefitLiabilityKdDataObject)base.NewItem();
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
			MetaData.FieldMappings.Add("Kind", "plKind");

			// The signature combines Code and Description, separated by a semicolon. Both must
			// remain mapped.
			MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}
		#region LINQ Support methods

		public plBenefitLiabilityKdDataObject Find(Predicate<plBenefitLiabilityKdDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plBenefitLiabilityKdDataObject>(match);
		}

		public System.Collections.Generic.List<plBenefitLiabilityKdDataObject> FindAll(Predicate<plBenefitLiabilityKdDataObject> match)
		{
			return base.FindAll<plBenefitLiabilityKdDataObject>(match);
		}
		#endregion
	}
}
