/*
 * Wraps one DataRow of a header record, mapping each property to a "pl"-prefixed column; there are
 * no decimal columns, so nothing is rounded. The Taisitdata property lazily builds a
 * plTaisitDataCollection of plTaisitDataDataObject children tied to this header and its context.
 * CreateRules requires ten columns and gives five string columns short length limits. A null
 * required string therefore fails its null rule while its length rule passes. InitDefaultValues
 * sets only a new id and revision 1, so the other required columns, including ExportedToFile and
 * IsModifiedByUser, must be filled by the caller.
 */
namespace Britetor.Data.DataObjects { 
    using System;
    using System.Data;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    
    /// <summary> 
    /// Defines a plHeaderTaisitDataObject.    
    /// </summary> 	
    public class plHeaderTaisitDataObject : slDataObject {
        /// <summary>
        /// Null until Taisitdata is first read; after that the getter keeps the instance here and
        /// returns it every time.
        /// </summary>
        private plTaisitDataCollection _Taisitdata;


        /// <summary>
        /// Only forwards the row and context to the base; nothing is initialised here.
        /// </summary>
        public plHeaderTaisitDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

        /// <summary>
        /// Gets / sets the ID column value.	
        /// </summary>
        public System.String ID {
            get {  return GetRawValue<System.String>("plID"); } 
            set { SetRawValueString("plID", "ID" , value);  }
        }

        /// <summary>
        /// Gets / sets the CompID column value.	
        /// </summary>
        public System.String CompID {
            get {  return GetRawValue<System.String>("plCompID"); } 
            set { SetRawValueString("plCompID", "CompID" , value);  }
        }

        /// <summary>
        /// Gets / sets the CmpsID column value.	
        /// </summary>
        public System.String CmpsID {
            get {  return GetRawValue<System.String>("plCmpsID"); } 
            set { SetRawValueString("plCmpsID", "CmpsID" , value);  }
        }

        /// <summary>
        /// Gets / sets the AmEmployer column value.	
        /// </summary>
        public System.String AmEmployer {
            get {  return GetRawValue<System.String>("plAmEmployer"); } 
            set { SetRawValueString("plAmEmployer", "AmEmployer" , value);  }
        }

        /// <summary>
        /// Gets / sets the DebtorCode column value.	
        /// </summary>
        public System.String DebtorCode {
            get {  return GetRawValue<System.String>("plDebtorCode"); } 
            set { SetRawValueString("plDebtorCode", "DebtorCode" , value);  }
        }

        /// <summary>
        /// Gets / sets the ForYear column value.	
        /// </summary>
        public System.String ForYear {
            get {  return GetRawValue<System.String>("plForYear"); } 
            set { SetRawValueString("plForYear", "ForYear" , value);  }
        }

        /// <summary>
        /// Gets / sets the ForMonth column value.	
        /// </summary>
        public System.String ForMonth {
            get {  return GetRawValue<System.String>("plForMonth"); } 
            set { SetRawValueString("plForMonth", "ForMonth" , value);  }
        }

        /// <summary>
        /// Gets / sets the ExportedToFile column value.	
        /// </summary>
        public System.Int16? ExportedToFile {
            get {  return GetRawValue<System.Int16?>("plExportedToFile"); } 
            // ExportedToFile is required by CheckNull_ExportedToFile, and InitDefaultValues does
            // not set it. A new record fails that rule until a value, 0 included, is assigned.
            set { SetRawValueNullable("plExportedToFile", "ExportedToFile" , value);  }
        }

        /// <summary>
        /// Gets / sets the IsModifiedByUser column value.	
        /// </summary>
        public System.Int16? IsModifiedByUser {
            get {  return GetRawValue<System.Int16?>("plIsModifiedByUser"); } 
            // IsModifiedByUser works the same way: it is required but gets no default.
            set { SetRawValueNullable("plIsModifiedByUser", "IsModifiedByUser" , value);  }
        }

        /// <summary>
        /// Gets / sets the WakiIDCode column value.	
        /// </summary>
        public System.String WakiIDCode {
            get {  return GetRawValue<System.String>("plWakiIDCode"); } 
            set { SetRawValueString("plWakiIDCode", "WakiIDCode" , value);  }
        }

        /// <summary>
        /// Gets / sets the PatyID column value.	
        /// </summary>
        public System.String PatyID {
            get {  return GetRawValue<System.String>("plPatyID"); } 
            set { SetRawValueString("plPatyID", "PatyID" , value);  }
        }

        /// <summary>
        /// Gets / sets the RevNum column value.	
        /// </summary>
        public System.Int32? RevNum {
            get {  return GetRawValue<System.Int32?>("plRevNum"); } 
            // RevNum is required, and InitDefaultValues starts it at 1.
            set { SetRawValueNullable("plRevNum", "RevNum" , value);  }
        }


        [slTypedCollectionAttribute(typeof(plTaisitDataDataObject))]
        public plTaisitDataCollection Taisitdata {
            get {
                // Built once on first read, linked to this header under its relation name, and
                // given the context current at that moment; later reads reuse the same instance.
                if(this._Taisitdata == null) {
                    this._Taisitdata = new plTaisitDataCollection();
                    this._Taisitdata.ParentObject = this;
                    this._Taisitdata.RelationName = "plHeaderTaisitplIDToplTaisitDataplHtasIDRel";
                    this._Taisitdata.DataObjectContext = this.DataObjectContext;
                }
                return this._Taisitdata;
            }
        }

        private bool CheckNull_ID() {
            return this.ID != null;
        }
        private bool CheckNull_CompID() {
            return this.CompID != null;
        }
        private bool CheckNull_CmpsID() {
            return this.CmpsID != null;
        }
        private bool CheckNull_AmEmployer() {
            return this.AmEmployer != null;
        }
        private bool CheckNull_DebtorCode() {
            return this.DebtorCode != null;
        }
        private bool CheckNull_ForYear() {
            return this.ForYear != null;
        }
        private bool CheckNull_ForMonth() {
            return this.ForMonth != null;
        }
        /// <summary>
        /// Nullable Int16 columns are tested with HasValue, so 0 counts as present and passes.
        /// </summary>
        private bool CheckNull_ExportedToFile() {
            return this.ExportedToFile.HasValue;
        }
        private bool CheckNull_IsModifiedByUser() {
            return this.IsModifiedByUser.HasValue;
        }
        private bool CheckNull_RevNum() {
            return this.RevNum.HasValue;
        }
        /// <summary>
        /// AmEmployer has both a null rule and this length rule. Null passes here, so a null value
        /// breaks only CheckNull_AmEmployer. A 7-character value passes and an 8-character one
        /// fails.
        /// </summary>
        private bool CheckSize_AmEmployer() {
            if(this.AmEmployer == null) {
                return true;
            }
            return this.AmEmployer.Length <= 7;
        }
        private bool CheckSize_DebtorCode() {
            if(this.DebtorCode == null) {
                return true;
            }
            // DebtorCode allows up to 4 characters, so "ABCDE" fails.
            return this.DebtorCode.Length <= 4;
        }
        private bool CheckSize_ForYear() {
            if(this.ForYear == null) {
                return true;
            }
            return this.ForYear.Length <= 4;
        }
        private bool CheckSize_ForMonth() {
            if(this.ForMonth == null) {
                return true;
            }
            // ForMonth allows at most 2 characters, so "7" and "12" pass and "123" fails. Neither
            // digits nor range are checked.
            return this.ForMonth.Length <= 2;
        }
        private bool CheckSize_WakiIDCode() {
            if(this.WakiIDCode == null) {
                return true;
            }
            // WakiIDCode has a length limit but no null rule, so null passes.
            return this.WakiIDCode.Length <= 2;
        }

        /// <summary>
        /// All null rules are appended before the length rules, and each is reported under its
        /// property name. AmEmployer, DebtorCode, ForYear and ForMonth therefore each appear twice
        /// in the list, once per kind of check. CmpsID and PatyID get no length rule, and PatyID
        /// gets no rule at all.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null",
                new SimpleRuleDelegate(CheckNull_ID)
            ));
            rules.Add(new SimpleRule("CompID", "Company cannot be null",
                new SimpleRuleDelegate(CheckNull_CompID)
            ));
            rules.Add(new SimpleRule("CmpsID", "Company site cannot be null",
                new SimpleRuleDelegate(CheckNull_CmpsID)
            ));
            rules.Add(new SimpleRule("AmEmployer", "AM employer cannot be null",
                new SimpleRuleDelegate(CheckNull_AmEmployer)
            ));
            rules.Add(new SimpleRule("DebtorCode", "Debtor code cannot be null",
                new SimpleRuleDelegate(CheckNull_DebtorCode)
            ));
            rules.Add(new SimpleRule("ForYear", "For year cannot be null",
                new SimpleRuleDelegate(CheckNull_ForYear)
            ));
            rules.Add(new SimpleRule("ForMonth", "For month cannot be null",
                new SimpleRuleDelegate(CheckNull_ForMonth)
            ));
            rules.Add(new SimpleRule("ExportedToFile", "Exported to file cannot be null",
                new SimpleRuleDelegate(CheckNull_ExportedToFile)
            ));
            rules.Add(new SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null",
                new SimpleRuleDelegate(CheckNull_IsModifiedByUser)
            ));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null",
                new SimpleRuleDelegate(CheckNull_RevNum)
            ));
            rules.Add(new SimpleRule("AmEmployer", "AmEmployer exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_AmEmployer)
            ));
            rules.Add(new SimpleRule("DebtorCode", "DebtorCode exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_DebtorCode)
            ));
            rules.Add(new SimpleRule("ForYear", "ForYear exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_ForYear)
            ));
            rules.Add(new SimpleRule("ForMonth", "ForMonth exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_ForMonth)
            ));
            rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_WakiIDCode)
            ));
            return rules;
        }
        
        /// <summary>
        /// Sets only ID and RevNum. The other eight required columns are left for the caller, so
        /// the null rules added here fail for each of them until it holds a value.
        /// </summary>
        public override void InitDefaultValues() {
            ID = this.NewGuid();
            RevNum = 1;
        }

        /// <summary>
        /// Virtual so a subclass can override how ids are made. It returns the string form of
        /// slSys.NewGuid().
        /// </summary>
        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
