/*
 * Wraps one DataRow of overtime data as a typed object. Each property reads and writes a column
 * named with a "pl" prefix through the slDataObject raw-value helpers, passing the property name
 * alongside the column name. CreateRules appends null and length checks to the base rule list.
 * InitDefaultValues fills the ID, the Overtime kind and the UpdateSepe flag for a new record. The
 * two decimal values pass through GetRoundedValue before they are stored.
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
    /// Overtime hours
    /// </summary>
    public class vlPayOvertimeDataObject : slDataObject
    {
        /// <summary>
        /// Binds the object to an existing row and context; this class declares no fields, so all
        /// of its state lives in that row.
        /// </summary>
        public vlPayOvertimeDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
        {
        }

        public string ID
        {
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }

        public decimal? Duration
        {
            get { return GetRawValue<decimal?>("plDuration"); }
            // The incoming value is replaced by GetRoundedValue's result, keyed by "Duration",
            // before it is written, so reading Duration back may not return exactly what was
            // assigned.
            set { value = (decimal?)GetRoundedValue(value,"Duration"); SetRawValueNullable<decimal>("plDuration", "Duration", value); }
        }

        public DateTime? StartTime
        {
            get { return GetRawValue<DateTime?>("plStartTime"); }
            set { SetRawValueNullable<DateTime>("plStartTime", "StartTime", value); }
        }

        public DateTime? EndTime
        {
            get { return GetRawValue<DateTime?>("plEndTime"); }
            set { SetRawValueNullable<DateTime>("plEndTime", "EndTime", value); }
        }

        public string SepeRes
        {
            get { return GetRawValue<string>("plSepeRes"); }
            set { SetRawValueString("plSepeRes", "SepeRes", value); }
        }

        public string Ase
        {
            get { return GetRawValue<string>("plAse"); }
            set { SetRawValueString("plAse", "Ase", value); }
        }

        public string Comments
        {
            get { return GetRawValue<string>("plComments"); }
            set { SetRawValueString("plComments", "Comments", value); }
        }

        public Int16? Cancellation
        {
            get { return GetRawValue<Int16?>("plCancellation"); }
            set { SetRawValueNullable<Int16>("plCancellation", "Cancellation", value); }
        }

        public Int16? UpdateSepe
        {
            get { return GetRawValue<Int16?>("plUpdateSepe"); }
            set { SetRawValueNullable<Int16>("plUpdateSepe", "UpdateSepe", value); }
        }

        public enum OvertimeEnum
        {
BeginS = 1, EndS = 2}

        public OvertimeEnum? Overtime
        {
            // Read through GetRawValueEnum with the enum type so the stored column value comes
            // back as an OvertimeEnum; InitDefaultValues starts it at EndS (2).
            get { return GetRawValueEnum<OvertimeEnum?>(typeof(OvertimeEnum), "plOvertime"); }
            set { SetRawValueNullable<OvertimeEnum>("plOvertime", "Overtime", value); }
        }

        public decimal? Distance
        {
            get { return GetRawValue<decimal?>("plDistance"); }
            // Distance goes through the same rounding step as Duration, keyed by "Distance".
            set { value = (decimal?)GetRoundedValue(value,"Distance"); SetRawValueNullable<decimal>("plDistance", "Distance", value); }
        }

        public DateTime? ReqDate
        {
            get { return GetRawValue<DateTime?>("plReqDate"); }
            set { SetRawValueNullable<DateTime>("plReqDate", "ReqDate", value); }
        }

        public DateTime? StartTimesec
        {
            get { return GetRawValue<DateTime?>("plStartTimesec"); }
            set { SetRawValueNullable<DateTime>("plStartTimesec", "StartTimesec", value); }
        }

        public DateTime? EndTimesec
        {
            get { return GetRawValue<DateTime?>("plEndTimesec"); }
            set { SetRawValueNullable<DateTime>("plEndTimesec", "EndTimesec", value); }
        }

        private Boolean CheckNull_ID()
        {
            return !(this.ID == null);
        }

        private Boolean CheckNull_ReqDate()
        {
            return this.ReqDate != null;
        }

        private Boolean CheckSize_Ase()
        {
            // Null passes; otherwise at most 255 characters are allowed, so a 255-character Ase
            // passes and a 256-character one fails. Comments uses the same limit.
            return (this.Ase == null) || !(this.Ase.Length > 255);
        }

        private Boolean CheckSize_Comments()
        {
            return (this.Comments == null) || !(this.Comments.Length > 255);
        }

        /// <summary>
        /// Starts from the base class's rule list and appends four rules, so base rules come first.
        /// Each SimpleRule pairs a property name and message with a check that returns true when
        /// the value is acceptable.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> result = base.CreateRules();
            result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            result.Add(new SimpleRule("ReqDate", "Requested date cannot be null", CheckNull_ReqDate));
            result.Add(new SimpleRule("Ase", "Ase exceeds the maximum length assigned", CheckSize_Ase));
            result.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", CheckSize_Comments));
            return result;
        }

        /// <summary>
        /// Sets only three values. ReqDate is left null, so CheckNull_ReqDate fails until a caller
        /// assigns it.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = NewGuid();
            this.Overtime = OvertimeEnum.EndS;
            this.UpdateSepe = 1;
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
