/*
 * Wraps one DataRow as a typed parameter object. Each property reads and writes through the base
 * slDataObject under a "pl"-prefixed key, and each setter also passes its own property name.
 * CreateRules appends seven validation rules to the base class's list. Five of them require ID,
 * UserID, Companies, DelExported and Year to be set, and two cap the lengths of Companies and
 * Year. InitDefaultValues fills ID through the overridable NewGuid and sets Istempabsence and
 * IsTotal to zero, leaving the other required values for the caller to assign.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;



namespace Britetor.Data.DataObjects {
    public class vlJL10CalcParamsDataObject : slDataObject {
        /// <summary>
        /// Passes the row and context straight to slDataObject; this class declares no fields, so
        /// every property read and write goes through the base class.
        /// </summary>
        public vlJL10CalcParamsDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext) {
        }
        
        #region Properties
        
        #region "ID"
        
        /// <summary>
        /// Stored under the key "plID". InitDefaultValues fills it with the string from NewGuid,
        /// and a null value fails the ID rule.
        /// </summary>
        public System.String ID  {
            get {
                return this.GetRawValue<System.String>("plID");
            }
            set {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        #endregion

        #region "PaymDateTo"
        
        /// <summary>
        /// Nullable date; no rule in this class requires it or compares it with PaymDateFrom.
        /// </summary>
        public System.Nullable<System.DateTime> PaymDateTo  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plPaymDateTo");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plPaymDateTo", "PaymDateTo", value);
            }
        }
        #endregion

        #region "UserID"
        
        public System.String UserID  {
            get {
                return this.GetRawValue<System.String>("plUserID");
            }
            set {
                this.SetRawValueString("plUserID", "UserID", value);
            }
        }
        #endregion

        #region "Companies"
        
        /// <summary>
        /// Max length: 4000
        /// </summary>
        public System.String Companies  {
            // Required and capped at 4000 characters, so it carries both a null rule and a size
            // rule.
            get {
                return this.GetRawValue<System.String>("plCompanies");
            }
            set {
                this.SetRawValueString("plCompanies", "Companies", value);
            }
        }
        #endregion

        #region "PaymDateFrom"
        
        public System.Nullable<System.DateTime> PaymDateFrom  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plPaymDateFrom");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plPaymDateFrom", "PaymDateFrom", value);
            }
        }
        #endregion

        #region "DelExported"
        
        /// <summary>
        /// Nullable Int16 with a null rule but no default in InitDefaultValues, so it must be
        /// assigned before that rule passes; assigning 0 is enough.
        /// </summary>
        public System.Nullable<System.Int16> DelExported  {
            get {
                return this.GetRawValue<System.Nullable<System.Int16>>("plDelExported");
            }
            set {
                this.SetRawValueNullable<System.Int16>("plDelExported", "DelExported", value);
            }
        }
        #endregion

        #region "DelIDs"
        
        public System.String DelIDs  {
            get {
                return this.GetRawValue<System.String>("plDelIDs");
            }
            set {
                this.SetRawValueString("plDelIDs", "DelIDs", value);
            }
        }
        #endregion

        #region "EmplIDs"
        
        /// <summary>
        /// Raw byte array written through the generic SetRawValue rather than SetRawValueString or
        /// SetRawValueNullable; no rule checks it.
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

        #region "Year"
        
        /// <summary>
        /// Max length: 4
        /// </summary>
        public System.String Year  {
            // At most 4 characters under CheckSize_Year, and also required by CheckNull_Year.
            get {
                return this.GetRawValue<System.String>("plYear");
            }
            set {
                this.SetRawValueString("plYear", "Year", value);
            }
        }
        #endregion

        #region "PeriID"
        
        public System.String PeriID  {
            get {
                return this.GetRawValue<System.String>("plPeriID");
            }
            set {
                this.SetRawValueString("plPeriID", "PeriID", value);
            }
        }
        #endregion

        #region "Istempabsence"
        
        public System.Nullable<System.Int16> Istempabsence  {
            // The storage key "plIsTempAbsence" and the property name "Istempabsence" passed to
            // the setter differ in case, so each must be spelled as written wherever it is used.
            get {
                return this.GetRawValue<System.Nullable<System.Int16>>("plIsTempAbsence");
            }
            set {
                this.SetRawValueNullable<System.Int16>("plIsTempAbsence", "Istempabsence", value);
            }
        }
        #endregion

        #region "IsTotal"
        
        public System.Nullable<System.Int16> IsTotal  {
            get {
                return this.GetRawValue<System.Nullable<System.Int16>>("plIsTotal");
            }
            set {
                this.SetRawValueNullable<System.Int16>("plIsTotal", "IsTotal", value);
            }
        }
        #endregion

        #region "IsFinal"
        
        public System.Nullable<System.Int16> IsFinal  {
            get {
                return this.GetRawValue<System.Nullable<System.Int16>>("plIsFinal");
            }
            set {
                this.SetRawValueNullable<System.Int16>("plIsFinal", "IsFinal", value);
            }
        }
        #endregion

        #endregion Properties
        #region Simple Rule delegates
        
        /// <summary>
        /// Each CheckNull_ and CheckSize_ method returns true when its rule is met; the message
        /// given in CreateRules describes the failing case.
        /// </summary>
        private bool CheckNull_ID() {
            return this.ID != null;
        }
        
        private bool CheckNull_UserID() {
            return this.UserID != null;
        }
        
        private bool CheckNull_Companies() {
            return this.Companies != null;
        }
        
        private bool CheckNull_DelExported() {
            System.Nullable<Int16> value = this.DelExported;
            // Widening from Int16? to int? keeps null as null, so the result is the same as
            // DelExported.HasValue: 0 gives true and null gives false.
            return((value.HasValue) ? ((int?)(((int)(value.GetValueOrDefault())))) : ((int?)(null))).HasValue;
        }
        
        private bool CheckNull_Year() {
            return this.Year != null;
        }
        
        /// <summary>
        /// Null passes here because CheckNull_Companies reports it, so a null Companies fails one
        /// rule, not two. A 4000-character value passes and 4001 characters fail.
        /// </summary>
        private bool CheckSize_Companies() {
            return ((this.Companies == null) 
                        || (this.Companies.Length <= 4000));
        }
        
        /// <summary>
        /// Same pattern with a limit of 4: a four-character Year passes, five characters fail, and
        /// null passes.
        /// </summary>
        private bool CheckSize_Year() {
            return ((this.Year == null) 
                        || (this.Year.Length <= 4));
        }
        #endregion Simple Rule delegates
        #region Rules
        
        /// <summary>
        /// Starts from the base class's list so its rules are kept, then appends these in a fixed
        /// order. Companies and Year each end up with two rules under the same property name.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("UserID", "User cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_UserID)));
            rules.Add(new SimpleRule("Companies", "Companies cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_Companies)));
            rules.Add(new SimpleRule("DelExported", "DelExported cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_DelExported)));
            rules.Add(new SimpleRule("Year", "Year cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_Year)));
            rules.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_Companies)));
            rules.Add(new SimpleRule("Year", "Year exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_Year)));
            return rules;
        }
        #endregion Rules
        public override void InitDefaultValues() {
            // ID comes through the virtual NewGuid, so a subclass can change how it is produced.
            this.ID = NewGuid();
            this.Istempabsence = 0;
            this.IsTotal = 0;
        }
        
        /// <summary>
        /// Returns the string form of the value from slSys.NewGuid.
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
    }
}
