/*
 * Maps a screener row onto typed properties and exposes two child collections, Rights and
 * LayoutDefinition. Each collection is built on first read and linked to this object through a
 * relation name and the shared data object context. The slTypedCollectionAttribute on each
 * property names the element type. CreateRules requires ID, Code, Reserved, RevNum, ApenID and
 * IsPeriodic to be non-null and caps Code at 15 and Description at 100 characters.
 * InitDefaultValues seeds all of these except Code and ApenID.
 */
using System;
namespace Britetor.Data.DataObjects {
    public class plScreenersDataObject : DalreTix.Base.DataObjects.slDataObject {
        /// <summary>
        /// Backing fields for the child collections; each stays null until its property is first
        /// read.
        /// </summary>
        private plScreenerRightsCollection _Rights;
        private plAppEntLDefCollection _LayoutDefinition;

        public plScreenersDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext)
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
        /// Short flag stored as a nullable Int16; InitDefaultValues sets it to 0, and IsPeriodic is
        /// handled the same way.
        /// </summary>
        public System.Nullable<short> Reserved {
            get {
                return this.GetRawValue<System.Nullable<short>>("plReserved");
            }
            set {
                SetRawValueNullable<System.Int16>("plReserved", "Reserved", value);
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

        public string ApenID {
            get {
                return this.GetRawValue<System.String>("plApenID");
            }
            set {
                SetRawValueString("plApenID", "ApenID", value);
            }
        }

        public System.Nullable<short> IsPeriodic {
            get {
                return this.GetRawValue<System.Nullable<short>>("plIsPeriodic");
            }
            set {
                SetRawValueNullable<System.Int16>("plIsPeriodic", "IsPeriodic", value);
            }
        }

        /// <summary>
        /// On first read the collection is created and given this object as parent, the relation
        /// name and this object's context. Those values are set only once, and every later read
        /// returns the same cached instance.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plScreenerRightsDataObject))]
        public plScreenerRightsCollection Rights {
            get {
                if (_Rights == null) {
                    _Rights = new plScreenerRightsCollection();
                    _Rights.ParentObject = this;
                    _Rights.RelationName = "plScreenersplIDToplScreenerRightsplScreenIDRel";
                    _Rights.DataObjectContext = this.DataObjectContext;
                }
                return _Rights;
            }
        }

        /// <summary>
        /// Follows the same lazy pattern as Rights but uses its own relation name; the attribute
        /// names plAppEntLDefDataObject as the element type.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plAppEntLDefDataObject))]
        public plAppEntLDefCollection LayoutDefinition {
            get {
                if (_LayoutDefinition == null) {
                    _LayoutDefinition = new plAppEntLDefCollection();
                    _LayoutDefinition.ParentObject = this;
                    _LayoutDefinition.RelationName = "plScreenersplIDToplAppEntLDefplScreenIDRel";
                    _LayoutDefinition.DataObjectContext = this.DataObjectContext;
                }
                return _LayoutDefinition;
            }
        }

        private bool CheckNull_ID() {
            return ID != null;
        }
        private bool CheckNull_Code() {
            return Code != null;
        }
        private bool CheckNull_Reserved() {
            return Reserved!= null;
        }
        private bool CheckNull_RevNum() {
            return RevNum != null;
        }
        private bool CheckNull_ApenID() {
            return ApenID != null;
        }
        private bool CheckNull_IsPeriodic() {
            return IsPeriodic!= null;
        }
        /// <summary>
        /// A null Code fails only the null rule, because this size check lets null through. A
        /// 16-character Code fails only this check.
        /// </summary>
        private bool CheckSize_Code() {
            return Code == null || Code.Length <= 15;
        }
        private bool CheckSize_Description() {
            return Description == null || Description.Length <= 100;
        }

        /// <summary>
        /// Code is registered twice, once for null and once for length, so one property can report
        /// either of two messages.
        /// </summary>
        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            var __rules = base.CreateRules();
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ApenID", "Application entity cannot be null", CheckNull_ApenID));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("IsPeriodic", "Is periodic cannot be null", CheckNull_IsPeriodic));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            return __rules;
        }

        /// <summary>
        /// Sets ID, RevNum 1, Reserved 0 and IsPeriodic 0, which meets four of the six null rules;
        /// Code and ApenID stay unset until a caller fills them.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = NewGuid();
            this.RevNum = 1;
            this.Reserved = 0;
            this.IsPeriodic = 0;
        }

        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
