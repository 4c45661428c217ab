/*
 * Maps one data row of wage-detail records onto typed string properties. Each property reads and
 * writes its column through the base object, passing the column name plus the property name.
 * CreateRules extends the base rule list with two not-null checks. InitDefaultValues fills ID with
 * a fresh GUID string from NewGuid, so a new object passes the ID rule before any other field is
 * set.
 */
using System.Data;
using System.Collections.Generic;
namespace Britetor.Data.DataObjects
{
  using global::DalreTix.Base.DataObjects;
  
  public class plCustomWagesDetDataObject
  : slDataObject
  {
    public plCustomWagesDetDataObject(DataRow row, slDataObjectContext dataObjectContext)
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

    //column:  plCuwaID varchar(40) NOT NULL  
    public string CuwaID
    {
      get
      {
        return base.GetRawValue<string>("plCuwaID");
      }
      set
      {
        base.SetRawValueString("plCuwaID","CuwaID", value);
      }

    }

    //column:  plFideID varchar(40) NULL  
    public string FideID
    {
      get
      {
        return base.GetRawValue<string>("plFideID");
      }
      set
      {
        base.SetRawValueString("plFideID","FideID", value);
      }

    }

    //column:  plRuleID varchar(40) NULL  
    public string RuleID
    {
      get
      {
        return base.GetRawValue<string>("plRuleID");
      }
      set
      {
        base.SetRawValueString("plRuleID","RuleID", value);
      }

    }

    bool CheckNull_ID()
    {
      return this.ID != null;
    }
    bool CheckNull_CuwaID()
    {
      return this.CuwaID != null;
    }

    /// <summary>
    /// Both checks return true when the value is present. CuwaID gets no default, so a new object
    /// fails its rule until a caller sets it.
    /// </summary>
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
      rules.Add(new SimpleRule("CuwaID", "CuwaID cannot be null", CheckNull_CuwaID));
      return rules;
    }
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
    }
    /// <summary>
    /// Virtual so a subclass can supply IDs another way; InitDefaultValues takes the new object's
    /// ID from here.
    /// </summary>
    public virtual string NewGuid()
    {
      return global::DalreTix.Base.slSys.NewGuid().ToString();
    }

  }
}
