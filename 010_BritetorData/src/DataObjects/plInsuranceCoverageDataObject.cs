/*
 * Wraps one data row holding a coded entry with a revision number, a description, a field
 * definition reference and a referenced enum value, mapping each property to a pl-prefixed column.
 * CreateRules registers a not-null rule for all seven properties and length limits for Code and
 * Description. InitDefaultValues supplies ID, RevNum and Reserved, leaving Code, Description,
 * FideID and RefEnum for the caller to fill before the rules pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plInsuranceCoverageDataObject : slDataObject
    {

        public plInsuranceCoverageDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }

        public String ID
        {
            get { return this.GetRawValue<String>("plID"); }
            set { this.SetRawValueString("plID", "ID", value); }
        }

        public Int32? RevNum
        {
            get { return this.GetRawValue<Int32?>("plRevNum"); }
            // Nullable value columns use SetRawValueNullable typed on the underlying Int32, unlike
            // the string columns, which use SetRawValueString.
            set { this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value); }
        }

        public String Code
        {
            get { return this.GetRawValue<String>("plCode"); }
            set { this.SetRawValueString("plCode", "Code", value); }
        }

        public String Description
        {
            get { return this.GetRawValue<String>("plDescription"); }
            set { this.SetRawValueString("plDescription", "Description", value); }
        }

        public Int16? Reserved
        {
            get { return this.GetRawValue<Int16?>("plReserved"); }
            set { this.SetRawValueNullable<Int16>("plReserved", "Reserved", value); }
        }

        public String FideID
        {
            get { return this.GetRawValue<String>("plFideID"); }
            set { this.SetRawValueString("plFideID", "FideID", value); }
        }

        public Int16? RefEnum
        {
            get { return this.GetRawValue<Int16?>("plRefEnum"); }
            set { this.SetRawValueNullable<Int16>("plRefEnum", "RefEnum", value); }
        }

        private Boolean CheckNull_ID()
        {
            return this.ID != null;
        }

        private Boolean CheckNull_RevNum()
        {
            return this.RevNum.HasValue;
        }

        private Boolean CheckNull_Code()
        {
            return this.Code != null;
        }

        private Boolean CheckNull_Description()
        {
            return this.Description != null;
        }

        private Boolean CheckNull_Reserved()
        {
            return this.Reserved.HasValue;
        }

        private Boolean CheckNull_FideID()
        {
            return this.FideID != null;
        }

        private Boolean CheckNull_RefEnum()
        {
            return this.RefEnum.HasValue;
        }

        private Boolean CheckSize_Code()
        {
            // A null Code passes this check, leaving null to the separate null rule; with the
            // limit of 15, a 15-character code passes and a 16-character one fails.
            return (!((this.Code != null) && (this.Code.Length > 15)));
        }

        private Boolean CheckSize_Description()
        {
            return (!((this.Description != null) && (this.Description.Length > 100)));
        }

        /// <summary>
        /// Code and Description each get two rules, one for presence and one for length, so a
        /// missing or over-long value reports under the same property name with different messages.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(this.CheckNull_RevNum)));
            rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(this.CheckNull_Code)));
            rules.Add(new SimpleRule("Description", "Description cannot be null", new SimpleRuleDelegate(this.CheckNull_Description)));
            rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", new SimpleRuleDelegate(this.CheckNull_Reserved)));
            rules.Add(new SimpleRule("FideID", "Field definition cannot be null", new SimpleRuleDelegate(this.CheckNull_FideID)));
            rules.Add(new SimpleRule("RefEnum", "Referenced enum value cannot be null", new SimpleRuleDelegate(this.CheckNull_RefEnum)));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Code)));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Description)));

            return rules;
        }

        public override void InitDefaultValues()
        {
            // Defaults are a new GUID string for ID, revision 1 and Reserved 0, which satisfy
            // three of the seven null rules; a freshly initialised object still fails the rules
            // for Code, Description, FideID and RefEnum.
            this.ID = this.NewGuid();
this.RevNum = 1;
this.Reserved = 0;
        }

        /// <summary>
        /// Virtual so a subclass can supply its own ID values; InitDefaultValues calls this rather
        /// than slSys directly.
        /// </summary>
        public virtual String NewGuid()
        {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }

    }

}
