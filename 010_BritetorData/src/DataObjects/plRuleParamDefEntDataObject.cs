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
///RuleParamDefEnt entity
///<para />RuleParamDefEnt
/// </summary>
public class plRuleParamDefEntDataObject : slDataObject
{
	/// <summary>
	/// For internal use.
	/// <para />
	/// You should not call this constructor directly to create data objects of this type.
	/// Use slDataObjectMgr to create data objects.
	/// </summary>
	/// <param name="row"></param>
	/// <param name="dataObjectContext"></param>
	public plRuleParamDefEntDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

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
	/// RupdID
	/// </summary>
	public String RupdID
	{
		get
		{
			return GetRawValue<String>("plRupdID");
		}
		set
		{
			SetRawValueString("plRupdID", "RupdID", value);
		}
	}
	/// <summary>
	/// ApenID
	/// </summary>
	public String ApenID
	{
		get
		{
			return GetRawValue<String>("plApenID");
		}
		set
		{
			SetRawValueString("plApenID", "ApenID", value);
		}
	}

	private bool CheckNull_ID()
	{
		return ID != null;
	}

	private bool CheckNull_RupdID()
	{
		return RupdID != null;
	}

	/// <summary>
	/// Each row links one parameter definition (RupdID) to one application entity (ApenID), and
	/// both sides must be present.
	/// </summary>
	private bool CheckNull_ApenID()
	{
		return ApenID != null;
	}

	/// <summary>
	/// Create the list of rules for this data object.
	/// </summary>
	/// <returns>The newly created list of rules</returns>
	protected override List<slRule> CreateRules()
	{
		List<slRule> rules = base.CreateRules();

		// This entity has no length rules, only the three null rules.
		rules.Add(new SimpleRule("ID", "ID cannot be null",
								new SimpleRuleDelegate(CheckNull_ID)));
		rules.Add(new SimpleRule("RupdID", "Rule parameter definition cannot be null",
								new SimpleRuleDelegate(CheckNull_RupdID)));
		rules.Add(new SimpleRule("ApenID", "Application entity cannot be null",
								new SimpleRuleDelegate(CheckNull_ApenID)));
		
		return rules;
	}

	/// <summary>
	/// Initialize default values
	/// </summary>
	public override void InitDefaultValues()
	{
		// RupdID is not filled in here; it has to be set separately, or it must come from the
		// parent collection.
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
