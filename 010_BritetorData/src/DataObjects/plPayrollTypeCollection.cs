using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
    #region plPayrollTypeCollection class

    /// <summary>
    /// DataObject collection class that holds <see cref="Britetor.Data.DataObjects.plPayrollTypeDataObject"/> objects.
    /// <para>Table: plPayrollType</para>
    /// </summary>
    public class plPayrollTypeCollection : slDataObjectCollection
	{
		
        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public plPayrollTypeCollection() : base(typeof(plPayrollTypeDataObject))
        {
        }

        #endregion
        
        #region Properties
        
        /// <summary> 
        /// Gets the typed <see cref="slDataContext"/> for this <see cref="slDataObjectCollection"/>.
        /// </summary>
        public virtual plPayrollTypeDataContext DataContext
        {
            get
            {
                // The cast throws an InvalidCastException if the collection was attached to a
                // context of another type.
                return (plPayrollTypeDataContext)DataObjectContext;
            }
        }
        
        /// <summary> 
        /// Gets the table name which is managed by this data object.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "plPayrollType";
            }
        }

        #endregion
        
        #region View Management

        private slBindingCollectionView<plPayrollTypeDataObject> _View;

        /// <summary>
        /// Return the a typed view over this data object.
        /// Multiple calls to this property return the same instance.
        /// </summary>
        [slTypedCollection(typeof(plPayrollTypeDataObject))]
        public slBindingCollectionView<plPayrollTypeDataObject> DefaultView
        {
            get
            {
                // The view is created on first access and then cached, so every caller shares one
                // instance over this collection. The null check is not locked.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plPayrollTypeDataObject>(this);
                }

                return _View;
            }
        }

        #endregion
        
		#region GetItem

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public virtual new plPayrollTypeDataObject this[int index]
        {            
            get
            {
                // This hides the base indexer with a typed cast; a caller holding the base type
                // still gets the untyped indexer.
                return (plPayrollTypeDataObject)base[index];
            }
        }

        #endregion
        
        #region Add (TypedMethods)

        /// <summary>
        /// Adds the specified typed data object.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(plPayrollTypeDataObject value)
        {
            // The returned int is whatever AddItem reports for the added object.
            return base.AddItem(value);
        }

        #endregion

        #region NewItem     

        /// <summary>
        /// Adds the new item to the collection and returns its typed object representation.
        /// </summary>
        public new plPayrollTypeDataObject New()
        {
            // The new item is added to the collection by the base call, not only created, so
            // callers must not Add it again.
            return (plPayrollTypeDataObject)base.NewItem();
        }

        #endregion
        
        #region FillMetaData

        /// <summary>
        /// Called when the <see cref="DataObjectMetaData"/> are initialized.
        /// </summary>
        /// <param name="MetaData">The metadata for this collection.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each logical name is the key the data object uses for the field, and the second
            // argument is the physical column; renaming either side breaks the link between
            // property and column.
            MetaData.FieldMappings.Add("ID","plID");
            MetaData.FieldMappings.Add("Code","plCode");
            MetaData.FieldMappings.Add("Description","plDescription");
            MetaData.FieldMappings.Add("RevNum","plRevNum");
            MetaData.FieldMappings.Add("pType","plpType");
            MetaData.FieldMappings.Add("Reserved","plReserved");
            // The decimal mapping for a field is registered just before its column mapping; its
            // precision pattern is kept exactly as written here.
            MetaData.DecimalMappings.Add("WeightFactor","pl:#:fa");
            MetaData.FieldMappings.Add("WeightFactor","plWeightFactor");
            MetaData.FieldMappings.Add("RepCode","plRepCode");            
            // The Signature flag lists Code and Description, separated by a semicolon, and each
            // must match a logical name mapped above.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }

        #endregion
        
        #region Find and Where

        /// <summary>
        /// Searches for the specified object and returns the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The match.</param>
        public new plPayrollTypeDataObject Find(Predicate<plPayrollTypeDataObject> match)
        {
            // This simply forwards to the base Find; if no item matches, the result is whatever
            // the base returns.
            return base.Find(match);
        }
        
        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified predicate and returns a List.
        /// </summary>
        /// <param name="match">The match.</param>
        public new List<plPayrollTypeDataObject> FindAll(Predicate<plPayrollTypeDataObject> match)
        {
            return base.FindAll(match);
        }

        #endregion

    }

    #endregion
}
