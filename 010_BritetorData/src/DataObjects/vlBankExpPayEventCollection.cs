namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    
    
    /// <summary>
    /// Represents a collection of vlBankExpPayEventDataObject instances.
    /// </summary>
    public class vlBankExpPayEventCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds a reference to a DefaultView instance.
        /// </summary>
        private slBindingCollectionView<vlBankExpPayEventDataObject> _View;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public vlBankExpPayEventCollection() : 
                base(typeof(vlBankExpPayEventDataObject))
        {
        }
        
        /// <summary>
        /// Returns strongly typed DataContext instance.
        /// </summary>
        public virtual vlBankExpPayEventDataContext DataContext
        {
            get
            {
                // A plain cast gives null when no context is set, and throws InvalidCastException
                // if the context is of another type.
                return ((vlBankExpPayEventDataContext)(this.DataObjectContext));
            }
        }
        
        /// <summary>
        /// Returns list source name.
        /// </summary>
        public override string TableName
        {
            get
            {
                // This name is also the target table of the PayrollEvents lookup defined in
                // vlBankExportParamsCollection.
                return "vlBankExpPayEvent";
            }
        }
        
        /// <summary>
        /// Gets a default vlBankExpPayEventDataObject collection's view instance.
        /// </summary>
        [slTypedCollection(typeof(vlBankExpPayEventDataObject))]
        public slBindingCollectionView<vlBankExpPayEventDataObject> DefaultView
        {
            get
            {
                // The view is created on first use and then kept for later calls.
                if ((this._View == null))
                {
                    this._View = new slBindingCollectionView<vlBankExpPayEventDataObject>(this);
                }
                return this._View;
            }
        }
        
        /// <summary>
        /// Gets vlBankExpPayEventDataObject instance this collection contains at specified index.
        /// </summary>
        public virtual vlBankExpPayEventDataObject this[int index]
        {
            get
            {
                return ((vlBankExpPayEventDataObject)(base[index]));
            }
        }
        
        /// <summary>
        /// Adds existing vlBankExpPayEventDataObject instance to collection.
        /// </summary>
        /// <param name="value">Reference to vlBankExpPayEventDataObject instance to add to collection.</param>
        /// <returns>Added item index number.</returns>
        public int Add(vlBankExpPayEventDataObject value)
        {
            return this.AddItem(value);
        }
        
        /// <summary>
        /// Adds new vlBankExpPayEventDataObject instance to collection.
        /// </summary>
        /// <returns>Newly created vlBankExpPayEventDataObject instance.</returns>
        public vlBankExpPayEventDataObject New()
        {
            return ((vlBankExpPayEventDataObject)(this.NewItem()));
        }
        
        /// <summary>
        /// Fills metadata information about DataObject in it's collection.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            // plBankExID is the column that the parent lookup joins on, so renaming it breaks the
            // PayrollEvents relation.
            MetaData.FieldMappings.Add("BankExID", "plBankExID");
            MetaData.FieldMappings.Add("PaevID", "plPaevID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
            MetaData.FieldMappings.Add("Selected", "plSelected");
            // Sets the Signature flag for each object to its Code field.
            MetaData.ObjectScopedFlags.Add("Signature", "Code");
        }

        /// <summary>
        /// The predicate is applied to items typed as vlBankExpPayEventDataObject.
        /// </summary>
        public vlBankExpPayEventDataObject Find(Predicate<vlBankExpPayEventDataObject> match)
        {
            return base.Find<vlBankExpPayEventDataObject>(match);
        }

        /// <summary>
        /// Returns a new List of all matches.
        /// </summary>
        public List<vlBankExpPayEventDataObject> FindAll(Predicate<vlBankExpPayEventDataObject> match)
        {
            return base.FindAll<vlBankExpPayEventDataObject>(match);
        }
    }
}
