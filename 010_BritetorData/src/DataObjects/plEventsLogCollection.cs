/*
 * Gives typed access to the rows of plEventsLog through the generic base collection. FillMetaData
 * describes six plain columns and no relations or flags. The typed members all cast base items to
 * plEventsLogDataObject.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plEventsLogCollection : slDataObjectCollection
	{
		/// <summary>
		/// Cache for DefaultView, filled on first access.
		/// </summary>
		slBindingCollectionView<plEventsLogDataObject> _View = null;

		public plEventsLogCollection() : base(typeof(plEventsLogDataObject))
		{
		}

		public virtual plEventsLogDataContext DataContext
		{
			get
			{
				// Throws InvalidCastException if the base context is not a plEventsLogDataContext;
				// a null context gives null.
				return (plEventsLogDataContext)DataObjectContext;
			}
		}

		public override String  TableName
		{
			get
			{
				return "plEventsLog";
			}
		}

		[slTypedCollection(typeof(plEventsLogDataObject))]
		public slBindingCollectionView<plEventsLogDataObject> DefaultView
		{
			get
			{
				// Built once on demand so that all bindings share one view.
				if (_View == null)
				{
					_View = new slBindingCollectionView<plEventsLogDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plEventsLogDataObject this[int index]
        {
            // Read-only typed access; an item of another type fails the cast.
            get { return (plEventsLogDataObject)base[index]; }
        }

		public int Add(plEventsLogDataObject value)
		{
			return base.AddItem(value);
		}

        public plEventsLogDataObject New()
		{
		    return (plEventsLogDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("SourceType", "plSourceType");
            // Date and time are kept in two separate columns, ExecutionDate and ExecutionTime,
            // each with its own property.
            MetaData.FieldMappings.Add("ExecutionDate", "plExecutionDate");
            MetaData.FieldMappings.Add("ExecutionTime", "plExecutionTime");
            MetaData.FieldMappings.Add("ErrorMessage", "plErrorMessage");
            MetaData.FieldMappings.Add("UserID", "plUserID");
		}

		public plEventsLogDataObject      Find(Predicate<plEventsLogDataObject> match)
		{
			// Typed wrapper over the base search; FindAll returns every matching item as a typed
			// list.
			return base.Find<plEventsLogDataObject>(match);
		}

		public List<plEventsLogDataObject> FindAll(Predicate<plEventsLogDataObject> match)
		{
			return base.FindAll<plEventsLogDataObject>(match);
		}
    }
}
