/*
 * Wraps one DataRow as a shift definition and exposes its pl-prefixed columns as typed properties.
 * Each getter reads its column through the base class, and each setter writes the column together
 * with the property name; Duration and BreakDuration first pass through GetRoundedValue.
 * CreateRules adds null and length checks to the base list, and each check reads the current
 * property value when it runs. InitDefaultValues fills the identifier, revision and break fields
 * for a new row and leaves the rest for the caller to set.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
  public class plPayShiftDefDataObject: slDataObject {
    public plPayShiftDefDataObject(DataRow row, slDataObjectContext dataObjectContext): base(row, dataObjectContext) { }

    /// <summary>
    /// Kind is stored as an integer column, so these values are explicit; renumbering Work or Rest
    /// would change how existing rows read back.
    /// </summary>
    public enum KindEnum {
      Work = 1,
      Rest = 2,
    }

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

    /// <summary>
    /// The two time parts and the break times have no null rule, so a definition passes validation
    /// with any of them left empty.
    /// </summary>
    public DateTime? FirstPartFrom {
      get { return GetRawValue<DateTime?>("plFirstPartFrom"); }
      set { SetRawValueNullable<DateTime>("plFirstPartFrom", "FirstPartFrom", value); }
      }

    public DateTime? FirstPartTo {
      get { return GetRawValue<DateTime?>("plFirstPartTo"); }
      set { SetRawValueNullable<DateTime>("plFirstPartTo", "FirstPartTo", value); }
      }

    public DateTime? SecodPartFrom {
      get { return GetRawValue<DateTime?>("plSecodPartFrom"); }
      set { SetRawValueNullable<DateTime>("plSecodPartFrom", "SecodPartFrom", value); }
      }

    public DateTime? SecondPartTo {
      get { return GetRawValue<DateTime?>("plSecondPartTo"); }
      set { SetRawValueNullable<DateTime>("plSecondPartTo", "SecondPartTo", value); }
      }

    public decimal? Duration {
      get { return GetRawValue<decimal?>("plDuration"); }
      set {
        // Rounding happens before the value is stored, so the column and later reads hold the
        // rounded value, not the one assigned.
        value = (decimal?)GetRoundedValue(value, "Duration");
        SetRawValueNullable<decimal>("plDuration", "Duration", value);
        }
      }

    public short? Break {
      get { return GetRawValue<short?>("plBreak"); }
      set { SetRawValueNullable<short>("plBreak", "Break", value); }
      }

    public DateTime? BreakFrom {
      get { return GetRawValue<DateTime?>("plBreakFrom"); }
      set { SetRawValueNullable<DateTime>("plBreakFrom", "BreakFrom", value); }
      }

    public DateTime? BreakTo {
      get { return GetRawValue<DateTime?>("plBreakTo"); }
      set { SetRawValueNullable<DateTime>("plBreakTo", "BreakTo", value); }
      }

    public decimal? BreakDuration {
      get { return GetRawValue<decimal?>("plBreakDuration"); }
      set {
        value = (decimal?)GetRoundedValue(value, "BreakDuration");
        SetRawValueNullable<decimal>("plBreakDuration", "BreakDuration", value);
        }
      }

    public KindEnum? Kind {
      get { return GetRawValueEnum<KindEnum?>(typeof(KindEnum), "plKind"); }
      set { SetRawValueNullable<KindEnum>("plKind", "Kind", value); }
      }

    /// <summary>
    /// DurationStr has only a length rule, so null is valid but a string longer than 255 characters
    /// fails.
    /// </summary>
    public string DurationStr {
      get { return GetRawValue<string>("plDurationStr"); }
      set { SetRawValueString("plDurationStr", "DurationStr", value); }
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

    private bool CheckNull_Duration() {
      return Duration.HasValue;
      }

    private bool CheckNull_Break() {
      return Break.HasValue;
      }

    private bool CheckNull_BreakDuration() {
      return BreakDuration.HasValue;
      }

    private bool CheckNull_Kind() {
      return Kind.HasValue;
      }
    #endregion

    #region Rules checking length of text type properties
    /// <summary>
    /// A null Code counts as passing here, so a missing Code is reported only by the null rule. For
    /// example, a 51-character Code fails only this check.
    /// </summary>
    private bool CheckSize_Code() {
      return Code == null || Code.Length <= 50;
      }

    private bool CheckSize_Description() {
      return Description == null || Description.Length <= 100;
      }

    private bool CheckSize_DurationStr() {
      return DurationStr == null || DurationStr.Length <= 255;
      }
    #endregion

    #region Initializations
    /// <summary>
    /// Starts from the base rules and appends this class's checks. Each SimpleRule pairs a property
    /// name and message with a predicate that returns true when the value is acceptable.
    /// </summary>
    protected override List<slRule> CreateRules() {
      List<slRule> Rules = base.CreateRules();

      Rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
      Rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
      Rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
      Rules.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
      Rules.Add(new SimpleRule("Duration", "Duration cannot be null", CheckNull_Duration));
      Rules.Add(new SimpleRule("Break", "Break cannot be null", CheckNull_Break));
      Rules.Add(new SimpleRule("BreakDuration", "Break duration cannot be null", CheckNull_BreakDuration));
      Rules.Add(new SimpleRule("Kind", "Kind cannot be null", CheckNull_Kind));

      // Code and Description each get a second rule under the same property name, so each property
      // is covered by two independent rules.
      Rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
      Rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
      Rules.Add(new SimpleRule("DurationStr", "DurationStr exceeds the maximum length assigned", CheckSize_DurationStr));
      return Rules;
      }

    /// <summary>
    /// Sets only ID, RevNum to 1, Break to 0 and BreakDuration to 0. Code, Description, Duration
    /// and Kind stay null, so their null rules fail until the caller assigns them. The
    /// BreakDuration assignment goes through its rounding setter like any other.
    /// </summary>
    public override void InitDefaultValues() {
      ID = NewGuid();
      RevNum = 1;
      Break = 0;
      BreakDuration = 0M;
      }

    /// <summary>
    /// Virtual, so a subclass can supply its own identifiers; this version turns the result of
    /// slSys.NewGuid into a string.
    /// </summary>
    public virtual string NewGuid() {
      return slSys.NewGuid().ToString();
      }
    #endregion

    }
  }
