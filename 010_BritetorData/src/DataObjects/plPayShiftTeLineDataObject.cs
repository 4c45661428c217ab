/*
 * Wraps one DataRow as a line of a shift template, placing a shift definition on a given week and
 * day and recording an Insured value. Properties map to pl-prefixed columns through the base
 * accessors. CreateRules appends null checks, and InitDefaultValues sets only the identifier and
 * Insured.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
  public class plPayShiftTeLineDataObject: slDataObject {
    public plPayShiftTeLineDataObject(DataRow row, slDataObjectContext dataObjectContext): base(row, dataObjectContext) { }

    /// <summary>
    /// Monday is 1 and Sunday is 7 here, unlike System.DayOfWeek, where Sunday is 0 and Monday is
    /// 1, so converting between the two needs an explicit mapping rather than a cast.
    /// </summary>
    public enum DayOfWeekEnum {
      Monday = 1,
      Tuesday = 2,
      Wednesday = 3,
      Thursday = 4,
      Friday = 5,
      Saturday = 6,
      Sunday = 7,
    }

    #region Properties
    public string ID {
      get { return GetRawValue<string>("plID"); }
      set { SetRawValueString("plID", "ID", value); }
      }

    /// <summary>
    /// PsteID has no null rule, so a line passes validation without it; the template's
    /// TemplateLines relation is joined through this column.
    /// </summary>
    public string PsteID {
      get { return GetRawValue<string>("plPsteID"); }
      set { SetRawValueString("plPsteID", "PsteID", value); }
      }

    public short? Week {
      get { return GetRawValue<short?>("plWeek"); }
      set { SetRawValueNullable<short>("plWeek", "Week", value); }
      }

    public DayOfWeekEnum? DayOfWeek {
      get { return GetRawValueEnum<DayOfWeekEnum?>(typeof(DayOfWeekEnum), "plDayOfWeek"); }
      set { SetRawValueNullable<DayOfWeekEnum>("plDayOfWeek", "DayOfWeek", value); }
      }

    public string PasdID {
      get { return GetRawValue<string>("plPasdID"); }
      set { SetRawValueString("plPasdID", "PasdID", value); }
      }

    public short? Insured {
      get { return GetRawValue<short?>("plInsured"); }
      set { SetRawValueNullable<short>("plInsured", "Insured", value); }
      }
    #endregion

    #region Rules checking null values
    private bool CheckNull_ID() {
      return ID != null;
      }

    private bool CheckNull_Week() {
      return Week.HasValue;
      }

    private bool CheckNull_DayOfWeek() {
      return DayOfWeek.HasValue;
      }

    private bool CheckNull_PasdID() {
      return PasdID != null;
      }

    private bool CheckNull_Insured() {
      return Insured.HasValue;
      }
    #endregion

    #region Initializations
    protected override List<slRule> CreateRules() {
      List<slRule> Rules = base.CreateRules();

      Rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
      Rules.Add(new SimpleRule("Week", "Week cannot be null", CheckNull_Week));
      Rules.Add(new SimpleRule("DayOfWeek", "Day cannot be null", CheckNull_DayOfWeek));
      Rules.Add(new SimpleRule("PasdID", "Shift definition cannot be null", CheckNull_PasdID));
      Rules.Add(new SimpleRule("Insured", "Insured cannot be null", CheckNull_Insured));
      return Rules;
      }

    /// <summary>
    /// Week, DayOfWeek and PasdID stay null after this, so those three null rules fail until the
    /// caller sets them.
    /// </summary>
    public override void InitDefaultValues() {
      ID = NewGuid();
      Insured = 0;
      }

    public virtual string NewGuid() {
      return slSys.NewGuid().ToString();
      }
    #endregion

    }
  }
