/*
 * Wraps one row as an insurance class header with a code, description and type, and gives access
 * to two child collections of plInsuranceClKPKLineDataObject and plInsuranceCLSciiDataObject
 * items. Each collection is built on first read and cached in its own field, with this object as
 * parent, its own relation name and the shared DataObjectContext. CreateRules adds required checks
 * for ID, RevNum, Code and InClType plus length limits on Code and Description. InitDefaultValues
 * sets only ID and RevNum, so Code and InClType must be assigned before the rules pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
namespace Britetor.Data.DataObjects {
    public class plInsuranceClassDataObject : slDataObject {
        /// <summary>
        /// Backing fields for the two child collections; each stays null until its property is
        /// first read.
        /// </summary>
        private plInsuranceClKPKLineCollection _InsuranceCLKPK;
        private plInsuranceCLSciiCollection _InsuranceCLSc;
        public plInsuranceClassDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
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
        public Nullable<int> RevNum {
            get {
                return this.GetRawValue<Nullable<int>>("plRevNum");
            }
            set {
                this.SetRawValueNullable<int>("plRevNum", "RevNum", value);
            }
        }
        public string Code {
            get {
                return this.GetRawValue<string>("plCode");
            }
            set {
                this.SetRawValueString("plCode", "Code", value);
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
        public Nullable<InClTypeEnum> InClType {
            get {
                return this.GetRawValueEnum<Nullable<InClTypeEnum>>(typeof(InClTypeEnum), "plInClType");
            }
            set {
                this.SetRawValueNullable<InClTypeEnum>("plInClType", "InClType", value);
            }
        }
        /// <summary>
        /// The first read creates the collection and sets its parent, relation name and context;
        /// later reads return that same instance.
        /// </summary>
        [slTypedCollectionAttribute(typeof(plInsuranceClKPKLineDataObject))]
        public plInsuranceClKPKLineCollection InsuranceCLKPK {
            get {
                if ((this._InsuranceCLKPK == null)) {
                    this._InsuranceCLKPK = new plInsuranceClKPKLineCollection();
                    this._InsuranceCLKPK.ParentObject = this;
                    this._InsuranceCLKPK.RelationName = "plInsuranceClassplIDToplInsuranceClKPKLineplInasIDRel";
                    this._InsuranceCLKPK.DataObjectContext = this.DataObjectContext;
                }
                return this._InsuranceCLKPK;
            }
        }
        /// <summary>
        /// Built the same way as InsuranceCLKPK but with its own field and relation name, so the
        /// two collections are independent of each other.
        /// </summary>
        [slTypedCollectionAttribute(typeof(plInsuranceCLSciiDataObject))]
        public plInsuranceCLSciiCollection InsuranceCLSc {
            get {
                if ((this._InsuranceCLSc == null)) {
                    this._InsuranceCLSc = new plInsuranceCLSciiCollection();
                    this._InsuranceCLSc.ParentObject = this;
                    this._InsuranceCLSc.RelationName = "plInsuranceClassplIDToplInsuranceCLSciiplInasIDRel";
                    this._InsuranceCLSc.DataObjectContext = this.DataObjectContext;
                }
                return this._InsuranceCLSc;
            }
        }
        private bool CheckNull_ID() {
            return (ID != null);
        }
        private bool CheckNull_RevNum() {
            return (RevNum != null);
        }
        private bool CheckNull_Code() {
            return (Code != null);
        }
        private bool CheckNull_InClType() {
            return (InClType != null);
        }
        /// <summary>
        /// Code has both a null rule and this size rule: null fails only the null rule, 50
        /// characters passes, and 51 fails only this one.
        /// </summary>
        private bool CheckSize_Code() {
            return ((Code == null) 
                        || (Code.Length <= 50));
        }
        /// <summary>
        /// Description has no null rule, so null passes; more than 100 characters fails.
        /// </summary>
        private bool CheckSize_Description() {
            return ((Description == null) 
                        || (Description.Length <= 100));
        }
        /// <summary>
        /// Two of the added rules report against Code, one for presence and one for length.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> result = base.CreateRules();
            result.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            result.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
            result.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
            result.Add(new SimpleRule("InClType", "Type cannot be null", new SimpleRuleDelegate(CheckNull_InClType)));
            result.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
            result.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
            return result;
        }
        /// <summary>
        /// InClType gets no default, so a new class fails the type rule until one is chosen.
        /// </summary>
        public override void InitDefaultValues() {
            ID = this.NewGuid();
            RevNum = 1;
        }
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
        /// <summary>
        /// Members carry explicit values 1 through 17 with no gaps, so no member is 0.
        /// </summary>
        public enum InClTypeEnum {
            Pension = 1,
            SicknessPaymentInK = 2,
            SichnessPaymentInM = 3,
            InsuranceIKABAE = 4,
            SpecialContributions = 5,
            IkaTeamSimple = 6,
            IkaTeamBAE = 7,
            IkaEteam = 8,
            Unemployment = 9,
            MillitaryService = 10,
            DLOEM = 11,
            LPEaAE = 12,
            ELKEPE = 13,
            EKLA = 14,
            OEK = 15,
            WorkersFoundation = 16,
            OccupationalRisk = 17,
        }
    }
}
