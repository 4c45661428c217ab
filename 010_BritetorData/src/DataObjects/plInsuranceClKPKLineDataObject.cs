/*
 * Wraps one row as a line linking an insurance class (InasID) to a coverage code number, held both
 * as CcncID and as its code text, plus a coverage value saying whom it applies to. Properties read
 * and write their columns through the slDataObject base. Every field has a null rule, and CcncCode
 * also has a 10-character limit. InitDefaultValues fills ID and sets coverage to Both, so InasID,
 * CcncID and CcncCode must still be assigned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
namespace Britetor.Data.DataObjects {
    public class plInsuranceClKPKLineDataObject : slDataObject {
        public plInsuranceClKPKLineDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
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
        public string InasID {
            get {
                return this.GetRawValue<string>("plInasID");
            }
            set {
                this.SetRawValueString("plInasID", "InasID", value);
            }
        }
        public string CcncID {
            get {
                return this.GetRawValue<string>("plCcncID");
            }
            set {
                this.SetRawValueString("plCcncID", "CcncID", value);
            }
        }
        /// <summary>
        /// No rule here checks that CcncCode matches CcncID; each is validated only on its own.
        /// </summary>
        public string CcncCode {
            get {
                return this.GetRawValue<string>("plCcncCode");
            }
            set {
                this.SetRawValueString("plCcncCode", "CcncCode", value);
            }
        }
        public Nullable<InsClassCoverageEnum> InsClassCoverage {
            get {
                return this.GetRawValueEnum<Nullable<InsClassCoverageEnum>>(typeof(InsClassCoverageEnum), "plInsClassCoverage");
            }
            set {
                this.SetRawValueNullable<InsClassCoverageEnum>("plInsClassCoverage", "InsClassCoverage", value);
            }
        }
        private bool CheckNull_ID() {
            return (ID != null);
        }
        private bool CheckNull_InasID() {
            return (InasID != null);
        }
        private bool CheckNull_CcncID() {
            return (CcncID != null);
        }
        private bool CheckNull_CcncCode() {
            return (CcncCode != null);
        }
        private bool CheckNull_InsClassCoverage() {
            return (InsClassCoverage != null);
        }
        /// <summary>
        /// CcncCode is checked by two rules: null fails only the null rule, a 12-character code
        /// fails only this one, and 10 characters passes both.
        /// </summary>
        private bool CheckSize_CcncCode() {
            return ((CcncCode == null) 
                        || (CcncCode.Length <= 10));
        }
        /// <summary>
        /// Six rules are added, two of them reporting against CcncCode.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> result = base.CreateRules();
            result.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            result.Add(new SimpleRule("InasID", "Insurance class cannot be null", new SimpleRuleDelegate(CheckNull_InasID)));
            result.Add(new SimpleRule("CcncID", "Coverage code number cannot be null", new SimpleRuleDelegate(CheckNull_CcncID)));
            result.Add(new SimpleRule("CcncCode", "Coverage code number code cannot be null", new SimpleRuleDelegate(CheckNull_CcncCode)));
            result.Add(new SimpleRule("InsClassCoverage", "Coverage cannot be null", new SimpleRuleDelegate(CheckNull_InsClassCoverage)));
            result.Add(new SimpleRule("CcncCode", "CcncCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CcncCode)));
            return result;
        }
        /// <summary>
        /// Defaulting to Both means the InsClassCoverage null rule already passes for a new object.
        /// </summary>
        public override void InitDefaultValues() {
            ID = this.NewGuid();
            InsClassCoverage = InsClassCoverageEnum.Both;
        }
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
        /// <summary>
        /// Explicit values 1 to 3, with Both as 3; no member is 0.
        /// </summary>
        public enum InsClassCoverageEnum {
            Employee = 1,
            Employer = 2,
            Both = 3,
        }
    }
}
