/*
 * Binds the plWageDef table to typed plWageDefDataObject items on top of the shared
 * slDataObjectCollection base. The constructor gives the base the item type. TableName and
 * FillMetaData give it the table and the property-to-column map. The indexer, New, Find and
 * FindAll each call a base member and cast or type its result, so items are stored and searched in
 * the base class, and this class only narrows types. DefaultView adds one cached binding view over
 * the same items.
 */
namespace Britetor.Data.DataObjects {
    
    

    ///<summary>
    ///Definition of the wages collection
    ///</summary>
    public partial class plWageDefCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Backing field for DefaultView; it stays null until that getter first runs and from then
        /// on holds the single view built over this collection.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plWageDefDataObject> _View;
        
        /// <summary>
        /// The item type goes to the base class; New and the indexer cast what the base returns to
        /// plWageDefDataObject, so an item of any other type makes those casts throw
        /// InvalidCastException.
        /// </summary>
        public plWageDefCollection() : 
                base(typeof(plWageDefDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.plWageDefDataContext DataContext {
            get {
                // Hides the base DataContext with a typed one; the explicit cast yields null when
                // no context is set and throws InvalidCastException when a context of another type
                // is attached.
                return ((Britetor.Data.Structure.plWageDefDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // Fixed table name reported to the base; the column names registered in
                // FillMetaData are columns of this table.
                return "plWageDef";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plWageDefDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plWageDefDataObject> DefaultView {
            get {
                // Lazy creation: the first read builds the view over this collection, and every
                // later read returns that same instance, so all callers share one view.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plWageDefDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for plWageDefDataObject
        ///</summary>
        public virtual plWageDefDataObject this[int index] {
            get {
                // Casts the untyped base item back to plWageDefDataObject.
                return ((plWageDefDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for plWageDefDataObject
        ///</summary>
        public int Add(plWageDefDataObject value) {
            // Passes through, unchanged, whatever int the base AddItem returns.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New plWageDefDataObject
        ///</summary>
        public new plWageDefDataObject New() {
            // Hides the base New so callers get a typed object; base.NewItem produces the item and
            // this line only casts it.
            return ((plWageDefDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            // Each entry pairs a property name with a column name, here always the property name
            // with a pl prefix, e.g. Code maps to plCode and FideIDHis to plFideIDHis.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("FideIDHours", "plFideIDHours");
            MetaData.FieldMappings.Add("FideIDDays", "plFideIDDays");
            MetaData.FieldMappings.Add("FideIDMoney", "plFideIDMoney");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            MetaData.FieldMappings.Add("SharedWages", "plSharedWages");
            MetaData.FieldMappings.Add("FideIDFromDate", "plFideIDFromDate");
            MetaData.FieldMappings.Add("FideIDToDate", "plFideIDToDate");
            MetaData.FieldMappings.Add("IsSystem", "plIsSystem");
            MetaData.FieldMappings.Add("WithoutCharges", "plWithoutCharges");
            MetaData.FieldMappings.Add("FideIDHis", "plFideIDHis");
            // Signature flag whose value is a semicolon-separated list of two property names, Code
            // and Description, both of which are mapped above.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }
        
        ///<summary>
        /// Find for plWageDefDataObject
        ///</summary>
        public new plWageDefDataObject Find(System.Predicate<plWageDefDataObject> match) {
            // Hides the untyped Find and forwards the typed predicate to the generic base version.
            return base.Find<plWageDefDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for plWageDefDataObject
        ///</summary>
        public new System.Collections.Generic.List<plWageDefDataObject> FindAll(System.Predicate<plWageDefDataObject> match) {
            // Same forwarding for FindAll; the caller gets a List typed to plWageDefDataObject.
            return base.FindAll<plWageDefDataObject>(match);
        }
    }

}
