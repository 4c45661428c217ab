/*
 * Wraps one row with ID, Code, Description, a revision number and a ReseID reference over
 * pl-prefixed columns accessed through the base class. CreateRules requires ID, Code, RevNum and
 * ReseID, and limits Code to 15 characters and Description to 100. InitDefaultValues supplies a
 * GUID ID and revision 1, leaving Code and ReseID to the caller.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plMunicipalityDataObject : slDataObject
    {

        public plMunicipalityDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }

        public String ID
        {
            get { return this.GetRawValue<String>("plID"); }
            set { this.SetRawValueString("plID", "ID", value); }
        }

        public String Code
        {
            get { return this.GetRawValue<String>("plCode"); }
            set { this.SetRawValueString("plCode", "Code", value); }
        }

        /// <summary>
        /// Description carries a length rule but no null rule, so it may stay null.
        /// </summary>
        public String Description
        {
            get { return this.GetRawValue<String>("plDescription"); }
            set { this.SetRawValueString("plDescription", "Description", value); }
        }

        public Int32? RevNum
        {
            get { return this.GetRawValue<Int32?>("plRevNum"); }
            set { this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value); }
        }

        public String ReseID
        {
            get { return this.GetRawValue<String>("plReseID"); }
            set { this.SetRawValueString("plReseID", "ReseID", value); }
        }

        private Boolean CheckNull_ID()
        {
            return this.ID != null;
        }

        private Boolean CheckNull_Code()
        {
            return this.Code != null;
        }

        private Boolean CheckNull_RevNum()
        {
            // RevNum is Int32?, so presence is tested with HasValue; the default of 1 from
            // InitDefaultValues satisfies it.
            return this.RevNum.HasValue;
        }

        private Boolean CheckNull_ReseID()
        {
            return this.ReseID != null;
        }

        private Boolean CheckSize_Code()
        {
            // A null Code passes this length check and fails only the separate null rule; with the
            // limit of 15, a 16-character code fails.
            return (!((this.Code != null) && (this.Code.Length > 15)));
        }

        private Boolean CheckSize_Description()
        {
            return (!((this.Description != null) && (this.Description.Length > 100)));
        }

        /// <summary>
        /// Four presence rules, then two length rules, are appended to the base list; Code gets
        /// both kinds.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(this.CheckNull_Code)));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(this.CheckNull_RevNum)));
            rules.Add(new SimpleRule("ReseID", "ReseID cannot be null", new SimpleRuleDelegate(this.CheckNull_ReseID)));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Code)));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Description)));

            return rules;
        }

        public override void InitDefaultValues()
        {
            this.ID = this.NewGuid();
// Starting at revision 1 makes the RevNum rule pass for a new object without further setup.
this.RevNum = 1;
        }

        public virtual String NewGuid()
        {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }

    }

}
