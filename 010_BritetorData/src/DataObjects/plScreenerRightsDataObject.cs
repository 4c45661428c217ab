/*
 * Maps a screener-rights row, which pairs a ScreenID with optional CompID and UserID strings, onto
 * typed properties over "pl"-prefixed columns. CreateRules requires only ID and ScreenID to be
 * non-null, and InitDefaultValues fills ID from the overridable NewGuid.
 */
using System;
namespace Britetor.Data.DataObjects {
    public class plScreenerRightsDataObject : DalreTix.Base.DataObjects.slDataObject {
        public plScreenerRightsDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext)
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

        /// <summary>
        /// CompID and UserID carry no rules, so either may be null or any length.
        /// </summary>
        public string CompID {
            get {
                return this.GetRawValue<System.String>("plCompID");
            }
            set {
                SetRawValueString("plCompID", "CompID", value);
            }
        }

        public string UserID {
            get {
                return this.GetRawValue<System.String>("plUserID");
            }
            set {
                SetRawValueString("plUserID", "UserID", value);
            }
        }

        public string ScreenID {
            get {
                return this.GetRawValue<System.String>("plScreenID");
            }
            set {
                SetRawValueString("plScreenID", "ScreenID", value);
            }
        }

        private bool CheckNull_ID() {
            return ID != null;
        }
        private bool CheckNull_ScreenID() {
            return ScreenID != null;
        }

        /// <summary>
        /// Base rules come first. The two added rules have no matching length checks, so any
        /// non-null ID or ScreenID string passes.
        /// </summary>
        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            var __rules = base.CreateRules();
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ScreenID", "Screener ID cannot be null", CheckNull_ScreenID));
            return __rules;
        }

        /// <summary>
        /// ScreenID is required but gets no default, so it must be set before its rule is met.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = NewGuid();
        }

        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
