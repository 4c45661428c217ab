using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
  /// <summary>
  /// A single declaration line of the TEAX kind, bound to one DataRow; every property reads and
  /// writes that row's "pl"-prefixed column through the base class, so a renamed column must change
  /// in both the getter and the setter.
  /// </summary>
  public class plTeaxDataDataObject : slDataObject {
    public plTeaxDataDataObject( DataRow row, slDataObjectContext dataObjectContext )
      : base( row, dataObjectContext ){
    }
                          /// <summary>
    /// Gets or set the column value as a string : plID
    /// </summary>
    public string ID {
      get {
        // A null column comes back as null, which is what the null rules below test for.
        return GetRawValue<string>("plID");
      }
      set {
        // The second argument is the property name the base class reports with the change, so it
        // must match the property and the rule field names in CreateRules.
        SetRawValueString("plID","ID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plHeteID
    /// </summary>
    public string HeteID {
      get {
        return GetRawValue<string>("plHeteID");
      }
      set {
        SetRawValueString("plHeteID","HeteID",value);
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
    /// Gets or set the column value as a string : plAmEmploymentTeax
    /// </summary>
    public string AmEmploymentTeax {
      get {
        return GetRawValue<string>("plAmEmploymentTeax");
      }
      set {
        SetRawValueString("plAmEmploymentTeax","AmEmploymentTeax",value);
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
    /// Gets or set the column value as a Decimal? : plInsuredDays
    /// </summary>
    public Decimal? InsuredDays {
      get {
        return (Decimal? ) GetRawValue<Decimal?>("plInsuredDays");
      }
      set {
        // The amount is rounded before it is stored, so a read straight after a set can differ
        // from the value that was assigned.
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
    /// Gets or set the column value as a Decimal? : plWages
    /// </summary>
    public Decimal? Wages {
      get {
        return (Decimal? ) GetRawValue<Decimal?>("plWages");
      }
      set {
        // Rounded before storing, like the other amounts here, so totals built from these lines
        // add up rounded values.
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
    /// Gets or set the column value as a Nullable short : plAttribute
    /// </summary>
    public Nullable<System.Int16> Attribute {
      get {
        return GetRawValue<Nullable<System.Int16>>("plAttribute");
      }
      set {
        SetRawValueNullable<System.Int16>("plAttribute","Attribute",value);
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
    /// Rule for HeteID which checks that the HeteID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_HeteID() {
      bool result;
      result = (HeteID != null);
      return result;
    }
    /// <summary>
    /// Rule for EmplID which checks that the EmplID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_EmplID() {
      bool result;
      result = (EmplID != null);
      return result;
    }
    /// <summary>
    /// Rule for AmEmploymentTeax which checks that the AmEmploymentTeax has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_AmEmploymentTeax() {
      bool result;
      result = (AmEmploymentTeax != null);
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
    /// Rule for SimpleOrHeavyDuty which checks that the SimpleOrHeavyDuty has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_SimpleOrHeavyDuty(){
      bool result;
      result = ( SimpleOrHeavyDuty != null );
      return result;
    }
    
    
    /// <summary>
    /// Rule for AmEmploymentTeax which checks that the value of AmEmploymentTeax field
    /// does not exceed 6 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_AmEmploymentTeax() {
      bool result;
      // A null value passes this check; being present is enforced separately by
      // CheckNull_AmEmploymentTeax, so each failure gets its own message. A 7-character code fails
      // and a 6-character one passes.
      result = (AmEmploymentTeax == null) || (AmEmploymentTeax.Length <= 6 ) ;
      return result;
    }
    
    /// <summary>
    /// Rule for WakiIDCode which checks that the value of WakiIDCode field
    /// does not exceed 2 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_WakiIDCode() {
      bool result;
      // Null passes and nothing requires this code, so a line may have no code at all, but a
      // 3-character code fails.
      result = (WakiIDCode == null) || (WakiIDCode.Length <= 2 ) ;
      return result;
    }

    
    /// <summary>
    /// Allows you to create any rules which will be added to the business object rules.
    /// </summary>
    protected override List<slRule> CreateRules(){
      List<slRule> rules;
      // The base rules are kept and these are appended after them, so an override must start from
      // base.CreateRules() to avoid losing them.
      rules = base.CreateRules();
      rules.Add( new SimpleRule( "ID","ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)) );
      rules.Add( new SimpleRule( "HeteID","Header TEAX cannot be null", new SimpleRuleDelegate(CheckNull_HeteID)) );
      rules.Add( new SimpleRule( "EmplID","Employment cannot be null", new SimpleRuleDelegate(CheckNull_EmplID)) );
      // AmEmploymentTeax has two rules, one for presence and one for length, each with its own
      // message.
      rules.Add( new SimpleRule( "AmEmploymentTeax","Employment TEAX code cannot be null", new SimpleRuleDelegate(CheckNull_AmEmploymentTeax)) );
      rules.Add( new SimpleRule( "WakiID","Wage kind cannot be null", new SimpleRuleDelegate(CheckNull_WakiID)) );
                                                                 
      // This rule holds on a new line because InitDefaultValues sets the field to 0; it fails only
      // if the value is cleared to null later.
      rules.Add( new SimpleRule("SimpleOrHeavyDuty","Simple or heavy duty cannot be null", new SimpleRuleDelegate(CheckNull_SimpleOrHeavyDuty) ) );          
      
      
      rules.Add( new SimpleRule( "AmEmploymentTeax","AmEmploymentTeax exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AmEmploymentTeax)) );                       
      rules.Add( new SimpleRule( "WakiIDCode","WakiIDCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_WakiIDCode)) );                       
      return rules;
    }

    /// <summary>
    /// Initialieses any default values to properties
    /// </summary>
    public override void InitDefaultValues() {
      // Each new line gets a fresh identifier, which makes the ID rule pass from creation on.
      ID = NewGuid();
      // The default of 0 exists so that a newly created line passes the SimpleOrHeavyDuty null
      // rule.
      SimpleOrHeavyDuty = (short) 0;
    }
    #region Allows you to customize how Guids are created.
    /// <summary>
    /// Virtual so a subclass can supply its own identifiers; the string form is what gets stored in
    /// plID.
    /// </summary>
    public virtual string NewGuid() {
      return slSys.NewGuid().ToString();
    }
    #endregion
  }
}
