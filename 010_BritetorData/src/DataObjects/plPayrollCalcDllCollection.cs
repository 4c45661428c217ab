/*
 * Typed collection for the plPayrollCalcDll table. It maps four properties to pl-prefixed columns,
 * casts items, the data context and search results from slDataObjectCollection to this table's
 * types, and builds DefaultView once, then reuses it.
 */
#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plPayrollCalcDllCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plPayrollCalcDllDataObject> _View;
		public plPayrollCalcDllCollection() : 
				base(typeof(plPayrollCalcDllDataObject))
		{
		}
		
		public virtual plPayrollCalcDllDataContext DataContext
		{
			get
			{
				// A context of another type throws InvalidCastException; null passes through as
				// null.
				return ((plPayrollCalcDllDataContext)(base.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plPayrollCalcDll";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plPayrollCalcDllDataObject))]
		public slBindingCollectionView<plPayrollCalcDllDataObject> DefaultView
		{
			get
			{
				// The view is created only on first read; after that the same instance is
				// returned.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plPayrollCalcDllDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plPayrollCalcDllDataObject this[System.Int32 index]
		{
			get
			{
				// An item of another type throws InvalidCastException instead of yielding null.
				return ((plPayrollCalcDllDataObject)(base[index]));
			}
		}
		
		public int Add(plPayrollCalcDllDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plPayrollCalcDllDataObject New()
		{
			return ((plPayrollCalcDllDataObject)(this.NewItem()));
		}
		
		/// <summary>
		/// This table gets no decimal descriptors, lookup relations or flags, so these four plain
		/// column mappings are its whole metadata.
		/// </summary>
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("UniqueGuid", "plUniqueGuid");
			MetaData.FieldMappings.Add("CalcScript", "plCalcScript");
			MetaData.FieldMappings.Add("ContID", "plContID");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plPayrollCalcDllDataObject Find(System.Predicate<plPayrollCalcDllDataObject> match)
		{
			// A null result from the base is passed on as null.
			return ((plPayrollCalcDllDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plPayrollCalcDllDataObject> FindAll(System.Predicate<plPayrollCalcDllDataObject> match)
		{
			// Only a real List of plPayrollCalcDllDataObject survives the cast; null passes
			// through.
			return ((System.Collections.Generic.List<plPayrollCalcDllDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
