using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plAppEntFieldDefCollection.
	/// </summary>
	public class plAppEntFieldDefCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plAppEntFieldDefCollection"/> class.
		/// </summary>
		public plAppEntFieldDefCollection() : base(typeof(plAppEntFieldDefDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the name of the table.
		/// </summary>
		/// <value>The name of the table.</value>
		public override string TableName
		{
			get
			{
				// This class has no typed DataContext property; the table name below is still
				// required.
				return "plAppEntFieldDef";
			}
		}

		private slBindingCollectionView<plAppEntFieldDefDataObject> _View;
		/// <summary>
		/// Returns plAppEntFieldDefCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plAppEntFieldDefDataObject))]
		public slBindingCollectionView<plAppEntFieldDefDataObject> DefaultView
		{
			get
			{
				if(_View == null)
				{
					// Created on first access and reused.
					_View = new slBindingCollectionView<plAppEntFieldDefDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plAppEntFieldDefDataObject"/> at the specified index.
		/// </summary>
		public virtual plAppEntFieldDefDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plAppEntFieldDefDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plAppEntFieldDefDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plAppEntFieldDefDataObject value)
		{ 
            // Returns the index given by AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plAppEntFieldDefDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plAppEntFieldDefDataObject New()
		{ 
			// Creates the item linked to its parent.
			return (plAppEntFieldDefDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			// ApenID holds the owning plAppEntity plID; it is the key used by the
			// AppEntFieldDefinition relation.
			MetaData.FieldMappings.Add("ApenID", "plApenID");
			MetaData.FieldMappings.Add("FideID", "plFideID");
			MetaData.FieldMappings.Add("RealFieldName", "plRealFieldName");

			
			
			
			
		}
		#region LINQ Support methods

		public plAppEntFieldDefDataObject Find(Predicate<plAppEntFieldDefDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plAppEntFieldDefDataObject>(match);
		}

		public System.Collections.Generic.List<plAppEntFieldDefDataObject> FindAll(Predicate<plAppEntFieldDefDataObject> match)
		{
			return base.FindAll<plAppEntFieldDefDataObject>(match);
		}
		#endregion
	}
}
