using System;
using System.Data;
using System.Collections.Generic;



using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    //Represents the vlReCalcBalanceParams business object.
    public class vlReCalcBalanceParamsDataObject : slDataObject
    {
        /// <summary>
        /// The row and context are handed to slDataObject unchanged; every property below reads and
        /// writes its "pl"-prefixed column in that row.
        /// </summary>
        public vlReCalcBalanceParamsDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }






#region PublicProps

/// <summary>
/// ID getter and setter. 
/// </summary>
public string ID
{
  // The getter returns null when the column holds no value, which is what CheckNull_ID tests.
  get { return GetRawValue<string>("plID"); }
  set { SetRawValueString("plID", "ID", value); }
}
/// <summary>
/// UserID getter and setter. 
/// </summary>
public string UserID
{
  get { return GetRawValue<string>("plUserID"); }
  // The second argument is the property name, which should match the name used by the rule for
  // this column in CreateRules.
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
/// EmplCodes getter and setter. 
/// </summary>
public string EmplCodes
{
  get { return GetRawValue<string>("plEmplCodes"); }
  set { SetRawValueString("plEmplCodes", "EmplCodes", value); }
}
/// <summary>
/// EmplCodeFrom getter and setter. 
/// </summary>
public string EmplCodeFrom
{
  get { return GetRawValue<string>("plEmplCodeFrom"); }
  set { SetRawValueString("plEmplCodeFrom", "EmplCodeFrom", value); }
}
/// <summary>
/// EmplCodeTo getter and setter. 
/// </summary>
public string EmplCodeTo
{
  get { return GetRawValue<string>("plEmplCodeTo"); }
  set { SetRawValueString("plEmplCodeTo", "EmplCodeTo", value); }
}
/// <summary>
/// AbscCodeFrom getter and setter. 
/// </summary>
public string AbscCodeFrom
{
  get { return GetRawValue<string>("plAbscCodeFrom"); }
  set { SetRawValueString("plAbscCodeFrom", "AbscCodeFrom", value); }
}
/// <summary>
/// AbscCodeTo getter and setter. 
/// </summary>
public string AbscCodeTo
{
  get { return GetRawValue<string>("plAbscCodeTo"); }
  set { SetRawValueString("plAbscCodeTo", "AbscCodeTo", value); }
}
/// <summary>
/// AbscCodes getter and setter. 
/// </summary>
public string AbscCodes
{
  get { return GetRawValue<string>("plAbscCodes"); }
  set { SetRawValueString("plAbscCodes", "AbscCodes", value); }
}
/// <summary>
/// CalcDate getter and setter. 
/// </summary>
public DateTime? CalcDate
{
  get { return GetRawValue<DateTime?>("plCalcDate"); }
  set { SetRawValueNullable<DateTime>("plCalcDate", "CalcDate", value); }
}
/// <summary>
/// EmplIDs getter and setter. 
/// </summary>
public Byte[] EmplIDs
{
  get { return GetRawValue<Byte[]>("plEmplIDs"); }
  // A byte array rather than a delimited string, unlike Companies and Sites; no length rule
  // applies to it.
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

    /// <summary>
    /// Rules hold only for the fields named in CreateRules; EmplCodes and the code ranges have no
    /// null rule and may stay empty.
    /// </summary>
    private bool CheckNull_UserID()
    {
      // Check if null before conversion to string
      return (UserID!=null);
    }

    private bool CheckNull_WrpsID()
    {
      // Check if null before conversion to string
      return (WrpsID!=null);
    }

    private bool CheckNull_Companies()
    {
      // Check if null before conversion to string
      return (Companies!=null);
    }

    private bool CheckNull_Sites()
    {
      // Check if null before conversion to string
      return (Sites!=null);
    }

#endregion

#region CheckNullOrLength

    //If constraint dtls colmn MaxLen>0, then create rule with this method
    //and include in CreateRules().
    private bool CheckSize_Companies()
    {
      // Null passes here because emptiness is CheckNull_Companies' job; a 4000-character string
      // passes and 4001 fails.
      return ((Companies==null) || (Companies.Length<=4000));
    }

    private bool CheckSize_Sites()
    {
      return ((Sites==null) || (Sites.Length<=4000));
    }

    private bool CheckSize_EmplCodes()
    {
      // The 250 limit is the same for the code list as for the absence code list, while single
      // codes allow 50.
      return ((EmplCodes==null) || (EmplCodes.Length<=250));
    }

    private bool CheckSize_EmplCodeFrom()
    {
      return ((EmplCodeFrom==null) || (EmplCodeFrom.Length<=50));
    }

    private bool CheckSize_EmplCodeTo()
    {
      return ((EmplCodeTo==null) || (EmplCodeTo.Length<=50));
    }

    private bool CheckSize_AbscCodeFrom()
    {
      return ((AbscCodeFrom==null) || (AbscCodeFrom.Length<=50));
    }

    private bool CheckSize_AbscCodeTo()
    {
      return ((AbscCodeTo==null) || (AbscCodeTo.Length<=50));
    }

    private bool CheckSize_AbscCodes()
    {
      return ((AbscCodes==null) || (AbscCodes.Length<=250));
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

      // Each rule's first argument is the property name it reports against, so Companies and Sites
      // each get two rules: null and length.
      Rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
      Rules.Add(new SimpleRule("UserID", "User cannot be null", new SimpleRuleDelegate(CheckNull_UserID)));
      Rules.Add(new SimpleRule("WrpsID", "Workpost cannot be null", new SimpleRuleDelegate(CheckNull_WrpsID)));
      Rules.Add(new SimpleRule("Companies", "Companies cannot be null", new SimpleRuleDelegate(CheckNull_Companies)));
      Rules.Add(new SimpleRule("Sites", "Sites cannot be null", new SimpleRuleDelegate(CheckNull_Sites)));
      Rules.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Companies)));
      Rules.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Sites)));
      Rules.Add(new SimpleRule("EmplCodes", "EmplCodes exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmplCodes)));
      Rules.Add(new SimpleRule("EmplCodeFrom", "EmplCodeFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmplCodeFrom)));
      Rules.Add(new SimpleRule("EmplCodeTo", "EmplCodeTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmplCodeTo)));
      Rules.Add(new SimpleRule("AbscCodeFrom", "AbscCodeFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AbscCodeFrom)));
      Rules.Add(new SimpleRule("AbscCodeTo", "AbscCodeTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AbscCodeTo)));
      Rules.Add(new SimpleRule("AbscCodes", "AbscCodes exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AbscCodes)));
      return (Rules);
      }

      //Sets the default values.
  public override void InitDefaultValues()
  {
      // Only ID gets a default; UserID, WrpsID, Companies and Sites stay null and fail their rules
      // until set.
      ID = NewGuid();
  }

   public virtual string NewGuid()
   {
      // Virtual so a subclass can supply its own identifier; the result is stored as a string in
      // plID.
      return (slSys.NewGuid().ToString());
   }

#endregion

#endregion

    }
}
