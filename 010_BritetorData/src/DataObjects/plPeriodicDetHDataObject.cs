/*
 * Wraps a row that ties a periodic record (PediID) to a historic one (HistID) under its own ID.
 * CreateRules requires all three columns. InitDefaultValues fills only ID, using the overridable
 * NewGuid, so the caller must set PediID and HistID before the rules pass.
 */
namespace Britetor.Data.DataObjects
{
    using System.Collections.Generic;
    using System.Data;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;
    
    
    public class plPeriodicDetHDataObject : slDataObject
    {
        
        public plPeriodicDetHDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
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
        
        /// <summary>
        /// Has no default and no length rule, only the non-null rule added in CreateRules.
        /// </summary>
        public string HistID
        {
            get
            {
                return this.GetRawValue<string>("plHistID");
            }
            set
            {
                this.SetRawValueString("plHistID", "HistID", value);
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
        
        /// <summary>
        /// Returns false only when PediID is null; an empty string passes.
        /// </summary>
        private bool CheckNull_PediID()
        {
            if ((this.PediID == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_HistID()
        {
            if ((this.HistID == null))
            {
                return false;
            }
            return true;
        }
        
        protected override List<slRule> CreateRules()
        {
            List<slRule> ret = base.CreateRules();
            ret.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            ret.Add(new SimpleRule("PediID", "Periodic cannot be null", new SimpleRuleDelegate(this.CheckNull_PediID)));
            ret.Add(new SimpleRule("HistID", "Historic cannot be null", new SimpleRuleDelegate(this.CheckNull_HistID)));
            return ret;
        }
        
        public override void InitDefaultValues()
        {
            this.ID = this.NewGuid();
        }
        
        /// <summary>
        /// Virtual, so a derived class can change the keys InitDefaultValues assigns.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
