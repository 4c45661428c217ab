/*
 * Holds plEmploymentCatDataObject rows for the plEmploymentCat table, with a typed context, a
 * cached binding view and casting wrappers over the base. plEmploymentCollection names this
 * collection in its EmploymentCategories relation and joins on the plEmplID column mapped here.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEmploymentCatCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plEmploymentCatDataObject> _View;
		
		public plEmploymentCatCollection() : 		base(typeof(plEmploymentCatDataObject))
		{
		}
		
		public virtual Britetor.Data.Structure.plEmploymentCatDataContext DataContext
		{
			get
			{
				return ((Britetor.Data.Structure.plEmploymentCatDataContext)(this.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plEmploymentCat";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEmploymentCatDataObject))]
		public slBindingCollectionView<plEmploymentCatDataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEmploymentCatDataObject>(this);
				}
				return _View;
			}
		}
		
		/// <summary>
		/// This is a getter only, and because new hides the whole base indexer, assigning by index
		/// through this static type does not compile.
		/// </summary>
		public virtual new plEmploymentCatDataObject this[int index]
		{
			get
			{
				return ((plEmploymentCatDataObject)(base[index]));
			}
		}
		
		public int Add(plEmploymentCatDataObject value)
		{
			return AddItem(value);
		}
		
		public plEmploymentCatDataObject New()
		{
			return ((plEmploymentCatDataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("MsCtIDRoot", "plMsCtIDRoot");
			MetaData.FieldMappings.Add("MsCtIDLeaf", "plMsCtIDLeaf");
			// plEmplID is the column plEmploymentCollection uses as the child side of
			// EmploymentCategories, so renaming this column means updating that relation too.
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
		}
		
		public new plEmploymentCatDataObject Find(Predicate<plEmploymentCatDataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEmploymentCatDataObject> FindAll(Predicate<plEmploymentCatDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
