/*
 * Typed collection over the plActCodeNumAssoc table. Each row joins three ID columns over a
 * FromDate to ToDate span and carries an IsUserDefined flag. Around those mappings it has the
 * shared typed DataContext, table name, cached view and typed add, new, index and search members.
 * Compiler warnings are disabled until the closing restore.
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
    /// Auto-generated from the plActCodeNumAssoc table. Do not modify!
    /// </summary>
    public class plActCodeNumAssocCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Holds the view after the first DefaultView read and is null before it.
        /// </summary>
        private slBindingCollectionView<plActCodeNumAssocDataObject> _View;
        
        public plActCodeNumAssocCollection() : base(typeof(plActCodeNumAssocDataObject))
        {
            
        }
        
        /// <summary>
        /// Casts the base DataObjectContext to plActCodeNumAssocDataContext. The result is null for
        /// a null context, and the cast throws for any other context type.
        /// </summary>
        public virtual plActCodeNumAssocDataContext DataContext
        {
            get
            {
                return (plActCodeNumAssocDataContext)(base.DataObjectContext);
            }
        }

        public override string TableName
        {
            get
            {
                // Table name used for these rows.
                return "plActCodeNumAssoc";
            }
        }
        
        [slTypedCollection(typeof(plActCodeNumAssocDataObject))]
        public slBindingCollectionView<plActCodeNumAssocDataObject> DefaultView
        {
            get
            {
                // Built once on first access and returned as the same instance afterwards.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plActCodeNumAssocDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plActCodeNumAssocDataObject this[int index]
        {
            get
            {
                // A stored element of another type makes this cast throw InvalidCastException.
                return (plActCodeNumAssocDataObject)base[index];
            }
        }
        
        public Int32 Add(plActCodeNumAssocDataObject value)
        {
            // Returns the base AddItem value without change.
            return AddItem(value);
        }
        
        public plActCodeNumAssocDataObject New()
        {
            // Narrows the base NewItem result to the element type.
            return (plActCodeNumAssocDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // AcncID, SpncID and CcncID are mapped as plain columns with no lookup relation here.
            // FromDate and ToDate are mapped without any ordering check between them.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("AcncID", "plAcncID");
            MetaData.FieldMappings.Add("SpncID", "plSpncID");
            MetaData.FieldMappings.Add("CcncID", "plCcncID");
            MetaData.FieldMappings.Add("FromDate", "plFromDate");
            MetaData.FieldMappings.Add("ToDate", "plToDate");
            MetaData.FieldMappings.Add("IsUserDefined", "plIsUserDefined");
        }

        public new plActCodeNumAssocDataObject Find(Predicate<plActCodeNumAssocDataObject> match)
        {
            // Uses the base generic Find so the match comes back typed.
            return base.Find<plActCodeNumAssocDataObject>(match);
        }

        public new List<plActCodeNumAssocDataObject> FindAll(Predicate<plActCodeNumAssocDataObject> match)
        {
            // Uses the base generic FindAll; every match comes back in a typed List.
            return base.FindAll<plActCodeNumAssocDataObject>(match);
        }
    }
}

#pragma warning restore
