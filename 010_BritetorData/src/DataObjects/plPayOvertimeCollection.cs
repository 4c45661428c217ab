/*
 * Typed collection for the plPayOvertime table. It casts base items, the base context and search
 * results to the plPayOvertime types. FillMetaData maps each property to its pl-prefixed column,
 * and Duration and Distance also get a shared decimal descriptor registered just before their
 * column entries. DefaultView is created once on first read and reused after that.
 */
#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plPayOvertimeCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plPayOvertimeDataObject> _View;
		public plPayOvertimeCollection() : 
				base(typeof(plPayOvertimeDataObject))
		{
		}
		
		public virtual plPayOvertimeDataContext DataContext
		{
			get
			{
				// A context of another type throws InvalidCastException; a null context is
				// returned as null.
				return ((plPayOvertimeDataContext)(base.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plPayOvertime";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plPayOvertimeDataObject))]
		public slBindingCollectionView<plPayOvertimeDataObject> DefaultView
		{
			get
			{
				// Lazy creation: the first read wraps this collection, and later reads reuse the
				// cached view.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plPayOvertimeDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plPayOvertimeDataObject this[System.Int32 index]
		{
			get
			{
				return ((plPayOvertimeDataObject)(base[index]));
			}
		}
		
		public int Add(plPayOvertimeDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plPayOvertimeDataObject New()
		{
			return ((plPayOvertimeDataObject)(this.NewItem()));
		}
		
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
			// Duration and Distance carry the same descriptor string. The remaining fields,
			// including StartTime, EndTime and their sec variants, get column mappings only.
			MetaData.DecimalMappings.Add("Duration", "pl:#:ho");
			MetaData.FieldMappings.Add("Duration", "plDuration");
			MetaData.FieldMappings.Add("StartTime", "plStartTime");
			MetaData.FieldMappings.Add("EndTime", "plEndTime");
			MetaData.FieldMappings.Add("SepeRes", "plSepeRes");
			MetaData.FieldMappings.Add("Ase", "plAse");
			MetaData.FieldMappings.Add("Comments", "plComments");
			MetaData.FieldMappings.Add("Cancellation", "plCancellation");
			MetaData.FieldMappings.Add("UpdateSepe", "plUpdateSepe");
			MetaData.FieldMappings.Add("Overtime", "plOvertime");
			MetaData.DecimalMappings.Add("Distance", "pl:#:ho");
			MetaData.FieldMappings.Add("Distance", "plDistance");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("ReqDate", "plReqDate");
			// StartTimesec and EndTimesec are mapped to their own columns, separate from
			// plStartTime and plEndTime.
			MetaData.FieldMappings.Add("StartTimesec", "plStartTimesec");
			MetaData.FieldMappings.Add("EndTimesec", "plEndTimesec");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plPayOvertimeDataObject Find(System.Predicate<plPayOvertimeDataObject> match)
		{
			// If the base finds no match and returns null, the caller receives null.
			return ((plPayOvertimeDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plPayOvertimeDataObject> FindAll(System.Predicate<plPayOvertimeDataObject> match)
		{
			// A returned object that is not a List of plPayOvertimeDataObject makes the cast throw
			// InvalidCastException.
			return ((System.Collections.Generic.List<plPayOvertimeDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
