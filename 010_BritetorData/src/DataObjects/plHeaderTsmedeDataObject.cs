namespace Britetor.Data.DataObjects
{
	using System;
    using System.Data;
    using System.Collections.Generic;
    using System.ComponentModel;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;
    


    /// <summary>
    /// Represents a single row of the 'dbo.plHeaderTsmede' table.
    /// This is a wrapper class to create a typed DataObject.
    /// </summary>
    public class plHeaderTsmedeDataObject : slDataObject
    {
        #region Member variables
        plTsmedeDataCollection _TsmedeData;
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing DataRow; the context given is also handed on to the detail collection.
        /// </summary>
        public plHeaderTsmedeDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

        #endregion

        /// <summary>
        /// Stored in the PaymentArea column as its number: EteCash is 1 and each later member
        /// counts up by one (EteTransfer 2, Internetbanking 3, D24 4, DOY 5). Inserting or
        /// reordering members changes the meaning of rows already saved, and 0 has no member.
        /// </summary>
        public enum PaymentAreaEnum
        {
        
            EteCash = 1,
        
            EteTransfer,
        
            Internetbanking,
        
            D24,
        
            DOY
        
        }

        #region Simple Properties

        /// <summary>
		/// Gets/sets the property value of the 'ID' field.
		/// </summary>
        public string ID
        {
            get { return GetRawValue<System.String>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'CompID' field.
		/// </summary>
        public string CompID
        {
            get { return GetRawValue<System.String>("plCompID"); }
            set { SetRawValueString("plCompID", "CompID", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'CmpsID' field.
		/// </summary>
        public string CmpsID
        {
            get { return GetRawValue<System.String>("plCmpsID"); }
            set { SetRawValueString("plCmpsID", "CmpsID", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'ForYear' field.
		/// </summary>
        public string ForYear
        {
            get { return GetRawValue<System.String>("plForYear"); }
            set { SetRawValueString("plForYear", "ForYear", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'ForMonth' field.
		/// </summary>
        public string ForMonth
        {
            get { return GetRawValue<System.String>("plForMonth"); }
            set { SetRawValueString("plForMonth", "ForMonth", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'MatchOrMismatch' field.
		/// </summary>
        public System.Nullable<System.Int16> MatchOrMismatch
        {
            get { return GetRawValue<System.Nullable<System.Int16>>("plMatchOrMismatch"); }
            set { SetRawValueNullable<System.Int16>("plMatchOrMismatch", "MatchOrMismatch", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'PostalCode' field.
		/// </summary>
        public string PostalCode
        {
            get { return GetRawValue<System.String>("plPostalCode"); }
            set { SetRawValueString("plPostalCode", "PostalCode", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'CityDescr' field.
		/// </summary>
        public string CityDescr
        {
            get { return GetRawValue<System.String>("plCityDescr"); }
            set { SetRawValueString("plCityDescr", "CityDescr", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'Address' field.
		/// </summary>
        public string Address
        {
            get { return GetRawValue<System.String>("plAddress"); }
            set { SetRawValueString("plAddress", "Address", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'CompanyTitle' field.
		/// </summary>
        public string CompanyTitle
        {
            get { return GetRawValue<System.String>("plCompanyTitle"); }
            set { SetRawValueString("plCompanyTitle", "CompanyTitle", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'AME' field.
		/// </summary>
        public string AME
        {
            get { return GetRawValue<System.String>("plAME"); }
            set { SetRawValueString("plAME", "AME", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'CityID' field.
		/// </summary>
        public string CityID
        {
            get { return GetRawValue<System.String>("plCityID"); }
            set { SetRawValueString("plCityID", "CityID", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'Salary' field.
		/// </summary>
        public System.Nullable<System.Decimal> Salary
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plSalary"); }
            // Every amount setter rounds before storing, so a value read back can differ from the
            // one assigned. The field name passed in selects how the rounding is done.
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "Salary"); SetRawValueNullable<System.Decimal>("plSalary", "Salary", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'mPensionPersonal' field.
		/// </summary>
        public System.Nullable<System.Decimal> mPensionPersonal
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plmPensionPersonal"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "mPensionPersonal"); SetRawValueNullable<System.Decimal>("plmPensionPersonal", "mPensionPersonal", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'mPensionEmployer' field.
		/// </summary>
        public System.Nullable<System.Decimal> mPensionEmployer
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plmPensionEmployer"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "mPensionEmployer"); SetRawValueNullable<System.Decimal>("plmPensionEmployer", "mPensionEmployer", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'SpecialIncrease' field.
		/// </summary>
        public System.Nullable<System.Decimal> SpecialIncrease
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plSpecialIncrease"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "SpecialIncrease"); SetRawValueNullable<System.Decimal>("plSpecialIncrease", "SpecialIncrease", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'SupplementaryPers' field.
		/// </summary>
        public System.Nullable<System.Decimal> SupplementaryPers
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plSupplementaryPers"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "SupplementaryPers"); SetRawValueNullable<System.Decimal>("plSupplementaryPers", "SupplementaryPers", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'SupplementaryEmple' field.
		/// </summary>
        public System.Nullable<System.Decimal> SupplementaryEmple
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plSupplementaryEmple"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "SupplementaryEmple"); SetRawValueNullable<System.Decimal>("plSupplementaryEmple", "SupplementaryEmple", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'Oneoff' field.
		/// </summary>
        public System.Nullable<System.Decimal> Oneoff
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plOneoff"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "Oneoff"); SetRawValueNullable<System.Decimal>("plOneoff", "Oneoff", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'KytPersonal' field.
		/// </summary>
        public System.Nullable<System.Decimal> KytPersonal
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plKytPersonal"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "KytPersonal"); SetRawValueNullable<System.Decimal>("plKytPersonal", "KytPersonal", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'KytEmployer' field.
		/// </summary>
        public System.Nullable<System.Decimal> KytEmployer
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plKytEmployer"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "KytEmployer"); SetRawValueNullable<System.Decimal>("plKytEmployer", "KytEmployer", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'mPensionAdd' field.
		/// </summary>
        public System.Nullable<System.Decimal> mPensionAdd
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plmPensionAdd"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "mPensionAdd"); SetRawValueNullable<System.Decimal>("plmPensionAdd", "mPensionAdd", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'SupplementaryAdd' field.
		/// </summary>
        public System.Nullable<System.Decimal> SupplementaryAdd
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plSupplementaryAdd"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "SupplementaryAdd"); SetRawValueNullable<System.Decimal>("plSupplementaryAdd", "SupplementaryAdd", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'SpecialIncreaseAdd' field.
		/// </summary>
        public System.Nullable<System.Decimal> SpecialIncreaseAdd
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plSpecialIncreaseAdd"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "SpecialIncreaseAdd"); SetRawValueNullable<System.Decimal>("plSpecialIncreaseAdd", "SpecialIncreaseAdd", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'OneOffAdd' field.
		/// </summary>
        public System.Nullable<System.Decimal> OneOffAdd
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plOneOffAdd"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "OneOffAdd"); SetRawValueNullable<System.Decimal>("plOneOffAdd", "OneOffAdd", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'KytAdd' field.
		/// </summary>
        public System.Nullable<System.Decimal> KytAdd
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plKytAdd"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "KytAdd"); SetRawValueNullable<System.Decimal>("plKytAdd", "KytAdd", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'TotalPayment' field.
		/// </summary>
        public System.Nullable<System.Decimal> TotalPayment
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plTotalPayment"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "TotalPayment"); SetRawValueNullable<System.Decimal>("plTotalPayment", "TotalPayment", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'PaymentDate' field.
		/// </summary>
        public System.Nullable<System.DateTime> PaymentDate
        {
            get { return GetRawValue<System.Nullable<System.DateTime>>("plPaymentDate"); }
            set { SetRawValueNullable<System.DateTime>("plPaymentDate", "PaymentDate", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'PaymentArea' field, mapped to the 'PaymentAreaEnum' enum type.
		/// </summary>
        public plHeaderTsmedeDataObject.PaymentAreaEnum? PaymentArea
        {
            // The enum type is passed explicitly so the raw column value can be turned into the
            // nullable PaymentAreaEnum; a null column stays null.
            get { return GetRawValueEnum<plHeaderTsmedeDataObject.PaymentAreaEnum?>(typeof(plHeaderTsmedeDataObject.PaymentAreaEnum), "plPaymentArea"); }
            // The enum is written through its underlying number, matching the numbering of
            // PaymentAreaEnum above.
            set { SetRawValueNullable<plHeaderTsmedeDataObject.PaymentAreaEnum>("plPaymentArea", "PaymentArea", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'FromDate' field.
		/// </summary>
        public System.Nullable<System.DateTime> FromDate
        {
            get { return GetRawValue<System.Nullable<System.DateTime>>("plFromDate"); }
            set { SetRawValueNullable<System.DateTime>("plFromDate", "FromDate", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'ToDate' field.
		/// </summary>
        public System.Nullable<System.DateTime> ToDate
        {
            get { return GetRawValue<System.Nullable<System.DateTime>>("plToDate"); }
            set { SetRawValueNullable<System.DateTime>("plToDate", "ToDate", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'ExportedToFile' field.
		/// </summary>
        public System.Nullable<System.Int16> ExportedToFile
        {
            get { return GetRawValue<System.Nullable<System.Int16>>("plExportedToFile"); }
            set { SetRawValueNullable<System.Int16>("plExportedToFile", "ExportedToFile", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'CurrID' field.
		/// </summary>
        public string CurrID
        {
            get { return GetRawValue<System.String>("plCurrID"); }
            set { SetRawValueString("plCurrID", "CurrID", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'IsModifiedByUser' field.
		/// </summary>
        public System.Nullable<System.Int16> IsModifiedByUser
        {
            get { return GetRawValue<System.Nullable<System.Int16>>("plIsModifiedByUser"); }
            set { SetRawValueNullable<System.Int16>("plIsModifiedByUser", "IsModifiedByUser", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'ExtraCharges' field.
		/// </summary>
        public System.Nullable<System.Decimal> ExtraCharges
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plExtraCharges"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "ExtraCharges"); SetRawValueNullable<System.Decimal>("plExtraCharges", "ExtraCharges", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'ExtraChargesAdd' field.
		/// </summary>
        public System.Nullable<System.Decimal> ExtraChargesAdd
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plExtraChargesAdd"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "ExtraChargesAdd"); SetRawValueNullable<System.Decimal>("plExtraChargesAdd", "ExtraChargesAdd", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'RevNum' field.
		/// </summary>
        public System.Nullable<System.Int32> RevNum
        {
            get { return GetRawValue<System.Nullable<System.Int32>>("plRevNum"); }
            set { SetRawValueNullable<System.Int32>("plRevNum", "RevNum", value); }
        }
        #endregion

        #region Complex Properties

        /// <summary>
		/// Gets the typed collection of related DataObjects of type plTsmedeDataDataObject,
		///  using the 'plHeaderTsmedeplIDToplTsmedeDataplHetsIDRel' relation.
		/// </summary>
        [slTypedCollection(typeof(plTsmedeDataDataObject))]
        public plTsmedeDataCollection TsmedeData
        {
            get
            {
                // Built once on first access and then cached, so every caller shares the same
                // collection instance.
                if(_TsmedeData == null)
                {
                    _TsmedeData = new plTsmedeDataCollection();
                    // Parent, relation name and context are all set before the collection is first
                    // returned, which ties its lines to this header's ID.
                    _TsmedeData.ParentObject = this;
                    // This must match the relation name exactly, or the detail lines will not be
                    // linked to this header.
                    _TsmedeData.RelationName = "plHeaderTsmedeplIDToplTsmedeDataplHetsIDRel";
                    _TsmedeData.DataObjectContext = this.DataObjectContext;
                }
                return _TsmedeData;
            }
        }
        #endregion

        #region Validation

        #region Null Rule functions

        private bool CheckNull_ID()
        {
            return (this.ID != null);
        }

        private bool CheckNull_CompID()
        {
            return (this.CompID != null);
        }

        private bool CheckNull_CmpsID()
        {
            return (this.CmpsID != null);
        }

        private bool CheckNull_ForYear()
        {
            return (this.ForYear != null);
        }

        private bool CheckNull_ForMonth()
        {
            return (this.ForMonth != null);
        }

        private bool CheckNull_ExportedToFile()
        {
            return (this.ExportedToFile != null);
        }

        private bool CheckNull_CurrID()
        {
            return (this.CurrID != null);
        }

        private bool CheckNull_IsModifiedByUser()
        {
            return (this.IsModifiedByUser != null);
        }

        private bool CheckNull_RevNum()
        {
            return (this.RevNum != null);
        }

        #endregion

        #region Length Rule functions

        /// <summary>
        /// A null value passes the length rules, so a missing required field reports only its null
        /// message and not a length error as well.
        /// </summary>
        private bool CheckSize_ForYear()
        {
            return (this.ForYear == null) || (this.ForYear.Length <= 4);
        }

        private bool CheckSize_ForMonth()
        {
            return (this.ForMonth == null) || (this.ForMonth.Length <= 2);
        }

        /// <summary>
        /// PostalCode, CityDescr, Address, CompanyTitle and AME have length limits but no null
        /// rule, so they may be left empty.
        /// </summary>
        private bool CheckSize_PostalCode()
        {
            return (this.PostalCode == null) || (this.PostalCode.Length <= 6);
        }

        private bool CheckSize_CityDescr()
        {
            return (this.CityDescr == null) || (this.CityDescr.Length <= 15);
        }

        private bool CheckSize_Address()
        {
            return (this.Address == null) || (this.Address.Length <= 25);
        }

        private bool CheckSize_CompanyTitle()
        {
            return (this.CompanyTitle == null) || (this.CompanyTitle.Length <= 40);
        }

        private bool CheckSize_AME()
        {
            return (this.AME == null) || (this.AME.Length <= 7);
        }

        #endregion

        /// <summary>
        /// Called by the base class' constructor to create the list of validation rules
        /// that need to be applied to this object.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            // Rules are keyed by property name, so ForYear and ForMonth each carry two rules, one
            // for null and one for length. Both of those rules can fail on the same field.
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", this.CheckNull_ID));
            rules.Add(new SimpleRule("CompID", "Company cannot be null", this.CheckNull_CompID));
            rules.Add(new SimpleRule("CmpsID", "Company site cannot be null", this.CheckNull_CmpsID));
            rules.Add(new SimpleRule("ForYear", "For year cannot be null", this.CheckNull_ForYear));
            rules.Add(new SimpleRule("ForMonth", "For month cannot be null", this.CheckNull_ForMonth));
            rules.Add(new SimpleRule("ExportedToFile", "Exported to file cannot be null", this.CheckNull_ExportedToFile));
            // CurrID is required but InitDefaultValues does not set it, so a new record fails
            // validation until a currency is assigned.
            rules.Add(new SimpleRule("CurrID", "Currency cannot be null", this.CheckNull_CurrID));
            rules.Add(new SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null", this.CheckNull_IsModifiedByUser));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", this.CheckNull_RevNum));
            rules.Add(new SimpleRule("ForYear", "ForYear exceeds the maximum length assigned", this.CheckSize_ForYear));
            rules.Add(new SimpleRule("ForMonth", "ForMonth exceeds the maximum length assigned", this.CheckSize_ForMonth));
            rules.Add(new SimpleRule("PostalCode", "PostalCode exceeds the maximum length assigned", this.CheckSize_PostalCode));
            rules.Add(new SimpleRule("CityDescr", "CityDescr exceeds the maximum length assigned", this.CheckSize_CityDescr));
            rules.Add(new SimpleRule("Address", "Address exceeds the maximum length assigned", this.CheckSize_Address));
            rules.Add(new SimpleRule("CompanyTitle", "CompanyTitle exceeds the maximum length assigned", this.CheckSize_CompanyTitle));
            rules.Add(new SimpleRule("AME", "AME exceeds the maximum length assigned", this.CheckSize_AME));
            return rules;
        }
        #endregion

        /// <summary>
        /// Gives a new record a fresh ID, the flags set to 0 and RevNum 1, so those required fields
        /// pass validation. CompID, CmpsID, ForYear, ForMonth and CurrID still have to be set by
        /// the caller.
        /// </summary>
        public override void InitDefaultValues() 
        {
            this.ID = this.NewGuid();
            this.ExportedToFile = 0;
            this.MatchOrMismatch = 0;
            // The main amounts and ExtraChargesAdd start at 0, but mPensionAdd, SupplementaryAdd,
            // SpecialIncreaseAdd, OneOffAdd and KytAdd are not set and stay null.
            this.TotalPayment = 0M;
            this.mPensionPersonal = 0M;
            this.mPensionEmployer = 0M;
            this.SpecialIncrease = 0M;
            this.SupplementaryPers = 0M;
            this.SupplementaryEmple = 0M;
            this.Oneoff = 0M;
            this.KytPersonal = 0M;
            this.KytEmployer = 0M;
            this.Salary = 0M;
            this.IsModifiedByUser = 0;
            this.ExtraCharges = 0M;
            this.ExtraChargesAdd = 0M;
            // Revision numbering starts at 1 for a new record.
            this.RevNum = 1;
        }

        #region Default Values

        /// <summary>
        /// Called when the application is searching for a default value for 
        /// this ID field while creating a new record.
        /// Returns a newly generated unique ID.
        /// </summary>
        public virtual string NewGuid()
        {
            // Virtual, so a derived type can supply its own ID scheme; the value is stored as the
            // string form of the generated id.
            return slSys.NewGuid().ToString();
        }
        #endregion
    }
}
