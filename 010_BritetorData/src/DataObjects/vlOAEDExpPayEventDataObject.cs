/*
 * Wraps one DataRow as a payroll-event line that belongs to an export-parameters record. Each
 * property reads and writes its own "pl"-prefixed column through the base class's raw-value
 * helpers. CreateRules attaches the not-null and length checks, which are written as private
 * predicate methods. InitDefaultValues fills in the identifier and the selection flag for a new
 * row. The plOAEDExpID column is the key that the parent export-parameters object names in its
 * PayrollEvents relation.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base;
using System;
using System.Collections.Generic;
using System.Data;

namespace Britetor.Data.DataObjects
{
    public class vlOAEDExpPayEventDataObject : slDataObject
    {
        #region Constructors
        /// <summary>
        /// Every property below reads and writes this row through the base class, so the object
        /// holds no field of its own.
        /// </summary>
        public vlOAEDExpPayEventDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }
        #endregion //Constructors

        #region Public Properties and Methods
        //ID
        public string ID
        {
            // The getter reads the "plID" column by name. The setter passes both the column name
            // and the property name "ID" to the base helper. Every other property follows this
            // same pair.
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }
        //OAEDExpID
        public string OAEDExpID
        {
            get { return GetRawValue<string>("plOAEDExpID"); }
            set { SetRawValueString("plOAEDExpID", "OAEDExpID", value); }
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
            // The nullable setter accepts null. A null here is caught only when the rules run,
            // through CheckNull_PaymentDate, not at assignment.
            get { return GetRawValue<DateTime?>("plPaymentDate"); }
            set { SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value); }
        }
        //Selected
        public Int16? Selected
        {
            get { return GetRawValue<Int16?>("plSelected"); }
            set { SetRawValueNullable<Int16>("plSelected", "Selected", value); }
        }
        #endregion //Public Properties and Methods

        #region Validation Rules
        private bool CheckNull_ID()
        {
            return ID != null;
        }
        private bool CheckNull_OAEDExpID()
        {
            return OAEDExpID != null;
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
            // A null Code passes this check, so a missing Code is reported once, by the not-null
            // rule, and not again as too long. For example, a Code of 20 characters passes and one
            // of 21 fails.
            return Code == null || Code.Length <= 20;
        }
        private bool CheckSize_Description()
        {
            return Description == null || Description.Length <= 100;
        }
        #endregion //Validation Rules

        protected override List<slRule> CreateRules()
        {
            // The list starts from the base rules, so inherited checks stay in place and the rules
            // below are added after them. Code and Description each get two separate rules, one
            // for null and one for size.
            List<slRule> list = base.CreateRules();
            //ID: not null
            list.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            //OAEDExpID: not null
            list.Add(new SimpleRule("OAEDExpID", "OAEDExpID cannot be null", CheckNull_OAEDExpID));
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
            // A new row gets a fresh identifier from the overridable NewGuid, and Selected is set
            // to 0. Both of their not-null rules then pass straight away. OAEDExpID, PaevID, Code,
            // Description and PaymentDate still fail until the caller sets them.
            ID = NewGuid();
            Selected = 0;
        }

        /// <summary>
        /// Returns the string form of slSys.NewGuid(). The method is virtual, so a subclass can
        /// supply a different identifier for InitDefaultValues to use.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
