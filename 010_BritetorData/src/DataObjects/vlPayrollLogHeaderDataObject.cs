/*
 * Wraps one DataRow of a payroll log header as a typed object, mapping each of its thirteen
 * properties to a "pl"-prefixed column through the slDataObject raw-value helpers. CreateRules
 * requires eight of those values to be non-null, while Attempt, PatyID, PaprID, PaleID and
 * PaymentDate are left unchecked. InitDefaultValues fills only the ID, so a new record must
 * receive its other required values from the caller.
 */
namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Transactions;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;

    /// <summary>
    /// Payroll log header and footer
    /// </summary>
    public class vlPayrollLogHeaderDataObject : slDataObject
    {
        /// <summary>
        /// Binds the object to an existing row and context; this class declares no fields, so all
        /// of its state lives in that row.
        /// </summary>
        public vlPayrollLogHeaderDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
        {
        }

        public string ID
        {
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }

        /// <summary>
        /// Values stored in plSubsystem: PayrollCalc 1, Absence 2, Upload 3. A stored 2, for
        /// example, reads back as Absence.
        /// </summary>
        public enum SubsystemEnum
        {
PayrollCalc = 1, Absence = 2, Upload = 3}

        public SubsystemEnum? Subsystem
        {
            // GetRawValueEnum is given the enum type so the column value comes back as a
            // SubsystemEnum. No default is set, so the Subsystem null rule fails until a caller
            // assigns one.
            get { return GetRawValueEnum<SubsystemEnum?>(typeof(SubsystemEnum), "plSubsystem"); }
            set { SetRawValueNullable<SubsystemEnum>("plSubsystem", "Subsystem", value); }
        }

        public string EmplID
        {
            get { return GetRawValue<string>("plEmplID"); }
            set { SetRawValueString("plEmplID", "EmplID", value); }
        }

        public string PersID
        {
            get { return GetRawValue<string>("plPersID"); }
            set { SetRawValueString("plPersID", "PersID", value); }
        }

        public string PeriID
        {
            get { return GetRawValue<string>("plPeriID"); }
            set { SetRawValueString("plPeriID", "PeriID", value); }
        }

        /// <summary>
        /// Attempt has no null rule in this class, unlike in vlPayrollCalcParamsDataObject, and
        /// InitDefaultValues does not set it.
        /// </summary>
        public Int16? Attempt
        {
            get { return GetRawValue<Int16?>("plAttempt"); }
            set { SetRawValueNullable<Int16>("plAttempt", "Attempt", value); }
        }

        /// <summary>
        /// ProcessNum is the only Int32 column here, and it is required by CheckNull_ProcessNum.
        /// </summary>
        public Int32? ProcessNum
        {
            get { return GetRawValue<Int32?>("plProcessNum"); }
            set { SetRawValueNullable<Int32>("plProcessNum", "ProcessNum", value); }
        }

        public string CoctID
        {
            get { return GetRawValue<string>("plCoctID"); }
            set { SetRawValueString("plCoctID", "CoctID", value); }
        }

        public string PatyID
        {
            get { return GetRawValue<string>("plPatyID"); }
            set { SetRawValueString("plPatyID", "PatyID", value); }
        }

        public string PaprID
        {
            get { return GetRawValue<string>("plPaprID"); }
            set { SetRawValueString("plPaprID", "PaprID", value); }
        }

        public string PaleID
        {
            get { return GetRawValue<string>("plPaleID"); }
            set { SetRawValueString("plPaleID", "PaleID", value); }
        }

        public DateTime? PaymentDate
        {
            get { return GetRawValue<DateTime?>("plPaymentDate"); }
            set { SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value); }
        }

        /// <summary>
        /// Period is a string column separate from PeriID; each carries its own null rule.
        /// </summary>
        public string Period
        {
            get { return GetRawValue<string>("plPeriod"); }
            set { SetRawValueString("plPeriod", "Period", value); }
        }

        private Boolean CheckNull_ID()
        {
            return !(this.ID == null);
        }

        /// <summary>
        /// Returns true once any SubsystemEnum value is set; which value is not checked.
        /// </summary>
        private Boolean CheckNull_Subsystem()
        {
            return this.Subsystem != null;
        }

        private Boolean CheckNull_EmplID()
        {
            return !(this.EmplID == null);
        }

        private Boolean CheckNull_PersID()
        {
            return !(this.PersID == null);
        }

        private Boolean CheckNull_PeriID()
        {
            return !(this.PeriID == null);
        }

        private Boolean CheckNull_ProcessNum()
        {
            return this.ProcessNum != null;
        }

        private Boolean CheckNull_CoctID()
        {
            return !(this.CoctID == null);
        }

        private Boolean CheckNull_Period()
        {
            return !(this.Period == null);
        }

        /// <summary>
        /// Appends eight null rules to the base list, so base rules come first. No length limits
        /// are enforced for any string column in this class.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> result = base.CreateRules();
            result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            result.Add(new SimpleRule("Subsystem", "Subsystem cannot be null", CheckNull_Subsystem));
            result.Add(new SimpleRule("EmplID", "Employment cannot be null", CheckNull_EmplID));
            result.Add(new SimpleRule("PersID", "Person cannot be null", CheckNull_PersID));
            result.Add(new SimpleRule("PeriID", "Period cannot be null", CheckNull_PeriID));
            result.Add(new SimpleRule("ProcessNum", "Process number cannot be null", CheckNull_ProcessNum));
            result.Add(new SimpleRule("CoctID", "Contract cannot be null", CheckNull_CoctID));
            result.Add(new SimpleRule("Period", "Period cannot be null", CheckNull_Period));
            return result;
        }

        /// <summary>
        /// Only ID is filled. Subsystem, EmplID, PersID, PeriID, ProcessNum, CoctID and Period each
        /// fail their null rule until a caller sets them.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = NewGuid();
        }

        /// <summary>
        /// Virtual so a subclass can supply another ID string; the default converts slSys.NewGuid()
        /// to its string form.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
