/*
 * Wraps one data row as a typed record holding company, currency, statement period, legal
 * representative, ship and contact-person fields, plus a lazily built child collection of employee
 * records. Each getter reads the column named after its property with a "pl" prefix, and each
 * setter passes that column name and the property name to the base class. Private check methods
 * test one field for null or for a maximum length. CreateRules wraps each check in a SimpleRule
 * with a message, after the base class's own rules. InitDefaultValues fills the ID, the revision
 * number and two flag fields for a new record.
 */
namespace Britetor.Data.DataObjects {
    /// <summary>
    /// Apart from what the base class holds, the only state kept here is the cached child
    /// collection in _EmplData; every field value is read from and written to the row on each
    /// access.
    /// </summary>
    public class plAPDNatDataObject : DalreTix.Base.DataObjects.slDataObject {
        /// <summary>
        /// Backing field for EmplData; it stays null until that property is first read, and is then
        /// reused for the life of the object.
        /// </summary>
        private plEmployeeAPDNatCollection _EmplData;
        
        /// <summary>
        /// Hands the row and context straight to the base class and sets no defaults, so a new
        /// record gets its ID and counters only when InitDefaultValues is called.
        /// </summary>
        public plAPDNatDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext) {
        }
        
        /// <summary>
        /// Identifier stored as text in plID; InitDefaultValues fills it with a new GUID string,
        /// and a null rule in CreateRules rejects a missing value.
        /// </summary>
        public string ID {
            get {
                return this.GetRawValue<string>("plID");
            }
            set {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        
        /// <summary>
        /// Required by a null rule, but InitDefaultValues leaves it unset, so a caller must assign
        /// it before validation can pass.
        /// </summary>
        public string CompID {
            get {
                return this.GetRawValue<string>("plCompID");
            }
            set {
                this.SetRawValueString("plCompID", "CompID", value);
            }
        }
        
        /// <summary>
        /// Optional text; CheckSize_CompanyTitle limits it to 80 characters, and the same limit
        /// applies to CompanyName.
        /// </summary>
        public string CompanyTitle {
            get {
                return this.GetRawValue<string>("plCompanyTitle");
            }
            set {
                this.SetRawValueString("plCompanyTitle", "CompanyTitle", value);
            }
        }
        
        public string CompanyName {
            get {
                return this.GetRawValue<string>("plCompanyName");
            }
            set {
                this.SetRawValueString("plCompanyName", "CompanyName", value);
            }
        }
        
        /// <summary>
        /// The getter passes the enum type along with the column name so the raw column value comes
        /// back as StatementTypeEnum, with null staying null. A rule rejects null and no default is
        /// set, so a new record fails that rule until a statement type is chosen.
        /// </summary>
        public System.Nullable<plAPDNatDataObject.StatementTypeEnum> StatementType {
            get {
                return this.GetRawValueEnum<System.Nullable<plAPDNatDataObject.StatementTypeEnum>>(typeof(plAPDNatDataObject.StatementTypeEnum), "plStatementType");
            }
            set {
                this.SetRawValueNullable<plAPDNatDataObject.StatementTypeEnum>("plStatementType", "StatementType", value);
            }
        }
        
        /// <summary>
        /// Has two rules: one rejects null and the other rejects more than 15 characters, so an
        /// empty string passes both.
        /// </summary>
        public string Currency {
            get {
                return this.GetRawValue<string>("plCurrency");
            }
            set {
                this.SetRawValueString("plCurrency", "Currency", value);
            }
        }
        
        /// <summary>
        /// Optional text of at most 50 characters.
        /// </summary>
        public string Sign {
            get {
                return this.GetRawValue<string>("plSign");
            }
            set {
                this.SetRawValueString("plSign", "Sign", value);
            }
        }
        
        /// <summary>
        /// LegalRepr has no rule at all, while LegalReprName is limited to 1000 characters and
        /// LegalReprTIN to 9.
        /// </summary>
        public string LegalRepr {
            get {
                return this.GetRawValue<string>("plLegalRepr");
            }
            set {
                this.SetRawValueString("plLegalRepr", "LegalRepr", value);
            }
        }
        
        public string LegalReprName {
            get {
                return this.GetRawValue<string>("plLegalReprName");
            }
            set {
                this.SetRawValueString("plLegalReprName", "LegalReprName", value);
            }
        }
        
        /// <summary>
        /// Only the length is checked: a 10-character value fails CheckSize_LegalReprTIN, while a
        /// 9-character value passes whatever its characters are.
        /// </summary>
        public string LegalReprTIN {
            get {
                return this.GetRawValue<string>("plLegalReprTIN");
            }
            set {
                this.SetRawValueString("plLegalReprTIN", "LegalReprTIN", value);
            }
        }
        
        /// <summary>
        /// TypeShip and ShipID are each capped at 100 characters and ShipName at 255; none of the
        /// three is required.
        /// </summary>
        public string TypeShip {
            get {
                return this.GetRawValue<string>("plTypeShip");
            }
            set {
                this.SetRawValueString("plTypeShip", "TypeShip", value);
            }
        }
        
        public string ShipID {
            get {
                return this.GetRawValue<string>("plShipID");
            }
            set {
                this.SetRawValueString("plShipID", "ShipID", value);
            }
        }
        
        public string ShipName {
            get {
                return this.GetRawValue<string>("plShipName");
            }
            set {
                this.SetRawValueString("plShipName", "ShipName", value);
            }
        }
        
        /// <summary>
        /// ContPerson has no rule; the phone and mobile fields below are capped at 50 characters,
        /// ContPersonName at 1000 and PersonEmail at 30.
        /// </summary>
        public string ContPerson {
            get {
                return this.GetRawValue<string>("plContPerson");
            }
            set {
                this.SetRawValueString("plContPerson", "ContPerson", value);
            }
        }
        
        public string PersonPhone {
            get {
                return this.GetRawValue<string>("plPersonPhone");
            }
            set {
                this.SetRawValueString("plPersonPhone", "PersonPhone", value);
            }
        }
        
        public string ContPersonName {
            get {
                return this.GetRawValue<string>("plContPersonName");
            }
            set {
                this.SetRawValueString("plContPersonName", "ContPersonName", value);
            }
        }
        
        public string PersonMobile {
            get {
                return this.GetRawValue<string>("plPersonMobile");
            }
            set {
                this.SetRawValueString("plPersonMobile", "PersonMobile", value);
            }
        }
        
        public string PersonEmail {
            get {
                return this.GetRawValue<string>("plPersonEmail");
            }
            set {
                this.SetRawValueString("plPersonEmail", "PersonEmail", value);
            }
        }
        
        /// <summary>
        /// The period fields are plain strings: months are capped at 2 characters and years at 4,
        /// and nothing here checks that they are digits, within range, or that the start comes
        /// before the end.
        /// </summary>
        public string FromMonth {
            get {
                return this.GetRawValue<string>("plFromMonth");
            }
            set {
                this.SetRawValueString("plFromMonth", "FromMonth", value);
            }
        }
        
        public string FromYear {
            get {
                return this.GetRawValue<string>("plFromYear");
            }
            set {
                this.SetRawValueString("plFromYear", "FromYear", value);
            }
        }
        
        public string ToMonth {
            get {
                return this.GetRawValue<string>("plToMonth");
            }
            set {
                this.SetRawValueString("plToMonth", "ToMonth", value);
            }
        }
        
        public string ToYear {
            get {
                return this.GetRawValue<string>("plToYear");
            }
            set {
                this.SetRawValueString("plToYear", "ToYear", value);
            }
        }
        
        /// <summary>
        /// Short value that InitDefaultValues sets to 0 for new records; a null rule rejects a
        /// missing value.
        /// </summary>
        public System.Nullable<short> ExportedToFile {
            get {
                return this.GetRawValue<System.Nullable<short>>("plExportedToFile");
            }
            set {
                this.SetRawValueNullable<short>("plExportedToFile", "ExportedToFile", value);
            }
        }
        
        /// <summary>
        /// Same pattern as ExportedToFile: defaulted to 0, required by a null rule, and not changed
        /// by any code in this class.
        /// </summary>
        public System.Nullable<short> IsModifiedByUser {
            get {
                return this.GetRawValue<System.Nullable<short>>("plIsModifiedByUser");
            }
            set {
                this.SetRawValueNullable<short>("plIsModifiedByUser", "IsModifiedByUser", value);
            }
        }
        
        /// <summary>
        /// Revision counter that InitDefaultValues sets to 1; no code in this class increments it.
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
        /// Kept apart from Currency; it is required by a null rule but gets neither a default nor a
        /// length limit.
        /// </summary>
        public string CurrID {
            get {
                return this.GetRawValue<string>("plCurrID");
            }
            set {
                this.SetRawValueString("plCurrID", "CurrID", value);
            }
        }
        
        /// <summary>
        /// The attribute declares plEmployeeAPDNatDataObject as the collection's element type. The
        /// getter builds the collection only on first read and returns that same instance on every
        /// later read.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plEmployeeAPDNatDataObject))]
        public plEmployeeAPDNatCollection EmplData {
            get {
		        if ((this._EmplData == null)) {
			        this._EmplData = new plEmployeeAPDNatCollection();
			        // ParentObject, RelationName and DataObjectContext are all set before the
			        // first return, so callers never see an unlinked collection; the context is
			        // read once here, at first access.
			        this._EmplData.ParentObject = this;
			        this._EmplData.RelationName = "plAPDNatplIDToplEmployeeAPDNatplHAPDNRel";
			        this._EmplData.DataObjectContext = this.DataObjectContext;
		        }
                return this._EmplData;
            }
        }
        
        /// <summary>
        /// Null checks return false when the value is null, which makes their rule fail; an empty
        /// string is not null and passes.
        /// </summary>
        private bool CheckNull_ID() {
            if ((this.ID == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_CompID() {
            if ((this.CompID == null)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Goes through the StatementType getter, so a null column yields false here.
        /// </summary>
        private bool CheckNull_StatementType() {
            if ((this.StatementType == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_Currency() {
            if ((this.Currency == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_ExportedToFile() {
            if ((this.ExportedToFile == null)) {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_IsModifiedByUser() {
            if ((this.IsModifiedByUser == null)) {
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
        
        private bool CheckNull_CurrID() {
            if ((this.CurrID == null)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Size checks treat null as valid and fail only a string longer than the limit. With the
        /// limit of 80, an 80-character title passes and an 81-character one fails.
        /// </summary>
        private bool CheckSize_CompanyTitle() {
            if ((this.CompanyTitle == null)) {
                return true;
            }
            if ((this.CompanyTitle.Length > 80)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_CompanyName() {
            if ((this.CompanyName == null)) {
                return true;
            }
            if ((this.CompanyName.Length > 80)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Returns true for null because the separate CheckNull_Currency rule reports a missing
        /// currency.
        /// </summary>
        private bool CheckSize_Currency() {
            if ((this.Currency == null)) {
                return true;
            }
            if ((this.Currency.Length > 15)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_Sign() {
            if ((this.Sign == null)) {
                return true;
            }
            if ((this.Sign.Length > 50)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// The 1000-character limits here and on ContPersonName are the largest in the class.
        /// </summary>
        private bool CheckSize_LegalReprName() {
            if ((this.LegalReprName == null)) {
                return true;
            }
            if ((this.LegalReprName.Length > 1000)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_LegalReprTIN() {
            if ((this.LegalReprTIN == null)) {
                return true;
            }
            if ((this.LegalReprTIN.Length > 9)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_TypeShip() {
            if ((this.TypeShip == null)) {
                return true;
            }
            if ((this.TypeShip.Length > 100)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_ShipID() {
            if ((this.ShipID == null)) {
                return true;
            }
            if ((this.ShipID.Length > 100)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_ShipName() {
            if ((this.ShipName == null)) {
                return true;
            }
            if ((this.ShipName.Length > 255)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_PersonPhone() {
            if ((this.PersonPhone == null)) {
                return true;
            }
            if ((this.PersonPhone.Length > 50)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_ContPersonName() {
            if ((this.ContPersonName == null)) {
                return true;
            }
            if ((this.ContPersonName.Length > 1000)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_PersonMobile() {
            if ((this.PersonMobile == null)) {
                return true;
            }
            if ((this.PersonMobile.Length > 50)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// A 30-character address passes; a 31-character one fails.
        /// </summary>
        private bool CheckSize_PersonEmail() {
            if ((this.PersonEmail == null)) {
                return true;
            }
            if ((this.PersonEmail.Length > 30)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Example: "123" has length 3, which is greater than 2, so the check fails; "12" and ""
        /// pass.
        /// </summary>
        private bool CheckSize_FromMonth() {
            if ((this.FromMonth == null)) {
                return true;
            }
            if ((this.FromMonth.Length > 2)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Example: "12345" has length 5 and fails; any string of 4 characters or fewer passes.
        /// </summary>
        private bool CheckSize_FromYear() {
            if ((this.FromYear == null)) {
                return true;
            }
            if ((this.FromYear.Length > 4)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_ToMonth() {
            if ((this.ToMonth == null)) {
                return true;
            }
            if ((this.ToMonth.Length > 2)) {
                return false;
            }
            return true;
        }
        
        private bool CheckSize_ToYear() {
            if ((this.ToYear == null)) {
                return true;
            }
            if ((this.ToYear.Length > 4)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Starts from the list the base class returns and appends to it, so base rules keep their
        /// place ahead of these. Each SimpleRule carries the property name, a message and a
        /// delegate bound to this instance, so the check reads the field's value at the time the
        /// rule is evaluated.
        /// </summary>
        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> TheRules = base.CreateRules();
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_ID)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("CompID", "Company cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CompID)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("StatementType", "Statement type cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_StatementType)));
            // Currency is listed twice under the same property name: this null rule here and a
            // size rule further down.
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("Currency", "Currency code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_Currency)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ExportedToFile", "Exported to file cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_ExportedToFile)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_IsModifiedByUser)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_RevNum)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("CurrID", "CurrID cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CurrID)));
            // The length rules follow the null rules. A null field fails only its null rule,
            // because every size check passes on null.
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("CompanyTitle", "CompanyTitle exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CompanyTitle)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("CompanyName", "CompanyName exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CompanyName)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("Currency", "Currency exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_Currency)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("Sign", "Sign exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_Sign)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("LegalReprName", "LegalReprName exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_LegalReprName)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("LegalReprTIN", "LegalReprTIN exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_LegalReprTIN)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("TypeShip", "TypeShip exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_TypeShip)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ShipID", "ShipID exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_ShipID)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ShipName", "ShipName exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_ShipName)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("PersonPhone", "PersonPhone exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PersonPhone)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ContPersonName", "ContPersonName exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_ContPersonName)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("PersonMobile", "PersonMobile exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PersonMobile)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("PersonEmail", "PersonEmail exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PersonEmail)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("FromMonth", "FromMonth exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_FromMonth)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("FromYear", "FromYear exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_FromYear)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ToMonth", "ToMonth exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_ToMonth)));
            TheRules.Add(new DalreTix.Base.DataObjects.SimpleRule("ToYear", "ToYear exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_ToYear)));
            // The same list instance from the base class is returned, with 25 rules added to it
            // here.
            return TheRules;
        }
        
        /// <summary>
        /// Fills four of the eight null-checked fields: ID, RevNum, ExportedToFile and
        /// IsModifiedByUser. CompID, StatementType, Currency and CurrID stay null, so their rules
        /// fail until a caller sets them.
        /// </summary>
        public override void InitDefaultValues() {
            // ID comes from the virtual NewGuid, so a subclass that overrides it changes how new
            // IDs are produced.
            this.ID = this.NewGuid();
            this.RevNum = 1;
            this.ExportedToFile = 0;
            this.IsModifiedByUser = 0;
        }
        
        /// <summary>
        /// Converts the value from slSys.NewGuid to text with ToString, which is the form stored in
        /// plID.
        /// </summary>
        public virtual string NewGuid() {
            return global::DalreTix.Base.slSys.NewGuid().ToString();
        }
        
        /// <summary>
        /// Members are numbered 1 to 4 with no member for 0. The StatementType property reads and
        /// writes them through the nullable enum accessors.
        /// </summary>
        public enum StatementTypeEnum {
            
            Normal = 1,
            
            Stopped = 2,
            
            Resubmission = 3,
            
            Additional = 4,
        }
    }
}
