/*
 * Wraps one data row that links an entity record, through ApenID, to a field definition, through
 * FideID, with an optional RealFieldName of up to 50 characters. Its properties read and write the
 * matching "pl"-prefixed columns through the base class. CreateRules appends three null rules and
 * one length rule to the base rules, and InitDefaultValues gives a new record a fresh GUID string
 * as its ID.
 */
namespace Britetor.Data.DataObjects {
    public class plAppEntFieldDefDataObject : DalreTix.Base.DataObjects.slDataObject {
        
        public plAppEntFieldDefDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext) {
        }
        
        public string ID {
            get {
                return this.GetRawValue<string>("plID");
            }
            set {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        
        /// <summary>
        /// Holds the child side of the relation that plAppEntityDataObject names after its plID and
        /// this row's plApenID; a null rule makes it required.
        /// </summary>
        public string ApenID {
            get {
                return this.GetRawValue<string>("plApenID");
            }
            set {
                this.SetRawValueString("plApenID", "ApenID", value);
            }
        }
        
        public string FideID {
            get {
                return this.GetRawValue<string>("plFideID");
            }
            set {
                this.SetRawValueString("plFideID", "FideID", value);
            }
        }
        
        /// <summary>
        /// Optional: null passes, a 50-character name passes and a 51-character name fails
        /// CheckSize_RealFieldName.
        /// </summary>
        public string RealFieldName {
            get {
                return this.GetRawValue<string>("plRealFieldName");
            }
            set {
                this.SetRawValueString("plRealFieldName", "RealFieldName", value);
            }
        }
        
        private bool CheckNull_ID() {
            if ((this.ID == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_ApenID() {
            if ((this.ApenID == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_FideID() {
            if ((this.FideID == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_RealFieldName() {
            if ((this.RealFieldName == null)) {
                return true;
            }
            if ((this.RealFieldName.Length > 50)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Base rules come first; ID, ApenID and FideID each get a null rule, and RealFieldName
        /// gets a length rule.
        /// </summary>
        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> TheRules = base.CreateRules();
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_ID)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ApenID", "Application entity cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_ApenID)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("FideID", "Field definition cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_FideID)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("RealFieldName", "RealFieldName exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_RealFieldName)));
            return TheRules;
        }
        
        /// <summary>
        /// Only ID gets a default, so ApenID and FideID must be set before their null rules pass.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = this.NewGuid();
        }
        
        public virtual string NewGuid() {
            return global::DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
