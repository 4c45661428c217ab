/*
 * Typed collection over the plAbsenceBalance table. It adds a typed DataContext view of the base
 * context to the usual table name, lazily built view, column mappings and typed add, new, index
 * and search wrappers. Its balance columns (Eligible, PrevYear, Used, Requested, Balance and their
 * Group counterparts) are the same ten names the absence collection maps. Warnings stay off until
 * the closing restore.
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
    /// Auto-generated from the plAbsenceBalance table. Do not modify!
    /// </summary>
    public class plAbsenceBalanceCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Holds the lazily created DefaultView; it is null before the first read.
        /// </summary>
        private slBindingCollectionView<plAbsenceBalanceDataObject> _View;
        
        public plAbsenceBalanceCollection() : base(typeof(plAbsenceBalanceDataObject))
        {
            
        }
        
        /// <summary>
        /// Exposes the base DataObjectContext as plAbsenceBalanceDataContext. A null context casts
        /// to null, and a context of any other type throws InvalidCastException.
        /// </summary>
        public virtual plAbsenceBalanceDataContext DataContext
        {
            get
            {
                return (plAbsenceBalanceDataContext)(base.DataObjectContext);
            }
        }

        public override string TableName
        {
            get
            {
                // Table name used for this collection's rows.
                return "plAbsenceBalance";
            }
        }
        
        [slTypedCollection(typeof(plAbsenceBalanceDataObject))]
        public slBindingCollectionView<plAbsenceBalanceDataObject> DefaultView
        {
            get
            {
                // Creates the view on first access and returns the cached instance after that.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plAbsenceBalanceDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plAbsenceBalanceDataObject this[int index]
        {
            get
            {
                // Throws InvalidCastException if the stored element is not a
                // plAbsenceBalanceDataObject.
                return (plAbsenceBalanceDataObject)base[index];
            }
        }
        
        public Int32 Add(plAbsenceBalanceDataObject value)
        {
            // Returns the base AddItem result as is.
            return AddItem(value);
        }
        
        public plAbsenceBalanceDataObject New()
        {
            // Narrows the base NewItem result to the typed element.
            return (plAbsenceBalanceDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each property maps to its pl-prefixed column. EmplID, PersID, AbscID and AbgrID
            // carry the same column names that the absence and absence category collections use.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            MetaData.FieldMappings.Add("PersID", "plPersID");
            MetaData.FieldMappings.Add("AbscID", "plAbscID");
            MetaData.FieldMappings.Add("AbgrID", "plAbgrID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("StartDate", "plStartDate");
            MetaData.FieldMappings.Add("EndDate", "plEndDate");
            // From Eligible to GroupBalance, these ten columns match by name the balance columns
            // in the absence collection's mappings.
            MetaData.FieldMappings.Add("Eligible", "plEligible");
            MetaData.FieldMappings.Add("PrevYear", "plPrevYear");
            MetaData.FieldMappings.Add("Used", "plUsed");
            MetaData.FieldMappings.Add("Requested", "plRequested");
            MetaData.FieldMappings.Add("Balance", "plBalance");
            MetaData.FieldMappings.Add("GroupEligible", "plGroupEligible");
            MetaData.FieldMappings.Add("GroupPrevYear", "plGroupPrevYear");
            MetaData.FieldMappings.Add("GroupUsed", "plGroupUsed");
            MetaData.FieldMappings.Add("GroupRequested", "plGroupRequested");
            MetaData.FieldMappings.Add("GroupBalance", "plGroupBalance");
            MetaData.FieldMappings.Add("Unit", "plUnit");
            MetaData.FieldMappings.Add("CanHave", "plCanHave");
            MetaData.FieldMappings.Add("Value", "plValue");
            MetaData.FieldMappings.Add("ErrorNum", "plErrorNum");
            MetaData.FieldMappings.Add("Outdated", "plOutdated");
        }

        /// <summary>
        /// Typed Find over the base generic version.
        /// </summary>
        public new plAbsenceBalanceDataObject Find(Predicate<plAbsenceBalanceDataObject> match)
        {
            return base.Find<plAbsenceBalanceDataObject>(match);
        }

        public new List<plAbsenceBalanceDataObject> FindAll(Predicate<plAbsenceBalanceDataObject> match)
        {
            // Typed FindAll over the base generic version, which returns a List.
            return base.FindAll<plAbsenceBalanceDataObject>(match);
        }
    }
}

#pragma warning restore
