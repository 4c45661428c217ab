/*
 * Maps one data row to a typed header object and gives it a lazily built child collection of
 * plDEdoepapDataObject items. Each property reads its pl-prefixed column through the slDataObject
 * base, and each setter passes the base both the column name and the property name. The four
 * decimal amounts go through base.GetRoundedValue before they are stored. CreateRules adds
 * non-null checks for ID, CompID, PeriID and RevNum to the inherited rules. InitDefaultValues
 * fills ID with a fresh GUID string and RevNum with 1, which satisfies two of those four checks
 * for a new object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
namespace Britetor.Data.DataObjects {
    public class plHEdoepapDataObject : slDataObject {
        /// <summary>
        /// Backing field for EmplData; it stays null until the getter first runs, so the collection
        /// and its links to this object are only built on demand.
        /// </summary>
        private plDEdoepapCollection _EmplData;
        public plHEdoepapDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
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
        public string CompID {
            get {
                return this.GetRawValue<string>("plCompID");
            }
            set {
                this.SetRawValueString("plCompID", "CompID", value);
            }
        }
        public string PeriID {
            get {
                return this.GetRawValue<string>("plPeriID");
            }
            set {
                this.SetRawValueString("plPeriID", "PeriID", value);
            }
        }
        public Nullable<short> ExportedToFile {
            get {
                return this.GetRawValue<Nullable<short>>("plExportedToFile");
            }
            set {
                this.SetRawValueNullable<short>("plExportedToFile", "ExportedToFile", value);
            }
        }
        public Nullable<int> RevNum {
            get {
                return this.GetRawValue<Nullable<int>>("plRevNum");
            }
            set {
                this.SetRawValueNullable<int>("plRevNum", "RevNum", value);
            }
        }
        public string CurrID {
            get {
                return this.GetRawValue<string>("plCurrID");
            }
            set {
                this.SetRawValueString("plCurrID", "CurrID", value);
            }
        }
        public Nullable<decimal> TotalSalary {
            get {
                return this.GetRawValue<Nullable<decimal>>("plTotalSalary");
            }
            set {
                // Rounding happens before the store, with the property name as its key, so the
                // getter returns whatever GetRoundedValue produced rather than the value the
                // caller passed.
                value = (Nullable<decimal>)(base.GetRoundedValue(value, "TotalSalary"));
                this.SetRawValueNullable<decimal>("plTotalSalary", "TotalSalary", value);
            }
        }
        public Nullable<decimal> InsuredDays {
            get {
                return this.GetRawValue<Nullable<decimal>>("plInsuredDays");
            }
            set {
                value = (Nullable<decimal>)(base.GetRoundedValue(value, "InsuredDays"));
                this.SetRawValueNullable<decimal>("plInsuredDays", "InsuredDays", value);
            }
        }
        public Nullable<decimal> EmployerCharge {
            get {
                return this.GetRawValue<Nullable<decimal>>("plEmployerCharge");
            }
            set {
                value = (Nullable<decimal>)(base.GetRoundedValue(value, "EmployerCharge"));
                this.SetRawValueNullable<decimal>("plEmployerCharge", "EmployerCharge", value);
            }
        }
        public Nullable<decimal> EmployeeCharge {
            get {
                return this.GetRawValue<Nullable<decimal>>("plEmployeeCharge");
            }
            set {
                value = (Nullable<decimal>)(base.GetRoundedValue(value, "EmployeeCharge"));
                this.SetRawValueNullable<decimal>("plEmployeeCharge", "EmployeeCharge", value);
            }
        }
        public string PatyID {
            get {
                return this.GetRawValue<string>("plPatyID");
            }
            set {
                this.SetRawValueString("plPatyID", "PatyID", value);
            }
        }
        /// <summary>
        /// Built on first read and then cached, so every later read returns the same collection
        /// instance with the same parent, relation name and context.
        /// </summary>
        [slTypedCollectionAttribute(typeof(plDEdoepapDataObject))]
        public plDEdoepapCollection EmplData {
            get {
                if ((this._EmplData == null)) {
                    this._EmplData = new plDEdoepapCollection();
                    // The collection receives this object as parent, the relation name string and
                    // this object's DataObjectContext, so the children share the parent's context.
                    this._EmplData.ParentObject = this;
                    this._EmplData.RelationName = "plHEdoepapplIDToplDEdoepapplHedoIDRel";
                    this._EmplData.DataObjectContext = this.DataObjectContext;
                }
                return this._EmplData;
            }
        }
        /// <summary>
        /// Rule predicates return true when the value is valid, here meaning non-null; an empty
        /// string still passes.
        /// </summary>
        private bool CheckNull_ID() {
            return (ID != null);
        }
        private bool CheckNull_CompID() {
            return (CompID != null);
        }
        private bool CheckNull_PeriID() {
            return (PeriID != null);
        }
        private bool CheckNull_RevNum() {
            return (RevNum != null);
        }
        /// <summary>
        /// Starts from the base list so the inherited rules stay in force, then adds one SimpleRule
        /// per required field, each pairing the property name, a message and the predicate.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> result = base.CreateRules();
            result.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            result.Add(new SimpleRule("CompID", "Company cannot be null", new SimpleRuleDelegate(CheckNull_CompID)));
            result.Add(new SimpleRule("PeriID", "Period cannot be null", new SimpleRuleDelegate(CheckNull_PeriID)));
            result.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
            return result;
        }
        /// <summary>
        /// After this runs CompID and PeriID are still unset, so their null rules fail until the
        /// caller assigns them.
        /// </summary>
        public override void InitDefaultValues() {
            ID = this.NewGuid();
            RevNum = 1;
        }
        /// <summary>
        /// Virtual, so a subclass can change how IDs are produced; InitDefaultValues gets its ID
        /// through this method rather than from slSys directly.
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
    }
}
