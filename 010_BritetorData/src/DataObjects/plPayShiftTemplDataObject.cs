/*
 * Wraps one DataRow as a shift template with a number of weeks and a start date, and exposes its
 * lines as a child collection. Scalar properties map to pl-prefixed columns through the base
 * accessors. TemplateLines is built on first access and tied to this object by a named relation.
 * CreateRules adds null and length checks, and InitDefaultValues seeds the identifier, revision
 * and FixedTime.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
  public class plPayShiftTemplDataObject: slDataObject {
    public plPayShiftTemplDataObject(DataRow row, slDataObjectContext dataObjectContext): base(row, dataObjectContext) { }

    #region Properties
    public string ID {
      get { return GetRawValue<string>("plID"); }
      set { SetRawValueString("plID", "ID", value); }
      }

    public int? RevNum {
      get { return GetRawValue<int?>("plRevNum"); }
      set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
      }

    public string Code {
      get { return GetRawValue<string>("plCode"); }
      set { SetRawValueString("plCode", "Code", value); }
      }

    public string Description {
      get { return GetRawValue<string>("plDescription"); }
      set { SetRawValueString("plDescription", "Description", value); }
      }

    public short? WeekDuration {
      get { return GetRawValue<short?>("plWeekDuration"); }
      set { SetRawValueNullable<short>("plWeekDuration", "WeekDuration", value); }
      }

    public DateTime? StartDate {
      get { return GetRawValue<DateTime?>("plStartDate"); }
      set { SetRawValueNullable<DateTime>("plStartDate", "StartDate", value); }
      }

    public short? FixedTime {
      get { return GetRawValue<short?>("plFixedTime"); }
      set { SetRawValueNullable<short>("plFixedTime", "FixedTime", value); }
      }
    #endregion

    #region Child collections
    /// <summary>
    /// Stays null until TemplateLines is first read, so a template whose lines are never touched
    /// never builds the collection.
    /// </summary>
    private plPayShiftTeLineCollection _TemplateLines;

    [slTypedCollection(typeof(Data.DataObjects.plPayShiftTeLineDataObject))]
    public plPayShiftTeLineCollection TemplateLines {
      // The collection gets this object as its parent, a relation name joining the template's plID
      // to the lines' plPsteID, and this object's context. The context is copied once, at
      // creation, and is not refreshed on later reads.
      get {
        if(_TemplateLines == null) {
          _TemplateLines = new plPayShiftTeLineCollection();
          _TemplateLines.ParentObject = this;
          _TemplateLines.RelationName = "plPayShiftTemplplIDToplPayShiftTeLineplPsteIDRel";
          _TemplateLines.DataObjectContext = DataObjectContext;
          }
        return _TemplateLines;
        }
      }
    #endregion

    #region Rules checking null values
    private bool CheckNull_ID() {
      return ID != null;
      }

    private bool CheckNull_RevNum() {
      return RevNum.HasValue;
      }

    private bool CheckNull_Code() {
      return Code != null;
      }

    private bool CheckNull_Description() {
      return Description != null;
      }

    private bool CheckNull_WeekDuration() {
      return WeekDuration.HasValue;
      }

    private bool CheckNull_StartDate() {
      return StartDate.HasValue;
      }

    /// <summary>
    /// FixedTime is checked only for presence, so any short value passes, including the 0 set by
    /// InitDefaultValues.
    /// </summary>
    private bool CheckNull_FixedTime() {
      return FixedTime.HasValue;
      }
    #endregion

    #region Rules checking length of text type properties
    /// <summary>
    /// Returning true on null leaves a missing Code to the null rule; a 50-character Code passes
    /// and a 51-character one fails.
    /// </summary>
    private bool CheckSize_Code() {
      return Code == null || Code.Length <= 50;
      }

    private bool CheckSize_Description() {
      return Description == null || Description.Length <= 100;
      }
    #endregion

    #region Initializations
    /// <summary>
    /// Base rules come first, then this class's null checks, then its length checks.
    /// </summary>
    protected override List<slRule> CreateRules() {
      List<slRule> Rules = base.CreateRules();

      Rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
      Rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
      Rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
      Rules.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
      Rules.Add(new SimpleRule("WeekDuration", "Duration in weeks cannot be null", CheckNull_WeekDuration));
      Rules.Add(new SimpleRule("StartDate", "Start date cannot be null", CheckNull_StartDate));
      Rules.Add(new SimpleRule("FixedTime", "Fixed time cannot be null", CheckNull_FixedTime));

      Rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
      Rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
      return Rules;
      }

    /// <summary>
    /// WeekDuration, StartDate, Code and Description have no defaults, so a freshly initialised
    /// template fails those null rules until they are set.
    /// </summary>
    public override void InitDefaultValues() {
      ID = NewGuid();
      RevNum = 1;
      FixedTime = 0;
      }

    public virtual string NewGuid() {
      return slSys.NewGuid().ToString();
      }

    #endregion

    }
  }
