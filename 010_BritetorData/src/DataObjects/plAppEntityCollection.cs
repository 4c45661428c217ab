using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plAppEntityCollection.
	/// </summary>
	public class plAppEntityCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plAppEntityCollection"/> class.
		/// </summary>
		public plAppEntityCollection() : base(typeof(plAppEntityDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plAppEntityDataContext DataContext
		{ 
			get
			{
				// The cast throws if another context type is attached.
				return (plAppEntityDataContext)base.DataObjectContext;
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
				// The table name for the columns mapped below.
				return "plAppEntity";
			}
		}

		private slBindingCollectionView<plAppEntityDataObject> _View;
		/// <summary>
		/// Returns plAppEntityCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plAppEntityDataObject))]
		public slBindingCollectionView<plAppEntityDataObject> DefaultView
		{
			get
			{
				if(_View == null)
				{
					// Lazily created and shared.
					_View = new slBindingCollectionView<plAppEntityDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plAppEntityDataObject"/> at the specified index.
		/// </summary>
		public virtual plAppEntityDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plAppEntityDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plAppEntityDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plAppEntityDataObject value)
		{ 
            // Returns the index from AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plAppEntityDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plAppEntityDataObject New()
		{ 
			// Links the new item to its parent.
			return (plAppEntityDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("EntityName", "plEntityName");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("ObjectName", "plObjectName");

			
			
			// AppEntFieldDefinition loads plAppEntFieldDef rows whose plApenID equals this plID.
			MetaData.LookupRelations.Add(new LookupRelation("AppEntFieldDefinition","plAppEntFieldDef", "plID","plApenID", typeof(plAppEntFieldDefCollection).AssemblyQualifiedName));
			
			// The signature names MasterObj, which is not among the mapped properties here.
			MetaData.ObjectScopedFlags.Add("Signature", "MasterObj");
		}
		#region LINQ Support methods

		public plAppEntityDataObject Find(Predicate<plAppEntityDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plAppEntityDataObject>(match);
		}

		public System.Collections.Generic.List<plAppEntityDataObject> FindAll(Predicate<plAppEntityDataObject> match)
		{
			return base.FindAll<plAppEntityDataObject>(match);
		}
		#endregion
	}
}
