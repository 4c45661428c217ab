/*
 * Maps a row of a typed lookup table onto "pl"-prefixed columns: a code, a description, a revision
 * number and a TableType drawn from a nested enum. TableType is read through GetRawValueEnum with
 * the enum's type. The rules require all five properties to be non-null and cap Code at 15 and
 * Description at 255 characters. InitDefaultValues supplies only ID and RevNum.
 */
using System;
namespace Britetor.Data.DataObjects {
    public class plSepeTablesDataObject : DalreTix.Base.DataObjects.slDataObject {
        public plSepeTablesDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext)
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

        /// <summary>
        /// The getter passes typeof(TableTypeEnum) so the base can turn the raw column value into
        /// the enum, and the setter writes the nullable enum back.
        /// </summary>
        public System.Nullable<TableTypeEnum> TableType {
            get {
                return this.GetRawValueEnum<System.Nullable<TableTypeEnum>>(typeof(TableTypeEnum), "plTableType");
            }
            set {
                SetRawValueNullable<TableTypeEnum>("plTableType", "TableType", value);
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

        /// <summary>
        /// Each member has an explicit number from 1 to 14. Reordering the declarations changes
        /// nothing, but renumbering a member changes which member a given value maps to. No member
        /// is 0, which is the value of default(TableTypeEnum).
        /// </summary>
        public enum TableTypeEnum {
            SepeList = 1,
            SepeOaed = 2,
            SepeResPermit = 3,
            SepeSpeciality = 4,
            SepeEduLevel = 5,
            SepeLanguage = 6,
            SepeProgramOaed = 7,
            SepeIdentity = 8,
            SepeEduAgency = 9,
            SepeSubArea = 10,
            SepeSubjGroup = 11,
            SepeNat = 12,
            SepeAct = 13,
            SepeResOver = 14,
        }

        private bool CheckNull_ID() {
            return ID != null;
        }
        private bool CheckNull_Code() {
            return Code != null;
        }
        private bool CheckNull_Description() {
            return Description != null;
        }
        private bool CheckNull_TableType() {
            return TableType != null;
        }
        private bool CheckNull_RevNum() {
            return RevNum != null;
        }
        private bool CheckSize_Code() {
            return Code == null || Code.Length <= 15;
        }
        /// <summary>
        /// Description is both required and capped at 255 characters. An empty string passes both
        /// checks, while null fails only the null check.
        /// </summary>
        private bool CheckSize_Description() {
            return Description == null || Description.Length <= 255;
        }

        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            var __rules = base.CreateRules();
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description cannot be null", CheckNull_Description));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("TableType", "Sepe table type cannot be null", CheckNull_TableType));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            return __rules;
        }

        /// <summary>
        /// Code, Description and TableType get no default, so a new object fails those three null
        /// rules until they are set.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = NewGuid();
            this.RevNum = 1;
        }

        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
