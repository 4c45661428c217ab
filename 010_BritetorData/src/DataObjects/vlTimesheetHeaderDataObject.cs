using System;
using System.Data;
using System.Collections.Generic;



using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    //Represents the vlTimesheetHeader business object.
    public class vlTimesheetHeaderDataObject : slDataObject
    {
        /// <summary>
        /// Created lazily by the Details getter and kept for the lifetime of this object.
        /// </summary>
        private vlTimesheetDetailCollection _Details;

        /// <summary>
        /// The Details collection is not built here; it is created on first access to Details.
        /// </summary>
        public vlTimesheetHeaderDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
/// ProjID getter and setter. 
/// </summary>
public string ProjID
{
  get { return GetRawValue<string>("plProjID"); }
  set { SetRawValueString("plProjID", "ProjID", value); }
}
/// <summary>
/// PrtaID getter and setter. 
/// </summary>
public string PrtaID
{
  get { return GetRawValue<string>("plPrtaID"); }
  set { SetRawValueString("plPrtaID", "PrtaID", value); }
}
/// <summary>
/// ActyID getter and setter. 
/// </summary>
public string ActyID
{
  get { return GetRawValue<string>("plActyID"); }
  set { SetRawValueString("plActyID", "ActyID", value); }
}
/// <summary>
/// EmplID getter and setter. 
/// </summary>
public string EmplID
{
  get { return GetRawValue<string>("plEmplID"); }
  set { SetRawValueString("plEmplID", "EmplID", value); }
}
/// <summary>
/// ResourceID getter and setter. 
/// </summary>
public string ResourceID
{
  get { return GetRawValue<string>("plResourceID"); }
  set { SetRawValueString("plResourceID", "ResourceID", value); }
}
/// <summary>
/// PeriID getter and setter. 
/// </summary>
public string PeriID
{
  get { return GetRawValue<string>("plPeriID"); }
  set { SetRawValueString("plPeriID", "PeriID", value); }
}
/// <summary>
/// EsteID getter and setter. 
/// </summary>
public string EsteID
{
  get { return GetRawValue<string>("plEsteID"); }
  set { SetRawValueString("plEsteID", "EsteID", value); }
}
/// <summary>
/// ActvID getter and setter. 
/// </summary>
public string ActvID
{
  get { return GetRawValue<string>("plActvID"); }
  set { SetRawValueString("plActvID", "ActvID", value); }
}
/// <summary>
/// PrtaDescr getter and setter. 
/// </summary>
public string PrtaDescr
{
  get { return GetRawValue<string>("plPrtaDescr"); }
  set { SetRawValueString("plPrtaDescr", "PrtaDescr", value); }
}
/// <summary>
/// CompID getter and setter. 
/// </summary>
public string CompID
{
  get { return GetRawValue<string>("plCompID"); }
  set { SetRawValueString("plCompID", "CompID", value); }
}
/// <summary>
/// CmpsID getter and setter. 
/// </summary>
public string CmpsID
{
  get { return GetRawValue<string>("plCmpsID"); }
  set { SetRawValueString("plCmpsID", "CmpsID", value); }
}
/// <summary>
/// DateFrom getter and setter. 
/// </summary>
public DateTime? DateFrom
{
  get { return GetRawValue<DateTime?>("plDateFrom"); }
  set { SetRawValueNullable<DateTime>("plDateFrom", "DateFrom", value); }
}
/// <summary>
/// DateTo getter and setter. 
/// </summary>
public DateTime? DateTo
{
  get { return GetRawValue<DateTime?>("plDateTo"); }
  set { SetRawValueNullable<DateTime>("plDateTo", "DateTo", value); }
}
/// <summary>
/// IsMoney getter and setter. 
/// </summary>
public short? IsMoney
{
  get { return GetRawValue<short?>("plIsMoney"); }
  set { SetRawValueNullable<short>("plIsMoney", "IsMoney", value); }
}
/// <summary>
/// Child collection getter for Details.
/// </summary>
 [slTypedCollection(typeof(vlTimesheetDetailDataObject))]
 public vlTimesheetDetailCollection Details
 {
    // The first access builds and wires the collection, and later accesses return the same
    // instance.
    get 
    {
      if (_Details == null) 
      {
        _Details = new vlTimesheetDetailCollection();
        // The parent, relation name and context are set before returning so the collection is
        // bound to this header before any use.
        _Details.ParentObject = this;
        // This relation joins the header's plID to the detail's plHeadID; the name must match the
        // relation defined for the data set.
        _Details.RelationName = "vlTimesheetHeaderplIDTovlTimesheetDetailplHeadIDRel";
        // The collection shares this object's context, taken at first access; a later context
        // change does not reach it.
        _Details.DataObjectContext = DataObjectContext;
      }
      return (_Details);
  }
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

    private bool CheckNull_ProjID()
    {
      // Check if null before conversion to string
      return (ProjID!=null);
    }

    private bool CheckNull_ActyID()
    {
      // Check if null before conversion to string
      return (ActyID!=null);
    }

    private bool CheckNull_EmplID()
    {
      // Check if null before conversion to string
      return (EmplID!=null);
    }

    private bool CheckNull_ResourceID()
    {
      // Check if null before conversion to string
      return (ResourceID!=null);
    }

    private bool CheckNull_PeriID()
    {
      // Check if null before conversion to string
      return (PeriID!=null);
    }

    /// <summary>
    /// IsMoney is a nullable short, so the rule tests HasValue rather than comparing with null.
    /// </summary>
    private bool CheckNull_IsMoney()
    {
      // Check if the value is set
      return (IsMoney.HasValue);
    }

#endregion

#region CheckNullOrLength

    //If constraint dtls colmn MaxLen>0, then create rule with this method
    //and include in CreateRules().
    private bool CheckSize_PrtaDescr()
    {
      // A 400-character PrtaDescr passes and 401 fails; null passes since there is no null rule
      // for it.
      return ((PrtaDescr==null) || (PrtaDescr.Length<=400));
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

      // DateFrom, DateTo, PrtaID, EsteID, ActvID, CompID and CmpsID have no rules and may be left
      // empty.
      Rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
      Rules.Add(new SimpleRule("ProjID", "ProjID cannot be null", new SimpleRuleDelegate(CheckNull_ProjID)));
      Rules.Add(new SimpleRule("ActyID", "ActyID cannot be null", new SimpleRuleDelegate(CheckNull_ActyID)));
      Rules.Add(new SimpleRule("EmplID", "EmplID cannot be null", new SimpleRuleDelegate(CheckNull_EmplID)));
      Rules.Add(new SimpleRule("ResourceID", "ResourceID cannot be null", new SimpleRuleDelegate(CheckNull_ResourceID)));
      Rules.Add(new SimpleRule("PeriID", "PeriID cannot be null", new SimpleRuleDelegate(CheckNull_PeriID)));
      Rules.Add(new SimpleRule("IsMoney", "IsMoney cannot be null", new SimpleRuleDelegate(CheckNull_IsMoney)));
      Rules.Add(new SimpleRule("PrtaDescr", "PrtaDescr exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PrtaDescr)));
      return (Rules);
      }

      //Sets the default values.
  public override void InitDefaultValues()
  {
      // ID gets a fresh identifier on each call, so calling this on an existing object replaces
      // its key.
      ID = NewGuid();
      // IsMoney defaults to zero so that a new header passes the IsMoney null rule without being
      // set explicitly.
      IsMoney=0;
  }

   public virtual string NewGuid()
   {
      return (slSys.NewGuid().ToString());
   }

#endregion

#endregion

    }
}
