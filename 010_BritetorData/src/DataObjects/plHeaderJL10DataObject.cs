/*
 * Wraps one DataRow of a header record as a typed object whose properties read and write
 * "pl"-prefixed columns through the slDataObject base, and rounds every decimal as it is set. A
 * child collection of plEmplDataJL10DataObject rows hangs off the EmplData property; it is built
 * once on first access and tied to this header and its context. CreateRules adds two kinds of
 * check to the base rule list: required values for ID, Currid and RevNum, and maximum lengths for
 * nine string columns, each of which passes on null. InitDefaultValues gives a new record a fresh
 * string id, zero for every amount and flag, and revision 1, but does not set Currid.
 */
namespace Britetor.Data.DataObjects { 
    using System;
    using System.Data;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    
    /// <summary> 
    /// Defines a plHeaderJL10DataObject.    
    /// </summary> 	
    public class plHeaderJL10DataObject : slDataObject {
        /// <summary>
        /// Backing field for EmplData. It stays null until the getter first runs, so a header that
        /// never touches its children creates no collection.
        /// </summary>
        private plEmplDataJL10Collection _EmplData;


        /// <summary>
        /// Passes the row and context straight to the base, which the getters and setters below
        /// read from and write to. No column is touched here, so a new record gets its defaults
        /// only from InitDefaultValues.
        /// </summary>
        public plHeaderJL10DataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

        /// <summary>
        /// Gets / sets the ID column value.	
        /// </summary>
        public System.String ID {
            // Every string property follows this pattern. The getter reads the column named with
            // the "pl" prefix, and the setter hands SetRawValueString both that column name and
            // the unprefixed property name, so the row is addressed by column and the change by
            // property.
            get {  return GetRawValue<System.String>("plID"); } 
            set { SetRawValueString("plID", "ID" , value);  }
        }

        /// <summary>
        /// Gets / sets the Company ID column value.	
        /// </summary>
        public System.String CompID {
            get {  return GetRawValue<System.String>("plCompID"); } 
            set { SetRawValueString("plCompID", "CompID" , value);  }
        }

        /// <summary>
        /// Gets / sets the CompanyTitle column value.	
        /// </summary>
        public System.String CompanyTitle {
            get {  return GetRawValue<System.String>("plCompanyTitle"); } 
            set { SetRawValueString("plCompanyTitle", "CompanyTitle" , value);  }
        }

        /// <summary>
        /// Gets / sets the CompanyName column value.	
        /// </summary>
        public System.String CompanyName {
            get {  return GetRawValue<System.String>("plCompanyName"); } 
            set { SetRawValueString("plCompanyName", "CompanyName" , value);  }
        }

        /// <summary>
        /// Gets / sets the TIN column value.	
        /// </summary>
        public System.String TIN {
            get {  return GetRawValue<System.String>("plTIN"); } 
            set { SetRawValueString("plTIN", "TIN" , value);  }
        }

        /// <summary>
        /// Gets / sets the Address column value.	
        /// </summary>
        public System.String Address {
            get {  return GetRawValue<System.String>("plAddress"); } 
            set { SetRawValueString("plAddress", "Address" , value);  }
        }

        /// <summary>
        /// Gets / sets the AddressNum column value.	
        /// </summary>
        public System.String AddressNum {
            get {  return GetRawValue<System.String>("plAddressNum"); } 
            set { SetRawValueString("plAddressNum", "AddressNum" , value);  }
        }

        /// <summary>
        /// Gets / sets the PostalCode column value.	
        /// </summary>
        public System.String PostalCode {
            get {  return GetRawValue<System.String>("plPostalCode"); } 
            set { SetRawValueString("plPostalCode", "PostalCode" , value);  }
        }

        /// <summary>
        /// Gets / sets the Year column value.	
        /// </summary>
        public System.String Year {
            get {  return GetRawValue<System.String>("plYear"); } 
            set { SetRawValueString("plYear", "Year" , value);  }
        }

        /// <summary>
        /// Gets / sets the TotalWages column value.	
        /// </summary>
        public decimal? TotalWages {
            get { return GetRawValue<decimal?>("plTotalWages"); } 
            // The incoming value is replaced by GetRoundedValue's result, looked up by the
            // property name, before it is stored, so reading TotalWages back may not give exactly
            // what was assigned. The same step is repeated in each decimal property below.
            set { value = (decimal?)GetRoundedValue(value, "TotalWages");
                SetRawValueNullable("plTotalWages", "TotalWages", value); 
            }
        }

        /// <summary>
        /// Gets / sets the TotalCharges column value.	
        /// </summary>
        public decimal? TotalCharges {
            get { return GetRawValue<decimal?>("plTotalCharges"); } 
            set { value = (decimal?)GetRoundedValue(value, "TotalCharges");
                SetRawValueNullable("plTotalCharges", "TotalCharges", value); 
            }
        }

        /// <summary>
        /// Gets / sets the Activity column value.	
        /// </summary>
        public System.String Activity {
            get {  return GetRawValue<System.String>("plActivity"); } 
            set { SetRawValueString("plActivity", "Activity" , value);  }
        }

        /// <summary>
        /// Gets / sets the ActivityCode column value.	
        /// </summary>
        public System.String ActivityCode {
            get {  return GetRawValue<System.String>("plActivityCode"); } 
            set { SetRawValueString("plActivityCode", "ActivityCode" , value);  }
        }

        /// <summary>
        /// Gets / sets the RegnID column value.	
        /// </summary>
        public System.String RegnID {
            get {  return GetRawValue<System.String>("plRegnID"); } 
            set { SetRawValueString("plRegnID", "RegnID" , value);  }
        }

        /// <summary>
        /// Gets / sets the Region column value.	
        /// </summary>
        public System.String Region {
            get {  return GetRawValue<System.String>("plRegion"); } 
            set { SetRawValueString("plRegion", "Region" , value);  }
        }

        /// <summary>
        /// Gets / sets the CleanWages column value.	
        /// </summary>
        public decimal? CleanWages {
            get { return GetRawValue<decimal?>("plCleanWages"); } 
            set { value = (decimal?)GetRoundedValue(value, "CleanWages");
                SetRawValueNullable("plCleanWages", "CleanWages", value); 
            }
        }

        /// <summary>
        /// Gets / sets the Tax column value.	
        /// </summary>
        public decimal? Tax {
            get { return GetRawValue<decimal?>("plTax"); } 
            set { value = (decimal?)GetRoundedValue(value, "Tax");
                SetRawValueNullable("plTax", "Tax", value); 
            }
        }

        /// <summary>
        /// Gets / sets the TaxTaken column value.	
        /// </summary>
        public decimal? TaxTaken {
            get { return GetRawValue<decimal?>("plTaxTaken"); } 
            set { value = (decimal?)GetRoundedValue(value, "TaxTaken");
                SetRawValueNullable("plTaxTaken", "TaxTaken", value); 
            }
        }

        /// <summary>
        /// Gets / sets the EEE column value.	
        /// </summary>
        public decimal? EEE {
            get { return GetRawValue<decimal?>("plEEE"); } 
            set { value = (decimal?)GetRoundedValue(value, "EEE");
                SetRawValueNullable("plEEE", "EEE", value); 
            }
        }

        /// <summary>
        /// Gets / sets the Xartosimo column value.	
        /// </summary>
        public decimal? Xartosimo {
            get { return GetRawValue<decimal?>("plXartosimo"); } 
            set { value = (decimal?)GetRoundedValue(value, "Xartosimo");
                SetRawValueNullable("plXartosimo", "Xartosimo", value); 
            }
        }

        /// <summary>
        /// Gets / sets the Oga column value.	
        /// </summary>
        public decimal? Oga {
            get { return GetRawValue<decimal?>("plOga"); } 
            set { value = (decimal?)GetRoundedValue(value, "Oga");
                SetRawValueNullable("plOga", "Oga", value); 
            }
        }

        /// <summary>
        /// Gets / sets the Currid column value.	
        /// </summary>
        public System.String Currid {
            // Currid is required by CheckNull_Currid, yet InitDefaultValues gives it no value, so
            // it must be assigned before that rule passes.
            get {  return GetRawValue<System.String>("plCurrid"); } 
            set { SetRawValueString("plCurrid", "Currid" , value);  }
        }

        /// <summary>
        /// Gets / sets the exported to file column value.	
        /// </summary>
        public System.Int16? ExportedToFile {
            // Int16? columns such as ExportedToFile and the Is* flags are written through
            // SetRawValueNullable with no rounding.
            get {  return GetRawValue<System.Int16?>("plExportedToFile"); } 
            set { SetRawValueNullable("plExportedToFile", "ExportedToFile" , value);  }
        }

        /// <summary>
        /// Gets / sets the RevNum column value.	
        /// </summary>
        public System.Int32? RevNum {
            // RevNum is required by CheckNull_RevNum, and InitDefaultValues starts it at 1.
            get {  return GetRawValue<System.Int32?>("plRevNum"); } 
            set { SetRawValueNullable("plRevNum", "RevNum" , value);  }
        }

        /// <summary>
        /// Gets / sets the PeriID column value.	
        /// </summary>
        public System.String PeriID {
            get {  return GetRawValue<System.String>("plPeriID"); } 
            set { SetRawValueString("plPeriID", "PeriID" , value);  }
        }

        /// <summary>
        /// Gets / sets the IsTotal column value.	
        /// </summary>
        public System.Int16? IsTotal {
            // IsTotal and the three flags after it have no rule of their own; InitDefaultValues
            // sets each of them to 0.
            get {  return GetRawValue<System.Int16?>("plIsTotal"); } 
            set { SetRawValueNullable("plIsTotal", "IsTotal" , value);  }
        }

        /// <summary>
        /// Gets / sets the IsTempAbsence column value.	
        /// </summary>
        public System.Int16? IsTempAbsence {
            get {  return GetRawValue<System.Int16?>("plIsTempAbsence"); } 
            set { SetRawValueNullable("plIsTempAbsence", "IsTempAbsence" , value);  }
        }

        /// <summary>
        /// Gets / sets the IsTemporary column value.	
        /// </summary>
        public System.Int16? IsTemporary {
            get {  return GetRawValue<System.Int16?>("plIsTemporary"); } 
            set { SetRawValueNullable("plIsTemporary", "IsTemporary" , value);  }
        }

        /// <summary>
        /// Gets / sets the IsFinal column value.	
        /// </summary>
        public System.Int16? IsFinal {
            get {  return GetRawValue<System.Int16?>("plIsFinal"); } 
            set { SetRawValueNullable("plIsFinal", "IsFinal" , value);  }
        }


        /// <summary>
        /// The attribute records plEmplDataJL10DataObject as the element type of the collection
        /// returned below.
        /// </summary>
        [slTypedCollectionAttribute(typeof(plEmplDataJL10DataObject))]
        public plEmplDataJL10Collection EmplData {
            get {
                // Lazy creation: the first read builds the collection and later reads return the
                // same instance, so changes made through it accumulate on one object.
                if(this._EmplData == null) {
                    this._EmplData = new plEmplDataJL10Collection();
                    // ParentObject, RelationName and DataObjectContext are all set before the
                    // collection is first returned, so a caller never receives it unlinked. The
                    // context is copied only here, at first access.
                    this._EmplData.ParentObject = this;
                    this._EmplData.RelationName = "plHeaderJL10plIDToplEmplDataJL10plEDIDRel";
                    this._EmplData.DataObjectContext = this.DataObjectContext;
                }
                return this._EmplData;
            }
        }

        /// <summary>
        /// Returns true, which lets the rule pass, only when ID holds a string. An empty string
        /// still passes, because only null is tested.
        /// </summary>
        private bool CheckNull_ID() {
            return this.ID != null;
        }
        private bool CheckNull_Currid() {
            return this.Currid != null;
        }
        private bool CheckNull_RevNum() {
            return this.RevNum.HasValue;
        }
        /// <summary>
        /// Each length check has this shape: null passes, leaving nullability to separate rules,
        /// and otherwise the string's Length is compared with the column's limit. For CompanyTitle
        /// an 80-character value passes and an 81-character one fails.
        /// </summary>
        private bool CheckSize_CompanyTitle() {
            if(this.CompanyTitle == null) {
                return true;
            }
            return this.CompanyTitle.Length <= 80;
        }
        private bool CheckSize_CompanyName() {
            if(this.CompanyName == null) {
                return true;
            }
            return this.CompanyName.Length <= 80;
        }
        /// <summary>
        /// TIN allows at most 9 characters, so a 10-character value fails. Which characters they
        /// are is not checked.
        /// </summary>
        private bool CheckSize_TIN() {
            if(this.TIN == null) {
                return true;
            }
            return this.TIN.Length <= 9;
        }
        private bool CheckSize_Address() {
            if(this.Address == null) {
                return true;
            }
            return this.Address.Length <= 50;
        }
        private bool CheckSize_AddressNum() {
            if(this.AddressNum == null) {
                return true;
            }
            return this.AddressNum.Length <= 10;
        }
        private bool CheckSize_PostalCode() {
            if(this.PostalCode == null) {
                return true;
            }
            // PostalCode is limited to five characters: "12345" passes and "123456" fails.
            return this.PostalCode.Length <= 5;
        }
        private bool CheckSize_Year() {
            if(this.Year == null) {
                return true;
            }
            // Year is kept as a string and only its length is checked, so any text of up to four
            // characters passes.
            return this.Year.Length <= 4;
        }
        private bool CheckSize_ActivityCode() {
            if(this.ActivityCode == null) {
                return true;
            }
            return this.ActivityCode.Length <= 10;
        }
        private bool CheckSize_Region() {
            if(this.Region == null) {
                return true;
            }
            return this.Region.Length <= 100;
        }

        /// <summary>
        /// Starts from the base class's list so inherited rules stay in force, then appends one
        /// SimpleRule per check. Each rule pairs the property name the failure is reported against
        /// and the message with a delegate that returns false when the value breaks the rule. Only
        /// ID, Currid and RevNum are required; the other string columns may be null and are limited
        /// only in length.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null",
                new SimpleRuleDelegate(CheckNull_ID)
            ));
            rules.Add(new SimpleRule("Currid", "Currency cannot be null",
                new SimpleRuleDelegate(CheckNull_Currid)
            ));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null",
                new SimpleRuleDelegate(CheckNull_RevNum)
            ));
            rules.Add(new SimpleRule("CompanyTitle", "CompanyTitle exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_CompanyTitle)
            ));
            rules.Add(new SimpleRule("CompanyName", "CompanyName exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_CompanyName)
            ));
            rules.Add(new SimpleRule("TIN", "TIN exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_TIN)
            ));
            rules.Add(new SimpleRule("Address", "Address exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_Address)
            ));
            rules.Add(new SimpleRule("AddressNum", "AddressNum exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_AddressNum)
            ));
            rules.Add(new SimpleRule("PostalCode", "PostalCode exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_PostalCode)
            ));
            rules.Add(new SimpleRule("Year", "Year exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_Year)
            ));
            rules.Add(new SimpleRule("ActivityCode", "ActivityCode exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_ActivityCode)
            ));
            rules.Add(new SimpleRule("Region", "Region exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_Region)
            ));
            return rules;
        }
        
        /// <summary>
        /// Sets the defaults for a new record by assigning through the properties, so the decimal
        /// zeros pass through rounding like any other write. After this runs, ID and RevNum satisfy
        /// their rules but Currid does not, and the company, period and text columns are left as
        /// they were.
        /// </summary>
        public override void InitDefaultValues() {
            ID = this.NewGuid();
            TotalWages = 0;
            TotalCharges = 0;
            CleanWages = 0;
            Tax = 0;
            TaxTaken = 0;
            EEE = 0;
            Oga = 0;
            Xartosimo = 0;
            ExportedToFile = 0;
            RevNum = 1;
            IsTotal = 0;
            IsTempAbsence = 0;
            IsTemporary = 0;
            IsFinal = 0;
        }

        /// <summary>
        /// Virtual so a subclass can supply ids another way. It returns the string form of what
        /// slSys.NewGuid() gives, and InitDefaultValues stores that string in ID.
        /// </summary>
        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
