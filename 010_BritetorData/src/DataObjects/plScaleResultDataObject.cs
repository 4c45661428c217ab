/*
 * Wraps one System.Data.DataRow as a typed object whose properties read and write columns named
 * with a "pl" prefix through the base class's raw-value helpers. Ten Dim text slots, a decimal
 * FloatValue, a StringValue and a short LineNum sit beside the ID and ScalID strings. CreateRules
 * appends to the base list a null rule for ID and ScalID and a length rule for each text slot.
 * InitDefaultValues seeds only ID, through the overridable NewGuid, so every other column keeps
 * whatever the row already holds.
 */
using System;
namespace Britetor.Data.DataObjects {
    public class plScaleResultDataObject : DalreTix.Base.DataObjects.slDataObject {
        /// <summary>
        /// Takes the row that holds the values and the context that goes with it; this class
        /// declares no fields, so all of its state lives in the row.
        /// </summary>
        public plScaleResultDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext)
                : base(row, dataObjectContext) {
        }

        /// <summary>
        /// The getter reads column plID as a string, and the setter hands the base both the column
        /// name and the property name; every property in this class follows the same pattern with
        /// its own pair of names.
        /// </summary>
        public string ID {
            get {
                return this.GetRawValue<System.String>("plID");
            }
            set {
                SetRawValueString("plID", "ID", value);
            }
        }

        /// <summary>
        /// ScalID has a null rule, but InitDefaultValues leaves it unset, so a new object fails
        /// that rule until a caller assigns it.
        /// </summary>
        public string ScalID {
            get {
                return this.GetRawValue<System.String>("plScalID");
            }
            set {
                SetRawValueString("plScalID", "ScalID", value);
            }
        }

        /// <summary>
        /// Dim1 through Dim10 are separate text slots mapped to plDim1 through plDim10. Each may be
        /// null, and each is capped at 100 characters by its own CheckSize method.
        /// </summary>
        public string Dim1 {
            get {
                return this.GetRawValue<System.String>("plDim1");
            }
            set {
                SetRawValueString("plDim1", "Dim1", value);
            }
        }

        public string Dim2 {
            get {
                return this.GetRawValue<System.String>("plDim2");
            }
            set {
                SetRawValueString("plDim2", "Dim2", value);
            }
        }

        public string Dim3 {
            get {
                return this.GetRawValue<System.String>("plDim3");
            }
            set {
                SetRawValueString("plDim3", "Dim3", value);
            }
        }

        public string Dim4 {
            get {
                return this.GetRawValue<System.String>("plDim4");
            }
            set {
                SetRawValueString("plDim4", "Dim4", value);
            }
        }

        public string Dim5 {
            get {
                return this.GetRawValue<System.String>("plDim5");
            }
            set {
                SetRawValueString("plDim5", "Dim5", value);
            }
        }

        public string Dim6 {
            get {
                return this.GetRawValue<System.String>("plDim6");
            }
            set {
                SetRawValueString("plDim6", "Dim6", value);
            }
        }

        public string Dim7 {
            get {
                return this.GetRawValue<System.String>("plDim7");
            }
            set {
                SetRawValueString("plDim7", "Dim7", value);
            }
        }

        public string Dim8 {
            get {
                return this.GetRawValue<System.String>("plDim8");
            }
            set {
                SetRawValueString("plDim8", "Dim8", value);
            }
        }

        public string Dim9 {
            get {
                return this.GetRawValue<System.String>("plDim9");
            }
            set {
                SetRawValueString("plDim9", "Dim9", value);
            }
        }

        public string Dim10 {
            get {
                return this.GetRawValue<System.String>("plDim10");
            }
            set {
                SetRawValueString("plDim10", "Dim10", value);
            }
        }

        /// <summary>
        /// Nullable decimal read from plFloatValue; no rule covers it, so null is accepted.
        /// </summary>
        public System.Nullable<decimal> FloatValue {
            get {
                return this.GetRawValue<System.Nullable<decimal>>("plFloatValue");
            }
            set {
                SetRawValueNullable<System.Decimal>("plFloatValue", "FloatValue", value);
            }
        }

        /// <summary>
        /// Capped at 255 characters, which is more than the 100 allowed for the Dim slots.
        /// </summary>
        public string StringValue {
            get {
                return this.GetRawValue<System.String>("plStringValue");
            }
            set {
                SetRawValueString("plStringValue", "StringValue", value);
            }
        }

        /// <summary>
        /// Nullable short read from plLineNum; it has no rule, so null or any Int16 value passes.
        /// </summary>
        public System.Nullable<short> LineNum {
            get {
                return this.GetRawValue<System.Nullable<short>>("plLineNum");
            }
            set {
                SetRawValueNullable<System.Int16>("plLineNum", "LineNum", value);
            }
        }

        /// <summary>
        /// Predicates for the rules registered in CreateRules; each returns true when the current
        /// value is acceptable.
        /// </summary>
        private bool CheckNull_ID() {
            return ID != null;
        }
        private bool CheckNull_ScalID() {
            return ScalID != null;
        }
        /// <summary>
        /// A null Dim passes its size check, and only strings longer than 100 characters fail. For
        /// example, a 100-character Dim1 passes and a 101-character Dim1 fails.
        /// </summary>
        private bool CheckSize_Dim1() {
            return Dim1 == null || Dim1.Length <= 100;
        }
        private bool CheckSize_Dim2() {
            return Dim2 == null || Dim2.Length <= 100;
        }
        private bool CheckSize_Dim3() {
            return Dim3 == null || Dim3.Length <= 100;
        }
        private bool CheckSize_Dim4() {
            return Dim4 == null || Dim4.Length <= 100;
        }
        private bool CheckSize_Dim5() {
            return Dim5 == null || Dim5.Length <= 100;
        }
        private bool CheckSize_Dim6() {
            return Dim6 == null || Dim6.Length <= 100;
        }
        private bool CheckSize_Dim7() {
            return Dim7 == null || Dim7.Length <= 100;
        }
        private bool CheckSize_Dim8() {
            return Dim8 == null || Dim8.Length <= 100;
        }
        private bool CheckSize_Dim9() {
            return Dim9 == null || Dim9.Length <= 100;
        }
        private bool CheckSize_Dim10() {
            return Dim10 == null || Dim10.Length <= 100;
        }
        private bool CheckSize_StringValue() {
            return StringValue == null || StringValue.Length <= 255;
        }

        /// <summary>
        /// Starts from the base list so inherited rules stay in force, then adds thirteen in the
        /// order shown: two null checks followed by eleven length checks. Each rule carries the
        /// property name it belongs to and its message.
        /// </summary>
        protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            var __rules = base.CreateRules();
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ScalID", "Scale cannot be null", CheckNull_ScalID));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim1", "Dim1 exceeds the maximum length assigned", CheckSize_Dim1));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim2", "Dim2 exceeds the maximum length assigned", CheckSize_Dim2));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim3", "Dim3 exceeds the maximum length assigned", CheckSize_Dim3));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim4", "Dim4 exceeds the maximum length assigned", CheckSize_Dim4));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim5", "Dim5 exceeds the maximum length assigned", CheckSize_Dim5));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim6", "Dim6 exceeds the maximum length assigned", CheckSize_Dim6));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim7", "Dim7 exceeds the maximum length assigned", CheckSize_Dim7));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim8", "Dim8 exceeds the maximum length assigned", CheckSize_Dim8));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim9", "Dim9 exceeds the maximum length assigned", CheckSize_Dim9));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Dim10", "Dim10 exceeds the maximum length assigned", CheckSize_Dim10));
            __rules.Add(new DalreTix.Base.DataObjects.SimpleRule("StringValue", "StringValue exceeds the maximum length assigned", CheckSize_StringValue));
            return __rules;
        }

        /// <summary>
        /// Only ID gets a default here; the other columns keep whatever the row holds.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = NewGuid();
        }

        /// <summary>
        /// Virtual, so a subclass can supply IDs another way; the default turns the value from
        /// slSys.NewGuid into a string with ToString.
        /// </summary>
        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
