/*
 * Typed collection for plPayrollEventDet rows. These rows carry plPaevID, the column that the
 * Details relation of plPayrollEventCollection points at. Unlike most collections in this folder,
 * it exposes no typed DataContext. FillMetaData maps ten properties and registers two lookup
 * relations that use plPaedID in plRetroCalcType and plEmployeePayrollSet.
 */
#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;

	public class plPayrollEventDetCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plPayrollEventDetDataObject> _View;
		public plPayrollEventDetCollection() : 
				base(typeof(plPayrollEventDetDataObject))
		{
		}
		
		public override string TableName
		{
			get
			{
				return "plPayrollEventDet";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plPayrollEventDetDataObject))]
		public slBindingCollectionView<plPayrollEventDetDataObject> DefaultView
		{
			get
			{
				if ((this._View == null))
				{
						// Created lazily on first read, so every caller binds to the same view.
						this._View = new slBindingCollectionView<plPayrollEventDetDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plPayrollEventDetDataObject this[System.Int32 index]
		{
			get
			{
				// An item of another type throws InvalidCastException here rather than returning
				// null.
				return ((plPayrollEventDetDataObject)(base[index]));
			}
		}
		
		public int Add(plPayrollEventDetDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plPayrollEventDetDataObject New()
		{
			return ((plPayrollEventDetDataObject)(this.NewItem()));
		}
		
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			// PaevID maps to plPaevID, the column named in the Details lookup relation of
			// plPayrollEventCollection.
			MetaData.FieldMappings.Add("PaevID", "plPaevID");
			MetaData.FieldMappings.Add("PeriID", "plPeriID");
			MetaData.FieldMappings.Add("PeriodYear", "plPeriodYear");
			MetaData.FieldMappings.Add("PatyID", "plPatyID");
			MetaData.FieldMappings.Add("PaprID", "plPaprID");
			MetaData.FieldMappings.Add("PaleID", "plPaleID");
			MetaData.FieldMappings.Add("Attempt", "plAttempt");
			MetaData.FieldMappings.Add("Order", "plOrder");
			MetaData.FieldMappings.Add("CoctID", "plCoctID");
			// Both relations use plID and plPaedID as their column pair and differ only in name,
			// table and collection type.
			MetaData.LookupRelations.Add(new LookupRelation("RetroCalcType", "plRetroCalcType", "plID", "plPaedID", typeof(plRetroCalcTypeCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new LookupRelation("Employees", "plEmployeePayrollSet", "plID", "plPaedID", typeof(plEmployeePayrollSetCollection).AssemblyQualifiedName));
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plPayrollEventDetDataObject Find(System.Predicate<plPayrollEventDetDataObject> match)
		{
			// If the base returns null for no match, the caller gets null.
			return ((plPayrollEventDetDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plPayrollEventDetDataObject> FindAll(System.Predicate<plPayrollEventDetDataObject> match)
		{
			// Only a real List of plPayrollEventDetDataObject survives the cast; any other list
			// type throws InvalidCastException.
			return ((System.Collections.Generic.List<plPayrollEventDetDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
