/*
 * Lays out vlTSAYExpPayEvent as seven columns: three string IDs, a code, a description, a payment
 * date and a short plSelected value. All seven carry the DalreTix PrimaryKey flag, but the
 * DataTable key covers only plID.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlTSAYExpPayEventDataTable : slDataTable
  {
  public vlTSAYExpPayEventDataTable()
    {
      InitMetaData();
    }
    public vlTSAYExpPayEventDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
	    
  protected void InitMetaData()
    {
      TableName = "vlTSAYExpPayEvent";

      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      DataColumn plTSAYExpID = new DataColumn("plTSAYExpID", typeof(string));
      plTSAYExpID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plTSAYExpID);
      DataColumn plPaevID = new DataColumn("plPaevID", typeof(string));
      plPaevID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPaevID);
      DataColumn plCode = new DataColumn("plCode", typeof(string));
      // plCode is capped at 20 characters and plDescription at 100. These are tighter than the 50
      // and 250 used for columns of the same names in vlPublicCat.
      plCode.MaxLength = 20;
      plCode.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plCode);
      DataColumn plDescription = new DataColumn("plDescription", typeof(string));
      plDescription.MaxLength = 100;
      plDescription.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plDescription);
      DataColumn plPaymentDate = new DataColumn("plPaymentDate", typeof(DateTime));
      plPaymentDate.DateTimeMode = DataSetDateTime.Unspecified;
      plPaymentDate.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPaymentDate);
      // Stored as a 16-bit integer, so a value outside -32768 to 32767 cannot be stored here.
      DataColumn plSelected = new DataColumn("plSelected", typeof(short));
      plSelected.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plSelected);

      // With plID as the key, Rows.Find can locate a row by its plID value.
      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;
    }
  }
}
