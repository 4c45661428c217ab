/*
 * Wraps one DataRow as a payroll type, holding its code, description, category, weight factor and
 * report code. Each property maps to a pl-prefixed column through the base accessors, and
 * WeightFactor is rounded by GetRoundedValue before it is stored. CreateRules adds null and length
 * checks to the base list. InitDefaultValues sets the identifier, revision, Reserved and
 * WeightFactor for a new row.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
  public class plPayrollTypeDataObject: slDataObject {
    public plPayrollTypeDataObject(DataRow row, slDataObjectContext dataObjectContext): base(row, dataObjectContext) { }

    /// <summary>
    /// Values run from 1 to 14 with no gaps and are stored as integers in plpType, so existing
    /// numbers must not be reassigned; new categories need new numbers.
    /// </summary>
    public enum pTypeEnum {
      Clearance = 1,
      Easter = 2,
      Christmas = 3,
      VacationBen = 4,
      VacationComp = 5,
      RetirementComp = 6,
      BalanceSheet = 7,
      Other = 8,
      ExternalCompensation = 9,
      DirectorsWages = 10,
      VacSeasonal = 11,
      FreelancerWages = 12,
      OvertimeP = 13,
      CommitiesP = 14,
    }

    #region Properties
    public string ID {
      get { return GetRawValue<string>("plID"); }
      set { SetRawValueString("plID", "ID", value); }
      }

    public string Code {
      get { return GetRawValue<string>("plCode"); }
      set { SetRawValueString("plCode", "Code", value); }
      }

    /// <summary>
    /// Description has only a length rule, so unlike in the shift objects it may be null here.
    /// </summary>
    public string Description {
      get { return GetRawValue<string>("plDescription"); }
      set { SetRawValueString("plDescription", "Description", value); }
      }

    public int? RevNum {
      get { return GetRawValue<int?>("plRevNum"); }
      set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
      }

    public pTypeEnum? pType {
      get { return GetRawValueEnum<pTypeEnum?>(typeof(pTypeEnum), "plpType"); }
      set { SetRawValueNullable<pTypeEnum>("plpType", "pType", value); }
      }

    public short? Reserved {
      get { return GetRawValue<short?>("plReserved"); }
      set { SetRawValueNullable<short>("plReserved", "Reserved", value); }
      }

    public decimal? WeightFactor {
      get { return GetRawValue<decimal?>("plWeightFactor"); }
      set {
        // The rounded result is what gets stored, so reading WeightFactor back may return a
        // different value from the one assigned.
        value = (decimal?)GetRoundedValue(value, "WeightFactor");
        SetRawValueNullable<decimal>("plWeightFactor", "WeightFactor", value);
        }
      }

    public string RepCode {
      get { return GetRawValue<string>("plRepCode"); }
      set { SetRawValueString("plRepCode", "RepCode", value); }
      }
    #endregion

    #region Rules checking null values
    private bool CheckNull_ID() {
      return ID != null;
      }

    private bool CheckNull_Code() {
      return Code != null;
      }

    private bool CheckNull_RevNum() {
      return RevNum.HasValue;
      }

    private bool CheckNull_pType() {
      return pType.HasValue;
      }

    private bool CheckNull_Reserved() {
      return Reserved.HasValue;
      }

    private bool CheckNull_WeightFactor() {
      return WeightFactor.HasValue;
      }

    private bool CheckNull_RepCode() {
      return RepCode != null;
      }
    #endregion

    #region Rules checking length of text type properties
    /// <summary>
    /// Code is limited to 15 characters here, shorter than the 50 allowed in the shift objects, so
    /// a 16-character Code fails.
    /// </summary>
    private bool CheckSize_Code() {
      return Code == null || Code.Length <= 15;
      }

    private bool CheckSize_Description() {
      return Description == null || Description.Length <= 100;
      }

    /// <summary>
    /// RepCode must be non-null by its own null rule and at most 5 characters long, so a
    /// 6-character value fails only this check.
    /// </summary>
    private bool CheckSize_RepCode() {
      return RepCode == null || RepCode.Length <= 5;
      }
    #endregion

    #region Initializations
    protected override List<slRule> CreateRules() {
      List<slRule> Rules = base.CreateRules();

      Rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
      Rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
      Rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
      Rules.Add(new SimpleRule("pType", "Type cannot be null", CheckNull_pType));
      Rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
      Rules.Add(new SimpleRule("WeightFactor", "Weight factor cannot be null", CheckNull_WeightFactor));
      Rules.Add(new SimpleRule("RepCode", "Report code cannot be null", CheckNull_RepCode));

      Rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
      Rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
      Rules.Add(new SimpleRule("RepCode", "RepCode exceeds the maximum length assigned", CheckSize_RepCode));
      return Rules;
      }

    /// <summary>
    /// Code, pType and RepCode get no default, so their null rules fail until they are set. The
    /// WeightFactor of 0 passes through the rounding setter.
    /// </summary>
    public override void InitDefaultValues() {
      ID = NewGuid();
      RevNum = 1;
      Reserved = 0;
      WeightFactor = 0M;
      }

    public virtual string NewGuid() {
      return slSys.NewGuid().ToString();
      }
    #endregion

    }
  }
