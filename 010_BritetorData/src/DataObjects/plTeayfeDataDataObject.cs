using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
  /// <summary>
  /// A single declaration line of the Teayfe kind, bound to one DataRow; it also carries the
  /// employee's name, dates, class and level along with the amounts.
  /// </summary>
  public class plTeayfeDataDataObject : slDataObject {
    public plTeayfeDataDataObject( DataRow row, slDataObjectContext dataObjectContext )
      : base( row, dataObjectContext ){
    }
                          /// <summary>
    /// Gets or set the column value as a string : plID
    /// </summary>
    public string ID {
      get {
        return GetRawValue<string>("plID");
      }
      set {
        SetRawValueString("plID","ID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plHetfID
    /// </summary>
    public string HetfID {
      get {
        return GetRawValue<string>("plHetfID");
      }
      set {
        SetRawValueString("plHetfID","HetfID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plEmplID
    /// </summary>
    public string EmplID {
      get {
        return GetRawValue<string>("plEmplID");
      }
      set {
        SetRawValueString("plEmplID","EmplID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plAmEmployment
    /// </summary>
    public string AmEmployment {
      get {
        return GetRawValue<string>("plAmEmployment");
      }
      set {
        SetRawValueString("plAmEmployment","AmEmployment",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plWakiID
    /// </summary>
    public string WakiID {
      get {
        return GetRawValue<string>("plWakiID");
      }
      set {
        SetRawValueString("plWakiID","WakiID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plWakiIDCode
    /// </summary>
    public string WakiIDCode {
      get {
        return GetRawValue<string>("plWakiIDCode");
      }
      set {
        SetRawValueString("plWakiIDCode","WakiIDCode",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Nullable short : plLineKind
    /// </summary>
    public Nullable<System.Int16> LineKind {
      get {
        return GetRawValue<Nullable<System.Int16>>("plLineKind");
      }
      set {
        SetRawValueNullable<System.Int16>("plLineKind","LineKind",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Nullable short : plInsuranceClass
    /// </summary>
    public Nullable<System.Int16> InsuranceClass {
      get {
        return GetRawValue<Nullable<System.Int16>>("plInsuranceClass");
      }
      set {
        SetRawValueNullable<System.Int16>("plInsuranceClass","InsuranceClass",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a DateTime? : plFromDate
    /// </summary>
    public DateTime? FromDate {
      get {
        // FromDate and ToDate are stored separately, and no rule here checks that FromDate comes
        // before ToDate.
        return GetRawValue<DateTime?>("plFromDate");
      }
      set {
        SetRawValueNullable<DateTime>("plFromDate","FromDate",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a DateTime? : plToDate
    /// </summary>
    public DateTime? ToDate {
      get {
        return GetRawValue<DateTime?>("plToDate");
      }
      set {
        SetRawValueNullable<DateTime>("plToDate","ToDate",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plJobRel
    /// </summary>
    public string JobRel {
      get {
        return GetRawValue<string>("plJobRel");
      }
      set {
        SetRawValueString("plJobRel","JobRel",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Decimal? : plInsuredDays
    /// </summary>
    public Decimal? InsuredDays {
      get {
        return (Decimal? ) GetRawValue<Decimal?>("plInsuredDays");
      }
      set {
        // Days are rounded like the money amounts, so a fractional day count is stored only to the
        // precision the base class applies.
        value = (Decimal? ) GetRoundedValue( value, "InsuredDays" );
        SetRawValueNullable<Decimal>("plInsuredDays","InsuredDays",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Nullable short : plSimpleOrHeavyDuty
    /// </summary>
    public Nullable<System.Int16> SimpleOrHeavyDuty {
      get {
        return GetRawValue<Nullable<System.Int16>>("plSimpleOrHeavyDuty");
      }
      set {
        SetRawValueNullable<System.Int16>("plSimpleOrHeavyDuty","SimpleOrHeavyDuty",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Decimal? : plDailyWage
    /// </summary>
    public Decimal? DailyWage {
      get {
        return (Decimal? ) GetRawValue<Decimal?>("plDailyWage");
      }
      set {
        // DailyWage is rounded on its own and is not derived from Wages and InsuredDays here, so
        // the three values may not agree exactly.
        value = (Decimal? ) GetRoundedValue( value, "DailyWage" );
        SetRawValueNullable<Decimal>("plDailyWage","DailyWage",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Decimal? : plWages
    /// </summary>
    public Decimal? Wages {
      get {
        return (Decimal? ) GetRawValue<Decimal?>("plWages");
      }
      set {
        value = (Decimal? ) GetRoundedValue( value, "Wages" );
        SetRawValueNullable<Decimal>("plWages","Wages",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Decimal? : plEmployeeCharge
    /// </summary>
    public Decimal? EmployeeCharge {
      get {
        return (Decimal? ) GetRawValue<Decimal?>("plEmployeeCharge");
      }
      set {
        value = (Decimal? ) GetRoundedValue( value, "EmployeeCharge" );
        SetRawValueNullable<Decimal>("plEmployeeCharge","EmployeeCharge",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Decimal? : plEmployerCharge
    /// </summary>
    public Decimal? EmployerCharge {
      get {
        return (Decimal? ) GetRawValue<Decimal?>("plEmployerCharge");
      }
      set {
        value = (Decimal? ) GetRoundedValue( value, "EmployerCharge" );
        SetRawValueNullable<Decimal>("plEmployerCharge","EmployerCharge",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Nullable short : plNewlyIInsured
    /// </summary>
    public Nullable<System.Int16> NewlyIInsured {
      get {
        return GetRawValue<Nullable<System.Int16>>("plNewlyIInsured");
      }
      set {
        // The name NewlyIInsured is the exact property and column name used by InitDefaultValues;
        // keep it unchanged.
        SetRawValueNullable<System.Int16>("plNewlyIInsured","NewlyIInsured",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plSurname
    /// </summary>
    public string Surname {
      get {
        return GetRawValue<string>("plSurname");
      }
      set {
        SetRawValueString("plSurname","Surname",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plName
    /// </summary>
    public string Name {
      get {
        return GetRawValue<string>("plName");
      }
      set {
        SetRawValueString("plName","Name",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plPatyID
    /// </summary>
    public string PatyID {
      get {
        return GetRawValue<string>("plPatyID");
      }
      set {
        SetRawValueString("plPatyID","PatyID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Nullable short : plLevel
    /// </summary>
    public Nullable<System.Int16> Level {
      get {
        return GetRawValue<Nullable<System.Int16>>("plLevel");
      }
      set {
        SetRawValueNullable<System.Int16>("plLevel","Level",value);
      }
    }

    /// <summary>
    /// Rule for ID which checks that the ID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_ID() {
      bool result;
      result = (ID != null);
      return result;
    }
    /// <summary>
    /// Rule for HetfID which checks that the HetfID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_HetfID() {
      // Unlike the TEAX line, EmplID and AmEmployment are not required here; only ID, HetfID,
      // WakiID, LineKind and InsuranceClass are.
      bool result;
      result = (HetfID != null);
      return result;
    }
    /// <summary>
    /// Rule for WakiID which checks that the WakiID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_WakiID() {
      bool result;
      result = (WakiID != null);
      return result;
    }
    
    /// <summary>
    /// Rule for LineKind which checks that the LineKind has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_LineKind(){
      // No default is set for LineKind or InsuranceClass, so a new line fails these rules until
      // the caller assigns both.
      bool result;
      result = ( LineKind != null );
      return result;
    }
    
    /// <summary>
    /// Rule for InsuranceClass which checks that the InsuranceClass has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_InsuranceClass(){
      bool result;
      result = ( InsuranceClass != null );
      return result;
    }

    
    /// <summary>
    /// Rule for AmEmployment which checks that the value of AmEmployment field
    /// does not exceed 6 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_AmEmployment() {
      bool result;
      // Null passes; the limit is 6 characters, the same as the TEAX employment code.
      result = (AmEmployment == null) || (AmEmployment.Length <= 6 ) ;
      return result;
    }
    
    /// <summary>
    /// Rule for WakiIDCode which checks that the value of WakiIDCode field
    /// does not exceed 2 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_WakiIDCode() {
      bool result;
      result = (WakiIDCode == null) || (WakiIDCode.Length <= 2 ) ;
      return result;
    }
    
    /// <summary>
    /// Rule for JobRel which checks that the value of JobRel field
    /// does not exceed 2 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_JobRel() {
      bool result;
      result = (JobRel == null) || (JobRel.Length <= 2 ) ;
      return result;
    }
    
    /// <summary>
    /// Rule for Surname which checks that the value of Surname field
    /// does not exceed 30 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_Surname() {
      bool result;
      // Surname allows up to 30 characters but Name only up to 20; a 25-character first name
      // fails.
      result = (Surname == null) || (Surname.Length <= 30 ) ;
      return result;
    }
    
    /// <summary>
    /// Rule for Name which checks that the value of Name field
    /// does not exceed 20 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_Name() {
      bool result;
      result = (Name == null) || (Name.Length <= 20 ) ;
      return result;
    }
    
    /// <summary>
    /// Allows you to create any rules which will be added to the business object rules.
    /// </summary>
    protected override List<slRule> CreateRules(){
      List<slRule> rules;
      rules = base.CreateRules();
      rules.Add( new SimpleRule( "ID","ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)) );
      rules.Add( new SimpleRule( "HetfID","Header Teayfe cannot be null", new SimpleRuleDelegate(CheckNull_HetfID)) );
      rules.Add( new SimpleRule( "WakiID","Wage kind cannot be null", new SimpleRuleDelegate(CheckNull_WakiID)) );
                                                                 
      rules.Add( new SimpleRule("LineKind","Line kind cannot be null", new SimpleRuleDelegate(CheckNull_LineKind) ) );          
      rules.Add( new SimpleRule("InsuranceClass","Insurance class indication cannot be null", new SimpleRuleDelegate(CheckNull_InsuranceClass) ) );          
      
      
      // The length rules come after the null rules; each one adds its own message, so one field
      // can fail more than one rule.
      rules.Add( new SimpleRule( "AmEmployment","AmEmployment exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AmEmployment)) );                       
      rules.Add( new SimpleRule( "WakiIDCode","WakiIDCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_WakiIDCode)) );                       
      rules.Add( new SimpleRule( "JobRel","JobRel exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_JobRel)) );                       
      rules.Add( new SimpleRule( "Surname","Surname exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Surname)) );                       
      rules.Add( new SimpleRule( "Name","Name exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Name)) );                       
      return rules;
    }

    /// <summary>
    /// Initialieses any default values to properties
    /// </summary>
    public override void InitDefaultValues() {
      ID = NewGuid();
      // NewlyIInsured and SimpleOrHeavyDuty both start at 0, but only the second is actually
      // needed to be non-null by a rule: neither has a null rule in this class.
      NewlyIInsured = (short) 0;
      SimpleOrHeavyDuty = (short) 0;
    }
    #region Allows you to customize how Guids are created.
    public virtual string NewGuid() {
      return slSys.NewGuid().ToString();
    }
    #endregion
  }
}
