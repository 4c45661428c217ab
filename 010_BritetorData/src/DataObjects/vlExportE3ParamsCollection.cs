namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    
    
    /// <summary>
    /// Represents a collection of vlExportE3ParamsDataObject instances.
    /// </summary>
    public class vlExportE3ParamsCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds a reference to a DefaultView instance.
        /// </summary>
        private slBindingCollectionView<vlExportE3ParamsDataObject> _View;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public vlExportE3ParamsCollection() : 
                base(typeof(vlExportE3ParamsDataObject))
        {
        }
        
        /// <summary>
        /// Returns strongly typed DataContext instance.
        /// </summary>
        public virtual vlExportE3ParamsDataContext DataContext
        {
            get
            {
                // A plain cast gives null when no context is set, and throws InvalidCastException
                // if the context is of another type.
                return ((vlExportE3ParamsDataContext)(this.DataObjectContext));
            }
        }
        
        /// <summary>
        /// Returns list source name.
        /// </summary>
        public override string TableName
        {
            get
            {
                // This name must match the list source used for these export parameters.
                return "vlExportE3Params";
            }
        }
        
        /// <summary>
        /// Gets a default vlExportE3ParamsDataObject collection's view instance.
        /// </summary>
        [slTypedCollection(typeof(vlExportE3ParamsDataObject))]
        public slBindingCollectionView<vlExportE3ParamsDataObject> DefaultView
        {
            get
            {
                // The view is created on first use and then kept, so every caller binds to the
                // same instance.
                if ((this._View == null))
                {
                    this._View = new slBindingCollectionView<vlExportE3ParamsDataObject>(this);
                }
                return this._View;
            }
        }
        
        /// <summary>
        /// Gets vlExportE3ParamsDataObject instance this collection contains at specified index.
        /// </summary>
        public virtual vlExportE3ParamsDataObject this[int index]
        {
            get
            {
                // The cast is to the type given to the base constructor.
                return ((vlExportE3ParamsDataObject)(base[index]));
            }
        }
        
        /// <summary>
        /// Adds existing vlExportE3ParamsDataObject instance to collection.
        /// </summary>
        /// <param name="value">Reference to vlExportE3ParamsDataObject instance to add to collection.</param>
        /// <returns>Added item index number.</returns>
        public int Add(vlExportE3ParamsDataObject value)
        {
            // Returns the index that AddItem reports.
            return this.AddItem(value);
        }
        
        /// <summary>
        /// Adds new vlExportE3ParamsDataObject instance to collection.
        /// </summary>
        /// <returns>Newly created vlExportE3ParamsDataObject instance.</returns>
        public vlExportE3ParamsDataObject New()
        {
            // The cast holds because NewItem creates items of the type given to the base
            // constructor.
            return ((vlExportE3ParamsDataObject)(this.NewItem()));
        }
        
        /// <summary>
        /// Fills metadata information about DataObject in it's collection.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each pair maps a property name to its column name; the column text must match
            // exactly, including its case.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompsIDs", "plCompsIDs");
            MetaData.FieldMappings.Add("CompSitesIDs", "plCompSitesIDs");
            MetaData.FieldMappings.Add("FromDateOfHire", "plFromDateOfHire");
            MetaData.FieldMappings.Add("ToDateOfHire", "plToDateOfHire");
            MetaData.FieldMappings.Add("EmploymentModelIDs", "plEmploymentModelIDs");
            MetaData.FieldMappings.Add("SpecialtyIDs", "plSpecialtyIDs");
            MetaData.FieldMappings.Add("EmploymentCodeFlt", "plEmploymentCodeFlt");
            MetaData.FieldMappings.Add("EmploymentCodeFltFrom", "plEmploymentCodeFltFrom");
            MetaData.FieldMappings.Add("EmploymentCodeFltTo", "plEmploymentCodeFltTo");
            MetaData.FieldMappings.Add("PersonCodeFlt", "plPersonCodeFlt");
            MetaData.FieldMappings.Add("PersonCodeFltFrom", "plPersonCodeFltFrom");
            MetaData.FieldMappings.Add("PersonCodeFltTo", "plPersonCodeFltTo");
            MetaData.FieldMappings.Add("PathFile", "PlpathFile");
            MetaData.FieldMappings.Add("Active", "plActive");
            MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
            MetaData.FieldMappings.Add("File", "plFile");
            MetaData.FieldMappings.Add("ExportType", "plExportType");
            MetaData.FieldMappings.Add("UserName", "plUserName");
            MetaData.FieldMappings.Add("Password", "plPassword");
            MetaData.FieldMappings.Add("Site", "plSite");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
            MetaData.FieldMappings.Add("Execution", "plExecution");
            MetaData.FieldMappings.Add("ExecutionTime", "plExecutionTime");
            MetaData.FieldMappings.Add("UploadFile", "plUploadFile");
        }

        /// <summary>
        /// The predicate is applied to items typed as vlExportE3ParamsDataObject.
        /// </summary>
        public vlExportE3ParamsDataObject Find(Predicate<vlExportE3ParamsDataObject> match)
        {
            return base.Find<vlExportE3ParamsDataObject>(match);
        }

        /// <summary>
        /// Returns a new List of all matches.
        /// </summary>
        public List<vlExportE3ParamsDataObject> FindAll(Predicate<vlExportE3ParamsDataObject> match)
        {
            return base.FindAll<vlExportE3ParamsDataObject>(match);
        }
    }
}
