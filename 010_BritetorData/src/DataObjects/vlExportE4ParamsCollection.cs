namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    
    
    /// <summary>
    /// Represents a collection of vlExportE4ParamsDataObject instances.
    /// </summary>
    public class vlExportE4ParamsCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds a reference to a DefaultView instance.
        /// </summary>
        private slBindingCollectionView<vlExportE4ParamsDataObject> _View;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public vlExportE4ParamsCollection() : 
                base(typeof(vlExportE4ParamsDataObject))
        {
        }
        
        /// <summary>
        /// Returns strongly typed DataContext instance.
        /// </summary>
        public virtual vlExportE4ParamsDataContext DataContext
        {
            get
            {
                // A plain cast gives null when no context is set, and throws InvalidCastException
                // if the context is of another type.
                return ((vlExportE4ParamsDataContext)(this.DataObjectContext));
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
                return "vlExportE4Params";
            }
        }
        
        /// <summary>
        /// Gets a default vlExportE4ParamsDataObject collection's view instance.
        /// </summary>
        [slTypedCollection(typeof(vlExportE4ParamsDataObject))]
        public slBindingCollectionView<vlExportE4ParamsDataObject> DefaultView
        {
            get
            {
                // The view is created on first use and then kept, so every caller binds to the
                // same instance.
                if ((this._View == null))
                {
                    this._View = new slBindingCollectionView<vlExportE4ParamsDataObject>(this);
                }
                return this._View;
            }
        }
        
        /// <summary>
        /// Gets vlExportE4ParamsDataObject instance this collection contains at specified index.
        /// </summary>
        public virtual vlExportE4ParamsDataObject this[int index]
        {
            get
            {
                // The cast is to the type given to the base constructor.
                return ((vlExportE4ParamsDataObject)(base[index]));
            }
        }
        
        /// <summary>
        /// Adds existing vlExportE4ParamsDataObject instance to collection.
        /// </summary>
        /// <param name="value">Reference to vlExportE4ParamsDataObject instance to add to collection.</param>
        /// <returns>Added item index number.</returns>
        public int Add(vlExportE4ParamsDataObject value)
        {
            // Returns the index that AddItem reports.
            return this.AddItem(value);
        }
        
        /// <summary>
        /// Adds new vlExportE4ParamsDataObject instance to collection.
        /// </summary>
        /// <returns>Newly created vlExportE4ParamsDataObject instance.</returns>
        public vlExportE4ParamsDataObject New()
        {
            // The cast holds because NewItem creates items of the type given to the base
            // constructor.
            return ((vlExportE4ParamsDataObject)(this.NewItem()));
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
            MetaData.FieldMappings.Add("DateHistoricalData", "plDateHistoricalData");
            MetaData.FieldMappings.Add("FromDateOfHire", "plFromDateOfHire");
            MetaData.FieldMappings.Add("ToDateOfHire", "plToDateOfHire");
            MetaData.FieldMappings.Add("Activity", "plActivity");
            MetaData.FieldMappings.Add("EmploymentModelIDs", "plEmploymentModelIDs");
            MetaData.FieldMappings.Add("SpecialtyIDs", "plSpecialtyIDs");
            MetaData.FieldMappings.Add("EmploymentCodeFlt", "plEmploymentCodeFlt");
            MetaData.FieldMappings.Add("EmploymentCodeFltFrom", "plEmploymentCodeFltFrom");
            MetaData.FieldMappings.Add("EmploymentCodeFltTo", "plEmploymentCodeFltTo");
            MetaData.FieldMappings.Add("PersonCodeFlt", "plPersonCodeFlt");
            MetaData.FieldMappings.Add("PersonCodeFltFrom", "plPersonCodeFltFrom");
            MetaData.FieldMappings.Add("PersonCodeFltTo", "plPersonCodeFltTo");
            MetaData.FieldMappings.Add("PathFile", "PlpathFile");
            MetaData.FieldMappings.Add("Fdate", "plFdate");
            MetaData.FieldMappings.Add("TDate", "plTDate");
            MetaData.FieldMappings.Add("ChangedSalary", "plChangedSalary");
            MetaData.FieldMappings.Add("ChangedEmplModel", "plChangedEmplModel");
            MetaData.FieldMappings.Add("Active", "plActive");
            MetaData.FieldMappings.Add("SepeComm", "plSepeComm");
            MetaData.FieldMappings.Add("ExportType", "plExportType");
            MetaData.FieldMappings.Add("Comments", "plComments");
            MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
        }

        /// <summary>
        /// The predicate is applied to items typed as vlExportE4ParamsDataObject.
        /// </summary>
        public vlExportE4ParamsDataObject Find(Predicate<vlExportE4ParamsDataObject> match)
        {
            return base.Find<vlExportE4ParamsDataObject>(match);
        }

        /// <summary>
        /// Returns a new List of all matches.
        /// </summary>
        public List<vlExportE4ParamsDataObject> FindAll(Predicate<vlExportE4ParamsDataObject> match)
        {
            return base.FindAll<vlExportE4ParamsDataObject>(match);
        }
    }
}
