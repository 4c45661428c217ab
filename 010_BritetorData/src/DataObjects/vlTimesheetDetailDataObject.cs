using System;
using System.Data;
using System.Collections.Generic;



using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    //Represents the vlTimesheetDetail business object.
    public class vlTimesheetDetailDataObject : slDataObject
    {
        /// <summary>
        /// A detail line belongs to a header through HeadID, which matches the header's plID.
        /// </summary>
        public vlTimesheetDetailDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }






#region PublicProps

/// <summary>
/// ID getter and setter. 
/// </summary>
public string ID
{
  get { return GetRawValue<string>("plID"); }
  set { SetRawValueString("plID", "ID", value); }
}
/// <summary>
/// FromDate getter and setter. 
/// </summary>
public DateTime? FromDate
{
  get { return GetRawValue<DateTime?>("plFromDate"); }
  set { SetRawValueNullable<DateTime>("plFromDate", "FromDate", value); }
}
/// <summary>
/// ToDate getter and setter. 
/// </summary>
public DateTime? ToDate
{
  get { return GetRawValue<DateTime?>("plToDate"); }
  set { SetRawValueNullable<DateTime>("plToDate", "ToDate", value); }
}
/// <summary>
/// ActvResID getter and setter. 
/// </summary>
public string ActvResID
{
  get { return GetRawValue<string>("plActvResID"); }
  set { SetRawValueString("plActvResID", "ActvResID", value); }
}
/// <summary>
/// Duration getter and setter. 
/// </summary>
public decimal? Duration
{
  get { return GetRawValue<decimal?>("plDuration"); }
  set {
// The value is rounded before it is stored, so reading Duration back may differ from what was
// assigned.
value=(decimal?)GetRoundedValue(value, "Duration");
SetRawValueNullable<decimal>("plDuration", "Duration", value); }
}
/// <summary>
/// HeadID getter and setter. 
/// </summary>
public string HeadID
{
  get { return GetRawValue<string>("plHeadID"); }
  set { SetRawValueString("plHeadID", "HeadID", value); }
}
/// <summary>
/// ExtraWage getter and setter. 
/// </summary>
public decimal? ExtraWage
{
  get { return GetRawValue<decimal?>("plExtraWage"); }
  // ExtraWage is stored as given, without the rounding that Duration gets.
  set { SetRawValueNullable<decimal>("plExtraWage", "ExtraWage", value); }
}
/// <summary>
/// ResourceID getter and setter. 
/// </summary>
public string ResourceID
{
  get { return GetRawValue<string>("plResourceID"); }
  set { SetRawValueString("plResourceID", "ResourceID", value); }
}

#endregion

#region PrivateMethods

#region CheckNull
//If constraint dtls colmn CanBeNull = DB_FALSE, then create rule with this method
//and include in CreateRules().
    private bool CheckNull_ID()
    {
      // Check if null before conversion to string
      return (ID!=null);
    }

    /// <summary>
    /// ToDate, Duration and ExtraWage are optional; only FromDate is required among the dates and
    /// amounts.
    /// </summary>
    private bool CheckNull_FromDate()
    {
      // Check if the value is set
      return FromDate.HasValue;
    }

    /// <summary>
    /// HeadID links the line to its timesheet header, so a detail without it is rejected.
    /// </summary>
    private bool CheckNull_HeadID()
    {
      // Check if null before conversion to string
      return (HeadID!=null);
    }

    private bool CheckNull_ResourceID()
    {
      // Check if null before conversion to string
      return (ResourceID!=null);
    }

#endregion

#endregion

#region PublicMethods

#region OverridableMethods

      //This creates the Rules for the data object.
      protected override List<slRule> CreateRules()
      {
          // Call to base class, puts in default rules.
      List<slRule> Rules = base.CreateRules();

      // This class has no length rules; its string columns are checked for null only.
      Rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
      Rules.Add(new SimpleRule("FromDate", "FromDate cannot be null", new SimpleRuleDelegate(CheckNull_FromDate)));
      Rules.Add(new SimpleRule("HeadID", "HeadID cannot be null", new SimpleRuleDelegate(CheckNull_HeadID)));
      Rules.Add(new SimpleRule("ResourceID", "ResourceID cannot be null", new SimpleRuleDelegate(CheckNull_ResourceID)));
      return (Rules);
      }

      //Sets the default values.
  public override void InitDefaultValues()
  {
      // Only the ID is defaulted; HeadID and ResourceID must be set, for example from the parent
      // header.
      ID = NewGuid();
  }

   public virtual string NewGuid()
   {
      return (slSys.NewGuid().ToString());
   }

#endregion

#endregion

    }
}
