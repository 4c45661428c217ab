/*
 * Wraps one data row that pairs an insurance class with a social insurance institution. The three
 * string columns plID, plInasID and plSciiID are exposed as properties over the base class's raw
 * value accessors. CreateRules adds a not-null rule for each of the three. InitDefaultValues fills
 * only ID, so InasID and SciiID must be set before those rules pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plInsuranceCLSciiDataObject : slDataObject
    {

        public plInsuranceCLSciiDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }

        public String ID
        {
            get { return this.GetRawValue<String>("plID"); }
            // The setter passes both the column name and the property name to the base class; the
            // getter reads by column name alone.
            set { this.SetRawValueString("plID", "ID", value); }
        }

        public String InasID
        {
            get { return this.GetRawValue<String>("plInasID"); }
            set { this.SetRawValueString("plInasID", "InasID", value); }
        }

        public String SciiID
        {
            get { return this.GetRawValue<String>("plSciiID"); }
            set { this.SetRawValueString("plSciiID", "SciiID", value); }
        }

        private Boolean CheckNull_ID()
        {
            return this.ID != null;
        }

        private Boolean CheckNull_InasID()
        {
            return this.InasID != null;
        }

        private Boolean CheckNull_SciiID()
        {
            return this.SciiID != null;
        }

        /// <summary>
        /// Extends the base rule list rather than replacing it, so any base rules are kept and
        /// returned alongside these; each delegate returns true when its value is present.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("InasID", "Insurance class cannot be null", new SimpleRuleDelegate(this.CheckNull_InasID)));
            rules.Add(new SimpleRule("SciiID", "Social insurance institution cannot be null", new SimpleRuleDelegate(this.CheckNull_SciiID)));

            return rules;
        }

        public override void InitDefaultValues()
        {
            this.ID = this.NewGuid();
        }

        public virtual String NewGuid()
        {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }

    }

}
