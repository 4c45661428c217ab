/*
 * Typed collection over the plAbsenceGroup table. It has a typed DataContext, a table name, a
 * cached view, seven column mappings and a Signature flag made from Code and Description. The add,
 * new, index and search members wrap the base calls so the element type comes back without a cast.
 * Warnings stay suppressed until the restore.
 */
#pragma warning disable

using System;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Auto-generated from the plAbsenceGroup table. Do not modify!
    /// </summary>
    public class plAbsenceGroupCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Null until DefaultView is first read, then reused.
        /// </summary>
        private slBindingCollectionView<plAbsenceGroupDataObject> _View;
        
        public plAbsenceGroupCollection() : base(typeof(plAbsenceGroupDataObject))
        {
            
        }
        
        /// <summary>
        /// Returns the base context cast to plAbsenceGroupDataContext; a null context gives null
        /// and a mismatched type throws.
        /// </summary>
        public virtual plAbsenceGroupDataContext DataContext
        {
            get
            {
                return (plAbsenceGroupDataContext)(base.DataObjectContext);
            }
        }

        public override string TableName
        {
            get
            {
                // The category and balance collections both map a plAbgrID column.
                return "plAbsenceGroup";
            }
        }
        
        [slTypedCollection(typeof(plAbsenceGroupDataObject))]
        public slBindingCollectionView<plAbsenceGroupDataObject> DefaultView
        {
            get
            {
                // Creates the view on the first read only.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plAbsenceGroupDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plAbsenceGroupDataObject this[int index]
        {
            get
            {
                // Throws InvalidCastException if the element is not a plAbsenceGroupDataObject.
                return (plAbsenceGroupDataObject)base[index];
            }
        }
        
        public Int32 Add(plAbsenceGroupDataObject value)
        {
            // Passes through the base AddItem result.
            return AddItem(value);
        }
        
        public plAbsenceGroupDataObject New()
        {
            // Casts the object returned by the base NewItem.
            return (plAbsenceGroupDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Maps each property to its pl-prefixed column. No lookup relation is declared for
            // this table here.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("Limit", "plLimit");
            MetaData.FieldMappings.Add("ScalID", "plScalID");
            MetaData.FieldMappings.Add("MainSocialSick", "plMainSocialSick");
            // As in the category collection, Signature lists Code and Description separated by a
            // semicolon. Both must stay mapped under those names.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }

        public new plAbsenceGroupDataObject Find(Predicate<plAbsenceGroupDataObject> match)
        {
            // Typed Find on top of the base generic call.
            return base.Find<plAbsenceGroupDataObject>(match);
        }

        public new List<plAbsenceGroupDataObject> FindAll(Predicate<plAbsenceGroupDataObject> match)
        {
            // Typed FindAll on top of the base generic call.
            return base.FindAll<plAbsenceGroupDataObject>(match);
        }
    }
}

#pragma warning restore
