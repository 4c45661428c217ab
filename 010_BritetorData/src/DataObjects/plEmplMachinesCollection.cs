/*
 * Holds plEmplMachinesDataObject rows for the plEmplMachines table and adds a typed DataContext, a
 * cached DefaultView and casting wrappers over the base item methods. FillMetaData maps seven
 * properties, including the FDate and TDate pair and CardNo, to their pl-prefixed columns.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEmplMachinesCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plEmplMachinesDataObject> _View;
		
		public plEmplMachinesCollection() : 		base(typeof(plEmplMachinesDataObject))
		{
		}
		
		public virtual Britetor.Data.Structure.plEmplMachinesDataContext DataContext
		{
			get
			{
				return ((Britetor.Data.Structure.plEmplMachinesDataContext)(this.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plEmplMachines";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEmplMachinesDataObject))]
		public slBindingCollectionView<plEmplMachinesDataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEmplMachinesDataObject>(this);
				}
				return _View;
			}
		}
		
		/// <summary>
		/// virtual new starts a fresh virtual slot: a subclass can override this typed getter, but
		/// code that reads through a base-class reference still calls the base indexer.
		/// </summary>
		public virtual new plEmplMachinesDataObject this[int index]
		{
			get
			{
				return ((plEmplMachinesDataObject)(base[index]));
			}
		}
		
		public int Add(plEmplMachinesDataObject value)
		{
			return AddItem(value);
		}
		
		public plEmplMachinesDataObject New()
		{
			return ((plEmplMachinesDataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			// PersID and EmplID map to plPersID and plEmplID, the same column names that
			// plEmploymentCollection maps for PersID and uses as the key of its
			// EmploymentCategories relation.
			MetaData.FieldMappings.Add("PersID", "plPersID");
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
			MetaData.FieldMappings.Add("FDate", "plFDate");
			MetaData.FieldMappings.Add("TDate", "plTDate");
			MetaData.FieldMappings.Add("CardNo", "plCardNo");
		}
		
		public new plEmplMachinesDataObject Find(Predicate<plEmplMachinesDataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEmplMachinesDataObject> FindAll(Predicate<plEmplMachinesDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
