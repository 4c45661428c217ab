/*
 * Binds the vlAbsCatPayParams table to typed vlAbsCatPayParamsDataObject items through the
 * slDataObjectCollection base. FillMetaData maps seventeen properties to pl-prefixed columns and
 * declares a Categories lookup relation to the vlAbsCatPayCategories table. That relation pairs
 * this table's plID with plAbsCPayID and names vlAbsCatPayCategoriesCollection as the child
 * collection type, and that class maps plAbsCPayID to AbsCPayID. The typed indexer, New, Find and
 * FindAll delegate to the base and cast its results. DefaultView lazily keeps one view.
 */
namespace Britetor.Data.DataObjects {
    
    

    ///<summary>
    ///Collection' definition in table vlAbsCatPayParams
    ///</summary>
    public partial class vlAbsCatPayParamsCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Null until DefaultView first runs; after that it holds the shared view.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<vlAbsCatPayParamsDataObject> _View;
        
        /// <summary>
        /// Item type registered with the base; the indexer and New cast to it.
        /// </summary>
        public vlAbsCatPayParamsCollection() : 
                base(typeof(vlAbsCatPayParamsDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.vlAbsCatPayParamsDataContext DataContext {
            get {
                // The explicit cast returns null when no context is attached and throws
                // InvalidCastException for a context of another type.
                return ((Britetor.Data.Structure.vlAbsCatPayParamsDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // Table name used with the columns mapped below.
                return "vlAbsCatPayParams";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlAbsCatPayParamsDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<vlAbsCatPayParamsDataObject> DefaultView {
            get {
                // Creates the view on the first read and returns that same view on every later
                // read.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlAbsCatPayParamsDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for vlAbsCatPayParamsDataObject
        ///</summary>
        public virtual vlAbsCatPayParamsDataObject this[int index] {
            get {
                // Narrows the base item to vlAbsCatPayParamsDataObject.
                return ((vlAbsCatPayParamsDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for vlAbsCatPayParamsDataObject
        ///</summary>
        public int Add(vlAbsCatPayParamsDataObject value) {
            // The base AddItem result, passed through unchanged.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New vlAbsCatPayParamsDataObject
        ///</summary>
        public new vlAbsCatPayParamsDataObject New() {
            // Typed New; base.NewItem creates the object.
            return ((vlAbsCatPayParamsDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            // Each property maps to the pl-prefixed column of the same name, e.g. CompKind to
            // plCompKind and BalToPay to plBalToPay.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompKind", "plCompKind");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("WrkpID", "plWrkpID");
            MetaData.FieldMappings.Add("Balance", "plBalance");
            MetaData.FieldMappings.Add("BalToPay", "plBalToPay");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            // EndDate, StartDate and HireDate are separate columns; no ordering between the dates
            // is enforced in this class.
            MetaData.FieldMappings.Add("EndDate", "plEndDate");
            MetaData.FieldMappings.Add("Reason", "plReason");
            MetaData.FieldMappings.Add("CalcGifts", "plCalcGifts");
            MetaData.FieldMappings.Add("StartDate", "plStartDate");
            MetaData.FieldMappings.Add("HireDate", "plHireDate");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            // KeepWork is the last column mapping; the Categories relation added next casts
            // LookupRelations to Collection<LookupRelation>, which throws InvalidCastException if
            // the base exposes another type.
            MetaData.FieldMappings.Add("KeepWork", "plKeepWork");
            ((System.Collections.ObjectModel.Collection<DalreTix.Base.DataObjects.LookupRelation>)(MetaData.LookupRelations)).Add(new DalreTix.Base.DataObjects.LookupRelation("Categories", "vlAbsCatPayCategories", "plID", "plAbsCPayID", typeof(vlAbsCatPayCategoriesCollection).AssemblyQualifiedName));
        }
        
        ///<summary>
        /// Find for vlAbsCatPayParamsDataObject
        ///</summary>
        public new vlAbsCatPayParamsDataObject Find(System.Predicate<vlAbsCatPayParamsDataObject> match) {
            // Forwards the typed predicate to the generic base Find.
            return base.Find<vlAbsCatPayParamsDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for vlAbsCatPayParamsDataObject
        ///</summary>
        public new System.Collections.Generic.List<vlAbsCatPayParamsDataObject> FindAll(System.Predicate<vlAbsCatPayParamsDataObject> match) {
            // Forwards the typed predicate to the generic base FindAll and returns its typed List.
            return base.FindAll<vlAbsCatPayParamsDataObject>(match);
        }
    }

}
