/*
 * Binds the plWageLevels table to typed plWageLevelsDataObject items through the
 * slDataObjectCollection base. FillMetaData maps five properties to pl-prefixed columns and adds a
 * Levels lookup relation to the plLevelsDet table that pairs plID with plWaleID, with
 * plLevelsDetCollection as the collection type. The typed indexer, New, Find and FindAll delegate
 * to the base and cast. DefaultView lazily wraps the collection in one shared view.
 */
namespace Britetor.Data.DataObjects {
    using System;
    
    

    ///<summary>
    ///Definition of the wage levels collection
    ///</summary>
    public partial class plWageLevelsCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Cached view behind DefaultView; null until the first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plWageLevelsDataObject> _View;
        
        /// <summary>
        /// Tells the base which item type this collection holds; the indexer and New cast to that
        /// same type.
        /// </summary>
        public plWageLevelsCollection() : 
                base(typeof(plWageLevelsDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.plWageLevelsDataContext DataContext {
            get {
                // Null if no context is attached; InvalidCastException if the attached context is
                // not a plWageLevelsDataContext.
                return ((Britetor.Data.Structure.plWageLevelsDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // Table whose columns the mappings below name.
                return "plWageLevels";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plWageLevelsDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plWageLevelsDataObject> DefaultView {
            get {
                // Creates the view on the first read only, so repeated reads hand out the same
                // object.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plWageLevelsDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for plWageLevelsDataObject
        ///</summary>
        public virtual plWageLevelsDataObject this[int index] {
            get {
                // Narrows the base item to plWageLevelsDataObject.
                return ((plWageLevelsDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for plWageLevelsDataObject
        ///</summary>
        public int Add(plWageLevelsDataObject value) {
            // Result of base AddItem, returned unchanged.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New plWageLevelsDataObject
        ///</summary>
        public new plWageLevelsDataObject New() {
            // Typed New built on base.NewItem.
            return ((plWageLevelsDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            // Each property maps to the same name with a pl prefix, e.g. KnownFrom to plKnownFrom.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
            // Last column mapping; the Levels relation added next casts LookupRelations to
            // Collection<LookupRelation>, which throws InvalidCastException if the base exposes
            // another type.
            MetaData.FieldMappings.Add("Comments", "plComments");
            ((System.Collections.ObjectModel.Collection<DalreTix.Base.DataObjects.LookupRelation>)(MetaData.LookupRelations)).Add(new DalreTix.Base.DataObjects.LookupRelation("Levels", "plLevelsDet", "plID", "plWaleID", typeof(plLevelsDetCollection).AssemblyQualifiedName));
        }
        
        ///<summary>
        /// Find for plWageLevelsDataObject
        ///</summary>
        public new plWageLevelsDataObject Find(System.Predicate<plWageLevelsDataObject> match) {
            // Forwards the typed predicate to the generic base Find.
            return base.Find<plWageLevelsDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for plWageLevelsDataObject
        ///</summary>
        public new System.Collections.Generic.List<plWageLevelsDataObject> FindAll(System.Predicate<plWageLevelsDataObject> match) {
            // Forwards the typed predicate to the generic base FindAll.
            return base.FindAll<plWageLevelsDataObject>(match);
        }
    }

}
