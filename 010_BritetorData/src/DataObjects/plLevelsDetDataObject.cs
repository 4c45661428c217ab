/*
 * Wraps one row holding a coded, described entry under a wage level. ID, Description, WaleID and
 * Code are read from and written to pl-prefixed columns through the base class. CreateRules
 * requires all four to be non-null and caps Description at 255 characters and Code at 20.
 * InitDefaultValues fills only ID, so the other three must be set before the rules pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plLevelsDetDataObject : slDataObject
    {

        public plLevelsDetDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }

        public String ID
        {
            get { return this.GetRawValue<String>("plID"); }
            // The setter hands the base class both the column name and the property name used in
            // the rules.
            set { this.SetRawValueString("plID", "ID", value); }
        }

        public String Description
        {
            get { return this.GetRawValue<String>("plDescription"); }
            set { this.SetRawValueString("plDescription", "Description", value); }
        }

        public String WaleID
        {
            get { return this.GetRawValue<String>("plWaleID"); }
            set { this.SetRawValueString("plWaleID", "WaleID", value); }
        }

        public String Code
        {
            get { return this.GetRawValue<String>("plCode"); }
            set { this.SetRawValueString("plCode", "Code", value); }
        }

        private Boolean CheckNull_ID()
        {
            return this.ID != null;
        }

        private Boolean CheckNull_Description()
        {
            return this.Description != null;
        }

        private Boolean CheckNull_WaleID()
        {
            return this.WaleID != null;
        }

        private Boolean CheckNull_Code()
        {
            return this.Code != null;
        }

        private Boolean CheckSize_Description()
        {
            // Null passes here and is caught by CheckNull_Description instead; a 255-character
            // description passes and a 256-character one fails.
            return (!((this.Description != null) && (this.Description.Length > 255)));
        }

        private Boolean CheckSize_Code()
        {
            return (!((this.Code != null) && (this.Code.Length > 20)));
        }

        /// <summary>
        /// Keeps the base rules and appends four presence rules, then two length rules on
        /// Description and Code, so those two properties can each report two different messages.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("Description", "Description cannot be null", new SimpleRuleDelegate(this.CheckNull_Description)));
            rules.Add(new SimpleRule("WaleID", "Wage levels ID cannot be null", new SimpleRuleDelegate(this.CheckNull_WaleID)));
            rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(this.CheckNull_Code)));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Description)));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Code)));

            return rules;
        }

        public override void InitDefaultValues()
        {
            this.ID = this.NewGuid();
        }

        /// <summary>
        /// Virtual so a subclass can change how IDs are produced; InitDefaultValues uses it to fill
        /// ID.
        /// </summary>
        public virtual String NewGuid()
        {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }

    }

}
