/*
 * Defines twelve typed collection classes, each wrapping the shared slDataObjectCollection base
 * for one table-backed data object type. Each constructor hands its element type to the base. Each
 * class returns a fixed table name and describes its columns in FillMetaData, where every property
 * name maps to a column named "pl" plus that name. The typed indexer, Add, New, Find and FindAll
 * only cast or forward to the base, so callers get typed results without casting. Lookup relations
 * tie tables together through shared column names; plPeriodicDimensionCollection, for example,
 * points at the three plPeriodicDimPa* tables defined here through their plPemeID column.
 */
namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Typed collection over plPeriodicDetDataObject, and the model for every class below: a base
    /// constructor given the element type, a fixed TableName, a lazily built binding view, typed
    /// accessors that cast base results, and FillMetaData describing columns and relations. Besides
    /// the usual ID and PediID it maps value columns of several kinds (float, string, Guid,
    /// DateTime) and declares one lookup relation.
    /// </summary>
    public class plPeriodicDetCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Backing field for DefaultView; it stays null until the first read and is never reset, so
        /// that first view serves every later read on this instance.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDetDataObject> _View;

        /// <summary>
        /// Passes the element type to the base; the casts in the indexer and New depend on the base
        /// handing back objects of this type or a subclass.
        /// </summary>
        public plPeriodicDetCollection() : 
                base(typeof(plPeriodicDetDataObject))
        {
        }

        /// <summary>
        /// Fixed table name, equal to the class name without its "Collection" suffix; the column
        /// names in FillMetaData carry the same "pl" prefix.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "plPeriodicDet";
            }
        }

        /// <summary>
        /// The attribute records the element type on the property as metadata that reflection can
        /// read, since the view type alone is not matched against it here.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPeriodicDetDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDetDataObject> DefaultView
        {
            get
            {
                // Built on the first read, with this collection passed in, so no view exists until
                // something asks for one.
                if ((_View == null))
                {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDetDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Read-only and virtual, so a subclass may change how items are fetched. The base indexer
        /// does the lookup; the cast throws InvalidCastException if the stored item is of some
        /// other type, while a null entry passes through as null.
        /// </summary>
        public virtual plPeriodicDetDataObject this[int index]
        {
            get
            {
                return ((plPeriodicDetDataObject)(base[index]));
            }
        }

        /// <summary>
        /// The typed parameter stops other data object types from being added through this method;
        /// the int returned is whatever base.AddItem gives back, unchanged.
        /// </summary>
        public int Add(plPeriodicDetDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Asks the base for a new item and casts it; if the base ever produced another type, the
        /// cast would throw rather than return null.
        /// </summary>
        public plPeriodicDetDataObject New()
        {
            return ((plPeriodicDetDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Each FieldMappings entry pairs a property name with its column, built by adding "pl" in
        /// front: "FideID" maps to "plFideID", "Temporary" to "plTemporary". A property added to
        /// the data object needs an entry here as well if it is to be mapped.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("PediID", "plPediID");
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("EmplFloatValue", "plEmplFloatValue");
            MetaData.FieldMappings.Add("FloatValue", "plFloatValue");
            MetaData.FieldMappings.Add("StringValue", "plStringValue");
            MetaData.FieldMappings.Add("GuidValue", "plGuidValue");
            MetaData.FieldMappings.Add("GuidTable", "plGuidTable");
            MetaData.FieldMappings.Add("DateTimeValue", "plDateTimeValue");
            MetaData.FieldMappings.Add("EntityID", "plEntityID");
            MetaData.FieldMappings.Add("Temporary", "plTemporary");
            // Declares a relation named "PerWageFinDim" to table "plPerCharWageFinDim", pairing
            // this table's plID with column plPedeID there. The related collection type is passed
            // as an assembly-qualified name string rather than a Type, so renaming or moving that
            // class changes this value.
            MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("PerWageFinDim", "plPerCharWageFinDim", "plID", "plPedeID", (typeof(Britetor.Data.DataObjects.plPerCharWageFinDimCollection).AssemblyQualifiedName)));
        }

        /// <summary>
        /// Forwards the typed predicate to the base search and returns its result without a cast.
        /// </summary>
        public plPeriodicDetDataObject Find(System.Predicate<plPeriodicDetDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Same as Find but returns a List of every match; the base does the search.
        /// </summary>
        public System.Collections.Generic.List<plPeriodicDetDataObject> FindAll(System.Predicate<plPeriodicDetDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for the plPeriodicDetH table, built on the same pattern as
    /// plPeriodicDetCollection, with only three mapped properties and no lookup relations.
    /// </summary>
    public class plPeriodicDetHCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Each collection class keeps its own view field, so views are never shared between
        /// collection types or instances.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDetHDataObject> _View;

        public plPeriodicDetHCollection() : 
                base(typeof(plPeriodicDetHDataObject))
        {
        }

        /// <summary>
        /// The trailing "H" in the table name is kept as is, and the column names below follow the
        /// same "pl" rule.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "plPeriodicDetH";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPeriodicDetHDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDetHDataObject> DefaultView
        {
            get
            {
                // Same lazy creation as in the other classes: the view is made once per collection
                // instance.
                if ((_View == null))
                {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDetHDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Casts the base entry to plPeriodicDetHDataObject; an item of any other type throws at
        /// the cast.
        /// </summary>
        public virtual plPeriodicDetHDataObject this[int index]
        {
            get
            {
                return ((plPeriodicDetHDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Forwards to base.AddItem and returns its int unchanged.
        /// </summary>
        public int Add(plPeriodicDetHDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Casts the base's new item to plPeriodicDetHDataObject.
        /// </summary>
        public plPeriodicDetHDataObject New()
        {
            return ((plPeriodicDetHDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Maps three properties: the row ID, PediID (also mapped by plPeriodicDetCollection) and
        /// HistID.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            // "ID" to "plID" is the first entry in every class here, so plID is the column that
            // lookup relations elsewhere pair with.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("PediID", "plPediID");
            MetaData.FieldMappings.Add("HistID", "plHistID");
        }

        /// <summary>
        /// Typed wrapper over the base search; the predicate runs against plPeriodicDetHDataObject
        /// items.
        /// </summary>
        public plPeriodicDetHDataObject Find(System.Predicate<plPeriodicDetHDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Returns every match as a List built by the base.
        /// </summary>
        public System.Collections.Generic.List<plPeriodicDetHDataObject> FindAll(System.Predicate<plPeriodicDetHDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPeriodicDimension. Unlike the first two classes it exposes a typed
    /// DataContext, declares three lookup relations to the plPeriodicDimPale, plPeriodicDimPapr and
    /// plPeriodicDimPaty collections below, and registers a "Signature" flag.
    /// </summary>
    public class plPeriodicDimensionCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// Lazily filled view field, as in the classes above.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimensionDataObject> _View;

        public plPeriodicDimensionCollection() : 
                base(typeof(plPeriodicDimensionDataObject))
        {
        }

        /// <summary>
        /// Casts the inherited DataObjectContext to plPeriodicDimensionDataContext. A null context
        /// comes back as null; a context of another type throws InvalidCastException on each read.
        /// </summary>
        public virtual Britetor.Data.Structure.plPeriodicDimensionDataContext DataContext
        {
            get
            {
                return ((Britetor.Data.Structure.plPeriodicDimensionDataContext)(DataObjectContext));
            }
        }

        /// <summary>
        /// Table name for this collection; the three related tables below share its "plPeriodicDim"
        /// prefix.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "plPeriodicDimension";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPeriodicDimensionDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimensionDataObject> DefaultView
        {
            get
            {
                // Created on first access and then reused.
                if ((_View == null))
                {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimensionDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Typed read access; the base indexer decides what happens for an index out of range.
        /// </summary>
        public virtual plPeriodicDimensionDataObject this[int index]
        {
            get
            {
                return ((plPeriodicDimensionDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add that goes straight to base.AddItem.
        /// </summary>
        public int Add(plPeriodicDimensionDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// New item from the base, cast to plPeriodicDimensionDataObject.
        /// </summary>
        public plPeriodicDimensionDataObject New()
        {
            return ((plPeriodicDimensionDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Six mapped properties, then three relations that each join this table's plID with a
        /// plPemeID column, then the signature flag.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Attempt", "plAttempt");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            // "Levels" points at plPeriodicDimPale; plPeriodicDimPaleCollection maps its PemeID
            // property to plPemeID, so both sides of the relation have a mapped column.
            MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("Levels", "plPeriodicDimPale", "plID", "plPemeID", (typeof(Britetor.Data.DataObjects.plPeriodicDimPaleCollection).AssemblyQualifiedName)));
            // "Processes" uses the same plID to plPemeID pairing against plPeriodicDimPapr.
            MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("Processes", "plPeriodicDimPapr", "plID", "plPemeID", (typeof(Britetor.Data.DataObjects.plPeriodicDimPaprCollection).AssemblyQualifiedName)));
            // "Types" completes the set with plPeriodicDimPaty, again joined through plPemeID.
            MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("Types", "plPeriodicDimPaty", "plID", "plPemeID", (typeof(Britetor.Data.DataObjects.plPeriodicDimPatyCollection).AssemblyQualifiedName)));
            // The flag value is a semicolon-separated list of property names, here Code then
            // Description; both are mapped above, so renaming either property means changing this
            // string too.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }

        /// <summary>
        /// Typed search over plPeriodicDimensionDataObject items.
        /// </summary>
        public plPeriodicDimensionDataObject Find(System.Predicate<plPeriodicDimensionDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed search returning every match.
        /// </summary>
        public System.Collections.Generic.List<plPeriodicDimensionDataObject> FindAll(System.Predicate<plPeriodicDimensionDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPeriodicDimPale, the table behind the "Levels" relation of
    /// plPeriodicDimensionCollection. It maps three columns and declares no relations of its own.
    /// </summary>
    public class plPeriodicDimPaleCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, filled on first DefaultView read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPaleDataObject> _View;

        public plPeriodicDimPaleCollection() : 
                base(typeof(plPeriodicDimPaleDataObject))
        {
        }

        public override string TableName
        {
            get
            {
                // Must match the table name string given in the "Levels" relation above, or that
                // relation names a different table.
                return "plPeriodicDimPale";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPeriodicDimPaleDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPaleDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // Lazy creation, once per instance.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPaleDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast of the base entry to plPeriodicDimPaleDataObject.
        /// </summary>
        public virtual plPeriodicDimPaleDataObject this[int index]
        {
            get
            {
                return ((plPeriodicDimPaleDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Forwards to base.AddItem.
        /// </summary>
        public int Add(plPeriodicDimPaleDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Casts the base's new item.
        /// </summary>
        public plPeriodicDimPaleDataObject New()
        {
            return ((plPeriodicDimPaleDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Three mappings: the row ID, PemeID and PaleID.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // PemeID maps to plPemeID, the column named as the far side of the "Levels" relation;
            // changing it here without changing that relation breaks the pairing.
            MetaData.FieldMappings.Add("PemeID", "plPemeID");
            MetaData.FieldMappings.Add("PaleID", "plPaleID");
        }

        /// <summary>
        /// Typed single-item search.
        /// </summary>
        public plPeriodicDimPaleDataObject Find(System.Predicate<plPeriodicDimPaleDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed search for all matches.
        /// </summary>
        public System.Collections.Generic.List<plPeriodicDimPaleDataObject> FindAll(System.Predicate<plPeriodicDimPaleDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPeriodicDimPapr, the table behind the "Processes" relation, with the
    /// same three-column shape as plPeriodicDimPaleCollection.
    /// </summary>
    public class plPeriodicDimPaprCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, created lazily by DefaultView.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPaprDataObject> _View;

        public plPeriodicDimPaprCollection() : 
                base(typeof(plPeriodicDimPaprDataObject))
        {
        }

        public override string TableName
        {
            get
            {
                // Must match the table name used by the "Processes" relation.
                return "plPeriodicDimPapr";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPeriodicDimPaprDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPaprDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // First read builds the view; later reads return it.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPaprDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast to plPeriodicDimPaprDataObject; other types throw.
        /// </summary>
        public virtual plPeriodicDimPaprDataObject this[int index]
        {
            get
            {
                return ((plPeriodicDimPaprDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add forwarded to the base.
        /// </summary>
        public int Add(plPeriodicDimPaprDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Typed New via the base.
        /// </summary>
        public plPeriodicDimPaprDataObject New()
        {
            return ((plPeriodicDimPaprDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Row ID, PemeID and PaprID; plPerIrregularWageCollection also maps a PaprID property to
        /// the same column name.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // The join column for the "Processes" relation.
            MetaData.FieldMappings.Add("PemeID", "plPemeID");
            MetaData.FieldMappings.Add("PaprID", "plPaprID");
        }

        /// <summary>
        /// Typed single search.
        /// </summary>
        public plPeriodicDimPaprDataObject Find(System.Predicate<plPeriodicDimPaprDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed multi search.
        /// </summary>
        public System.Collections.Generic.List<plPeriodicDimPaprDataObject> FindAll(System.Predicate<plPeriodicDimPaprDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPeriodicDimPaty, the table behind the "Types" relation, with the same
    /// three-column shape.
    /// </summary>
    public class plPeriodicDimPatyCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, filled on demand.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPatyDataObject> _View;

        public plPeriodicDimPatyCollection() : 
                base(typeof(plPeriodicDimPatyDataObject))
        {
        }

        public override string TableName
        {
            get
            {
                // Must match the table name used by the "Types" relation.
                return "plPeriodicDimPaty";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPeriodicDimPatyDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPatyDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // Lazy creation, once per instance.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicDimPatyDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast to plPeriodicDimPatyDataObject.
        /// </summary>
        public virtual plPeriodicDimPatyDataObject this[int index]
        {
            get
            {
                return ((plPeriodicDimPatyDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add.
        /// </summary>
        public int Add(plPeriodicDimPatyDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Typed New.
        /// </summary>
        public plPeriodicDimPatyDataObject New()
        {
            return ((plPeriodicDimPatyDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Row ID, PemeID and PatyID; plPerIrregularWageCollection maps a PatyID property to the
        /// same column name.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // The join column for the "Types" relation.
            MetaData.FieldMappings.Add("PemeID", "plPemeID");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
        }

        /// <summary>
        /// Typed single search.
        /// </summary>
        public plPeriodicDimPatyDataObject Find(System.Predicate<plPeriodicDimPatyDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed multi search.
        /// </summary>
        public System.Collections.Generic.List<plPeriodicDimPatyDataObject> FindAll(System.Predicate<plPeriodicDimPatyDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPeriodicEmplPrg: a PediID, a DateFrom and DateTo pair, and a Percent
    /// value. It is the only class in this file that registers a decimal mapping.
    /// </summary>
    public class plPeriodicEmplPrgCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, filled on first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicEmplPrgDataObject> _View;

        public plPeriodicEmplPrgCollection() : 
                base(typeof(plPeriodicEmplPrgDataObject))
        {
        }

        public override string TableName
        {
            get
            {
                // Fixed table name.
                return "plPeriodicEmplPrg";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPeriodicEmplPrgDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicEmplPrgDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // Lazy view creation.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicEmplPrgDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast to plPeriodicEmplPrgDataObject.
        /// </summary>
        public virtual plPeriodicEmplPrgDataObject this[int index]
        {
            get
            {
                return ((plPeriodicEmplPrgDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add.
        /// </summary>
        public int Add(plPeriodicEmplPrgDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Typed New.
        /// </summary>
        public plPeriodicEmplPrgDataObject New()
        {
            return ((plPeriodicEmplPrgDataObject)(base.NewItem()));
        }

        /// <summary>
        /// The date pair and Percent are mapped like every other column; only Percent also gets an
        /// entry in DecimalMappings.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("PediID", "plPediID");
            MetaData.FieldMappings.Add("DateFrom", "plDateFrom");
            MetaData.FieldMappings.Add("DateTo", "plDateTo");
            // Registers a decimal mapping for Percent with the string passed as is; it is keyed by
            // the same property name as the field mapping on the next line, so a rename has to
            // change both keys together.
            MetaData.DecimalMappings.Add("Percent", "pl:#:fa");
            MetaData.FieldMappings.Add("Percent", "plPercent");
        }

        /// <summary>
        /// Typed single search.
        /// </summary>
        public plPeriodicEmplPrgDataObject Find(System.Predicate<plPeriodicEmplPrgDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed multi search.
        /// </summary>
        public System.Collections.Generic.List<plPeriodicEmplPrgDataObject> FindAll(System.Predicate<plPeriodicEmplPrgDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPeriodicExp with four mapped columns: row ID, LupeID, PediID and
    /// DomainExp.
    /// </summary>
    public class plPeriodicExpCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, filled on demand.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicExpDataObject> _View;

        public plPeriodicExpCollection() : 
                base(typeof(plPeriodicExpDataObject))
        {
        }

        public override string TableName
        {
            get
            {
                // Fixed table name.
                return "plPeriodicExp";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPeriodicExpDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicExpDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // Lazy view creation.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPeriodicExpDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast to plPeriodicExpDataObject.
        /// </summary>
        public virtual plPeriodicExpDataObject this[int index]
        {
            get
            {
                return ((plPeriodicExpDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add.
        /// </summary>
        public int Add(plPeriodicExpDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Typed New.
        /// </summary>
        public plPeriodicExpDataObject New()
        {
            return ((plPeriodicExpDataObject)(base.NewItem()));
        }

        /// <summary>
        /// No relations or flags here, only the four field mappings.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("LupeID", "plLupeID");
            MetaData.FieldMappings.Add("PediID", "plPediID");
            MetaData.FieldMappings.Add("DomainExp", "plDomainExp");
        }

        /// <summary>
        /// Typed single search.
        /// </summary>
        public plPeriodicExpDataObject Find(System.Predicate<plPeriodicExpDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed multi search.
        /// </summary>
        public System.Collections.Generic.List<plPeriodicExpDataObject> FindAll(System.Predicate<plPeriodicExpDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPerIrregularWage with ten mapped columns, several of them ID columns
    /// such as PatyID and PaprID that share names with columns of the dimension tables above. No
    /// lookup relation is declared, so this metadata does not describe a join for them.
    /// </summary>
    public class plPerIrregularWageCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, filled on first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPerIrregularWageDataObject> _View;

        public plPerIrregularWageCollection() : 
                base(typeof(plPerIrregularWageDataObject))
        {
        }

        public override string TableName
        {
            get
            {
                // Fixed table name.
                return "plPerIrregularWage";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPerIrregularWageDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPerIrregularWageDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // Lazy view creation.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPerIrregularWageDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast to plPerIrregularWageDataObject.
        /// </summary>
        public virtual plPerIrregularWageDataObject this[int index]
        {
            get
            {
                return ((plPerIrregularWageDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add.
        /// </summary>
        public int Add(plPerIrregularWageDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Typed New.
        /// </summary>
        public plPerIrregularWageDataObject New()
        {
            return ((plPerIrregularWageDataObject)(base.NewItem()));
        }

        /// <summary>
        /// The same "pl" prefix rule applies to all ten entries, including the mixed-case
        /// "FideIDHist" to "plFideIDHist".
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
            MetaData.FieldMappings.Add("PaprID", "plPaprID");
            MetaData.FieldMappings.Add("Attempt", "plAttempt");
            MetaData.FieldMappings.Add("CalcBase", "plCalcBase");
            MetaData.FieldMappings.Add("CurrID", "plCurrID");
            MetaData.FieldMappings.Add("FideIDHist", "plFideIDHist");
            MetaData.FieldMappings.Add("SciiID", "plSciiID");
            MetaData.FieldMappings.Add("PediID", "plPediID");
        }

        /// <summary>
        /// Typed single search.
        /// </summary>
        public plPerIrregularWageDataObject Find(System.Predicate<plPerIrregularWageDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed multi search.
        /// </summary>
        public System.Collections.Generic.List<plPerIrregularWageDataObject> FindAll(System.Predicate<plPerIrregularWageDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPerson, the largest mapping in this file. Like
    /// plPeriodicDimensionCollection it exposes a typed DataContext and a "Signature" flag, and it
    /// declares one relation, to the historic table.
    /// </summary>
    public class plPersonCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, filled on demand.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPersonDataObject> _View;

        public plPersonCollection() : 
                base(typeof(plPersonDataObject))
        {
        }

        /// <summary>
        /// Casts DataObjectContext to plPersonDataContext; null stays null and any other context
        /// type throws.
        /// </summary>
        public virtual Britetor.Data.Structure.plPersonDataContext DataContext
        {
            get
            {
                return ((Britetor.Data.Structure.plPersonDataContext)(DataObjectContext));
            }
        }

        public override string TableName
        {
            get
            {
                // Fixed table name.
                return "plPerson";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPersonDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPersonDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // Lazy view creation.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPersonDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast to plPersonDataObject.
        /// </summary>
        public virtual plPersonDataObject this[int index]
        {
            get
            {
                return ((plPersonDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add.
        /// </summary>
        public int Add(plPersonDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Typed New.
        /// </summary>
        public plPersonDataObject New()
        {
            return ((plPersonDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Maps identity, address, contact and family-name properties one to one under the "pl"
        /// rule, then adds one relation and the signature flag.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Name", "plName");
            MetaData.FieldMappings.Add("Surname", "plSurname");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("PrefID", "plPrefID");
            MetaData.FieldMappings.Add("CntrID", "plCntrID");
            MetaData.FieldMappings.Add("RegnID", "plRegnID");
            MetaData.FieldMappings.Add("TIN", "plTIN");
            MetaData.FieldMappings.Add("TaxoID", "plTaxoID");
            MetaData.FieldMappings.Add("IdentityCardID", "plIdentityCardID");
            MetaData.FieldMappings.Add("IdentityIssueAuth", "plIdentityIssueAuth");
            MetaData.FieldMappings.Add("IdentityIssueDate", "plIdentityIssueDate");
            MetaData.FieldMappings.Add("FathersName", "plFathersName");
            MetaData.FieldMappings.Add("Spousename", "plSpousename");
            MetaData.FieldMappings.Add("MaidenName", "plMaidenName");
            MetaData.FieldMappings.Add("BirthPlace", "plBirthPlace");
            MetaData.FieldMappings.Add("Birthday", "plBirthday");
            MetaData.FieldMappings.Add("MothersName", "plMothersName");
            MetaData.FieldMappings.Add("PassportID", "plPassportID");
            MetaData.FieldMappings.Add("PassportIssueAuth", "plPassportIssueAuth");
            MetaData.FieldMappings.Add("PassportIssueDate", "plPassportIssueDate");
            MetaData.FieldMappings.Add("Street", "plStreet");
            MetaData.FieldMappings.Add("StreetNumber", "plStreetNumber");
            MetaData.FieldMappings.Add("PostalCode", "plPostalCode");
            MetaData.FieldMappings.Add("Phone1", "plPhone1");
            MetaData.FieldMappings.Add("Phone2", "plPhone2");
            MetaData.FieldMappings.Add("CellPhone", "plCellPhone");
            MetaData.FieldMappings.Add("Email", "plEmail");
            MetaData.FieldMappings.Add("Fax", "plFax");
            MetaData.FieldMappings.Add("Gender", "plGender");
            MetaData.FieldMappings.Add("NameDayID", "plNameDayID");
            MetaData.FieldMappings.Add("NatlID", "plNatlID");
            MetaData.FieldMappings.Add("CitzID", "plCitzID");
            MetaData.FieldMappings.Add("MaritalStatus", "plMaritalStatus");
            // Image is mapped like any other column; nothing in this metadata marks it as binary.
            MetaData.FieldMappings.Add("Image", "plImage");
            MetaData.FieldMappings.Add("MedrID", "plMedrID");
            MetaData.FieldMappings.Add("MothersSurname", "plMothersSurname");
            MetaData.FieldMappings.Add("FathersSurname", "plFathersSurname");
            MetaData.FieldMappings.Add("IdentityEndDate", "plIdentityEndDate");
            MetaData.FieldMappings.Add("ReportingLangID", "plReportingLangID");
            // "HistoricData" joins this table's plID to plEntityID in plHistoric;
            // plPeriodicDetCollection also maps an EntityID property to a column of that same
            // name.
            MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("HistoricData", "plHistoric", "plID", "plEntityID", (typeof(Britetor.Data.DataObjects.plHistoricCollection).AssemblyQualifiedName)));
            // Lists Surname before Name, the reverse of their mapping order; the flag keeps the
            // order written in this string.
            MetaData.ObjectScopedFlags.Add("Signature", "Surname;Name");
        }

        /// <summary>
        /// Typed single search.
        /// </summary>
        public plPersonDataObject Find(System.Predicate<plPersonDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed multi search.
        /// </summary>
        public System.Collections.Generic.List<plPersonDataObject> FindAll(System.Predicate<plPersonDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPointsDet with a typed DataContext and four mapped columns, including
    /// AdpoID, and no relations.
    /// </summary>
    public class plPointsDetCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, filled on first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPointsDetDataObject> _View;

        public plPointsDetCollection() : 
                base(typeof(plPointsDetDataObject))
        {
        }

        /// <summary>
        /// Casts DataObjectContext to plPointsDetDataContext; null passes through and any other
        /// context type throws.
        /// </summary>
        public virtual Britetor.Data.Structure.plPointsDetDataContext DataContext
        {
            get
            {
                return ((Britetor.Data.Structure.plPointsDetDataContext)(DataObjectContext));
            }
        }

        public override string TableName
        {
            get
            {
                // Fixed table name.
                return "plPointsDet";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPointsDetDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPointsDetDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // Lazy view creation.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPointsDetDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast to plPointsDetDataObject.
        /// </summary>
        public virtual plPointsDetDataObject this[int index]
        {
            get
            {
                return ((plPointsDetDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add.
        /// </summary>
        public int Add(plPointsDetDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Typed New.
        /// </summary>
        public plPointsDetDataObject New()
        {
            return ((plPointsDetDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Code and Description are mapped, but unlike plPeriodicDimensionCollection no signature
        /// flag is registered from them.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("AdpoID", "plAdpoID");
            MetaData.FieldMappings.Add("Code", "plCode");
        }

        /// <summary>
        /// Typed single search.
        /// </summary>
        public plPointsDetDataObject Find(System.Predicate<plPointsDetDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed multi search.
        /// </summary>
        public System.Collections.Generic.List<plPointsDetDataObject> FindAll(System.Predicate<plPointsDetDataObject> match)
        {
            return base.FindAll(match);
        }
    }

    /// <summary>
    /// Typed collection for plPublicCat with a typed DataContext, five mapped columns and one
    /// relation to the plCatDet table.
    /// </summary>
    public class plPublicCatCollection : DalreTix.Base.DataObjects.slDataObjectCollection
    {
        /// <summary>
        /// View field, filled on demand.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plPublicCatDataObject> _View;

        public plPublicCatCollection() : 
                base(typeof(plPublicCatDataObject))
        {
        }

        /// <summary>
        /// Casts DataObjectContext to plPublicCatDataContext; null stays null, any other context
        /// type throws.
        /// </summary>
        public virtual Britetor.Data.Structure.plPublicCatDataContext DataContext
        {
            get
            {
                return ((Britetor.Data.Structure.plPublicCatDataContext)(DataObjectContext));
            }
        }

        public override string TableName
        {
            get
            {
                // Fixed table name.
                return "plPublicCat";
            }
        }

        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plPublicCatDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plPublicCatDataObject> DefaultView
        {
            get
            {
                if ((_View == null))
                {
                    // Lazy view creation.
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plPublicCatDataObject>(this);
                }
                return _View;
            }
        }

        /// <summary>
        /// Cast to plPublicCatDataObject.
        /// </summary>
        public virtual plPublicCatDataObject this[int index]
        {
            get
            {
                return ((plPublicCatDataObject)(base[index]));
            }
        }

        /// <summary>
        /// Typed add.
        /// </summary>
        public int Add(plPublicCatDataObject value)
        {
            return base.AddItem(value);
        }

        /// <summary>
        /// Typed New.
        /// </summary>
        public plPublicCatDataObject New()
        {
            return ((plPublicCatDataObject)(base.NewItem()));
        }

        /// <summary>
        /// Five field mappings, including KnownFrom and Comments, followed by the single relation.
        /// </summary>
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
            MetaData.FieldMappings.Add("Comments", "plComments");
            // "CatDet" joins this table's plID to plCadeID in plCatDet, with the related
            // collection type given by its assembly-qualified name.
            MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("CatDet", "plCatDet", "plID", "plCadeID", (typeof(Britetor.Data.DataObjects.plCatDetCollection).AssemblyQualifiedName)));
        }

        /// <summary>
        /// Typed single search over plPublicCatDataObject items.
        /// </summary>
        public plPublicCatDataObject Find(System.Predicate<plPublicCatDataObject> match)
        {
            return base.Find(match);
        }

        /// <summary>
        /// Typed search returning every match as a List built by the base.
        /// </summary>
        public System.Collections.Generic.List<plPublicCatDataObject> FindAll(System.Predicate<plPublicCatDataObject> match)
        {
            return base.FindAll(match);
        }
    }
}
