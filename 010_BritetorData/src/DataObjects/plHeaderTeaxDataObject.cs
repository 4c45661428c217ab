/*
 * Wraps one DataRow as a header record whose typed properties read and write "pl"-prefixed columns
 * through the slDataObject base. Its child rows come from a collection that is built on first
 * read, linked by a named relation, and given this object's context. CreateRules adds null and
 * maximum-length checks to the base list. InitDefaultValues sets the key, flags and revision so
 * that a new record meets the null rules for those four columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects {
    public class plHeaderTeaxDataObject : slDataObject {

        /// <summary>
        /// Cached child collection; it stays null until TeaxData is first read, and then the same
        /// instance is reused.
        /// </summary>
        private plTeaxDataCollection _TeaxData;
        
        /// <summary>
        /// The row and context go straight to the base; starting values come from
        /// InitDefaultValues.
        /// </summary>
        public plHeaderTeaxDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}
          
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

        public string AmTeaxEmployer {
            get { return GetRawValue<String>("plAmTeaxEmployer"); }
            set { SetRawValueString("plAmTeaxEmployer", "AmTeaxEmployer", value); }
        }

        /// <summary>
        /// InitDefaultValues starts this flag at 0, and a null rule requires it to keep a value.
        /// </summary>
        public Nullable<short> ExportedToFile {
            get { return GetRawValue<Nullable<short>>("plExportedToFile"); }
            set { SetRawValueNullable<short>("plExportedToFile", "ExportedToFile", value); }
        }

        public string ForYear {
            get { return GetRawValue<String>("plForYear"); }
            set { SetRawValueString("plForYear", "ForYear", value); }
        }

        public string ForMonth {
            get { return GetRawValue<String>("plForMonth"); }
            set { SetRawValueString("plForMonth", "ForMonth", value); }
        }

        public string DebtorCode {
            get { return GetRawValue<String>("plDebtorCode"); }
            set { SetRawValueString("plDebtorCode", "DebtorCode", value); }
        }

        public Nullable<short> IsModifiedByUser {
            get { return GetRawValue<Nullable<short>>("plIsModifiedByUser"); }
            set { SetRawValueNullable<short>("plIsModifiedByUser", "IsModifiedByUser", value); }
        }

        /// <summary>
        /// Starts at 1 for a new record; its null rule means it must stay set.
        /// </summary>
        public Nullable<int> RevNum {
            get { return GetRawValue<Nullable<int>>("plRevNum"); }
            set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
        }
		
        /// <summary>
        /// The attribute names plTeaxDataDataObject as the collection's element type.
        /// </summary>
        [slTypedCollection(typeof(plTeaxDataDataObject))]
        public plTeaxDataCollection TeaxData{ 
            get {
                // Parent, relation name and context are assigned only on this first build, so a
                // later context change does not reach an existing collection.
                if (this._TeaxData == null) {
                    this._TeaxData = new plTeaxDataCollection();
                    this._TeaxData.ParentObject = this;
                    this._TeaxData.RelationName = "plHeaderTeaxplIDToplTeaxDataplHeteIDRel";
                    this._TeaxData.DataObjectContext = this.DataObjectContext; 
                }
                return this._TeaxData;
            }
        }
        /// <summary>
        /// Returns true when ID holds a value; an empty string passes and only null fails, as with
        /// every CheckNull_ method here.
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

        private bool CheckNull_AmTeaxEmployer() {
            return AmTeaxEmployer != null;
        }

        private bool CheckNull_ExportedToFile() {
            return ExportedToFile != null;
        }

        private bool CheckNull_ForYear() {
            return ForYear != null;
        }

        private bool CheckNull_ForMonth() {
            return ForMonth != null;
        }

        private bool CheckNull_DebtorCode() {
            return DebtorCode != null;
        }

        private bool CheckNull_IsModifiedByUser() {
            return IsModifiedByUser != null;
        }

        private bool CheckNull_RevNum() {
            return RevNum != null;
        }

        /// <summary>
        /// Null passes this check and is caught only by CheckNull_AmTeaxEmployer; 7 characters pass
        /// and 8 fail.
        /// </summary>
        private bool CheckSize_AmTeaxEmployer() {
            return AmTeaxEmployer == null || AmTeaxEmployer.Length <= 7;
        }

        /// <summary>
        /// ForYear accepts at most 2 characters here, so a 4-character year fails this rule and a
        /// 2-character one passes.
        /// </summary>
        private bool CheckSize_ForYear() {
            return ForYear == null || ForYear.Length <= 2;
        }

        private bool CheckSize_ForMonth() {
            return ForMonth == null || ForMonth.Length <= 2;
        }
        
        private bool CheckSize_DebtorCode() {
            return DebtorCode == null || DebtorCode.Length <= 4;
        }
        
        /// <summary>
        /// Base rules come first; every string column gets a null rule and a length rule, and the
        /// null rules are added before the length rules.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("CompID", "Company cannot be null", CheckNull_CompID));
            rules.Add(new SimpleRule("CmpsID", "Company site cannot be null", CheckNull_CmpsID));
            rules.Add(new SimpleRule("AmTeaxEmployer", "AM employer TEAX cannot be null", CheckNull_AmTeaxEmployer));
            rules.Add(new SimpleRule("ExportedToFile", "Exported to file cannot be null", CheckNull_ExportedToFile));
            rules.Add(new SimpleRule("ForYear", "For year cannot be null", CheckNull_ForYear));
            rules.Add(new SimpleRule("ForMonth", "For month cannot be null", CheckNull_ForMonth));
            rules.Add(new SimpleRule("DebtorCode", "Debtor code cannot be null", CheckNull_DebtorCode));
            rules.Add(new SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null", CheckNull_IsModifiedByUser));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("AmTeaxEmployer", "AmTeaxEmployer exceeds the maximum length assigned", CheckSize_AmTeaxEmployer));
            rules.Add(new SimpleRule("ForYear", "ForYear exceeds the maximum length assigned", CheckSize_ForYear));
            rules.Add(new SimpleRule("ForMonth", "ForMonth exceeds the maximum length assigned", CheckSize_ForMonth));
            rules.Add(new SimpleRule("DebtorCode", "DebtorCode exceeds the maximum length assigned", CheckSize_DebtorCode));

            return rules;
        }
		
        /// <summary>
        /// Fills the four columns that have null rules and no other source; CompID, CmpsID,
        /// AmTeaxEmployer, ForYear, ForMonth and DebtorCode must still be set by the caller.
        /// </summary>
        public override void InitDefaultValues() {		
			ID = NewGuid();
			ExportedToFile = 0;
			IsModifiedByUser = 0;
			RevNum = 1; 
        }
		 
		/// <summary>
		/// Virtual, so a subclass can change how the key is made; here it is the text of
		/// slSys.NewGuid().
		/// </summary>
		public  virtual string NewGuid() {		  
            return slSys.NewGuid().ToString();
        }

	}
}
