/*
 * Holds plEmploymentModelDataObject rows for the plEmploymentModel table, with a typed context, a
 * cached binding view and casting wrappers. FillMetaData maps twenty properties and attaches one
 * of two decimal descriptors to each of the twelve weekly and monthly day or hour counts. It also
 * sets the same Signature flag value as plEmploymentCollection.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using System.ComponentModel;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEmploymentModelCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plEmploymentModelDataObject> _View;
		
		public plEmploymentModelCollection() : 		base(typeof(plEmploymentModelDataObject))
		{
		}
		
		/// <summary>
		/// Casts the base context on each read; if the collection is bound to a context of another
		/// type, this throws InvalidCastException.
		/// </summary>
		public virtual Britetor.Data.Structure.plEmploymentModelDataContext DataContext
		{
			get
			{
				return ((Britetor.Data.Structure.plEmploymentModelDataContext)(this.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plEmploymentModel";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEmploymentModelDataObject))]
		public slBindingCollectionView<plEmploymentModelDataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEmploymentModelDataObject>(this);
				}
				return _View;
			}
		}
		
		/// <summary>
		/// A virtual new getter: subclasses may override it, but a caller holding an
		/// slDataObjectCollection reference gets the base indexer and an untyped item.
		/// </summary>
		public virtual new plEmploymentModelDataObject this[int index]
		{
			get
			{
				return ((plEmploymentModelDataObject)(base[index]));
			}
		}
		
		public int Add(plEmploymentModelDataObject value)
		{
			return AddItem(value);
		}
		
		public plEmploymentModelDataObject New()
		{
			return ((plEmploymentModelDataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("WorkSystem", "plWorkSystem");
			MetaData.FieldMappings.Add("EmplSystem", "plEmplSystem");
			// Every Days field, weekly or monthly, takes pl:#:da, and every Hours field takes
			// pl:#:ho, giving seven day counts against five hour counts. A new count column
			// follows the same split by its unit.
			MetaData.DecimalMappings.Add("WeekLegalDays", "pl:#:da");
			MetaData.FieldMappings.Add("WeekLegalDays", "plWeekLegalDays");
			MetaData.DecimalMappings.Add("WeekConvDays", "pl:#:da");
			MetaData.FieldMappings.Add("WeekConvDays", "plWeekConvDays");
			MetaData.DecimalMappings.Add("WeekRealDays", "pl:#:da");
			MetaData.FieldMappings.Add("WeekRealDays", "plWeekRealDays");
			MetaData.DecimalMappings.Add("WeekFullDays", "pl:#:da");
			MetaData.FieldMappings.Add("WeekFullDays", "plWeekFullDays");
			MetaData.DecimalMappings.Add("WeekPartTimeDays", "pl:#:da");
			MetaData.FieldMappings.Add("WeekPartTimeDays", "plWeekPartTimeDays");
			MetaData.DecimalMappings.Add("WeekLegalHours", "pl:#:ho");
			MetaData.FieldMappings.Add("WeekLegalHours", "plWeekLegalHours");
			MetaData.DecimalMappings.Add("WeekConvHours", "pl:#:ho");
			MetaData.FieldMappings.Add("WeekConvHours", "plWeekConvHours");
			MetaData.DecimalMappings.Add("WeekRealHours", "pl:#:ho");
			MetaData.FieldMappings.Add("WeekRealHours", "plWeekRealHours");
			MetaData.DecimalMappings.Add("WeekFullHours", "pl:#:ho");
			MetaData.FieldMappings.Add("WeekFullHours", "plWeekFullHours");
			MetaData.DecimalMappings.Add("WeekPartTimeHours", "pl:#:ho");
			MetaData.FieldMappings.Add("WeekPartTimeHours", "plWeekPartTimeHours");
			// The two monthly counts reuse the day descriptor, and there is no monthly hours
			// field.
			MetaData.DecimalMappings.Add("MonthRealDays", "pl:#:da");
			MetaData.FieldMappings.Add("MonthRealDays", "plMonthRealDays");
			MetaData.DecimalMappings.Add("MonthInsuredDays", "pl:#:da");
			MetaData.FieldMappings.Add("MonthInsuredDays", "plMonthInsuredDays");
			// PakiID and Comment carry no decimal descriptor; only the twelve count fields above
			// have one.
			MetaData.FieldMappings.Add("PakiID", "plPakiID");
			MetaData.FieldMappings.Add("Comment", "plComment");
			// This signature string holds Code;Description, the same form used in plEmployment,
			// so it is split into two fields the way that one is.
			MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}
		
		/// <summary>
		/// Hides the base Find, so only callers typed as this collection get the
		/// plEmploymentModelDataObject-typed predicate and result.
		/// </summary>
		public new plEmploymentModelDataObject Find(Predicate<plEmploymentModelDataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEmploymentModelDataObject> FindAll(Predicate<plEmploymentModelDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
