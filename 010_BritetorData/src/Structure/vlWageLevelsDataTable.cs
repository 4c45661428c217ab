/*
 * Gives vlWageLevels the same five columns, types, limits and flags as vlPublicCat: plID,
 * plParentID, plCode, plDescription and plKnownFrom, keyed on plID. The default constructor builds
 * this schema, and the serialization constructor defers to the base class.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlWageLevelsDataTable : slDataTable
  {
  public vlWageLevelsDataTable()
    {
      InitMetaData();
    }
  public vlWageLevelsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    protected void InitMetaData()
    {
      TableName = "vlWageLevels";

      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      // plParentID is a string with no relation defined, so a parent ID that matches no row is
      // accepted.
      DataColumn plParentID = new DataColumn("plParentID", typeof(string));
      this.Columns.Add(plParentID);
      DataColumn plCode = new DataColumn("plCode", typeof(string));
      plCode.MaxLength = 50;
      plCode.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plCode);
      DataColumn plDescription = new DataColumn("plDescription", typeof(string));
      plDescription.MaxLength = 250;
      plDescription.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plDescription);
      // plKnownFrom has no flag and, like every column except plID, accepts DBNull.
      DataColumn plKnownFrom = new DataColumn("plKnownFrom", typeof(DateTime));
      plKnownFrom.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plKnownFrom);

      // Only plID is unique. Codes may repeat unless DalreTix checks its flags elsewhere.
      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;

    }
  }
}
