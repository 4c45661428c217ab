/*
 * Typed collection of plHeaderTeayfeDataObject rows for the plHeaderTeayfe table, layered on
 * slDataObjectCollection. Indexer, Add, New, Find and FindAll forward to the base and cast to the
 * row type. FillMetaData declares how each field name maps to its pl-prefixed column, which fields
 * get decimal mappings, and the Teayfedata lookup to a child table. DefaultView builds one binding
 * view on first use and reuses it afterwards.
 */
namespace Britetor.Data.DataObjects
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    #endregion

    #region ___CodeGeneratorInformation___
    // custom tool:		AbstractDataObjectCollectionGenerator
    // custom tool namespace:	Britetor.Data.DataObjects
    // date generated:		11.05.2020 15:05:39
    #endregion

    public class plHeaderTeayfeCollection : slDataObjectCollection
    {
        /// <summary>
        /// Cache behind DefaultView. It is null until the first read and is never reset in this
        /// class.
        /// </summary>
        private slBindingCollectionView<plHeaderTeayfeDataObject> _View;

        public plHeaderTeayfeCollection()
            : base(typeof(plHeaderTeayfeDataObject))
        {
        }

        /// <summary>
        /// Casts DataObjectContext to plHeaderTeayfeDataContext. A context of another type throws
        /// InvalidCastException, and a null context gives null.
        /// </summary>
        public virtual plHeaderTeayfeDataContext DataContext
        { get { return (plHeaderTeayfeDataContext)DataObjectContext; } }

        public override string TableName
        {
            get { return "plHeaderTeayfe"; }
        }

        [slTypedCollection(typeof(plHeaderTeayfeDataObject))]
        public slBindingCollectionView<plHeaderTeayfeDataObject> DefaultView
        {
            get
            {
                // Lazy creation: the first read builds the view over this collection, and later
                // reads return that same instance.
                if (_View == null)
                    _View = new slBindingCollectionView<plHeaderTeayfeDataObject>(this);
                return _View;
            }
        }

        /// <summary>
        /// Read-only typed access; the base indexer resolves the index, and this cast fails if the
        /// stored item is not a plHeaderTeayfeDataObject.
        /// </summary>
        public virtual plHeaderTeayfeDataObject this[int index]
        { get { return (plHeaderTeayfeDataObject)base[index]; } }

        /// <summary>
        /// Returns whatever int the base AddItem returns for the added item.
        /// </summary>
        public int Add(plHeaderTeayfeDataObject value)
        { return this.AddItem(value); }

        public plHeaderTeayfeDataObject New()
        { return (plHeaderTeayfeDataObject)this.NewItem(); }

        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Every field name maps to the same name with a pl prefix, for example ForYear to
            // plForYear.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            MetaData.FieldMappings.Add("AmEmployer", "plAmEmployer");
            MetaData.FieldMappings.Add("DebtorCode", "plDebtorCode");
            MetaData.FieldMappings.Add("ForYear", "plForYear");
            MetaData.FieldMappings.Add("ForMonth", "plForMonth");
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
            MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
            MetaData.FieldMappings.Add("IsTeax", "plIsTeax");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            // Wages and the two charge fields share one decimal mapping string. InsuredDays,
            // further down, uses the other string that plHEdoepapCollection also uses for its
            // InsuredDays.
            MetaData.DecimalMappings.Add("Wages", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Wages", "plWages");
            MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
            MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
            MetaData.FieldMappings.Add("LineKind", "plLineKind");
            MetaData.DecimalMappings.Add("InsuredDays", "pl:#:da");
            MetaData.FieldMappings.Add("InsuredDays", "plInsuredDays");
            // Registers the Teayfedata lookup over the plTeayfeData table with the plID and
            // plHetfID columns. The child collection type is passed by assembly-qualified name.
            MetaData.LookupRelations.Add(new LookupRelation("Teayfedata", "plTeayfeData", "plID", "plHetfID", typeof(plTeayfeDataCollection).AssemblyQualifiedName));
        }
        /// <summary>
        /// Typed wrapper over the generic base Find; the predicate sees plHeaderTeayfeDataObject
        /// items.
        /// </summary>
        public plHeaderTeayfeDataObject Find(System.Predicate<plHeaderTeayfeDataObject> match)
        { return base.Find<plHeaderTeayfeDataObject>(match); }

        public List<plHeaderTeayfeDataObject> FindAll(System.Predicate<plHeaderTeayfeDataObject> match)
        { return base.FindAll<plHeaderTeayfeDataObject>(match); }

    }
}
