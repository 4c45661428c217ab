/*
 * Wraps one row as a typed record that stores a value for an entity together with a validity
 * range, a knowledge range, the user, editor settings and an error type. Every property reads its
 * pl-prefixed column through the slDataObject base and writes it back with both the column and
 * property names. Values sit in several typed slots (FloatValue, StringValue, GuidValue with
 * GuidTable, DateTimeValue), and nothing in this class requires exactly one of them to be filled.
 * CreateRules adds non-null checks for six fields and length limits for three strings.
 * InitDefaultValues sets only ID and Temporary, so FideID, ApenID, EntityID, ValidFrom and UserID
 * must be assigned before the rules pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
namespace Britetor.Data.DataObjects {
    public class plHistoricDataObject : slDataObject {
        public plHistoricDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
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
        public string FideID {
            get {
                return this.GetRawValue<string>("plFideID");
            }
            set {
                this.SetRawValueString("plFideID", "FideID", value);
            }
        }
        public string ApenID {
            get {
                return this.GetRawValue<string>("plApenID");
            }
            set {
                this.SetRawValueString("plApenID", "ApenID", value);
            }
        }
        public string EntityID {
            get {
                return this.GetRawValue<string>("plEntityID");
            }
            set {
                this.SetRawValueString("plEntityID", "EntityID", value);
            }
        }
        /// <summary>
        /// Start of the validity range and the only date here with a required-value rule; ValidTo,
        /// KnownFrom and KnownTo may stay null, and no rule compares the two ends of either range.
        /// </summary>
        public Nullable<System.DateTime> ValidFrom {
            get {
                return this.GetRawValue<Nullable<System.DateTime>>("plValidFrom");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plValidFrom", "ValidFrom", value);
            }
        }
        public Nullable<System.DateTime> ValidTo {
            get {
                return this.GetRawValue<Nullable<System.DateTime>>("plValidTo");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plValidTo", "ValidTo", value);
            }
        }
        /// <summary>
        /// KnownFrom and KnownTo form a second range kept separately from ValidFrom and ValidTo;
        /// neither end has a rule or a default.
        /// </summary>
        public Nullable<System.DateTime> KnownFrom {
            get {
                return this.GetRawValue<Nullable<System.DateTime>>("plKnownFrom");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plKnownFrom", "KnownFrom", value);
            }
        }
        public Nullable<System.DateTime> KnownTo {
            get {
                return this.GetRawValue<Nullable<System.DateTime>>("plKnownTo");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plKnownTo", "KnownTo", value);
            }
        }
        public Nullable<decimal> FloatValue {
            get {
                return this.GetRawValue<Nullable<decimal>>("plFloatValue");
            }
            set {
                this.SetRawValueNullable<decimal>("plFloatValue", "FloatValue", value);
            }
        }
        public string StringValue {
            get {
                return this.GetRawValue<string>("plStringValue");
            }
            set {
                this.SetRawValueString("plStringValue", "StringValue", value);
            }
        }
        /// <summary>
        /// Both are plain strings with no format check; GuidTable is limited to 50 characters by
        /// CheckSize_GuidTable, and no rule ties it to GuidValue, so either may be set alone.
        /// </summary>
        public string GuidValue {
            get {
                return this.GetRawValue<string>("plGuidValue");
            }
            set {
                this.SetRawValueString("plGuidValue", "GuidValue", value);
            }
        }
        public string GuidTable {
            get {
                return this.GetRawValue<string>("plGuidTable");
            }
            set {
                this.SetRawValueString("plGuidTable", "GuidTable", value);
            }
        }
        public Nullable<System.DateTime> DateTimeValue {
            get {
                return this.GetRawValue<Nullable<System.DateTime>>("plDateTimeValue");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("plDateTimeValue", "DateTimeValue", value);
            }
        }
        public string Comment {
            get {
                return this.GetRawValue<string>("plComment");
            }
            set {
                this.SetRawValueString("plComment", "Comment", value);
            }
        }
        public string UserID {
            get {
                return this.GetRawValue<string>("plUserID");
            }
            set {
                this.SetRawValueString("plUserID", "UserID", value);
            }
        }
        public string PgrpID {
            get {
                return this.GetRawValue<string>("plPgrpID");
            }
            set {
                this.SetRawValueString("plPgrpID", "PgrpID", value);
            }
        }
        /// <summary>
        /// The editor settings and flags (EditorType, ReadOnly, Mandatory, Temporary,
        /// HasChangedEvent) are nullable shorts rather than bools, so each can be null, 0 or any
        /// other short; only Temporary receives a default.
        /// </summary>
        public Nullable<short> EditorType {
            get {
                return this.GetRawValue<Nullable<short>>("plEditorType");
            }
            set {
                this.SetRawValueNullable<short>("plEditorType", "EditorType", value);
            }
        }
        /// <summary>
        /// Read through GetRawValueEnum with the enum type so the column comes back as a
        /// FideDataTypeEnum; writes go through SetRawValueNullable like the other nullable fields.
        /// </summary>
        public Nullable<FideDataTypeEnum> FideDataType {
            get {
                return this.GetRawValueEnum<Nullable<FideDataTypeEnum>>(typeof(FideDataTypeEnum), "plFideDataType");
            }
            set {
                this.SetRawValueNullable<FideDataTypeEnum>("plFideDataType", "FideDataType", value);
            }
        }
        public Nullable<short> ReadOnly {
            get {
                return this.GetRawValue<Nullable<short>>("plReadOnly");
            }
            set {
                this.SetRawValueNullable<short>("plReadOnly", "ReadOnly", value);
            }
        }
        public Nullable<short> Mandatory {
            get {
                return this.GetRawValue<Nullable<short>>("plMandatory");
            }
            set {
                this.SetRawValueNullable<short>("plMandatory", "Mandatory", value);
            }
        }
        public string EditorDescr {
            get {
                return this.GetRawValue<string>("plEditorDescr");
            }
            set {
                this.SetRawValueString("plEditorDescr", "EditorDescr", value);
            }
        }
        public Nullable<short> Temporary {
            get {
                return this.GetRawValue<Nullable<short>>("plTemporary");
            }
            set {
                this.SetRawValueNullable<short>("plTemporary", "Temporary", value);
            }
        }
        public string FideCode {
            get {
                return this.GetRawValue<string>("plFideCode");
            }
            set {
                this.SetRawValueString("plFideCode", "FideCode", value);
            }
        }
        public Nullable<short> HasChangedEvent {
            get {
                return this.GetRawValue<Nullable<short>>("plHasChangedEvent");
            }
            set {
                this.SetRawValueNullable<short>("plHasChangedEvent", "HasChangedEvent", value);
            }
        }
        /// <summary>
        /// Same read and write path as FideDataType, using ErrorTypeEnum; no rule requires it, so
        /// it may be null.
        /// </summary>
        public Nullable<ErrorTypeEnum> ErrorType {
            get {
                return this.GetRawValueEnum<Nullable<ErrorTypeEnum>>(typeof(ErrorTypeEnum), "plErrorType");
            }
            set {
                this.SetRawValueNullable<ErrorTypeEnum>("plErrorType", "ErrorType", value);
            }
        }
        /// <summary>
        /// Each CheckNull predicate returns true only when its property is non-null; an empty
        /// string passes.
        /// </summary>
        private bool CheckNull_ID() {
            return (ID != null);
        }
        private bool CheckNull_FideID() {
            return (FideID != null);
        }
        private bool CheckNull_ApenID() {
            return (ApenID != null);
        }
        private bool CheckNull_EntityID() {
            return (EntityID != null);
        }
        private bool CheckNull_ValidFrom() {
            return (ValidFrom != null);
        }
        private bool CheckNull_UserID() {
            return (UserID != null);
        }
        /// <summary>
        /// Size predicates treat null as valid and reject only over-long text: null or 255
        /// characters passes, 256 fails. StringValue has no null rule, so it may stay null.
        /// </summary>
        private bool CheckSize_StringValue() {
            return ((StringValue == null) 
                        || (StringValue.Length <= 255));
        }
        private bool CheckSize_GuidTable() {
            return ((GuidTable == null) 
                        || (GuidTable.Length <= 50));
        }
        /// <summary>
        /// Up to 150 characters passes; a 151-character comment fails.
        /// </summary>
        private bool CheckSize_Comment() {
            return ((Comment == null) 
                        || (Comment.Length <= 150));
        }
        /// <summary>
        /// Appends to the inherited rule list; each SimpleRule carries the property name it reports
        /// against, a message and its predicate. Six rules check presence and three check length.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> result = base.CreateRules();
            result.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
            result.Add(new SimpleRule("FideID", "Field definition cannot be null", new SimpleRuleDelegate(CheckNull_FideID)));
            result.Add(new SimpleRule("ApenID", "Application entity cannot be null", new SimpleRuleDelegate(CheckNull_ApenID)));
            result.Add(new SimpleRule("EntityID", "Entity cannot be null", new SimpleRuleDelegate(CheckNull_EntityID)));
            result.Add(new SimpleRule("ValidFrom", "Valid from date cannot be null", new SimpleRuleDelegate(CheckNull_ValidFrom)));
            result.Add(new SimpleRule("UserID", "User cannot be null", new SimpleRuleDelegate(CheckNull_UserID)));
            result.Add(new SimpleRule("StringValue", "StringValue exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_StringValue)));
            result.Add(new SimpleRule("GuidTable", "GuidTable exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_GuidTable)));
            result.Add(new SimpleRule("Comment", "Comment exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comment)));
            return result;
        }
        /// <summary>
        /// Only ID and Temporary are filled; Temporary starts at 0 while the other short flags stay
        /// null.
        /// </summary>
        public override void InitDefaultValues() {
            ID = this.NewGuid();
            Temporary = 0;
        }
        /// <summary>
        /// Virtual so a subclass can supply IDs another way; InitDefaultValues obtains the ID
        /// through it.
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
        /// <summary>
        /// Members start at 1, so no member has the value 0.
        /// </summary>
        public enum ErrorTypeEnum {
            Error = 1,
            Warning = 2,
            Info = 3,
        }
        /// <summary>
        /// Each member has an explicit value, Fixed being 0, so renumbering would change which
        /// member an existing raw value maps to.
        /// </summary>
        public enum FideDataTypeEnum {
            Fixed = 0,
            Historic = 1,
            Periodic = 2,
        }
    }
}
