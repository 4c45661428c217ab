namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    
    
    /// <summary>
    /// Represents a collection of vlBulkLeaveParamsDataObject instances.
    /// </summary>
    public class vlBulkLeaveParamsCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds a reference to a DefaultView instance.
        /// </summary>
        private slBindingCollectionView<vlBulkLeaveParamsDataObject> _View;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public vlBulkLeaveParamsCollection() : 
                base(typeof(vlBulkLeaveParamsDataObject))
        {
        }
        
        /// <summary>
        /// Returns strongly typed DataContext instance.
        /// </summary>
        public virtual vlBulkLeaveParamsDataContext DataContext
        {
            get
            {
                // A plain cast gives null when no context is set, and throws InvalidCastException
                // if the context is of another type.
                return ((vlBulkLeaveParamsDataContext)(this.DataObjectContext));
            }
        }
        
        /// <summary>
        /// Returns list source name.
        /// </summary>
        public override string TableName
        {
            get
            {
                // This name must match the list source used for these bulk leave parameters.
                return "vlBulkLeaveParams";
            }
        }
        
        /// <summary>
        /// Gets a default vlBulkLeaveParamsDataObject collection's view instance.
        /// </summary>
        [slTypedCollection(typeof(vlBulkLeaveParamsDataObject))]
        public slBindingCollectionView<vlBulkLeaveParamsDataObject> DefaultView
        {
            get
            {
                // The view is created on first use and then kept, so every caller binds to the
                // same instance.
                if ((this._View == null))
                {
                    this._View = new slBindingCollectionView<vlBulkLeaveParamsDataObject>(this);
                }
                return this._View;
            }
        }
        
        /// <summary>
        /// Gets vlBulkLeaveParamsDataObject instance this collection contains at specified index.
        /// </summary>
        public virtual vlBulkLeaveParamsDataObject this[int index]
        {
            get
            {
                // The cast is to the type given to the base constructor.
                return ((vlBulkLeaveParamsDataObject)(base[index]));
            }
        }
        
        /// <summary>
        /// Adds existing vlBulkLeaveParamsDataObject instance to collection.
        /// </summary>
        /// <param name="value">Reference to vlBulkLeaveParamsDataObject instance to add to collection.</param>
        /// <returns>Added item index number.</returns>
        public int Add(vlBulkLeaveParamsDataObject value)
        {
            // Returns the index that AddItem reports.
            return this.AddItem(value);
        }
        
        /// <summary>
        /// Adds new vlBulkLeaveParamsDataObject instance to collection.
        /// </summary>
        /// <returns>Newly created vlBulkLeaveParamsDataObject instance.</returns>
        public vlBulkLeaveParamsDataObject New()
        {
            // The cast holds because NewItem creates items of the type given to the base
            // constructor.
            return ((vlBulkLeaveParamsDataObject)(this.NewItem()));
        }
        
        /// <summary>
        /// Fills metadata information about DataObject in it's collection.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each pair maps a property name to its column name; the From and To pairs bound their
            // ranges.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
            MetaData.FieldMappings.Add("Companies", "plCompanies");
            MetaData.FieldMappings.Add("Sites", "plSites");
            MetaData.FieldMappings.Add("EmplCodes", "plEmplCodes");
            MetaData.FieldMappings.Add("EmplCodeFrom", "plEmplCodeFrom");
            MetaData.FieldMappings.Add("EmplCodeTo", "plEmplCodeTo");
            MetaData.FieldMappings.Add("AbscID", "plAbscID");
            MetaData.FieldMappings.Add("EmplModels", "plEmplModels");
            MetaData.FieldMappings.Add("HireDateFrom", "plHireDateFrom");
            MetaData.FieldMappings.Add("HireDateTo", "plHireDateTo");
            MetaData.FieldMappings.Add("EndDateFrom", "plEndDateFrom");
            MetaData.FieldMappings.Add("EndDateTo", "plEndDateTo");
            MetaData.FieldMappings.Add("PatmIDs", "plPatmIDs");
            MetaData.FieldMappings.Add("StartDate", "plStartDate");
            MetaData.FieldMappings.Add("EndDate", "plEndDate");
            MetaData.FieldMappings.Add("Duration", "plDuration");
            MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
        }

        /// <summary>
        /// The predicate is applied to items typed as vlBulkLeaveParamsDataObject.
        /// </summary>
        public vlBulkLeaveParamsDataObject Find(Predicate<vlBulkLeaveParamsDataObject> match)
        {
            return base.Find<vlBulkLeaveParamsDataObject>(match);
        }

        /// <summary>
        /// Returns a new List of all matches.
        /// </summary>
        public List<vlBulkLeaveParamsDataObject> FindAll(Predicate<vlBulkLeaveParamsDataObject> match)
        {
            return base.FindAll<vlBulkLeaveParamsDataObject>(match);
        }
    }
}
