using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
  /// <summary>
  /// A single dated value of one field for one entity. ValidFrom/ValidTo give when the value
  /// applies, KnownFrom/KnownTo when it was recorded, and exactly one typed column (Float, String,
  /// Guid or DateTime) holds the value.
  /// </summary>
  public class plTempHistoricDataObject : slDataObject {
    public plTempHistoricDataObject( DataRow row, slDataObjectContext dataObjectContext )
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
    /// Gets or set the column value as a string : plFideID
    /// </summary>
    public string FideID {
      get {
        return GetRawValue<string>("plFideID");
      }
      set {
        SetRawValueString("plFideID","FideID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plApenID
    /// </summary>
    public string ApenID {
      get {
        return GetRawValue<string>("plApenID");
      }
      set {
        SetRawValueString("plApenID","ApenID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plEntityID
    /// </summary>
    public string EntityID {
      get {
        return GetRawValue<string>("plEntityID");
      }
      set {
        SetRawValueString("plEntityID","EntityID",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a DateTime? : plValidFrom
    /// </summary>
    public DateTime? ValidFrom {
      get {
        return GetRawValue<DateTime?>("plValidFrom");
      }
      set {
        SetRawValueNullable<DateTime>("plValidFrom","ValidFrom",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a DateTime? : plValidTo
    /// </summary>
    public DateTime? ValidTo {
      get {
        return GetRawValue<DateTime?>("plValidTo");
      }
      set {
        SetRawValueNullable<DateTime>("plValidTo","ValidTo",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a DateTime? : plKnownFrom
    /// </summary>
    public DateTime? KnownFrom {
      get {
        return GetRawValue<DateTime?>("plKnownFrom");
      }
      set {
        SetRawValueNullable<DateTime>("plKnownFrom","KnownFrom",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a DateTime? : plKnownTo
    /// </summary>
    public DateTime? KnownTo {
      get {
        return GetRawValue<DateTime?>("plKnownTo");
      }
      set {
        SetRawValueNullable<DateTime>("plKnownTo","KnownTo",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a Decimal? : plFloatValue
    /// </summary>
    public Decimal? FloatValue {
      get {
        return (Decimal? ) GetRawValue<Decimal?>("plFloatValue");
      }
      set {
        // Unlike the amounts on the declaration lines, this value is stored unrounded.
        SetRawValueNullable<Decimal>("plFloatValue","FloatValue",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plStringValue
    /// </summary>
    public string StringValue {
      get {
        return GetRawValue<string>("plStringValue");
      }
      set {
        SetRawValueString("plStringValue","StringValue",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plGuidValue
    /// </summary>
    public string GuidValue {
      get {
        return GetRawValue<string>("plGuidValue");
      }
      set {
        // GuidValue has no length rule, while GuidTable, which names the table it points into, is
        // limited to 50 characters.
        SetRawValueString("plGuidValue","GuidValue",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plGuidTable
    /// </summary>
    public string GuidTable {
      get {
        return GetRawValue<string>("plGuidTable");
      }
      set {
        SetRawValueString("plGuidTable","GuidTable",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a DateTime? : plDateTimeValue
    /// </summary>
    public DateTime? DateTimeValue {
      get {
        return GetRawValue<DateTime?>("plDateTimeValue");
      }
      set {
        SetRawValueNullable<DateTime>("plDateTimeValue","DateTimeValue",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plComment
    /// </summary>
    public string Comment {
      get {
        return GetRawValue<string>("plComment");
      }
      set {
        SetRawValueString("plComment","Comment",value);
      }
    }

    /// <summary>
    /// Gets or set the column value as a string : plUserID
    /// </summary>
    public string UserID {
      get {
        return GetRawValue<string>("plUserID");
      }
      set {
        SetRawValueString("plUserID","UserID",value);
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
    /// Rule for FideID which checks that the FideID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_FideID() {
      bool result;
      result = (FideID != null);
      return result;
    }
    /// <summary>
    /// Rule for ApenID which checks that the ApenID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_ApenID() {
      bool result;
      result = (ApenID != null);
      return result;
    }
    /// <summary>
    /// Rule for EntityID which checks that the EntityID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_EntityID() {
      bool result;
      result = (EntityID != null);
      return result;
    }
    /// <summary>
    /// Rule for ValidFrom which checks that the ValidFrom has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_ValidFrom() {
      bool result;
      // Only ValidFrom is required; a null ValidTo or KnownFrom/KnownTo is allowed, so an
      // open-ended range is valid.
      result = (ValidFrom != null );
      return result;
    }
    /// <summary>
    /// Rule for UserID which checks that the UserID has a valid value.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckNull_UserID() {
      bool result;
      result = (UserID != null);
      return result;
    }


    
    /// <summary>
    /// Rule for StringValue which checks that the value of StringValue field
    /// does not exceed 255 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_StringValue() {
      bool result;
      // Null passes; 255 characters is the largest string a history entry can hold, and 256 fails.
      result = (StringValue == null) || (StringValue.Length <= 255 ) ;
      return result;
    }
    
    /// <summary>
    /// Rule for GuidTable which checks that the value of GuidTable field
    /// does not exceed 50 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_GuidTable() {
      bool result;
      result = (GuidTable == null) || (GuidTable.Length <= 50 ) ;
      return result;
    }
    
    /// <summary>
    /// Rule for Comment which checks that the value of Comment field
    /// does not exceed 150 chars.
    /// </summary>
    /// <returns>Returns true if the value is valid</returns>
    private bool CheckSize_Comment() {
      bool result;
      // The comment is optional and limited to 150 characters.
      result = (Comment == null) || (Comment.Length <= 150 ) ;
      return result;
    }
    
    /// <summary>
    /// Allows you to create any rules which will be added to the business object rules.
    /// </summary>
    protected override List<slRule> CreateRules(){
      List<slRule> rules;
      rules = base.CreateRules();
      rules.Add( new SimpleRule( "ID","ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)) );
      rules.Add( new SimpleRule( "FideID","Field definition cannot be null", new SimpleRuleDelegate(CheckNull_FideID)) );
      rules.Add( new SimpleRule( "ApenID","Application entity cannot be null", new SimpleRuleDelegate(CheckNull_ApenID)) );
      rules.Add( new SimpleRule( "EntityID","Entity cannot be null", new SimpleRuleDelegate(CheckNull_EntityID)) );
                                     
      rules.Add( new SimpleRule("ValidFrom","Valid from date cannot be null", new SimpleRuleDelegate(CheckNull_ValidFrom) ) );          
      // Every entry must name a user; no default is set for it, so the caller must assign UserID
      // before validation.
      rules.Add( new SimpleRule( "UserID","User cannot be null", new SimpleRuleDelegate(CheckNull_UserID)) );                       
      
      rules.Add( new SimpleRule( "StringValue","StringValue exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_StringValue)) );                       
      rules.Add( new SimpleRule( "GuidTable","GuidTable exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_GuidTable)) );                       
      rules.Add( new SimpleRule( "Comment","Comment exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comment)) );                       
      return rules;
    }

    /// <summary>
    /// Initialieses any default values to properties
    /// </summary>
    public override void InitDefaultValues() {
      // Only the identifier is defaulted; FideID, ApenID, EntityID, ValidFrom and UserID must all
      // be set by the caller before the null rules pass.
      ID = NewGuid();
    }
    #region Allows you to customize how Guids are created.
    public virtual string NewGuid() {
      return slSys.NewGuid().ToString();
    }
    #endregion
  }
}
