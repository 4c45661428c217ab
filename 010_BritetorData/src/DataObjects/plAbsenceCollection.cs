/*
 * Typed collection over the plAbsence table. It pairs a typed DataContext with the shared table
 * name, cached view, column mappings and typed wrappers. Its metadata adds decimal mappings for
 * the two subsidy amounts and one lookup, AbsenceAnalysis, that ties analysis rows to an absence
 * through plAbseID. Warnings are off until the closing restore.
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
    /// Auto-generated from the plAbsence table. Do not modify!
    /// </summary>
    public class plAbsenceCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Lazily assigned by DefaultView; it is null before the first read.
        /// </summary>
        private slBindingCollectionView<plAbsenceDataObject> _View;
        
        public plAbsenceCollection() : base(typeof(plAbsenceDataObject))
        {
            
        }
        
        /// <summary>
        /// Casts the base DataObjectContext to plAbsenceDataContext; a null context becomes null,
        /// and any other type throws InvalidCastException.
        /// </summary>
        public virtual plAbsenceDataContext DataContext
        {
            get
            {
                return (plAbsenceDataContext)(base.DataObjectContext);
            }
        }

        public override string TableName
        {
            get
            {
                // Table name for absence rows.
                return "plAbsence";
            }
        }
        
        [slTypedCollection(typeof(plAbsenceDataObject))]
        public slBindingCollectionView<plAbsenceDataObject> DefaultView
        {
            get
            {
                // The first read creates the view and later reads reuse it.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plAbsenceDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plAbsenceDataObject this[int index]
        {
            get
            {
                // The cast fails with InvalidCastException if the stored element has another type.
                return (plAbsenceDataObject)base[index];
            }
        }
        
        public Int32 Add(plAbsenceDataObject value)
        {
            // Returns the base AddItem Int32 unchanged.
            return AddItem(value);
        }
        
        public plAbsenceDataObject New()
        {
            // Narrows the NewItem result to plAbsenceDataObject.
            return (plAbsenceDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each property maps to the same name with a pl prefix. AbscID links an absence to a
            // row of the category table by that table's plID.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            MetaData.FieldMappings.Add("PersID", "plPersID");
            MetaData.FieldMappings.Add("AbscID", "plAbscID");
            MetaData.FieldMappings.Add("StartDate", "plStartDate");
            MetaData.FieldMappings.Add("EndDate", "plEndDate");
            MetaData.FieldMappings.Add("Duration", "plDuration");
            MetaData.FieldMappings.Add("Unit", "plUnit");
            MetaData.FieldMappings.Add("StartTime", "plStartTime");
            MetaData.FieldMappings.Add("EndTime", "plEndTime");
            // IntermediateDate is mapped as a plain column, like the other dates here.
            MetaData.FieldMappings.Add("IntermediateDate", "plIntermediateDate");
            MetaData.FieldMappings.Add("RequestDate", "plRequestDate");
            MetaData.FieldMappings.Add("Phase", "plPhase");
            MetaData.FieldMappings.Add("AttachedDocs", "plAttachedDocs");
            MetaData.FieldMappings.Add("Comment", "plComment");

            // As in the analysis collection, each subsidy gets a decimal descriptor naming
            // CurrIDBook, and CurrIDBook is mapped as a column further down.
            MetaData.DecimalMappings.Add("OfficeSubsidy", "!:va:CurrIDBook:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("OfficeSubsidy", "plOfficeSubsidy");

            MetaData.DecimalMappings.Add("EmployerSubsidy", "!:va:CurrIDBook:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerSubsidy", "plEmployerSubsidy");
            MetaData.FieldMappings.Add("CurrIDBook", "plCurrIDBook");
            // From Eligible to GroupBalance, these ten columns share their names with the balance
            // columns of the absence balance collection.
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
            MetaData.FieldMappings.Add("AbsenceUnit", "plAbsenceUnit");
            MetaData.FieldMappings.Add("AbsenceToCancel", "plAbsenceToCancel");
            MetaData.FieldMappings.Add("HasAnLineToDelete", "plHasAnLineToDelete");
            MetaData.FieldMappings.Add("CopiedFromReq", "plCopiedFromReq");
            MetaData.FieldMappings.Add("InternalFlags", "plInternalFlags");
            // plAbsenceAnalysis rows belong to an absence when their plAbseID equals this row's
            // plID. The analysis collection's type name is passed so that collection can be named
            // for the child rows.
            MetaData.LookupRelations.Add(new LookupRelation("AbsenceAnalysis", "plAbsenceAnalysis", "plID", "plAbseID", typeof(plAbsenceAnalysisCollection).AssemblyQualifiedName));
        }

        public new plAbsenceDataObject Find(Predicate<plAbsenceDataObject> match)
        {
            // Delegates to the base generic Find.
            return base.Find<plAbsenceDataObject>(match);
        }

        public new List<plAbsenceDataObject> FindAll(Predicate<plAbsenceDataObject> match)
        {
            // Delegates to the base generic FindAll and returns a List of absences.
            return base.FindAll<plAbsenceDataObject>(match);
        }
    }
}

#pragma warning restore
