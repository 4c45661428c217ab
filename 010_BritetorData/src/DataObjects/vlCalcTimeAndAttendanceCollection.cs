namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    
    
    /// <summary>
    /// Represents a collection of vlCalcTimeAndAttendanceDataObject instances.
    /// </summary>
    public class vlCalcTimeAndAttendanceCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds a reference to a DefaultView instance.
        /// </summary>
        private slBindingCollectionView<vlCalcTimeAndAttendanceDataObject> _View;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public vlCalcTimeAndAttendanceCollection() : 
                base(typeof(vlCalcTimeAndAttendanceDataObject))
        {
        }
        
        /// <summary>
        /// Returns strongly typed DataContext instance.
        /// </summary>
        public virtual vlCalcTimeAndAttendanceDataContext DataContext
        {
            get
            {
                // A plain cast gives null when no context is set, and throws InvalidCastException
                // if the context is of another type.
                return ((vlCalcTimeAndAttendanceDataContext)(this.DataObjectContext));
            }
        }
        
        /// <summary>
        /// Returns list source name.
        /// </summary>
        public override string TableName
        {
            get
            {
                // This name must match the list source used for the time and attendance
                // parameters.
                return "vlCalcTimeAndAttendance";
            }
        }
        
        /// <summary>
        /// Gets a default vlCalcTimeAndAttendanceDataObject collection's view instance.
        /// </summary>
        [slTypedCollection(typeof(vlCalcTimeAndAttendanceDataObject))]
        public slBindingCollectionView<vlCalcTimeAndAttendanceDataObject> DefaultView
        {
            get
            {
                // The view is created on first use and then kept, so every caller binds to the
                // same instance.
                if ((this._View == null))
                {
                    this._View = new slBindingCollectionView<vlCalcTimeAndAttendanceDataObject>(this);
                }
                return this._View;
            }
        }
        
        /// <summary>
        /// Gets vlCalcTimeAndAttendanceDataObject instance this collection contains at specified index.
        /// </summary>
        public virtual vlCalcTimeAndAttendanceDataObject this[int index]
        {
            get
            {
                // The cast is to the type given to the base constructor.
                return ((vlCalcTimeAndAttendanceDataObject)(base[index]));
            }
        }
        
        /// <summary>
        /// Adds existing vlCalcTimeAndAttendanceDataObject instance to collection.
        /// </summary>
        /// <param name="value">Reference to vlCalcTimeAndAttendanceDataObject instance to add to collection.</param>
        /// <returns>Added item index number.</returns>
        public int Add(vlCalcTimeAndAttendanceDataObject value)
        {
            // Returns the index that AddItem reports.
            return this.AddItem(value);
        }
        
        /// <summary>
        /// Adds new vlCalcTimeAndAttendanceDataObject instance to collection.
        /// </summary>
        /// <returns>Newly created vlCalcTimeAndAttendanceDataObject instance.</returns>
        public vlCalcTimeAndAttendanceDataObject New()
        {
            // The cast holds because NewItem creates items of the type given to the base
            // constructor.
            return ((vlCalcTimeAndAttendanceDataObject)(this.NewItem()));
        }
        
        /// <summary>
        /// Fills metadata information about DataObject in it's collection.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each pair maps a property name to its column name; the person, employment and
            // contract codes each have a single-code field and a From/To range.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CalcModels", "plCalcModels");
            MetaData.FieldMappings.Add("PersonCodeFlt", "plPersonCodeFlt");
            MetaData.FieldMappings.Add("PersonCodeFltFrom", "plPersonCodeFltFrom");
            MetaData.FieldMappings.Add("PersonCodeFltTo", "plPersonCodeFltTo");
            MetaData.FieldMappings.Add("EmploymentCodeFlt", "plEmploymentCodeFlt");
            MetaData.FieldMappings.Add("EmploymentCodeFltFrom", "plEmploymentCodeFltFrom");
            MetaData.FieldMappings.Add("EmploymentCodeFltTo", "plEmploymentCodeFltTo");
            MetaData.FieldMappings.Add("FromDate", "plFromDate");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
            MetaData.FieldMappings.Add("DateTo", "plDateTo");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
            MetaData.FieldMappings.Add("ContCodes", "plContCodes");
            MetaData.FieldMappings.Add("ContCodeTo", "plContCodeTo");
            MetaData.FieldMappings.Add("ContCodeFrom", "plContCodeFrom");
            MetaData.FieldMappings.Add("Companies", "plCompanies");
            MetaData.FieldMappings.Add("Sites", "plSites");
            MetaData.FieldMappings.Add("CalcCategories", "plCalcCategories");
            MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
            MetaData.FieldMappings.Add("EmplCategory", "plEmplCategory");
            // IsDeletion and DelProtected are mapped like every other field and get no special
            // handling here.
            MetaData.FieldMappings.Add("IsDeletion", "plIsDeletion");
            MetaData.FieldMappings.Add("DelProtected", "plDelProtected");
        }

        /// <summary>
        /// The predicate is applied to items typed as vlCalcTimeAndAttendanceDataObject.
        /// </summary>
        public vlCalcTimeAndAttendanceDataObject Find(Predicate<vlCalcTimeAndAttendanceDataObject> match)
        {
            return base.Find<vlCalcTimeAndAttendanceDataObject>(match);
        }

        /// <summary>
        /// Returns a new List of all matches.
        /// </summary>
        public List<vlCalcTimeAndAttendanceDataObject> FindAll(Predicate<vlCalcTimeAndAttendanceDataObject> match)
        {
            return base.FindAll<vlCalcTimeAndAttendanceDataObject>(match);
        }
    }
}
