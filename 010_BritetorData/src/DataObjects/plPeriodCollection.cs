using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
    #region plPeriodCollection class

    /// <summary>
    /// DataObject collection class that holds <see cref="Britetor.Data.DataObjects.plPeriodDataObject"/> objects.
    /// <para>Table: plPeriod</para>
    /// </summary>
    public class plPeriodCollection : slDataObjectCollection
	{
		
        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public plPeriodCollection() : base(typeof(plPeriodDataObject))
        {
        }

        #endregion
        
        #region Properties
        
        /// <summary> 
        /// Gets the typed <see cref="slDataContext"/> for this <see cref="slDataObjectCollection"/>.
        /// </summary>
        public virtual plPeriodDataContext DataContext
        {
            get
            {
                return (plPeriodDataContext)DataObjectContext;
            }
        }
        
        /// <summary> 
        /// Gets the table name which is managed by this data object.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "plPeriod";
            }
        }

        #endregion
        
        #region View Management

        private slBindingCollectionView<plPeriodDataObject> _View;

        /// <summary>
        /// Return the a typed view over this data object.
        /// Multiple calls to this property return the same instance.
        /// </summary>
        [slTypedCollection(typeof(plPeriodDataObject))]
        public slBindingCollectionView<plPeriodDataObject> DefaultView
        {
            get
            {
                // The view is created once and shared by all callers.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plPeriodDataObject>(this);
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
        public virtual new plPeriodDataObject this[int index]
        {            
            get
            {
                return (plPeriodDataObject)base[index];
            }
        }

        #endregion
        
        #region Add (TypedMethods)

        /// <summary>
        /// Adds the specified typed data object.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(plPeriodDataObject value)
        {
            return base.AddItem(value);
        }

        #endregion

        #region NewItem     

        /// <summary>
        /// Adds the new item to the collection and returns its typed object representation.
        /// </summary>
        public new plPeriodDataObject New()
        {
            // The returned period is already added to the collection.
            return (plPeriodDataObject)base.NewItem();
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
            // PeriodMonth and PeriodYear are stored next to DateFrom and DateTo; nothing here
            // checks that they agree.
            MetaData.FieldMappings.Add("PeriodMonth","plPeriodMonth");
            MetaData.FieldMappings.Add("PeriodYear","plPeriodYear");
            MetaData.FieldMappings.Add("DateFrom","plDateFrom");
            MetaData.FieldMappings.Add("DateTo","plDateTo");
            // IsSelected is stored as a column like any other field.
            MetaData.FieldMappings.Add("IsSelected","plIsSelected");
        }

        #endregion
        
        #region Find and Where

        /// <summary>
        /// Searches for the specified object and returns the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The match.</param>
        public new plPeriodDataObject Find(Predicate<plPeriodDataObject> match)
        {
            return base.Find(match);
        }
        
        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified predicate and returns a List.
        /// </summary>
        /// <param name="match">The match.</param>
        public new List<plPeriodDataObject> FindAll(Predicate<plPeriodDataObject> match)
        {
            return base.FindAll(match);
        }

        #endregion

    }

    #endregion
}
