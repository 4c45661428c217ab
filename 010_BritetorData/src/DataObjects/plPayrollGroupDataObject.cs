/*
 * Maps one row of the plPayrollGroup table onto typed properties, each reading and writing its
 * pl-prefixed column through the base class's raw-value helpers. CreateRules adds not-null checks
 * for ID, Code, RevNum, Reserved and IsSubgroup, and adds length caps of 15 characters on Code and
 * 100 on Description. InitDefaultValues gives a new group a GUID ID, revision 1 and zero for both
 * Reserved and IsSubgroup, so Code is the only required column left for the caller.
 */
namespace Britetor.Data.DataObjects {
	using System;
	using System.Data;

	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	/// <summary>表 plPayrollGroup 的数据对象类。</summary>
	public class plPayrollGroupDataObject : slDataObject {

		/// <summary> 对象构造函数。</summary>
		public plPayrollGroupDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
				base(row, dataObjectContext) {
		}

		/// <summary>属性plID。字段说明: ID</summary>
		public String ID {
			get {
				return GetRawValue<String>("plID");
			}
			set {
				this.SetRawValueString("plID", "ID", value);
			}
		}

		/// <summary>属性plCode。字段说明: Code</summary>
		public String Code {
			get {
				return GetRawValue<String>("plCode");
			}
			set {
				// Code is required and capped at 15 characters by the rules below.
				this.SetRawValueString("plCode", "Code", value);
			}
		}

		/// <summary>属性plDescription。字段说明: Description</summary>
		public String Description {
			get {
				return GetRawValue<String>("plDescription");
			}
			set {
				this.SetRawValueString("plDescription", "Description", value);
			}
		}

		/// <summary>属性plRevNum。字段说明: Revision number: not null</summary>
		public Int32? RevNum {
			get {
				// Read as Int32? so a missing revision can show up as null; InitDefaultValues
				// starts it at 1.
				return GetRawValue<Int32?>("plRevNum");
			}
			set {
				this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
			}
		}

		/// <summary>属性plReserved。字段说明: Reserved</summary>
		public Int16? Reserved {
			get {
				return GetRawValue<Int16?>("plReserved");
			}
			set {
				this.SetRawValueNullable<Int16>("plReserved", "Reserved", value);
			}
		}

		/// <summary>属性plIsSubgroup。字段说明: Is subgroup: not null</summary>
		public Int16? IsSubgroup {
			get {
				// Held as Int16? rather than a Boolean; the only check here is non-null, so any
				// 16-bit value passes, and new objects start at 0.
				return GetRawValue<Int16?>("plIsSubgroup");
			}
			set {
				this.SetRawValueNullable<Int16>("plIsSubgroup", "IsSubgroup", value);
			}
		}

		/// <summary>检查字段ID是否为空。字段说明: ID</summary>
		private Boolean CheckNull_ID() {
			return (ID != null);
		}

		/// <summary>检查字段Code是否为空。字段说明: Code</summary>
		private Boolean CheckNull_Code() {
			// An empty string passes; only null fails.
			return (Code != null);
		}

		/// <summary>检查字段RevNum是否为空。字段说明: Revision number: not null</summary>
		private Boolean CheckNull_RevNum() {
			return RevNum != null;
		}

		/// <summary>检查字段Reserved是否为空。字段说明: Reserved</summary>
		private Boolean CheckNull_Reserved() {
			return Reserved != null;
		}

		/// <summary>检查字段IsSubgroup是否为空。字段说明: Is subgroup: not null</summary>
		private Boolean CheckNull_IsSubgroup() {
			return IsSubgroup != null;
		}

		/// <summary>检查字段Code的尺寸是否超过有效范围。字段说明: Code</summary>
		private Boolean CheckSize_Code() {
			// Null passes this check because CheckNull_Code reports that case separately;
			// otherwise 15 characters pass and 16 fail.
			return (Code == null) || (Code.Length <= 15);
		}

		/// <summary>检查字段Description的尺寸是否超过有效范围。字段说明: Description</summary>
		private Boolean CheckSize_Description() {
			// Description has no null rule, so null is accepted and only text longer than 100
			// characters fails, e.g. 101 characters.
			return (Description == null) || (Description.Length <= 100);
		}

		/// <summary>创建该类所有的规则。</summary>
		protected override System.Collections.Generic.List<slRule> CreateRules() {
			// Keeps the inherited rules and appends the null checks first, then the length checks.
			System.Collections.Generic.List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
			rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", new SimpleRuleDelegate(CheckNull_Reserved)));
			rules.Add(new SimpleRule("IsSubgroup", "Is subgroup cannot be null", new SimpleRuleDelegate(CheckNull_IsSubgroup)));
			// Code appears in two rules, so one property can report either the missing-value
			// message or the length message.
			rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
			rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
			return rules;
		}

		/// <summary>设置指定的属性为其缺省值。</summary>
		public override void InitDefaultValues() {
			// The GUID comes from the overridable NewGuid, so subclasses can change key
			// generation.
			ID = NewGuid();
			RevNum = 1;
			// Reserved and IsSubgroup start at 0 so their not-null rules pass on a new object
			// without caller input.
			Reserved = 0;
			IsSubgroup = 0;
		}

		/// <summary>返回一个新的GUID</summary>
		public virtual String NewGuid() {
			return slSys.NewGuid().ToString();
		}
	}
}
