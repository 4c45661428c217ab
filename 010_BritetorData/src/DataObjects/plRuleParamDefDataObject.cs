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
///RuleParamDef entity
///<para />RuleParamDef
/// </summary>
public class plRuleParamDefDataObject : slDataObject
{
	/// <summary>
	/// For internal use.
	/// <para />
	/// You should not call this constructor directly to create data objects of this type.
	/// Use slDataObjectMgr to create data objects.
	/// </summary>
	/// <param name="row"></param>
	/// <param name="dataObjectContext"></param>
	public plRuleParamDefDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

	/// <summary>
	/// For internal use.
	/// </summary>
	public enum FieldTypeEnum
	{
		/// <summary>
		/// Integer
		/// </summary>
        Integer = 0,
		/// <summary>
		/// Real
		/// </summary>
        Real = 1,
		/// <summary>
		/// Money
		/// </summary>
        Money = 2,
		/// <summary>
		/// Boolean
		/// </summary>
        Boolean = 3,
		/// <summary>
		/// Enum
		/// </summary>
        Enum = 4,
		/// <summary>
		/// Date
		/// </summary>
        Date = 5,
		/// <summary>
		/// Time
		/// </summary>
        Time = 6,
		/// <summary>
		/// String
		/// </summary>
        String = 7,
		/// <summary>
		/// Duration
		/// </summary>
        Duration = 8,
		/// <summary>
		/// Lookup
		/// </summary>
        Lookup = 10,
	}
	/// <summary>
	/// ID
	/// </summary>
	public String ID
	{
		// Reads and writes column "plID"; the property name "ID" passed to the setter is the one
		// the validation rules report against.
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
	/// Description
	/// </summary>
	public String Description
	{
		get
		{
			return GetRawValue<String>("plDescription");
		}
		set
		{
			SetRawValueString("plDescription", "Description", value);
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
	/// FieldType
	/// </summary>
	public FieldTypeEnum? FieldType
	{
		get
		{
			// A null column yields null here, which is what the FieldType rule in CreateRules
			// reports as a missing value.
			return GetRawValueEnum<FieldTypeEnum?>(typeof(FieldTypeEnum), "plFieldType");
		}
		set
		{
			SetRawValueNullable<FieldTypeEnum>("plFieldType", "FieldType", value);
		}
	}
	/// <summary>
	/// Mandatory
	/// <para />
	/// Indicates whether a value must be assigned to this field.
	/// </summary>
	public Int16? Mandatory
	{
		get
		{
			return GetRawValue<Int16?>("plMandatory");
		}
		set
		{
			SetRawValueNullable<Int16>("plMandatory", "Mandatory", value);
		}
	}
	/// <summary>
	/// For internal use.
	/// </summary>
	public enum InOutEnum
	{
		/// <summary>
		/// In
		/// </summary>
        In = 0,
		/// <summary>
		/// Out
		/// </summary>
        Out = 1,
	}
	/// <summary>
	/// InOut
	/// </summary>
	public InOutEnum? InOut
	{
		get
		{
			return GetRawValueEnum<InOutEnum?>(typeof(InOutEnum), "plInOut");
		}
		set
		{
			SetRawValueNullable<InOutEnum>("plInOut", "InOut", value);
		}
	}
	/// <summary>
	/// For internal use.
	/// </summary>
	public enum ParamTypeEnum
	{
		/// <summary>
		/// Fielddef
		/// </summary>
        Fielddef = 1,
		/// <summary>
		/// Scale
		/// </summary>
        Scale = 2,
		/// <summary>
		/// Number
		/// </summary>
        Number = 3,
		/// <summary>
		/// FS
		/// </summary>
        FS = 4,
		/// <summary>
		/// SN
		/// </summary>
        SN = 5,
		/// <summary>
		/// All
		/// </summary>
        All = 6,
		/// <summary>
		/// FN
		/// </summary>
        FN = 7,
		/// <summary>
		/// FEnum
		/// </summary>
        FEnum = 8,
		/// <summary>
		/// FLookup
		/// </summary>
        FLookup = 9,
		/// <summary>
		/// FlookupVal
		/// </summary>
        FlookupVal = 10,
	}
	/// <summary>
	/// ParamType
	/// </summary>
	public ParamTypeEnum? ParamType
	{
		get
		{
			return GetRawValueEnum<ParamTypeEnum?>(typeof(ParamTypeEnum), "plParamType");
		}
		set
		{
			SetRawValueNullable<ParamTypeEnum>("plParamType", "ParamType", value);
		}
	}
	/// <summary>
	/// 1:N relation (RuleParamDefEnt - RuleParamDef)
	/// </summary>
	private plRuleParamDefEntCollection _RuleParamDefEnt;
	/// <summary>
	/// RuleParamDefEnt
	/// </summary>
	[slTypedCollection(typeof(plRuleParamDefEntDataObject))]
	public plRuleParamDefEntCollection RuleParamDefEnt
	{
		get
		{
			// Built once on first access and cached, so every later read returns the same
			// collection bound to this object and its context.
			if (_RuleParamDefEnt == null)
			{
				_RuleParamDefEnt = new plRuleParamDefEntCollection();
				_RuleParamDefEnt.ParentObject = this;
				// The relation name ties this object's plID to plRupdID on the child rows; a
				// different name would link the collection to the wrong relation.
				_RuleParamDefEnt.RelationName = "plRuleParamDefplIDToplRuleParamDefEntplRupdIDRel";
				// Child objects share the parent's context, so they take part in the same set of
				// changes as this object.
				_RuleParamDefEnt.DataObjectContext = this.DataObjectContext;
			}

			return _RuleParamDefEnt;	
		}
	}

	private bool CheckNull_ID()
	{
		return ID != null;
	}

	private bool CheckNull_Code()
	{
		return Code != null;
	}

	private bool CheckNull_RugdID()
	{
		return RugdID != null;
	}

	private bool CheckNull_FieldType()
	{
		return FieldType.HasValue;
	}

	private bool CheckNull_Mandatory()
	{
		// Widening Int16? to Int32? keeps null as null, so this returns true for any assigned
		// value, zero included.
		return (Int32?) Mandatory != null;
	}

	private bool CheckNull_InOut()
	{
		return InOut.HasValue;
	}

	private bool CheckNull_ParamType()
	{
		return ParamType.HasValue;
	}

	private bool CheckSize_Code()
	{
		// A null Code passes here; the missing value is reported once by CheckNull_Code instead of
		// twice.
		return Code == null || Code.Length <= 50;
	}

	private bool CheckSize_Description()
	{
		// Description has no null rule, so it may stay null, and when set it may hold at most 100
		// characters.
		return Description == null || Description.Length <= 100;
	}

	/// <summary>
	/// Create the list of rules for this data object.
	/// </summary>
	/// <returns>The newly created list of rules</returns>
	protected override List<slRule> CreateRules()
	{
		// Base rules come first and these are appended, so any rules the base class defines still
		// run.
		List<slRule> rules = base.CreateRules();

		rules.Add(new SimpleRule("ID", "ID cannot be null",
								new SimpleRuleDelegate(CheckNull_ID)));
		rules.Add(new SimpleRule("Code", "Code cannot be null",
								new SimpleRuleDelegate(CheckNull_Code)));
		rules.Add(new SimpleRule("RugdID", "Rule group definition cannot be null",
								new SimpleRuleDelegate(CheckNull_RugdID)));
		rules.Add(new SimpleRule("FieldType", "Field type cannot be null",
								new SimpleRuleDelegate(CheckNull_FieldType)));
		rules.Add(new SimpleRule("Mandatory", "Mandatory cannot be null",
								new SimpleRuleDelegate(CheckNull_Mandatory)));
		rules.Add(new SimpleRule("InOut", "In or out cannot be null",
								new SimpleRuleDelegate(CheckNull_InOut)));
		rules.Add(new SimpleRule("ParamType", "Type cannot be null",
								new SimpleRuleDelegate(CheckNull_ParamType)));

		// Length rules follow the null rules; a Code of 51 characters fails only this rule, a null
		// Code fails only the null rule.
		rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned",
					new SimpleRuleDelegate(CheckSize_Code)));
		rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned",
					new SimpleRuleDelegate(CheckSize_Description)));
		
		return rules;
	}

	/// <summary>
	/// Initialize default values
	/// </summary>
	public override void InitDefaultValues()
	{
		// Each new object gets a fresh identifier, so ID already satisfies its null rule right
		// after creation.
		ID = NewGuid();
		// Mandatory starts at 0 rather than null, so a new definition passes the Mandatory null
		// rule without an explicit choice.
		Mandatory = 0;
	}

	/// <summary>
	/// Create a new GUID
	/// </summary>
	/// <returns></returns>
	public virtual String NewGuid()
	{
		// Virtual so that a subclass can supply identifiers another way; InitDefaultValues always
		// goes through this method.
		return slSys.NewGuid().ToString();
	}
}
}
