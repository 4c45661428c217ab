using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
    #region plPerCharWageFinDimCollection class

    /// <summary>
    /// DataObject collection class that holds <see cref="Britetor.Data.DataObjects.plPerCharWageFinDimDataObject"/> objects.
    /// <para>Table: plPerCharWageFinDim</para>
    /// </summary>
    public class plPerCharWageFinDimCollection : slDataObjectCollection
	{
		
        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public plPerCharWageFinDimCollection() : base(typeof(plPerCharWageFinDimDataObject))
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
                return "plPerCharWageFinDim";
            }
        }

        #endregion
        
        #region View Management

        private slBindingCollectionView<plPerCharWageFinDimDataObject> _View;

        /// <summary>
        /// Return the a typed view over this data object.
        /// Multiple calls to this property return the same instance.
        /// </summary>
        [slTypedCollection(typeof(plPerCharWageFinDimDataObject))]
        public slBindingCollectionView<plPerCharWageFinDimDataObject> DefaultView
        {
            get
            {
                // The view is cached, so repeated calls return the same instance.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plPerCharWageFinDimDataObject>(this);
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
        public virtual new plPerCharWageFinDimDataObject this[int index]
        {            
            get
            {
                return (plPerCharWageFinDimDataObject)base[index];
            }
        }

        #endregion
        
        #region Add (TypedMethods)

        /// <summary>
        /// Adds the specified typed data object.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(plPerCharWageFinDimDataObject value)
        {
            return base.AddItem(value);
        }

        #endregion

        #region NewItem     

        /// <summary>
        /// Adds the new item to the collection and returns its typed object representation.
        /// </summary>
        public new plPerCharWageFinDimDataObject New()
        {
            // The base call adds the new item before it is returned.
            return (plPerCharWageFinDimDataObject)base.NewItem();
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
            // PecwID is the key the parent plPeriodicChargeWage uses to find these rows, through
            // its PerCharWageFinDim relation on plPecwID.
            MetaData.FieldMappings.Add("PecwID","plPecwID");
            MetaData.FieldMappings.Add("PedeID","plPedeID");
            MetaData.FieldMappings.Add("CurrID","plCurrID");
            // Hours and days use the fixed hours and days patterns, which do not depend on the
            // currency.
            MetaData.DecimalMappings.Add("FloatValueHours","pl:#:ho");
            MetaData.FieldMappings.Add("FloatValueHours","plFloatValueHours");
            MetaData.DecimalMappings.Add("FloatValueDays","pl:#:da");
            MetaData.FieldMappings.Add("FloatValueDays","plFloatValueDays");
            // Money fields take their decimals from the row's own CurrID through the gxCurrency
            // ValueDecs setting, so two rows in different currencies can round differently. CurrID
            // must be set for the precision to resolve.
            MetaData.DecimalMappings.Add("EmployerCharge","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge","plEmployerCharge");
            MetaData.DecimalMappings.Add("RealWages","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("RealWages","plRealWages");
            MetaData.DecimalMappings.Add("OaedWages","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("OaedWages","plOaedWages");
            // Factor and DistrType are mapped with no decimal pattern.
            MetaData.FieldMappings.Add("Factor","plFactor");
            MetaData.FieldMappings.Add("DistrType","plDistrType");
            // Each of the four Fd columns holds its own reference, and FdgrOrderNo holds the order
            // value that goes with FdgrID.
            MetaData.FieldMappings.Add("FdslID","plFdslID");
            MetaData.FieldMappings.Add("FdstID","plFdstID");
            MetaData.FieldMappings.Add("FdtnID","plFdtnID");
            MetaData.FieldMappings.Add("FdgrID","plFdgrID");
            MetaData.FieldMappings.Add("FdgrOrderNo","plFdgrOrderNo");
            MetaData.FieldMappings.Add("AssignType","plAssignType");
            MetaData.DecimalMappings.Add("SickSubsidy","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("SickSubsidy","plSickSubsidy");
            MetaData.DecimalMappings.Add("FloatValueMoney","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("FloatValueMoney","plFloatValueMoney");
            MetaData.DecimalMappings.Add("EEE","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EEE","plEEE");
            MetaData.DecimalMappings.Add("Reduction","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Reduction","plReduction");
            MetaData.DecimalMappings.Add("EmployeeCharge","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge","plEmployeeCharge");
        }

        #endregion
        
        #region Find and Where

        /// <summary>
        /// Searches for the specified object and returns the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The match.</param>
        public new plPerCharWageFinDimDataObject Find(Predicate<plPerCharWageFinDimDataObject> match)
        {
            return base.Find(match);
        }
        
        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified predicate and returns a List.
        /// </summary>
        /// <param name="match">The match.</param>
        public new List<plPerCharWageFinDimDataObject> FindAll(Predicate<plPerCharWageFinDimDataObject> match)
        {
            return base.FindAll(match);
        }

        #endregion

    }

    #endregion
}
