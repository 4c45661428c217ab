/*
 * Typed collection over the plAbsenceCatNext table. Each row pairs two category columns, AbscID
 * and AbscIDOther. The absence category collection reaches these rows through its AbsenceCatNext
 * lookup on plAbscID. The rest is the shared pattern of table name, cached view and typed
 * wrappers, with warnings off until the restore.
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
    /// Auto-generated from the plAbsenceCatNext table. Do not modify!
    /// </summary>
    public class plAbsenceCatNextCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Null until DefaultView is first read.
        /// </summary>
        private slBindingCollectionView<plAbsenceCatNextDataObject> _View;
        
        public plAbsenceCatNextCollection() : base(typeof(plAbsenceCatNextDataObject))
        {
            
        }

        public override string TableName
        {
            get
            {
                // This is the table that the category collection's AbsenceCatNext lookup names.
                return "plAbsenceCatNext";
            }
        }
        
        [slTypedCollection(typeof(plAbsenceCatNextDataObject))]
        public slBindingCollectionView<plAbsenceCatNextDataObject> DefaultView
        {
            get
            {
                if (_View == null)
                {
                    // Built once and then reused for every later read.
                    _View = new slBindingCollectionView<plAbsenceCatNextDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plAbsenceCatNextDataObject this[int index]
        {
            get
            {
                // A stored element of another type makes this cast throw.
                return (plAbsenceCatNextDataObject)base[index];
            }
        }
        
        public Int32 Add(plAbsenceCatNextDataObject value)
        {
            // Returns the base AddItem value unchanged.
            return AddItem(value);
        }
        
        public plAbsenceCatNextDataObject New()
        {
            // Casts what the base NewItem returns.
            return (plAbsenceCatNextDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // plAbscID is the join column for the category lookup. AbscIDOther is a second
            // category column, and no lookup in these files joins on it.
            MetaData.FieldMappings.Add("AbscID", "plAbscID");
            MetaData.FieldMappings.Add("AbscIDOther", "plAbscIDOther");
        }

        public new plAbsenceCatNextDataObject Find(Predicate<plAbsenceCatNextDataObject> match)
        {
            // Calls the base generic Find with this element type.
            return base.Find<plAbsenceCatNextDataObject>(match);
        }

        public new List<plAbsenceCatNextDataObject> FindAll(Predicate<plAbsenceCatNextDataObject> match)
        {
            // Calls the base generic FindAll, which returns a typed List.
            return base.FindAll<plAbsenceCatNextDataObject>(match);
        }
    }
}

#pragma warning restore
