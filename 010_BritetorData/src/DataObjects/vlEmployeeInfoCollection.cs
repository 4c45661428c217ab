namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    
    
    /// <summary>
    /// Represents a collection of vlEmployeeInfoDataObject instances.
    /// </summary>
    public class vlEmployeeInfoCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds a reference to a DefaultView instance.
        /// </summary>
        private slBindingCollectionView<vlEmployeeInfoDataObject> _View;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public vlEmployeeInfoCollection() : 
                base(typeof(vlEmployeeInfoDataObject))
        {
        }
        
        /// <summary>
        /// Returns strongly typed DataContext instance.
        /// </summary>
        public virtual vlEmployeeInfoDataContext DataContext
        {
            get
            {
                // A plain cast gives null when no context is set, and throws InvalidCastException
                // if the context is of another type.
                return ((vlEmployeeInfoDataContext)(this.DataObjectContext));
            }
        }
        
        /// <summary>
        /// Returns list source name.
        /// </summary>
        public override string TableName
        {
            get
            {
                // This name must match the list source used for the employee info rows.
                return "vlEmployeeInfo";
            }
        }
        
        /// <summary>
        /// Gets a default vlEmployeeInfoDataObject collection's view instance.
        /// </summary>
        [slTypedCollection(typeof(vlEmployeeInfoDataObject))]
        public slBindingCollectionView<vlEmployeeInfoDataObject> DefaultView
        {
            get
            {
                // The view is created on first use and then kept, so every caller binds to the
                // same instance.
                if ((this._View == null))
                {
                    this._View = new slBindingCollectionView<vlEmployeeInfoDataObject>(this);
                }
                return this._View;
            }
        }
        
        /// <summary>
        /// Gets vlEmployeeInfoDataObject instance this collection contains at specified index.
        /// </summary>
        public virtual vlEmployeeInfoDataObject this[int index]
        {
            get
            {
                // The cast is to the type given to the base constructor.
                return ((vlEmployeeInfoDataObject)(base[index]));
            }
        }
        
        /// <summary>
        /// Adds existing vlEmployeeInfoDataObject instance to collection.
        /// </summary>
        /// <param name="value">Reference to vlEmployeeInfoDataObject instance to add to collection.</param>
        /// <returns>Added item index number.</returns>
        public int Add(vlEmployeeInfoDataObject value)
        {
            // Returns the index that AddItem reports.
            return this.AddItem(value);
        }
        
        /// <summary>
        /// Adds new vlEmployeeInfoDataObject instance to collection.
        /// </summary>
        /// <returns>Newly created vlEmployeeInfoDataObject instance.</returns>
        public vlEmployeeInfoDataObject New()
        {
            // The cast holds because NewItem creates items of the type given to the base
            // constructor.
            return ((vlEmployeeInfoDataObject)(this.NewItem()));
        }
        
        /// <summary>
        /// Fills metadata information about DataObject in it's collection.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each pair maps a property name to its column name; the ID, code and name columns are
            // kept side by side for display.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            MetaData.FieldMappings.Add("CompanyCode", "plCompanyCode");
            MetaData.FieldMappings.Add("CompanyTitle", "plCompanyTitle");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("ElemID", "plElemID");
            MetaData.FieldMappings.Add("EmcaCode", "plEmcaCode");
            MetaData.FieldMappings.Add("EmcaID", "plEmcaID");
            MetaData.FieldMappings.Add("EmcaName", "plEmcaName");
            MetaData.FieldMappings.Add("EmplID", "plEmplID");
            MetaData.FieldMappings.Add("FatherName", "plFatherName");
            MetaData.FieldMappings.Add("HireDate", "plHireDate");
            MetaData.FieldMappings.Add("Name", "plName");
            MetaData.FieldMappings.Add("PersID", "plPersID");
            MetaData.FieldMappings.Add("RegistrationNumber", "plRegistrationNumber");
            MetaData.FieldMappings.Add("RetireDate", "plRetireDate");
            MetaData.FieldMappings.Add("Surname", "plSurname");
        }

        /// <summary>
        /// The predicate is applied to items typed as vlEmployeeInfoDataObject.
        /// </summary>
        public vlEmployeeInfoDataObject Find(Predicate<vlEmployeeInfoDataObject> match)
        {
            return base.Find<vlEmployeeInfoDataObject>(match);
        }

        /// <summary>
        /// Returns a new List of all matches.
        /// </summary>
        public List<vlEmployeeInfoDataObject> FindAll(Predicate<vlEmployeeInfoDataObject> match)
        {
            return base.FindAll<vlEmployeeInfoDataObject>(match);
        }
    }
}
