/*
 * Wraps one periodic wage-charge row as a typed object. Each property reads or writes a
 * pl-prefixed column through the slDataObject helpers, and most decimal setters first pass the
 * value through GetRoundedValue. PerCharWageFinDim builds a child collection on first use and
 * binds it to this object, its context and a named relation. CreateRules adds non-null checks on
 * top of the inherited rules, and InitDefaultValues prepares a new row so that part of those
 * checks already pass.
 */
namespace Britetor.Data.DataObjects
{
    using System.Collections.Generic;
    using System.Data;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;
    
    
    /// <summary>
    /// Inherits row access and the rule list from slDataObject. The only state kept here is the
    /// cached child collection.
    /// </summary>
    public class plPeriodicChargeWageDataObject : slDataObject
    {
        
        /// <summary>
        /// Cache for PerCharWageFinDim. It stays null until that property is first read, and the
        /// same instance is returned from then on.
        /// </summary>
        private plPerCharWageFinDimCollection _PerCharWageFinDim;
        
        /// <summary>
        /// Hands the row and context to the base class. Every property below reads and writes
        /// through that row by column name.
        /// </summary>
        public plPeriodicChargeWageDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext)
        {
        }
        
        /// <summary>
        /// Key of the record, held as a string in column plID. InitDefaultValues fills it with a
        /// new GUID string from NewGuid.
        /// </summary>
        public string ID
        {
            get
            {
                return this.GetRawValue<string>("plID");
            }
            set
            {
                // String setters take the column name and the property name as two separate
                // literals. The property name is also the one used in CreateRules, so renaming a
                // column or property means keeping all of these strings in step.
                this.SetRawValueString("plID", "ID", value);
            }
        }
        
        /// <summary>
        /// Reference to the periodic record this charge belongs to. CreateRules requires it, and
        /// InitDefaultValues does not set it.
        /// </summary>
        public string PediID
        {
            get
            {
                return this.GetRawValue<string>("plPediID");
            }
            set
            {
                this.SetRawValueString("plPediID", "PediID", value);
            }
        }
        
        public string CurrID
        {
            get
            {
                return this.GetRawValue<string>("plCurrID");
            }
            set
            {
                this.SetRawValueString("plCurrID", "CurrID", value);
            }
        }
        
        public string SciiID
        {
            get
            {
                return this.GetRawValue<string>("plSciiID");
            }
            set
            {
                this.SetRawValueString("plSciiID", "SciiID", value);
            }
        }
        
        public string WadeID
        {
            get
            {
                return this.GetRawValue<string>("plWadeID");
            }
            set
            {
                this.SetRawValueString("plWadeID", "WadeID", value);
            }
        }
        
        /// <summary>
        /// FideIDMoney, FideIDHours and FideIDDays each pair with a matching FloatValue amount.
        /// CreateRules requires only the money pair, so the hours and days pairs may stay null.
        /// </summary>
        public string FideIDMoney
        {
            get
            {
                return this.GetRawValue<string>("plFideIDMoney");
            }
            set
            {
                this.SetRawValueString("plFideIDMoney", "FideIDMoney", value);
            }
        }
        
        public decimal? FloatValueMoney
        {
            get
            {
                return this.GetRawValue<decimal?>("plFloatValueMoney");
            }
            set
            {
                // The assigned value is replaced by the result of GetRoundedValue, keyed by the
                // property name, before it reaches the row. Reading the property back can
                // therefore give a different number than the one assigned. The other rounded
                // decimal setters follow the same two steps.
                value = ((decimal?)(this.GetRoundedValue(value, "FloatValueMoney")));
                // The nullable value goes to the row as it is after rounding. Assigning null is
                // allowed here even though CreateRules later requires FloatValueMoney to have a
                // value.
                this.SetRawValueNullable<decimal>("plFloatValueMoney", "FloatValueMoney", value);
            }
        }
        
        public string FideIDHours
        {
            get
            {
                return this.GetRawValue<string>("plFideIDHours");
            }
            set
            {
                this.SetRawValueString("plFideIDHours", "FideIDHours", value);
            }
        }
        
        public decimal? FloatValueHours
        {
            get
            {
                return this.GetRawValue<decimal?>("plFloatValueHours");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "FloatValueHours")));
                this.SetRawValueNullable<decimal>("plFloatValueHours", "FloatValueHours", value);
            }
        }
        
        public string FideIDDays
        {
            get
            {
                return this.GetRawValue<string>("plFideIDDays");
            }
            set
            {
                this.SetRawValueString("plFideIDDays", "FideIDDays", value);
            }
        }
        
        public decimal? FloatValueDays
        {
            get
            {
                return this.GetRawValue<decimal?>("plFloatValueDays");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "FloatValueDays")));
                this.SetRawValueNullable<decimal>("plFloatValueDays", "FloatValueDays", value);
            }
        }
        
        /// <summary>
        /// EmployeeCharge, EmployerCharge, EEE and Reduction are all required by CreateRules.
        /// InitDefaultValues sets each of them to zero.
        /// </summary>
        public decimal? EmployeeCharge
        {
            get
            {
                return this.GetRawValue<decimal?>("plEmployeeCharge");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "EmployeeCharge")));
                this.SetRawValueNullable<decimal>("plEmployeeCharge", "EmployeeCharge", value);
            }
        }
        
        public decimal? EmployerCharge
        {
            get
            {
                return this.GetRawValue<decimal?>("plEmployerCharge");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "EmployerCharge")));
                this.SetRawValueNullable<decimal>("plEmployerCharge", "EmployerCharge", value);
            }
        }
        
        public decimal? EEE
        {
            get
            {
                return this.GetRawValue<decimal?>("plEEE");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "EEE")));
                this.SetRawValueNullable<decimal>("plEEE", "EEE", value);
            }
        }
        
        public decimal? Reduction
        {
            get
            {
                return this.GetRawValue<decimal?>("plReduction");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "Reduction")));
                this.SetRawValueNullable<decimal>("plReduction", "Reduction", value);
            }
        }
        
        public string IncoID
        {
            get
            {
                return this.GetRawValue<string>("plIncoID");
            }
            set
            {
                this.SetRawValueString("plIncoID", "IncoID", value);
            }
        }
        
        public string WakiID
        {
            get
            {
                return this.GetRawValue<string>("plWakiID");
            }
            set
            {
                this.SetRawValueString("plWakiID", "WakiID", value);
            }
        }
        
        public decimal? RealWages
        {
            get
            {
                return this.GetRawValue<decimal?>("plRealWages");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "RealWages")));
                this.SetRawValueNullable<decimal>("plRealWages", "RealWages", value);
            }
        }
        
        /// <summary>
        /// Unlike most amounts in this class, InsuredDailyWage is stored without the
        /// GetRoundedValue step. OaedPercent and VasiEpidotis are stored the same way.
        /// </summary>
        public decimal? InsuredDailyWage
        {
            get
            {
                return this.GetRawValue<decimal?>("plInsuredDailyWage");
            }
            set
            {
                this.SetRawValueNullable<decimal>("plInsuredDailyWage", "InsuredDailyWage", value);
            }
        }
        
        /// <summary>
        /// A nullable short flag rather than a bool. CreateRules requires it to have a value, but
        /// InitDefaultValues leaves it unset, so the caller must assign it, for example 0 or 1.
        /// </summary>
        public short? HasInsDailyWage
        {
            get
            {
                return this.GetRawValue<short?>("plHasInsDailyWage");
            }
            set
            {
                this.SetRawValueNullable<short>("plHasInsDailyWage", "HasInsDailyWage", value);
            }
        }
        
        public decimal? OaedWages
        {
            get
            {
                return this.GetRawValue<decimal?>("plOaedWages");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "OaedWages")));
                this.SetRawValueNullable<decimal>("plOaedWages", "OaedWages", value);
            }
        }
        
        public decimal? OaedPercent
        {
            get
            {
                return this.GetRawValue<decimal?>("plOaedPercent");
            }
            set
            {
                this.SetRawValueNullable<decimal>("plOaedPercent", "OaedPercent", value);
            }
        }
        
        public string FideIDErCharge
        {
            get
            {
                return this.GetRawValue<string>("plFideIDErCharge");
            }
            set
            {
                this.SetRawValueString("plFideIDErCharge", "FideIDErCharge", value);
            }
        }
        
        public string FideIDOaedSub
        {
            get
            {
                return this.GetRawValue<string>("plFideIDOaedSub");
            }
            set
            {
                this.SetRawValueString("plFideIDOaedSub", "FideIDOaedSub", value);
            }
        }
        
        /// <summary>
        /// SickSubsidy, InsuredWages, LawReduction and OaedWages are rounded on write. CreateRules
        /// adds no null rule for any of them.
        /// </summary>
        public decimal? SickSubsidy
        {
            get
            {
                return this.GetRawValue<decimal?>("plSickSubsidy");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "SickSubsidy")));
                this.SetRawValueNullable<decimal>("plSickSubsidy", "SickSubsidy", value);
            }
        }
        
        public decimal? InsuredWages
        {
            get
            {
                return this.GetRawValue<decimal?>("plInsuredWages");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "InsuredWages")));
                this.SetRawValueNullable<decimal>("plInsuredWages", "InsuredWages", value);
            }
        }
        
        public decimal? LawReduction
        {
            get
            {
                return this.GetRawValue<decimal?>("plLawReduction");
            }
            set
            {
                value = ((decimal?)(this.GetRoundedValue(value, "LawReduction")));
                this.SetRawValueNullable<decimal>("plLawReduction", "LawReduction", value);
            }
        }
        
        public string EmplID
        {
            get
            {
                return this.GetRawValue<string>("plEmplID");
            }
            set
            {
                this.SetRawValueString("plEmplID", "EmplID", value);
            }
        }
        
        public decimal? VasiEpidotis
        {
            get
            {
                return this.GetRawValue<decimal?>("plVasiEpidotis");
            }
            set
            {
                this.SetRawValueNullable<decimal>("plVasiEpidotis", "VasiEpidotis", value);
            }
        }
        
        /// <summary>
        /// The attribute names the element type the collection holds. The collection's parent,
        /// relation and context are assigned once, when it is first created.
        /// </summary>
        [slTypedCollection(typeof(plPerCharWageFinDimDataObject))]
        public plPerCharWageFinDimCollection PerCharWageFinDim
        {
            get
            {
                if ((this._PerCharWageFinDim == null))
                {
                    this._PerCharWageFinDim = new plPerCharWageFinDimCollection();
                    this._PerCharWageFinDim.ParentObject = this;
                    // Names the relation the collection uses to find its rows.
                    // plPeriodicDetDataObject binds the same collection type through a different
                    // relation name, so this string decides which parent the children are attached
                    // to.
                    this._PerCharWageFinDim.RelationName = "plPeriodicChargeWageplIDToplPerCharWageFinDimplPecwIDRel";
                    this._PerCharWageFinDim.DataObjectContext = this.DataObjectContext;
                }
                return this._PerCharWageFinDim;
            }
        }
        
        /// <summary>
        /// Each CheckNull_ method returns true when the value is present and false when it is null.
        /// An empty string still counts as present.
        /// </summary>
        private bool CheckNull_ID()
        {
            if ((this.ID == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_PediID()
        {
            if ((this.PediID == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_CurrID()
        {
            if ((this.CurrID == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_SciiID()
        {
            if ((this.SciiID == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_WadeID()
        {
            if ((this.WadeID == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_FideIDMoney()
        {
            if ((this.FideIDMoney == null))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Nullable value types are checked with HasValue, so a stored zero passes and only a
        /// missing value fails.
        /// </summary>
        private bool CheckNull_FloatValueMoney()
        {
            return this.FloatValueMoney.HasValue;
        }
        
        private bool CheckNull_EmployeeCharge()
        {
            return this.EmployeeCharge.HasValue;
        }
        
        private bool CheckNull_EmployerCharge()
        {
            return this.EmployerCharge.HasValue;
        }
        
        private bool CheckNull_EEE()
        {
            return this.EEE.HasValue;
        }
        
        private bool CheckNull_Reduction()
        {
            return this.Reduction.HasValue;
        }
        
        private bool CheckNull_WakiID()
        {
            if ((this.WakiID == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_RealWages()
        {
            return this.RealWages.HasValue;
        }
        
        private bool CheckNull_InsuredDailyWage()
        {
            return this.InsuredDailyWage.HasValue;
        }
        
        private bool CheckNull_HasInsDailyWage()
        {
            return this.HasInsDailyWage.HasValue;
        }
        
        /// <summary>
        /// Starts from the base list so inherited rules stay in force, then appends fifteen
        /// non-null rules, each reported against the named property. IncoID, EmplID, FideIDHours
        /// and the other fields without a rule here get no null check from this method.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> ret = base.CreateRules();
            ret.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            ret.Add(new SimpleRule("PediID", "Periodic cannot be null", new SimpleRuleDelegate(this.CheckNull_PediID)));
            ret.Add(new SimpleRule("CurrID", "Currency cannot be null", new SimpleRuleDelegate(this.CheckNull_CurrID)));
            ret.Add(new SimpleRule("SciiID", "Social insurance institution cannot be null", new SimpleRuleDelegate(this.CheckNull_SciiID)));
            ret.Add(new SimpleRule("WadeID", "Wage definition cannot be null", new SimpleRuleDelegate(this.CheckNull_WadeID)));
            ret.Add(new SimpleRule("FideIDMoney", "Field definition representing money cannot be null", new SimpleRuleDelegate(this.CheckNull_FideIDMoney)));
            ret.Add(new SimpleRule("FloatValueMoney", "Field definition representing money value (book currency) cannot be null", new SimpleRuleDelegate(this.CheckNull_FloatValueMoney)));
            ret.Add(new SimpleRule("EmployeeCharge", "Employee charge (book currency) cannot be null", new SimpleRuleDelegate(this.CheckNull_EmployeeCharge)));
            ret.Add(new SimpleRule("EmployerCharge", "Employer charge (book currency) cannot be null", new SimpleRuleDelegate(this.CheckNull_EmployerCharge)));
            ret.Add(new SimpleRule("EEE", "EEE (book currency) cannot be null", new SimpleRuleDelegate(this.CheckNull_EEE)));
            ret.Add(new SimpleRule("Reduction", "Primary pension sector reduction (book currency) cannot be null", new SimpleRuleDelegate(this.CheckNull_Reduction)));
            ret.Add(new SimpleRule("WakiID", "Wage kind cannot be null", new SimpleRuleDelegate(this.CheckNull_WakiID)));
            ret.Add(new SimpleRule("RealWages", "Real wages cannot be null", new SimpleRuleDelegate(this.CheckNull_RealWages)));
            ret.Add(new SimpleRule("InsuredDailyWage", "Insured daily wage cannot be null", new SimpleRuleDelegate(this.CheckNull_InsuredDailyWage)));
            ret.Add(new SimpleRule("HasInsDailyWage", "Has insured daily wage cannot be null", new SimpleRuleDelegate(this.CheckNull_HasInsDailyWage)));
            return ret;
        }
        
        /// <summary>
        /// Each assignment goes through its property setter, so the zero amounts also pass through
        /// GetRoundedValue. Seven of the fifteen null rules are met this way: ID and six amounts.
        /// PediID, CurrID, SciiID, WadeID, FideIDMoney, FloatValueMoney, WakiID and HasInsDailyWage
        /// still need values from the caller.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = this.NewGuid();
            this.EmployeeCharge = 0;
            this.EmployerCharge = 0;
            this.EEE = 0;
            this.Reduction = 0;
            this.RealWages = 0;
            this.InsuredDailyWage = 0;
        }
        
        /// <summary>
        /// Virtual, so a derived class can change how InitDefaultValues obtains new keys without
        /// touching that method.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
