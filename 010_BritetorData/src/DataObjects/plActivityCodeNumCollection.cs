using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plActivityCodeNumCollection.
	/// </summary>
	public class plActivityCodeNumCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plActivityCodeNumCollection"/> class.
		/// </summary>
		public plActivityCodeNumCollection() : base(typeof(plActivityCodeNumDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plActivityCodeNumDataContext DataContext
		{ 
			get
			{
				// The cast throws InvalidCastException if the context attached by the base class
				// is of another type, and yields null when no context is attached.
				return (plActivityCodeNumDataContext)base.DataObjectContext;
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
				// This name has to match the database table that the column names in FillMetaData
				// belong to.
				return "plActivityCodeNum";
			}
		}

		private slBindingCollectionView<plActivityCodeNumDataObject> _View;
		/// <summary>
		/// Returns plActivityCodeNumCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plActivityCodeNumDataObject))]
		public slBindingCollectionView<plActivityCodeNumDataObject> DefaultView
		{
			get
			{
				// The view is created on first use and then reused, so every caller binds to the
				// same view instance.
				if(_View == null)
				{
					_View = new slBindingCollectionView<plActivityCodeNumDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plActivityCodeNumDataObject"/> at the specified index.
		/// </summary>
		public virtual plActivityCodeNumDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws if the base holds an item of another type.
				return (plActivityCodeNumDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plActivityCodeNumDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plActivityCodeNumDataObject value)
		{ 
            // Returns the index given by the base collection. Null or duplicate items are handled
            // by AddItem, not here.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plActivityCodeNumDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plActivityCodeNumDataObject New()
		{ 
			// Use this rather than constructing the object directly, so that the new item gets
			// linked to this collection.
			return (plActivityCodeNumDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Each pair maps a property name to a column name. Renaming either side breaks the
			// mapping.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("IsActive", "plIsActive");
			MetaData.FieldMappings.Add("IsUserDefined", "plIsUserDefined");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");

			
			
			// The signature is built from Code alone. This is the property that identifies a
			// record.
			MetaData.ObjectScopedFlags.Add("Signature", "Code");
		}
		#region LINQ Support methods

		public plActivityCodeNumDataObject Find(Predicate<plActivityCodeNumDataObject> match)
		{
			// Returns the first match; the result depends on the order of items in the collection.
			return base.Find<plActivityCodeNumDataObject>(match);
		}

		public System.Collections.Generic.List<plActivityCodeNumDataObject> FindAll(Predicate<plActivityCodeNumDataObject> match)
		{
			return base.FindAll<plActivityCodeNumDataObject>(match);
		}
		#endregion
	}
}
