using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
    #region plPeriodicCollection class

    /// <summary>
    /// DataObject collection class that holds <see cref="Britetor.Data.DataObjects.plPeriodicDataObject"/> objects.
    /// <para>Table: plPeriodic</para>
    /// </summary>
    public class plPeriodicCollection : slDataObjectCollection
	{
		
        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public plPeriodicCollection() : base(typeof(plPeriodicDataObject))
        {
        }

        #endregion
        
        #region Properties
        
        /// <summary> 
        /// Gets the typed <see cref="slDataContext"/> for this <see cref="slDataObjectCollection"/>.
        /// </summary>
        public virtual plPeriodicDataContext DataContext
        {
            get
            {
                return (plPeriodicDataContext)DataObjectContext;
            }
        }
        
        /// <summary> 
        /// Gets the table name which is managed by this data object.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "plPeriodic";
            }
        }

        #endregion
        
        #region View Management

        private slBindingCollectionView<plPeriodicDataObject> _View;

        /// <summary>
        /// Return the a typed view over this data object.
        /// Multiple calls to this property return the same instance.
        /// </summary>
        [slTypedCollection(typeof(plPeriodicDataObject))]
        public slBindingCollectionView<plPeriodicDataObject> DefaultView
        {
            get
            {
                // The view is created lazily and kept for the life of the collection.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plPeriodicDataObject>(this);
                }

                return _View;
            }
        }

        #endregion
        
		#region GetItem

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public virtual new plPeriodicDataObject this[int index]
        {            
            get
            {
                return (plPeriodicDataObject)base[index];
            }
        }

        #endregion
        
        #region Add (TypedMethods)

        /// <summary>
        /// Adds the specified typed data object.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(plPeriodicDataObject value)
        {
            return base.AddItem(value);
        }

        #endregion

        #region NewItem     

        /// <summary>
        /// Adds the new item to the collection and returns its typed object representation.
        /// </summary>
        public new plPeriodicDataObject New()
        {
            // The new run is already in the collection when it is returned.
            return (plPeriodicDataObject)base.NewItem();
        }

        #endregion
        
        #region FillMetaData

        /// <summary>
        /// Called when the <see cref="DataObjectMetaData"/> are initialized.
        /// </summary>
        /// <param name="MetaData">The metadata for this collection.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID","plID");
            MetaData.FieldMappings.Add("RevNum","plRevNum");
            // PeriID and PeriodYear are both stored on the run, so the year is on the row itself.
            MetaData.FieldMappings.Add("PeriID","plPeriID");
            MetaData.FieldMappings.Add("PeriodYear","plPeriodYear");
            MetaData.FieldMappings.Add("PatyID","plPatyID");
            MetaData.FieldMappings.Add("PaprID","plPaprID");
            MetaData.FieldMappings.Add("PaleID","plPaleID");
            // Attempt is stored for each run, so more than one run can be kept per period and
            // payroll type.
            MetaData.FieldMappings.Add("Attempt","plAttempt");
            MetaData.FieldMappings.Add("PaymentDate","plPaymentDate");
            MetaData.FieldMappings.Add("KnownFrom","plKnownFrom");
            MetaData.FieldMappings.Add("RefDateFrom","plRefDateFrom");
            MetaData.FieldMappings.Add("RefDateTo","plRefDateTo");
            MetaData.FieldMappings.Add("CoctID","plCoctID");
            // The insert and update audit fields each record a user, a Wrps reference and a date.
            MetaData.FieldMappings.Add("InsUserID","plInsUserID");
            MetaData.FieldMappings.Add("InsWrpsID","plInsWrpsID");
            MetaData.FieldMappings.Add("InsDate","plInsDate");
            MetaData.FieldMappings.Add("UpdUserID","plUpdUserID");
            MetaData.FieldMappings.Add("UpdWrpsID","plUpdWrpsID");
            MetaData.FieldMappings.Add("UpdDate","plUpdDate");
            MetaData.FieldMappings.Add("PersID","plPersID");
            MetaData.FieldMappings.Add("EmplID","plEmplID");
            MetaData.FieldMappings.Add("CurrIDEntity","plCurrIDEntity");
            MetaData.FieldMappings.Add("CurrIDBook","plCurrIDBook");
            MetaData.FieldMappings.Add("CurrIDCollateral","plCurrIDCollateral");
            MetaData.FieldMappings.Add("ExrtID","plExrtID");
            // Both exchange rates use the exchange-rate precision pattern, not a currency-driven
            // one, because they are ratios and not amounts.
            MetaData.DecimalMappings.Add("CollExRate","#:ex");
            MetaData.FieldMappings.Add("CollExRate","plCollExRate");
            MetaData.DecimalMappings.Add("ExRate","#:ex");
            MetaData.FieldMappings.Add("ExRate","plExRate");
            MetaData.FieldMappings.Add("UpdStatus","plUpdStatus");
            MetaData.FieldMappings.Add("EsteID","plEsteID");
            MetaData.FieldMappings.Add("RtctID","plRtctID");
            MetaData.FieldMappings.Add("PaloProcessNum","plPaloProcessNum");
            MetaData.FieldMappings.Add("GLUpdated","plGLUpdated");
            MetaData.FieldMappings.Add("CalcSignature","plCalcSignature");
            MetaData.FieldMappings.Add("ValidDate","plValidDate");
            MetaData.FieldMappings.Add("PayrollLevel","plPayrollLevel");
            MetaData.FieldMappings.Add("PayrollType","plPayrollType");
            MetaData.FieldMappings.Add("PayrollProcess","plPayrollProcess");
            // Every child relation joins its child's plPediID to this row's plID. Details and
            // DetailsHist are separate tables that share that key.
            MetaData.LookupRelations.Add(new LookupRelation("Details", "plPeriodicDet", "plID", "plPediID", typeof(plPeriodicDetCollection).AssemblyQualifiedName));
            MetaData.LookupRelations.Add(new LookupRelation("DetailsHist", "plPeriodicDetH", "plID", "plPediID", typeof(plPeriodicDetHCollection).AssemblyQualifiedName));
            MetaData.LookupRelations.Add(new LookupRelation("ChargePerWage", "plPeriodicChargeWage", "plID", "plPediID", typeof(plPeriodicChargeWageCollection).AssemblyQualifiedName));
            MetaData.LookupRelations.Add(new LookupRelation("PeriodicExp", "plPeriodicExp", "plID", "plPediID", typeof(plPeriodicExpCollection).AssemblyQualifiedName));
            MetaData.LookupRelations.Add(new LookupRelation("IrregularWages", "plPerIrregularWage", "plID", "plPediID", typeof(plPerIrregularWageCollection).AssemblyQualifiedName));
            // The vl relations name vl sources with vl collection types but use the same plPediID
            // join as the pl tables.
            MetaData.LookupRelations.Add(new LookupRelation("vlIrrWages", "vlPerIrregularWage", "plID", "plPediID", typeof(vlPerIrregularWageCollection).AssemblyQualifiedName));
            MetaData.LookupRelations.Add(new LookupRelation("vlPerCalcEmplPrg", "vlPerCalcEmplPrg", "plID", "plPediID", typeof(vlPerCalcEmplPrgCollection).AssemblyQualifiedName));
            // Each child collection is named by its assembly-qualified type name, so renaming or
            // moving one breaks its relation at run time and not at compile time.
            MetaData.LookupRelations.Add(new LookupRelation("PeriodicEmplPrg", "plPeriodicEmplPrg", "plID", "plPediID", typeof(plPeriodicEmplPrgCollection).AssemblyQualifiedName));
        }

        #endregion
        
        #region Find and Where

        /// <summary>
        /// Searches for the specified object and returns the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The match.</param>
        public new plPeriodicDataObject Find(Predicate<plPeriodicDataObject> match)
        {
            return base.Find(match);
        }
        
        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified predicate and returns a List.
        /// </summary>
        /// <param name="match">The match.</param>
        public new List<plPeriodicDataObject> FindAll(Predicate<plPeriodicDataObject> match)
        {
            return base.FindAll(match);
        }

        #endregion

    }

    #endregion
}
