using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
    #region plPayShiftDefCollection class

    /// <summary>
    /// DataObject collection class that holds <see cref="Britetor.Data.DataObjects.plPayShiftDefDataObject"/> objects.
    /// <para>Table: plPayShiftDef</para>
    /// </summary>
    public class plPayShiftDefCollection : slDataObjectCollection
	{
		
        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public plPayShiftDefCollection() : base(typeof(plPayShiftDefDataObject))
        {
        }

        #endregion
        
        #region Properties
        
        /// <summary> 
        /// Gets the typed <see cref="slDataContext"/> for this <see cref="slDataObjectCollection"/>.
        /// </summary>
        public virtual plPayShiftDefDataContext DataContext
        {
            get
            {
                return (plPayShiftDefDataContext)DataObjectContext;
            }
        }
        
        /// <summary> 
        /// Gets the table name which is managed by this data object.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "plPayShiftDef";
            }
        }

        #endregion
        
        #region View Management

        private slBindingCollectionView<plPayShiftDefDataObject> _View;

        /// <summary>
        /// Return the a typed view over this data object.
        /// Multiple calls to this property return the same instance.
        /// </summary>
        [slTypedCollection(typeof(plPayShiftDefDataObject))]
        public slBindingCollectionView<plPayShiftDefDataObject> DefaultView
        {
            get
            {
                // The view is cached after first creation, so later calls return the same
                // instance.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plPayShiftDefDataObject>(this);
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
        public virtual new plPayShiftDefDataObject this[int index]
        {            
            get
            {
                // This is a typed cast over the base indexer; an item of another type would throw.
                return (plPayShiftDefDataObject)base[index];
            }
        }

        #endregion
        
        #region Add (TypedMethods)

        /// <summary>
        /// Adds the specified typed data object.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(plPayShiftDefDataObject value)
        {
            return base.AddItem(value);
        }

        #endregion

        #region NewItem     

        /// <summary>
        /// Adds the new item to the collection and returns its typed object representation.
        /// </summary>
        public new plPayShiftDefDataObject New()
        {
            // The base call adds the new item to the collection before returning it.
            return (plPayShiftDefDataObject)base.NewItem();
        }

        #endregion
        
        #region FillMetaData

        /// <summary>
        /// Called when the <see cref="DataObjectMetaData"/> are initialized.
        /// </summary>
        /// <param name="MetaData">The metadata for this collection.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID","plID");
            MetaData.FieldMappings.Add("RevNum","plRevNum");
            MetaData.FieldMappings.Add("Code","plCode");
            MetaData.FieldMappings.Add("Description","plDescription");
            // The shift has two parts, each with its own From and To column, so a split shift can
            // be stored as two spans.
            MetaData.FieldMappings.Add("FirstPartFrom","plFirstPartFrom");
            MetaData.FieldMappings.Add("FirstPartTo","plFirstPartTo");
            // "SecodPartFrom" is spelled the same way on both sides; the logical name and the
            // column must stay as they are, or this field loses its link.
            MetaData.FieldMappings.Add("SecodPartFrom","plSecodPartFrom");
            MetaData.FieldMappings.Add("SecondPartTo","plSecondPartTo");
            // Duration and BreakDuration share the hours precision pattern, so both round the same
            // way.
            MetaData.DecimalMappings.Add("Duration","pl:#:ho");
            MetaData.FieldMappings.Add("Duration","plDuration");
            MetaData.FieldMappings.Add("Break","plBreak");
            MetaData.FieldMappings.Add("BreakFrom","plBreakFrom");
            MetaData.FieldMappings.Add("BreakTo","plBreakTo");
            MetaData.DecimalMappings.Add("BreakDuration","pl:#:ho");
            MetaData.FieldMappings.Add("BreakDuration","plBreakDuration");
            MetaData.FieldMappings.Add("Kind","plKind");
            // DurationStr has no decimal mapping and is mapped as a plain column.
            MetaData.FieldMappings.Add("DurationStr","plDurationStr");            
            // The Signature flag is built from Code and Description, the same pair used by the
            // other code tables.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }

        #endregion
        
        #region Find and Where

        /// <summary>
        /// Searches for the specified object and returns the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The match.</param>
        public new plPayShiftDefDataObject Find(Predicate<plPayShiftDefDataObject> match)
        {
            return base.Find(match);
        }
        
        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified predicate and returns a List.
        /// </summary>
        /// <param name="match">The match.</param>
        public new List<plPayShiftDefDataObject> FindAll(Predicate<plPayShiftDefDataObject> match)
        {
            return base.FindAll(match);
        }

        #endregion

    }

    #endregion
}
