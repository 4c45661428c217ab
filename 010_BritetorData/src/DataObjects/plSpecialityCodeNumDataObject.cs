/*
 * Wraps one DataRow as a record with a string ID, a revision number, a Code, a Description and an
 * Int16 IsUserDefined flag. Each property maps to a column named with a "pl" prefix and is read
 * and written through the slDataObject base. CreateRules extends the base rules with null checks
 * on all five properties and length caps on Code (10) and Description (1000). InitDefaultValues
 * sets ID to a new GUID string and RevNum and IsUserDefined to 1, so only Code and Description
 * remain for the caller to supply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public partial class plSpecialityCodeNumDataObject : slDataObject
    {
        /// <summary>
        /// The row and context are handed to slDataObject unchanged; all property access below goes
        /// through that base against this row.
        /// </summary>
        public plSpecialityCodeNumDataObject(DataRow row, slDataObjectContext dataObjectContext):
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
                // Column name and property name differ only by the "pl" prefix. The property name
                // is the one the rules in CreateRules use.
                base.SetRawValueString("plID", "ID", value);
            }
        }

        /// <summary>
        /// Int? rather than int, so a missing revision reads as null and is caught by
        /// CheckNull_RevNum instead of appearing as a number.
        /// </summary>
        public int? RevNum
        {
            get
            {
                return base.GetRawValue<int?>("plRevNum");
            }
            set
            {
                base.SetRawValueNullable<int>("plRevNum", "RevNum", value);
            }
        }

        public string Code
        {
            get
            {
                return base.GetRawValue<string>("plCode");
            }
            set
            {
                base.SetRawValueString("plCode", "Code", value);
            }
        }

        public string Description
        {
            get
            {
                return base.GetRawValue<string>("plDescription");
            }
            set
            {
                base.SetRawValueString("plDescription", "Description", value);
            }
        }

        /// <summary>
        /// Int16 flag column. InitDefaultValues sets it to 1, and its null rule rejects a record
        /// where it is still unset.
        /// </summary>
        public Int16? IsUserDefined
        {
            get
            {
                return base.GetRawValue<Int16?>("plIsUserDefined");
            }
            set
            {
                base.SetRawValueNullable<Int16>("plIsUserDefined", "IsUserDefined", value);
            }
        }

        /// <summary>
        /// Each CheckNull_ method returns true when its property holds a value; the matching rule
        /// in CreateRules reports its message when the result is false.
        /// </summary>
        private bool CheckNull_ID()
        {
            return this.ID != null;
        }

        private bool CheckNull_RevNum()
        {
            return this.RevNum != null;
        }

        private bool CheckNull_Code()
        {
            return this.Code != null;
        }

        private bool CheckNull_Description()
        {
            return this.Description != null;
        }

        private bool CheckNull_IsUserDefined()
        {
            return this.IsUserDefined != null;
        }

        /// <summary>
        /// The list from base.CreateRules is extended, not replaced, so inherited rules still
        /// apply.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
            rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
            rules.Add(new SimpleRule("Description", "Description cannot be null", new SimpleRuleDelegate(CheckNull_Description)));
            rules.Add(new SimpleRule("IsUserDefined", "Is user defined cannot be null", new SimpleRuleDelegate(CheckNull_IsUserDefined)));
            // Second rule for Code, after its null rule. The length check accepts null so that a
            // missing Code fails only once.
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
            return rules;
        }


        /// <summary>
        /// Goes through the setters, so the row's plID, plRevNum and plIsUserDefined columns
        /// receive these values.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID =  NewGuid();
            this.RevNum =  1;
            this.IsUserDefined =  1;
        }

        /// <summary>
        /// Virtual: a subclass can override it to control the ID given by InitDefaultValues. This
        /// version returns slSys.NewGuid() in string form.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }

        /// <summary>
        /// A Code of "ABCDEFGHIJ" (10 characters) passes and "ABCDEFGHIJK" (11) fails; null passes
        /// and is left to CheckNull_Code.
        /// </summary>
        private bool CheckSize_Code()
        {
            return this.Code == null || this.Code.Length <= 10;
        }

        /// <summary>
        /// Up to 1000 characters pass and 1001 fail; null is accepted here and rejected by
        /// CheckNull_Description.
        /// </summary>
        private bool CheckSize_Description()
        {
            return this.Description == null || this.Description.Length <= 1000;
        }
    }
}
