/*
 * Wraps one data row that pairs a contract with a set of rules and a single rule, together with
 * two calculation-order numbers and several condition strings. Each property reads its
 * "pl"-prefixed column through GetRawValue and writes it through a base setter, passing both the
 * column name and the property name. CreateRules adds null and maximum-length checks over those
 * same properties to the base rule list. InitDefaultValues gives a new record its ID from the
 * overridable NewGuid.
 */
namespace Britetor.Data.DataObjects 
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	/// <summary>
	/// Declares no fields of its own, so every value is read and written through the base class by
	/// column name.
	/// </summary>
	public class plvContractRulesDataObject : slDataObject
	{
		/// <summary>
		/// The constructor only hands the row and context to the base. Defaults come from
		/// InitDefaultValues, not from here.
		/// </summary>
		public plvContractRulesDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}

		/// <summary>
		/// All three contract columns have null rules in CreateRules. ContractCode may hold at most
		/// 50 characters and ContractDescr at most 255.
		/// </summary>
		public string ContractID
		{
			get { return base.GetRawValue<string>("plContractID"); }
			set { base.SetRawValueString("plContractID", "ContractID", value); }
		}

		public string ContractCode
		{
			get { return base.GetRawValue<string>("plContractCode"); }
			set { base.SetRawValueString("plContractCode", "ContractCode", value); }
		}

		public string ContractDescr
		{
			get { return base.GetRawValue<string>("plContractDescr"); }
			set { base.SetRawValueString("plContractDescr", "ContractDescr", value); }
		}

		/// <summary>
		/// All three rule-set columns are required. SetOfRuleCode is limited to 50 characters and
		/// SetOfRuleDescr to 100.
		/// </summary>
		public string SetOfRuleID
		{
			get { return base.GetRawValue<string>("plSetOfRuleID"); }
			set { base.SetRawValueString("plSetOfRuleID", "SetOfRuleID", value); }
		}

		public string SetOfRuleCode
		{
			get { return base.GetRawValue<string>("plSetOfRuleCode"); }
			set { base.SetRawValueString("plSetOfRuleCode", "SetOfRuleCode", value); }
		}

		public string SetOfRuleDescr
		{
			get { return base.GetRawValue<string>("plSetOfRuleDescr"); }
			set { base.SetRawValueString("plSetOfRuleDescr", "SetOfRuleDescr", value); }
		}

		/// <summary>
		/// All three rule columns are required, with the same limits as the rule-set pair: 50
		/// characters for RuleCode and 100 for RuleDescr.
		/// </summary>
		public string RuleID
		{
			get { return base.GetRawValue<string>("plRuleID"); }
			set { base.SetRawValueString("plRuleID", "RuleID", value); }
		}

		public string RuleCode
		{
			get { return base.GetRawValue<string>("plRuleCode"); }
			set { base.SetRawValueString("plRuleCode", "RuleCode", value); }
		}

		public string RuleDescr
		{
			get { return base.GetRawValue<string>("plRuleDescr"); }
			set { base.SetRawValueString("plRuleDescr", "RuleDescr", value); }
		}

		/// <summary>
		/// InitDefaultValues fills this with a new GUID string, and CheckNull_ID requires it.
		/// </summary>
		public string ID
		{
			get { return base.GetRawValue<string>("plID"); }
			set { base.SetRawValueString("plID", "ID", value); }
		}

		/// <summary>
		/// The setter goes through SetRawValueNullable&lt;int&gt;, so null can be stored here.
		/// CheckNull_ContractSetCalcOrder then reports a null value as a rule failure;
		/// RulesInSetCalcOrder behaves the same way.
		/// </summary>
		public int? ContractSetCalcOrder
		{
			get { return base.GetRawValue<int?>("plContractSetCalcOrder"); }
			set { base.SetRawValueNullable<int>("plContractSetCalcOrder", "ContractSetCalcOrder", value); }
		}

		public int? RulesInSetCalcOrder
		{
			get { return base.GetRawValue<int?>("plRulesInSetCalcOrder"); }
			set { base.SetRawValueNullable<int>("plRulesInSetCalcOrder", "RulesInSetCalcOrder", value); }
		}

		/// <summary>
		/// PacnIDCalc and the Cond*Str properties after it have no null or length rule in this
		/// class, so a null value or a string of any length passes its validation.
		/// </summary>
		public string PacnIDCalc
		{
			get { return base.GetRawValue<string>("plPacnIDCalc"); }
			set { base.SetRawValueString("plPacnIDCalc", "PacnIDCalc", value); }
		}

		public string CondAttemptStr
		{
			get { return base.GetRawValue<string>("plCondAttemptStr"); }
			set { base.SetRawValueString("plCondAttemptStr", "CondAttemptStr", value); }
		}

		public string CondLvlStr
		{
			get { return base.GetRawValue<string>("plCondLvlStr"); }
			set { base.SetRawValueString("plCondLvlStr", "CondLvlStr", value); }
		}

		public string CondPaprStr
		{
			get { return base.GetRawValue<string>("plCondPaprStr"); }
			set { base.SetRawValueString("plCondPaprStr", "CondPaprStr", value); }
		}

		public string CondPatyStr
		{
			get { return base.GetRawValue<string>("plCondPatyStr"); }
			set { base.SetRawValueString("plCondPatyStr", "CondPatyStr", value); }
		}

		public string CondPhaseStr
		{
			get { return base.GetRawValue<string>("plCondPhaseStr"); }
			set { base.SetRawValueString("plCondPhaseStr", "CondPhaseStr", value); }
		}

		public string CondStr
		{
			get { return base.GetRawValue<string>("plCondStr"); }
			set { base.SetRawValueString("plCondStr", "CondStr", value); }
		}

		/// <summary>
		/// Each null check returns true when the value is present. A false return is what makes the
		/// paired SimpleRule report its message.
		/// </summary>
		private Boolean CheckNull_ContractID()
		{
			return this.ContractID != null;
		}

		private Boolean CheckNull_ContractCode()
		{
			return this.ContractCode != null;
		}

		private Boolean CheckNull_ContractDescr()
		{
			return this.ContractDescr != null;
		}

		private Boolean CheckNull_SetOfRuleID()
		{
			return this.SetOfRuleID != null;
		}

		private Boolean CheckNull_SetOfRuleCode()
		{
			return this.SetOfRuleCode != null;
		}

		private Boolean CheckNull_SetOfRuleDescr()
		{
			return this.SetOfRuleDescr != null;
		}

		private Boolean CheckNull_RuleID()
		{
			return this.RuleID != null;
		}

		private Boolean CheckNull_RuleCode()
		{
			return this.RuleCode != null;
		}

		private Boolean CheckNull_RuleDescr()
		{
			return this.RuleDescr != null;
		}

		private Boolean CheckNull_ID()
		{
			return this.ID != null;
		}

		private Boolean CheckNull_ContractSetCalcOrder()
		{
			return this.ContractSetCalcOrder != null;
		}

		private Boolean CheckNull_RulesInSetCalcOrder()
		{
			return this.RulesInSetCalcOrder != null;
		}

		/// <summary>
		/// A null value counts as passing here, so a missing value is reported once, by its null
		/// rule, rather than twice. For example, a 50-character ContractCode passes and a
		/// 51-character one fails. A null ContractCode passes this check but fails
		/// CheckNull_ContractCode.
		/// </summary>
		private Boolean CheckSize_ContractCode()
		{
			return this.ContractCode == null || this.ContractCode.Length <= 50;
		}

		private Boolean CheckSize_ContractDescr()
		{
			return this.ContractDescr == null || this.ContractDescr.Length <= 255;
		}

		private Boolean CheckSize_SetOfRuleCode()
		{
			return this.SetOfRuleCode == null || this.SetOfRuleCode.Length <= 50;
		}

		private Boolean CheckSize_SetOfRuleDescr()
		{
			return this.SetOfRuleDescr == null || this.SetOfRuleDescr.Length <= 100;
		}

		private Boolean CheckSize_RuleCode()
		{
			return this.RuleCode == null || this.RuleCode.Length <= 50;
		}

		private Boolean CheckSize_RuleDescr()
		{
			return this.RuleDescr == null || this.RuleDescr.Length <= 100;
		}

		/// <summary>
		/// Starts from the base list so inherited rules are kept, then appends 12 null rules and 6
		/// length rules. As a result, ContractCode, ContractDescr, SetOfRuleCode, SetOfRuleDescr,
		/// RuleCode and RuleDescr each carry two rules under the same property name.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			var list = base.CreateRules();
			list.Add(new SimpleRule("ContractID", "Contract ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ContractID)));
			list.Add(new SimpleRule("ContractCode", "Contract code cannot be null", new SimpleRuleDelegate(this.CheckNull_ContractCode)));
			list.Add(new SimpleRule("ContractDescr", "Contract description cannot be null", new SimpleRuleDelegate(this.CheckNull_ContractDescr)));
			list.Add(new SimpleRule("SetOfRuleID", "SetOfRuleID cannot be null", new SimpleRuleDelegate(this.CheckNull_SetOfRuleID)));
			list.Add(new SimpleRule("SetOfRuleCode", "SetOfRuleCode cannot be null", new SimpleRuleDelegate(this.CheckNull_SetOfRuleCode)));
			list.Add(new SimpleRule("SetOfRuleDescr", "SetOfRuleDescr cannot be null", new SimpleRuleDelegate(this.CheckNull_SetOfRuleDescr)));
			list.Add(new SimpleRule("RuleID", "Rule cannot be null", new SimpleRuleDelegate(this.CheckNull_RuleID)));
			list.Add(new SimpleRule("RuleCode", "RuleCode cannot be null", new SimpleRuleDelegate(this.CheckNull_RuleCode)));
			list.Add(new SimpleRule("RuleDescr", "Rule description cannot be null", new SimpleRuleDelegate(this.CheckNull_RuleDescr)));
			list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
			list.Add(new SimpleRule("ContractSetCalcOrder", "ContractSetCalcOrder cannot be null", new SimpleRuleDelegate(this.CheckNull_ContractSetCalcOrder)));
			list.Add(new SimpleRule("RulesInSetCalcOrder", "RulesInSetCalcOrder cannot be null", new SimpleRuleDelegate(this.CheckNull_RulesInSetCalcOrder)));
			// The length rules come after all the null rules. They check only the code and
			// description columns; the ID columns have no size limit here.
			list.Add(new SimpleRule("ContractCode", "ContractCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_ContractCode)));
			list.Add(new SimpleRule("ContractDescr", "ContractDescr exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_ContractDescr)));
			list.Add(new SimpleRule("SetOfRuleCode", "SetOfRuleCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_SetOfRuleCode)));
			list.Add(new SimpleRule("SetOfRuleDescr", "SetOfRuleDescr exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_SetOfRuleDescr)));
			list.Add(new SimpleRule("RuleCode", "RuleCode exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_RuleCode)));
			list.Add(new SimpleRule("RuleDescr", "RuleDescr exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_RuleDescr)));
			return list;
		}

		/// <summary>
		/// Only ID is given a default. The two calculation orders and all the contract, rule-set
		/// and rule columns start unset, so a fresh record fails those null rules until a caller
		/// assigns them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}

		/// <summary>
		/// Returns the slSys.NewGuid() result as a string. Because the method is virtual, a
		/// subclass can override which ID a new record gets from InitDefaultValues.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}


}
