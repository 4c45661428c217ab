/*
 * Typed collection over the plAbsCatPayable table. It follows the same pattern as the other
 * generated collections: a fixed element type and table name, five column mappings, a lazily built
 * view, and typed wrappers around the base add, new, index and search members. Warnings are
 * suppressed until the closing restore.
 */
#pragma warning disable

using System;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Auto-generated from the plAbsCatPayable table. Do not modify!
    /// </summary>
    public class plAbsCatPayableCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Cached binding view. It is created on first access of DefaultView and reused afterwards.
        /// </summary>
        private slBindingCollectionView<plAbsCatPayableDataObject> _View;
        
        public plAbsCatPayableCollection() : base(typeof(plAbsCatPayableDataObject))
        {
            
        }

        public override string TableName
        {
            get
            {
                // The absence category collection names this table in its AbsCatPayable lookup.
                return "plAbsCatPayable";
            }
        }
        
        [slTypedCollection(typeof(plAbsCatPayableDataObject))]
        public slBindingCollectionView<plAbsCatPayableDataObject> DefaultView
        {
            get
            {
                // Builds the view only once; later reads return the same object, so callers that
                // hold it see a single shared view.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plAbsCatPayableDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plAbsCatPayableDataObject this[int index]
        {
            get
            {
                // Narrows the base element; a mismatched stored type fails here with
                // InvalidCastException.
                return (plAbsCatPayableDataObject)base[index];
            }
        }
        
        public Int32 Add(plAbsCatPayableDataObject value)
        {
            return AddItem(value);
        }
        
        public plAbsCatPayableDataObject New()
        {
            // The object comes from the base NewItem; this method only casts it to the element
            // type.
            return (plAbsCatPayableDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // The plAbscID column holds the value that the category collection's AbsCatPayable
            // lookup matches to its own plID.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("AbscID", "plAbscID");
            MetaData.FieldMappings.Add("CompenKind", "plCompenKind");
            MetaData.FieldMappings.Add("FideIDDaysHours", "plFideIDDaysHours");
            MetaData.FieldMappings.Add("FideIDWage", "plFideIDWage");
        }

        public new plAbsCatPayableDataObject Find(Predicate<plAbsCatPayableDataObject> match)
        {
            // Uses the base generic Find so the result needs no cast.
            return base.Find<plAbsCatPayableDataObject>(match);
        }

        public new List<plAbsCatPayableDataObject> FindAll(Predicate<plAbsCatPayableDataObject> match)
        {
            // Returns a List typed to this element through the base generic FindAll.
            return base.FindAll<plAbsCatPayableDataObject>(match);
        }
    }
}

#pragma warning restore
