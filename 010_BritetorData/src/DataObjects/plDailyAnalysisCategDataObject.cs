/*
 * Holds one analysis category row: an ID, a short code, a description, a revision number, a
 * category type and a reserved value. All of them are read and written by column name through the
 * base data object. The category type is stored as a small integer and surfaced as CatTypeEnum
 * through an enum-aware getter. CreateRules adds not-null checks for the four NOT NULL columns and
 * length checks that match the column widths. InitDefaultValues seeds ID, RevNum and Reserved,
 * which leaves only Code and CatType for the caller to fill.
 */
using System.Data;
using System.Collections.Generic;
namespace Britetor.Data.DataObjects
{
  using global::DalreTix.Base.DataObjects;
  
  public class plDailyAnalysisCategDataObject
  : slDataObject
  {
    public plDailyAnalysisCategDataObject(DataRow row, slDataObjectContext dataObjectContext)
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

    //column:  plCode varchar(15) NOT NULL  
    public string Code
    {
      get
      {
        return base.GetRawValue<string>("plCode");
      }
      set
      {
        base.SetRawValueString("plCode","Code", value);
      }

    }

    //column:  plDescription varchar(100) NULL  
    public string Description
    {
      get
      {
        return base.GetRawValue<string>("plDescription");
      }
      set
      {
        base.SetRawValueString("plDescription","Description", value);
      }

    }

    //column:  plRevNum int NOT NULL  
    public int? RevNum
    {
      get
      {
        return base.GetRawValue<int?>("plRevNum");
      }
      set
      {
        base.SetRawValueNullable<int>("plRevNum","RevNum", value);
      }

    }

    //column:  plCatType tinyint NOT NULL  
    public CatTypeEnum? CatType
    {
      get
      {
        return base.GetRawValueEnum<CatTypeEnum?>(typeof(CatTypeEnum), "plCatType");
      }
      set
      {
        base.SetRawValueNullable<CatTypeEnum>("plCatType","CatType", value);
      }

    }

    //column:  plReserved tinyint NULL  
    public short? Reserved
    {
      get
      {
        return base.GetRawValue<short?>("plReserved");
      }
      set
      {
        base.SetRawValueNullable<short>("plReserved","Reserved", value);
      }

    }

    bool CheckNull_ID()
    {
      return this.ID != null;
    }
    bool CheckNull_Code()
    {
      return this.Code != null;
    }
    bool CheckNull_RevNum()
    {
      return this.RevNum != null;
    }
    bool CheckNull_CatType()
    {
      return this.CatType != null;
    }
    /// <summary>
    /// Null passes here because whether Code is null is its own rule. For example, a 15-character
    /// code passes and a 16-character one fails.
    /// </summary>
    bool CheckSize_Code()
    {
      return (this.Code == null)|| (this.Code.Length <= 15);
    }
    bool CheckSize_Description()
    {
      return (this.Description == null)|| (this.Description.Length <= 100);
    }

    /// <summary>
    /// Code carries two separate rules, so a null code fails only the not-null rule and an
    /// over-long one fails only the length rule, each with its own message.
    /// </summary>
    protected override List<slRule> CreateRules()
    {
      List<slRule> rules = base.CreateRules();
      rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
      rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
      rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
      rules.Add(new SimpleRule("CatType", "Category type cannot be null", CheckNull_CatType));
      rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
      rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
      return rules;
    }
    /// <summary>
    /// RevNum starts at 1 and Reserved at 0. Code and CatType get no default, so their not-null
    /// rules fail on a new object until they are set.
    /// </summary>
    public override void InitDefaultValues()
    {
      this.ID = NewGuid();
      this.RevNum = 1;
      this.Reserved = 0;
    }
    public virtual string NewGuid()
    {
      return global::DalreTix.Base.slSys.NewGuid().ToString();
    }


    /// <summary>
    /// Values run from 1 to 18, plus 99 for Other, and no member equals 0. An unset category is
    /// therefore represented by null on the CatType property rather than by a zero member.
    /// </summary>
    public enum CatTypeEnum
    : int
    {
      //Εργασια
      Work = 1,
      //Αδεια
      Leave = 2,
      //Αναρωρηση
      Sickness = 3,
      //Απουσια
      Absence = 4,
      //Εργαζομενος σε αργια
      WorkHol = 5,
      //Εργαζομενος σε ρεπος
      WorkRep = 6,
      //Ρεπος
      Rest = 7,
      //ΜΟΝΟ ΕΙΣΟΔΟΣ
      ArrOnly = 8,
      //ΜΟΝΟ ΕΞΟΔΟΣ
      DepOnly = 9,
      //ΠΟΛΛΑΠΛΕΣ ΕΙΣΟΔΟΙ-ΕΞΟΔΟΙ
      ManyEntr = 10,
      //ΧΩΡΙΣ ΕΙΣΟΔΟ ΚΑΙ ΕΞΟΔΟ
      NoEntr = 11,
      //ΧΩΡΙΣ ΔΕΣΜΕΥΜΕΝΟ ΩΡΑΡΙΟ
      NoSch = 12,
      //ΛΙΓΟΤΕΡΕΣ ΑΠΟ ΤΙΣ ΩΡΕΣ ΤΟΥ ΔΕΣΜΕΥΜΕΝΟΥ ΦΥΛΛΟΥ
      LessH = 13,
      //ΚΑΘΥΣΤΕΡΙΣΗ
      Late = 14,
      //ΠΕΡΙΣΣΟΤΕΡΕΣ ΩΡΕΣ
      MoreH = 15,
      //ΜΗ ΤΕΛΙΚΟΠΟΙΗΜΕΝΑ
      NoMatch = 16,
      //ΑΠΟΥΣΙΑ ΧΩΡΙΣ ΑΜΟΙΒΗ
      UnAbs = 17,
      //ΕΡΓΑΣΙΑ ΜΕ ΔΙΑΛΕΙΜΜΑ
      InterM = 18,
      Other = 99,
    }
  }
}
