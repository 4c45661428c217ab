/*
 * Wraps a row that attaches one payroll level (PaleID) to a periodic dimension (PemeID).
 * CreateRules requires the key and both references, and InitDefaultValues generates only the key
 * through the overridable NewGuid. The Levels collection of plPeriodicDimensionDataObject holds
 * rows of this type.
 */
namespace Britetor.Data.DataObjects
{
    using System.Collections.Generic;
    using System.Data;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;
    
    
    public class plPeriodicDimPaleDataObject : slDataObject
    {
        
        public plPeriodicDimPaleDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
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
        
        /// <summary>
        /// Column plPemeID stores the owning dimension's ID. The relation name used by
        /// plPeriodicDimensionDataObject.Levels refers to this column, so clearing or changing it
        /// can move the row out of that collection.
        /// </summary>
        public string PemeID
        {
            get
            {
                return this.GetRawValue<string>("plPemeID");
            }
            set
            {
                this.SetRawValueString("plPemeID", "PemeID", value);
            }
        }
        
        public string PaleID
        {
            get
            {
                return this.GetRawValue<string>("plPaleID");
            }
            set
            {
                this.SetRawValueString("plPaleID", "PaleID", value);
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
        
        private bool CheckNull_PemeID()
        {
            if ((this.PemeID == null))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Returns false only when PaleID is null. No length limit is checked for either reference.
        /// </summary>
        private bool CheckNull_PaleID()
        {
            if ((this.PaleID == null))
            {
                return false;
            }
            return true;
        }
        
        protected override List<slRule> CreateRules()
        {
            List<slRule> ret = base.CreateRules();
            ret.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            ret.Add(new SimpleRule("PemeID", "Periodic dimension cannot be null", new SimpleRuleDelegate(this.CheckNull_PemeID)));
            ret.Add(new SimpleRule("PaleID", "Payroll level cannot be null", new SimpleRuleDelegate(this.CheckNull_PaleID)));
            return ret;
        }
        
        /// <summary>
        /// The caller must still supply PemeID and PaleID.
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
