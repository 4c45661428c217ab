using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plAdminPointCollection.
	/// </summary>
	public class plAdminPointCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plAdminPointCollection"/> class.
		/// </summary>
		public plAdminPointCollection() : base(typeof(plAdminPointDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plAdminPointDataContext DataContext
		{ 
			get
			{
				// The cast throws if the context attached is not a plAdminPointDataContext.
				return (plAdminPointDataContext)base.DataObjectContext;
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
				// This must be the table that holds the plID, plCode and other columns mapped
				// below.
				return "plAdminPoint";
			}
		}

		private slBindingCollectionView<plAdminPointDataObject> _View;
		/// <summary>
		/// Returns plAdminPointCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plAdminPointDataObject))]
		public slBindingCollectionView<plAdminPointDataObject> DefaultView
		{
			get
			{
				// Lazily creates the view once, so bindings share one instance.
				if(_View == null)
				{
					_View = new slBindingCollectionView<plAdminPointDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plAdminPointDataObject"/> at the specified index.
		/// </summary>
		public virtual plAdminPointDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws if a foreign item type was stored in the base collection.
				return (plAdminPointDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plAdminPointDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plAdminPointDataObject value)
		{ 
            // Null and duplicate handling is left to AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plAdminPointDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plAdminPointDataObject New()
		{ 
			// Use this so the new item is linked to its parent.
			return (plAdminPointDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Property names on the left, column names on the right. Both must stay in step with
			// the data object and the table.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
			MetaData.FieldMappings.Add("Comments", "plComments");

			
			
			
			// Links PointDet to plPointsDet rows whose plAdpoID equals this record's plID. The
			// collection type is passed by assembly-qualified name, so renaming or moving that
			// type breaks the relation.
			MetaData.LookupRelations.Add(new LookupRelation("PointDet","plPointsDet", "plID","plAdpoID", typeof(plPointsDetCollection).AssemblyQualifiedName));
		}
		#region LINQ Support methods

		public plAdminPointDataObject Find(Predicate<plAdminPointDataObject> match)
		{
			// Returns the first matching item in collection order.
			return base.Find<plAdminPointDataObject>(match);
		}

		public System.Collections.Generic.List<plAdminPointDataObject> FindAll(Predicate<plAdminPointDataObject> match)
		{
			return base.FindAll<plAdminPointDataObject>(match);
		}
		#endregion
	}
}
