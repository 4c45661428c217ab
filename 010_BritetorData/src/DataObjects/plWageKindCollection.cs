/*
 * Binds the plWageKind table to typed plWageKindDataObject items through the
 * slDataObjectCollection base, in the same pattern as the other collections here. FillMetaData
 * maps eleven properties to pl-prefixed columns and also declares a WageDefinitionLines lookup
 * relation. That relation points at the plWageKindWadeDet table and pairs this table's plID with
 * that table's plWakiID, the column that plWageKindWadeDetCollection maps to its WakiID property.
 * Typed members call base members and cast, so storage, creation and searching stay in the base
 * class.
 */
namespace Britetor.Data.DataObjects {
    using System;
    
    

    ///<summary>
    ///Definition of the wages collection
    ///</summary>
    public partial class plWageKindCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Null until DefaultView is first read; afterwards it holds the one view that DefaultView
        /// returns on every read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plWageKindDataObject> _View;
        
        /// <summary>
        /// Hands the item type to the base; the casts in the indexer and New assume the base
        /// returns items of exactly this type.
        /// </summary>
        public plWageKindCollection() : 
                base(typeof(plWageKindDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.plWageKindDataContext DataContext {
            get {
                // The cast gives null when the base has no context and throws InvalidCastException
                // when the attached context is not a plWageKindDataContext.
                return ((Britetor.Data.Structure.plWageKindDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // Table name used together with the column names below.
                return "plWageKind";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plWageKindDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plWageKindDataObject> DefaultView {
            get {
                // Builds the view on first use only; later reads reuse it, so every binding works
                // on the same view object.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plWageKindDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for plWageKindDataObject
        ///</summary>
        public virtual plWageKindDataObject this[int index] {
            get {
                // Narrowing cast of the base item; an item of another type throws
                // InvalidCastException here.
                return ((plWageKindDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for plWageKindDataObject
        ///</summary>
        public int Add(plWageKindDataObject value) {
            // Returns the base AddItem result as is.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New plWageKindDataObject
        ///</summary>
        public new plWageKindDataObject New() {
            // Typed replacement for the base New; creation happens in base.NewItem.
            return ((plWageKindDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            // Property-to-column pairs, each column being the property name with a pl prefix, e.g.
            // SciiID to plSciiID.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("SciiID", "plSciiID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            MetaData.FieldMappings.Add("OrderPerInst", "plOrderPerInst");
            MetaData.FieldMappings.Add("PemeID", "plPemeID");
            MetaData.FieldMappings.Add("Institution", "plInstitution");
            MetaData.FieldMappings.Add("WagesTable", "plWagesTable");
            MetaData.FieldMappings.Add("LawProv", "plLawProv");
            ((System.Collections.ObjectModel.Collection<DalreTix.Base.DataObjects.LookupRelation>)(MetaData.LookupRelations)).Add(new DalreTix.Base.DataObjects.LookupRelation("WageDefinitionLines", "plWageKindWadeDet", "plID", "plWakiID", typeof(plWageKindWadeDetCollection).AssemblyQualifiedName));
            // The statement before this one casts LookupRelations to Collection<LookupRelation> to
            // reach Add, and that cast throws InvalidCastException if the base exposes another
            // type; this line then flags Signature with the property names Code and Description.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }
        
        ///<summary>
        /// Find for plWageKindDataObject
        ///</summary>
        public new plWageKindDataObject Find(System.Predicate<plWageKindDataObject> match) {
            // Forwards the typed predicate to the generic base Find.
            return base.Find<plWageKindDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for plWageKindDataObject
        ///</summary>
        public new System.Collections.Generic.List<plWageKindDataObject> FindAll(System.Predicate<plWageKindDataObject> match) {
            // Forwards to the generic base FindAll and returns its typed List.
            return base.FindAll<plWageKindDataObject>(match);
        }
    }

}
