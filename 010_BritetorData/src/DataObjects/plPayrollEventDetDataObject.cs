/*
 * Wraps one DataRow of the plPayrollEventDet table as a typed object whose properties read their
 * pl-prefixed columns through GetRawValue and write them through SetRawValueString or
 * SetRawValueNullable. Two child collections, RetroCalcType and Employees, are built lazily on
 * first access and tied back to this object through a named relation and this object's
 * DataObjectContext. CreateRules extends the inherited rule list with one not-null check for each
 * required column. InitDefaultValues seeds a new GUID for ID and an Attempt of 1, which leaves the
 * remaining required columns for the caller to fill.
 */
namespace Britetor.Data.DataObjects {
	using System;
	using System.Data;

	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	/// <summary>表 plPayrollEventDet 的数据对象类。</summary>
	public class plPayrollEventDetDataObject : slDataObject {

		/// <summary> 对象构造函数。</summary>
		public plPayrollEventDetDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
				base(row, dataObjectContext) {
		}

		/// <summary>属性plID。字段说明: ID</summary>
		public String ID {
			get {
				// Every accessor pairs a property with the same column name plus a pl prefix, so
				// plID backs ID; renaming either side means updating the string literals in both
				// getter and setter.
				return GetRawValue<String>("plID");
			}
			set {
				// The setter passes the column name first and the property name second; both
				// literals must stay in step with the getter and with the rule names used in
				// CreateRules.
				this.SetRawValueString("plID", "ID", value);
			}
		}

		/// <summary>属性plPaevID。字段说明: Payroll event</summary>
		public String PaevID {
			get {
				return GetRawValue<String>("plPaevID");
			}
			set {
				this.SetRawValueString("plPaevID", "PaevID", value);
			}
		}

		/// <summary>属性plPeriID。字段说明: Period</summary>
		public String PeriID {
			get {
				return GetRawValue<String>("plPeriID");
			}
			set {
				this.SetRawValueString("plPeriID", "PeriID", value);
			}
		}

		/// <summary>属性plPeriodYear。字段说明: Year for the period: not null</summary>
		public Int32? PeriodYear {
			get {
				// Read as Int32? so an absent year can surface as null, which makes
				// CheckNull_PeriodYear return false.
				return GetRawValue<Int32?>("plPeriodYear");
			}
			set {
				// SetRawValueNullable is given the underlying Int32 while value is Int32?, so both
				// a year number and null can be assigned.
				this.SetRawValueNullable<Int32>("plPeriodYear", "PeriodYear", value);
			}
		}

		/// <summary>属性plPatyID。字段说明: Payroll type</summary>
		public String PatyID {
			get {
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

		/// <summary>属性plAttempt。字段说明: Attempt</summary>
		public Int16? Attempt {
			get {
				// Stored as a 16-bit number; InitDefaultValues sets it to 1 on a new object, so
				// the Attempt rule already passes after initialisation.
				return GetRawValue<Int16?>("plAttempt");
			}
			set {
				this.SetRawValueNullable<Int16>("plAttempt", "Attempt", value);
			}
		}

		/// <summary>属性plOrder。字段说明: Order</summary>
		public Int32? Order {
			get {
				return GetRawValue<Int32?>("plOrder");
			}
			set {
				this.SetRawValueNullable<Int32>("plOrder", "Order", value);
			}
		}

		/// <summary>属性plCoctID。字段说明: Contract</summary>
		public String CoctID {
			get {
				// Unlike the other identifier columns here, CreateRules adds no not-null check for
				// CoctID, so a row may be saved with it empty as far as these rules go.
				return GetRawValue<String>("plCoctID");
			}
			set {
				this.SetRawValueString("plCoctID", "CoctID", value);
			}
		}

		/// <summary>从表属性RetroCalcType。</summary>
		[slTypedCollection(typeof(plRetroCalcTypeDataObject))]
		public plRetroCalcTypeCollection RetroCalcType {
			get {
				// Built only on the first read; later reads return the same instance, so its
				// parent, relation and context are fixed at that moment.
				if (_RetroCalcType == null) {
					_RetroCalcType = new plRetroCalcTypeCollection();
					_RetroCalcType.ParentObject = this;
					// The relation name links this row's plID to the child rows' plPaedID column
					// and must match the relation defined for the underlying data.
					_RetroCalcType.RelationName = "plPayrollEventDetplIDToplRetroCalcTypeplPaedIDRel";
					// Hands the child collection the same context this object was built with, so
					// parent and children share it.
					_RetroCalcType.DataObjectContext = DataObjectContext;
				}
				return this._RetroCalcType;
			}
		}

		/// <summary>
		/// Stays null until RetroCalcType is first read.
		/// </summary>
		private plRetroCalcTypeCollection _RetroCalcType;

		/// <summary>从表属性Employees。</summary>
		[slTypedCollection(typeof(plEmployeePayrollSetDataObject))]
		public plEmployeePayrollSetCollection Employees {
			get {
				if (_Employees == null) {
					_Employees = new plEmployeePayrollSetCollection();
					_Employees.ParentObject = this;
					// Same lazy pattern as RetroCalcType, here linking plID to plPaedID of the
					// employee payroll set rows.
					_Employees.RelationName = "plPayrollEventDetplIDToplEmployeePayrollSetplPaedIDRel";
					_Employees.DataObjectContext = DataObjectContext;
				}
				return this._Employees;
			}
		}

		/// <summary>
		/// Stays null until Employees is first read.
		/// </summary>
		private plEmployeePayrollSetCollection _Employees;

		/// <summary>检查字段ID是否为空。字段说明: ID</summary>
		private Boolean CheckNull_ID() {
			// Returns true when the value is present; an empty string still passes, because only
			// null is tested.
			return (ID != null);
		}

		/// <summary>检查字段PaevID是否为空。字段说明: Payroll event</summary>
		private Boolean CheckNull_PaevID() {
			return (PaevID != null);
		}

		/// <summary>检查字段PeriID是否为空。字段说明: Period</summary>
		private Boolean CheckNull_PeriID() {
			return (PeriID != null);
		}

		/// <summary>检查字段PeriodYear是否为空。字段说明: Year for the period: not null</summary>
		private Boolean CheckNull_PeriodYear() {
			// A year of 0 passes this check, since the only test is whether the nullable holds a
			// value.
			return PeriodYear != null;
		}

		/// <summary>检查字段PatyID是否为空。字段说明: Payroll type</summary>
		private Boolean CheckNull_PatyID() {
			return (PatyID != null);
		}

		/// <summary>检查字段PaprID是否为空。字段说明: Payroll process</summary>
		private Boolean CheckNull_PaprID() {
			return (PaprID != null);
		}

		/// <summary>检查字段PaleID是否为空。字段说明: Payroll level</summary>
		private Boolean CheckNull_PaleID() {
			return (PaleID != null);
		}

		/// <summary>检查字段Attempt是否为空。字段说明: Attempt</summary>
		private Boolean CheckNull_Attempt() {
			return Attempt != null;
		}

		/// <summary>检查字段Order是否为空。字段说明: Order</summary>
		private Boolean CheckNull_Order() {
			return Order != null;
		}

		/// <summary>创建该类所有的规则。</summary>
		protected override System.Collections.Generic.List<slRule> CreateRules() {
			// Starts from the base class's list so inherited rules are kept, then appends this
			// table's not-null checks in column order.
			System.Collections.Generic.List<slRule> rules = base.CreateRules();
			// Each SimpleRule bundles the property name, the message text and the check delegate,
			// which returns false when the field is missing.
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("PaevID", "Payroll event cannot be null", new SimpleRuleDelegate(CheckNull_PaevID)));
			rules.Add(new SimpleRule("PeriID", "Period cannot be null", new SimpleRuleDelegate(CheckNull_PeriID)));
			rules.Add(new SimpleRule("PeriodYear", "Period year cannot be null", new SimpleRuleDelegate(CheckNull_PeriodYear)));
			rules.Add(new SimpleRule("PatyID", "Payroll type cannot be null", new SimpleRuleDelegate(CheckNull_PatyID)));
			rules.Add(new SimpleRule("PaprID", "Payroll process cannot be null", new SimpleRuleDelegate(CheckNull_PaprID)));
			rules.Add(new SimpleRule("PaleID", "Payroll level cannot be null", new SimpleRuleDelegate(CheckNull_PaleID)));
			rules.Add(new SimpleRule("Attempt", "Attempt cannot be null", new SimpleRuleDelegate(CheckNull_Attempt)));
			rules.Add(new SimpleRule("Order", "Order cannot be null", new SimpleRuleDelegate(CheckNull_Order)));
			return rules;
		}

		/// <summary>设置指定的属性为其缺省值。</summary>
		public override void InitDefaultValues() {
			// ID comes from the virtual NewGuid, so a subclass can override how keys are
			// generated; a freshly initialised object passes CheckNull_ID immediately.
			ID = NewGuid();
			// No other column gets a default here, so PaevID, PeriID, PeriodYear, PatyID, PaprID,
			// PaleID and Order must be set before their rules pass.
			Attempt = 1;
		}

		/// <summary>返回一个新的GUID</summary>
		public virtual String NewGuid() {
			// Converts the value from slSys.NewGuid to its string form so it fits the string-typed
			// ID column.
			return slSys.NewGuid().ToString();
		}
	}
}
