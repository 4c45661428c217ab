/*
 * Wraps one DataRow as a record with a string ID, a Code, a revision number, a Description and an
 * Int16 IsUserDefined flag. Each property reads and writes a column of the same name with a "pl"
 * prefix, through the slDataObject base. CreateRules keeps the base rules and appends seven
 * checks: five reject null values, and two cap Code at 10 characters and Description at 1000.
 * InitDefaultValues gives a new record a GUID string as ID and sets RevNum and IsUserDefined to 1,
 * leaving Code and Description for the caller to fill before their null rules can pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public partial class plSpecialInsuranceCaDataObject : slDataObject
    {
        /// <summary>
        /// The row and context go straight to slDataObject, and every property below reads and
        /// writes through that base; this part of the class declares no fields.
        /// </summary>
        public plSpecialInsuranceCaDataObject(DataRow row, slDataObjectContext dataObjectContext):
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
                // The first argument is the row column "plID". The second is the property name
                // that the rules in CreateRules also use to refer to this value.
                base.SetRawValueString("plID", "ID", value);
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

        /// <summary>
        /// Nullable, so an unset column reads back as null instead of a number; CheckNull_RevNum is
        /// what turns that null into a rule failure.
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
        /// Each CheckNull_ method returns true when its value is present. The rule built from it in
        /// CreateRules carries the message reported when it returns false.
        /// </summary>
        private bool CheckNull_ID()
        {
            return this.ID != null;
        }

        private bool CheckNull_Code()
        {
            return this.Code != null;
        }

        private bool CheckNull_RevNum()
        {
            return this.RevNum != null;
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
        /// Starts from the base class rules and appends to that list, so rules defined higher up
        /// are kept and run alongside these.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
            rules.Add(new SimpleRule("Description", "Description cannot be null", new SimpleRuleDelegate(CheckNull_Description)));
            rules.Add(new SimpleRule("IsUserDefined", "User defined cannot be null", new SimpleRuleDelegate(CheckNull_IsUserDefined)));
            // Code and Description each get a second rule. The size checks let null through, so a
            // missing value fails only its null rule and not both.
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
            return rules;
        }


        /// <summary>
        /// Uses the property setters, so these defaults are written into the row exactly as a
        /// caller's assignments would be.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID =  NewGuid();
            this.RevNum =  1;
            this.IsUserDefined =  1;
        }

        /// <summary>
        /// Virtual, so a subclass can override it to choose the IDs that InitDefaultValues assigns;
        /// here it returns slSys.NewGuid() in string form.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }

        /// <summary>
        /// Example: a Code of 10 characters passes and one of 11 fails. A null Code passes here and
        /// is left to CheckNull_Code.
        /// </summary>
        private bool CheckSize_Code()
        {
            return this.Code == null || this.Code.Length <= 10;
        }

        /// <summary>
        /// Same pattern with a 1000-character limit: 1000 characters pass and 1001 fail, while null
        /// is left to CheckNull_Description.
        /// </summary>
        private bool CheckSize_Description()
        {
            return this.Description == null || this.Description.Length <= 1000;
        }
    }
}
