/*
 * Maps one row of the plPayrollLog table onto typed properties, three of which use nested enums
 * (SubsystemEnum, DescrKindEnum, ErrorTypeEnum) read through GetRawValueEnum with the enum type
 * passed in. The remaining properties read and write their pl-prefixed columns through
 * GetRawValue, SetRawValueString and SetRawValueNullable. CreateRules appends thirteen not-null
 * checks and a 2000-character cap on Description to the inherited rules. InitDefaultValues seeds
 * only the GUID ID, so Subsystem, LineNum, EmplID, PersID, PeriID, Description, DescrKind,
 * ProcessNum, ErrorType, ErrorCode, CoctID and InsDate must all be set before the rules pass.
 * Several link columns, such as PediID, RuleID, SofrID, PatyID, PaprID and PaleID, have no rule at
 * all here.
 */
namespace Britetor.Data.DataObjects {
	using System;
	using System.Data;

	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	/// <summary>表 plPayrollLog 的数据对象类。</summary>
	public class plPayrollLogDataObject : slDataObject {

		/// <summary> 对象构造函数。</summary>
		public plPayrollLogDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
				base(row, dataObjectContext) {
		}

		/// <summary>属性plID。字段说明: ID</summary>
		public String ID {
			get {
				// String key, filled by InitDefaultValues through NewGuid.
				return GetRawValue<String>("plID");
			}
			set {
				this.SetRawValueString("plID", "ID", value);
			}
		}

		#region 枚举类型 SubsystemEnum

		/// <summary>SubsystemEnum 枚举类型。
		/// <para>PayrollCalc</para>
		/// <para>Absence</para>
		/// <para>Upload</para>
		/// <para>TimeAndAndCalc</para>
		/// </summary>
		public enum SubsystemEnum { // enum
			/// <summary>PayrollCalc</summary>
			PayrollCalc = 1,
			/// <summary>Absence</summary>
			Absence = 2,
			/// <summary>Upload</summary>
			Upload = 3,
			/// <summary>TimeAndAndCalc</summary>
			TimeAndAndCalc = 4,
		}

		#endregion

		/// <summary>属性plSubsystem。字段说明: Subsistema</summary>
		public SubsystemEnum? Subsystem { // Enum type
			get {
				// GetRawValueEnum receives typeof(SubsystemEnum); the members run from 1
				// (PayrollCalc) to 4 (TimeAndAndCalc), so 0 is not a named member.
				return GetRawValueEnum<SubsystemEnum?>(typeof(SubsystemEnum), "plSubsystem");
			}
			set {
				// Accepts null as well as a member, since the setter works on the nullable enum.
				this.SetRawValueNullable<SubsystemEnum>("plSubsystem", "Subsystem", value);
			}
		}

		/// <summary>属性plLineNum。字段说明: Line number: not null</summary>
		public Int32? LineNum {
			get {
				// Required by CheckNull_LineNum, but InitDefaultValues gives it no value, so the
				// caller must assign it.
				return GetRawValue<Int32?>("plLineNum");
			}
			set {
				this.SetRawValueNullable<Int32>("plLineNum", "LineNum", value);
			}
		}

		/// <summary>属性plPediID。字段说明: Payroll event detail</summary>
		public String PediID {
			get {
				// No rule checks PediID, so it may stay null as far as this class is concerned.
				return GetRawValue<String>("plPediID");
			}
			set {
				this.SetRawValueString("plPediID", "PediID", value);
			}
		}

		/// <summary>属性plEmplID。字段说明: Employment: not null</summary>
		public String EmplID {
			get {
				// EmplID, PersID and PeriID each have their own not-null rule below.
				return GetRawValue<String>("plEmplID");
			}
			set {
				this.SetRawValueString("plEmplID", "EmplID", value);
			}
		}

		/// <summary>属性plPersID。字段说明: Person: not null</summary>
		public String PersID {
			get {
				return GetRawValue<String>("plPersID");
			}
			set {
				this.SetRawValueString("plPersID", "PersID", value);
			}
		}

		/// <summary>属性plPeriID。字段说明: Period: not null</summary>
		public String PeriID {
			get {
				return GetRawValue<String>("plPeriID");
			}
			set {
				this.SetRawValueString("plPeriID", "PeriID", value);
			}
		}

		/// <summary>属性plAttempt。字段说明: Attempt</summary>
		public Int16? Attempt {
			get {
				// Unlike the event detail object, this Attempt has no default and no rule here, so
				// it may stay null.
				return GetRawValue<Int16?>("plAttempt");
			}
			set {
				this.SetRawValueNullable<Int16>("plAttempt", "Attempt", value);
			}
		}

		/// <summary>属性plPhase。字段说明: Phase</summary>
		public Int16? Phase {
			get {
				// Phase is optional as far as these rules go, since no check is registered for it.
				return GetRawValue<Int16?>("plPhase");
			}
			set {
				this.SetRawValueNullable<Int16>("plPhase", "Phase", value);
			}
		}

		/// <summary>属性plDescription。字段说明: Description: not null</summary>
		public String Description {
			get {
				// Required, and limited to 2000 characters by CheckSize_Description.
				return GetRawValue<String>("plDescription");
			}
			set {
				this.SetRawValueString("plDescription", "Description", value);
			}
		}

        #region 枚举类型 DescrKindEnum

        /// <summary>DescrKindEnum 枚举类型。
        /// <para>EmplProcStart</para>
        /// <para>Phase</para>
        /// <para>RuleTitle</para>
        /// <para>RuleBody</para>
        /// <para>VariableUpdate</para>
        /// <para>AnalyticDescr</para>
        /// </summary>
        public enum DescrKindEnum
        { // enum
            /// <summary>EmplProcStart</summary>
            EmplProcStart = 1,
            /// <summary>Phase</summary>
            Phase = 2,
            /// <summary>RuleTitle</summary>
            RuleTitle = 3,
            /// <summary>RuleBody</summary>
            RuleBody = 4,
            /// <summary>VariableUpdate</summary>
            VariableUpdate = 5,
            /// <summary>AnalyticDescr</summary>
            AnalyticDescr = 6,
        }

        #endregion

        /// <summary>属性plDescrKind。字段说明: Description kind</summary>
        public DescrKindEnum? DescrKind
        { // Enum type
            get
            {
                // Converted through typeof(DescrKindEnum); the members run from 1 (EmplProcStart)
                // to 6 (AnalyticDescr).
                return GetRawValueEnum<DescrKindEnum?>(typeof(DescrKindEnum), "plDescrKind");
            }
            set
            {
                // A null assignment is accepted by the setter but fails CheckNull_DescrKind.
                this.SetRawValueNullable<DescrKindEnum>("plDescrKind", "DescrKind", value);
            }
        }

		/// <summary>属性plProcessNum。字段说明: Process number</summary>
		public Int32? ProcessNum {
			get {
				// Required by CheckNull_ProcessNum, with no default set.
				return GetRawValue<Int32?>("plProcessNum");
			}
			set {
				this.SetRawValueNullable<Int32>("plProcessNum", "ProcessNum", value);
			}
		}

        #region 枚举类型 ErrorTypeEnum

        /// <summary>ErrorTypeEnum 枚举类型。
        /// <para>Error</para>
        /// <para>Warning</para>
        /// <para>Info</para>
        /// </summary>
        public enum ErrorTypeEnum
        { // enum
            /// <summary>Error</summary>
            Error = 1,
            /// <summary>Warning</summary>
            Warning = 2,
            /// <summary>Info</summary>
            Info = 3,
        }

        #endregion

        /// <summary>属性plErrorType。字段说明: Error type</summary>
        public ErrorTypeEnum? ErrorType
        { // Enum type
            get
            {
                // Converted through typeof(ErrorTypeEnum); the members are 1 (Error), 2 (Warning)
                // and 3 (Info).
                return GetRawValueEnum<ErrorTypeEnum?>(typeof(ErrorTypeEnum), "plErrorType");
            }
            set
            {
                // A null assignment is accepted here but fails CheckNull_ErrorType.
                this.SetRawValueNullable<ErrorTypeEnum>("plErrorType", "ErrorType", value);
            }
        }

		/// <summary>属性plErrorCode。字段说明: Error code</summary>
		public Int16? ErrorCode {
			get {
				// Int16 column, so codes must fit in -32768 to 32767; it is also required by
				// CheckNull_ErrorCode.
				return GetRawValue<Int16?>("plErrorCode");
			}
			set {
				this.SetRawValueNullable<Int16>("plErrorCode", "ErrorCode", value);
			}
		}

		/// <summary>属性plRuleID。字段说明: Rule variable</summary>
		public String RuleID {
			get {
				// No rule checks RuleID, so log lines without a rule reference are allowed.
				return GetRawValue<String>("plRuleID");
			}
			set {
				this.SetRawValueString("plRuleID", "RuleID", value);
			}
		}

		/// <summary>属性plCoctID。字段说明: Contract: not null</summary>
		public String CoctID {
			get {
				// Required by CheckNull_CoctID, whereas the event detail object does not require
				// it.
				return GetRawValue<String>("plCoctID");
			}
			set {
				this.SetRawValueString("plCoctID", "CoctID", value);
			}
		}

		/// <summary>属性plSofrID。字段说明: Security filter</summary>
		public String SofrID {
			get {
				// No rule checks SofrID.
				return GetRawValue<String>("plSofrID");
			}
			set {
				this.SetRawValueString("plSofrID", "SofrID", value);
			}
		}

		/// <summary>属性plPatyID。字段说明: Payroll type</summary>
		public String PatyID {
			get {
				// PatyID, PaprID and PaleID have no rules here, unlike the event detail object,
				// where all three are required.
				return GetRawValue<String>("plPatyID");
			}
			set {
				this.SetRawValueString("plPatyID", "PatyID", value);
			}
		}

		/// <summary>属性plPaprID。字段说明: Payroll process</summary>
		public String PaprID {
			get {
				return GetRawValue<String>("plPaprID");
			}
			set {
				this.SetRawValueString("plPaprID", "PaprID", value);
			}
		}

		/// <summary>属性plPaleID。字段说明: Payroll level</summary>
		public String PaleID {
			get {
				return GetRawValue<String>("plPaleID");
			}
			set {
				this.SetRawValueString("plPaleID", "PaleID", value);
			}
		}

		/// <summary>属性plPaymentDate。字段说明: Payment date</summary>
		public DateTime? PaymentDate {
			get {
				// Optional: no rule is registered for PaymentDate.
				return GetRawValue<DateTime?>("plPaymentDate");
			}
			set {
				this.SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value);
			}
		}

		/// <summary>属性plInsDate。字段说明: Date of insertion: not null</summary>
		public DateTime? InsDate {
			get {
				// Required, but InitDefaultValues leaves it unset, so the caller must supply the
				// insertion timestamp.
				return GetRawValue<DateTime?>("plInsDate");
			}
			set {
				this.SetRawValueNullable<DateTime>("plInsDate", "InsDate", value);
			}
		}

		/// <summary>检查字段ID是否为空。字段说明: ID</summary>
		private Boolean CheckNull_ID() {
			return (ID != null);
		}

		/// <summary>检查字段Subsystem是否为空。字段说明: Subsistema</summary>
		private Boolean CheckNull_Subsystem() {
			// An enum value of 0 or any other unnamed number still passes, because only presence
			// is tested.
			return Subsystem != null;
		}

		/// <summary>检查字段LineNum是否为空。字段说明: Line number: not null</summary>
		private Boolean CheckNull_LineNum() {
			return LineNum != null;
		}

		/// <summary>检查字段EmplID是否为空。字段说明: Employment: not null</summary>
		private Boolean CheckNull_EmplID() {
			return (EmplID != null);
		}

		/// <summary>检查字段PersID是否为空。字段说明: Person: not null</summary>
		private Boolean CheckNull_PersID() {
			return (PersID != null);
		}

		/// <summary>检查字段PeriID是否为空。字段说明: Period: not null</summary>
		private Boolean CheckNull_PeriID() {
			return (PeriID != null);
		}

		/// <summary>检查字段Description是否为空。字段说明: Description: not null</summary>
		private Boolean CheckNull_Description() {
			// An empty string passes; only null fails, and length is handled by
			// CheckSize_Description.
			return (Description != null);
		}

		/// <summary>检查字段DescrKind是否为空。字段说明: Description kind</summary>
		private Boolean CheckNull_DescrKind() {
			return DescrKind != null;
		}

		/// <summary>检查字段ProcessNum是否为空。字段说明: Process number</summary>
		private Boolean CheckNull_ProcessNum() {
			return ProcessNum != null;
		}

		/// <summary>检查字段ErrorType是否为空。字段说明: Error type</summary>
		private Boolean CheckNull_ErrorType() {
			return ErrorType != null;
		}

		/// <summary>检查字段ErrorCode是否为空。字段说明: Error code</summary>
		private Boolean CheckNull_ErrorCode() {
			return ErrorCode != null;
		}

		/// <summary>检查字段CoctID是否为空。字段说明: Contract: not null</summary>
		private Boolean CheckNull_CoctID() {
			return (CoctID != null);
		}

		/// <summary>检查字段InsDate是否为空。字段说明: Date of insertion: not null</summary>
		private Boolean CheckNull_InsDate() {
			// Only presence is tested; no range is enforced on the date.
			return InsDate != null;
		}

		/// <summary>检查字段Description的尺寸是否超过有效范围。字段说明: Description</summary>
		private Boolean CheckSize_Description() {
			// Null passes here because CheckNull_Description reports it; 2000 characters pass and
			// 2001 fail.
			return (Description == null) || (Description.Length <= 2000);
		}

		/// <summary>创建该类所有的规则。</summary>
		protected override System.Collections.Generic.List<slRule> CreateRules() {
			// Keeps the inherited rules, appends the null checks in column order, then the single
			// length check.
			System.Collections.Generic.List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("Subsystem", "Subsystem cannot be null", new SimpleRuleDelegate(CheckNull_Subsystem)));
			rules.Add(new SimpleRule("LineNum", "Line number cannot be null", new SimpleRuleDelegate(CheckNull_LineNum)));
			rules.Add(new SimpleRule("EmplID", "Employment cannot be null", new SimpleRuleDelegate(CheckNull_EmplID)));
			rules.Add(new SimpleRule("PersID", "Person cannot be null", new SimpleRuleDelegate(CheckNull_PersID)));
			rules.Add(new SimpleRule("PeriID", "Period cannot be null", new SimpleRuleDelegate(CheckNull_PeriID)));
			rules.Add(new SimpleRule("Description", "Description cannot be null", new SimpleRuleDelegate(CheckNull_Description)));
			rules.Add(new SimpleRule("DescrKind", "Description kind cannot be null", new SimpleRuleDelegate(CheckNull_DescrKind)));
			rules.Add(new SimpleRule("ProcessNum", "Process number cannot be null", new SimpleRuleDelegate(CheckNull_ProcessNum)));
			rules.Add(new SimpleRule("ErrorType", "Error type cannot be null", new SimpleRuleDelegate(CheckNull_ErrorType)));
			rules.Add(new SimpleRule("ErrorCode", "Error code cannot be null", new SimpleRuleDelegate(CheckNull_ErrorCode)));
			rules.Add(new SimpleRule("CoctID", "Contract cannot be null", new SimpleRuleDelegate(CheckNull_CoctID)));
			rules.Add(new SimpleRule("InsDate", "Date of insertion cannot be null", new SimpleRuleDelegate(CheckNull_InsDate)));
			// Description is the only column with two rules, one for a missing value and one for
			// length.
			rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
			return rules;
		}

		/// <summary>设置指定的属性为其缺省值。</summary>
		public override void InitDefaultValues() {
			// Only the key is defaulted, so a freshly initialised log entry still fails the other
			// twelve not-null rules until they are filled.
			ID = NewGuid();
		}

		/// <summary>返回一个新的GUID</summary>
		public virtual String NewGuid() {
			// Turns the value from slSys.NewGuid into a string for the string-typed ID; subclasses
			// can override it to control keys.
			return slSys.NewGuid().ToString();
		}
	}
}
