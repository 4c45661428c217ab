/*
 * Holds plEmployeePayrollSetDataObject rows for the plEmployeePayrollSet table. It exposes the
 * context cast to plEmployeePayrollSetDataContext, a binding view created on first use and casting
 * wrappers around base item access. FillMetaData maps five properties, three reference IDs besides
 * ID and RevNum, to their pl-prefixed columns.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEmployeePayrollSetCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plEmployeePayrollSetDataObject> _View;
		
		public plEmployeePayrollSetCollection() : 		base(typeof(plEmployeePayrollSetDataObject))
		{
		}
		
		/// <summary>
		/// Declared virtual so a subclass can replace it; the base value is cast on every read
		/// rather than cached, so it always reflects the context the base holds at that moment.
		/// </summary>
		public virtual Britetor.Data.Structure.plEmployeePayrollSetDataContext DataContext
		{
			get
			{
				return ((Britetor.Data.Structure.plEmployeePayrollSetDataContext)(this.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plEmployeePayrollSet";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEmployeePayrollSetDataObject))]
		public slBindingCollectionView<plEmployeePayrollSetDataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEmployeePayrollSetDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual new plEmployeePayrollSetDataObject this[int index]
		{
			get
			{
				return ((plEmployeePayrollSetDataObject)(base[index]));
			}
		}
		
		/// <summary>
		/// The parameter type limits additions to this item type at compile time, and the int
		/// result comes straight from AddItem.
		/// </summary>
		public int Add(plEmployeePayrollSetDataObject value)
		{
			return AddItem(value);
		}
		
		public plEmployeePayrollSetDataObject New()
		{
			return ((plEmployeePayrollSetDataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("PediID", "plPediID");
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
			MetaData.FieldMappings.Add("PaedID", "plPaedID");
		}
		
		public new plEmployeePayrollSetDataObject Find(Predicate<plEmployeePayrollSetDataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEmployeePayrollSetDataObject> FindAll(Predicate<plEmployeePayrollSetDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
