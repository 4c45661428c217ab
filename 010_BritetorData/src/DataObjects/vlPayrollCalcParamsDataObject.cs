/*
 * Wraps one DataRow of payroll calculation parameters as a typed object whose properties each map
 * to a "pl"-prefixed column, read and written through the slDataObject raw-value helpers.
 * Identifier, code-list, date-range and flag columns sit side by side, and a second group of
 * To-prefixed columns mirrors PeriID, PaymentDate, PatyID, PaprID and PaleID. CreateRules requires
 * eight values to be non-null and caps the length of fourteen string columns. InitDefaultValues
 * fills ID, Attempt, CleanWages and ModPeriodic for a new record. PayCalcEvents lazily builds a
 * child collection tied to this object through a named relation and the same DataObjectContext.
 */
namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Transactions;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;

    /// <summary>
    /// Payroll calculation parameters
    /// </summary>
    public class vlPayrollCalcParamsDataObject : slDataObject
    {
        /// <summary>
        /// Binds the object to an existing row and context; apart from the PayCalcEvents cache, all
        /// state lives in that row.
        /// </summary>
        public vlPayrollCalcParamsDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
        {
        }

        public string ID
        {
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }

        /// <summary>
        /// One of seven string columns that CreateRules requires to be non-null, together with ID,
        /// PatyID, PaprID, PaleID, UserID and WrpsID. No length rule applies to any of them.
        /// </summary>
        public string PeriID
        {
            get { return GetRawValue<string>("plPeriID"); }
            set { SetRawValueString("plPeriID", "PeriID", value); }
        }

        public string PatyID
        {
            get { return GetRawValue<string>("plPatyID"); }
            set { SetRawValueString("plPatyID", "PatyID", value); }
        }

        public string PaprID
        {
            get { return GetRawValue<string>("plPaprID"); }
            set { SetRawValueString("plPaprID", "PaprID", value); }
        }

        public string PaleID
        {
            get { return GetRawValue<string>("plPaleID"); }
            set { SetRawValueString("plPaleID", "PaleID", value); }
        }

        /// <summary>
        /// Attempt is the only non-string column with a null rule. InitDefaultValues sets it to 1,
        /// so a new record passes that rule without further work.
        /// </summary>
        public Int16? Attempt
        {
            get { return GetRawValue<Int16?>("plAttempt"); }
            set { SetRawValueNullable<Int16>("plAttempt", "Attempt", value); }
        }

        /// <summary>
        /// CodeFrom and CodeTo are each capped at 50 characters, and Codes at 250, by their
        /// CheckSize rules. Null is accepted for all three.
        /// </summary>
        public string CodeFrom
        {
            get { return GetRawValue<string>("plCodeFrom"); }
            set { SetRawValueString("plCodeFrom", "CodeFrom", value); }
        }

        public string CodeTo
        {
            get { return GetRawValue<string>("plCodeTo"); }
            set { SetRawValueString("plCodeTo", "CodeTo", value); }
        }

        public string Codes
        {
            get { return GetRawValue<string>("plCodes"); }
            set { SetRawValueString("plCodes", "Codes", value); }
        }

        /// <summary>
        /// No rule in CreateRules checks PaymentDate, so this class does not reject a null value
        /// for it.
        /// </summary>
        public DateTime? PaymentDate
        {
            get { return GetRawValue<DateTime?>("plPaymentDate"); }
            set { SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value); }
        }

        public string UserID
        {
            get { return GetRawValue<string>("plUserID"); }
            set { SetRawValueString("plUserID", "UserID", value); }
        }

        public string WrpsID
        {
            get { return GetRawValue<string>("plWrpsID"); }
            set { SetRawValueString("plWrpsID", "WrpsID", value); }
        }

        /// <summary>
        /// Companies and Sites share the largest cap in this class, 4000 characters each; null is
        /// accepted.
        /// </summary>
        public string Companies
        {
            get { return GetRawValue<string>("plCompanies"); }
            set { SetRawValueString("plCompanies", "Companies", value); }
        }

        public string Sites
        {
            get { return GetRawValue<string>("plSites"); }
            set { SetRawValueString("plSites", "Sites", value); }
        }

        /// <summary>
        /// EmplCodes is capped at 250 characters, and EmplCodeFrom and EmplCodeTo at 50 each,
        /// matching the limits on the Codes group above.
        /// </summary>
        public string EmplCodes
        {
            get { return GetRawValue<string>("plEmplCodes"); }
            set { SetRawValueString("plEmplCodes", "EmplCodes", value); }
        }

        public string EmplCodeFrom
        {
            get { return GetRawValue<string>("plEmplCodeFrom"); }
            set { SetRawValueString("plEmplCodeFrom", "EmplCodeFrom", value); }
        }

        public string EmplCodeTo
        {
            get { return GetRawValue<string>("plEmplCodeTo"); }
            set { SetRawValueString("plEmplCodeTo", "EmplCodeTo", value); }
        }

        /// <summary>
        /// ContCodes follows the same pattern: 250 characters, with ContCodeFrom and ContCodeTo at
        /// 50 each.
        /// </summary>
        public string ContCodes
        {
            get { return GetRawValue<string>("plContCodes"); }
            set { SetRawValueString("plContCodes", "ContCodes", value); }
        }

        public string ContCodeFrom
        {
            get { return GetRawValue<string>("plContCodeFrom"); }
            set { SetRawValueString("plContCodeFrom", "ContCodeFrom", value); }
        }

        public string ContCodeTo
        {
            get { return GetRawValue<string>("plContCodeTo"); }
            set { SetRawValueString("plContCodeTo", "ContCodeTo", value); }
        }

        /// <summary>
        /// The From/To date pairs for hire date, end date and pay date have no rules. Neither null
        /// nor the order of the two dates in a pair is checked here.
        /// </summary>
        public DateTime? HireDateFrom
        {
            get { return GetRawValue<DateTime?>("plHireDateFrom"); }
            set { SetRawValueNullable<DateTime>("plHireDateFrom", "HireDateFrom", value); }
        }

        public DateTime? HireDateTo
        {
            get { return GetRawValue<DateTime?>("plHireDateTo"); }
            set { SetRawValueNullable<DateTime>("plHireDateTo", "HireDateTo", value); }
        }

        public DateTime? EndDateFrom
        {
            get { return GetRawValue<DateTime?>("plEndDateFrom"); }
            set { SetRawValueNullable<DateTime>("plEndDateFrom", "EndDateFrom", value); }
        }

        public DateTime? EndDateTo
        {
            get { return GetRawValue<DateTime?>("plEndDateTo"); }
            set { SetRawValueNullable<DateTime>("plEndDateTo", "EndDateTo", value); }
        }

        public string PaevID
        {
            get { return GetRawValue<string>("plPaevID"); }
            set { SetRawValueString("plPaevID", "PaevID", value); }
        }

        /// <summary>
        /// EmplModels is capped at 4000 characters and PatmIDs at 2000; both accept null.
        /// </summary>
        public string EmplModels
        {
            get { return GetRawValue<string>("plEmplModels"); }
            set { SetRawValueString("plEmplModels", "EmplModels", value); }
        }

        public string PatmIDs
        {
            get { return GetRawValue<string>("plPatmIDs"); }
            set { SetRawValueString("plPatmIDs", "PatmIDs", value); }
        }

        public DateTime? PayDateFrom
        {
            get { return GetRawValue<DateTime?>("plPayDateFrom"); }
            set { SetRawValueNullable<DateTime>("plPayDateFrom", "PayDateFrom", value); }
        }

        public DateTime? PayDateTo
        {
            get { return GetRawValue<DateTime?>("plPayDateTo"); }
            set { SetRawValueNullable<DateTime>("plPayDateTo", "PayDateTo", value); }
        }

        public Int16? EnableLog
        {
            get { return GetRawValue<Int16?>("plEnableLog"); }
            set { SetRawValueNullable<Int16>("plEnableLog", "EnableLog", value); }
        }

        /// <summary>
        /// CleanWages is stored as assigned, with no GetRoundedValue step before the write.
        /// InitDefaultValues sets it to 0.
        /// </summary>
        public decimal? CleanWages
        {
            get { return GetRawValue<decimal?>("plCleanWages"); }
            set { SetRawValueNullable<decimal>("plCleanWages", "CleanWages", value); }
        }

        /// <summary>
        /// Binary column read and written with the generic GetRawValue/SetRawValue pair rather than
        /// the string or nullable helpers. No rule checks it. EmplCategory is handled the same way.
        /// </summary>
        public byte[] EmplIDs
        {
            get { return GetRawValue<byte[]>("plEmplIDs"); }
            set { SetRawValue<byte[]>("plEmplIDs", "EmplIDs", value); }
        }

        /// <summary>
        /// Path is limited to 250 characters by CheckSize_Path.
        /// </summary>
        public string Path
        {
            get { return GetRawValue<string>("plPath"); }
            set { SetRawValueString("plPath", "Path", value); }
        }

        public Int16? PayrollCalc
        {
            get { return GetRawValue<Int16?>("plPayrollCalc"); }
            set { SetRawValueNullable<Int16>("plPayrollCalc", "PayrollCalc", value); }
        }

        public byte[] EmplCategory
        {
            get { return GetRawValue<byte[]>("plEmplCategory"); }
            set { SetRawValue<byte[]>("plEmplCategory", "EmplCategory", value); }
        }

        public string SpecialContract
        {
            get { return GetRawValue<string>("plSpecialContract"); }
            set { SetRawValueString("plSpecialContract", "SpecialContract", value); }
        }

        public Int16? ModPeriodic
        {
            get { return GetRawValue<Int16?>("plModPeriodic"); }
            set { SetRawValueNullable<Int16>("plModPeriodic", "ModPeriodic", value); }
        }

        /// <summary>
        /// FideCleanWages is a string column, unlike the decimal CleanWages, and no length rule
        /// covers it.
        /// </summary>
        public string FideCleanWages
        {
            get { return GetRawValue<string>("plFideCleanWages"); }
            set { SetRawValueString("plFideCleanWages", "FideCleanWages", value); }
        }

        /// <summary>
        /// The To-prefixed values carry no null rules, so they may stay null even though PeriID,
        /// PatyID, PaprID and PaleID may not.
        /// </summary>
        public string ToPeriID
        {
            get { return GetRawValue<string>("plToPeriID"); }
            set { SetRawValueString("plToPeriID", "ToPeriID", value); }
        }

        public DateTime? ToPaymentDate
        {
            get { return GetRawValue<DateTime?>("plToPaymentDate"); }
            set { SetRawValueNullable<DateTime>("plToPaymentDate", "ToPaymentDate", value); }
        }

        public string ToPatyID
        {
            get { return GetRawValue<string>("plToPatyID"); }
            set { SetRawValueString("plToPatyID", "ToPatyID", value); }
        }

        public string ToPaprID
        {
            get { return GetRawValue<string>("plToPaprID"); }
            set { SetRawValueString("plToPaprID", "ToPaprID", value); }
        }

        public string ToPaleID
        {
            get { return GetRawValue<string>("plToPaleID"); }
            set { SetRawValueString("plToPaleID", "ToPaleID", value); }
        }

        public Int16? PostHist
        {
            get { return GetRawValue<Int16?>("plPostHist"); }
            set { SetRawValueNullable<Int16>("plPostHist", "PostHist", value); }
        }

        public DateTime? PostHisDay
        {
            get { return GetRawValue<DateTime?>("plPostHisDay"); }
            set { SetRawValueNullable<DateTime>("plPostHisDay", "PostHisDay", value); }
        }

        /// <summary>
        /// Backing field for PayCalcEvents; it stays null until the getter first runs.
        /// </summary>
        private vlPayCalcEventsCollection _PayCalcEvents;

        /// <summary>
        /// Tags the property with vlPayCalcEventsDataObject as the element type of the collection.
        /// </summary>
        [slTypedCollectionAttribute(typeof(vlPayCalcEventsDataObject))]
        public vlPayCalcEventsCollection PayCalcEvents
        {
            get
            {
                // Built on first access only, and later calls return the same instance. The
                // DataObjectContext copied below is therefore the one this object had at that
                // first call.
                if (_PayCalcEvents == null)
                {
                    _PayCalcEvents = new vlPayCalcEventsCollection();
                    _PayCalcEvents.ParentObject = this;
                    // The relation name names plID on this table and plPaCalcID on
                    // vlPayCalcEvents, and it links the collection to its parent set on the line
                    // above.
                    _PayCalcEvents.RelationName = "vlPayrollCalcParamsplIDTovlPayCalcEventsplPaCalcIDRel";
                    _PayCalcEvents.DataObjectContext = this.DataObjectContext;
                }
                return _PayCalcEvents;
            }
        }

        private Boolean CheckNull_ID()
        {
            return !(this.ID == null);
        }

        private Boolean CheckNull_PeriID()
        {
            return !(this.PeriID == null);
        }

        private Boolean CheckNull_PatyID()
        {
            return !(this.PatyID == null);
        }

        private Boolean CheckNull_PaprID()
        {
            return !(this.PaprID == null);
        }

        private Boolean CheckNull_PaleID()
        {
            return !(this.PaleID == null);
        }

        private Boolean CheckNull_Attempt()
        {
            return this.Attempt != null;
        }

        private Boolean CheckNull_UserID()
        {
            return !(this.UserID == null);
        }

        private Boolean CheckNull_WrpsID()
        {
            return !(this.WrpsID == null);
        }

        /// <summary>
        /// Every CheckSize method treats null as valid and otherwise allows lengths up to the
        /// stated limit, inclusive. For example, a 50-character CodeFrom passes and a 51-character
        /// one fails.
        /// </summary>
        private Boolean CheckSize_CodeFrom()
        {
            return (this.CodeFrom == null) || !(this.CodeFrom.Length > 50);
        }

        private Boolean CheckSize_CodeTo()
        {
            return (this.CodeTo == null) || !(this.CodeTo.Length > 50);
        }

        private Boolean CheckSize_Codes()
        {
            return (this.Codes == null) || !(this.Codes.Length > 250);
        }

        private Boolean CheckSize_Companies()
        {
            return (this.Companies == null) || !(this.Companies.Length > 4000);
        }

        private Boolean CheckSize_Sites()
        {
            return (this.Sites == null) || !(this.Sites.Length > 4000);
        }

        private Boolean CheckSize_EmplCodes()
        {
            return (this.EmplCodes == null) || !(this.EmplCodes.Length > 250);
        }

        private Boolean CheckSize_EmplCodeFrom()
        {
            return (this.EmplCodeFrom == null) || !(this.EmplCodeFrom.Length > 50);
        }

        private Boolean CheckSize_EmplCodeTo()
        {
            return (this.EmplCodeTo == null) || !(this.EmplCodeTo.Length > 50);
        }

        private Boolean CheckSize_ContCodes()
        {
            return (this.ContCodes == null) || !(this.ContCodes.Length > 250);
        }

        private Boolean CheckSize_ContCodeFrom()
        {
            return (this.ContCodeFrom == null) || !(this.ContCodeFrom.Length > 50);
        }

        private Boolean CheckSize_ContCodeTo()
        {
            return (this.ContCodeTo == null) || !(this.ContCodeTo.Length > 50);
        }

        private Boolean CheckSize_EmplModels()
        {
            return (this.EmplModels == null) || !(this.EmplModels.Length > 4000);
        }

        private Boolean CheckSize_PatmIDs()
        {
            return (this.PatmIDs == null) || !(this.PatmIDs.Length > 2000);
        }

        private Boolean CheckSize_Path()
        {
            return (this.Path == null) || !(this.Path.Length > 250);
        }

        /// <summary>
        /// Appends to the base list, so base rules come first. Eight null rules precede fourteen
        /// length rules, and each check returns true when its value is acceptable.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> result = base.CreateRules();
            result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            result.Add(new SimpleRule("PeriID", "Period cannot be null", CheckNull_PeriID));
            result.Add(new SimpleRule("PatyID", "Payroll type cannot be null", CheckNull_PatyID));
            result.Add(new SimpleRule("PaprID", "Payroll process cannot be null", CheckNull_PaprID));
            result.Add(new SimpleRule("PaleID", "Payroll level cannot be null", CheckNull_PaleID));
            result.Add(new SimpleRule("Attempt", "Attempt cannot be null", CheckNull_Attempt));
            result.Add(new SimpleRule("UserID", "User cannot be null", CheckNull_UserID));
            result.Add(new SimpleRule("WrpsID", "Workpost cannot be null", CheckNull_WrpsID));
            result.Add(new SimpleRule("CodeFrom", "CodeFrom exceeds the maximum length assigned", CheckSize_CodeFrom));
            result.Add(new SimpleRule("CodeTo", "CodeTo exceeds the maximum length assigned", CheckSize_CodeTo));
            result.Add(new SimpleRule("Codes", "Codes exceeds the maximum length assigned", CheckSize_Codes));
            result.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", CheckSize_Companies));
            result.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned", CheckSize_Sites));
            result.Add(new SimpleRule("EmplCodes", "EmplCodes exceeds the maximum length assigned", CheckSize_EmplCodes));
            result.Add(new SimpleRule("EmplCodeFrom", "EmplCodeFrom exceeds the maximum length assigned", CheckSize_EmplCodeFrom));
            result.Add(new SimpleRule("EmplCodeTo", "EmplCodeTo exceeds the maximum length assigned", CheckSize_EmplCodeTo));
            result.Add(new SimpleRule("ContCodes", "ContCodes exceeds the maximum length assigned", CheckSize_ContCodes));
            result.Add(new SimpleRule("ContCodeFrom", "ContCodeFrom exceeds the maximum length assigned", CheckSize_ContCodeFrom));
            result.Add(new SimpleRule("ContCodeTo", "ContCodeTo exceeds the maximum length assigned", CheckSize_ContCodeTo));
            result.Add(new SimpleRule("EmplModels", "EmplModels exceeds the maximum length assigned", CheckSize_EmplModels));
            result.Add(new SimpleRule("PatmIDs", "PatmIDs exceeds the maximum length assigned", CheckSize_PatmIDs));
            result.Add(new SimpleRule("Path", "Path exceeds the maximum length assigned", CheckSize_Path));
            return result;
        }

        /// <summary>
        /// Sets four defaults: a new GUID string for ID, Attempt 1, CleanWages 0 and ModPeriodic 0.
        /// PeriID, PatyID, PaprID, PaleID, UserID and WrpsID are not set here, so their null rules
        /// fail until a caller assigns them.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = NewGuid();
            this.Attempt = 1;
            this.CleanWages = 0;
            this.ModPeriodic = 0;
        }

        /// <summary>
        /// Virtual so a subclass can supply another ID string; the default converts slSys.NewGuid()
        /// to its string form.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
