using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plAppEntLDefCollection.
	/// </summary>
	public class plAppEntLDefCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plAppEntLDefCollection"/> class.
		/// </summary>
		public plAppEntLDefCollection() : base(typeof(plAppEntLDefDataObject)) {}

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
				// This class has no typed DataContext property; the table name alone identifies
				// the storage.
				return "plAppEntLDef";
			}
		}

		private slBindingCollectionView<plAppEntLDefDataObject> _View;
		/// <summary>
		/// Returns plAppEntLDefCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plAppEntLDefDataObject))]
		public slBindingCollectionView<plAppEntLDefDataObject> DefaultView
		{
			get
			{
				if(_View == null)
				{
					// Created once and reused.
					_View = new slBindingCollectionView<plAppEntLDefDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plAppEntLDefDataObject"/> at the specified index.
		/// </summary>
		public virtual plAppEntLDefDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plAppEntLDefDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plAppEntLDefDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plAppEntLDefDataObject value)
		{ 
            // Index as returned by AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plAppEntLDefDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plAppEntLDefDataObject New()
		{ 
			// Links the new item to its parent.
			return (plAppEntLDefDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			// ApenID points to the owning entity. The group, subgroup and field keys with their
			// Order and Column values place a field in the layout.
			MetaData.FieldMappings.Add("ApenID", "plApenID");
			MetaData.FieldMappings.Add("FildID", "plFildID");
			MetaData.FieldMappings.Add("PgrpID", "plPgrpID");
			MetaData.FieldMappings.Add("SubPgrpID", "plSubPgrpID");
			MetaData.FieldMappings.Add("Mandatory", "plMandatory");
			MetaData.FieldMappings.Add("SubPgrpColumn", "plSubPgrpColumn");
			MetaData.FieldMappings.Add("FieldColumn", "plFieldColumn");
			// The three Order values sort at group, subgroup and field level respectively.
			MetaData.FieldMappings.Add("GroupOrder", "plGroupOrder");
			MetaData.FieldMappings.Add("SubGroupOrder", "plSubGroupOrder");
			MetaData.FieldMappings.Add("FieldOrder", "plFieldOrder");
			MetaData.FieldMappings.Add("ScreenID", "plScreenID");
			MetaData.FieldMappings.Add("ErrorType", "plErrorType");
			MetaData.FieldMappings.Add("EditorDescr", "plEditorDescr");
			MetaData.FieldMappings.Add("EditorInfo", "plEditorInfo");

			
			
			
			
		}
		#region LINQ Support methods

		public plAppEntLDefDataObject Find(Predicate<plAppEntLDefDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plAppEntLDefDataObject>(match);
		}

		public System.Collections.Generic.List<plAppEntLDefDataObject> FindAll(Predicate<plAppEntLDefDataObject> match)
		{
			return base.FindAll<plAppEntLDefDataObject>(match);
		}
		#endregion
	}
}
