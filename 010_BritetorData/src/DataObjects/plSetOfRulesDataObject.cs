/*
 * Maps a rule-set row with a code, description, comment, revision number and Reserved flag, and
 * exposes its member rules as a child collection. That collection is created on first read and
 * linked to this object by a relation name and the shared context. The rules make ID, RevNum,
 * Code, Comment and Reserved non-null, with length caps of 50 for Code, 100 for Description and
 * 255 for Comment. InitDefaultValues fills ID, RevNum and Reserved, leaving Code and Comment to
 * the caller.
 */
using System;
namespace Britetor.Data.DataObjects {
    public class plSetOfRulesDataObject : DalreTix.Base.DataObjects.slDataObject {
        /// <summary>
        /// Backing field for Rules; it stays null until the property is first read.
        /// </summary>
        private plRulesInSetCollection _Rules;

        public plSetOfRulesDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext)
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

        public System.Nullable<int> RevNum {
            get {
                return this.GetRawValue<System.Nullable<int>>("plRevNum");
            }
            set {
                SetRawValueNullable<System.Int32>("plRevNum", "RevNum", value);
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
        /// Comment is required, unlike Description, which has only a length cap.
        /// </summary>
        public string Comment {
            get {
                return this.GetRawValue<System.String>("plComment");
            }
            set {
                SetRawValueString("plComment", "Comment", value);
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
        /// On first read the collection gets this object as parent, the relation name and this
        /// object's context; every later read returns that cached instance.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plRulesInSetDataObject))]
        public plRulesInSetCollection Rules {
            get {
                if (_Rules == null) {
                    _Rules = new plRulesInSetCollection();
                    _Rules.ParentObject = this;
                    _Rules.RelationName = "plSetOfRulesplIDToplRulesInSetplSofrIDRel";
                    _Rules.DataObjectContext = this.DataObjectContext;
                }
                return _Rules;
            }
        }

        private bool CheckNull_ID() {
            return ID != null;
        }
        private bool CheckNull_RevNum() {
            return RevNum != null;
        }
        private bool CheckNull_Code() {
            return Code != null;
        }
        private bool CheckNull_Comment() {
            return Comment != null;
        }
        private bool CheckNull_Reserved() {
            return Reserved!= null;
        }
        /// <summary>
        /// Code here allows 50 characters, not the 15 used in the other code tables. A null Code
        /// passes this check and is caught by CheckNull_Code instead.
        /// </summary>
        private bool CheckSize_Code() {
            return Code == null || Code.Length <= 50;
        }
        private bool CheckSize_Description() {
            return Description == null || Description.Length <= 100;
        }
        private bool CheckSize_Comment() {
            return Comment == null || Comment.Length <= 255;
        }

        /// <summary>
        /// Base rules come first, then five null rules followed by three length rules; Code and
        /// Comment each appear twice.
        /// </summary>
        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            var __rules = base.CreateRules();
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Comment", "Comment cannot be null", CheckNull_Comment));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Comment", "Comment exceeds the maximum length assigned", CheckSize_Comment));
            return __rules;
        }

        /// <summary>
        /// A new object starts with RevNum 1 and Reserved 0. Code and Comment stay null and fail
        /// their rules until they are set.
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
