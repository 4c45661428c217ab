/*
 * Wraps one row of insurance data for a period: references with matching code columns, a month and
 * year kept as short strings, employment dates, day counts and money amounts. Each property reads
 * its pl-prefixed column through the base class, and most decimal setters first pass the value
 * through GetRoundedValue, keyed by the property name. CreateRules makes only four references
 * mandatory and otherwise enforces maximum string lengths. InitDefaultValues gives a new ID and
 * zeroes the amounts and several counters, but leaves EAPDID, CcncID and WakiID unset, so those
 * rules fail until the caller fills them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plInsuranceDataAPDDataObject : slDataObject
    {

        public plInsuranceDataAPDDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }

        public String ID
        {
            get { return this.GetRawValue<String>("plID"); }
            set { this.SetRawValueString("plID", "ID", value); }
        }

        /// <summary>
        /// One of the four properties that must be non-null for the rules to pass, and
        /// InitDefaultValues does not set it.
        /// </summary>
        public String EAPDID
        {
            get { return this.GetRawValue<String>("plEAPDID"); }
            set { this.SetRawValueString("plEAPDID", "EAPDID", value); }
        }

        /// <summary>
        /// Limited to 4 characters by CheckSize_SiteInsuranceCode; no null rule applies, so it may
        /// stay null.
        /// </summary>
        public String SiteInsuranceCode
        {
            get { return this.GetRawValue<String>("plSiteInsuranceCode"); }
            set { this.SetRawValueString("plSiteInsuranceCode", "SiteInsuranceCode", value); }
        }

        /// <summary>
        /// Several references here come as an ID plus a code column: Acnc, Spnc, Spic, Ccnc, WakiID
        /// and ExecSsco. Only the code columns carry length rules, and nothing in this class keeps
        /// an ID and its code in step.
        /// </summary>
        public String AcncID
        {
            get { return this.GetRawValue<String>("plAcncID"); }
            set { this.SetRawValueString("plAcncID", "AcncID", value); }
        }

        public String AcncCode
        {
            get { return this.GetRawValue<String>("plAcncCode"); }
            set { this.SetRawValueString("plAcncCode", "AcncCode", value); }
        }

        /// <summary>
        /// FullTime and AllWorkingDays are Int16? with no default and no rule, so they stay null
        /// until set; Sundays, just below, is defaulted to 0.
        /// </summary>
        public Int16? FullTime
        {
            get { return this.GetRawValue<Int16?>("plFullTime"); }
            set { this.SetRawValueNullable<Int16>("plFullTime", "FullTime", value); }
        }

        public Int16? AllWorkingDays
        {
            get { return this.GetRawValue<Int16?>("plAllWorkingDays"); }
            set { this.SetRawValueNullable<Int16>("plAllWorkingDays", "AllWorkingDays", value); }
        }

        public Int16? Sundays
        {
            get { return this.GetRawValue<Int16?>("plSundays"); }
            set { this.SetRawValueNullable<Int16>("plSundays", "Sundays", value); }
        }

        public String SpncID
        {
            get { return this.GetRawValue<String>("plSpncID"); }
            set { this.SetRawValueString("plSpncID", "SpncID", value); }
        }

        public String SpncCode
        {
            get { return this.GetRawValue<String>("plSpncCode"); }
            set { this.SetRawValueString("plSpncCode", "SpncCode", value); }
        }

        public String SpicID
        {
            get { return this.GetRawValue<String>("plSpicID"); }
            set { this.SetRawValueString("plSpicID", "SpicID", value); }
        }

        public String SpicCode
        {
            get { return this.GetRawValue<String>("plSpicCode"); }
            set { this.SetRawValueString("plSpicCode", "SpicCode", value); }
        }

        /// <summary>
        /// Required by a not-null rule, while its companion CcncCode below is only length-checked
        /// at 4 characters.
        /// </summary>
        public String CcncID
        {
            get { return this.GetRawValue<String>("plCcncID"); }
            set { this.SetRawValueString("plCcncID", "CcncID", value); }
        }

        public String CcncCode
        {
            get { return this.GetRawValue<String>("plCcncCode"); }
            set { this.SetRawValueString("plCcncCode", "CcncCode", value); }
        }

        /// <summary>
        /// Period month and year are strings, not numbers, limited to 2 and 4 characters; a month
        /// of "12" passes, "123" fails, and null passes since neither has a null rule.
        /// </summary>
        public String PeriodMonth
        {
            get { return this.GetRawValue<String>("plPeriodMonth"); }
            set { this.SetRawValueString("plPeriodMonth", "PeriodMonth", value); }
        }

        public String PeriodYear
        {
            get { return this.GetRawValue<String>("plPeriodYear"); }
            set { this.SetRawValueString("plPeriodYear", "PeriodYear", value); }
        }

        /// <summary>
        /// No rule applies to either employment date, so both may stay null.
        /// </summary>
        public DateTime? EmplStartDate
        {
            get { return this.GetRawValue<DateTime?>("plEmplStartDate"); }
            set { this.SetRawValueNullable<DateTime>("plEmplStartDate", "EmplStartDate", value); }
        }

        public DateTime? EmplEndDate
        {
            get { return this.GetRawValue<DateTime?>("plEmplEndDate"); }
            set { this.SetRawValueNullable<DateTime>("plEmplEndDate", "EmplEndDate", value); }
        }

        public String WakiID
        {
            get { return this.GetRawValue<String>("plWakiID"); }
            set { this.SetRawValueString("plWakiID", "WakiID", value); }
        }

        /// <summary>
        /// Limited to 2 characters, while the WakiID it accompanies has a not-null rule but no
        /// length rule.
        /// </summary>
        public String WakiIDCode
        {
            get { return this.GetRawValue<String>("plWakiIDCode"); }
            set { this.SetRawValueString("plWakiIDCode", "WakiIDCode", value); }
        }

        /// <summary>
        /// The setter rounds through GetRoundedValue using the property name, casts the result back
        /// to Decimal?, and only then stores it, so the stored value may differ from the one
        /// assigned. Every decimal here except EmployerSubsidyP uses the same pattern.
        /// </summary>
        public Decimal? InsuredDays
        {
            get { return this.GetRawValue<Decimal?>("plInsuredDays"); }
            set { this.SetRawValueNullable<Decimal>("plInsuredDays", "InsuredDays", (Decimal?)this.GetRoundedValue(value, "InsuredDays")); }
        }

        /// <summary>
        /// Like InsuredDays, this is rounded by property name before storing; InitDefaultValues
        /// sets it to 0 through this same setter.
        /// </summary>
        public Decimal? DailyWage
        {
            get { return this.GetRawValue<Decimal?>("plDailyWage"); }
            set { this.SetRawValueNullable<Decimal>("plDailyWage", "DailyWage", (Decimal?)this.GetRoundedValue(value, "DailyWage")); }
        }

        public Decimal? Wages
        {
            get { return this.GetRawValue<Decimal?>("plWages"); }
            set { this.SetRawValueNullable<Decimal>("plWages", "Wages", (Decimal?)this.GetRoundedValue(value, "Wages")); }
        }

        public Decimal? EmployeeCharge
        {
            get { return this.GetRawValue<Decimal?>("plEmployeeCharge"); }
            set { this.SetRawValueNullable<Decimal>("plEmployeeCharge", "EmployeeCharge", (Decimal?)this.GetRoundedValue(value, "EmployeeCharge")); }
        }

        public Decimal? EmployerCharge
        {
            get { return this.GetRawValue<Decimal?>("plEmployerCharge"); }
            set { this.SetRawValueNullable<Decimal>("plEmployerCharge", "EmployerCharge", (Decimal?)this.GetRoundedValue(value, "EmployerCharge")); }
        }

        /// <summary>
        /// Stored as assigned after rounding; nothing in this class computes it from EmployeeCharge
        /// and EmployerCharge.
        /// </summary>
        public Decimal? TotalCharge
        {
            get { return this.GetRawValue<Decimal?>("plTotalCharge"); }
            set { this.SetRawValueNullable<Decimal>("plTotalCharge", "TotalCharge", (Decimal?)this.GetRoundedValue(value, "TotalCharge")); }
        }

        public Decimal? EmployeeSubsidyM
        {
            get { return this.GetRawValue<Decimal?>("plEmployeeSubsidyM"); }
            set { this.SetRawValueNullable<Decimal>("plEmployeeSubsidyM", "EmployeeSubsidyM", (Decimal?)this.GetRoundedValue(value, "EmployeeSubsidyM")); }
        }

        /// <summary>
        /// Unlike its neighbours, this setter skips GetRoundedValue and passes the assigned value
        /// to SetRawValueNullable as given.
        /// </summary>
        public Decimal? EmployerSubsidyP
        {
            get { return this.GetRawValue<Decimal?>("plEmployerSubsidyP"); }
            set { this.SetRawValueNullable<Decimal>("plEmployerSubsidyP", "EmployerSubsidyP", value); }
        }

        public Decimal? EmployerSubsidyM
        {
            get { return this.GetRawValue<Decimal?>("plEmployerSubsidyM"); }
            set { this.SetRawValueNullable<Decimal>("plEmployerSubsidyM", "EmployerSubsidyM", (Decimal?)this.GetRoundedValue(value, "EmployerSubsidyM")); }
        }

        public Decimal? PaidCharges
        {
            get { return this.GetRawValue<Decimal?>("plPaidCharges"); }
            set { this.SetRawValueNullable<Decimal>("plPaidCharges", "PaidCharges", (Decimal?)this.GetRoundedValue(value, "PaidCharges")); }
        }

        /// <summary>
        /// Defaulted to 0 by InitDefaultValues, unlike FullTime and AllWorkingDays.
        /// </summary>
        public Int16? ForNextMonth
        {
            get { return this.GetRawValue<Int16?>("plForNextMonth"); }
            set { this.SetRawValueNullable<Int16>("plForNextMonth", "ForNextMonth", value); }
        }

        /// <summary>
        /// No rule or default applies to ApdID, ExecSscoID, PhaseIkaID or CurrID; each may stay
        /// null.
        /// </summary>
        public String ApdID
        {
            get { return this.GetRawValue<String>("plApdID"); }
            set { this.SetRawValueString("plApdID", "ApdID", value); }
        }

        public String ExecSscoID
        {
            get { return this.GetRawValue<String>("plExecSscoID"); }
            set { this.SetRawValueString("plExecSscoID", "ExecSscoID", value); }
        }

        public String ExecSscoCode
        {
            get { return this.GetRawValue<String>("plExecSscoCode"); }
            set { this.SetRawValueString("plExecSscoCode", "ExecSscoCode", value); }
        }

        /// <summary>
        /// Description text for the ExecSsco reference, limited to 50 characters.
        /// </summary>
        public String ExecSscoDescr
        {
            get { return this.GetRawValue<String>("plExecSscoDescr"); }
            set { this.SetRawValueString("plExecSscoDescr", "ExecSscoDescr", value); }
        }

        /// <summary>
        /// NumThreeYear and DayReviews are Int32? with no rule and no default.
        /// </summary>
        public Int32? NumThreeYear
        {
            get { return this.GetRawValue<Int32?>("plNumThreeYear"); }
            set { this.SetRawValueNullable<Int32>("plNumThreeYear", "NumThreeYear", value); }
        }

        public Int32? DayReviews
        {
            get { return this.GetRawValue<Int32?>("plDayReviews"); }
            set { this.SetRawValueNullable<Int32>("plDayReviews", "DayReviews", value); }
        }

        public String PhaseIkaID
        {
            get { return this.GetRawValue<String>("plPhaseIkaID"); }
            set { this.SetRawValueString("plPhaseIkaID", "PhaseIkaID", value); }
        }

        public String PhaseIkaCode
        {
            get { return this.GetRawValue<String>("plPhaseIkaCode"); }
            set { this.SetRawValueString("plPhaseIkaCode", "PhaseIkaCode", value); }
        }

        public String CurrID
        {
            get { return this.GetRawValue<String>("plCurrID"); }
            set { this.SetRawValueString("plCurrID", "CurrID", value); }
        }

        /// <summary>
        /// SciiID has neither a null nor a length rule here, unlike in plInsuranceCLSciiDataObject,
        /// where it is required.
        /// </summary>
        public String SciiID
        {
            get { return this.GetRawValue<String>("plSciiID"); }
            set { this.SetRawValueString("plSciiID", "SciiID", value); }
        }

        private Boolean CheckNull_ID()
        {
            return this.ID != null;
        }

        private Boolean CheckNull_EAPDID()
        {
            return this.EAPDID != null;
        }

        private Boolean CheckNull_CcncID()
        {
            return this.CcncID != null;
        }

        private Boolean CheckNull_WakiID()
        {
            return this.WakiID != null;
        }

        private Boolean CheckSize_SiteInsuranceCode()
        {
            // The size checks share one form: null passes, and only a non-null string longer than
            // the limit fails; for this 4-character limit, "ABCD" passes and "ABCDE" fails.
            return (!((this.SiteInsuranceCode != null) && (this.SiteInsuranceCode.Length > 4)));
        }

        private Boolean CheckSize_AcncCode()
        {
            return (!((this.AcncCode != null) && (this.AcncCode.Length > 4)));
        }

        private Boolean CheckSize_SpncCode()
        {
            return (!((this.SpncCode != null) && (this.SpncCode.Length > 6)));
        }

        private Boolean CheckSize_SpicCode()
        {
            return (!((this.SpicCode != null) && (this.SpicCode.Length > 6)));
        }

        private Boolean CheckSize_CcncCode()
        {
            return (!((this.CcncCode != null) && (this.CcncCode.Length > 4)));
        }

        private Boolean CheckSize_PeriodMonth()
        {
            return (!((this.PeriodMonth != null) && (this.PeriodMonth.Length > 2)));
        }

        private Boolean CheckSize_PeriodYear()
        {
            return (!((this.PeriodYear != null) && (this.PeriodYear.Length > 4)));
        }

        private Boolean CheckSize_WakiIDCode()
        {
            return (!((this.WakiIDCode != null) && (this.WakiIDCode.Length > 2)));
        }

        private Boolean CheckSize_ExecSscoCode()
        {
            return (!((this.ExecSscoCode != null) && (this.ExecSscoCode.Length > 3)));
        }

        private Boolean CheckSize_ExecSscoDescr()
        {
            return (!((this.ExecSscoDescr != null) && (this.ExecSscoDescr.Length > 50)));
        }

        /// <summary>
        /// 15 characters is the widest code limit here; only ExecSscoDescr, at 50, is longer.
        /// </summary>
        private Boolean CheckSize_PhaseIkaCode()
        {
            return (!((this.PhaseIkaCode != null) && (this.PhaseIkaCode.Length > 15)));
        }

        /// <summary>
        /// Starts from the base class rules and appends four presence rules followed by eleven
        /// length rules, in the order shown.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("EAPDID", "EAPDID cannot be null", new SimpleRuleDelegate(this.CheckNull_EAPDID)));
            // The message names what CcncID refers to; the rule itself only tests for null.
            rules.Add(new SimpleRule("CcncID", "Coverage code number cannot be null", new SimpleRuleDelegate(this.CheckNull_CcncID)));
            rules.Add(new SimpleRule("WakiID", "Wage kind cannot be null", new SimpleRuleDelegate(this.CheckNull_WakiID)));
            rules.Add(new SimpleRule("SiteInsuranceCode", "SiteInsuranceCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_SiteInsuranceCode)));
            rules.Add(new SimpleRule("AcncCode", "AcncCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_AcncCode)));
            rules.Add(new SimpleRule("SpncCode", "SpncCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_SpncCode)));
            rules.Add(new SimpleRule("SpicCode", "SpicCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_SpicCode)));
            rules.Add(new SimpleRule("CcncCode", "CcncCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_CcncCode)));
            rules.Add(new SimpleRule("PeriodMonth", "PeriodMonth exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_PeriodMonth)));
            rules.Add(new SimpleRule("PeriodYear", "PeriodYear exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_PeriodYear)));
            rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_WakiIDCode)));
            rules.Add(new SimpleRule("ExecSscoCode", "ExecSscoCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_ExecSscoCode)));
            rules.Add(new SimpleRule("ExecSscoDescr", "ExecSscoDescr exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_ExecSscoDescr)));
            rules.Add(new SimpleRule("PhaseIkaCode", "PhaseIkaCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_PhaseIkaCode)));

            return rules;
        }

        /// <summary>
        /// ID gets a fresh GUID string; every other assignment zeroes a counter or amount, so a new
        /// record starts from zero totals instead of null.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = this.NewGuid();
// These go through the rounding setters; EmployerSubsidyP, when its turn comes, does not.
this.DailyWage = 0;
this.Wages = 0;
this.EmployeeCharge = 0;
this.EmployerCharge = 0;
this.TotalCharge = 0;
this.PaidCharges = 0;
this.EmployeeSubsidyM = 0;
this.EmployerSubsidyP = 0;
this.EmployerSubsidyM = 0;
// InsuredDays and Sundays default to 0 here, but FullTime, AllWorkingDays, NumThreeYear and
// DayReviews stay unset.
this.InsuredDays = 0;
this.Sundays = 0;
this.ForNextMonth = 0;
        }

        /// <summary>
        /// Virtual so a subclass can control how InitDefaultValues mints the ID; the default
        /// converts slSys.NewGuid() to a string.
        /// </summary>
        public virtual String NewGuid()
        {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }

    }

}
