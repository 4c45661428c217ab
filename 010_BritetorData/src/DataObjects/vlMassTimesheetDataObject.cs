/*
 * Wraps one DataRow as a typed set of values: several string IDs, a byte array in EmplIDs, a
 * PeriID, a date range, an Int16 value and a decimal Hours. Properties read and write through the
 * base slDataObject under "pl"-prefixed keys. CreateRules adds five null rules, for ID, ProjID,
 * PrtaID, ActyID and EmplIDs, after the base class's rules; there are no length rules.
 * InitDefaultValues assigns ID from the virtual NewGuid, leaving the other four required values to
 * the caller.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;



namespace Britetor.Data.DataObjects {
    public class vlMassTimesheetDataObject : slDataObject {
        /// <summary>
        /// State is held only in the base class's row; this class declares no fields.
        /// </summary>
        public vlMassTimesheetDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext) {
        }
        
        #region Properties
        
        #region "ID"
        
        public System.String ID  {
            get {
                return this.GetRawValue<System.String>("plID");
            }
            set {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        #endregion

        #region "ProjID"
        
        /// <summary>
        /// ProjID, PrtaID and ActyID are each required, with no length limit.
        /// </summary>
        public System.String ProjID  {
            get {
                return this.GetRawValue<System.String>("plProjID");
            }
            set {
                this.SetRawValueString("plProjID", "ProjID", value);
            }
        }
        #endregion

        #region "PrtaID"
        
        public System.String PrtaID  {
            get {
                return this.GetRawValue<System.String>("plPrtaID");
            }
            set {
                this.SetRawValueString("plPrtaID", "PrtaID", value);
            }
        }
        #endregion

        #region "ActyID"
        
        public System.String ActyID  {
            get {
                return this.GetRawValue<System.String>("plActyID");
            }
            set {
                this.SetRawValueString("plActyID", "ActyID", value);
            }
        }
        #endregion

        #region "EmplIDs"
        
        /// <summary>
        /// Byte array that must be non-null. Its length and contents are not checked, so an empty
        /// array passes.
        /// </summary>
        public System.Byte[] EmplIDs  {
            get {
                return this.GetRawValue<System.Byte[]>("plEmplIDs");
            }
            set {
                this.SetRawValue<System.Byte[]>("plEmplIDs", "EmplIDs", value);
            }
        }
        #endregion

        #region "PeriID"
        
        /// <summary>
        /// PeriID, DateFrom, DateTo, CentrEntry and Hours have no rules, so null is accepted for
        /// each.
        /// </summary>
        public System.String PeriID  {
            get {
                return this.GetRawValue<System.String>("plPeriID");
            }
            set {
                this.SetRawValueString("plPeriID", "PeriID", value);
            }
        }
        #endregion

        #region "DateFrom"
        
        public System.Nullable<System.DateTime> DateFrom  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plDateFrom");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plDateFrom", "DateFrom", value);
            }
        }
        #endregion

        #region "DateTo"
        
        /// <summary>
        /// No rule in this class compares DateTo with DateFrom.
        /// </summary>
        public System.Nullable<System.DateTime> DateTo  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plDateTo");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plDateTo", "DateTo", value);
            }
        }
        #endregion

        #region "CentrEntry"
        
        public System.Nullable<System.Int16> CentrEntry  {
            get {
                return this.GetRawValue<System.Nullable<System.Int16>>("plCentrEntry");
            }
            set {
                this.SetRawValueNullable<System.Int16>("plCentrEntry", "CentrEntry", value);
            }
        }
        #endregion

        #region "Hours"
        
        /// <summary>
        /// Nullable decimal; no rule in this class limits its range.
        /// </summary>
        public System.Nullable<System.Decimal> Hours  {
            get {
                return this.GetRawValue<System.Nullable<System.Decimal>>("plHours");
            }
            set {
                this.SetRawValueNullable<System.Decimal>("plHours", "Hours", value);
            }
        }
        #endregion

        #endregion Properties
        #region Simple Rule delegates
        
        /// <summary>
        /// Each check returns true when its value is present; CreateRules pairs it with the message
        /// for the failing case.
        /// </summary>
        private bool CheckNull_ID() {
            return this.ID != null;
        }
        
        private bool CheckNull_ProjID() {
            return this.ProjID != null;
        }
        
        private bool CheckNull_PrtaID() {
            return this.PrtaID != null;
        }
        
        private bool CheckNull_ActyID() {
            return this.ActyID != null;
        }
        
        /// <summary>
        /// Tests the reference only, so an empty byte array counts as present.
        /// </summary>
        private bool CheckNull_EmplIDs() {
            return this.EmplIDs != null;
        }
        #endregion Simple Rule delegates
        #region Rules
        
        /// <summary>
        /// Base rules come first, and the five added rules test presence only.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("ProjID", "ProjID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_ProjID)));
            rules.Add(new SimpleRule("PrtaID", "PrtaID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_PrtaID)));
            rules.Add(new SimpleRule("ActyID", "ActyID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_ActyID)));
            rules.Add(new SimpleRule("EmplIDs", "EmplIDs cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_EmplIDs)));
            return rules;
        }
        #endregion Rules
        /// <summary>
        /// Only ID gets a default, so ProjID, PrtaID, ActyID and EmplIDs must be assigned before
        /// their rules pass.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = NewGuid();
        }
        
        /// <summary>
        /// Returns the string form of slSys.NewGuid(); being virtual, a subclass can change how IDs
        /// are made.
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
    }
}
