/*
 * Binds the vlAPDCalcParams table to typed vlAPDCalcParamsDataObject items through the
 * slDataObjectCollection base. FillMetaData maps thirty-four properties, each to one column named
 * by the property with a pl prefix. The columns cover payment dates, user and company scope, ID
 * lists, flags and three sets of code columns, and the class declares no lookup relation or
 * Signature flag. The typed indexer, New, Find and FindAll call the base and cast its results.
 * DefaultView lazily wraps the collection in one cached view.
 */
namespace Britetor.Data.DataObjects {
    
    

    ///<summary>
    ///Collection' definition in table vlAPDCalcParams
    ///</summary>
    public partial class vlAPDCalcParamsCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Cached view for DefaultView; null until first read.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<vlAPDCalcParamsDataObject> _View;
        
        /// <summary>
        /// The base learns the item type here; the casts in the indexer and New depend on items
        /// being of that type.
        /// </summary>
        public vlAPDCalcParamsCollection() : 
                base(typeof(vlAPDCalcParamsDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.vlAPDCalcParamsDataContext DataContext {
            get {
                // A missing context comes back as null; a context of another type throws
                // InvalidCastException at this cast.
                return ((Britetor.Data.Structure.vlAPDCalcParamsDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // Table name for the base; all mapped columns below come from it.
                return "vlAPDCalcParams";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlAPDCalcParamsDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<vlAPDCalcParamsDataObject> DefaultView {
            get {
                // Only the first read constructs the view; every later read returns it again.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlAPDCalcParamsDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for vlAPDCalcParamsDataObject
        ///</summary>
        public virtual vlAPDCalcParamsDataObject this[int index] {
            get {
                // Casts the untyped base item to vlAPDCalcParamsDataObject.
                return ((vlAPDCalcParamsDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for vlAPDCalcParamsDataObject
        ///</summary>
        public int Add(vlAPDCalcParamsDataObject value) {
            // The base AddItem result is returned without change.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New vlAPDCalcParamsDataObject
        ///</summary>
        public new vlAPDCalcParamsDataObject New() {
            // Typed New on top of base.NewItem.
            return ((vlAPDCalcParamsDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            // Each property maps to its name with a pl prefix, e.g. PaymDateTo to plPaymDateTo;
            // nothing here reorders or renames beyond that prefix.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("PaymDateTo", "plPaymDateTo");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
            // Plural-named properties such as Companies, Sites and PeriIDs still map to one column
            // each; this class does not split or join their values.
            MetaData.FieldMappings.Add("Companies", "plCompanies");
            MetaData.FieldMappings.Add("Sites", "plSites");
            MetaData.FieldMappings.Add("StopDate", "plStopDate");
            MetaData.FieldMappings.Add("PaymDateFrom", "plPaymDateFrom");
            MetaData.FieldMappings.Add("PeriIDs", "plPeriIDs");
            MetaData.FieldMappings.Add("StatementType", "plStatementType");
            // DelExported and DelIDs map to separate columns; this class applies no rule linking
            // them.
            MetaData.FieldMappings.Add("DelExported", "plDelExported");
            MetaData.FieldMappings.Add("DelIDs", "plDelIDs");
            MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
            MetaData.FieldMappings.Add("PaymentArea", "plPaymentArea");
            MetaData.FieldMappings.Add("InstType", "plInstType");
            MetaData.FieldMappings.Add("Type", "plType");
            MetaData.FieldMappings.Add("Comments", "plComments");
            // RetroAsRegular, RetroNotPaymDate and ResetHistoric are plain mapped columns like the
            // rest, with no default values set here.
            MetaData.FieldMappings.Add("RetroAsRegular", "plRetroAsRegular");
            MetaData.FieldMappings.Add("RetroNotPaymDate", "plRetroNotPaymDate");
            MetaData.FieldMappings.Add("SubmissionDate", "plSubmissionDate");
            MetaData.FieldMappings.Add("ProjID", "plProjID");
            MetaData.FieldMappings.Add("IsBuilding", "plIsBuilding");
            MetaData.FieldMappings.Add("WadeIDs", "plWadeIDs");
            MetaData.FieldMappings.Add("ResetHistoric", "plResetHistoric");
            MetaData.FieldMappings.Add("EmplCategory", "plEmplCategory");
            // The ContCode, EmploymentCodeFlt and PersonCodeFlt groups each come as a base
            // property plus From and To properties, each mapped to its own column; nothing in this
            // class checks them against one another.
            MetaData.FieldMappings.Add("ContCodeFrom", "plContCodeFrom");
            MetaData.FieldMappings.Add("ContCodes", "plContCodes");
            MetaData.FieldMappings.Add("ContCodeTo", "plContCodeTo");
            MetaData.FieldMappings.Add("EmploymentCodeFlt", "plEmploymentCodeFlt");
            MetaData.FieldMappings.Add("EmploymentCodeFltFrom", "plEmploymentCodeFltFrom");
            MetaData.FieldMappings.Add("EmploymentCodeFltTo", "plEmploymentCodeFltTo");
            MetaData.FieldMappings.Add("PersonCodeFlt", "plPersonCodeFlt");
            MetaData.FieldMappings.Add("PersonCodeFltFrom", "plPersonCodeFltFrom");
            MetaData.FieldMappings.Add("PersonCodeFltTo", "plPersonCodeFltTo");
        }
        
        ///<summary>
        /// Find for vlAPDCalcParamsDataObject
        ///</summary>
        public new vlAPDCalcParamsDataObject Find(System.Predicate<vlAPDCalcParamsDataObject> match) {
            // Forwards the typed predicate to the generic base Find.
            return base.Find<vlAPDCalcParamsDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for vlAPDCalcParamsDataObject
        ///</summary>
        public new System.Collections.Generic.List<vlAPDCalcParamsDataObject> FindAll(System.Predicate<vlAPDCalcParamsDataObject> match) {
            // Forwards the typed predicate to the generic base FindAll and returns its typed List.
            return base.FindAll<vlAPDCalcParamsDataObject>(match);
        }
    }

}
