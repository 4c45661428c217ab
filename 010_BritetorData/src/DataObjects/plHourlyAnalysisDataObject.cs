/*
 * Wraps one row as a typed record for a time span within a daily analysis: from and to times, a
 * duration, a next-step status and several short flags. Properties read their columns through the
 * slDataObject base and write with both the column and property names. CreateRules adds required
 * checks for ID, DanlID and RevNum and a 100-character limit on Description. InitDefaultValues
 * sets ID to a new GUID string and RevNum to 1, leaving DanlID to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
namespace Britetor.Data.DataObjects {
    public class plHourlyAnalysisDataObject : slDataObject {
        public plHourlyAnalysisDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext) {
        }
        public string ID {
            get {
                return this.GetRawValue<string>("plID");
            }
            set {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        public string Description {
            get {
                return this.GetRawValue<string>("plDescription");
            }
            set {
                this.SetRawValueString("plDescription", "Description", value);
            }
        }
        public string DanlID {
            get {
                return this.GetRawValue<string>("plDanlID");
            }
            set {
                this.SetRawValueString("plDanlID", "DanlID", value);
            }
        }
        /// <summary>
        /// FromTime, ToTime and Duration are stored independently; nothing here derives Duration
        /// from the other two or checks that ToTime follows FromTime.
        /// </summary>
        public Nullable<System.DateTime> FromTime {
            get {
                return this.GetRawValue<Nullable<System.DateTime>>("plFromTime");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plFromTime", "FromTime", value);
            }
        }
        public Nullable<System.DateTime> ToTime {
            get {
                return this.GetRawValue<Nullable<System.DateTime>>("plToTime");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plToTime", "ToTime", value);
            }
        }
        public Nullable<System.DateTime> Duration {
            get {
                return this.GetRawValue<Nullable<System.DateTime>>("plDuration");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plDuration", "Duration", value);
            }
        }
        public string WadeID {
            get {
                return this.GetRawValue<string>("plWadeID");
            }
            set {
                this.SetRawValueString("plWadeID", "WadeID", value);
            }
        }
        /// <summary>
        /// Read via GetRawValueEnum with the NextStepEnum type and written via SetRawValueNullable,
        /// so the status may also be null.
        /// </summary>
        public Nullable<NextStepEnum> NextStep {
            get {
                return this.GetRawValueEnum<Nullable<NextStepEnum>>(typeof(NextStepEnum), "plNextStep");
            }
            set {
                this.SetRawValueNullable<NextStepEnum>("plNextStep", "NextStep", value);
            }
        }
        /// <summary>
        /// Posted and the flags below are nullable shorts with no rules or defaults, so a new
        /// object leaves them null.
        /// </summary>
        public Nullable<short> Posted {
            get {
                return this.GetRawValue<Nullable<short>>("plPosted");
            }
            set {
                this.SetRawValueNullable<short>("plPosted", "Posted", value);
            }
        }
        public Nullable<int> RevNum {
            get {
                return this.GetRawValue<Nullable<int>>("plRevNum");
            }
            set {
                this.SetRawValueNullable<int>("plRevNum", "RevNum", value);
            }
        }
        /// <summary>
        /// The column name here is IsOvertime, without the pl prefix used by every other column in
        /// this class; the getter and setter must keep the same string or they would address
        /// different columns.
        /// </summary>
        public Nullable<short> Overtime {
            get {
                return this.GetRawValue<Nullable<short>>("IsOvertime");
            }
            set {
                this.SetRawValueNullable<short>("IsOvertime", "Overtime", value);
            }
        }
        public Nullable<short> IsAddWork {
            get {
                return this.GetRawValue<Nullable<short>>("plIsAddWork");
            }
            set {
                this.SetRawValueNullable<short>("plIsAddWork", "IsAddWork", value);
            }
        }
        public Nullable<short> IsSecondPart {
            get {
                return this.GetRawValue<Nullable<short>>("plIsSecondPart");
            }
            set {
                this.SetRawValueNullable<short>("plIsSecondPart", "IsSecondPart", value);
            }
        }
        public Nullable<short> IsOverWork {
            get {
                return this.GetRawValue<Nullable<short>>("plIsOverWork");
            }
            set {
                this.SetRawValueNullable<short>("plIsOverWork", "IsOverWork", value);
            }
        }
        private bool CheckNull_ID() {
            return (ID != null);
        }
        /// <summary>
        /// DanlID has no default, so a new object fails this rule until DanlID is assigned.
        /// </summary>
        private bool CheckNull_DanlID() {
            return (DanlID != null);
        }
        private bool CheckNull_RevNum() {
            return (RevNum != null);
        }
        /// <summary>
        /// Null passes; 100 characters passes and 101 fails.
        /// </summary>
        private bool CheckSize_Description() {
            return ((Description == null) 
                        || (Description.Length <= 100));
        }
        /// <summary>
        /// Builds on the inherited rules, adding three presence checks and one length check.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> result = base.CreateRules();
            result.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            result.Add(new SimpleRule("DanlID", "Daily Analysis cannot be null", new SimpleRuleDelegate(CheckNull_DanlID)));
            result.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
            result.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
            return result;
        }
        /// <summary>
        /// RevNum starts at 1; DanlID is not set here.
        /// </summary>
        public override void InitDefaultValues() {
            ID = this.NewGuid();
            RevNum = 1;
        }
        /// <summary>
        /// Virtual so a subclass can change how InitDefaultValues obtains its ID.
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
        /// <summary>
        /// Each member has an explicit value starting at 1, so no member is 0.
        /// </summary>
        public enum NextStepEnum {
            Paid = 1,
            NotPaid = 2,
            Pending = 3,
        }
    }
}
