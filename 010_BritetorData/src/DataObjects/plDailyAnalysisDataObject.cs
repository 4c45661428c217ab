/*
 * Represents one daily analysis row linked to an employee by EmplID. It keeps actual, scheduled
 * and result time ranges, several reference IDs, comments, a calculation signature and flag
 * columns, each mapped by column name through the base data object. A second set of time ranges
 * with an s suffix sits in separate columns beside the first. Its hourly rows are reached through
 * HourlyAnal, a child collection created on first access and bound to this object through a named
 * relation. CreateRules keeps only ID and RevNum mandatory, plus two length limits, and
 * InitDefaultValues gives new rows a GUID ID, revision 1 and Protected 0.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace Britetor.Data.DataObjects
{
  using global::DalreTix.Base.DataObjects;
  
  public class plDailyAnalysisDataObject
  : slDataObject
  {
    public plDailyAnalysisDataObject(DataRow row, slDataObjectContext dataObjectContext)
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

    //column:  plDate datetime NULL  
    public DateTime? Date
    {
      get
      {
        return base.GetRawValue<DateTime?>("plDate");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plDate","Date", value);
      }

    }

    //column:  plEstlID varchar(40) NULL  
    public string EstlID
    {
      get
      {
        return base.GetRawValue<string>("plEstlID");
      }
      set
      {
        base.SetRawValueString("plEstlID","EstlID", value);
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

    //column:  plActTimeFrom datetime NULL  
    public DateTime? ActTimeFrom
    {
      // ActTimeFrom and ActTimeTo form one range. No rule here checks that From precedes To or
      // that either end is set, so callers must handle a range with one or both ends null.
      get
      {
        return base.GetRawValue<DateTime?>("plActTimeFrom");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plActTimeFrom","ActTimeFrom", value);
      }

    }

    //column:  plActTimeTo datetime NULL  
    public DateTime? ActTimeTo
    {
      get
      {
        return base.GetRawValue<DateTime?>("plActTimeTo");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plActTimeTo","ActTimeTo", value);
      }

    }

    //column:  plSchedTimeFrom datetime NULL  
    public DateTime? SchedTimeFrom
    {
      // The scheduled range is stored in its own columns, so it sits on the same row as the actual
      // range without either overwriting the other.
      get
      {
        return base.GetRawValue<DateTime?>("plSchedTimeFrom");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plSchedTimeFrom","SchedTimeFrom", value);
      }

    }

    //column:  plSchedTimeTo datetime NULL  
    public DateTime? SchedTimeTo
    {
      get
      {
        return base.GetRawValue<DateTime?>("plSchedTimeTo");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plSchedTimeTo","SchedTimeTo", value);
      }

    }

    //column:  plResTimeFrom datetime NULL  
    public DateTime? ResTimeFrom
    {
      // The result range follows the same pattern: two independent nullable dates with no ordering
      // rule between them.
      get
      {
        return base.GetRawValue<DateTime?>("plResTimeFrom");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plResTimeFrom","ResTimeFrom", value);
      }

    }

    //column:  plResTimeTo datetime NULL  
    public DateTime? ResTimeTo
    {
      get
      {
        return base.GetRawValue<DateTime?>("plResTimeTo");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plResTimeTo","ResTimeTo", value);
      }

    }

    //column:  plClmaID varchar(40) NULL  
    public string ClmaID
    {
      get
      {
        return base.GetRawValue<string>("plClmaID");
      }
      set
      {
        base.SetRawValueString("plClmaID","ClmaID", value);
      }

    }

    //column:  plDcatID varchar(40) NULL  
    public string DcatID
    {
      // Stored as a plain ID string; this class neither loads nor validates the row it names.
      get
      {
        return base.GetRawValue<string>("plDcatID");
      }
      set
      {
        base.SetRawValueString("plDcatID","DcatID", value);
      }

    }

    //column:  plComments varchar(255) NULL  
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

    //column:  plRevNum int NOT NULL  
    public int? RevNum
    {
      // Declared nullable even though the column is NOT NULL, so a null can be assigned here and
      // is only reported through the CheckNull_RevNum rule.
      get
      {
        return base.GetRawValue<int?>("plRevNum");
      }
      set
      {
        base.SetRawValueNullable<int>("plRevNum","RevNum", value);
      }

    }

    //column:  plAbsaID varchar(40) NULL  
    public string AbsaID
    {
      get
      {
        return base.GetRawValue<string>("plAbsaID");
      }
      set
      {
        base.SetRawValueString("plAbsaID","AbsaID", value);
      }

    }

    //column:  plAbscID varchar(40) NULL  
    public string AbscID
    {
      get
      {
        return base.GetRawValue<string>("plAbscID");
      }
      set
      {
        base.SetRawValueString("plAbscID","AbscID", value);
      }

    }

    //column:  plProtected tinyint NULL  
    public short? Protected
    {
      // Stored as a tinyint and exposed as short?. InitDefaultValues sets it to 0 on new rows.
      get
      {
        return base.GetRawValue<short?>("plProtected");
      }
      set
      {
        base.SetRawValueNullable<short>("plProtected","Protected", value);
      }

    }

    //column:  plPasdID varchar(40) NULL  
    public string PasdID
    {
      get
      {
        return base.GetRawValue<string>("plPasdID");
      }
      set
      {
        base.SetRawValueString("plPasdID","PasdID", value);
      }

    }

    //column:  plActTimeFroms varchar(40) NULL  
    public DateTime? ActTimeFroms
    {
      // ActTimeFroms and the other s-suffixed properties map to different columns from ActTimeFrom
      // and its siblings, so setting one never changes the other.
      get
      {
        return base.GetRawValue<DateTime?>("plActTimeFroms");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plActTimeFroms","ActTimeFroms", value);
      }

    }

    //column:  plActTimeTos varchar(40) NULL  
    public DateTime? ActTimeTos
    {
      get
      {
        return base.GetRawValue<DateTime?>("plActTimeTos");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plActTimeTos","ActTimeTos", value);
      }

    }

    //column:  plSchedTimeFroms varchar(40) NULL  
    public DateTime? SchedTimeFroms
    {
      get
      {
        return base.GetRawValue<DateTime?>("plSchedTimeFroms");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plSchedTimeFroms","SchedTimeFroms", value);
      }

    }

    //column:  plSchedTimeTos varchar(40) NULL  
    public DateTime? SchedTimeTos
    {
      get
      {
        return base.GetRawValue<DateTime?>("plSchedTimeTos");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plSchedTimeTos","SchedTimeTos", value);
      }

    }

    //column:  plResTimeFroms datetime NULL  
    public DateTime? ResTimeFroms
    {
      get
      {
        return base.GetRawValue<DateTime?>("plResTimeFroms");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plResTimeFroms","ResTimeFroms", value);
      }

    }

    //column:  plResTimeTos datetime NULL  
    public DateTime? ResTimeTos
    {
      get
      {
        return base.GetRawValue<DateTime?>("plResTimeTos");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plResTimeTos","ResTimeTos", value);
      }

    }

    //column:  plPeriID varchar(40) NULL  
    public string PeriID
    {
      get
      {
        return base.GetRawValue<string>("plPeriID");
      }
      set
      {
        base.SetRawValueString("plPeriID","PeriID", value);
      }

    }

    //column:  plEsteID varchar(40) NULL  
    public string EsteID
    {
      get
      {
        return base.GetRawValue<string>("plEsteID");
      }
      set
      {
        base.SetRawValueString("plEsteID","EsteID", value);
      }

    }

    //column:  plValidDate datetime NULL  
    public DateTime? ValidDate
    {
      get
      {
        return base.GetRawValue<DateTime?>("plValidDate");
      }
      set
      {
        base.SetRawValueNullable<DateTime>("plValidDate","ValidDate", value);
      }

    }

    //column:  plCalcSignature varchar(200) NULL  
    public string CalcSignature
    {
      get
      {
        return base.GetRawValue<string>("plCalcSignature");
      }
      set
      {
        base.SetRawValueString("plCalcSignature","CalcSignature", value);
      }

    }

    //column:  plContractID varchar(40) NULL  
    public string ContractID
    {
      get
      {
        return base.GetRawValue<string>("plContractID");
      }
      set
      {
        base.SetRawValueString("plContractID","ContractID", value);
      }

    }

    //column:  plPersonID varchar(40) NULL  
    public string PersonID
    {
      get
      {
        return base.GetRawValue<string>("plPersonID");
      }
      set
      {
        base.SetRawValueString("plPersonID","PersonID", value);
      }

    }

    //column:  plIsTemp tinyint NULL  
    public short? IsTemp
    {
      // Flags use short? rather than bool, so any small integer or null can be stored; no rule
      // restricts them to 0 or 1.
      get
      {
        return base.GetRawValue<short?>("plIsTemp");
      }
      set
      {
        base.SetRawValueNullable<short>("plIsTemp","IsTemp", value);
      }

    }

    //column:  plIsScheduled tinyint NULL  
    public short? IsScheduled
    {
      get
      {
        return base.GetRawValue<short?>("plIsScheduled");
      }
      set
      {
        base.SetRawValueNullable<short>("plIsScheduled","IsScheduled", value);
      }

    }


    /// <summary>
    /// Backing field for the lazily built child collection; it stays null until HourlyAnal is first
    /// read.
    /// </summary>
    plHourlyAnalysisCollection _HourlyAnal;
    /// <summary>
    /// Tags the collection with plHourlyAnalysisDataObject as its element type.
    /// </summary>
    [slTypedCollection(typeof(global::Britetor.Data.DataObjects.plHourlyAnalysisDataObject))]
    public plHourlyAnalysisCollection HourlyAnal
    {
      get
      {
         // Built once on first read and reused afterwards, so later calls return the same
         // instance. ParentObject and RelationName tie the collection to this row, and the
         // relation name refers to this row's plID and the hourly rows' plDanlID.
         if (this._HourlyAnal == null)
         {
           this._HourlyAnal = new plHourlyAnalysisCollection();
           this._HourlyAnal.ParentObject = this;
           this._HourlyAnal.RelationName = "plDailyAnalysisplIDToplHourlyAnalysisplDanlIDRel";
           // The context is assigned at creation only, and this getter never updates it
           // afterwards.
           this._HourlyAnal.DataObjectContext = this.DataObjectContext;
         }
         return this._HourlyAnal;
      }

    }
    bool CheckNull_ID()
    {
      return this.ID != null;
    }
    bool CheckNull_RevNum()
    {
      return this.RevNum != null;
    }
    /// <summary>
    /// Null passes; a 255-character comment passes and a 256-character one fails.
    /// </summary>
    bool CheckSize_Comments()
    {
      return (this.Comments == null)|| (this.Comments.Length <= 255);
    }
    bool CheckSize_CalcSignature()
    {
      return (this.CalcSignature == null)|| (this.CalcSignature.Length <= 200);
    }

    /// <summary>
    /// Only ID and RevNum are mandatory. Date, EmplID and all the time columns may stay null and
    /// still pass these rules.
    /// </summary>
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
      rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
      rules.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", CheckSize_Comments));
      rules.Add(new SimpleRule("CalcSignature", "CalcSignature exceeds the maximum length assigned", CheckSize_CalcSignature));
      return rules;
    }
    /// <summary>
    /// ID, RevNum and Protected are the only fields given defaults; every other column is left
    /// untouched.
    /// </summary>
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
      this.RevNum = 1;
      this.Protected = 0;
    }
    /// <summary>
    /// Virtual so a subclass can supply a different ID scheme; InitDefaultValues takes the new
    /// row's ID from it.
    /// </summary>
    public virtual string NewGuid()
    {
      return global::DalreTix.Base.slSys.NewGuid().ToString();
    }

  }
}
