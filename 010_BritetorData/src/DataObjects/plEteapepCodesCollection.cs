/*
 * Gives typed access to the rows of plEteapepCodes through the generic base collection and lists
 * their column mappings. No lookup relations and no Signature flag are declared. Every typed
 * member casts base items to plEteapepCodesDataObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plEteapepCodesCollection : slDataObjectCollection
	{
		/// <summary>
		/// Null until DefaultView first runs; after that the same view is returned every time.
		/// </summary>
		slBindingCollectionView<plEteapepCodesDataObject> _View = null;

		public plEteapepCodesCollection() : base(typeof(plEteapepCodesDataObject))
		{
		}

		public virtual plEteapepCodesDataContext DataContext
		{
			get
			{
				// A null base context comes back as null; one of another type throws
				// InvalidCastException.
				return (plEteapepCodesDataContext)DataObjectContext;
			}
		}

		public override String  TableName
		{
			get
			{
				return "plEteapepCodes";
			}
		}

		[slTypedCollection(typeof(plEteapepCodesDataObject))]
		public slBindingCollectionView<plEteapepCodesDataObject> DefaultView
		{
			get
			{
				// Lazy creation: the first read builds the view over this collection, and later
				// reads reuse it.
				if (_View == null)
				{
					_View = new slBindingCollectionView<plEteapepCodesDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plEteapepCodesDataObject this[int index]
        {
            // Typed indexer with no setter; a mismatched item makes the cast throw.
            get { return (plEteapepCodesDataObject)base[index]; }
        }

		public int Add(plEteapepCodesDataObject value)
		{
			return base.AddItem(value);
		}

        public plEteapepCodesDataObject New()
		{
		    return (plEteapepCodesDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            // Seven properties map one-to-one onto pl-prefixed columns, with no relations
            // attached.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("Abbr", "plAbbr");
            MetaData.FieldMappings.Add("Main", "plMain");
            MetaData.FieldMappings.Add("MasterOper", "plMasterOper");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
		}

		public plEteapepCodesDataObject      Find(Predicate<plEteapepCodesDataObject> match)
		{
			return base.Find<plEteapepCodesDataObject>(match);
		}

		public List<plEteapepCodesDataObject> FindAll(Predicate<plEteapepCodesDataObject> match)
		{
			return base.FindAll<plEteapepCodesDataObject>(match);
		}
    }
}
