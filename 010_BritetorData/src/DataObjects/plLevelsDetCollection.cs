#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	/// <summary>
	/// Typed collection over the plLevelsDet table, holding plLevelsDetDataObject items and
	/// exposing its own typed data context.
	/// </summary>
	public class plLevelsDetCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plLevelsDetDataObject> _View;
		public plLevelsDetCollection() : 
				base(typeof(plLevelsDetDataObject))
		{
		}
		
		public virtual plLevelsDetDataContext DataContext
		{
			get
			{
				// The cast assumes the base context was created as a plLevelsDetDataContext; any
				// other context type throws when this property is read.
				return ((plLevelsDetDataContext)(base.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plLevelsDet";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plLevelsDetDataObject))]
		public slBindingCollectionView<plLevelsDetDataObject> DefaultView
		{
			get
			{
				// The view is built lazily and reused for the collection's lifetime.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plLevelsDetDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plLevelsDetDataObject this[System.Int32 index]
		{
			get
			{
				return ((plLevelsDetDataObject)(base[index]));
			}
		}
		
		public int Add(plLevelsDetDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plLevelsDetDataObject New()
		{
			return ((plLevelsDetDataObject)(this.NewItem()));
		}
		
		/// <summary>
		/// Property names on the left must match the data object's properties, and the column names
		/// on the right must match the table's columns.
		/// </summary>
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("WaleID", "plWaleID");
			MetaData.FieldMappings.Add("Code", "plCode");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plLevelsDetDataObject Find(System.Predicate<plLevelsDetDataObject> match)
		{
			return ((plLevelsDetDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plLevelsDetDataObject> FindAll(System.Predicate<plLevelsDetDataObject> match)
		{
			// The cast fails if the base list is not a list of plLevelsDetDataObject.
			return ((System.Collections.Generic.List<plLevelsDetDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
