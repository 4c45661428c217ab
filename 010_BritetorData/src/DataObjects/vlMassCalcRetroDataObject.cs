/*
 * Wraps one DataRow as a typed set of parameters. Most are strings with length limits; the rest
 * are four nullable range dates, a required payment date and two byte arrays. Each property reads
 * and writes through the base slDataObject under its "pl"-prefixed key. CreateRules appends
 * twenty-five rules to the base list: nine null rules first, then sixteen length rules. Each
 * CheckSize_ method lets null pass, so a missing value is reported only by a null rule where one
 * exists. InitDefaultValues fills ID from the virtual NewGuid and leaves everything else to the
 * caller.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;



namespace Britetor.Data.DataObjects {
    public class vlMassCalcRetroDataObject : slDataObject {
        /// <summary>
        /// All state lives in the row held by the base class; this class adds no fields.
        /// </summary>
        public vlMassCalcRetroDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext) {
        }
        
        #region Properties
        
        #region "Companies"
        
        /// <summary>
        /// Max length: 4000
        /// </summary>
        public System.String Companies  {
            // Required and capped at 4000 characters. An empty string passes both rules because it
            // is non-null and its length 0 is within the cap, while null fails only the null rule.
            get {
                return this.GetRawValue<System.String>("plCompanies");
            }
            set {
                this.SetRawValueString("plCompanies", "Companies", value);
            }
        }
        #endregion

        #region "EmplIDs"
        
        /// <summary>
        /// Byte array with no rule of any kind, so this class accepts null and any length.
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

        #region "EmploymentCodeFlt"
        
        /// <summary>
        /// Max length: 250
        /// </summary>
        public System.String EmploymentCodeFlt  {
            // EmploymentCodeFlt and its From and To siblings form one group of limits: 250
            // characters here and 50 for each bound. The ContCode and Code groups repeat the same
            // 250/50/50 pattern, and none of these nine fields is required.
            get {
                return this.GetRawValue<System.String>("plEmploymentCodeFlt");
            }
            set {
                this.SetRawValueString("plEmploymentCodeFlt", "EmploymentCodeFlt", value);
            }
        }
        #endregion

        #region "EmploymentCodeFltFrom"
        
        /// <summary>
        /// Max length: 50
        /// </summary>
        public System.String EmploymentCodeFltFrom  {
            // A 50-character value passes CheckSize_EmploymentCodeFltFrom and a 51-character one
            // fails; null passes because no null rule covers this field.
            get {
                return this.GetRawValue<System.String>("plEmploymentCodeFltFrom");
            }
            set {
                this.SetRawValueString("plEmploymentCodeFltFrom", "EmploymentCodeFltFrom", value);
            }
        }
        #endregion

        #region "EmploymentCodeFltTo"
        
        /// <summary>
        /// Max length: 50
        /// </summary>
        public System.String EmploymentCodeFltTo  {
            // No rule compares this value with EmploymentCodeFltFrom, so the order of the pair is
            // not checked in this class.
            get {
                return this.GetRawValue<System.String>("plEmploymentCodeFltTo");
            }
            set {
                this.SetRawValueString("plEmploymentCodeFltTo", "EmploymentCodeFltTo", value);
            }
        }
        #endregion

        #region "ID"
        
        public System.String ID  {
            get {
                // Required; InitDefaultValues fills it from NewGuid, so the ID rule fails only if
                // the value is null when the rules run.
                return this.GetRawValue<System.String>("plID");
            }
            set {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        #endregion

        #region "PaymentDate"
        
        /// <summary>
        /// The only required date: CheckNull_PaymentDate tests HasValue, while the four end and
        /// hire dates carry no rule.
        /// </summary>
        public System.Nullable<System.DateTime> PaymentDate  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plPaymentDate");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plPaymentDate", "PaymentDate", value);
            }
        }
        #endregion

        #region "PeriIDs"
        
        /// <summary>
        /// Max length: 2000
        /// </summary>
        public System.String PeriIDs  {
            // Required and capped at 2000 characters, half the 4000 allowed for Companies, Sites,
            // PatyIDs, PaprIDs and EmplModels.
            get {
                return this.GetRawValue<System.String>("plPeriIDs");
            }
            set {
                this.SetRawValueString("plPeriIDs", "PeriIDs", value);
            }
        }
        #endregion

        #region "Sites"
        
        /// <summary>
        /// Max length: 4000
        /// </summary>
        public System.String Sites  {
            // Follows the same two rules as Companies: it must be non-null and at most 4000
            // characters long.
            get {
                return this.GetRawValue<System.String>("plSites");
            }
            set {
                this.SetRawValueString("plSites", "Sites", value);
            }
        }
        #endregion

        #region "UserID"
        
        public System.String UserID  {
            // UserID and WrpsID are required but have no length rule, so any non-null string
            // passes, including an empty one.
            get {
                return this.GetRawValue<System.String>("plUserID");
            }
            set {
                this.SetRawValueString("plUserID", "UserID", value);
            }
        }
        #endregion

        #region "WrpsID"
        
        public System.String WrpsID  {
            get {
                return this.GetRawValue<System.String>("plWrpsID");
            }
            set {
                this.SetRawValueString("plWrpsID", "WrpsID", value);
            }
        }
        #endregion

        #region "PatyIDs"
        
        /// <summary>
        /// Max length: 4000
        /// </summary>
        public System.String PatyIDs  {
            // PatyIDs and PaprIDs are both required and capped at 4000. PatmIDs, further down, is
            // optional and capped at 2000.
            get {
                return this.GetRawValue<System.String>("plPatyIDs");
            }
            set {
                this.SetRawValueString("plPatyIDs", "PatyIDs", value);
            }
        }
        #endregion

        #region "PaprIDs"
        
        /// <summary>
        /// Max length: 4000
        /// </summary>
        public System.String PaprIDs  {
            get {
                return this.GetRawValue<System.String>("plPaprIDs");
            }
            set {
                this.SetRawValueString("plPaprIDs", "PaprIDs", value);
            }
        }
        #endregion

        #region "ContCodeFrom"
        
        /// <summary>
        /// Max length: 50
        /// </summary>
        public System.String ContCodeFrom  {
            // Optional lower bound of the ContCode group, limited to 50 characters.
            get {
                return this.GetRawValue<System.String>("plContCodeFrom");
            }
            set {
                this.SetRawValueString("plContCodeFrom", "ContCodeFrom", value);
            }
        }
        #endregion

        #region "ContCodes"
        
        /// <summary>
        /// Max length: 250
        /// </summary>
        public System.String ContCodes  {
            // Optional, at most 250 characters; a 251-character value fails CheckSize_ContCodes.
            get {
                return this.GetRawValue<System.String>("plContCodes");
            }
            set {
                this.SetRawValueString("plContCodes", "ContCodes", value);
            }
        }
        #endregion

        #region "ContCodeTo"
        
        /// <summary>
        /// Max length: 50
        /// </summary>
        public System.String ContCodeTo  {
            // Optional upper bound, 50 characters; like the other To fields, nothing compares it
            // with its From partner.
            get {
                return this.GetRawValue<System.String>("plContCodeTo");
            }
            set {
                this.SetRawValueString("plContCodeTo", "ContCodeTo", value);
            }
        }
        #endregion

        #region "EmplCategory"
        
        /// <summary>
        /// Second byte array; like EmplIDs it has no rule.
        /// </summary>
        public System.Byte[] EmplCategory  {
            get {
                return this.GetRawValue<System.Byte[]>("plEmplCategory");
            }
            set {
                this.SetRawValue<System.Byte[]>("plEmplCategory", "EmplCategory", value);
            }
        }
        #endregion

        #region "EmplModels"
        
        /// <summary>
        /// Max length: 4000
        /// </summary>
        public System.String EmplModels  {
            // Optional, unlike Companies and Sites, which share its 4000-character cap but also
            // have null rules.
            get {
                return this.GetRawValue<System.String>("plEmplModels");
            }
            set {
                this.SetRawValueString("plEmplModels", "EmplModels", value);
            }
        }
        #endregion

        #region "EndDateFrom"
        
        /// <summary>
        /// EndDateFrom through HireDateTo are four nullable dates with no rules, so null, or any
        /// order within each From and To pair, is accepted here.
        /// </summary>
        public System.Nullable<System.DateTime> EndDateFrom  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plEndDateFrom");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plEndDateFrom", "EndDateFrom", value);
            }
        }
        #endregion

        #region "EndDateTo"
        
        public System.Nullable<System.DateTime> EndDateTo  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plEndDateTo");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plEndDateTo", "EndDateTo", value);
            }
        }
        #endregion

        #region "HireDateFrom"
        
        public System.Nullable<System.DateTime> HireDateFrom  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plHireDateFrom");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plHireDateFrom", "HireDateFrom", value);
            }
        }
        #endregion

        #region "HireDateTo"
        
        public System.Nullable<System.DateTime> HireDateTo  {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("plHireDateTo");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plHireDateTo", "HireDateTo", value);
            }
        }
        #endregion

        #region "PatmIDs"
        
        /// <summary>
        /// Max length: 2000
        /// </summary>
        public System.String PatmIDs  {
            // Optional; CheckSize_PatmIDs allows up to 2000 characters, so 2000 pass and 2001
            // fail.
            get {
                return this.GetRawValue<System.String>("plPatmIDs");
            }
            set {
                this.SetRawValueString("plPatmIDs", "PatmIDs", value);
            }
        }
        #endregion

        #region "CodeFrom"
        
        /// <summary>
        /// Max length: 50
        /// </summary>
        public System.String CodeFrom  {
            // CodeFrom, Codes and CodeTo repeat the 50/250/50 limits of the ContCode group, and
            // none of the three is required.
            get {
                return this.GetRawValue<System.String>("plCodeFrom");
            }
            set {
                this.SetRawValueString("plCodeFrom", "CodeFrom", value);
            }
        }
        #endregion

        #region "Codes"
        
        /// <summary>
        /// Max length: 250
        /// </summary>
        public System.String Codes  {
            get {
                return this.GetRawValue<System.String>("plCodes");
            }
            set {
                this.SetRawValueString("plCodes", "Codes", value);
            }
        }
        #endregion

        #region "CodeTo"
        
        /// <summary>
        /// Max length: 50
        /// </summary>
        public System.String CodeTo  {
            get {
                return this.GetRawValue<System.String>("plCodeTo");
            }
            set {
                this.SetRawValueString("plCodeTo", "CodeTo", value);
            }
        }
        #endregion

        #endregion Properties
        #region Simple Rule delegates
        
        /// <summary>
        /// Null checks return true when the value is present; the message passed in CreateRules
        /// describes the failure.
        /// </summary>
        private bool CheckNull_Companies() {
            return this.Companies != null;
        }
        
        private bool CheckNull_ID() {
            return this.ID != null;
        }
        
        private bool CheckNull_PaymentDate() {
            // PaymentDate is a nullable DateTime, so presence is tested with HasValue instead of a
            // null comparison.
            return this.PaymentDate.HasValue;
        }
        
        private bool CheckNull_PeriIDs() {
            return this.PeriIDs != null;
        }
        
        private bool CheckNull_Sites() {
            return this.Sites != null;
        }
        
        private bool CheckNull_UserID() {
            return this.UserID != null;
        }
        
        private bool CheckNull_WrpsID() {
            return this.WrpsID != null;
        }
        
        private bool CheckNull_PatyIDs() {
            return this.PatyIDs != null;
        }
        
        private bool CheckNull_PaprIDs() {
            return this.PaprIDs != null;
        }
        
        /// <summary>
        /// Null passes every CheckSize_ method so that a missing value is reported once. A
        /// 4001-character Companies fails only this rule, while a null Companies fails only
        /// CheckNull_Companies.
        /// </summary>
        private bool CheckSize_Companies() {
            return ((this.Companies == null) 
                        || (this.Companies.Length <= 4000));
        }
        
        /// <summary>
        /// 250-character cap: a 250-character value passes and 251 characters fail.
        /// </summary>
        private bool CheckSize_EmploymentCodeFlt() {
            return ((this.EmploymentCodeFlt == null) 
                        || (this.EmploymentCodeFlt.Length <= 250));
        }
        
        private bool CheckSize_EmploymentCodeFltFrom() {
            return ((this.EmploymentCodeFltFrom == null) 
                        || (this.EmploymentCodeFltFrom.Length <= 50));
        }
        
        private bool CheckSize_EmploymentCodeFltTo() {
            return ((this.EmploymentCodeFltTo == null) 
                        || (this.EmploymentCodeFltTo.Length <= 50));
        }
        
        /// <summary>
        /// 2000-character cap on a required field; together with CheckNull_PeriIDs, this accepts
        /// any non-null string of 0 to 2000 characters.
        /// </summary>
        private bool CheckSize_PeriIDs() {
            return ((this.PeriIDs == null) 
                        || (this.PeriIDs.Length <= 2000));
        }
        
        /// <summary>
        /// Same 4000 limit as Companies; Sites also has a null rule, so its accepted range is a
        /// non-null string of 0 to 4000 characters.
        /// </summary>
        private bool CheckSize_Sites() {
            return ((this.Sites == null) 
                        || (this.Sites.Length <= 4000));
        }
        
        private bool CheckSize_PatyIDs() {
            return ((this.PatyIDs == null) 
                        || (this.PatyIDs.Length <= 4000));
        }
        
        private bool CheckSize_PaprIDs() {
            return ((this.PaprIDs == null) 
                        || (this.PaprIDs.Length <= 4000));
        }
        
        private bool CheckSize_ContCodeFrom() {
            return ((this.ContCodeFrom == null) 
                        || (this.ContCodeFrom.Length <= 50));
        }
        
        private bool CheckSize_ContCodes() {
            return ((this.ContCodes == null) 
                        || (this.ContCodes.Length <= 250));
        }
        
        private bool CheckSize_ContCodeTo() {
            return ((this.ContCodeTo == null) 
                        || (this.ContCodeTo.Length <= 50));
        }
        
        /// <summary>
        /// EmplModels has no null rule, so this size rule is its only constraint.
        /// </summary>
        private bool CheckSize_EmplModels() {
            return ((this.EmplModels == null) 
                        || (this.EmplModels.Length <= 4000));
        }
        
        private bool CheckSize_PatmIDs() {
            return ((this.PatmIDs == null) 
                        || (this.PatmIDs.Length <= 2000));
        }
        
        /// <summary>
        /// The 50-character bound for CodeFrom; CheckSize_CodeTo below applies the same limit to
        /// the other end.
        /// </summary>
        private bool CheckSize_CodeFrom() {
            return ((this.CodeFrom == null) 
                        || (this.CodeFrom.Length <= 50));
        }
        
        private bool CheckSize_Codes() {
            return ((this.Codes == null) 
                        || (this.Codes.Length <= 250));
        }
        
        private bool CheckSize_CodeTo() {
            return ((this.CodeTo == null) 
                        || (this.CodeTo.Length <= 50));
        }
        #endregion Simple Rule delegates
        #region Rules
        
        /// <summary>
        /// Keeps the base rules first, then adds the nine null rules, then the sixteen length
        /// rules. Fields with both kinds of rule (Companies, PeriIDs, Sites, PatyIDs and PaprIDs)
        /// appear twice under the same property name.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("Companies", "Companies cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_Companies)));
            rules.Add(new SimpleRule("ID", "ID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("PaymentDate", "PaymentDate cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_PaymentDate)));
            rules.Add(new SimpleRule("PeriIDs", "PeriIDs cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_PeriIDs)));
            rules.Add(new SimpleRule("Sites", "Sites cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_Sites)));
            rules.Add(new SimpleRule("UserID", "UserID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_UserID)));
            rules.Add(new SimpleRule("WrpsID", "WrpsID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_WrpsID)));
            rules.Add(new SimpleRule("PatyIDs", "PatyIDs cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_PatyIDs)));
            rules.Add(new SimpleRule("PaprIDs", "PaprIDs cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_PaprIDs)));
            rules.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_Companies)));
            rules.Add(new SimpleRule("EmploymentCodeFlt", "EmploymentCodeFlt exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_EmploymentCodeFlt)));
            rules.Add(new SimpleRule("EmploymentCodeFltFrom", "EmploymentCodeFltFrom exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_EmploymentCodeFltFrom)));
            rules.Add(new SimpleRule("EmploymentCodeFltTo", "EmploymentCodeFltTo exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_EmploymentCodeFltTo)));
            rules.Add(new SimpleRule("PeriIDs", "PeriIDs exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_PeriIDs)));
            rules.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_Sites)));
            rules.Add(new SimpleRule("PatyIDs", "PatyIDs exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_PatyIDs)));
            rules.Add(new SimpleRule("PaprIDs", "PaprIDs exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_PaprIDs)));
            rules.Add(new SimpleRule("ContCodeFrom", "ContCodeFrom exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_ContCodeFrom)));
            rules.Add(new SimpleRule("ContCodes", "ContCodes exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_ContCodes)));
            rules.Add(new SimpleRule("ContCodeTo", "ContCodeTo exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_ContCodeTo)));
            rules.Add(new SimpleRule("EmplModels", "EmplModels exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_EmplModels)));
            rules.Add(new SimpleRule("PatmIDs", "PatmIDs exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_PatmIDs)));
            rules.Add(new SimpleRule("CodeFrom", "CodeFrom exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_CodeFrom)));
            rules.Add(new SimpleRule("Codes", "Codes exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_Codes)));
            rules.Add(new SimpleRule("CodeTo", "CodeTo exceeds the maximum length assigned", 
                        new SimpleRuleDelegate(this.CheckSize_CodeTo)));
            return rules;
        }
        #endregion Rules
        /// <summary>
        /// Only ID gets a default; the other eight required values are left for the caller.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = NewGuid();
        }
        
        /// <summary>
        /// Returns the string form of slSys.NewGuid(); being virtual, a subclass can supply IDs
        /// another way.
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
    }
}
