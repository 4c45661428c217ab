namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    
    
    /// <summary>
    /// Represents a collection of vlChangeWaKiParamsDataObject instances.
    /// </summary>
    public class vlChangeWaKiParamsCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds a reference to a DefaultView instance.
        /// </summary>
        private slBindingCollectionView<vlChangeWaKiParamsDataObject> _View;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public vlChangeWaKiParamsCollection() : 
                base(typeof(vlChangeWaKiParamsDataObject))
        {
        }
        
        /// <summary>
        /// Returns strongly typed DataContext instance.
        /// </summary>
        public virtual vlChangeWaKiParamsDataContext DataContext
        {
            get
            {
                // A plain cast gives null when no context is set, and throws InvalidCastException
                // if the context is of another type.
                return ((vlChangeWaKiParamsDataContext)(this.DataObjectContext));
            }
        }
        
        /// <summary>
        /// Returns list source name.
        /// </summary>
        public override string TableName
        {
            get
            {
                // This name must match the list source used for these parameters.
                return "vlChangeWaKiParams";
            }
        }
        
        /// <summary>
        /// Gets a default vlChangeWaKiParamsDataObject collection's view instance.
        /// </summary>
        [slTypedCollection(typeof(vlChangeWaKiParamsDataObject))]
        public slBindingCollectionView<vlChangeWaKiParamsDataObject> DefaultView
        {
            get
            {
                // The view is created on first use and then kept, so every caller binds to the
                // same instance.
                if ((this._View == null))
                {
                    this._View = new slBindingCollectionView<vlChangeWaKiParamsDataObject>(this);
                }
                return this._View;
            }
        }
        
        /// <summary>
        /// Gets vlChangeWaKiParamsDataObject instance this collection contains at specified index.
        /// </summary>
        public virtual vlChangeWaKiParamsDataObject this[int index]
        {
            get
            {
                // The cast is to the type given to the base constructor.
                return ((vlChangeWaKiParamsDataObject)(base[index]));
            }
        }
        
        /// <summary>
        /// Adds existing vlChangeWaKiParamsDataObject instance to collection.
        /// </summary>
        /// <param name="value">Reference to vlChangeWaKiParamsDataObject instance to add to collection.</param>
        /// <returns>Added item index number.</returns>
        public int Add(vlChangeWaKiParamsDataObject value)
        {
            // Returns the index that AddItem reports.
            return this.AddItem(value);
        }
        
        /// <summary>
        /// Adds new vlChangeWaKiParamsDataObject instance to collection.
        /// </summary>
        /// <returns>Newly created vlChangeWaKiParamsDataObject instance.</returns>
        public vlChangeWaKiParamsDataObject New()
        {
            // The cast holds because NewItem creates items of the type given to the base
            // constructor.
            return ((vlChangeWaKiParamsDataObject)(this.NewItem()));
        }
        
        /// <summary>
        /// Fills metadata information about DataObject in it's collection.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each pair maps a property name to its column name; this record uses WrkpID where the
            // other parameter sets use WrpsID.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            MetaData.FieldMappings.Add("HAPDID", "plHAPDID");
            MetaData.FieldMappings.Add("EmplFrom", "plEmplFrom");
            MetaData.FieldMappings.Add("EmplTo", "plEmplTo");
            MetaData.FieldMappings.Add("EmplMask", "plEmplMask");
            MetaData.FieldMappings.Add("Month", "plMonth");
            MetaData.FieldMappings.Add("Year", "plYear");
            MetaData.FieldMappings.Add("WakiFrom", "plWakiFrom");
            MetaData.FieldMappings.Add("WakiTo", "plWakiTo");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("WrkpID", "plWrkpID");
        }

        /// <summary>
        /// The predicate is applied to items typed as vlChangeWaKiParamsDataObject.
        /// </summary>
        public vlChangeWaKiParamsDataObject Find(Predicate<vlChangeWaKiParamsDataObject> match)
        {
            return base.Find<vlChangeWaKiParamsDataObject>(match);
        }

        /// <summary>
        /// Returns a new List of all matches.
        /// </summary>
        public List<vlChangeWaKiParamsDataObject> FindAll(Predicate<vlChangeWaKiParamsDataObject> match)
        {
            return base.FindAll<vlChangeWaKiParamsDataObject>(match);
        }
    }
}
