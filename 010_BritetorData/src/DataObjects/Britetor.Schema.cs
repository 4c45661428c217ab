/*
 * Typed collections, one per database table, each built on slDataObjectCollection. Each class
 * passes its element type to the base constructor and names its table through TableName.
 * FillMetaData pairs each property name with a column named "pl" plus that property name, and adds
 * a DecimalMappings entry just before the field mapping for some fields. The indexer, New, Find
 * and FindAll cast or forward base results to the element type, and DefaultView builds a typed
 * binding view once and keeps it. Five of the eight classes also offer a DataContext property that
 * casts the base DataObjectContext to a table-specific context type.
 */
namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Collection of plSpecialityCodeNumDataObject rows from plSpecialityCodeNum, with a typed
    /// DataContext, five field mappings and one object-scoped flag.
    /// </summary>
    public
    class plSpecialityCodeNumCollection
        : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Holds the binding view that DefaultView creates; it stays null until DefaultView is
        /// first read, then the same instance is returned for the life of this collection.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plSpecialityCodeNumDataObject> _View;

        /// <summary>
        /// The element type given here is the one the indexer and New cast their results to, so the
        /// two must name the same type.
        /// </summary>
        public plSpecialityCodeNumCollection()
            : base(typeof(plSpecialityCodeNumDataObject))
        { }

        public
        virtual Britetor.Data.Structure.plSpecialityCodeNumDataContext DataContext
        {
            // A direct cast, so a context of any other type throws InvalidCastException, while a
            // null base context comes back as null rather than throwing.
            get { return (Britetor.Data.Structure.plSpecialityCodeNumDataContext)base.DataObjectContext; }
        }

        public override string TableName { get { return "plSpecialityCodeNum"; } }

        /// <summary>
        /// The new modifier hides the base DefaultView, so only code holding this class's type gets
        /// the typed view; code holding a base-typed reference reads the base member. The attribute
        /// records the element type alongside it.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollection(typeof(plSpecialityCodeNumDataObject))]
        public new DalreTix.Base.DataObjects.slBindingCollectionView<plSpecialityCodeNumDataObject> DefaultView
        { get { return _View ?? (_View = new DalreTix.Base.DataObjects.slBindingCollectionView<plSpecialityCodeNumDataObject>(this)); } }

        /// <summary>
        /// Casts the base item; a null item passes through as null, and an item of another type
        /// throws InvalidCastException.
        /// </summary>
        public
        virtual plSpecialityCodeNumDataObject this[int index]
        { get { return (plSpecialityCodeNumDataObject)base[index]; } }

        public
        int Add(plSpecialityCodeNumDataObject value)
        {
            // Returns whatever int AddItem returns, unchanged.
            return base.AddItem(value);
        }

        /// <summary>
        /// Hides the base New with new rather than overriding it, so a call through a base-typed
        /// reference runs the base method and gets the uncast item.
        /// </summary>
        public
        new
        plSpecialityCodeNumDataObject New()
        {
            return (plSpecialityCodeNumDataObject)base.NewItem();
        }

        protected override
        void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            // Property names become columns by prefixing "pl", so ID maps to plID and
            // IsUserDefined to plIsUserDefined; a renamed column needs its string here changed
            // too.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("IsUserDefined", "plIsUserDefined");

            // A separate map from FieldMappings, keyed "Signature" with the value "Code", which is
            // the same property name mapped to plCode above.
            MetaData.ObjectScopedFlags.Add("Signature", "Code");
        }

        public
        plSpecialityCodeNumDataObject Find(System.Predicate<plSpecialityCodeNumDataObject> match)
        {
            // Forwards the predicate to the base generic Find and returns its result as the
            // element type.
            return base.Find<plSpecialityCodeNumDataObject>(match);
        }

        public
        System.Collections.Generic.List<plSpecialityCodeNumDataObject> FindAll(System.Predicate<plSpecialityCodeNumDataObject> match)
        {
            // Returns the base FindAll result as a typed List of matches for the predicate.
            return base.FindAll<plSpecialityCodeNumDataObject>(match);
        }
    }

    /// <summary>
    /// Collection of plTaisitDataDataObject rows from plTaisitData; unlike
    /// plSpecialityCodeNumCollection it has no typed DataContext property, so callers read the base
    /// DataObjectContext themselves.
    /// </summary>
    public
    class plTaisitDataCollection
        : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Same lazy cache as in the other collections: null until DefaultView is first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plTaisitDataDataObject> _View;

        public plTaisitDataCollection()
            : base(typeof(plTaisitDataDataObject))
        { }

        public override string TableName { get { return "plTaisitData"; } }

        /// <summary>
        /// Creates the view on first read with this collection as its source and returns that same
        /// view afterwards.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollection(typeof(plTaisitDataDataObject))]
        public new DalreTix.Base.DataObjects.slBindingCollectionView<plTaisitDataDataObject> DefaultView
        { get { return _View ?? (_View = new DalreTix.Base.DataObjects.slBindingCollectionView<plTaisitDataDataObject>(this)); } }

        /// <summary>
        /// Cast of the base item; a mismatched item type throws InvalidCastException.
        /// </summary>
        public
        virtual plTaisitDataDataObject this[int index]
        { get { return (plTaisitDataDataObject)base[index]; } }

        public
        int Add(plTaisitDataDataObject value)
        {
            // Passes the item straight to AddItem and returns its int result.
            return base.AddItem(value);
        }

        public
        new
        plTaisitDataDataObject New()
        {
            // Casts the item that NewItem builds to the element type given to the base
            // constructor.
            return (plTaisitDataDataObject)base.NewItem();
        }

        protected override
        void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            // Every entry below follows the "pl" prefix rule, e.g. WakiIDCode maps to
            // plWakiIDCode.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("HtasID", "plHtasID");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            MetaData.FieldMappings.Add("AmEmployment", "plAmEmployment");
            MetaData.FieldMappings.Add("WakiID", "plWakiID");
            MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
            MetaData.FieldMappings.Add("LineKind", "plLineKind");
            MetaData.FieldMappings.Add("InsuranceClass", "plInsuranceClass");
            MetaData.FieldMappings.Add("FromDate", "plFromDate");
            MetaData.FieldMappings.Add("ToDate", "plToDate");
            MetaData.FieldMappings.Add("JobRel", "plJobRel");
            // InsuredDays gets a DecimalMappings entry before its FieldMappings entry, keyed by
            // the same property name; the descriptor string is passed through unchanged and
            // differs from the one used by the other decimal entries.
            MetaData.DecimalMappings.Add("InsuredDays", "pl:#:da");
            MetaData.FieldMappings.Add("InsuredDays", "plInsuredDays");
            MetaData.FieldMappings.Add("SimpleOrHeavyDuty", "plSimpleOrHeavyDuty");
            // DailyWage, Wages, EmployeeCharge and EmployerCharge all share this one descriptor
            // string, each added just before the field mapping of the same name.
            MetaData.DecimalMappings.Add("DailyWage", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("DailyWage", "plDailyWage");
            MetaData.DecimalMappings.Add("Wages", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Wages", "plWages");
            MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
            MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
            MetaData.FieldMappings.Add("NewlyIInsured", "plNewlyIInsured");
            MetaData.FieldMappings.Add("Surname", "plSurname");
            MetaData.FieldMappings.Add("Name", "plName");
        }

        public
        plTaisitDataDataObject Find(System.Predicate<plTaisitDataDataObject> match)
        {
            // Forwards to the base generic Find with the element type fixed to
            // plTaisitDataDataObject.
            return base.Find<plTaisitDataDataObject>(match);
        }

        public
        System.Collections.Generic.List<plTaisitDataDataObject> FindAll(System.Predicate<plTaisitDataDataObject> match)
        {
            // Returns the typed List that the base FindAll builds for the predicate.
            return base.FindAll<plTaisitDataDataObject>(match);
        }
    }

    /// <summary>
    /// Collection of plTayfeDataDataObject rows; its mappings repeat plTaisitDataCollection's, with
    /// HetaID in place of HtasID and one extra Level column, and like that class it has no
    /// DataContext property.
    /// </summary>
    public
    class plTayfeDataCollection
        : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Cached binding view, created on first read of DefaultView.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plTayfeDataDataObject> _View;

        public plTayfeDataCollection()
            : base(typeof(plTayfeDataDataObject))
        { }

        public override string TableName { get { return "plTayfeData"; } }

        [DalreTix.Base.DataObjects.slTypedCollection(typeof(plTayfeDataDataObject))]
        public new DalreTix.Base.DataObjects.slBindingCollectionView<plTayfeDataDataObject> DefaultView
        { get { return _View ?? (_View = new DalreTix.Base.DataObjects.slBindingCollectionView<plTayfeDataDataObject>(this)); } }

        /// <summary>
        /// Cast of the base item; null passes through.
        /// </summary>
        public
        virtual plTayfeDataDataObject this[int index]
        { get { return (plTayfeDataDataObject)base[index]; } }

        public
        int Add(plTayfeDataDataObject value)
        {
            // Returns the int from AddItem unchanged.
            return base.AddItem(value);
        }

        public
        new
        plTayfeDataDataObject New()
        {
            // Hides the base New; the cast is only reached through a reference of this class's
            // type.
            return (plTayfeDataDataObject)base.NewItem();
        }

        protected override
        void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // HetaID maps to plHetaID; the matching slot in plTaisitDataCollection uses HtasID
            // instead.
            MetaData.FieldMappings.Add("HetaID", "plHetaID");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            MetaData.FieldMappings.Add("AmEmployment", "plAmEmployment");
            MetaData.FieldMappings.Add("WakiID", "plWakiID");
            MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
            MetaData.FieldMappings.Add("LineKind", "plLineKind");
            MetaData.FieldMappings.Add("InsuranceClass", "plInsuranceClass");
            MetaData.FieldMappings.Add("FromDate", "plFromDate");
            MetaData.FieldMappings.Add("ToDate", "plToDate");
            MetaData.FieldMappings.Add("JobRel", "plJobRel");
            // Same InsuredDays descriptor string as in the other classes of this file.
            MetaData.DecimalMappings.Add("InsuredDays", "pl:#:da");
            MetaData.FieldMappings.Add("InsuredDays", "plInsuredDays");
            MetaData.FieldMappings.Add("SimpleOrHeavyDuty", "plSimpleOrHeavyDuty");
            // The shared decimal descriptor string again, added before the DailyWage field
            // mapping.
            MetaData.DecimalMappings.Add("DailyWage", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("DailyWage", "plDailyWage");
            MetaData.DecimalMappings.Add("Wages", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Wages", "plWages");
            MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
            MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
            MetaData.FieldMappings.Add("NewlyIInsured", "plNewlyIInsured");
            MetaData.FieldMappings.Add("Surname", "plSurname");
            MetaData.FieldMappings.Add("Name", "plName");
            // Level is the only mapping here that plTaisitDataCollection lacks.
            MetaData.FieldMappings.Add("Level", "plLevel");
        }

        public
        plTayfeDataDataObject Find(System.Predicate<plTayfeDataDataObject> match)
        {
            // Typed forward to the base generic Find.
            return base.Find<plTayfeDataDataObject>(match);
        }

        public
        System.Collections.Generic.List<plTayfeDataDataObject> FindAll(System.Predicate<plTayfeDataDataObject> match)
        {
            // Typed forward to the base generic FindAll.
            return base.FindAll<plTayfeDataDataObject>(match);
        }
    }

    /// <summary>
    /// Collection of plTeaxDataDataObject rows from plTeaxData with a typed DataContext; its
    /// mappings are a shorter variant of the plTaisitData set.
    /// </summary>
    public
    class plTeaxDataCollection
        : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Cached binding view, null until DefaultView is first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plTeaxDataDataObject> _View;

        public plTeaxDataCollection()
            : base(typeof(plTeaxDataDataObject))
        { }

        public
        virtual Britetor.Data.Structure.plTeaxDataDataContext DataContext
        {
            // Direct cast of the base context: throws on a different context type, yields null for
            // a null context.
            get { return (Britetor.Data.Structure.plTeaxDataDataContext)base.DataObjectContext; }
        }

        public override string TableName { get { return "plTeaxData"; } }

        [DalreTix.Base.DataObjects.slTypedCollection(typeof(plTeaxDataDataObject))]
        public new DalreTix.Base.DataObjects.slBindingCollectionView<plTeaxDataDataObject> DefaultView
        { get { return _View ?? (_View = new DalreTix.Base.DataObjects.slBindingCollectionView<plTeaxDataDataObject>(this)); } }

        public
        virtual plTeaxDataDataObject this[int index]
        { get { return (plTeaxDataDataObject)base[index]; } }

        public
        int Add(plTeaxDataDataObject value)
        {
            // Passes the item to AddItem and returns that int.
            return base.AddItem(value);
        }

        public
        new
        plTeaxDataDataObject New()
        {
            // Typed wrapper over NewItem; hiding with new means base-typed callers skip the cast.
            return (plTeaxDataDataObject)base.NewItem();
        }

        protected override
        void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // HeteID takes the slot that HtasID, HetaID and HetfID take in the sibling classes.
            MetaData.FieldMappings.Add("HeteID", "plHeteID");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            // The property is AmEmploymentTeax, not AmEmployment as in the sibling classes, so
            // code shared between these collections cannot assume one name.
            MetaData.FieldMappings.Add("AmEmploymentTeax", "plAmEmploymentTeax");
            MetaData.FieldMappings.Add("WakiID", "plWakiID");
            MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
            // InsuredDays and the three charge and wage fields carry decimal descriptors; there is
            // no DailyWage and no date range in this class.
            MetaData.DecimalMappings.Add("InsuredDays", "pl:#:da");
            MetaData.FieldMappings.Add("InsuredDays", "plInsuredDays");
            MetaData.FieldMappings.Add("SimpleOrHeavyDuty", "plSimpleOrHeavyDuty");
            MetaData.DecimalMappings.Add("Wages", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Wages", "plWages");
            MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
            MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
            // Attribute is mapped only in this class.
            MetaData.FieldMappings.Add("Attribute", "plAttribute");
        }

        public
        plTeaxDataDataObject Find(System.Predicate<plTeaxDataDataObject> match)
        {
            // Typed forward to the base generic Find.
            return base.Find<plTeaxDataDataObject>(match);
        }

        public
        System.Collections.Generic.List<plTeaxDataDataObject> FindAll(System.Predicate<plTeaxDataDataObject> match)
        {
            // Typed forward to the base generic FindAll.
            return base.FindAll<plTeaxDataDataObject>(match);
        }
    }

    /// <summary>
    /// Collection of plTeayfeDataDataObject rows from plTeayfeData with a typed DataContext; its
    /// mappings are the plTayfeData set with HetfID in place of HetaID and an added PatyID.
    /// </summary>
    public
    class plTeayfeDataCollection
        : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Lazily created binding view, kept once built.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plTeayfeDataDataObject> _View;

        public plTeayfeDataCollection()
            : base(typeof(plTeayfeDataDataObject))
        { }

        public
        virtual Britetor.Data.Structure.plTeayfeDataDataContext DataContext
        {
            // Direct cast of the base context; null stays null and any other type throws
            // InvalidCastException.
            get { return (Britetor.Data.Structure.plTeayfeDataDataContext)base.DataObjectContext; }
        }

        public override string TableName { get { return "plTeayfeData"; } }

        [DalreTix.Base.DataObjects.slTypedCollection(typeof(plTeayfeDataDataObject))]
        public new DalreTix.Base.DataObjects.slBindingCollectionView<plTeayfeDataDataObject> DefaultView
        { get { return _View ?? (_View = new DalreTix.Base.DataObjects.slBindingCollectionView<plTeayfeDataDataObject>(this)); } }

        public
        virtual plTeayfeDataDataObject this[int index]
        { get { return (plTeayfeDataDataObject)base[index]; } }

        public
        int Add(plTeayfeDataDataObject value)
        {
            // Returns the int from AddItem unchanged.
            return base.AddItem(value);
        }

        public
        new
        plTeayfeDataDataObject New()
        {
            // Casts the item NewItem creates; reachable with the cast only through this class's
            // type.
            return (plTeayfeDataDataObject)base.NewItem();
        }

        protected override
        void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // HetfID maps to plHetfID.
            MetaData.FieldMappings.Add("HetfID", "plHetfID");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            MetaData.FieldMappings.Add("AmEmployment", "plAmEmployment");
            MetaData.FieldMappings.Add("WakiID", "plWakiID");
            MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
            MetaData.FieldMappings.Add("LineKind", "plLineKind");
            MetaData.FieldMappings.Add("InsuranceClass", "plInsuranceClass");
            MetaData.FieldMappings.Add("FromDate", "plFromDate");
            MetaData.FieldMappings.Add("ToDate", "plToDate");
            MetaData.FieldMappings.Add("JobRel", "plJobRel");
            // InsuredDays gets the same descriptor string as in the other collections here.
            MetaData.DecimalMappings.Add("InsuredDays", "pl:#:da");
            MetaData.FieldMappings.Add("InsuredDays", "plInsuredDays");
            MetaData.FieldMappings.Add("SimpleOrHeavyDuty", "plSimpleOrHeavyDuty");
            // The four amounts below each get the shared decimal descriptor just before their
            // field mapping.
            MetaData.DecimalMappings.Add("DailyWage", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("DailyWage", "plDailyWage");
            MetaData.DecimalMappings.Add("Wages", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Wages", "plWages");
            MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
            MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
            MetaData.FieldMappings.Add("NewlyIInsured", "plNewlyIInsured");
            MetaData.FieldMappings.Add("Surname", "plSurname");
            MetaData.FieldMappings.Add("Name", "plName");
            // PatyID is mapped only in this class; Level is shared with plTayfeDataCollection.
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
            MetaData.FieldMappings.Add("Level", "plLevel");
        }

        public
        plTeayfeDataDataObject Find(System.Predicate<plTeayfeDataDataObject> match)
        {
            // Typed forward to the base generic Find.
            return base.Find<plTeayfeDataDataObject>(match);
        }

        public
        System.Collections.Generic.List<plTeayfeDataDataObject> FindAll(System.Predicate<plTeayfeDataDataObject> match)
        {
            // Typed forward to the base generic FindAll.
            return base.FindAll<plTeayfeDataDataObject>(match);
        }
    }

    /// <summary>
    /// Collection of plTempHistoricDataObject rows from plTempHistoric, with no DataContext
    /// property and no decimal descriptors, only plain field mappings.
    /// </summary>
    public
    class plTempHistoricCollection
        : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Binding view cache, filled on the first DefaultView read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plTempHistoricDataObject> _View;

        public plTempHistoricCollection()
            : base(typeof(plTempHistoricDataObject))
        { }

        public override string TableName { get { return "plTempHistoric"; } }

        [DalreTix.Base.DataObjects.slTypedCollection(typeof(plTempHistoricDataObject))]
        public new DalreTix.Base.DataObjects.slBindingCollectionView<plTempHistoricDataObject> DefaultView
        { get { return _View ?? (_View = new DalreTix.Base.DataObjects.slBindingCollectionView<plTempHistoricDataObject>(this)); } }

        public
        virtual plTempHistoricDataObject this[int index]
        { get { return (plTempHistoricDataObject)base[index]; } }

        public
        int Add(plTempHistoricDataObject value)
        {
            // Passes the item to AddItem and returns its int.
            return base.AddItem(value);
        }

        public
        new
        plTempHistoricDataObject New()
        {
            // Typed wrapper over NewItem, hidden with new rather than overridden.
            return (plTempHistoricDataObject)base.NewItem();
        }

        protected override
        void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("ApenID", "plApenID");
            MetaData.FieldMappings.Add("EntityID", "plEntityID");
            // Two separate start and end pairs, ValidFrom and ValidTo and then KnownFrom and
            // KnownTo, each mapped to its own column.
            MetaData.FieldMappings.Add("ValidFrom", "plValidFrom");
            MetaData.FieldMappings.Add("ValidTo", "plValidTo");
            MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
            MetaData.FieldMappings.Add("KnownTo", "plKnownTo");
            // Value columns of four kinds, float, string, Guid and DateTime, are mapped side by
            // side, with GuidTable next to GuidValue.
            MetaData.FieldMappings.Add("FloatValue", "plFloatValue");
            MetaData.FieldMappings.Add("StringValue", "plStringValue");
            MetaData.FieldMappings.Add("GuidValue", "plGuidValue");
            MetaData.FieldMappings.Add("GuidTable", "plGuidTable");
            MetaData.FieldMappings.Add("DateTimeValue", "plDateTimeValue");
            MetaData.FieldMappings.Add("Comment", "plComment");
            MetaData.FieldMappings.Add("UserID", "plUserID");
        }

        public
        plTempHistoricDataObject Find(System.Predicate<plTempHistoricDataObject> match)
        {
            // Typed forward to the base generic Find.
            return base.Find<plTempHistoricDataObject>(match);
        }

        public
        System.Collections.Generic.List<plTempHistoricDataObject> FindAll(System.Predicate<plTempHistoricDataObject> match)
        {
            // Typed forward to the base generic FindAll.
            return base.FindAll<plTempHistoricDataObject>(match);
        }
    }

    /// <summary>
    /// Collection of plTsmedeDataDataObject rows from plTsmedeData with a typed DataContext, and
    /// the largest mapping set in this file.
    /// </summary>
    public
    class plTsmedeDataCollection
        : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Cached binding view, null until DefaultView is first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plTsmedeDataDataObject> _View;

        public plTsmedeDataCollection()
            : base(typeof(plTsmedeDataDataObject))
        { }

        public
        virtual Britetor.Data.Structure.plTsmedeDataDataContext DataContext
        {
            // Direct cast of the base context; a null context returns null.
            get { return (Britetor.Data.Structure.plTsmedeDataDataContext)base.DataObjectContext; }
        }

        public override string TableName { get { return "plTsmedeData"; } }

        [DalreTix.Base.DataObjects.slTypedCollection(typeof(plTsmedeDataDataObject))]
        public new DalreTix.Base.DataObjects.slBindingCollectionView<plTsmedeDataDataObject> DefaultView
        { get { return _View ?? (_View = new DalreTix.Base.DataObjects.slBindingCollectionView<plTsmedeDataDataObject>(this)); } }

        public
        virtual plTsmedeDataDataObject this[int index]
        { get { return (plTsmedeDataDataObject)base[index]; } }

        public
        int Add(plTsmedeDataDataObject value)
        {
            // Returns the int from AddItem unchanged.
            return base.AddItem(value);
        }

        public
        new
        plTsmedeDataDataObject New()
        {
            // Typed wrapper over NewItem.
            return (plTsmedeDataDataObject)base.NewItem();
        }

        protected override
        void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            // Plain field mappings for identifiers, period, address and person columns come first,
            // all with the "pl" prefix.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("HetsID", "plHetsID");
            MetaData.FieldMappings.Add("ForYear", "plForYear");
            MetaData.FieldMappings.Add("ForMonth", "plForMonth");
            MetaData.FieldMappings.Add("MatchOrMismatch", "plMatchOrMismatch");
            MetaData.FieldMappings.Add("NegativeAmount", "plNegativeAmount");
            MetaData.FieldMappings.Add("PostalCode", "plPostalCode");
            MetaData.FieldMappings.Add("CityDescr", "plCityDescr");
            MetaData.FieldMappings.Add("Address", "plAddress");
            MetaData.FieldMappings.Add("CompanyTitle", "plCompanyTitle");
            MetaData.FieldMappings.Add("AME", "plAME");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            MetaData.FieldMappings.Add("EmplETAA", "plEmplETAA");
            MetaData.FieldMappings.Add("CityID", "plCityID");
            MetaData.FieldMappings.Add("AMKA", "plAMKA");
            MetaData.FieldMappings.Add("Surname", "plSurname");
            MetaData.FieldMappings.Add("Name", "plName");
            MetaData.FieldMappings.Add("FatherName", "plFatherName");
            // From here each amount gets the shared decimal descriptor string directly before its
            // field mapping, keyed by the same property name.
            MetaData.DecimalMappings.Add("Salary", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Salary", "plSalary");
            MetaData.DecimalMappings.Add("mPensionPersonal", "!:va:CurrID:gxCurrency:ValueDecs");
            // The lowercase m is kept after the prefix, so mPensionPersonal maps to
            // plmPensionPersonal.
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
            MetaData.DecimalMappings.Add("TotalPayment", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalPayment", "plTotalPayment");
            MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
            MetaData.FieldMappings.Add("WakiID", "plWakiID");
            MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
            MetaData.FieldMappings.Add("PaymentArea", "plPaymentArea");
            MetaData.FieldMappings.Add("FromDate", "plFromDate");
            MetaData.FieldMappings.Add("ToDate", "plToDate");
            // CurrID is mapped here as an ordinary field with no decimal descriptor.
            MetaData.FieldMappings.Add("CurrID", "plCurrID");
            // ExtraCharges is added after the plain fields but is paired the same way as the other
            // amounts.
            MetaData.DecimalMappings.Add("ExtraCharges", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("ExtraCharges", "plExtraCharges");
        }

        public
        plTsmedeDataDataObject Find(System.Predicate<plTsmedeDataDataObject> match)
        {
            // Typed forward to the base generic Find.
            return base.Find<plTsmedeDataDataObject>(match);
        }

        public
        System.Collections.Generic.List<plTsmedeDataDataObject> FindAll(System.Predicate<plTsmedeDataDataObject> match)
        {
            // Typed forward to the base generic FindAll.
            return base.FindAll<plTsmedeDataDataObject>(match);
        }
    }

    /// <summary>
    /// Collection of plUserPayrollRightDataObject rows from plUserPayrollRight with a typed
    /// DataContext and plain field mappings only.
    /// </summary>
    public
    class plUserPayrollRightCollection
        : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Cached binding view, built on the first DefaultView read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plUserPayrollRightDataObject> _View;

        public plUserPayrollRightCollection()
            : base(typeof(plUserPayrollRightDataObject))
        { }

        public
        virtual Britetor.Data.Structure.plUserPayrollRightDataContext DataContext
        {
            // Direct cast of the base context; a different context type throws
            // InvalidCastException.
            get { return (Britetor.Data.Structure.plUserPayrollRightDataContext)base.DataObjectContext; }
        }

        public override string TableName { get { return "plUserPayrollRight"; } }

        [DalreTix.Base.DataObjects.slTypedCollection(typeof(plUserPayrollRightDataObject))]
        public new DalreTix.Base.DataObjects.slBindingCollectionView<plUserPayrollRightDataObject> DefaultView
        { get { return _View ?? (_View = new DalreTix.Base.DataObjects.slBindingCollectionView<plUserPayrollRightDataObject>(this)); } }

        public
        virtual plUserPayrollRightDataObject this[int index]
        { get { return (plUserPayrollRightDataObject)base[index]; } }

        public
        int Add(plUserPayrollRightDataObject value)
        {
            // Passes the item to AddItem and returns its int.
            return base.AddItem(value);
        }

        public
        new
        plUserPayrollRightDataObject New()
        {
            // Typed wrapper over NewItem, hidden with new.
            return (plUserPayrollRightDataObject)base.NewItem();
        }

        protected override
        void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            // RevNum is mapped here as in plSpecialityCodeNumCollection, next to the ID, UsrlID,
            // ApenID and FideID columns.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("UsrlID", "plUsrlID");
            MetaData.FieldMappings.Add("ApenID", "plApenID");
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("SpecialRight", "plSpecialRight");
            // The Ins and Upd groups each map a user ID, a WrpsID and a date to columns of the
            // same name with the "pl" prefix.
            MetaData.FieldMappings.Add("InsUserID", "plInsUserID");
            MetaData.FieldMappings.Add("InsWrpsID", "plInsWrpsID");
            MetaData.FieldMappings.Add("InsDate", "plInsDate");
            MetaData.FieldMappings.Add("UpdUserID", "plUpdUserID");
            MetaData.FieldMappings.Add("UpdWrpsID", "plUpdWrpsID");
            MetaData.FieldMappings.Add("UpdDate", "plUpdDate");
        }

        public
        plUserPayrollRightDataObject Find(System.Predicate<plUserPayrollRightDataObject> match)
        {
            // Typed forward to the base generic Find.
            return base.Find<plUserPayrollRightDataObject>(match);
        }

        public
        System.Collections.Generic.List<plUserPayrollRightDataObject> FindAll(System.Predicate<plUserPayrollRightDataObject> match)
        {
            // Typed forward to the base generic FindAll.
            return base.FindAll<plUserPayrollRightDataObject>(match);
        }
    }
}
