/*
 * Wraps one periodic detail row that holds a value for FideID in several typed slots: two
 * decimals, a string, a GUID string with its table name, and a date. No setter here rounds its
 * value. PerWageFinDim builds a child collection on first use, bound through a relation on this
 * object's key. CreateRules requires ID, PediID and FideID and caps the lengths of StringValue and
 * GuidTable. InitDefaultValues assigns only a new ID.
 */
namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;
    
    
    public class plPeriodicDetDataObject : slDataObject
    {
        
        /// <summary>
        /// Cache for PerWageFinDim. It is created on the first read and reused afterwards.
        /// </summary>
        private plPerCharWageFinDimCollection _PerWageFinDim;
        
        public plPeriodicDetDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext)
        {
        }
        
        public string ID
        {
            get
            {
                return this.GetRawValue<string>("plID");
            }
            set
            {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        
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
        
        public string FideID
        {
            get
            {
                return this.GetRawValue<string>("plFideID");
            }
            set
            {
                this.SetRawValueString("plFideID", "FideID", value);
            }
        }
        
        /// <summary>
        /// EmplFloatValue and FloatValue are written exactly as assigned, with no GetRoundedValue
        /// step, and no rule requires either of them.
        /// </summary>
        public decimal? EmplFloatValue
        {
            get
            {
                return this.GetRawValue<decimal?>("plEmplFloatValue");
            }
            set
            {
                this.SetRawValueNullable<decimal>("plEmplFloatValue", "EmplFloatValue", value);
            }
        }
        
        public decimal? FloatValue
        {
            get
            {
                return this.GetRawValue<decimal?>("plFloatValue");
            }
            set
            {
                this.SetRawValueNullable<decimal>("plFloatValue", "FloatValue", value);
            }
        }
        
        public string StringValue
        {
            get
            {
                return this.GetRawValue<string>("plStringValue");
            }
            set
            {
                this.SetRawValueString("plStringValue", "StringValue", value);
            }
        }
        
        public string GuidValue
        {
            get
            {
                return this.GetRawValue<string>("plGuidValue");
            }
            set
            {
                this.SetRawValueString("plGuidValue", "GuidValue", value);
            }
        }
        
        /// <summary>
        /// Accompanies GuidValue. It is only length-checked, to at most 50 characters, and may be
        /// null.
        /// </summary>
        public string GuidTable
        {
            get
            {
                return this.GetRawValue<string>("plGuidTable");
            }
            set
            {
                this.SetRawValueString("plGuidTable", "GuidTable", value);
            }
        }
        
        /// <summary>
        /// The nullable date is stored through SetRawValueNullable, like the decimals. No rule or
        /// default applies to it.
        /// </summary>
        public Nullable<DateTime> DateTimeValue
        {
            get
            {
                return this.GetRawValue<Nullable<DateTime>>("plDateTimeValue");
            }
            set
            {
                this.SetRawValueNullable<DateTime>("plDateTimeValue", "DateTimeValue", value);
            }
        }
        
        public string EntityID
        {
            get
            {
                return this.GetRawValue<string>("plEntityID");
            }
            set
            {
                this.SetRawValueString("plEntityID", "EntityID", value);
            }
        }
        
        /// <summary>
        /// A nullable short with no rule and no default, so it may stay null.
        /// </summary>
        public short? Temporary
        {
            get
            {
                return this.GetRawValue<short?>("plTemporary");
            }
            set
            {
                this.SetRawValueNullable<short>("plTemporary", "Temporary", value);
            }
        }
        
        /// <summary>
        /// Holds the same element type as PerCharWageFinDim in plPeriodicChargeWageDataObject. The
        /// relation name below is what separates children of a detail row from children of a
        /// charge-wage row.
        /// </summary>
        [slTypedCollection(typeof(plPerCharWageFinDimDataObject))]
        public plPerCharWageFinDimCollection PerWageFinDim
        {
            get
            {
                if ((this._PerWageFinDim == null))
                {
                    this._PerWageFinDim = new plPerCharWageFinDimCollection();
                    this._PerWageFinDim.ParentObject = this;
                    this._PerWageFinDim.RelationName = "plPeriodicDetplIDToplPerCharWageFinDimplPedeIDRel";
                    this._PerWageFinDim.DataObjectContext = this.DataObjectContext;
                }
                return this._PerWageFinDim;
            }
        }
        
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
        
        private bool CheckNull_FideID()
        {
            if ((this.FideID == null))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// 0xff is 255. A 255-character string passes, a 256-character one fails, and null or empty
        /// passes.
        /// </summary>
        private bool CheckSize_StringValue()
        {
            if (((this.StringValue != null) 
                        && (this.StringValue.Length > 0xff)))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Same form, with a limit of 50. Because null passes, this rule limits length but does not
        /// require a value.
        /// </summary>
        private bool CheckSize_GuidTable()
        {
            if (((this.GuidTable != null) 
                        && (this.GuidTable.Length > 50)))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Adds three null rules and two size rules to the inherited list. The size rules cannot
        /// fail while their value is null.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> ret = base.CreateRules();
            ret.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            ret.Add(new SimpleRule("PediID", "Periodic cannot be null", new SimpleRuleDelegate(this.CheckNull_PediID)));
            ret.Add(new SimpleRule("FideID", "Field definition cannot be null", new SimpleRuleDelegate(this.CheckNull_FideID)));
            ret.Add(new SimpleRule("StringValue", "StringValue exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_StringValue)));
            ret.Add(new SimpleRule("GuidTable", "GuidTable exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_GuidTable)));
            return ret;
        }
        
        /// <summary>
        /// Only the key gets a default. PediID and FideID must be set by the caller before their
        /// null rules pass.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = this.NewGuid();
        }
        
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
