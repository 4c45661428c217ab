#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	/// <summary>
	/// Typed collection over the plNationality table with plNationalityDataObject items and a typed
	/// data context.
	/// </summary>
	public class plNationalityCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plNationalityDataObject> _View;
		public plNationalityCollection() : 
				base(typeof(plNationalityDataObject))
		{
		}
		
		public virtual plNationalityDataContext DataContext
		{
			get
			{
				// The cast throws unless the base context is a plNationalityDataContext.
				return ((plNationalityDataContext)(base.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plNationality";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plNationalityDataObject))]
		public slBindingCollectionView<plNationalityDataObject> DefaultView
		{
			get
			{
				// The view is created on first access and cached; it is not rebuilt when items
				// change.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plNationalityDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plNationalityDataObject this[System.Int32 index]
		{
			get
			{
				return ((plNationalityDataObject)(base[index]));
			}
		}
		
		public int Add(plNationalityDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plNationalityDataObject New()
		{
			return ((plNationalityDataObject)(this.NewItem()));
		}
		
		/// <summary>
		/// Maps the four properties to their prefixed columns. No decimal formats or lookups are
		/// declared for this table.
		/// </summary>
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plNationalityDataObject Find(System.Predicate<plNationalityDataObject> match)
		{
			return ((plNationalityDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plNationalityDataObject> FindAll(System.Predicate<plNationalityDataObject> match)
		{
			// The cast fails if the base list is not a list of plNationalityDataObject.
			return ((System.Collections.Generic.List<plNationalityDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
