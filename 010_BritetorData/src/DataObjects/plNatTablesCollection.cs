#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	/// <summary>
	/// Typed collection over the plNatTables table with plNatTablesDataObject items and a typed
	/// data context.
	/// </summary>
	public class plNatTablesCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plNatTablesDataObject> _View;
		public plNatTablesCollection() : 
				base(typeof(plNatTablesDataObject))
		{
		}
		
		public virtual plNatTablesDataContext DataContext
		{
			get
			{
				// The cast throws unless the base context is a plNatTablesDataContext.
				return ((plNatTablesDataContext)(base.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plNatTables";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plNatTablesDataObject))]
		public slBindingCollectionView<plNatTablesDataObject> DefaultView
		{
			get
			{
				// The view is built once on first read and reused after that.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plNatTablesDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plNatTablesDataObject this[System.Int32 index]
		{
			get
			{
				return ((plNatTablesDataObject)(base[index]));
			}
		}
		
		public int Add(plNatTablesDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plNatTablesDataObject New()
		{
			return ((plNatTablesDataObject)(this.NewItem()));
		}
		
		/// <summary>
		/// TableType is mapped like the other fields; no decimal formats or lookups are declared
		/// here.
		/// </summary>
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("TableType", "plTableType");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plNatTablesDataObject Find(System.Predicate<plNatTablesDataObject> match)
		{
			return ((plNatTablesDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plNatTablesDataObject> FindAll(System.Predicate<plNatTablesDataObject> match)
		{
			// The cast fails if the base list is not a list of plNatTablesDataObject.
			return ((System.Collections.Generic.List<plNatTablesDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
