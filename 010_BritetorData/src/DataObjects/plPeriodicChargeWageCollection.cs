using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
    #region plPeriodicChargeWageCollection class

    /// <summary>
    /// DataObject collection class that holds <see cref="Britetor.Data.DataObjects.plPeriodicChargeWageDataObject"/> objects.
    /// <para>Table: plPeriodicChargeWage</para>
    /// </summary>
    public class plPeriodicChargeWageCollection : slDataObjectCollection
	{
		
        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public plPeriodicChargeWageCollection() : base(typeof(plPeriodicChargeWageDataObject))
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
                return "plPeriodicChargeWage";
            }
        }

        #endregion
        
        #region View Management

        private slBindingCollectionView<plPeriodicChargeWageDataObject> _View;

        /// <summary>
        /// Return the a typed view over this data object.
        /// Multiple calls to this property return the same instance.
        /// </summary>
        [slTypedCollection(typeof(plPeriodicChargeWageDataObject))]
        public slBindingCollectionView<plPeriodicChargeWageDataObject> DefaultView
        {
            get
            {
                // The view is created once and then reused.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plPeriodicChargeWageDataObject>(this);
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
        public virtual new plPeriodicChargeWageDataObject this[int index]
        {            
            get
            {
                return (plPeriodicChargeWageDataObject)base[index];
            }
        }

        #endregion
        
        #region Add (TypedMethods)

        /// <summary>
        /// Adds the specified typed data object.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(plPeriodicChargeWageDataObject value)
        {
            return base.AddItem(value);
        }

        #endregion

        #region NewItem     

        /// <summary>
        /// Adds the new item to the collection and returns its typed object representation.
        /// </summary>
        public new plPeriodicChargeWageDataObject New()
        {
            // The base call adds the new row to the collection before it is returned.
            return (plPeriodicChargeWageDataObject)base.NewItem();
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
            // PediID is the key to the parent plPeriodic row, which reaches these rows through its
            // ChargePerWage relation.
            MetaData.FieldMappings.Add("PediID","plPediID");
            MetaData.FieldMappings.Add("CurrID","plCurrID");
            MetaData.FieldMappings.Add("SciiID","plSciiID");
            MetaData.FieldMappings.Add("WadeID","plWadeID");
            // Each of the money, hours and days values has its own FideID column mapped beside it.
            MetaData.FieldMappings.Add("FideIDMoney","plFideIDMoney");
            // Every money amount takes its decimals from this row's CurrID through gxCurrency
            // ValueDecs, so CurrID has to be set before the amounts are rounded.
            MetaData.DecimalMappings.Add("FloatValueMoney","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("FloatValueMoney","plFloatValueMoney");
            MetaData.FieldMappings.Add("FideIDHours","plFideIDHours");
            // Hours and days use fixed patterns that do not depend on the currency.
            MetaData.DecimalMappings.Add("FloatValueHours","pl:#:ho");
            MetaData.FieldMappings.Add("FloatValueHours","plFloatValueHours");
            MetaData.FieldMappings.Add("FideIDDays","plFideIDDays");
            MetaData.DecimalMappings.Add("FloatValueDays","pl:#:da");
            MetaData.FieldMappings.Add("FloatValueDays","plFloatValueDays");
            MetaData.DecimalMappings.Add("EmployeeCharge","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge","plEmployeeCharge");
            MetaData.DecimalMappings.Add("EmployerCharge","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge","plEmployerCharge");
            MetaData.DecimalMappings.Add("EEE","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EEE","plEEE");
            MetaData.DecimalMappings.Add("Reduction","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Reduction","plReduction");
            MetaData.FieldMappings.Add("IncoID","plIncoID");
            MetaData.FieldMappings.Add("WakiID","plWakiID");
            MetaData.DecimalMappings.Add("RealWages","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("RealWages","plRealWages");
            // InsuredDailyWage has no decimal mapping, unlike InsuredWages, so it is not given the
            // currency rounding; HasInsDailyWage sits beside it.
            MetaData.FieldMappings.Add("InsuredDailyWage","plInsuredDailyWage");
            MetaData.FieldMappings.Add("HasInsDailyWage","plHasInsDailyWage");
            MetaData.DecimalMappings.Add("OaedWages","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("OaedWages","plOaedWages");
            // OaedPercent has no decimal pattern, while OaedWages uses the currency pattern.
            MetaData.FieldMappings.Add("OaedPercent","plOaedPercent");
            MetaData.FieldMappings.Add("FideIDErCharge","plFideIDErCharge");
            MetaData.FieldMappings.Add("FideIDOaedSub","plFideIDOaedSub");
            MetaData.DecimalMappings.Add("SickSubsidy","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("SickSubsidy","plSickSubsidy");
            MetaData.DecimalMappings.Add("InsuredWages","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("InsuredWages","plInsuredWages");
            MetaData.DecimalMappings.Add("LawReduction","!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("LawReduction","plLawReduction");
            MetaData.FieldMappings.Add("EmplID","plEmplID");
            MetaData.FieldMappings.Add("VasiEpidotis","plVasiEpidotis");
            // PerCharWageFinDim loads the breakdown rows whose plPecwID equals this row's plID,
            // giving a three-level chain from plPeriodic to plPeriodicChargeWage to
            // plPerCharWageFinDim.
            MetaData.LookupRelations.Add(new LookupRelation("PerCharWageFinDim", "plPerCharWageFinDim", "plID", "plPecwID", typeof(plPerCharWageFinDimCollection).AssemblyQualifiedName));
        }

        #endregion
        
        #region Find and Where

        /// <summary>
        /// Searches for the specified object and returns the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The match.</param>
        public new plPeriodicChargeWageDataObject Find(Predicate<plPeriodicChargeWageDataObject> match)
        {
            return base.Find(match);
        }
        
        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified predicate and returns a List.
        /// </summary>
        /// <param name="match">The match.</param>
        public new List<plPeriodicChargeWageDataObject> FindAll(Predicate<plPeriodicChargeWageDataObject> match)
        {
            return base.FindAll(match);
        }

        #endregion

    }

    #endregion
}
