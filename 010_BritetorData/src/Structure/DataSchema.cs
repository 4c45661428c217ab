/*
 * Defines fourteen serializable DataTable subclasses built on slDataTable, each describing the
 * in-memory shape of one table. The parameterless constructor of each class runs InitMetaData.
 * That method sets the table name, adds typed DataColumn objects in a fixed order, tags some of
 * them through the "slColumnFlags" extended property and caps some string lengths. It finally
 * makes the string column plID the single-column primary key. The second constructor of each class
 * is the deserialization path and leaves column creation to the base class. The classes share no
 * state, and no DataRelation or foreign-key constraint links them.
 */
using System;
using System.Data;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  #region Table: plRuleParamDefEnt
  /// <summary>
  /// Table with three string ID columns, all flagged SYSTEM. Rows are told apart by plID alone, so
  /// two rows with the same plRupdID and plApenID are accepted as long as their plID values differ.
  /// </summary>
  [Serializable]
  public class plRuleParamDefEntDataTable : slDataTable
  {
    /// <summary>
    /// Builds the schema during construction, so a new instance already has its columns and primary
    /// key before any row is added; every class below follows the same pattern.
    /// </summary>
    public plRuleParamDefEntDataTable() => InitMetaData();

    /// <summary>
    /// Deserialization constructor: it does not call InitMetaData, so the columns and key come only
    /// from what the base constructor reads out of info. Calling InitMetaData here too would add
    /// columns under names that may already exist, and DataColumnCollection rejects a duplicate
    /// name with DuplicateNameException.
    /// </summary>
    public plRuleParamDefEntDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    /// <summary>
    /// Order inside this method matters. Columns must be in Columns before the primary key is set,
    /// because Columns["plID"] returns null for a name not yet added. The order of the Add calls
    /// also fixes each column's ordinal: here plID is 0, plRupdID is 1 and plApenID is 2.
    /// </summary>
    protected void InitMetaData()
    {
      TableName = "plRuleParamDefEnt";

      var dc = new DataColumn("plID", typeof(System.String));
      // The flag is stored under the string key "slColumnFlags" in the column's
      // ExtendedProperties. Columns that skip this line have no entry under that key, so a lookup
      // there returns null rather than a default flag value.
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plRupdID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plApenID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      // Setting PrimaryKey makes plID unique and non-nullable. Adding a second row whose plID
      // equals an existing one raises ConstraintException, and a row with no plID raises
      // NoNullAllowedException. The key also enables Rows.Find lookups by plID.
      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plRuleParams
  /// <summary>
  /// Largest table here, with 18 columns and the same plID key scheme. Value columns of several
  /// types sit side by side (decimal plNumericValue, Int16 pleNumValue, string pleStringValue and
  /// pleGuidValue). Nothing in the schema says which of them a row must fill, and every column but
  /// the key accepts DBNull.
  /// </summary>
  [Serializable]
  public class plRuleParamsDataTable : slDataTable
  {
    public plRuleParamsDataTable() => InitMetaData();

    public plRuleParamsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plRuleParams";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plRuleID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plRupdID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plSet", typeof(System.String));
      // MaxLength counts characters. Assigning a 51-character string to plSet raises
      // ArgumentException instead of truncating it. Columns without a MaxLength keep the default
      // of -1, which means no limit.
      dc.MaxLength = 50;
      Columns.Add(dc);

      dc = new DataColumn("plRugdID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plFideID", typeof(System.String));
      Columns.Add(dc);

      // Int16 column: a value outside -32768 to 32767, such as 40000, cannot be stored and the
      // assignment throws. The same range applies to plDimOrder, pleNumValue and plNumericSet
      // below.
      dc = new DataColumn("plParamType", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plNumericValue", typeof(System.Decimal));
      Columns.Add(dc);

      dc = new DataColumn("plApenID", typeof(System.String));
      Columns.Add(dc);

      dc = new DataColumn("plRupaID", typeof(System.String));
      Columns.Add(dc);

      dc = new DataColumn("plDimOrder", typeof(System.Int16));
      Columns.Add(dc);

      dc = new DataColumn("pleNumValue", typeof(System.Int16));
      Columns.Add(dc);

      dc = new DataColumn("plScdeID", typeof(System.String));
      Columns.Add(dc);

      dc = new DataColumn("plFieldName", typeof(System.String));
      dc.MaxLength = 50;
      Columns.Add(dc);

      dc = new DataColumn("plNumericSet", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("pleStringValue", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      // Typed String with no MaxLength, so values are kept as text of any length and compared as
      // strings, not parsed as Guid.
      dc = new DataColumn("pleGuidValue", typeof(System.String));
      Columns.Add(dc);

      dc = new DataColumn("plRuleGroupDefCode", typeof(System.String));
      dc.MaxLength = 50;
      // This column gets the DELETED flag instead of SYSTEM, yet it is still added and can still
      // hold values; the flag by itself does not remove it from the table's columns or rows.
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DELETED;
      Columns.Add(dc);

      // Ordinals follow the Add order above: plID is 0, plScdeID is 12 and plRuleGroupDefCode is
      // 17. Inserting a column earlier in the method shifts every later index used by
      // ordinal-based access.
      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plRulesInSet
  /// <summary>
  /// Four-column table with every column flagged SYSTEM. Only plID is unique, so the schema does
  /// not stop the same plRuleID from appearing twice under one plSofrID, or two rows from sharing a
  /// plCalcOrder.
  /// </summary>
  [Serializable]
  public class plRulesInSetDataTable : slDataTable
  {
    public plRulesInSetDataTable() => InitMetaData();

    public plRulesInSetDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plRulesInSet";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plSofrID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plRuleID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      // Int32 rather than the Int16 used for plDimOrder elsewhere, so it holds values up to
      // 2147483647.
      dc = new DataColumn("plCalcOrder", typeof(System.Int32));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plScale
  /// <summary>
  /// Fourteen columns: two pairs of date columns, then three DELETED-flagged columns at the end.
  /// Ordinals run from plID at 0 to plPrevKnownFrom at 13.
  /// </summary>
  [Serializable]
  public class plScaleDataTable : slDataTable
  {
    public plScaleDataTable() => InitMetaData();

    public plScaleDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plScale";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plScdeID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDescription", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plValidFrom", typeof(System.DateTime));
      // Unspecified mode writes the value without a time-zone offset when serialized, so the clock
      // time round-trips unchanged between machines in different zones. The mode is set before
      // Columns.Add while the table has no rows; once rows exist, it can only be switched between
      // Unspecified and UnspecifiedLocal.
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      // plValidTo has no SYSTEM flag and allows DBNull, so a row may carry a start date without an
      // end date. No constraint here keeps plValidFrom earlier than plValidTo.
      dc = new DataColumn("plValidTo", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      Columns.Add(dc);

      dc = new DataColumn("plKnownFrom", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      Columns.Add(dc);

      dc = new DataColumn("plKnownTo", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      Columns.Add(dc);

      dc = new DataColumn("plComment", typeof(System.String));
      dc.MaxLength = 150;
      Columns.Add(dc);

      dc = new DataColumn("plRevNum", typeof(System.Int32));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plUserID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plReserved", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plCopied", typeof(System.Int16));
      // plCopied and the two plPrev date columns are flagged DELETED but remain ordinary columns,
      // readable and writable like the rest.
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DELETED;
      Columns.Add(dc);

      dc = new DataColumn("plPrevValidFrom", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DELETED;
      Columns.Add(dc);

      dc = new DataColumn("plPrevKnownFrom", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DELETED;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plScaleDefDim
  /// <summary>
  /// Five-column table whose non-key columns are all SYSTEM flagged, including the plInsDate
  /// timestamp. plDimOrder carries no uniqueness rule, so two rows under one plScalID may share an
  /// order value.
  /// </summary>
  [Serializable]
  public class plScaleDefDimDataTable : slDataTable
  {
    public plScaleDefDimDataTable() => InitMetaData();

    public plScaleDefDimDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plScaleDefDim";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plScalID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plScdiID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDimOrder", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plInsDate", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plScaleDefinition
  /// <summary>
  /// Fourteen-column table that mixes SYSTEM-flagged insert fields (plInsUserID, plInsWrpsID,
  /// plInsDate) with unflagged update fields (plUpdUserID, plUpdWrpsID, plUpdDate). No DefaultValue
  /// is set on any of them, so a new row leaves them DBNull until they are assigned.
  /// </summary>
  [Serializable]
  public class plScaleDefinitionDataTable : slDataTable
  {
    public plScaleDefinitionDataTable() => InitMetaData();

    public plScaleDefinitionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plScaleDefinition";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plRevNum", typeof(System.Int32));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      // plCode allows 50 characters here and in plSetOfRules, but only 15 in plScreeners,
      // plSepeTables and plSocialInsInst. A 20-character code fits this table but throws in those
      // three. plCode is not declared unique; only plID is.
      dc = new DataColumn("plCode", typeof(System.String));
      dc.MaxLength = 50;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDescription", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plResultType", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plReserved", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plInsUserID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plInsWrpsID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plInsDate", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plUpdUserID", typeof(System.String));
      Columns.Add(dc);

      dc = new DataColumn("plUpdWrpsID", typeof(System.String));
      Columns.Add(dc);

      dc = new DataColumn("plUpdDate", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      Columns.Add(dc);

      dc = new DataColumn("plRealFieldDefDecs", typeof(System.Int16));
      Columns.Add(dc);

      dc = new DataColumn("plSSECode", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plScaleDimension
  /// <summary>
  /// Five-column table in which plKnownFrom is the only column without the SYSTEM flag; it is
  /// nullable, so a row may leave it empty.
  /// </summary>
  [Serializable]
  public class plScaleDimensionDataTable : slDataTable
  {
    public plScaleDimensionDataTable() => InitMetaData();

    public plScaleDimensionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plScaleDimension";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plScdeID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDimOrder", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plFideID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plKnownFrom", typeof(System.DateTime));
      dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plScaleDimValue
  /// <summary>
  /// Each row can hold a decimal pair plFromValue/plToValue and a string of up to 255 characters.
  /// All three are nullable, and no constraint orders plFromValue relative to plToValue, so a row
  /// with 10 and 5 is accepted.
  /// </summary>
  [Serializable]
  public class plScaleDimValueDataTable : slDataTable
  {
    public plScaleDimValueDataTable() => InitMetaData();

    public plScaleDimValueDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plScaleDimValue";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plScdiID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plFromValue", typeof(System.Decimal));
      Columns.Add(dc);

      dc = new DataColumn("plToValue", typeof(System.Decimal));
      Columns.Add(dc);

      dc = new DataColumn("plStringValue", typeof(System.String));
      dc.MaxLength = 255;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plScaleResult
  /// <summary>
  /// Fifteen columns: plID, plScalID, ten string columns plDim1 to plDim10 each capped at 100
  /// characters, then plFloatValue (ordinal 12), plStringValue (13) and plLineNum (14). Because the
  /// dimension columns are fixed, a row carries at most ten dimension strings.
  /// </summary>
  [Serializable]
  public class plScaleResultDataTable : slDataTable
  {
    public plScaleResultDataTable() => InitMetaData();

    public plScaleResultDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plScaleResult";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plScalID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDim1", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim2", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim3", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim4", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim5", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim6", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim7", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim8", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim9", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plDim10", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      // Typed Decimal, so values keep exact decimal digits rather than binary floating point.
      dc = new DataColumn("plFloatValue", typeof(System.Decimal));
      Columns.Add(dc);

      dc = new DataColumn("plStringValue", typeof(System.String));
      dc.MaxLength = 255;
      Columns.Add(dc);

      // plLineNum is Int16 and not unique, so duplicate line numbers under one plScalID are
      // accepted.
      dc = new DataColumn("plLineNum", typeof(System.Int16));
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plScreenerRights
  /// <summary>
  /// plCompID and plUserID are unflagged and nullable, while plScreenID is SYSTEM flagged. As far
  /// as this schema goes, a row may set either of the first two, both of them or neither.
  /// </summary>
  [Serializable]
  public class plScreenerRightsDataTable : slDataTable
  {
    public plScreenerRightsDataTable() => InitMetaData();

    public plScreenerRightsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plScreenerRights";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plCompID", typeof(System.String));
      Columns.Add(dc);

      dc = new DataColumn("plUserID", typeof(System.String));
      Columns.Add(dc);

      dc = new DataColumn("plScreenID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plScreeners
  /// <summary>
  /// Seven-column table in which every column except plDescription carries the SYSTEM flag.
  /// </summary>
  [Serializable]
  public class plScreenersDataTable : slDataTable
  {
    public plScreenersDataTable() => InitMetaData();

    public plScreenersDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plScreeners";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      // 15-character cap: a 15-character code fits, while a 16-character one raises
      // ArgumentException on assignment.
      dc = new DataColumn("plCode", typeof(System.String));
      dc.MaxLength = 15;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDescription", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plReserved", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plRevNum", typeof(System.Int32));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plApenID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      // Int16 rather than Boolean, so any value in the Int16 range can be stored; the schema does
      // not limit it to 0 and 1.
      dc = new DataColumn("plIsPeriodic", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plSepeTables
  /// <summary>
  /// Five columns, every one flagged SYSTEM, including plDescription, which allows 255 characters
  /// here instead of the 100 used by most tables above.
  /// </summary>
  [Serializable]
  public class plSepeTablesDataTable : slDataTable
  {
    public plSepeTablesDataTable() => InitMetaData();

    public plSepeTablesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plSepeTables";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plCode", typeof(System.String));
      dc.MaxLength = 15;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDescription", typeof(System.String));
      dc.MaxLength = 255;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plTableType", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plRevNum", typeof(System.Int32));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plSetOfRules
  /// <summary>
  /// Six-column table. Its plComment is capped at 255 characters and flagged SYSTEM, whereas
  /// plScale's plComment allows 150 and is unflagged.
  /// </summary>
  [Serializable]
  public class plSetOfRulesDataTable : slDataTable
  {
    public plSetOfRulesDataTable() => InitMetaData();

    public plSetOfRulesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plSetOfRules";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plRevNum", typeof(System.Int32));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plCode", typeof(System.String));
      dc.MaxLength = 50;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDescription", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plComment", typeof(System.String));
      dc.MaxLength = 255;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plReserved", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion

  #region Table: plSocialInsInst
  /// <summary>
  /// Seven-column table in which plDescription and plFipaID are the only columns without the SYSTEM
  /// flag.
  /// </summary>
  [Serializable]
  public class plSocialInsInstDataTable : slDataTable
  {
    public plSocialInsInstDataTable() => InitMetaData();

    public plSocialInsInstDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected void InitMetaData()
    {
      TableName = "plSocialInsInst";

      var dc = new DataColumn("plID", typeof(System.String));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plCode", typeof(System.String));
      dc.MaxLength = 15;
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plDescription", typeof(System.String));
      dc.MaxLength = 100;
      Columns.Add(dc);

      dc = new DataColumn("plRevNum", typeof(System.Int32));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plReserved", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plInstType", typeof(System.Int16));
      dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.SYSTEM;
      Columns.Add(dc);

      dc = new DataColumn("plFipaID", typeof(System.String));
      Columns.Add(dc);

      // As in every table above, the key is the string plID alone and plCode is not part of it, so
      // two rows with the same plCode but different plID values are both accepted.
      var dcArr = new DataColumn[1];
      dcArr[0] = Columns["plID"];
      PrimaryKey = dcArr;
    }
  }
  #endregion
}
