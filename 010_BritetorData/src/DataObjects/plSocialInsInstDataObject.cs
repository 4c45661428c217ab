/*
 * Maps an institution row onto "pl"-prefixed columns: a code, a description, a revision number, a
 * Reserved flag, an InstType from a nested enum and an optional FipaID string. InstType is read
 * through GetRawValueEnum. The rules require ID, Code, RevNum, Reserved and InstType to be
 * non-null and cap Code at 15 and Description at 100 characters. InitDefaultValues seeds ID,
 * RevNum and Reserved.
 */
using System;
namespace Britetor.Data.DataObjects {
    public class plSocialInsInstDataObject : DalreTix.Base.DataObjects.slDataObject {
        public plSocialInsInstDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext)
                : base(row, dataObjectContext) {
        }

        public string ID {
            get {
                return this.GetRawValue<System.String>("plID");
            }
            set {
                SetRawValueString("plID", "ID", value);
            }
        }

        public string Code {
            get {
                return this.GetRawValue<System.String>("plCode");
            }
            set {
                SetRawValueString("plCode", "Code", value);
            }
        }

        public string Description {
            get {
                return this.GetRawValue<System.String>("plDescription");
            }
            set {
                SetRawValueString("plDescription", "Description", value);
            }
        }

        public System.Nullable<int> RevNum {
            get {
                return this.GetRawValue<System.Nullable<int>>("plRevNum");
            }
            set {
                SetRawValueNullable<System.Int32>("plRevNum", "RevNum", value);
            }
        }

        public System.Nullable<short> Reserved {
            get {
                return this.GetRawValue<System.Nullable<short>>("plReserved");
            }
            set {
                SetRawValueNullable<System.Int16>("plReserved", "Reserved", value);
            }
        }

        /// <summary>
        /// The getter converts the raw column value through GetRawValueEnum with
        /// typeof(InstTypeEnum), and the setter writes the nullable enum back with
        /// SetRawValueNullable.
        /// </summary>
        public System.Nullable<InstTypeEnum> InstType {
            get {
                return this.GetRawValueEnum<System.Nullable<InstTypeEnum>>(typeof(InstTypeEnum), "plInstType");
            }
            set {
                SetRawValueNullable<InstTypeEnum>("plInstType", "InstType", value);
            }
        }

        /// <summary>
        /// FipaID has no rule, so null and any length pass.
        /// </summary>
        public string FipaID {
            get {
                return this.GetRawValue<System.String>("plFipaID");
            }
            set {
                SetRawValueString("plFipaID", "FipaID", value);
            }
        }

        /// <summary>
        /// The values are explicit and not in declaration order: 1 to 19, then Other at 99, then
        /// EDOEAPNew at 20. Any lookup by number must use these values, not positions. No member is
        /// 0, which is the default of the enum type.
        /// </summary>
        public enum InstTypeEnum {
            Ika = 1,
            EtaaEngSect = 2,
            EtaaHealthSect = 3,
            EtaaLawSect = 4,
            TeaitCommSect = 5,
            TeaitPharma = 6,
            TeaitChem = 7,
            TeaitFood = 8,
            TeaitDrink = 9,
            EteapepOil = 10,
            TeaEapaeSe = 11,
            TeaitTourist = 12,
            TeaitPrivateEduc = 13,
            TapitPharma = 14,
            TapitPrivate = 15,
            NAT = 16,
            EtapMME = 17,
            EDOEAP = 18,
            MTPY = 19,
            Other = 99,
            EDOEAPNew = 20,
        }

        private bool CheckNull_ID() {
            return ID != null;
        }
        private bool CheckNull_Code() {
            return Code != null;
        }
        private bool CheckNull_RevNum() {
            return RevNum != null;
        }
        private bool CheckNull_Reserved() {
            return Reserved!= null;
        }
        private bool CheckNull_InstType() {
            return InstType != null;
        }
        private bool CheckSize_Code() {
            return Code == null || Code.Length <= 15;
        }
        /// <summary>
        /// Description may be null here, and only lengths above 100 fail, so 100 characters pass
        /// and 101 fail.
        /// </summary>
        private bool CheckSize_Description() {
            return Description == null || Description.Length <= 100;
        }

        /// <summary>
        /// Base rules come first; Code is checked twice, once for null and once for length.
        /// </summary>
        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            var __rules = base.CreateRules();
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("InstType", "Type cannot be null", CheckNull_InstType));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            return __rules;
        }

        /// <summary>
        /// InstType gets no default, so a new object fails its null rule until a caller picks a
        /// type.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = NewGuid();
            this.RevNum = 1;
            this.Reserved = 0;
        }

        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
