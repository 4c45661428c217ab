/*
 * Wraps one data row as typed properties, so each property reads and writes a column named after
 * it with a "pl" prefix. Strings, nullable numbers and the ParamTypeEnum value go through the base
 * class's raw-value helpers. CreateRules adds six not-null checks and four length limits on top of
 * the base rules. InitDefaultValues gives a new object a fresh ID and a NumericSet of 1, so both
 * required fields are already filled.
 */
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
///RuleParams entity
///<para />RuleParams
/// </summary>
public class plRuleParamsDataObject : slDataObject
{
	/// <summary>
	/// For internal use.
	/// <para />
	/// You should not call this constructor directly to create data objects of this type.
	/// Use slDataObjectMgr to create data objects.
	/// </summary>
	/// <param name="row"></param>
	/// <param name="dataObjectContext"></param>
	public plRuleParamsDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

	/// <summary>
	/// For internal use.
	/// </summary>
	public enum ParamTypeEnum
	{
		/// <summary>
		/// In
		/// </summary>
        In = 0,
		/// <summary>
		/// Out
		/// </summary>
        Out = 1,
		/// <summary>
		/// Dimension
		/// </summary>
        Dimension = 2,
	}
	/// <summary>
	/// ID
	/// </summary>
	public String ID
	{
		get
		{
			// The getter reads the prefixed column "plID", while the setter below also passes the
			// bare property name "ID"; when renaming a property or column, keep both strings in
			// step.
			return GetRawValue<String>("plID");
		}
		set
		{
			SetRawValueString("plID", "ID", value);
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
	/// Set
	/// </summary>
	public String Set
	{
		get
		{
			return GetRawValue<String>("plSet");
		}
		set
		{
			SetRawValueString("plSet", "Set", value);
		}
	}
	/// <summary>
	/// RugdID
	/// </summary>
	public String RugdID
	{
		get
		{
			return GetRawValue<String>("plRugdID");
		}
		set
		{
			SetRawValueString("plRugdID", "RugdID", value);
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
	/// ParamType
	/// </summary>
	public ParamTypeEnum? ParamType
	{
		get
		{
			// The enum is read through GetRawValueEnum with typeof(ParamTypeEnum), so a stored
			// number maps to In (0), Out (1) or Dimension (2).
			return GetRawValueEnum<ParamTypeEnum?>(typeof(ParamTypeEnum), "plParamType");
		}
		set
		{
			SetRawValueNullable<ParamTypeEnum>("plParamType", "ParamType", value);
		}
	}
	/// <summary>
	/// NumericValue
	/// </summary>
	public Decimal? NumericValue
	{
		get
		{
			return GetRawValue<Decimal?>("plNumericValue");
		}
		set
		{
			// The incoming value is passed through GetRoundedValue under the property name
			// "NumericValue" before it is stored. The result is cast back to Decimal?, so that
			// call must return a Decimal or null.
			value = (Decimal?) GetRoundedValue(value, "NumericValue");
			SetRawValueNullable<Decimal>("plNumericValue", "NumericValue", value);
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
	/// RupaID
	/// </summary>
	public String RupaID
	{
		get
		{
			return GetRawValue<String>("plRupaID");
		}
		set
		{
			SetRawValueString("plRupaID", "RupaID", value);
		}
	}
	/// <summary>
	/// DimOrder
	/// </summary>
	public Int16? DimOrder
	{
		get
		{
			return GetRawValue<Int16?>("plDimOrder");
		}
		set
		{
			SetRawValueNullable<Int16>("plDimOrder", "DimOrder", value);
		}
	}
	/// <summary>
	/// eNumValue
	/// </summary>
	public Int16? eNumValue
	{
		get
		{
			return GetRawValue<Int16?>("pleNumValue");
		}
		set
		{
			SetRawValueNullable<Int16>("pleNumValue", "eNumValue", value);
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
	/// <summary>
	/// FieldName
	/// </summary>
	public String FieldName
	{
		get
		{
			return GetRawValue<String>("plFieldName");
		}
		set
		{
			SetRawValueString("plFieldName", "FieldName", value);
		}
	}
	/// <summary>
	/// NumericSet
	/// </summary>
	public Int16? NumericSet
	{
		get
		{
			return GetRawValue<Int16?>("plNumericSet");
		}
		set
		{
			SetRawValueNullable<Int16>("plNumericSet", "NumericSet", value);
		}
	}
	/// <summary>
	/// eStringValue
	/// </summary>
	public String eStringValue
	{
		get
		{
			return GetRawValue<String>("pleStringValue");
		}
		set
		{
			SetRawValueString("pleStringValue", "eStringValue", value);
		}
	}
	/// <summary>
	/// eGuidValue
	/// </summary>
	public String eGuidValue
	{
		get
		{
			return GetRawValue<String>("pleGuidValue");
		}
		set
		{
			SetRawValueString("pleGuidValue", "eGuidValue", value);
		}
	}
	/// <summary>
	/// RuleGroupDefCode
	/// </summary>
	public String RuleGroupDefCode
	{
		get
		{
			return GetRawValue<String>("plRuleGroupDefCode");
		}
		set
		{
			SetRawValueString("plRuleGroupDefCode", "RuleGroupDefCode", value);
		}
	}

	private bool CheckNull_ID()
	{
		return ID != null;
	}

	private bool CheckNull_RuleID()
	{
		return RuleID != null;
	}

	private bool CheckNull_RupdID()
	{
		return RupdID != null;
	}

	private bool CheckNull_RugdID()
	{
		return RugdID != null;
	}

	private bool CheckNull_ParamType()
	{
		return ParamType.HasValue;
	}

	private bool CheckNull_NumericSet()
	{
		// Casting the Int16? to Int32? and comparing with null gives true exactly when NumericSet
		// has a value, the same test as HasValue.
		return (Int32?) NumericSet != null;
	}

	private bool CheckSize_Set()
	{
		// A null Set passes, because no not-null rule covers Set, so it is optional. When present
		// it may hold at most 50 characters, so a 50-character value passes and a 51-character one
		// fails.
		return Set == null || Set.Length <= 50;
	}

	private bool CheckSize_FieldName()
	{
		return FieldName == null || FieldName.Length <= 50;
	}

	private bool CheckSize_eStringValue()
	{
		// eStringValue allows 100 characters, twice the 50 allowed for Set, FieldName and
		// RuleGroupDefCode.
		return eStringValue == null || eStringValue.Length <= 100;
	}

	private bool CheckSize_RuleGroupDefCode()
	{
		return RuleGroupDefCode == null || RuleGroupDefCode.Length <= 50;
	}

	/// <summary>
	/// Create the list of rules for this data object.
	/// </summary>
	/// <returns>The newly created list of rules</returns>
	protected override List<slRule> CreateRules()
	{
		// The base class's rules come first and this class appends its own. Each SimpleRule pairs
		// a property name and message with a delegate that returns true when the value is valid.
		List<slRule> rules = base.CreateRules();

		rules.Add(new SimpleRule("ID", "ID cannot be null",
								new SimpleRuleDelegate(CheckNull_ID)));
		rules.Add(new SimpleRule("RuleID", "Rule cannot be null",
								new SimpleRuleDelegate(CheckNull_RuleID)));
		rules.Add(new SimpleRule("RupdID", "Rule parameter definition cannot be null",
								new SimpleRuleDelegate(CheckNull_RupdID)));
		rules.Add(new SimpleRule("RugdID", "Rule group definition cannot be null",
								new SimpleRuleDelegate(CheckNull_RugdID)));
		rules.Add(new SimpleRule("ParamType", "Type cannot be null",
								new SimpleRuleDelegate(CheckNull_ParamType)));
		// NumericSet must not be null. InitDefaultValues sets it to 1, so a newly created object
		// passes this rule without further setup.
		rules.Add(new SimpleRule("NumericSet", "NumericSet cannot be null",
								new SimpleRuleDelegate(CheckNull_NumericSet)));

		// The length rules follow the not-null rules. Only Set, FieldName, eStringValue and
		// RuleGroupDefCode have length limits here, and each of them is allowed to be null.
		rules.Add(new SimpleRule("Set", "Set exceeds the maximum length assigned",
					new SimpleRuleDelegate(CheckSize_Set)));
		rules.Add(new SimpleRule("FieldName", "FieldName exceeds the maximum length assigned",
					new SimpleRuleDelegate(CheckSize_FieldName)));
		rules.Add(new SimpleRule("eStringValue", "eStringValue exceeds the maximum length assigned",
					new SimpleRuleDelegate(CheckSize_eStringValue)));
		rules.Add(new SimpleRule("RuleGroupDefCode", "RuleGroupDefCode exceeds the maximum length assigned",
					new SimpleRuleDelegate(CheckSize_RuleGroupDefCode)));
		
		return rules;
	}

	/// <summary>
	/// Initialize default values
	/// </summary>
	public override void InitDefaultValues()
	{
		// The ID is taken from the virtual NewGuid, so a subclass can supply its own identifier
		// scheme. It is set before NumericSet, though neither default depends on the other.
		ID = NewGuid();
		NumericSet = 1;
	}

	/// <summary>
	/// Create a new GUID
	/// </summary>
	/// <returns></returns>
	public virtual String NewGuid()
	{
		// The GUID from slSys.NewGuid is turned into a string, because ID and every other
		// reference field in this class is a String.
		return slSys.NewGuid().ToString();
	}
}
}
