/*
 * Holds one insurance data row: the AMKA and TIN strings, a SalaryYearMonth string with MonthStart
 * and MonthEnd dates, work days, salary and contribution amounts, and contribution types. Each
 * value is read and written by column name through the base data object. Every decimal setter
 * first passes the value through GetRoundedValue with the property name and then stores the
 * result, so the stored amount is the rounded one. CreateRules makes ID and HeinID mandatory and
 * limits four text columns to their widths; InitDefaultValues only assigns a GUID ID.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace Britetor.Data.DataObjects
{
  using global::DalreTix.Base.DataObjects;
  
  public class plDataInsurDataObject
  : slDataObject
  {
    public plDataInsurDataObject(DataRow row, slDataObjectContext dataObjectContext)
      : base(row, dataObjectContext)
    {
      
    }
    //column:  plID varchar(40) NOT NULL  
    public string ID
    {
      get
      {
        return base.GetRawValue<string>("plID");
      }
      set
      {
        base.SetRawValueString("plID","ID", value);
      }

    }

    //column:  plHeinID varchar(40) NOT NULL  
    public string HeinID
    {
      // Mandatory by rule like ID, but unlike ID it gets no default, so a new row fails
      // CheckNull_HeinID until a caller sets it.
      get
      {
        return base.GetRawValue<string>("plHeinID");
      }
      set
      {
        base.SetRawValueString("plHeinID","HeinID", value);
      }

    }

    //column:  plEmplID varchar(40) NULL  
    public string EmplID
    {
      get
      {
        return base.GetRawValue<string>("plEmplID");
      }
      set
      {
        base.SetRawValueString("plEmplID","EmplID", value);
      }

    }

    //column:  plAMKA varchar(11) NULL  
    public string AMKA
    {
      get
      {
        return base.GetRawValue<string>("plAMKA");
      }
      set
      {
        base.SetRawValueString("plAMKA","AMKA", value);
      }

    }

    //column:  plTIN varchar(9) NULL  
    public string TIN
    {
      get
      {
        return base.GetRawValue<string>("plTIN");
      }
      set
      {
        base.SetRawValueString("plTIN","TIN", value);
      }

    }

    //column:  plPatyID varchar(40) NULL  
    public string PatyID
    {
      get
      {
        return base.GetRawValue<string>("plPatyID");
      }
      set
      {
        base.SetRawValueString("plPatyID","PatyID", value);
      }

    }

    //column:  plSalaryYearMonth varchar(6) NULL  
    public string SalaryYearMonth
    {
      get
      {
        return base.GetRawValue<string>("plSalaryYearMonth");
      }
      set
      {
        base.SetRawValueString("plSalaryYearMonth","SalaryYearMonth", value);
      }

    }

    //column:  plWorkDays int NULL  
    public int? WorkDays
    {
      get
      {
        return base.GetRawValue<int?>("plWorkDays");
      }
      set
      {
        base.SetRawValueNullable<int>("plWorkDays","WorkDays", value);
      }

    }

    //column:  plCurrID varchar(40) NULL  
    public string CurrID
    {
      get
      {
        return base.GetRawValue<string>("plCurrID");
      }
      set
      {
        base.SetRawValueString("plCurrID","CurrID", value);
      }

    }

    //column:  plTotalSalary decimal NULL(10, 2)  
    public decimal? TotalSalary
    {
      get
      {
        return base.GetRawValue<decimal?>("plTotalSalary");
      }
      set
      {
        // GetRoundedValue is keyed by the property name "TotalSalary", while storage uses the
        // column name "plTotalSalary". Renaming one side leaves the other pointing at the old
        // name.
        value = (decimal?)base.GetRoundedValue(value, "TotalSalary");
        base.SetRawValueNullable<decimal>("plTotalSalary","TotalSalary", value);
      }

    }

    //column:  plInsuredSalary decimal NULL(10, 2)  
    public decimal? InsuredSalary
    {
      get
      {
        return base.GetRawValue<decimal?>("plInsuredSalary");
      }
      set
      {
        // Same round-then-store order as TotalSalary, so reading InsuredSalary back gives the
        // rounded amount, not the value passed in.
        value = (decimal?)base.GetRoundedValue(value, "InsuredSalary");
        base.SetRawValueNullable<decimal>("plInsuredSalary","InsuredSalary", value);
      }

    }

    //column:  plContribution decimal NULL(10, 2)  
    public decimal? Contribution
    {
      get
      {
        return base.GetRawValue<decimal?>("plContribution");
      }
      set
      {
        // Rounded under the key "Contribution" before it is written to plContribution.
        value = (decimal?)base.GetRoundedValue(value, "Contribution");
        base.SetRawValueNullable<decimal>("plContribution","Contribution", value);
      }

    }

    //column:  plComments varchar(50) NULL  
    public string Comments
    {
      get
      {
        return base.GetRawValue<string>("plComments");
      }
      set
      {
        base.SetRawValueString("plComments","Comments", value);
      }

    }

    //column:  plContributionType tinyint NULL  
    public short? ContributionType
    {
      get
      {
        // Kept as a raw short rather than an enum, so nothing here limits which codes are stored;
        // EmplContrType works the same way.
        return base.GetRawValue<short?>("plContributionType");
      }
      set
      {
        base.SetRawValueNullable<short>("plContributionType","ContributionType", value);
      }

    }

    //column:  plWakiID varchar(40) NULL  
    public string WakiID
    {
      get
      {
        // WakiID and WakiIDCode are separate columns. Setting one does not update the other, and
        // only WakiIDCode has a length rule.
        return base.GetRawValue<string>("plWakiID");
      }
      set
      {
        base.SetRawValueString("plWakiID","WakiID", value);
      }

    }

    //column:  plMonthStart datetime NULL  
    public DateTime? MonthStart
    {
      get
      {
        // MonthStart and MonthEnd are independent nullable dates; nothing here ties them to
        // SalaryYearMonth or checks their order.
        return base.GetRawValue<DateTime?>("plMonthStart");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plMonthStart","MonthStart", value);
      }

    }

    //column:  plMonthEnd datetime NULL  
    public DateTime? MonthEnd
    {
      get
      {
        return base.GetRawValue<DateTime?>("plMonthEnd");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plMonthEnd","MonthEnd", value);
      }

    }

    //column:  plEmplContribution decimal NULL(10, 2)  
    public decimal? EmplContribution
    {
      get
      {
        return base.GetRawValue<decimal?>("plEmplContribution");
      }
      set
      {
        // Rounded under the key "EmplContribution" before storing; a null value is passed through
        // GetRoundedValue as well.
        value = (decimal?)base.GetRoundedValue(value, "EmplContribution");
        base.SetRawValueNullable<decimal>("plEmplContribution","EmplContribution", value);
      }

    }

    //column:  plEmplContrType tinyint NULL  
    public short? EmplContrType
    {
      get
      {
        return base.GetRawValue<short?>("plEmplContrType");
      }
      set
      {
        base.SetRawValueNullable<short>("plEmplContrType","EmplContrType", value);
      }

    }

    //column:  plWakiIDCode varchar(100) NULL  
    public string WakiIDCode
    {
      get
      {
        return base.GetRawValue<string>("plWakiIDCode");
      }
      set
      {
        base.SetRawValueString("plWakiIDCode","WakiIDCode", value);
      }

    }

    bool CheckNull_ID()
    {
      return this.ID != null;
    }
    bool CheckNull_HeinID()
    {
      return this.HeinID != null;
    }
    /// <summary>
    /// Null passes; an 11-character AMKA passes and a 12-character one fails. Only the maximum is
    /// checked, so shorter values also pass.
    /// </summary>
    bool CheckSize_AMKA()
    {
      return (this.AMKA == null)|| (this.AMKA.Length <= 11);
    }
    bool CheckSize_TIN()
    {
      // Same pattern with a limit of 9: a 9-character TIN passes, 10 characters fails, and shorter
      // values are accepted.
      return (this.TIN == null)|| (this.TIN.Length <= 9);
    }
    bool CheckSize_Comments()
    {
      return (this.Comments == null)|| (this.Comments.Length <= 50);
    }
    bool CheckSize_WakiIDCode()
    {
      return (this.WakiIDCode == null)|| (this.WakiIDCode.Length <= 100);
    }

    /// <summary>
    /// Each length rule names its own property, so a row with both an over-long AMKA and an
    /// over-long TIN fails two separate rules with two messages.
    /// </summary>
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
      rules.Add(new SimpleRule("HeinID", "HeinID cannot be null", CheckNull_HeinID));
      rules.Add(new SimpleRule("AMKA", "AMKA exceeds the maximum length assigned", CheckSize_AMKA));
      rules.Add(new SimpleRule("TIN", "TIN exceeds the maximum length assigned", CheckSize_TIN));
      rules.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", CheckSize_Comments));
      rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", CheckSize_WakiIDCode));
      return rules;
    }
    /// <summary>
    /// Amounts, dates and types are left unset, so a new row starts with no salary or contribution
    /// values.
    /// </summary>
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
    }
    /// <summary>
    /// Virtual so a subclass can supply IDs another way; InitDefaultValues takes the new row's ID
    /// from it.
    /// </summary>
    public virtual string NewGuid()
    {
      return global::DalreTix.Base.slSys.NewGuid().ToString();
    }

  }
}
