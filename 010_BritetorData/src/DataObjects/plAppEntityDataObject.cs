/*
 * Wraps one data row describing an entity record, with a name, description, object name and
 * revision number, and exposes a lazily built collection of the field-definition rows linked to
 * it. Properties map to "pl"-prefixed columns through the base class. CreateRules appends four
 * null rules and three 100-character length rules to the base list. InitDefaultValues sets an ID
 * from a GUID string and sets the revision number to 1.
 */
namespace Britetor.Data.DataObjects {
    public class plAppEntityDataObject : DalreTix.Base.DataObjects.slDataObject {
        /// <summary>
        /// Backing field for AppEntFieldDefinition; it stays null until that property is first
        /// read.
        /// </summary>
        private plAppEntFieldDefCollection _AppEntFieldDefinition;
        
        public plAppEntityDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : 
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
        
        public string EntityName {
            get {
                return this.GetRawValue<string>("plEntityName");
            }
            set {
                this.SetRawValueString("plEntityName", "EntityName", value);
            }
        }
        
        /// <summary>
        /// Required and capped at 100 characters, so it carries two rules; ObjectName, by contrast,
        /// may be null and has only a length rule.
        /// </summary>
        public string Description {
            get {
                return this.GetRawValue<string>("plDescription");
            }
            set {
                this.SetRawValueString("plDescription", "Description", value);
            }
        }
        
        /// <summary>
        /// InitDefaultValues sets this to 1 for a new record, and a null rule rejects a missing
        /// value.
        /// </summary>
        public System.Nullable<int> RevNum {
            get {
                return this.GetRawValue<System.Nullable<int>>("plRevNum");
            }
            set {
                this.SetRawValueNullable<int>("plRevNum", "RevNum", value);
            }
        }
        
        /// <summary>
        /// Optional text of at most 100 characters.
        /// </summary>
        public string ObjectName {
            get {
                return this.GetRawValue<string>("plObjectName");
            }
            set {
                this.SetRawValueString("plObjectName", "ObjectName", value);
            }
        }
        
        /// <summary>
        /// Builds the collection once and links it to this object under a relation named after this
        /// entity's plID and the child's plApenID. The attribute declares
        /// plAppEntFieldDefDataObject as the element type, and the context is copied from this
        /// object at first access.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plAppEntFieldDefDataObject))]
        public plAppEntFieldDefCollection AppEntFieldDefinition {
            get {
		        if ((this._AppEntFieldDefinition == null)) {
			        this._AppEntFieldDefinition = new plAppEntFieldDefCollection();
			        this._AppEntFieldDefinition.ParentObject = this;
			        this._AppEntFieldDefinition.RelationName = "plAppEntityplIDToplAppEntFieldDefplApenIDRel";
			        this._AppEntFieldDefinition.DataObjectContext = this.DataObjectContext;
		        }
                return this._AppEntFieldDefinition;
            }
        }
        
        private bool CheckNull_ID() {
            if ((this.ID == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_EntityName() {
            if ((this.EntityName == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_Description() {
            if ((this.Description == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_RevNum() {
            if ((this.RevNum == null)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Returns true for null because CheckNull_EntityName already reports a missing name; a
        /// 100-character name passes and a 101-character name fails.
        /// </summary>
        private bool CheckSize_EntityName() {
            if ((this.EntityName == null)) {
                return true;
            }
            if ((this.EntityName.Length > 100)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_Description() {
            if ((this.Description == null)) {
                return true;
            }
            if ((this.Description.Length > 100)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_ObjectName() {
            if ((this.ObjectName == null)) {
                return true;
            }
            if ((this.ObjectName.Length > 100)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Base rules come first. EntityName and Description each get both a null rule and a length
        /// rule, RevNum gets a null rule only, and ObjectName gets a length rule only.
        /// </summary>
        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> TheRules = base.CreateRules();
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_ID)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("EntityName", "Entity name cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_EntityName)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_Description)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_RevNum)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("EntityName", "EntityName exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_EntityName)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_Description)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ObjectName", "ObjectName exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_ObjectName)));
            return TheRules;
        }
        
        /// <summary>
        /// EntityName and Description get no defaults, so a fresh record fails their null rules
        /// until a caller sets them.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = this.NewGuid();
            this.RevNum = 1;
        }
        
        /// <summary>
        /// The ID is produced the same way as in the other data objects: the slSys.NewGuid value
        /// converted to text. Being virtual, it can be overridden by a subclass.
        /// </summary>
        public virtual string NewGuid() {
            return global::DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
