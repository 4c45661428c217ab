/*
 * Gives typed access to the rows of plEmplShiftTempl and describes their columns to the base
 * collection. FillMetaData ties each row to its lines in plEmplShiftTeLine, the table mapped by
 * plEmplShiftTeLineCollection. Both files must therefore agree on the plEsteID column. No
 * Signature flag is set here, unlike in several sibling collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plEmplShiftTemplCollection : slDataObjectCollection
	{
		/// <summary>
		/// Cache for DefaultView; it is null until the first read.
		/// </summary>
		slBindingCollectionView<plEmplShiftTemplDataObject> _View = null;

		public plEmplShiftTemplCollection() : base(typeof(plEmplShiftTemplDataObject))
		{
		}

		public virtual plEmplShiftTemplDataContext DataContext
		{
			get
			{
				// A context of another type throws InvalidCastException here; a null context
				// yields null.
				return (plEmplShiftTemplDataContext)DataObjectContext;
			}
		}

		public override String  TableName
		{
			get
			{
				return "plEmplShiftTempl";
			}
		}

		[slTypedCollection(typeof(plEmplShiftTemplDataObject))]
		public slBindingCollectionView<plEmplShiftTemplDataObject> DefaultView
		{
			get
			{
				// Created once on demand, so every caller binds to the same view instance.
				if (_View == null)
				{
					_View = new slBindingCollectionView<plEmplShiftTemplDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plEmplShiftTemplDataObject this[int index]
        {
            // Typed read-only access by position; a mismatched item type fails the cast.
            get { return (plEmplShiftTemplDataObject)base[index]; }
        }

		public int Add(plEmplShiftTemplDataObject value)
		{
			return base.AddItem(value);
		}

        public plEmplShiftTemplDataObject New()
		{
		    return (plEmplShiftTemplDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            // EmplID, PersID and PeriID each map to a column of their own.
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            MetaData.FieldMappings.Add("PersID", "plPersID");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
            MetaData.FieldMappings.Add("IsChanged", "plIsChanged");
            // Pairs this table's plID with plEsteID in plEmplShiftTeLine, the same column
            // plEmplShiftTeLineCollection maps as EsteID. A change to either side must be mirrored
            // in the other.
            MetaData.LookupRelations.Add(new LookupRelation("EmplTemplateLines", "plEmplShiftTeLine", "plID", "plEsteID", typeof(plEmplShiftTeLineCollection).AssemblyQualifiedName));
		}

		public plEmplShiftTemplDataObject      Find(Predicate<plEmplShiftTemplDataObject> match)
		{
			return base.Find<plEmplShiftTemplDataObject>(match);
		}

		public List<plEmplShiftTemplDataObject> FindAll(Predicate<plEmplShiftTemplDataObject> match)
		{
			return base.FindAll<plEmplShiftTemplDataObject>(match);
		}
    }
}
