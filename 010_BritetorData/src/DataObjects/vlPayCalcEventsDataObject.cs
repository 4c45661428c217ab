/*
 * Wraps one DataRow as a payroll-event line attached to a pay-calculation record through PaCalcID.
 * Its column set and rule set follow the same pattern as the OAED export event object, with a
 * longer Code limit. Each property reads and writes its "pl"-prefixed column through the base
 * raw-value helpers. CreateRules appends not-null and length checks to the inherited rules.
 * InitDefaultValues gives a new row a generated identifier and a zero selection flag.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base;
using System;
using System.Collections.Generic;
using System.Data;

namespace Britetor.Data.DataObjects
{
    public class vlPayCalcEventsDataObject : slDataObject
    {
        #region Constructors
        /// <summary>
        /// The row and context are handed to the base class, and every property below reads and
        /// writes through them.
        /// </summary>
        public vlPayCalcEventsDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
        {
        }
        #endregion //Constructors

        #region Public Properties and Methods
        //ID
        public string ID
        {
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }
        //PaCalcID
        public string PaCalcID
        {
            // PaCalcID is the link to the owning pay-calculation record, and a not-null rule
            // requires it.
            get { return GetRawValue<string>("plPaCalcID"); }
            set { SetRawValueString("plPaCalcID", "PaCalcID", value); }
        }
        //PaevID
        public string PaevID
        {
            get { return GetRawValue<string>("plPaevID"); }
            set { SetRawValueString("plPaevID", "PaevID", value); }
        }
        //Code
        public string Code
        {
            get { return GetRawValue<string>("plCode"); }
            set { SetRawValueString("plCode", "Code", value); }
        }
        //Description
        public string Description
        {
            get { return GetRawValue<string>("plDescription"); }
            set { SetRawValueString("plDescription", "Description", value); }
        }
        //PaymentDate
        public DateTime? PaymentDate
        {
            get { return GetRawValue<DateTime?>("plPaymentDate"); }
            set { SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value); }
        }
        //Selected
        public Int16? Selected
        {
            // Selected is a nullable Int16. InitDefaultValues sets it to 0, and a null fails
            // CheckNull_Selected.
            get { return GetRawValue<Int16?>("plSelected"); }
            set { SetRawValueNullable<Int16>("plSelected", "Selected", value); }
        }
        #endregion //Public Properties and Methods

        #region Validation Rules
        private bool CheckNull_ID()
        {
            return ID != null;
        }
        private bool CheckNull_PaCalcID()
        {
            return PaCalcID != null;
        }
        private bool CheckNull_PaevID()
        {
            return PaevID != null;
        }
        private bool CheckNull_Code()
        {
            return Code != null;
        }
        private bool CheckNull_Description()
        {
            return Description != null;
        }
        private bool CheckNull_PaymentDate()
        {
            return PaymentDate != null;
        }
        private bool CheckNull_Selected()
        {
            return Selected != null;
        }
        private bool CheckSize_Code()
        {
            // Code here allows up to 50 characters, so a 21-character Code passes here but fails
            // the 20-character limit of the OAED event object. A null passes this check and is
            // reported by the not-null rule.
            return Code == null || Code.Length <= 50;
        }
        private bool CheckSize_Description()
        {
            return Description == null || Description.Length <= 100;
        }
        #endregion //Validation Rules

        protected override List<slRule> CreateRules()
        {
            // The rules are appended to the base list, so inherited checks remain. Code and
            // Description each have both a null rule and a size rule.
            List<slRule> list = base.CreateRules();
            //ID: not null
            list.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            //PaCalcID: not null
            list.Add(new SimpleRule("PaCalcID", "PaCalcID cannot be null", CheckNull_PaCalcID));
            //PaevID: not null
            list.Add(new SimpleRule("PaevID", "Payroll event cannot be null", CheckNull_PaevID));
            //Code: not null
            list.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            //Description: not null
            list.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
            //PaymentDate: not null
            list.Add(new SimpleRule("PaymentDate", "Payment date cannot be null", CheckNull_PaymentDate));
            //Selected: not null
            list.Add(new SimpleRule("Selected", "Selected cannot be null", CheckNull_Selected));
            //Code: Size
            list.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            //Description: Size
            list.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            return list;
        }

        /// <summary>
        /// Initializes the default values
        /// </summary>
        public override void InitDefaultValues()
        {
            // After this runs, ID and Selected satisfy their not-null rules. PaCalcID, PaevID,
            // Code, Description and PaymentDate still fail until they are set.
            ID = NewGuid();
            Selected = 0;
        }

        /// <summary>
        /// Returns the string form of slSys.NewGuid(). It is virtual, so a subclass can change the
        /// identifier that InitDefaultValues assigns.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
