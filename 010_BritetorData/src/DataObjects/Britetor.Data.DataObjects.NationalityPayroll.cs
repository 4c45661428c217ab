/*
 * Defines row-backed data objects for nationality, nat table, pay overtime, payroll calculation
 * script, payroll condition and payroll event records. Each class wraps a DataRow given at
 * construction together with an slDataObjectContext. Its typed properties read and write a column
 * named with a "pl" prefix and pass the property name along with it. Validation is declared in
 * CreateRules, which takes the base list and appends SimpleRule entries that pair a property name
 * and message with a private predicate. InitDefaultValues fills a fresh ID from the overridable
 * NewGuid and, in most classes, a starting revision number. Condition and event objects lazily
 * create child collections bound to a named relation and the same context.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.DataObjects
{
  /// <summary>
  /// Nationality record with an ID, a Code of up to 15 characters, an optional Description of up to
  /// 100 characters and a revision number.
  /// </summary>
  public class plNationalityDataObject :slDataObject
  {

    /// <summary>
    /// Adds no setup of its own, so every property value comes from the row handed to the base
    /// class.
    /// </summary>
    public plNationalityDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
    {
    }

    /// <summary>
    /// Stored as a string in plID; nothing here checks its format, but InitDefaultValues fills it
    /// with the text of a new GUID.
    /// </summary>
    public  string ID
    {
      get
      {
        return this.GetRawValue<string>("plID");
      }

      set
      {
        // The second argument is the property name, the same string the SimpleRule entries in
        // CreateRules use for this field.
        this.SetRawValueString("plID", "ID", value);
      }
    }
    
    public  string Code
    {
      get
      {
        return this.GetRawValue<string>("plCode");
      }

      set
      {
        this.SetRawValueString("plCode", "Code", value);
      }
    }
    
    public  string Description
    {
      get
      {
        return this.GetRawValue<string>("plDescription");
      }

      set
      {
        this.SetRawValueString("plDescription", "Description", value);
      }
    }
    
    /// <summary>
    /// Nullable so an unfilled row can be represented; CheckNull_RevNum rejects null at validation
    /// time.
    /// </summary>
    public  Int32? RevNum
    {
      get
      {
        return this.GetRawValue<Int32?>("plRevNum");
      }

      set
      {
        this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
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
    private bool CheckNull_RevNum()
    {
      return RevNum.HasValue;
    }
    /// <summary>
    /// A null Code passes here so that a missing Code is reported only by the null rule; a
    /// 15-character Code passes, a 16-character one fails.
    /// </summary>
    private bool CheckSize_Code()
    {
      return (Code == null) || (Code.Length <= 15);
    }
    /// <summary>
    /// Description has no null rule in this class, so null is valid and only the 100-character
    /// limit applies.
    /// </summary>
    private bool CheckSize_Description()
    {
      return (Description == null) || (Description.Length <= 100);
    }
                      
    protected override List<slRule> CreateRules()
    {
      // Starting from the base list keeps any rules the base class defines; the entries below are
      // appended after them.
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID",
        "ID cannot be null",
        CheckNull_ID));
      rules.Add(new SimpleRule("Code",
        "Code cannot be null",
        CheckNull_Code));
      rules.Add(new SimpleRule("RevNum",
        "Revision number cannot be null",
        CheckNull_RevNum));
      // Code carries two separate rules, presence and length, both registered under the property
      // name "Code".
      rules.Add(new SimpleRule("Code",
        "Code exceeds the maximum length assigned",
        CheckSize_Code));
    rules.Add(new SimpleRule("Description",
        "Description exceeds the maximum length assigned",
        CheckSize_Description));
      return rules;
    }
    

    public override void InitDefaultValues()
    {
      // Going through the virtual NewGuid lets a subclass decide how new IDs are produced.
      this.ID = NewGuid();
      // Starting at 1 makes a freshly initialised object satisfy the RevNum null rule without
      // further input.
      RevNum = 1;
    }
    
    public virtual string NewGuid()
    {
      // Turns the value returned by slSys.NewGuid into a string with ToString, matching the string
      // type of ID.
      return slSys.NewGuid().ToString();
    }
  }

  /// <summary>
  /// Nat table record; unlike the nationality object it requires Description, allows up to 255
  /// characters for it, and adds a required TableType.
  /// </summary>
  public class plNatTablesDataObject :slDataObject
  {

    public plNatTablesDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
    {
    }

    public  string ID
    {
      get
      {
        return this.GetRawValue<string>("plID");
      }

      set
      {
        this.SetRawValueString("plID", "ID", value);
      }
    }
    
    public  string Code
    {
      get
      {
        return this.GetRawValue<string>("plCode");
      }

      set
      {
        this.SetRawValueString("plCode", "Code", value);
      }
    }
    
    public  string Description
    {
      get
      {
        return this.GetRawValue<string>("plDescription");
      }

      set
      {
        this.SetRawValueString("plDescription", "Description", value);
      }
    }
    
    public  TableTypeEnum? TableType
    {
      get
      {
        // The enum type is passed explicitly because the generic argument is the nullable form,
        // from which the underlying enum type is not given directly.
        return this.GetRawValueEnum<TableTypeEnum?>(typeof(TableTypeEnum), "plTableType");
      }

      set
      {
        // Stores the enum value of a non-null argument; a null argument goes through the same
        // nullable setter as the other fields.
        this.SetRawValueNullable<TableTypeEnum>("plTableType", "TableType", value);
      }
    }
    
    public  Int32? RevNum
    {
      get
      {
        return this.GetRawValue<Int32?>("plRevNum");
      }

      set
      {
        this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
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
    /// <summary>
    /// Description is mandatory for nat tables, unlike plNationalityDataObject where it may be
    /// null.
    /// </summary>
    private bool CheckNull_Description()
    {
      return Description != null;
    }
    private bool CheckNull_TableType()
    {
      return TableType.HasValue;
    }
    private bool CheckNull_RevNum()
    {
      return RevNum.HasValue;
    }
    private bool CheckSize_Code()
    {
      return (Code == null) || (Code.Length <= 15);
    }
    private bool CheckSize_Description()
    {
      // The limit here is 255, not the 100 used for the nationality Description.
      return (Description == null) || (Description.Length <= 255);
    }
                      
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID",
        "ID cannot be null",
        CheckNull_ID));
      rules.Add(new SimpleRule("Code",
        "Code cannot be null",
        CheckNull_Code));
      rules.Add(new SimpleRule("Description",
        "Description cannot be null",
        CheckNull_Description));
      // InitDefaultValues does not set TableType, so a new object fails this rule until a caller
      // assigns one.
      rules.Add(new SimpleRule("TableType",
        "Nat table type cannot be null",
        CheckNull_TableType));
      rules.Add(new SimpleRule("RevNum",
        "Revision number cannot be null",
        CheckNull_RevNum));
      rules.Add(new SimpleRule("Code",
        "Code exceeds the maximum length assigned",
        CheckSize_Code));
    rules.Add(new SimpleRule("Description",
        "Description exceeds the maximum length assigned",
        CheckSize_Description));
      return rules;
    }
    
    /// <summary>
    /// Each member has an explicit number, 1 through 6, so reordering the declarations would not
    /// change the stored values.
    /// </summary>
    public enum TableTypeEnum
    {
      
      NatPayroll = 1, //Node type for the nat table payrolls
      
      NatSpec = 2, //node type for the nat table specs
      
      NatReason = 3, //node type for the nat table reasons for absences
      
      NatEx = 4, //node type for the nat table exceptions
      
      NatPaymn = 5, //node type for the nat table payment methods
      
      NatNation = 6, //node type for the nat table nationalities
      
    }
    
    /// <summary>
    /// Sets only ID and RevNum; Code, Description and TableType are still required by the rules and
    /// must be filled by the caller.
    /// </summary>
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
      RevNum = 1;
    }
    
    public virtual string NewGuid()
    {
      return slSys.NewGuid().ToString();
    }
  }

  /// <summary>
  /// Overtime entry for an employee, with durations, start and end times, a second pair of times,
  /// flags, a distance and text fields; only ID, EmplID and RevNum are required.
  /// </summary>
  public class plPayOvertimeDataObject :slDataObject
  {

    public plPayOvertimeDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
    {
    }

    public  string ID
    {
      get
      {
        return this.GetRawValue<string>("plID");
      }

      set
      {
        this.SetRawValueString("plID", "ID", value);
      }
    }
    
    /// <summary>
    /// Required by CheckNull_EmplID and never defaulted, so a new entry is invalid until the
    /// employee ID is set.
    /// </summary>
    public  string EmplID
    {
      get
      {
        return this.GetRawValue<string>("plEmplID");
      }

      set
      {
        this.SetRawValueString("plEmplID", "EmplID", value);
      }
    }
    
    public  Decimal? Duration
    {
      get
      {
        return this.GetRawValue<Decimal?>("plDuration");
      }

      set
      {
        // The incoming value is replaced by GetRoundedValue keyed by "Duration" and cast back to
        // Decimal?, so a later read returns the rounded figure, not the raw input.
        value = (Decimal?)GetRoundedValue(value, "Duration");
        this.SetRawValueNullable<Decimal>("plDuration", "Duration", value);
      }
    }
    
    /// <summary>
    /// StartTime, EndTime, StartTimesec and EndTimesec are each stored independently; CreateRules
    /// places no constraint relating them.
    /// </summary>
    public  DateTime? StartTime
    {
      get
      {
        return this.GetRawValue<DateTime?>("plStartTime");
      }

      set
      {
        this.SetRawValueNullable<DateTime>("plStartTime", "StartTime", value);
      }
    }
    
    public  DateTime? EndTime
    {
      get
      {
        return this.GetRawValue<DateTime?>("plEndTime");
      }

      set
      {
        this.SetRawValueNullable<DateTime>("plEndTime", "EndTime", value);
      }
    }
    
    /// <summary>
    /// No length rule is declared for SepeRes, unlike Ase and Comments.
    /// </summary>
    public  string SepeRes
    {
      get
      {
        return this.GetRawValue<string>("plSepeRes");
      }

      set
      {
        this.SetRawValueString("plSepeRes", "SepeRes", value);
      }
    }
    
    public  string Ase
    {
      get
      {
        return this.GetRawValue<string>("plAse");
      }

      set
      {
        this.SetRawValueString("plAse", "Ase", value);
      }
    }
    
    public  string Comments
    {
      get
      {
        return this.GetRawValue<string>("plComments");
      }

      set
      {
        this.SetRawValueString("plComments", "Comments", value);
      }
    }
    
    /// <summary>
    /// Kept as a nullable Int16 column with no rule attached, so null is accepted.
    /// </summary>
    public  Int16? Cancellation
    {
      get
      {
        return this.GetRawValue<Int16?>("plCancellation");
      }

      set
      {
        this.SetRawValueNullable<Int16>("plCancellation", "Cancellation", value);
      }
    }
    
    /// <summary>
    /// InitDefaultValues sets this to 1 for new entries; no rule requires it afterwards.
    /// </summary>
    public  Int16? UpdateSepe
    {
      get
      {
        return this.GetRawValue<Int16?>("plUpdateSepe");
      }

      set
      {
        this.SetRawValueNullable<Int16>("plUpdateSepe", "UpdateSepe", value);
      }
    }
    
    /// <summary>
    /// Read through GetRawValueEnum with the explicit enum type; defaults to EndS on a new entry.
    /// </summary>
    public  OvertimeEnum? Overtime
    {
      get
      {
        return this.GetRawValueEnum<OvertimeEnum?>(typeof(OvertimeEnum), "plOvertime");
      }

      set
      {
        this.SetRawValueNullable<OvertimeEnum>("plOvertime", "Overtime", value);
      }
    }
    
    public  Decimal? Distance
    {
      get
      {
        return this.GetRawValue<Decimal?>("plDistance");
      }

      set
      {
        // Rounded in the same way as Duration, keyed by "Distance", before it reaches the row.
        value = (Decimal?)GetRoundedValue(value, "Distance");
        this.SetRawValueNullable<Decimal>("plDistance", "Distance", value);
      }
    }
    
    public  Int32? RevNum
    {
      get
      {
        return this.GetRawValue<Int32?>("plRevNum");
      }

      set
      {
        this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
      }
    }
    
    public  DateTime? ReqDate
    {
      get
      {
        return this.GetRawValue<DateTime?>("plReqDate");
      }

      set
      {
        this.SetRawValueNullable<DateTime>("plReqDate", "ReqDate", value);
      }
    }
    
    public  DateTime? StartTimesec
    {
      get
      {
        return this.GetRawValue<DateTime?>("plStartTimesec");
      }

      set
      {
        this.SetRawValueNullable<DateTime>("plStartTimesec", "StartTimesec", value);
      }
    }
    
    public  DateTime? EndTimesec
    {
      get
      {
        return this.GetRawValue<DateTime?>("plEndTimesec");
      }

      set
      {
        this.SetRawValueNullable<DateTime>("plEndTimesec", "EndTimesec", value);
      }
    }
    
       
    private bool CheckNull_ID()
    {
      return ID != null;
    }
    private bool CheckNull_EmplID()
    {
      return EmplID != null;
    }
    private bool CheckNull_RevNum()
    {
      return RevNum.HasValue;
    }
    /// <summary>
    /// A null Ase passes; otherwise up to 255 characters are allowed.
    /// </summary>
    private bool CheckSize_Ase()
    {
      return (Ase == null) || (Ase.Length <= 255);
    }
    private bool CheckSize_Comments()
    {
      return (Comments == null) || (Comments.Length <= 255);
    }
                      
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID",
        "ID cannot be null",
        CheckNull_ID));
      rules.Add(new SimpleRule("EmplID",
        "EmplID cannot be null",
        CheckNull_EmplID));
      // This message says "Revision No", unlike the wording the other classes use for RevNum.
      rules.Add(new SimpleRule("RevNum",
        "Revision No cannot be null",
        CheckNull_RevNum));
      rules.Add(new SimpleRule("Ase",
        "Ase exceeds the maximum length assigned",
        CheckSize_Ase));
    rules.Add(new SimpleRule("Comments",
        "Comments exceeds the maximum length assigned",
        CheckSize_Comments));
      return rules;
    }
    
    /// <summary>
    /// Two explicit values, BeginS = 1 and EndS = 2.
    /// </summary>
    public enum OvertimeEnum
    {
      
      BeginS = 1,
      
      EndS = 2,
      
    }
    
    /// <summary>
    /// Beyond ID and RevNum, also sets UpdateSepe to 1 and Overtime to EndS; EmplID is left for the
    /// caller.
    /// </summary>
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
      RevNum = 1;
      UpdateSepe = 1;
      Overtime = OvertimeEnum.EndS;
    }
    
    public virtual string NewGuid()
    {
      return slSys.NewGuid().ToString();
    }
  }

  /// <summary>
  /// Holds a calculation script as raw bytes together with an ID, a UniqueGuid and a ContID; all
  /// four fields are required and there is no revision number.
  /// </summary>
  public class plPayrollCalcDllDataObject :slDataObject
  {

    public plPayrollCalcDllDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
    {
    }

    public  string ID
    {
      get
      {
        return this.GetRawValue<string>("plID");
      }

      set
      {
        this.SetRawValueString("plID", "ID", value);
      }
    }
    
    public  string UniqueGuid
    {
      get
      {
        return this.GetRawValue<string>("plUniqueGuid");
      }

      set
      {
        this.SetRawValueString("plUniqueGuid", "UniqueGuid", value);
      }
    }
    
    /// <summary>
    /// A byte array is a reference type, so the plain SetRawValue&lt;byte[]&gt; is used instead of
    /// the nullable or string setters.
    /// </summary>
    public  byte[] CalcScript
    {
      get
      {
        return this.GetRawValue<byte[]>("plCalcScript");
      }

      set
      {
        this.SetRawValue<byte[]>("plCalcScript", "CalcScript", value);
      }
    }
    
    public  string ContID
    {
      get
      {
        return this.GetRawValue<string>("plContID");
      }

      set
      {
        this.SetRawValueString("plContID", "ContID", value);
      }
    }
    
       
    private bool CheckNull_ID()
    {
      return ID != null;
    }
    private bool CheckNull_UniqueGuid()
    {
      return UniqueGuid != null;
    }
    private bool CheckNull_CalcScript()
    {
      // Only null fails; an empty byte array counts as present.
      return CalcScript != null;
    }
    private bool CheckNull_ContID()
    {
      return ContID != null;
    }
                      
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID",
        "ID cannot be null",
        CheckNull_ID));
      rules.Add(new SimpleRule("UniqueGuid",
        "UniqueGuid cannot be null",
        CheckNull_UniqueGuid));
      rules.Add(new SimpleRule("CalcScript",
        "Calculation script cannot be null",
        CheckNull_CalcScript));
      rules.Add(new SimpleRule("ContID",
        "Contract cannot be null",
        CheckNull_ContID));
      return rules;
    }
    

    /// <summary>
    /// Sets only ID, leaving UniqueGuid, CalcScript and ContID null, so a new object fails three
    /// rules until the caller fills them.
    /// </summary>
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
    }
    
    public virtual string NewGuid()
    {
      return slSys.NewGuid().ToString();
    }
  }

  /// <summary>
  /// Payroll condition with a code, type, filter data and three child collections of levels,
  /// processes and types that are created on first access.
  /// </summary>
  public class plPayrollConditionDataObject :slDataObject
  {
    /// <summary>
    /// Backing fields for the lazily built collections; they stay null until the matching property
    /// is first read.
    /// </summary>
    private plCondTypePaleCollection _PayrollLevels;
    
    private plCondTypePaprCollection _PayrollProcesses;
    
    private plCondTypePatyCollection _PayrollTypes;
    

    public plPayrollConditionDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
    {
    }

    public  string ID
    {
      get
      {
        return this.GetRawValue<string>("plID");
      }

      set
      {
        this.SetRawValueString("plID", "ID", value);
      }
    }
    
    public  string Code
    {
      get
      {
        return this.GetRawValue<string>("plCode");
      }

      set
      {
        this.SetRawValueString("plCode", "Code", value);
      }
    }
    
    public  string Description
    {
      get
      {
        return this.GetRawValue<string>("plDescription");
      }

      set
      {
        this.SetRawValueString("plDescription", "Description", value);
      }
    }
    
    public  TypeEnum? Type
    {
      get
      {
        return this.GetRawValueEnum<TypeEnum?>(typeof(TypeEnum), "plType");
      }

      set
      {
        this.SetRawValueNullable<TypeEnum>("plType", "Type", value);
      }
    }
    
    public  Int32? RevNum
    {
      get
      {
        return this.GetRawValue<Int32?>("plRevNum");
      }

      set
      {
        this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
      }
    }
    
    public  string Attempt
    {
      get
      {
        return this.GetRawValue<string>("plAttempt");
      }

      set
      {
        this.SetRawValueString("plAttempt", "Attempt", value);
      }
    }
    
    public  string PayrollPhase
    {
      get
      {
        return this.GetRawValue<string>("plPayrollPhase");
      }

      set
      {
        this.SetRawValueString("plPayrollPhase", "PayrollPhase", value);
      }
    }
    
    /// <summary>
    /// FilterCond holds bytes and FilterCondStr holds text; neither has a rule, so both may be
    /// null.
    /// </summary>
    public  byte[] FilterCond
    {
      get
      {
        return this.GetRawValue<byte[]>("plFilterCond");
      }

      set
      {
        this.SetRawValue<byte[]>("plFilterCond", "FilterCond", value);
      }
    }
    
    /// <summary>
    /// Required by CheckNull_Reserved; InitDefaultValues sets it to 0 so new conditions pass.
    /// </summary>
    public  Int16? Reserved
    {
      get
      {
        return this.GetRawValue<Int16?>("plReserved");
      }

      set
      {
        this.SetRawValueNullable<Int16>("plReserved", "Reserved", value);
      }
    }
    
    public  string FilterCondStr
    {
      get
      {
        return this.GetRawValue<string>("plFilterCondStr");
      }

      set
      {
        this.SetRawValueString("plFilterCondStr", "FilterCondStr", value);
      }
    }
    
    /// <summary>
    /// The attribute names the element type of the collection, plCondTypePaleDataObject.
    /// </summary>
    [slTypedCollection(typeof(plCondTypePaleDataObject))]
    public plCondTypePaleCollection PayrollLevels
    {
      get
      {
        // On first read the collection is built and wired to this object, the relation name and
        // the current DataObjectContext; later reads return the same instance without touching
        // these settings.
        if (this._PayrollLevels == null)
        {
          this._PayrollLevels = new plCondTypePaleCollection();
          // ParentObject, RelationName and DataObjectContext are all set before the collection is
          // stored and returned, so callers never see it half configured.
          this._PayrollLevels.ParentObject = this;
          this._PayrollLevels.RelationName = "plPayrollConditionplIDToplCondTypePaleplPacnIDRel";
          this._PayrollLevels.DataObjectContext = this.DataObjectContext;
        }
        return this._PayrollLevels;
      }
    }
    
    [slTypedCollection(typeof(plCondTypePaprDataObject))]
    public plCondTypePaprCollection PayrollProcesses
    {
      get
      {
        // Same lazy pattern as PayrollLevels, using the plCondTypePaprCollection type and its own
        // relation name.
        if (this._PayrollProcesses == null)
        {
          this._PayrollProcesses = new plCondTypePaprCollection();
          this._PayrollProcesses.ParentObject = this;
          this._PayrollProcesses.RelationName = "plPayrollConditionplIDToplCondTypePaprplPacnIDRel";
          this._PayrollProcesses.DataObjectContext = this.DataObjectContext;
        }
        return this._PayrollProcesses;
      }
    }
    
    [slTypedCollection(typeof(plCondTypePatyDataObject))]
    public plCondTypePatyCollection PayrollTypes
    {
      get
      {
        // Same lazy pattern again for the payroll type children, with its own relation name.
        if (this._PayrollTypes == null)
        {
          this._PayrollTypes = new plCondTypePatyCollection();
          this._PayrollTypes.ParentObject = this;
          this._PayrollTypes.RelationName = "plPayrollConditionplIDToplCondTypePatyplPacnIDRel";
          this._PayrollTypes.DataObjectContext = this.DataObjectContext;
        }
        return this._PayrollTypes;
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
    private bool CheckNull_Type()
    {
      return Type.HasValue;
    }
    private bool CheckNull_RevNum()
    {
      return RevNum.HasValue;
    }
    private bool CheckNull_Reserved()
    {
      return Reserved.HasValue;
    }
    private bool CheckSize_Code()
    {
      // Codes here may be up to 50 characters, longer than the 15 allowed for nationality and nat
      // table codes.
      return (Code == null) || (Code.Length <= 50);
    }
    private bool CheckSize_Description()
    {
      return (Description == null) || (Description.Length <= 100);
    }
    private bool CheckSize_Attempt()
    {
      return (Attempt == null) || (Attempt.Length <= 100);
    }
    private bool CheckSize_PayrollPhase()
    {
      return (PayrollPhase == null) || (PayrollPhase.Length <= 100);
    }
                      
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID",
        "ID cannot be null",
        CheckNull_ID));
      rules.Add(new SimpleRule("Code",
        "Code cannot be null",
        CheckNull_Code));
      // InitDefaultValues leaves Type unset, so a new condition fails this rule until a TypeEnum
      // value is assigned.
      rules.Add(new SimpleRule("Type",
        "Type cannot be null",
        CheckNull_Type));
      rules.Add(new SimpleRule("RevNum",
        "Revision number cannot be null",
        CheckNull_RevNum));
      rules.Add(new SimpleRule("Reserved",
        "Reserved cannot be null",
        CheckNull_Reserved));
      rules.Add(new SimpleRule("Code",
        "Code exceeds the maximum length assigned",
        CheckSize_Code));
    rules.Add(new SimpleRule("Description",
        "Description exceeds the maximum length assigned",
        CheckSize_Description));
      rules.Add(new SimpleRule("Attempt",
        "Attempt exceeds the maximum length assigned",
        CheckSize_Attempt));
    rules.Add(new SimpleRule("PayrollPhase",
        "PayrollPhase exceeds the maximum length assigned",
        CheckSize_PayrollPhase));
      return rules;
    }
    
    public enum TypeEnum
    {
      
      /// <summary>
      /// Contract is declared before All but numbered 6 against All's 5; the explicit numbers, not
      /// the order, decide each stored value.
      /// </summary>
      PayrollCalc = 1,
      //Filter for the a condition of type payroll calculation
      
      Employment = 2,
      //Filter for the a condition of type employment
      
      Absence = 3,
      //Filter for the a condition of type absence
      
      CompParams = 4,
      //Filter for the a condition of type compensation parameter
      
      Contract = 6,
      //Filter for the a condition of type contract
      
      All = 5,
      //Filter to apply to all the elements
      
    }
    
    /// <summary>
    /// Sets ID, RevNum 1 and Reserved 0; Code and Type remain for the caller before the rules pass.
    /// </summary>
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
      RevNum = 1;
      Reserved = 0;
    }
    
    public virtual string NewGuid()
    {
      return slSys.NewGuid().ToString();
    }
  }

  /// <summary>
  /// Payroll event with a code, description, required payment date, revision number and a lazily
  /// created collection of detail rows.
  /// </summary>
  public class plPayrollEventDataObject :slDataObject
  {
    private plPayrollEventDetCollection _Details;
    

    public plPayrollEventDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
    {
    }

    public  string ID
    {
      get
      {
        return this.GetRawValue<string>("plID");
      }

      set
      {
        this.SetRawValueString("plID", "ID", value);
      }
    }
    
    public  string Code
    {
      get
      {
        return this.GetRawValue<string>("plCode");
      }

      set
      {
        this.SetRawValueString("plCode", "Code", value);
      }
    }
    
    public  string Description
    {
      get
      {
        return this.GetRawValue<string>("plDescription");
      }

      set
      {
        this.SetRawValueString("plDescription", "Description", value);
      }
    }
    
    public  DateTime? PaymentDate
    {
      get
      {
        return this.GetRawValue<DateTime?>("plPaymentDate");
      }

      set
      {
        this.SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value);
      }
    }
    
    public  Int32? RevNum
    {
      get
      {
        return this.GetRawValue<Int32?>("plRevNum");
      }

      set
      {
        this.SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
      }
    }
    
    /// <summary>
    /// Neither EndOfEmploymentRes nor IsEmplHotel has a rule, so both may be null and
    /// EndOfEmploymentRes has no length limit.
    /// </summary>
    public  string EndOfEmploymentRes
    {
      get
      {
        return this.GetRawValue<string>("plEndOfEmploymentRes");
      }

      set
      {
        this.SetRawValueString("plEndOfEmploymentRes", "EndOfEmploymentRes", value);
      }
    }
    
    public  Int16? IsEmplHotel
    {
      get
      {
        return this.GetRawValue<Int16?>("plIsEmplHotel");
      }

      set
      {
        this.SetRawValueNullable<Int16>("plIsEmplHotel", "IsEmplHotel", value);
      }
    }
    
    [slTypedCollection(typeof(plPayrollEventDetDataObject))]
    public plPayrollEventDetCollection Details
    {
      get
      {
        // Built once on first read and bound to this event, the named relation and the current
        // DataObjectContext; the same collection is returned on every later read.
        if (this._Details == null)
        {
          this._Details = new plPayrollEventDetCollection();
          this._Details.ParentObject = this;
          this._Details.RelationName = "plPayrollEventplIDToplPayrollEventDetplPaevIDRel";
          this._Details.DataObjectContext = this.DataObjectContext;
        }
        return this._Details;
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
    /// <summary>
    /// PaymentDate has no default in InitDefaultValues, so a new event fails validation until a
    /// date is set.
    /// </summary>
    private bool CheckNull_PaymentDate()
    {
      return PaymentDate.HasValue;
    }
    private bool CheckNull_RevNum()
    {
      return RevNum.HasValue;
    }
    private bool CheckSize_Code()
    {
      return (Code == null) || (Code.Length <= 50);
    }
    private bool CheckSize_Description()
    {
      return (Description == null) || (Description.Length <= 100);
    }
                      
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID",
        "ID cannot be null",
        CheckNull_ID));
      rules.Add(new SimpleRule("Code",
        "Code cannot be null",
        CheckNull_Code));
      rules.Add(new SimpleRule("PaymentDate",
        "Payment date cannot be null",
        CheckNull_PaymentDate));
      rules.Add(new SimpleRule("RevNum",
        "Revision number cannot be null",
        CheckNull_RevNum));
      rules.Add(new SimpleRule("Code",
        "Code exceeds the maximum length assigned",
        CheckSize_Code));
    rules.Add(new SimpleRule("Description",
        "Description exceeds the maximum length assigned",
        CheckSize_Description));
      return rules;
    }
    

    /// <summary>
    /// Sets ID and RevNum only; Code and PaymentDate must still be supplied for the rules to pass.
    /// </summary>
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
      RevNum = 1;
    }
    
    public virtual string NewGuid()
    {
      return slSys.NewGuid().ToString();
    }
  }

}
