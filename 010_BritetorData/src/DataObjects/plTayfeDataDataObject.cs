/*
 * Wraps one DataRow as a line record with string keys (ID, HetaID, EmplID, WakiID), short codes,
 * Int16 kind, class and Level values, a from/to date pair, decimal day and money amounts, and a
 * surname and name. Each property reads and writes a column named with a "pl" prefix through the
 * slDataObject base. The five decimal setters run the value through the base GetRoundedValue call
 * before it is stored. CreateRules requires ID, HetaID, WakiID, LineKind and InsuranceClass and
 * caps five strings by length. InitDefaultValues sets only ID, to a new GUID string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public partial class plTayfeDataDataObject : slDataObject
    {
        /// <summary>
        /// The row and context pass straight to slDataObject; every property below is a read or
        /// write of one column in that row.
        /// </summary>
        public plTayfeDataDataObject(DataRow row, slDataObjectContext dataObjectContext):
            base(row, dataObjectContext)
        {
        }

        public string ID
        {
            get
            {
                return base.GetRawValue<string>("plID");
            }
            set
            {
                base.SetRawValueString("plID", "ID", value);
            }
        }

        /// <summary>
        /// HetaID is required by CheckNull_HetaID, so a record fails validation until a value is
        /// assigned; InitDefaultValues does not set it.
        /// </summary>
        public string HetaID
        {
            get
            {
                return base.GetRawValue<string>("plHetaID");
            }
            set
            {
                base.SetRawValueString("plHetaID", "HetaID", value);
            }
        }

        /// <summary>
        /// EmplID has no rule here and may stay null.
        /// </summary>
        public string EmplID
        {
            get
            {
                return base.GetRawValue<string>("plEmplID");
            }
            set
            {
                base.SetRawValueString("plEmplID", "EmplID", value);
            }
        }

        /// <summary>
        /// AmEmployment may be null but is held to at most 6 characters by CheckSize_AmEmployment.
        /// </summary>
        public string AmEmployment
        {
            get
            {
                return base.GetRawValue<string>("plAmEmployment");
            }
            set
            {
                base.SetRawValueString("plAmEmployment", "AmEmployment", value);
            }
        }

        /// <summary>
        /// WakiID must be non-null. WakiIDCode below it is optional but limited to 2 characters.
        /// </summary>
        public string WakiID
        {
            get
            {
                return base.GetRawValue<string>("plWakiID");
            }
            set
            {
                base.SetRawValueString("plWakiID", "WakiID", value);
            }
        }

        public string WakiIDCode
        {
            get
            {
                return base.GetRawValue<string>("plWakiIDCode");
            }
            set
            {
                base.SetRawValueString("plWakiIDCode", "WakiIDCode", value);
            }
        }

        /// <summary>
        /// LineKind and InsuranceClass have null rules. SimpleOrHeavyDuty, NewlyIInsured and Level
        /// have none and may remain null.
        /// </summary>
        public Int16? LineKind
        {
            get
            {
                return base.GetRawValue<Int16?>("plLineKind");
            }
            set
            {
                base.SetRawValueNullable<Int16>("plLineKind", "LineKind", value);
            }
        }

        public Int16? InsuranceClass
        {
            get
            {
                return base.GetRawValue<Int16?>("plInsuranceClass");
            }
            set
            {
                base.SetRawValueNullable<Int16>("plInsuranceClass", "InsuranceClass", value);
            }
        }

        /// <summary>
        /// Both dates are written as given; no rule in this class checks either one or how they
        /// relate, so both may be null.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return base.GetRawValue<DateTime?>("plFromDate");
            }
            set
            {
                base.SetRawValueNullable<DateTime>("plFromDate", "FromDate", value);
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return base.GetRawValue<DateTime?>("plToDate");
            }
            set
            {
                base.SetRawValueNullable<DateTime>("plToDate", "ToDate", value);
            }
        }

        public string JobRel
        {
            get
            {
                return base.GetRawValue<string>("plJobRel");
            }
            set
            {
                base.SetRawValueString("plJobRel", "JobRel", value);
            }
        }

        public decimal? InsuredDays
        {
            get
            {
                return base.GetRawValue<decimal?>("plInsuredDays");
            }
            set
            {
                // The value, null included, goes with the name "InsuredDays" to GetRoundedValue,
                // and the row stores that call's result. A value read back can therefore differ
                // from the one assigned.
                value = (decimal?) base.GetRoundedValue(value, "InsuredDays");
                base.SetRawValueNullable<decimal>("plInsuredDays", "InsuredDays", value);
            }
        }

        public Int16? SimpleOrHeavyDuty
        {
            get
            {
                return base.GetRawValue<Int16?>("plSimpleOrHeavyDuty");
            }
            set
            {
                base.SetRawValueNullable<Int16>("plSimpleOrHeavyDuty", "SimpleOrHeavyDuty", value);
            }
        }

        public decimal? DailyWage
        {
            get
            {
                return base.GetRawValue<decimal?>("plDailyWage");
            }
            set
            {
                // DailyWage is rounded the same way under its own name before it reaches
                // plDailyWage.
                value = (decimal?) base.GetRoundedValue(value, "DailyWage");
                base.SetRawValueNullable<decimal>("plDailyWage", "DailyWage", value);
            }
        }

        public decimal? Wages
        {
            get
            {
                return base.GetRawValue<decimal?>("plWages");
            }
            set
            {
                // Wages, EmployeeCharge and EmployerCharge repeat this pattern. Each call passes
                // its own property name, so each amount is rounded through the base separately.
                value = (decimal?) base.GetRoundedValue(value, "Wages");
                base.SetRawValueNullable<decimal>("plWages", "Wages", value);
            }
        }

        public decimal? EmployeeCharge
        {
            get
            {
                return base.GetRawValue<decimal?>("plEmployeeCharge");
            }
            set
            {
                value = (decimal?) base.GetRoundedValue(value, "EmployeeCharge");
                base.SetRawValueNullable<decimal>("plEmployeeCharge", "EmployeeCharge", value);
            }
        }

        public decimal? EmployerCharge
        {
            get
            {
                return base.GetRawValue<decimal?>("plEmployerCharge");
            }
            set
            {
                value = (decimal?) base.GetRoundedValue(value, "EmployerCharge");
                base.SetRawValueNullable<decimal>("plEmployerCharge", "EmployerCharge", value);
            }
        }

        public Int16? NewlyIInsured
        {
            get
            {
                return base.GetRawValue<Int16?>("plNewlyIInsured");
            }
            set
            {
                base.SetRawValueNullable<Int16>("plNewlyIInsured", "NewlyIInsured", value);
            }
        }

        /// <summary>
        /// Surname is capped at 30 characters and Name at 20. Neither is required.
        /// </summary>
        public string Surname
        {
            get
            {
                return base.GetRawValue<string>("plSurname");
            }
            set
            {
                base.SetRawValueString("plSurname", "Surname", value);
            }
        }

        public string Name
        {
            get
            {
                return base.GetRawValue<string>("plName");
            }
            set
            {
                base.SetRawValueString("plName", "Name", value);
            }
        }

        /// <summary>
        /// Level is an Int16 column with no rule and no default, so it stays null until assigned.
        /// </summary>
        public Int16? Level
        {
            get
            {
                return base.GetRawValue<Int16?>("plLevel");
            }
            set
            {
                base.SetRawValueNullable<Int16>("plLevel", "Level", value);
            }
        }

        /// <summary>
        /// Each CheckNull_ method returns true when its value is set; five values are required
        /// here, one more than a record without HetaID.
        /// </summary>
        private bool CheckNull_ID()
        {
            return this.ID != null;
        }

        private bool CheckNull_HetaID()
        {
            return this.HetaID != null;
        }

        private bool CheckNull_WakiID()
        {
            return this.WakiID != null;
        }

        private bool CheckNull_LineKind()
        {
            return this.LineKind != null;
        }

        private bool CheckNull_InsuranceClass()
        {
            return this.InsuranceClass != null;
        }

        /// <summary>
        /// Extends the inherited rule list. Each SimpleRule names the property, the message used
        /// when it fails and the check that must return true.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            rules.Add(new SimpleRule("HetaID", "Header Tayfe cannot be null", new SimpleRuleDelegate(CheckNull_HetaID)));
            rules.Add(new SimpleRule("WakiID", "Wage kind cannot be null", new SimpleRuleDelegate(CheckNull_WakiID)));
            rules.Add(new SimpleRule("LineKind", "Line kind cannot be null", new SimpleRuleDelegate(CheckNull_LineKind)));
            rules.Add(new SimpleRule("InsuranceClass", "Insurance class indication cannot be null", new SimpleRuleDelegate(CheckNull_InsuranceClass)));
            rules.Add(new SimpleRule("AmEmployment", "AmEmployment exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AmEmployment)));
            rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_WakiIDCode)));
            rules.Add(new SimpleRule("JobRel", "JobRel exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_JobRel)));
            rules.Add(new SimpleRule("Surname", "Surname exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Surname)));
            rules.Add(new SimpleRule("Name", "Name exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Name)));
            return rules;
        }


        /// <summary>
        /// Only ID gets a value. HetaID, WakiID, LineKind and InsuranceClass must be set by the
        /// caller or their null rules fail.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID =  NewGuid();
        }

        /// <summary>
        /// Virtual, so a subclass can override it to supply the IDs used by InitDefaultValues; this
        /// version returns slSys.NewGuid() in string form.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }

        /// <summary>
        /// Example: "ABCDEF" (6 characters) passes and "ABCDEFG" (7) fails; null passes because
        /// AmEmployment is optional.
        /// </summary>
        private bool CheckSize_AmEmployment()
        {
            return this.AmEmployment == null || this.AmEmployment.Length <= 6;
        }

        /// <summary>
        /// Two characters at most: "AB" passes and "ABC" fails.
        /// </summary>
        private bool CheckSize_WakiIDCode()
        {
            return this.WakiIDCode == null || this.WakiIDCode.Length <= 2;
        }

        /// <summary>
        /// JobRel has the same 2-character cap, and null passes.
        /// </summary>
        private bool CheckSize_JobRel()
        {
            return this.JobRel == null || this.JobRel.Length <= 2;
        }

        /// <summary>
        /// Thirty characters pass and 31 fail.
        /// </summary>
        private bool CheckSize_Surname()
        {
            return this.Surname == null || this.Surname.Length <= 30;
        }

        /// <summary>
        /// Twenty characters pass and 21 fail; null is accepted because Name has no null rule.
        /// </summary>
        private bool CheckSize_Name()
        {
            return this.Name == null || this.Name.Length <= 20;
        }
    }
}
