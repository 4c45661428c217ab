/*
 * Sets up vlReCalcBalanceParams as thirteen columns added in a fixed order, so plID has ordinal 0
 * and plEmplIDs ordinal 12, with a DataTable primary key on plID alone. The default constructor
 * builds this schema through InitMetaData, and the serialization constructor leaves it to the base
 * class. Most columns are strings, with plCalcDate as a date and plEmplIDs as a byte array.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlReCalcBalanceParamsDataTable : slDataTable
  {
    public vlReCalcBalanceParamsDataTable()
    {
      InitMetaData();
    }
    public vlReCalcBalanceParamsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
	    
    /// <summary>
    /// Must run once per instance. A second call would add columns whose names already exist, and
    /// DataColumnCollection rejects that with a DuplicateNameException.
    /// </summary>
    protected void InitMetaData()
    {
      TableName = "vlReCalcBalanceParams";

      DataColumn plID = new DataColumn("plID", typeof(string));
      // Several columns carry the DalreTix PrimaryKey marker. That is metadata for DalreTix only; the
      // DataTable itself enforces uniqueness on plID alone.
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      DataColumn plUserID = new DataColumn("plUserID", typeof(string));
      plUserID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plUserID);
      DataColumn plWrpsID = new DataColumn("plWrpsID", typeof(string));
      plWrpsID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plWrpsID);
      DataColumn plCompanies = new DataColumn("plCompanies", typeof(string));
      // plCompanies and plSites allow up to 4000 characters, the widest limit in this table, so a
      // 4001-character string fails on assignment.
      plCompanies.MaxLength = 4000;
      plCompanies.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plCompanies);
      DataColumn plSites = new DataColumn("plSites", typeof(string));
      plSites.MaxLength = 4000;
      plSites.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plSites);
      DataColumn plEmplCodes = new DataColumn("plEmplCodes", typeof(string));
      plEmplCodes.MaxLength = 250;
      this.Columns.Add(plEmplCodes);
      DataColumn plEmplCodeFrom = new DataColumn("plEmplCodeFrom", typeof(string));
      plEmplCodeFrom.MaxLength = 50;
      this.Columns.Add(plEmplCodeFrom);
      DataColumn plEmplCodeTo = new DataColumn("plEmplCodeTo", typeof(string));
      plEmplCodeTo.MaxLength = 50;
      this.Columns.Add(plEmplCodeTo);
      DataColumn plAbscCodeFrom = new DataColumn("plAbscCodeFrom", typeof(string));
      plAbscCodeFrom.MaxLength = 50;
      this.Columns.Add(plAbscCodeFrom);
      DataColumn plAbscCodeTo = new DataColumn("plAbscCodeTo", typeof(string));
      plAbscCodeTo.MaxLength = 50;
      this.Columns.Add(plAbscCodeTo);
      DataColumn plAbscCodes = new DataColumn("plAbscCodes", typeof(string));
      plAbscCodes.MaxLength = 250;
      this.Columns.Add(plAbscCodes);
      // Unspecified mode keeps the stored date from having a local time-zone offset applied when
      // the table is serialized.
      DataColumn plCalcDate = new DataColumn("plCalcDate", typeof(DateTime));
      plCalcDate.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plCalcDate);
      // Typed as byte[], so values must be byte arrays or DBNull and no string length limit
      // applies.
      DataColumn plEmplIDs = new DataColumn("plEmplIDs", typeof(byte[]));
      this.Columns.Add(plEmplIDs);

      // Setting PrimaryKey also makes plID unique and non-nullable, so adding a row with a null or
      // repeated plID fails.
      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;
    }
  }
}
