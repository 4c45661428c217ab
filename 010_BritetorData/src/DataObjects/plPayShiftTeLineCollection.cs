using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
    #region plPayShiftTeLineCollection class

    /// <summary>
    /// DataObject collection class that holds <see cref="Britetor.Data.DataObjects.plPayShiftTeLineDataObject"/> objects.
    /// <para>Table: plPayShiftTeLine</para>
    /// </summary>
    public class plPayShiftTeLineCollection : slDataObjectCollection
	{
		
        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public plPayShiftTeLineCollection() : base(typeof(plPayShiftTeLineDataObject))
        {
        }

        #endregion
        
        #region Properties
        
        /// <summary> 
        /// Gets the table name which is managed by this data object.
        /// </summary>
        public override string TableName
        {
            get
            {
                // This class defines no typed DataContext property, unlike the template
                // collection.
                return "plPayShiftTeLine";
            }
        }

        #endregion
        
        #region View Management

        private slBindingCollectionView<plPayShiftTeLineDataObject> _View;

        /// <summary>
        /// Return the a typed view over this data object.
        /// Multiple calls to this property return the same instance.
        /// </summary>
        [slTypedCollection(typeof(plPayShiftTeLineDataObject))]
        public slBindingCollectionView<plPayShiftTeLineDataObject> DefaultView
        {
            get
            {
                // The view is created lazily and cached, so all callers share it.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plPayShiftTeLineDataObject>(this);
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
        public virtual new plPayShiftTeLineDataObject this[int index]
        {            
            get
            {
                return (plPayShiftTeLineDataObject)base[index];
            }
        }

        #endregion
        
        #region Add (TypedMethods)

        /// <summary>
        /// Adds the specified typed data object.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(plPayShiftTeLineDataObject value)
        {
            return base.AddItem(value);
        }

        #endregion

        #region NewItem     

        /// <summary>
        /// Adds the new item to the collection and returns its typed object representation.
        /// </summary>
        public new plPayShiftTeLineDataObject New()
        {
            // The new row is already in the collection when it is returned.
            return (plPayShiftTeLineDataObject)base.NewItem();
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
            // PsteID is the column this table's rows are looked up by from the plPayShiftTempl
            // side, through its TemplateLines relation.
            MetaData.FieldMappings.Add("PsteID","plPsteID");
            // Week and DayOfWeek place the line inside the template, and PasdID stores a reference
            // for that slot.
            MetaData.FieldMappings.Add("Week","plWeek");
            MetaData.FieldMappings.Add("DayOfWeek","plDayOfWeek");
            MetaData.FieldMappings.Add("PasdID","plPasdID");
            MetaData.FieldMappings.Add("Insured","plInsured");
        }

        #endregion
        
        #region Find and Where

        /// <summary>
        /// Searches for the specified object and returns the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The match.</param>
        public new plPayShiftTeLineDataObject Find(Predicate<plPayShiftTeLineDataObject> match)
        {
            return base.Find(match);
        }
        
        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified predicate and returns a List.
        /// </summary>
        /// <param name="match">The match.</param>
        public new List<plPayShiftTeLineDataObject> FindAll(Predicate<plPayShiftTeLineDataObject> match)
        {
            return base.FindAll(match);
        }

        #endregion

    }

    #endregion
}
