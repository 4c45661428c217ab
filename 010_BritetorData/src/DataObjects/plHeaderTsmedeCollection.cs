/*
 * Typed collection of plHeaderTsmedeDataObject rows for the plHeaderTsmede table, built on
 * slDataObjectCollection. Its members forward to the base collection and cast results to the row
 * type. A single cached binding view is exposed through DefaultView. FillMetaData carries most of
 * the detail. It maps each field to a pl-prefixed column, gives seventeen amount fields one shared
 * decimal mapping string, and declares the TsmedeData lookup to the child plTsmedeData table.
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
    // date generated:		03/05/2020 14:32:38
    #endregion

    public class plHeaderTsmedeCollection : slDataObjectCollection
    {
        /// <summary>
        /// Null until DefaultView first runs. After that it holds the only view this collection
        /// hands out.
        /// </summary>
        private slBindingCollectionView<plHeaderTsmedeDataObject> _View;

        /// <summary>
        /// The row type given here must be compatible with the plHeaderTsmedeDataObject casts in
        /// the indexer and in New.
        /// </summary>
        public plHeaderTsmedeCollection()
            : base(typeof(plHeaderTsmedeDataObject))
        {
        }

        /// <summary>
        /// Casts the base DataObjectContext. If the context is not a plHeaderTsmedeDataContext, the
        /// cast throws InvalidCastException, and a null context comes back as null.
        /// </summary>
        public virtual plHeaderTsmedeDataContext DataContext
        { get { return (plHeaderTsmedeDataContext)DataObjectContext; } }

        public override string TableName
        {
            // Table name returned to the base class; the column names in FillMetaData all carry
            // the pl prefix of this name.
            get { return "plHeaderTsmede"; }
        }

        [slTypedCollection(typeof(plHeaderTsmedeDataObject))]
        public slBindingCollectionView<plHeaderTsmedeDataObject> DefaultView
        {
            get
            {
                // Created on first access over this collection; later accesses skip creation and
                // return the cached view.
                if (_View == null)
                    _View = new slBindingCollectionView<plHeaderTsmedeDataObject>(this);
                return _View;
            }
        }

        /// <summary>
        /// Casts the base element at the index, so an item of another type stored in the collection
        /// raises InvalidCastException here.
        /// </summary>
        public virtual plHeaderTsmedeDataObject this[int index]
        { get { return (plHeaderTsmedeDataObject)base[index]; } }

        /// <summary>
        /// Delegates to AddItem and passes its int result through unchanged.
        /// </summary>
        public int Add(plHeaderTsmedeDataObject value)
        { return this.AddItem(value); }

        /// <summary>
        /// The base NewItem creates the row, and the cast fails if that row is not a
        /// plHeaderTsmedeDataObject.
        /// </summary>
        public plHeaderTsmedeDataObject New()
        { return (plHeaderTsmedeDataObject)this.NewItem(); }

        /// <summary>
        /// Each entry maps a field name to its pl-prefixed column name. Every amount field
        /// registers its decimal mapping directly before its field mapping.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // The identity, period and address fields come first, for example ForMonth to
            // plForMonth and CityID to plCityID.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            MetaData.FieldMappings.Add("ForYear", "plForYear");
            MetaData.FieldMappings.Add("ForMonth", "plForMonth");
            MetaData.FieldMappings.Add("MatchOrMismatch", "plMatchOrMismatch");
            MetaData.FieldMappings.Add("PostalCode", "plPostalCode");
            MetaData.FieldMappings.Add("CityDescr", "plCityDescr");
            MetaData.FieldMappings.Add("Address", "plAddress");
            MetaData.FieldMappings.Add("CompanyTitle", "plCompanyTitle");
            MetaData.FieldMappings.Add("AME", "plAME");
            MetaData.FieldMappings.Add("CityID", "plCityID");
            // All seventeen decimal mappings in this method, from Salary to ExtraChargesAdd, use
            // this same string. A change to it has to be repeated in each entry.
            MetaData.DecimalMappings.Add("Salary", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Salary", "plSalary");
            MetaData.DecimalMappings.Add("mPensionPersonal", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("mPensionPersonal", "plmPensionPersonal");
            MetaData.DecimalMappings.Add("mPensionEmployer", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("mPensionEmployer", "plmPensionEmployer");
            MetaData.DecimalMappings.Add("SpecialIncrease", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("SpecialIncrease", "plSpecialIncrease");
            MetaData.DecimalMappings.Add("SupplementaryPers", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("SupplementaryPers", "plSupplementaryPers");
            MetaData.DecimalMappings.Add("SupplementaryEmple", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("SupplementaryEmple", "plSupplementaryEmple");
            MetaData.DecimalMappings.Add("Oneoff", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Oneoff", "plOneoff");
            MetaData.DecimalMappings.Add("KytPersonal", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("KytPersonal", "plKytPersonal");
            MetaData.DecimalMappings.Add("KytEmployer", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("KytEmployer", "plKytEmployer");
            MetaData.DecimalMappings.Add("mPensionAdd", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("mPensionAdd", "plmPensionAdd");
            MetaData.DecimalMappings.Add("SupplementaryAdd", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("SupplementaryAdd", "plSupplementaryAdd");
            MetaData.DecimalMappings.Add("SpecialIncreaseAdd", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("SpecialIncreaseAdd", "plSpecialIncreaseAdd");
            MetaData.DecimalMappings.Add("OneOffAdd", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("OneOffAdd", "plOneOffAdd");
            MetaData.DecimalMappings.Add("KytAdd", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("KytAdd", "plKytAdd");
            MetaData.DecimalMappings.Add("TotalPayment", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalPayment", "plTotalPayment");
            // PaymentDate, PaymentArea, FromDate and ToDate map to plain columns with no decimal
            // mapping.
            MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
            MetaData.FieldMappings.Add("PaymentArea", "plPaymentArea");
            MetaData.FieldMappings.Add("FromDate", "plFromDate");
            MetaData.FieldMappings.Add("ToDate", "plToDate");
            // CurrID and the flag fields are mapped after the amount fields. The order of entries
            // does not depend on any field name.
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("CurrID", "plCurrID");
            MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
            MetaData.DecimalMappings.Add("ExtraCharges", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("ExtraCharges", "plExtraCharges");
            MetaData.DecimalMappings.Add("ExtraChargesAdd", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("ExtraChargesAdd", "plExtraChargesAdd");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            // Registers the TsmedeData lookup over the plTsmedeData table with the plID and
            // plHetsID columns. The child collection type is named by its assembly-qualified name.
            MetaData.LookupRelations.Add(new LookupRelation("TsmedeData", "plTsmedeData", "plID", "plHetsID", typeof(plTsmedeDataCollection).AssemblyQualifiedName));
        }

        /// <summary>
        /// Passes the typed predicate to the generic base Find, which does the search over
        /// plHeaderTsmedeDataObject items.
        /// </summary>
        public plHeaderTsmedeDataObject Find(System.Predicate<plHeaderTsmedeDataObject> match)
        {
            return base.Find<plHeaderTsmedeDataObject>(match); 
        }

        /// <summary>
        /// Returns the base FindAll result as a typed list of plHeaderTsmedeDataObject.
        /// </summary>
        public List<plHeaderTsmedeDataObject> FindAll(System.Predicate<plHeaderTsmedeDataObject> match)
        { 
            return base.FindAll<plHeaderTsmedeDataObject>(match); 
        }

    }
}
