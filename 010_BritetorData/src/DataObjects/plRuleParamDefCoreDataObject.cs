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
///Rule Parameter Definition
///<para />RuleParamDef entity
/// </summary>
public class plRuleParamDefCoreDataObject : slDataObject
{
	/// <summary>
	/// For internal use.
	/// <para />
	/// You should not call this constructor directly to create data objects of this type.
	/// Use slDataObjectMgr to create data objects.
	/// </summary>
	/// <param name="row"></param>
	/// <param name="dataObjectContext"></param>
	public plRuleParamDefCoreDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

	/// <summary>
	/// For internal use.
	/// </summary>
	public enum ParamTypeEnum
	{
		/// <summary>
		/// Field
		/// </summary>
        Field = 1,
		/// <summary>
		/// Scale
		/// </summary>
        Scale = 2,
	}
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
	/// RudeID
	/// </summary>
	public String RudeID
	{
		get
		{
			return GetRawValue<String>("plRudeID");
		}
		set
		{
			SetRawValueString("plRudeID", "RudeID", value);
		}
	}
	/// <summary>
	/// Code
	/// </summary>
	public String Code
	{
		get
		{
			return GetRawValue<String>("plCode");
		}
		set
		{
			SetRawValueString("plCode", "Code", value);
		}
	}
	/// <summary>
	/// ParamType
	/// </summary>
	public ParamTypeEnum? ParamType
	{
		get
		{
			// Holds only Field (1) or Scale (2); this enum shares its name with, but not the
			// members of, the one in plRuleParamDefDataObject.
			return GetRawValueEnum<ParamTypeEnum?>(typeof(ParamTypeEnum), "plParamType");
		}
		set
		{
			SetRawValueNullable<ParamTypeEnum>("plParamType", "ParamType", value);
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
	/// <summary>
	/// FideID
	/// </summary>
	public String FideID
	{
		get
		{
			return GetRawValue<String>("plFideID");
		}
		set
		{
			SetRawValueString("plFideID", "FideID", value);
		}
	}
	/// <summary>
	/// ScdeID
	/// </summary>
	public String ScdeID
	{
		get
		{
			return GetRawValue<String>("plScdeID");
		}
		set
		{
			SetRawValueString("plScdeID", "ScdeID", value);
		}
	}

	private bool CheckNull_ID()
	{
		return ID != null;
	}

	private bool CheckNull_RudeID()
	{
		return RudeID != null;
	}

	private bool CheckNull_Code()
	{
		return Code != null;
	}

	private bool CheckNull_ParamType()
	{
		return ParamType.HasValue;
	}

	private bool CheckSize_Code()
	{
		// Code here is limited to 15 characters, not the 50 allowed on plRuleParamDefDataObject; a
		// null passes and is reported by the null rule instead.
		return Code == null || Code.Length <= 15;
	}

	/// <summary>
	/// Create the list of rules for this data object.
	/// </summary>
	/// <returns>The newly created list of rules</returns>
	protected override List<slRule> CreateRules()
	{
		// ApenID, FideID and ScdeID get no rules below, so any of them may be left null.
		List<slRule> rules = base.CreateRules();

		rules.Add(new SimpleRule("ID", "ID cannot be null",
								new SimpleRuleDelegate(CheckNull_ID)));
		rules.Add(new SimpleRule("RudeID", "Rule definition cannot be null",
								new SimpleRuleDelegate(CheckNull_RudeID)));
		rules.Add(new SimpleRule("Code", "Code cannot be null",
								new SimpleRuleDelegate(CheckNull_Code)));
		rules.Add(new SimpleRule("ParamType", "Param type cannot be null",
								new SimpleRuleDelegate(CheckNull_ParamType)));

		rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned",
					new SimpleRuleDelegate(CheckSize_Code)));
		
		return rules;
	}

	/// <summary>
	/// Initialize default values
	/// </summary>
	public override void InitDefaultValues()
	{
		// Only ID gets a default; RudeID, Code and ParamType must still be set before the object
		// passes validation.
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
