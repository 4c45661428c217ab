using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
/// <summary>
///RulesInSet entity
///<para />RulesInSet
/// </summary>
public class plRulesInSetDataObject : slDataObject
{
	/// <summary>
	/// For internal use.
	/// <para />
	/// You should not call this constructor directly to create data objects of this type.
	/// Use slDataObjectMgr to create data objects.
	/// </summary>
	/// <param name="row"></param>
	/// <param name="dataObjectContext"></param>
	public plRulesInSetDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

	/// <summary>
	/// ID
	/// </summary>
	public String ID
	{
		get
		{
			return GetRawValue<String>("plID");
		}
		set
		{
			SetRawValueString("plID", "ID", value);
		}
	}
	/// <summary>
	/// SofrID
	/// </summary>
	public String SofrID
	{
		get
		{
			return GetRawValue<String>("plSofrID");
		}
		set
		{
			SetRawValueString("plSofrID", "SofrID", value);
		}
	}
	/// <summary>
	/// RuleID
	/// </summary>
	public String RuleID
	{
		get
		{
			return GetRawValue<String>("plRuleID");
		}
		set
		{
			SetRawValueString("plRuleID", "RuleID", value);
		}
	}
	/// <summary>
	/// CalcOrder
	/// </summary>
	public Int32? CalcOrder
	{
		get
		{
			// CalcOrder is the position of the rule within the set named by SofrID; it has no
			// default and must be set before validation passes.
			return GetRawValue<Int32?>("plCalcOrder");
		}
		set
		{
			SetRawValueNullable<Int32>("plCalcOrder", "CalcOrder", value);
		}
	}

	private bool CheckNull_ID()
	{
		return ID != null;
	}

	private bool CheckNull_SofrID()
	{
		return SofrID != null;
	}

	private bool CheckNull_RuleID()
	{
		return RuleID != null;
	}

	private bool CheckNull_CalcOrder()
	{
		// Only presence is checked; zero, negative or repeated positions within one set are not
		// rejected here.
		return CalcOrder.HasValue;
	}

	/// <summary>
	/// Create the list of rules for this data object.
	/// </summary>
	/// <returns>The newly created list of rules</returns>
	protected override List<slRule> CreateRules()
	{
		List<slRule> rules = base.CreateRules();

		rules.Add(new SimpleRule("ID", "ID cannot be null",
								new SimpleRuleDelegate(CheckNull_ID)));
		rules.Add(new SimpleRule("SofrID", "Set of rules cannot be null",
								new SimpleRuleDelegate(CheckNull_SofrID)));
		rules.Add(new SimpleRule("RuleID", "Rule cannot be null",
								new SimpleRuleDelegate(CheckNull_RuleID)));
		rules.Add(new SimpleRule("CalcOrder", "CalcOrder cannot be null",
								new SimpleRuleDelegate(CheckNull_CalcOrder)));
		
		return rules;
	}

	/// <summary>
	/// Initialize default values
	/// </summary>
	public override void InitDefaultValues()
	{
		// Unlike the other entities, only ID gets a default here; SofrID, RuleID and CalcOrder
		// must all be set by the caller.
		ID = NewGuid();
	}

	/// <summary>
	/// Create a new GUID
	/// </summary>
	/// <returns></returns>
	public virtual String NewGuid()
	{
		return slSys.NewGuid().ToString();
	}
}
}
