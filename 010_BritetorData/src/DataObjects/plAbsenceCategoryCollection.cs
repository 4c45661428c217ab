/*
 * Typed collection over the plAbsenceCategory table, which has the largest mapping set in this
 * group. Beyond the shared pattern of typed DataContext, table name, cached view and typed
 * wrappers, its metadata declares four lookup relations to child tables and a Signature flag built
 * from Code and Description. Those lookups tie the in-benefit, payable, next-category and historic
 * rows to a category through its plID. Warnings are suppressed until the closing restore.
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
    /// Auto-generated from the plAbsenceCategory table. Do not modify!
    /// </summary>
    public class plAbsenceCategoryCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Cached view; it is created only when DefaultView is first read.
        /// </summary>
        private slBindingCollectionView<plAbsenceCategoryDataObject> _View;
        
        public plAbsenceCategoryCollection() : base(typeof(plAbsenceCategoryDataObject))
        {
            
        }
        
        /// <summary>
        /// Typed view of the base DataObjectContext. The cast gives null for a null context and
        /// throws InvalidCastException for a context of another type.
        /// </summary>
        public virtual plAbsenceCategoryDataContext DataContext
        {
            get
            {
                return (plAbsenceCategoryDataContext)(base.DataObjectContext);
            }
        }

        public override string TableName
        {
            get
            {
                // The absence and absence balance collections both map a plAbscID column holding
                // values of this table's plID.
                return "plAbsenceCategory";
            }
        }
        
        [slTypedCollection(typeof(plAbsenceCategoryDataObject))]
        public slBindingCollectionView<plAbsenceCategoryDataObject> DefaultView
        {
            get
            {
                // Builds the view on the first read; every read after that returns the same
                // object.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plAbsenceCategoryDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plAbsenceCategoryDataObject this[int index]
        {
            get
            {
                // Throws InvalidCastException if the element at index is not a category object.
                return (plAbsenceCategoryDataObject)base[index];
            }
        }
        
        public Int32 Add(plAbsenceCategoryDataObject value)
        {
            // Passes through the base AddItem return value.
            return AddItem(value);
        }
        
        public plAbsenceCategoryDataObject New()
        {
            // Casts the item the base NewItem creates.
            return (plAbsenceCategoryDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each property name maps to its pl-prefixed column. plID is the key that all four
            // lookups below join from.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("AnalyticDescr", "plAnalyticDescr");
            MetaData.FieldMappings.Add("AbsenceType", "plAbsenceType");
            MetaData.FieldMappings.Add("Payable", "plPayable");
            MetaData.FieldMappings.Add("AbgrID", "plAbgrID");
            MetaData.FieldMappings.Add("UsageDuration", "plUsageDuration");
            MetaData.FieldMappings.Add("EligibleEmpl", "plEligibleEmpl");
            MetaData.FieldMappings.Add("ForDependingPerson", "plForDependingPerson");
            MetaData.FieldMappings.Add("Limit", "plLimit");
            MetaData.FieldMappings.Add("AbsenceUnit", "plAbsenceUnit");
            MetaData.FieldMappings.Add("AutoPost", "plAutoPost");
            MetaData.FieldMappings.Add("CalculateException", "plCalculateException");
            MetaData.FieldMappings.Add("CarryForward", "plCarryForward");
            MetaData.FieldMappings.Add("ContIDBal", "plContIDBal");
            MetaData.FieldMappings.Add("ContIDStore", "plContIDStore");
            MetaData.FieldMappings.Add("StoreBalance", "plStoreBalance");
            MetaData.FieldMappings.Add("ReqLeaveGreaterBal", "plReqLeaveGreaterBal");
            MetaData.FieldMappings.Add("BalCarriedForward", "plBalCarriedForward");
            MetaData.FieldMappings.Add("PermitOverlap", "plPermitOverlap");
            MetaData.FieldMappings.Add("InitialPhase", "plInitialPhase");
            MetaData.FieldMappings.Add("AnalysisRepr", "plAnalysisRepr");
            MetaData.FieldMappings.Add("AnnualCompensation", "plAnnualCompensation");
            MetaData.FieldMappings.Add("NextToWeekend", "plNextToWeekend");
            MetaData.FieldMappings.Add("NextToOtherLeave", "plNextToOtherLeave");
            MetaData.FieldMappings.Add("AttachDocs", "plAttachDocs");
            MetaData.FieldMappings.Add("Comment", "plComment");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            // The FideID columns come in parallel sets ending in WP, SP and NP, next to the
            // unsuffixed set. They are mapped one by one and have no relation declared here.
            MetaData.FieldMappings.Add("FideIDCarryFrwd", "plFideIDCarryFrwd");
            MetaData.FieldMappings.Add("FideIDDaysOrHours", "plFideIDDaysOrHours");
            MetaData.FieldMappings.Add("FideIDWage", "plFideIDWage");
            MetaData.FieldMappings.Add("FideIDDaysOrHourWP", "plFideIDDaysOrHourWP");
            MetaData.FieldMappings.Add("FideIDWageWP", "plFideIDWageWP");
            MetaData.FieldMappings.Add("FideIDDaysOrHourSP", "plFideIDDaysOrHourSP");
            MetaData.FieldMappings.Add("FideIDWageSP", "plFideIDWageSP");
            MetaData.FieldMappings.Add("FideIDDaysOrHourNP", "plFideIDDaysOrHourNP");
            MetaData.FieldMappings.Add("FideIDWageNP", "plFideIDWageNP");
            MetaData.FieldMappings.Add("FideIDSocialInstWP", "plFideIDSocialInstWP");
            MetaData.FieldMappings.Add("FideIDEmployerWP", "plFideIDEmployerWP");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            // MinDuration, MaxDuration and MaxDurForwardBal are mapped as plain columns, so no
            // range check between them is set here.
            MetaData.FieldMappings.Add("MinDuration", "plMinDuration");
            MetaData.FieldMappings.Add("MaxDuration", "plMaxDuration");
            MetaData.FieldMappings.Add("MaxDurForwardBal", "plMaxDurForwardBal");
            MetaData.FieldMappings.Add("AllowSuspendedDays", "plAllowSuspendedDays");
            MetaData.FieldMappings.Add("UseInterDate", "plUseInterDate");
            MetaData.FieldMappings.Add("ActionOnInterDate", "plActionOnInterDate");
            MetaData.FieldMappings.Add("FirstSectionDur", "plFirstSectionDur");
            MetaData.FieldMappings.Add("SecondSectionDur", "plSecondSectionDur");
            MetaData.FieldMappings.Add("FideIDHours", "plFideIDHours");
            MetaData.FieldMappings.Add("FideIDHoursWP", "plFideIDHoursWP");
            MetaData.FieldMappings.Add("FideIDHourSP", "plFideIDHourSP");
            MetaData.FieldMappings.Add("FideIDHoursNP", "plFideIDHoursNP");
            MetaData.FieldMappings.Add("CarriedForwardBalance", "plCarriedForwardBalance");
            // The four LookupRelation arguments are the relation name, the child table, this
            // table's plID, and the child's column that holds it. The child collection's
            // assembly-qualified type name is given so the matching typed collection can be named.
            // Here plAbsenceCatNext rows match when their plAbscID equals this category's plID.
            MetaData.LookupRelations.Add(new LookupRelation("AbsenceCatNext", "plAbsenceCatNext", "plID", "plAbscID", typeof(plAbsenceCatNextCollection).AssemblyQualifiedName));
            // HistoricData joins plID to plEntityID in plHistoric rather than to plAbscID.
            MetaData.LookupRelations.Add(new LookupRelation("HistoricData", "plHistoric", "plID", "plEntityID", typeof(plHistoricCollection).AssemblyQualifiedName));
            // InBenefits and AbsCatPayable both join on plAbscID, the column those two collections
            // map under AbscID.
            MetaData.LookupRelations.Add(new LookupRelation("InBenefits", "plAbsCatInBenefit", "plID", "plAbscID", typeof(plAbsCatInBenefitCollection).AssemblyQualifiedName));
            MetaData.LookupRelations.Add(new LookupRelation("AbsCatPayable", "plAbsCatPayable", "plID", "plAbscID", typeof(plAbsCatPayableCollection).AssemblyQualifiedName));
            // The Signature flag value lists two property names separated by a semicolon, and both
            // are mapped above. Renaming either property would leave this string out of step.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }

        public new plAbsenceCategoryDataObject Find(Predicate<plAbsenceCategoryDataObject> match)
        {
            // Typed Find built on the base generic method.
            return base.Find<plAbsenceCategoryDataObject>(match);
        }

        public new List<plAbsenceCategoryDataObject> FindAll(Predicate<plAbsenceCategoryDataObject> match)
        {
            // Typed FindAll built on the base generic method; it returns a List.
            return base.FindAll<plAbsenceCategoryDataObject>(match);
        }
    }
}

#pragma warning restore
