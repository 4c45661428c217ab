/*
 * Binds the vlBalanceForwardParams table to typed vlBalanceForwardParamsDataObject items through
 * the slDataObjectCollection base. FillMetaData maps seven properties, ID, Year, UserID, WrpsID
 * and three employee code properties, to pl-prefixed columns, with no lookup relation or Signature
 * flag. The typed indexer, New, Find and FindAll forward to the base and cast, so items live and
 * are searched in the base class. DefaultView builds one cached view on first read.
 */
namespace Britetor.Data.DataObjects {
    
    

    ///<summary>
    ///Collection' definition in table vlBalanceForwardParams
    ///</summary>
    public partial class vlBalanceForwardParamsCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Backing field for DefaultView; null until the first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<vlBalanceForwardParamsDataObject> _View;
        
        /// <summary>
        /// Gives the base the item type; the indexer and New cast to it.
        /// </summary>
        public vlBalanceForwardParamsCollection() : 
                base(typeof(vlBalanceForwardParamsDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.vlBalanceForwardParamsDataContext DataContext {
            get {
                // Yields null with no context attached and throws InvalidCastException when the
                // context is not a vlBalanceForwardParamsDataContext.
                return ((Britetor.Data.Structure.vlBalanceForwardParamsDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // Table name for the base; the columns below belong to this table.
                return "vlBalanceForwardParams";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlBalanceForwardParamsDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<vlBalanceForwardParamsDataObject> DefaultView {
            get {
                // Only the first read builds the view; later reads return it unchanged.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlBalanceForwardParamsDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for vlBalanceForwardParamsDataObject
        ///</summary>
        public virtual vlBalanceForwardParamsDataObject this[int index] {
            get {
                // Casts the base item; an item of another type throws InvalidCastException.
                return ((vlBalanceForwardParamsDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for vlBalanceForwardParamsDataObject
        ///</summary>
        public int Add(vlBalanceForwardParamsDataObject value) {
            // Returns the base AddItem result as is.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New vlBalanceForwardParamsDataObject
        ///</summary>
        public new vlBalanceForwardParamsDataObject New() {
            // Typed New over base.NewItem.
            return ((vlBalanceForwardParamsDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            // Property names map to the same names with a pl prefix, e.g. Year to plYear.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Year", "plYear");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
            // EmplCodes, EmplCodeFrom and EmplCodeTo map to three separate columns, and nothing in
            // this class checks them against each other.
            MetaData.FieldMappings.Add("EmplCodes", "plEmplCodes");
            MetaData.FieldMappings.Add("EmplCodeFrom", "plEmplCodeFrom");
            MetaData.FieldMappings.Add("EmplCodeTo", "plEmplCodeTo");
        }
        
        ///<summary>
        /// Find for vlBalanceForwardParamsDataObject
        ///</summary>
        public new vlBalanceForwardParamsDataObject Find(System.Predicate<vlBalanceForwardParamsDataObject> match) {
            // Typed Find forwarding to the generic base version.
            return base.Find<vlBalanceForwardParamsDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for vlBalanceForwardParamsDataObject
        ///</summary>
        public new System.Collections.Generic.List<vlBalanceForwardParamsDataObject> FindAll(System.Predicate<vlBalanceForwardParamsDataObject> match) {
            // Typed FindAll forwarding to the generic base version.
            return base.FindAll<vlBalanceForwardParamsDataObject>(match);
        }
    }

}
