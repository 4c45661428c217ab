/*
 * Typed collection for the plMunicipality table. It tells the base which item type to use, casts
 * base results to plMunicipalityDataObject, and exposes the base DataObjectContext as a
 * plMunicipalityDataContext. FillMetaData maps five properties, each to its pl-prefixed column.
 * DefaultView is built on first read and then shared by all callers.
 */
#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plMunicipalityCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plMunicipalityDataObject> _View;
		public plMunicipalityCollection() : 
				base(typeof(plMunicipalityDataObject))
		{
		}
		
		public virtual plMunicipalityDataContext DataContext
		{
			get
			{
				// Casts the base context: a context of another type throws InvalidCastException,
				// and a null context comes back as null.
				return ((plMunicipalityDataContext)(base.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plMunicipality";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plMunicipalityDataObject))]
		public slBindingCollectionView<plMunicipalityDataObject> DefaultView
		{
			get
			{
				// Built lazily on first read; every later read returns that same view object.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plMunicipalityDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plMunicipalityDataObject this[System.Int32 index]
		{
			get
			{
				// An item of another type throws InvalidCastException here rather than returning
				// null.
				return ((plMunicipalityDataObject)(base[index]));
			}
		}
		
		public int Add(plMunicipalityDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plMunicipalityDataObject New()
		{
			return ((plMunicipalityDataObject)(this.NewItem()));
		}
		
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			// Only plain column mappings are registered for this table, with no decimal
			// descriptors or lookup relations.
			MetaData.FieldMappings.Add("ReseID", "plReseID");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plMunicipalityDataObject Find(System.Predicate<plMunicipalityDataObject> match)
		{
			// A null result from the base for no match comes back as null.
			return ((plMunicipalityDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plMunicipalityDataObject> FindAll(System.Predicate<plMunicipalityDataObject> match)
		{
			// Only an actual List of plMunicipalityDataObject survives the cast; null passes
			// through.
			return ((System.Collections.Generic.List<plMunicipalityDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
