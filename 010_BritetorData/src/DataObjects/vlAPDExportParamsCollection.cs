/*
 * Binds the vlAPDExportParams table to typed vlAPDExportParamsDataObject items through the
 * slDataObjectCollection base. FillMetaData maps fifteen properties to pl-prefixed columns, among
 * them FilePath, ExportType, HeaderID, PeriID and three sets of code columns, with no lookup
 * relation or Signature flag. The typed indexer, New, Find and FindAll forward to the base and
 * cast their results, so creation and searching happen there. DefaultView caches one binding view
 * over the collection after its first read.
 */
namespace Britetor.Data.DataObjects {
    
    

    ///<summary>
    ///Collection' definition in table vlAPDExportParams
    ///</summary>
    public partial class vlAPDExportParamsCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Holds the DefaultView instance after the first read; null before.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<vlAPDExportParamsDataObject> _View;
        
        /// <summary>
        /// Item type for the base; the indexer and New cast to the same type.
        /// </summary>
        public vlAPDExportParamsCollection() : 
                base(typeof(vlAPDExportParamsDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.vlAPDExportParamsDataContext DataContext {
            get {
                // The cast yields null without a context and throws InvalidCastException for a
                // context that is not a vlAPDExportParamsDataContext.
                return ((Britetor.Data.Structure.vlAPDExportParamsDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // Table that the mapped columns below belong to.
                return "vlAPDExportParams";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlAPDExportParamsDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<vlAPDExportParamsDataObject> DefaultView {
            get {
                // First read creates the view; the same instance is returned afterwards.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlAPDExportParamsDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for vlAPDExportParamsDataObject
        ///</summary>
        public virtual vlAPDExportParamsDataObject this[int index] {
            get {
                // Narrowing cast; an item of another type throws InvalidCastException.
                return ((vlAPDExportParamsDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for vlAPDExportParamsDataObject
        ///</summary>
        public int Add(vlAPDExportParamsDataObject value) {
            // Passes back the base AddItem result.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New vlAPDExportParamsDataObject
        ///</summary>
        public new vlAPDExportParamsDataObject New() {
            // Typed New; base.NewItem does the creating.
            return ((vlAPDExportParamsDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            // Property names map to pl-prefixed columns, e.g. FilePath to plFilePath.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Sites", "plSites");
            MetaData.FieldMappings.Add("Companies", "plCompanies");
            MetaData.FieldMappings.Add("FilePath", "plFilePath");
            MetaData.FieldMappings.Add("ExportType", "plExportType");
            // The PersonCodeFlt and EmploymentCodeFlt groups each have a base, From and To
            // property, and each maps to its own column with no cross-check here.
            MetaData.FieldMappings.Add("PersonCodeFlt", "plPersonCodeFlt");
            MetaData.FieldMappings.Add("PersonCodeFltFrom", "plPersonCodeFltFrom");
            MetaData.FieldMappings.Add("PersonCodeFltTo", "plPersonCodeFltTo");
            MetaData.FieldMappings.Add("EmploymentCodeFlt", "plEmploymentCodeFlt");
            MetaData.FieldMappings.Add("EmploymentCodeFltFrom", "plEmploymentCodeFltFrom");
            MetaData.FieldMappings.Add("EmploymentCodeFltTo", "plEmploymentCodeFltTo");
            // HeaderID, SubmissionDate, StatementType and PeriID are single mapped columns; PeriID
            // is one value, unlike the PeriIDs column mapped by vlAPDCalcParamsCollection.
            MetaData.FieldMappings.Add("HeaderID", "plHeaderID");
            MetaData.FieldMappings.Add("SubmissionDate", "plSubmissionDate");
            MetaData.FieldMappings.Add("StatementType", "plStatementType");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
        }
        
        ///<summary>
        /// Find for vlAPDExportParamsDataObject
        ///</summary>
        public new vlAPDExportParamsDataObject Find(System.Predicate<vlAPDExportParamsDataObject> match) {
            // Typed Find forwarding to the generic base version.
            return base.Find<vlAPDExportParamsDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for vlAPDExportParamsDataObject
        ///</summary>
        public new System.Collections.Generic.List<vlAPDExportParamsDataObject> FindAll(System.Predicate<vlAPDExportParamsDataObject> match) {
            // Typed FindAll forwarding to the generic base version.
            return base.FindAll<vlAPDExportParamsDataObject>(match);
        }
    }

}
