namespace Britetor.Data.DataObjects
{
	using System;
    using System.Data;
    using System.Collections.Generic;
    using System.ComponentModel;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;
    

    /// <summary>
    /// Represents a single row of the 'dbo.plHeaderTeayfe' table.
    /// This is a wrapper class to create a typed DataObject.
    /// </summary>
    public class plHeaderTeayfeDataObject : slDataObject
    {
        #region Member variables
        plTeayfeDataCollection _Teayfedata;
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing DataRow; the context given is also handed on to the detail collection.
        /// </summary>
        public plHeaderTeayfeDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

        #endregion
        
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
		/// Gets/sets the property value of the 'AmEmployer' field.
		/// </summary>
        public string AmEmployer
        {
            get { return GetRawValue<System.String>("plAmEmployer"); }
            set { SetRawValueString("plAmEmployer", "AmEmployer", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'DebtorCode' field.
		/// </summary>
        public string DebtorCode
        {
            get { return GetRawValue<System.String>("plDebtorCode"); }
            set { SetRawValueString("plDebtorCode", "DebtorCode", value); }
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
		/// Gets/sets the property value of the 'ExportedToFile' field.
		/// </summary>
        public System.Nullable<System.Int16> ExportedToFile
        {
            // Flags are stored as nullable Int16 values. They must be non-null to pass validation,
            // and InitDefaultValues sets them to 0.
            get { return GetRawValue<System.Nullable<System.Int16>>("plExportedToFile"); }
            set { SetRawValueNullable<System.Int16>("plExportedToFile", "ExportedToFile", value); }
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
		/// Gets/sets the property value of the 'WakiIDCode' field.
		/// </summary>
        public string WakiIDCode
        {
            get { return GetRawValue<System.String>("plWakiIDCode"); }
            set { SetRawValueString("plWakiIDCode", "WakiIDCode", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'PatyID' field.
		/// </summary>
        public string PatyID
        {
            get { return GetRawValue<System.String>("plPatyID"); }
            set { SetRawValueString("plPatyID", "PatyID", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'IsTeax' field.
		/// </summary>
        public System.Nullable<System.Int16> IsTeax
        {
            get { return GetRawValue<System.Nullable<System.Int16>>("plIsTeax"); }
            set { SetRawValueNullable<System.Int16>("plIsTeax", "IsTeax", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'RevNum' field.
		/// </summary>
        public System.Nullable<System.Int32> RevNum
        {
            get { return GetRawValue<System.Nullable<System.Int32>>("plRevNum"); }
            set { SetRawValueNullable<System.Int32>("plRevNum", "RevNum", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'Wages' field.
		/// </summary>
        public System.Nullable<System.Decimal> Wages
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plWages"); }
            // The amount is rounded before it is stored, so reading it back can return a value
            // different from the one assigned.
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "Wages"); SetRawValueNullable<System.Decimal>("plWages", "Wages", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'EmployeeCharge' field.
		/// </summary>
        public System.Nullable<System.Decimal> EmployeeCharge
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plEmployeeCharge"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "EmployeeCharge"); SetRawValueNullable<System.Decimal>("plEmployeeCharge", "EmployeeCharge", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'EmployerCharge' field.
		/// </summary>
        public System.Nullable<System.Decimal> EmployerCharge
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plEmployerCharge"); }
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "EmployerCharge"); SetRawValueNullable<System.Decimal>("plEmployerCharge", "EmployerCharge", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'LineKind' field.
		/// </summary>
        public System.Nullable<System.Int16> LineKind
        {
            get { return GetRawValue<System.Nullable<System.Int16>>("plLineKind"); }
            set { SetRawValueNullable<System.Int16>("plLineKind", "LineKind", value); }
        }

        /// <summary>
		/// Gets/sets the property value of the 'InsuredDays' field.
		/// </summary>
        public System.Nullable<System.Decimal> InsuredDays
        {
            get { return GetRawValue<System.Nullable<System.Decimal>>("plInsuredDays"); }
            // InsuredDays goes through the same rounding as the money amounts.
            set { value = (System.Nullable<System.Decimal>)GetRoundedValue(value, "InsuredDays"); SetRawValueNullable<System.Decimal>("plInsuredDays", "InsuredDays", value); }
        }
        #endregion
        
        #region Complex Properties

        /// <summary>
		/// Gets the typed collection of related DataObjects of type plTeayfeDataDataObject,
		///  using the 'plHeaderTeayfeplIDToplTeayfeDataplHetfIDRel' relation.
		/// </summary>
        [slTypedCollection(typeof(plTeayfeDataDataObject))]
        public plTeayfeDataCollection Teayfedata
        {
            get
            {
                // Built once on first access and then cached, so every caller shares this one
                // collection.
                if(_Teayfedata == null)
                {
                    _Teayfedata = new plTeayfeDataCollection();
                    _Teayfedata.ParentObject = this;
                    // This must match the relation name exactly, or the detail lines will not be
                    // linked to this header's ID.
                    _Teayfedata.RelationName = "plHeaderTeayfeplIDToplTeayfeDataplHetfIDRel";
                    _Teayfedata.DataObjectContext = this.DataObjectContext;
                }
                return _Teayfedata;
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

        private bool CheckNull_AmEmployer()
        {
            return (this.AmEmployer != null);
        }

        private bool CheckNull_DebtorCode()
        {
            return (this.DebtorCode != null);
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

        private bool CheckNull_IsModifiedByUser()
        {
            return (this.IsModifiedByUser != null);
        }

        private bool CheckNull_IsTeax()
        {
            return (this.IsTeax != null);
        }

        private bool CheckNull_RevNum()
        {
            return (this.RevNum != null);
        }

        #endregion

        #region Length Rule functions

        private bool CheckSize_AmEmployer()
        {
            // A null value passes the length rules, so a missing required field reports only its
            // null message. For example, an AmEmployer of 8 characters fails this rule, while 7
            // characters pass.
            return (this.AmEmployer == null) || (this.AmEmployer.Length <= 7);
        }

        private bool CheckSize_DebtorCode()
        {
            return (this.DebtorCode == null) || (this.DebtorCode.Length <= 4);
        }

        private bool CheckSize_ForYear()
        {
            return (this.ForYear == null) || (this.ForYear.Length <= 4);
        }

        private bool CheckSize_ForMonth()
        {
            // ForMonth allows at most 2 characters and ForYear at most 4.
            return (this.ForMonth == null) || (this.ForMonth.Length <= 2);
        }

        private bool CheckSize_WakiIDCode()
        {
            // WakiIDCode has a length limit but no null rule, so it may be left empty; PatyID has
            // no rule at all.
            return (this.WakiIDCode == null) || (this.WakiIDCode.Length <= 2);
        }

        #endregion

        /// <summary>
        /// Called by the base class' constructor to create the list of validation rules
        /// that need to be applied to this object.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            // Rules are keyed by property name, so AmEmployer, DebtorCode, ForYear and ForMonth
            // each carry both a null rule and a length rule.
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", this.CheckNull_ID));
            rules.Add(new SimpleRule("CompID", "Company cannot be null", this.CheckNull_CompID));
            rules.Add(new SimpleRule("CmpsID", "Company site cannot be null", this.CheckNull_CmpsID));
            rules.Add(new SimpleRule("AmEmployer", "AM employer cannot be null", this.CheckNull_AmEmployer));
            rules.Add(new SimpleRule("DebtorCode", "Debtor code cannot be null", this.CheckNull_DebtorCode));
            rules.Add(new SimpleRule("ForYear", "For year cannot be null", this.CheckNull_ForYear));
            rules.Add(new SimpleRule("ForMonth", "For month cannot be null", this.CheckNull_ForMonth));
            rules.Add(new SimpleRule("ExportedToFile", "Exported to file cannot be null", this.CheckNull_ExportedToFile));
            rules.Add(new SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null", this.CheckNull_IsModifiedByUser));
            rules.Add(new SimpleRule("IsTeax", "IsTeax cannot be null", this.CheckNull_IsTeax));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", this.CheckNull_RevNum));
            rules.Add(new SimpleRule("AmEmployer", "AmEmployer exceeds the maximum length assigned", this.CheckSize_AmEmployer));
            rules.Add(new SimpleRule("DebtorCode", "DebtorCode exceeds the maximum length assigned", this.CheckSize_DebtorCode));
            rules.Add(new SimpleRule("ForYear", "ForYear exceeds the maximum length assigned", this.CheckSize_ForYear));
            rules.Add(new SimpleRule("ForMonth", "ForMonth exceeds the maximum length assigned", this.CheckSize_ForMonth));
            rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", this.CheckSize_WakiIDCode));
            return rules;
        }
        #endregion

        /// <summary>
        /// Gives a new record a fresh ID, the three flags set to 0 and RevNum 1, so those required
        /// fields pass validation. CompID, CmpsID, AmEmployer, DebtorCode, ForYear and ForMonth are
        /// left for the caller to set.
        /// </summary>
        public override void InitDefaultValues() 
        {
            this.ID = this.NewGuid();
            this.ExportedToFile = 0;
            this.IsModifiedByUser = 0;
            this.IsTeax = 0;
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
