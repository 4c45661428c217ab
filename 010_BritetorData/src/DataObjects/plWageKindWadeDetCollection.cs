/*
 * Binds the plWageKindWadeDet table to typed plWageKindWadeDetDataObject items through the
 * slDataObjectCollection base. plWageKindCollection uses it as the target type of its
 * WageDefinitionLines relation. Its rows join to plWageKind through the plWakiID column, which
 * this class maps to WakiID. Unlike the other collections here, it declares no typed DataContext
 * and no Signature flag. Every typed member forwards to the base and casts.
 */
namespace Britetor.Data.DataObjects {
    
    

    ///<summary>
    ///Definition of the wages collection
    ///</summary>
    public partial class plWageKindWadeDetCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Holds the DefaultView instance once it is first built; null before that.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plWageKindWadeDetDataObject> _View;
        
        /// <summary>
        /// Registers the item type with the base; the casts below rely on it.
        /// </summary>
        public plWageKindWadeDetCollection() : 
                base(typeof(plWageKindWadeDetDataObject)) {
        }
        
        public override string TableName {
            get {
                // Table name that plWageKindCollection also names in its lookup relation, so the
                // two strings have to agree.
                return "plWageKindWadeDet";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plWageKindWadeDetDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plWageKindWadeDetDataObject> DefaultView {
            get {
                // Only the first read constructs the view; later reads return the cached one.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plWageKindWadeDetDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for plWageKindWadeDetDataObject
        ///</summary>
        public virtual plWageKindWadeDetDataObject this[int index] {
            get {
                // Casts the base item; an item of another type throws InvalidCastException.
                return ((plWageKindWadeDetDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for plWageKindWadeDetDataObject
        ///</summary>
        public int Add(plWageKindWadeDetDataObject value) {
            // Returns the base AddItem result untouched.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New plWageKindWadeDetDataObject
        ///</summary>
        public new plWageKindWadeDetDataObject New() {
            // Typed wrapper over base.NewItem.
            return ((plWageKindWadeDetDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            MetaData.FieldMappings.Add("ID", "plID");
            // WakiID maps to plWakiID, the column that the WageDefinitionLines relation in
            // plWageKindCollection joins to plWageKind's plID.
            MetaData.FieldMappings.Add("WakiID", "plWakiID");
            MetaData.FieldMappings.Add("WadeID", "plWadeID");
            // Linenum maps to plLinenum, and the two Right flags map to their pl-prefixed columns.
            MetaData.FieldMappings.Add("Linenum", "plLinenum");
            MetaData.FieldMappings.Add("RightForEEE", "plRightForEEE");
            MetaData.FieldMappings.Add("RightForPensReduct", "plRightForPensReduct");
        }
        
        ///<summary>
        /// Find for plWageKindWadeDetDataObject
        ///</summary>
        public new plWageKindWadeDetDataObject Find(System.Predicate<plWageKindWadeDetDataObject> match) {
            // Typed Find that forwards to the generic base version.
            return base.Find<plWageKindWadeDetDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for plWageKindWadeDetDataObject
        ///</summary>
        public new System.Collections.Generic.List<plWageKindWadeDetDataObject> FindAll(System.Predicate<plWageKindWadeDetDataObject> match) {
            // Typed FindAll that forwards to the generic base version.
            return base.FindAll<plWageKindWadeDetDataObject>(match);
        }
    }

}
