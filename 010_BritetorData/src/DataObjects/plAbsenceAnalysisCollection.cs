/*
 * Typed collection over the plAbsenceAnalysis table. Besides the usual element type, table name,
 * cached view and typed wrappers, its metadata sets decimal mappings on the two subsidy amounts
 * next to their column mappings. The absence collection reaches these rows through its
 * AbsenceAnalysis lookup on plAbseID. Warnings are disabled down to the final restore.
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
    /// Auto-generated from the plAbsenceAnalysis table. Do not modify!
    /// </summary>
    public class plAbsenceAnalysisCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Remains null until DefaultView is first read.
        /// </summary>
        private slBindingCollectionView<plAbsenceAnalysisDataObject> _View;
        
        public plAbsenceAnalysisCollection() : base(typeof(plAbsenceAnalysisDataObject))
        {
            
        }

        public override string TableName
        {
            get
            {
                // This name matches the target of the AbsenceAnalysis lookup in the absence
                // collection.
                return "plAbsenceAnalysis";
            }
        }
        
        [slTypedCollection(typeof(plAbsenceAnalysisDataObject))]
        public slBindingCollectionView<plAbsenceAnalysisDataObject> DefaultView
        {
            get
            {
                // Built on first use and then reused, so repeated reads of DefaultView give one
                // view object.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plAbsenceAnalysisDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plAbsenceAnalysisDataObject this[int index]
        {
            get
            {
                // Casts the base element; any other stored type raises InvalidCastException.
                return (plAbsenceAnalysisDataObject)base[index];
            }
        }
        
        public Int32 Add(plAbsenceAnalysisDataObject value)
        {
            // Passes through whatever Int32 the base AddItem returns.
            return AddItem(value);
        }
        
        public plAbsenceAnalysisDataObject New()
        {
            // Casts the base NewItem result to the typed element.
            return (plAbsenceAnalysisDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // AbseID is the column the absence collection's lookup joins its plID to, which links
            // each of these rows to one absence.
            MetaData.FieldMappings.Add("AbseID", "plAbseID");
            MetaData.FieldMappings.Add("LineNum", "plLineNum");
            MetaData.FieldMappings.Add("StartDate", "plStartDate");
            MetaData.FieldMappings.Add("Value", "plValue");
            MetaData.FieldMappings.Add("Type", "plType");

            // OfficeSubsidy gets a decimal mapping as well as the field mapping on the next line.
            // Its descriptor string names CurrIDBook, which is mapped as a column further down in
            // this method.
            MetaData.DecimalMappings.Add("OfficeSubsidy", "!:va:CurrIDBook:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("OfficeSubsidy", "plOfficeSubsidy");

            // EmployerSubsidy uses the same descriptor string as OfficeSubsidy.
            MetaData.DecimalMappings.Add("EmployerSubsidy", "!:va:CurrIDBook:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerSubsidy", "plEmployerSubsidy");
            MetaData.FieldMappings.Add("EsteID", "plEsteID");
            MetaData.FieldMappings.Add("EstlID", "plEstlID");
            // CurrIDBook is the field that both decimal descriptors above refer to by name.
            MetaData.FieldMappings.Add("CurrIDBook", "plCurrIDBook");
            MetaData.FieldMappings.Add("AbscID", "plAbscID");
            MetaData.FieldMappings.Add("Duration", "plDuration");
            MetaData.FieldMappings.Add("Unit", "plUnit");
            MetaData.FieldMappings.Add("FinalForCanc", "plFinalForCanc");
        }

        public new plAbsenceAnalysisDataObject Find(Predicate<plAbsenceAnalysisDataObject> match)
        {
            // Typed wrapper over the base generic Find.
            return base.Find<plAbsenceAnalysisDataObject>(match);
        }

        public new List<plAbsenceAnalysisDataObject> FindAll(Predicate<plAbsenceAnalysisDataObject> match)
        {
            // Typed wrapper over the base generic FindAll; it returns a List of this element type.
            return base.FindAll<plAbsenceAnalysisDataObject>(match);
        }
    }
}

#pragma warning restore
