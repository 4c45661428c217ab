/*
 * Builds the in-memory schema of a table named vlPublicCat: a string key plID, a string
 * plParentID, a code, a description and a plKnownFrom date. The default constructor creates these
 * columns through InitMetaData, while the serialization constructor relies on the base class
 * instead.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlPublicCatDataTable : slDataTable
  {
  public vlPublicCatDataTable()
    {
      InitMetaData();
    }
  /// <summary>
  /// Does not call InitMetaData, so a deserialized instance gets its columns and key only from what
  /// the base constructor rebuilds from info.
  /// </summary>
  public vlPublicCatDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    protected void InitMetaData()
    {
      TableName = "vlPublicCat";

      // The slColumnFlags PrimaryKey marker is an DalreTix extended property. It does not by itself
      // make a column unique in the DataTable.
      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      DataColumn plParentID = new DataColumn("plParentID", typeof(string));
      this.Columns.Add(plParentID);
      DataColumn plCode = new DataColumn("plCode", typeof(string));
      // Assigning a string longer than 50 characters to plCode, or longer than 250 to
      // plDescription, is rejected by the column.
      plCode.MaxLength = 50;
      plCode.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plCode);
      DataColumn plDescription = new DataColumn("plDescription", typeof(string));
      plDescription.MaxLength = 250;
      plDescription.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plDescription);
      DataColumn plKnownFrom = new DataColumn("plKnownFrom", typeof(DateTime));
      plKnownFrom.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plKnownFrom);

      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;

    }
  }
}
