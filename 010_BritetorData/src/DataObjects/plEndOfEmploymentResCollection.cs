/*
 * Gives typed access to the rows of plEndOfEmploymentRes over the generic base collection. It
 * supplies column mappings and a Signature flag but no lookup relations. DefaultView, the indexer,
 * Find and FindAll all read the same underlying items and cast them to
 * plEndOfEmploymentResDataObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plEndOfEmploymentResCollection : slDataObjectCollection
	{
		/// <summary>
		/// Holds the view once DefaultView has built it; until then it is null.
		/// </summary>
		slBindingCollectionView<plEndOfEmploymentResDataObject> _View = null;

		public plEndOfEmploymentResCollection() : base(typeof(plEndOfEmploymentResDataObject))
		{
		}

		public virtual plEndOfEmploymentResDataContext DataContext
		{
			get
			{
				// Casting the base context throws if it belongs to another table's context type.
				return (plEndOfEmploymentResDataContext)DataObjectContext;
			}
		}

		public override String  TableName
		{
			get
			{
				return "plEndOfEmploymentRes";
			}
		}

		[slTypedCollection(typeof(plEndOfEmploymentResDataObject))]
		public slBindingCollectionView<plEndOfEmploymentResDataObject> DefaultView
		{
			get
			{
				// Lazy creation means the view is built only when something binds to it, and is
				// shared afterwards.
				if (_View == null)
				{
					_View = new slBindingCollectionView<plEndOfEmploymentResDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plEndOfEmploymentResDataObject this[int index]
        {
            // Read-only; the cast fails with InvalidCastException on an item of the wrong type.
            get { return (plEndOfEmploymentResDataObject)base[index]; }
        }

		public int Add(plEndOfEmploymentResDataObject value)
		{
			return base.AddItem(value);
		}

        public plEndOfEmploymentResDataObject New()
		{
		    return (plEndOfEmploymentResDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            // Each entry pairs a property name with its pl-prefixed column. Order here does not
            // follow the order in sibling collections, such as RevNum before Code.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("Reason", "plReason");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            // Signature names Code and Description, so those two keys must stay in the mappings
            // above.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}

		public plEndOfEmploymentResDataObject      Find(Predicate<plEndOfEmploymentResDataObject> match)
		{
			return base.Find<plEndOfEmploymentResDataObject>(match);
		}

		public List<plEndOfEmploymentResDataObject> FindAll(Predicate<plEndOfEmploymentResDataObject> match)
		{
			return base.FindAll<plEndOfEmploymentResDataObject>(match);
		}
    }
}
