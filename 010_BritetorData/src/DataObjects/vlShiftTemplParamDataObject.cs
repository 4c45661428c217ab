using System;
using System.Data;
using System.Collections.Generic;



using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    //Represents the vlShiftTemplParam business object.
    public class vlShiftTemplParamDataObject : slDataObject
    {
        /// <summary>
        /// Same column mapping scheme as the other data objects: property values live in the
        /// wrapped row, not in fields.
        /// </summary>
        public vlShiftTemplParamDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
/// EDescrs getter and setter. 
/// </summary>
public string lEDescrs
{
  // The property is named lEDescrs while the column is plEDescrs; the rule in CreateRules uses
  // "lEDescrs", so a rename must change both.
  get { return GetRawValue<string>("plEDescrs"); }
  set { SetRawValueString("plEDescrs", "lEDescrs", value); }
}
/// <summary>
/// EDescrFrom getter and setter. 
/// </summary>
public string EDescrFrom
{
  get { return GetRawValue<string>("plEDescrFrom"); }
  set { SetRawValueString("plEDescrFrom", "EDescrFrom", value); }
}
/// <summary>
/// EDescrTo getter and setter. 
/// </summary>
public string EDescrTo
{
  get { return GetRawValue<string>("plEDescrTo"); }
  set { SetRawValueString("plEDescrTo", "EDescrTo", value); }
}
/// <summary>
/// ECodes getter and setter. 
/// </summary>
public string ECodes
{
  get { return GetRawValue<string>("plECodes"); }
  set { SetRawValueString("plECodes", "ECodes", value); }
}
/// <summary>
/// ECodeFrom getter and setter. 
/// </summary>
public string ECodeFrom
{
  get { return GetRawValue<string>("plECodeFrom"); }
  set { SetRawValueString("plECodeFrom", "ECodeFrom", value); }
}
/// <summary>
/// ECodeTo getter and setter. 
/// </summary>
public string ECodeTo
{
  get { return GetRawValue<string>("plECodeTo"); }
  set { SetRawValueString("plECodeTo", "ECodeTo", value); }
}
/// <summary>
/// UserID getter and setter. 
/// </summary>
public string UserID
{
  get { return GetRawValue<string>("plUserID"); }
  set { SetRawValueString("plUserID", "UserID", value); }
}
/// <summary>
/// WrpsID getter and setter. 
/// </summary>
public string WrpsID
{
  get { return GetRawValue<string>("plWrpsID"); }
  set { SetRawValueString("plWrpsID", "WrpsID", value); }
}
/// <summary>
/// Companies getter and setter. 
/// </summary>
public string Companies
{
  get { return GetRawValue<string>("plCompanies"); }
  set { SetRawValueString("plCompanies", "Companies", value); }
}
/// <summary>
/// Sites getter and setter. 
/// </summary>
public string Sites
{
  get { return GetRawValue<string>("plSites"); }
  set { SetRawValueString("plSites", "Sites", value); }
}
/// <summary>
/// Periods getter and setter. 
/// </summary>
public string Periods
{
  get { return GetRawValue<string>("plPeriods"); }
  set { SetRawValueString("plPeriods", "Periods", value); }
}
/// <summary>
/// EmplIDs getter and setter. 
/// </summary>
public Byte[] EmplIDs
{
  get { return GetRawValue<Byte[]>("plEmplIDs"); }
  // Here EmplIDs is required, unlike in the recalculation parameters where it may be null.
  set { SetRawValue<Byte[]>("plEmplIDs", "EmplIDs", value); }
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

    private bool CheckNull_UserID()
    {
      // Check if null before conversion to string
      return (UserID!=null);
    }

    /// <summary>
    /// Companies has no null rule in this class, only a length rule, whereas Sites and Periods are
    /// required.
    /// </summary>
    private bool CheckNull_WrpsID()
    {
      // Check if null before conversion to string
      return (WrpsID!=null);
    }

    private bool CheckNull_Sites()
    {
      // Check if null before conversion to string
      return (Sites!=null);
    }

    private bool CheckNull_Periods()
    {
      // Check if null before conversion to string
      return (Periods!=null);
    }

    /// <summary>
    /// Only null is rejected; a zero-length array passes.
    /// </summary>
    private bool CheckNull_EmplIDs()
    {
      // Check if null before conversion to string
      return (EmplIDs!=null);
    }

#endregion

#region CheckNullOrLength

    //If constraint dtls colmn MaxLen>0, then create rule with this method
    //and include in CreateRules().
    private bool CheckSize_lEDescrs()
    {
      // Descriptions and the code list allow 250 characters, single codes 50, Periods 2000,
      // Companies and Sites 4000.
      return ((lEDescrs==null) || (lEDescrs.Length<=250));
    }

    private bool CheckSize_EDescrFrom()
    {
      return ((EDescrFrom==null) || (EDescrFrom.Length<=250));
    }

    private bool CheckSize_EDescrTo()
    {
      return ((EDescrTo==null) || (EDescrTo.Length<=250));
    }

    private bool CheckSize_ECodes()
    {
      return ((ECodes==null) || (ECodes.Length<=250));
    }

    private bool CheckSize_ECodeFrom()
    {
      return ((ECodeFrom==null) || (ECodeFrom.Length<=50));
    }

    private bool CheckSize_ECodeTo()
    {
      return ((ECodeTo==null) || (ECodeTo.Length<=50));
    }

    private bool CheckSize_Companies()
    {
      return ((Companies==null) || (Companies.Length<=4000));
    }

    private bool CheckSize_Sites()
    {
      return ((Sites==null) || (Sites.Length<=4000));
    }

    private bool CheckSize_Periods()
    {
      // A 2000-character Periods passes and 2001 fails; null passes here and is caught by
      // CheckNull_Periods instead.
      return ((Periods==null) || (Periods.Length<=2000));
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

      // Rules are appended after the base class defaults, so base rules are evaluated first in
      // list order.
      Rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
      Rules.Add(new SimpleRule("UserID", "User cannot be null", new SimpleRuleDelegate(CheckNull_UserID)));
      Rules.Add(new SimpleRule("WrpsID", "Workpost cannot be null", new SimpleRuleDelegate(CheckNull_WrpsID)));
      Rules.Add(new SimpleRule("Sites", "Sites cannot be null", new SimpleRuleDelegate(CheckNull_Sites)));
      Rules.Add(new SimpleRule("Periods", "Periods cannot be null", new SimpleRuleDelegate(CheckNull_Periods)));
      Rules.Add(new SimpleRule("EmplIDs", "EmplIDs cannot be null", new SimpleRuleDelegate(CheckNull_EmplIDs)));
      Rules.Add(new SimpleRule("lEDescrs", "lEDescrs exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_lEDescrs)));
      Rules.Add(new SimpleRule("EDescrFrom", "EDescrFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EDescrFrom)));
      Rules.Add(new SimpleRule("EDescrTo", "EDescrTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EDescrTo)));
      Rules.Add(new SimpleRule("ECodes", "ECodes exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_ECodes)));
      Rules.Add(new SimpleRule("ECodeFrom", "ECodeFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_ECodeFrom)));
      Rules.Add(new SimpleRule("ECodeTo", "ECodeTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_ECodeTo)));
      Rules.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Companies)));
      Rules.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Sites)));
      Rules.Add(new SimpleRule("Periods", "Periods exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Periods)));
      return (Rules);
      }

      //Sets the default values.
  public override void InitDefaultValues()
  {
      // Only ID is defaulted; Periods, Sites and EmplIDs must be set by the caller before the
      // rules pass.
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
