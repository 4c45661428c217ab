using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
    #region plPayShiftTemplCollection class

    /// <summary>
    /// DataObject collection class that holds <see cref="Britetor.Data.DataObjects.plPayShiftTemplDataObject"/> objects.
    /// <para>Table: plPayShiftTempl</para>
    /// </summary>
    public class plPayShiftTemplCollection : slDataObjectCollection
	{
		
        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public plPayShiftTemplCollection() : base(typeof(plPayShiftTemplDataObject))
        {
        }

        #endregion
        
        #region Properties
        
        /// <summary> 
        /// Gets the typed <see cref="slDataContext"/> for this <see cref="slDataObjectCollection"/>.
        /// </summary>
        public virtual plPayShiftTemplDataContext DataContext
        {
            get
            {
                return (plPayShiftTemplDataContext)DataObjectContext;
            }
        }
        
        /// <summary> 
        /// Gets the table name which is managed by this data object.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "plPayShiftTempl";
            }
        }

        #endregion
        
        #region View Management

        private slBindingCollectionView<plPayShiftTemplDataObject> _View;

        /// <summary>
        /// Return the a typed view over this data object.
        /// Multiple calls to this property return the same instance.
        /// </summary>
        [slTypedCollection(typeof(plPayShiftTemplDataObject))]
        public slBindingCollectionView<plPayShiftTemplDataObject> DefaultView
        {
            get
            {
                // The view is created once on first access and then reused.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plPayShiftTemplDataObject>(this);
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
        public virtual new plPayShiftTemplDataObject this[int index]
        {            
            get
            {
                return (plPayShiftTemplDataObject)base[index];
            }
        }

        #endregion
        
        #region Add (TypedMethods)

        /// <summary>
        /// Adds the specified typed data object.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(plPayShiftTemplDataObject value)
        {
            return base.AddItem(value);
        }

        #endregion

        #region NewItem     

        /// <summary>
        /// Adds the new item to the collection and returns its typed object representation.
        /// </summary>
        public new plPayShiftTemplDataObject New()
        {
            // The item returned is already part of the collection.
            return (plPayShiftTemplDataObject)base.NewItem();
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
            // WeekDuration and StartDate are mapped without a decimal pattern.
            MetaData.FieldMappings.Add("WeekDuration","plWeekDuration");
            MetaData.FieldMappings.Add("StartDate","plStartDate");
            MetaData.FieldMappings.Add("FixedTime","plFixedTime");
            // TemplateLines loads the plPayShiftTeLine rows whose plPsteID equals this row's plID.
            // The collection type is passed as an assembly-qualified name, so renaming or moving
            // plPayShiftTeLineCollection breaks the relation even though it still compiles.
            MetaData.LookupRelations.Add(new LookupRelation("TemplateLines", "plPayShiftTeLine", "plID", "plPsteID", typeof(plPayShiftTeLineCollection).AssemblyQualifiedName));
            // The Signature flag is built from Code and Description.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }

        #endregion
        
        #region Find and Where

        /// <summary>
        /// Searches for the specified object and returns the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The match.</param>
        public new plPayShiftTemplDataObject Find(Predicate<plPayShiftTemplDataObject> match)
        {
            return base.Find(match);
        }
        
        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified predicate and returns a List.
        /// </summary>
        /// <param name="match">The match.</param>
        public new List<plPayShiftTemplDataObject> FindAll(Predicate<plPayShiftTemplDataObject> match)
        {
            return base.FindAll(match);
        }

        #endregion

    }

    #endregion
}
