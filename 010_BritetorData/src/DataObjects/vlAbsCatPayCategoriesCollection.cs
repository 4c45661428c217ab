/*
 * Binds the vlAbsCatPayCategories table to typed vlAbsCatPayCategoriesDataObject items through the
 * slDataObjectCollection base. vlAbsCatPayParamsCollection names this class in its Categories
 * lookup relation. That relation joins the parent's plID to this table's plAbsCPayID, which this
 * class maps to AbsCPayID. FillMetaData maps six properties and adds no relation or flag of its
 * own. Typed members forward to the base and cast.
 */
namespace Britetor.Data.DataObjects {
    
    

    ///<summary>
    ///Collection' definition in table vlAbsCatPayCategories
    ///</summary>
    public partial class vlAbsCatPayCategoriesCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Cached view; null until DefaultView is first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<vlAbsCatPayCategoriesDataObject> _View;
        
        /// <summary>
        /// Gives the base the item type that the indexer and New cast to.
        /// </summary>
        public vlAbsCatPayCategoriesCollection() : 
                base(typeof(vlAbsCatPayCategoriesDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.vlAbsCatPayCategoriesDataContext DataContext {
            get {
                // Null for a missing context; InvalidCastException for a context of another type.
                return ((Britetor.Data.Structure.vlAbsCatPayCategoriesDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // This name matches the table named in the Categories relation of
                // vlAbsCatPayParamsCollection, so the two strings have to agree.
                return "vlAbsCatPayCategories";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlAbsCatPayCategoriesDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<vlAbsCatPayCategoriesDataObject> DefaultView {
            get {
                // Built on the first read only; later reads reuse the same view.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlAbsCatPayCategoriesDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for vlAbsCatPayCategoriesDataObject
        ///</summary>
        public virtual vlAbsCatPayCategoriesDataObject this[int index] {
            get {
                // Casts the base item; an item of another type throws InvalidCastException.
                return ((vlAbsCatPayCategoriesDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for vlAbsCatPayCategoriesDataObject
        ///</summary>
        public int Add(vlAbsCatPayCategoriesDataObject value) {
            // Returns the base AddItem result unchanged.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New vlAbsCatPayCategoriesDataObject
        ///</summary>
        public new vlAbsCatPayCategoriesDataObject New() {
            // Typed New wrapping base.NewItem.
            return ((vlAbsCatPayCategoriesDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            MetaData.FieldMappings.Add("ID", "plID");
            // AbsCPayID maps to plAbsCPayID, the column the Categories relation joins to the
            // parent's plID.
            MetaData.FieldMappings.Add("AbsCPayID", "plAbsCPayID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            // Selected and AbsCatID map to their own pl-prefixed columns; this class sets no value
            // for either.
            MetaData.FieldMappings.Add("Selected", "plSelected");
            MetaData.FieldMappings.Add("AbsCatID", "plAbsCatID");
        }
        
        ///<summary>
        /// Find for vlAbsCatPayCategoriesDataObject
        ///</summary>
        public new vlAbsCatPayCategoriesDataObject Find(System.Predicate<vlAbsCatPayCategoriesDataObject> match) {
            // Forwards the typed predicate to the generic base Find.
            return base.Find<vlAbsCatPayCategoriesDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for vlAbsCatPayCategoriesDataObject
        ///</summary>
        public new System.Collections.Generic.List<vlAbsCatPayCategoriesDataObject> FindAll(System.Predicate<vlAbsCatPayCategoriesDataObject> match) {
            // Forwards the typed predicate to the generic base FindAll.
            return base.FindAll<vlAbsCatPayCategoriesDataObject>(match);
        }
    }

}
