using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plAggrSpecialtyCollection.
	/// </summary>
	public class plAggrSpecialtyCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plAggrSpecialtyCollection"/> class.
		/// </summary>
		public plAggrSpecialtyCollection() : base(typeof(plAggrSpecialtyDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plAggrSpecialtyDataContext DataContext
		{ 
			get
			{
				// The cast throws if the attached context has another type.
				return (plAggrSpecialtyDataContext)base.DataObjectContext;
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
				// The table name the mapped columns below belong to.
				return "plAggrSpecialty";
			}
		}

		private slBindingCollectionView<plAggrSpecialtyDataObject> _View;
		/// <summary>
		/// Returns plAggrSpecialtyCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plAggrSpecialtyDataObject))]
		public slBindingCollectionView<plAggrSpecialtyDataObject> DefaultView
		{
			get
			{
				if(_View == null)
				{
					// Created once on first access and shared by all callers.
					_View = new slBindingCollectionView<plAggrSpecialtyDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plAggrSpecialtyDataObject"/> at the specified index.
		/// </summary>
		public virtual plAggrSpecialtyDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plAggrSpecialtyDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plAggrSpecialtyDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plAggrSpecialtyDataObject value)
		{ 
            // Returns the index from AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plAggrSpecialtyDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plAggrSpecialtyDataObject New()
		{ 
			// Use this so the item is linked to its parent.
			return (plAggrSpecialtyDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Description", "plDescription");
			// AggrID holds the parent agreement's plID; it is the key used by the Specialties
			// relation in plAggreementsCollection.
			MetaData.FieldMappings.Add("AggrID", "plAggrID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("ScdeID", "plScdeID");
			MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
			MetaData.FieldMappings.Add("HasRulesChanges", "plHasRulesChanges");

			
			
		}
		#region LINQ Support methods

		public plAggrSpecialtyDataObject Find(Predicate<plAggrSpecialtyDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plAggrSpecialtyDataObject>(match);
		}

		public System.Collections.Generic.List<plAggrSpecialtyDataObject> FindAll(Predicate<plAggrSpecialtyDataObject> match)
		{
			return base.FindAll<plAggrSpecialtyDataObject>(match);
		}
		#endregion
	}
}
