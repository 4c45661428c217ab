/*
 * Wraps one DataRow as a header record whose typed properties read and write "pl"-prefixed columns
 * through the slDataObject base, passing each column name and property name to the base setters.
 * Decimal amounts pass through the base rounding helper before they are stored. Child rows are
 * reached through a collection that is built on first read, linked to this object by a named
 * relation, and given the same data object context. CreateRules adds null and maximum-length
 * checks to the base rule list. InitDefaultValues fills the key, revision and flag columns so that
 * a new record meets the null rules for those four columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects {
    public class plHeaderTayfeDataObject : slDataObject {

        /// <summary>
        /// Cached child collection; it stays null until Tayfedata is first read, and the same
        /// instance is returned on every later read.
        /// </summary>
        private plTayfeDataCollection _Tayfedata;
        
        /// <summary>
        /// This constructor sets no values itself; InitDefaultValues is where starting values for a
        /// new record are filled in.
        /// </summary>
        public plHeaderTayfeDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}
          
        /// <summary>
        /// Each property reads its "pl" column with GetRawValue and hands both the column name and
        /// the public property name to the base setter.
        /// </summary>
        public string ID {
            get { return GetRawValue<String>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }

        public string CompID {
            get { return GetRawValue<String>("plCompID"); }
            set { SetRawValueString("plCompID", "CompID", value); }
        }

        public string CmpsID {
            get { return GetRawValue<String>("plCmpsID"); }
            set { SetRawValueString("plCmpsID", "CmpsID", value); }
        }

        public string AmEmployer {
            get { return GetRawValue<String>("plAmEmployer"); }
            set { SetRawValueString("plAmEmployer", "AmEmployer", value); }
        }

        public string DebtorCode {
            get { return GetRawValue<String>("plDebtorCode"); }
            set { SetRawValueString("plDebtorCode", "DebtorCode", value); }
        }

        public string ForYear {
            get { return GetRawValue<String>("plForYear"); }
            set { SetRawValueString("plForYear", "ForYear", value); }
        }

        public string ForMonth {
            get { return GetRawValue<String>("plForMonth"); }
            set { SetRawValueString("plForMonth", "ForMonth", value); }
        }

        /// <summary>
        /// Short flag column that InitDefaultValues starts at 0; its null rule means it must always
        /// hold a value.
        /// </summary>
        public Nullable<short> ExportedToFile {
            get { return GetRawValue<Nullable<short>>("plExportedToFile"); }
            set { SetRawValueNullable<short>("plExportedToFile", "ExportedToFile", value); }
        }

        public Nullable<short> IsModifiedByUser {
            get { return GetRawValue<Nullable<short>>("plIsModifiedByUser"); }
            set { SetRawValueNullable<short>("plIsModifiedByUser", "IsModifiedByUser", value); }
        }

        public string WakiIDCode {
            get { return GetRawValue<String>("plWakiIDCode"); }
            set { SetRawValueString("plWakiIDCode", "WakiIDCode", value); }
        }

        /// <summary>
        /// CreateRules below adds no check for this column, and none for LineKind, the charges,
        /// InsuredDays or Wages.
        /// </summary>
        public string PatyID {
            get { return GetRawValue<String>("plPatyID"); }
            set { SetRawValueString("plPatyID", "PatyID", value); }
        }

        /// <summary>
        /// New records start at revision 1; the null rule requires it to stay set.
        /// </summary>
        public Nullable<int> RevNum {
            get { return GetRawValue<Nullable<int>>("plRevNum"); }
            set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
        }

        /// <summary>
        /// The incoming value is replaced by the base GetRoundedValue result for this property
        /// name, cast back to decimal? and only then stored, so the column holds the rounded amount
        /// rather than the raw input; EmployerCharge, InsuredDays and Wages follow the same steps.
        /// </summary>
        public Nullable<decimal> EmployeeCharge {
            get { return GetRawValue<Nullable<decimal>>("plEmployeeCharge"); }
            set { value = (decimal?)base.GetRoundedValue(value, "EmployeeCharge"); SetRawValueNullable<decimal>("plEmployeeCharge", "EmployeeCharge", value); }
        }

        public Nullable<decimal> EmployerCharge {
            get { return GetRawValue<Nullable<decimal>>("plEmployerCharge"); }
            set { value = (decimal?)base.GetRoundedValue(value, "EmployerCharge"); SetRawValueNullable<decimal>("plEmployerCharge", "EmployerCharge", value); }
        }

        public Nullable<decimal> InsuredDays {
            get { return GetRawValue<Nullable<decimal>>("plInsuredDays"); }
            set { value = (decimal?)base.GetRoundedValue(value, "InsuredDays"); SetRawValueNullable<decimal>("plInsuredDays", "InsuredDays", value); }
        }

        public Nullable<short> LineKind {
            get { return GetRawValue<Nullable<short>>("plLineKind"); }
            set { SetRawValueNullable<short>("plLineKind", "LineKind", value); }
        }

        public Nullable<decimal> Wages {
            get { return GetRawValue<Nullable<decimal>>("plWages"); }
            set { value = (decimal?)base.GetRoundedValue(value, "Wages"); SetRawValueNullable<decimal>("plWages", "Wages", value); }
        }
		
        /// <summary>
        /// The attribute names plTayfeDataDataObject as the element type of this collection.
        /// </summary>
        [slTypedCollection(typeof(plTayfeDataDataObject))]
        public plTayfeDataCollection Tayfedata{ 
            get {
                // Parent, relation name and context are set only when the collection is first
                // built, so a DataObjectContext changed later does not reach a collection that
                // already exists.
                if (this._Tayfedata == null) {
                    this._Tayfedata = new plTayfeDataCollection();
                    this._Tayfedata.ParentObject = this;
                    this._Tayfedata.RelationName = "plHeaderTayfeplIDToplTayfeDataplHetaIDRel";
                    this._Tayfedata.DataObjectContext = this.DataObjectContext; 
                }
                return this._Tayfedata;
            }
        }
        /// <summary>
        /// Each CheckNull_ method returns true when its property holds a value; an empty string
        /// counts as set, and only null fails.
        /// </summary>
        private bool CheckNull_ID() {
            return ID != null;
        }

        private bool CheckNull_CompID() {
            return CompID != null;
        }

        private bool CheckNull_CmpsID() {
            return CmpsID != null;
        }

        private bool CheckNull_AmEmployer() {
            return AmEmployer != null;
        }

        private bool CheckNull_DebtorCode() {
            return DebtorCode != null;
        }

        private bool CheckNull_ForYear() {
            return ForYear != null;
        }

        private bool CheckNull_ForMonth() {
            return ForMonth != null;
        }

        private bool CheckNull_ExportedToFile() {
            return ExportedToFile != null;
        }

        private bool CheckNull_IsModifiedByUser() {
            return IsModifiedByUser != null;
        }

        private bool CheckNull_RevNum() {
            return RevNum != null;
        }

        /// <summary>
        /// Length checks pass on null, so a null value fails only its separate CheckNull_ rule; for
        /// example, a 7-character AmEmployer passes and an 8-character one fails.
        /// </summary>
        private bool CheckSize_AmEmployer() {
            return AmEmployer == null || AmEmployer.Length <= 7;
        }

        private bool CheckSize_DebtorCode() {
            return DebtorCode == null || DebtorCode.Length <= 4;
        }

        private bool CheckSize_ForYear() {
            return ForYear == null || ForYear.Length <= 4;
        }

        private bool CheckSize_ForMonth() {
            return ForMonth == null || ForMonth.Length <= 2;
        }

        /// <summary>
        /// WakiIDCode has a length rule but no null rule, so null is accepted and anything longer
        /// than 2 characters fails.
        /// </summary>
        private bool CheckSize_WakiIDCode() {
            return WakiIDCode == null || WakiIDCode.Length <= 2;
        }
        
        /// <summary>
        /// Base rules come first, then these; AmEmployer, DebtorCode, ForYear and ForMonth each get
        /// both a null rule and a length rule, and the null rules are added before the length
        /// rules.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("CompID", "Company cannot be null", CheckNull_CompID));
            rules.Add(new SimpleRule("CmpsID", "Company site cannot be null", CheckNull_CmpsID));
            rules.Add(new SimpleRule("AmEmployer", "AM employer cannot be null", CheckNull_AmEmployer));
            rules.Add(new SimpleRule("DebtorCode", "Debtor code cannot be null", CheckNull_DebtorCode));
            rules.Add(new SimpleRule("ForYear", "For year cannot be null", CheckNull_ForYear));
            rules.Add(new SimpleRule("ForMonth", "For month cannot be null", CheckNull_ForMonth));
            rules.Add(new SimpleRule("ExportedToFile", "Exported to file cannot be null", CheckNull_ExportedToFile));
            rules.Add(new SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null", CheckNull_IsModifiedByUser));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("AmEmployer", "AmEmployer exceeds the maximum length assigned", CheckSize_AmEmployer));
            rules.Add(new SimpleRule("DebtorCode", "DebtorCode exceeds the maximum length assigned", CheckSize_DebtorCode));
            rules.Add(new SimpleRule("ForYear", "ForYear exceeds the maximum length assigned", CheckSize_ForYear));
            rules.Add(new SimpleRule("ForMonth", "ForMonth exceeds the maximum length assigned", CheckSize_ForMonth));
            rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", CheckSize_WakiIDCode));

            return rules;
        }
		
        /// <summary>
        /// Gives a new record a fresh key, revision 1 and both flags set to 0; CompID, CmpsID,
        /// AmEmployer, DebtorCode, ForYear and ForMonth stay unset and must be supplied before
        /// their null rules pass.
        /// </summary>
        public override void InitDefaultValues() {		
			ID = NewGuid();
			RevNum = 1;
			ExportedToFile = 0;
			IsModifiedByUser = 0; 
        }

		/// <summary>
		/// Virtual, so a subclass can change how ID is generated; here the key is the text form of
		/// slSys.NewGuid().
		/// </summary>
		public  virtual string NewGuid() {		  
            return slSys.NewGuid().ToString();
        }

    }
}
