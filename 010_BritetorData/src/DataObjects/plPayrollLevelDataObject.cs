/*
 * Maps one row of the plPayrollLevel table onto typed properties, including the nested pLevelEnum
 * that types the plpLevel column. Scalar properties read and write their columns through the
 * raw-value helpers, while pLevel is read through GetRawValueEnum with the enum type passed in.
 * CreateRules adds not-null checks for every column except Description, and length caps of 15 for
 * Code, 100 for Description and 5 for RepCode. InitDefaultValues sets ID, RevNum and Reserved,
 * which leaves Code, pLevel and RepCode for the caller.
 */
namespace Britetor.Data.DataObjects {
	using System;
	using System.Data;

	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	/// <summary>表 plPayrollLevel 的数据对象类。</summary>
	public class plPayrollLevelDataObject : slDataObject {

		/// <summary> 对象构造函数。</summary>
		public plPayrollLevelDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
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

		/// <summary>属性plRevNum。字段说明: Rev num</summary>
		public Int32? RevNum {
			get {
				// Read as Int32?; InitDefaultValues starts it at 1.
				return GetRawValue<Int32?>("plRevNum");
			}
			set {
				this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
			}
		}

		#region 枚举类型 pLevelEnum

		/// <summary>pLevelEnum 枚举类型。
		/// <para>Regular</para>
		/// <para>Retroactive</para>
		/// </summary>
		public enum pLevelEnum { // enum
			/// <summary>Regular</summary>
			Regular = 1,
			/// <summary>Retroactive</summary>
			Retroactive = 2,
		}

		#endregion

		/// <summary>属性plpLevel。字段说明: Level</summary>
		public pLevelEnum? pLevel { // Enum type
			// The property is named pLevel and its column plpLevel, keeping the usual pl-prefix
			// pairing.
			get {
				// GetRawValueEnum receives typeof(pLevelEnum) to turn the raw value into the enum;
				// the members are numbered from 1 (Regular) and 2 (Retroactive), so the enum's
				// default of 0 is not a named member.
				return GetRawValueEnum<pLevelEnum?>(typeof(pLevelEnum), "plpLevel");
			}
			set {
				// SetRawValueNullable takes the enum as its underlying type, so either a level or
				// null can be assigned.
				this.SetRawValueNullable<pLevelEnum>("plpLevel", "pLevel", value);
			}
		}

		/// <summary>属性plReserved。字段说明: Reserved</summary>
		public Int16? Reserved {
			get {
				// Int16 column that InitDefaultValues sets to 0 on new objects.
				return GetRawValue<Int16?>("plReserved");
			}
			set {
				this.SetRawValueNullable<Int16>("plReserved", "Reserved", value);
			}
		}

		/// <summary>属性plRepCode。字段说明: Report code</summary>
		public String RepCode {
			get {
				// RepCode is both required and limited to five characters by the rules below.
				return GetRawValue<String>("plRepCode");
			}
			set {
				this.SetRawValueString("plRepCode", "RepCode", value);
			}
		}

		/// <summary>检查字段ID是否为空。字段说明: ID</summary>
		private Boolean CheckNull_ID() {
			return (ID != null);
		}

		/// <summary>检查字段Code是否为空。字段说明: Code</summary>
		private Boolean CheckNull_Code() {
			return (Code != null);
		}

		/// <summary>检查字段RevNum是否为空。字段说明: Rev num</summary>
		private Boolean CheckNull_RevNum() {
			return RevNum != null;
		}

		/// <summary>检查字段pLevel是否为空。字段说明: Level</summary>
		private Boolean CheckNull_pLevel() {
			// Only presence is tested, so a numeric value outside the named members would still
			// pass.
			return pLevel != null;
		}

		/// <summary>检查字段Reserved是否为空。字段说明: Reserved</summary>
		private Boolean CheckNull_Reserved() {
			return Reserved != null;
		}

		/// <summary>检查字段RepCode是否为空。字段说明: Report code</summary>
		private Boolean CheckNull_RepCode() {
			return (RepCode != null);
		}

		/// <summary>检查字段Code的尺寸是否超过有效范围。字段说明: Code</summary>
		private Boolean CheckSize_Code() {
			// Null passes here because CheckNull_Code covers it; a 16-character code fails.
			return (Code == null) || (Code.Length <= 15);
		}

		/// <summary>检查字段Description的尺寸是否超过有效范围。字段说明: Description</summary>
		private Boolean CheckSize_Description() {
			// Description has no null rule, so null is accepted and only text over 100 characters
			// fails.
			return (Description == null) || (Description.Length <= 100);
		}

		/// <summary>检查字段RepCode的尺寸是否超过有效范围。字段说明: Report code</summary>
		private Boolean CheckSize_RepCode() {
			// Caps RepCode at five characters: "ABCDE" passes and "ABCDEF" fails, while null
			// passes here and is reported by CheckNull_RepCode instead.
			return (RepCode == null) || (RepCode.Length <= 5);
		}

		/// <summary>创建该类所有的规则。</summary>
		protected override System.Collections.Generic.List<slRule> CreateRules() {
			// Inherited rules come first, then the six not-null checks, then the three length
			// checks.
			System.Collections.Generic.List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
			rules.Add(new SimpleRule("pLevel", "Level cannot be null", new SimpleRuleDelegate(CheckNull_pLevel)));
			rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", new SimpleRuleDelegate(CheckNull_Reserved)));
			// RepCode gets two rules, one for a missing value and one for a value that is too
			// long.
			rules.Add(new SimpleRule("RepCode", "Report code cannot be null", new SimpleRuleDelegate(CheckNull_RepCode)));
			rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
			rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
			rules.Add(new SimpleRule("RepCode", "RepCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_RepCode)));
			return rules;
		}

		/// <summary>设置指定的属性为其缺省值。</summary>
		public override void InitDefaultValues() {
			// The key comes from the virtual NewGuid, which subclasses can override.
			ID = NewGuid();
			RevNum = 1;
			// pLevel, Code and RepCode get no default here, so their not-null rules fail until the
			// caller assigns them.
			Reserved = 0;
		}

		/// <summary>返回一个新的GUID</summary>
		public virtual String NewGuid() {
			return slSys.NewGuid().ToString();
		}
	}
}
