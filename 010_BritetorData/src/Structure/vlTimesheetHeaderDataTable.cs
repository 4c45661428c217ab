/*
 * Builds vlTimesheetHeader as fifteen columns keyed on plID: string IDs, a 400-character
 * plPrtaDescr, a date range and a short plIsMoney. InitMetaData, called only from the default
 * constructor, adds them in a fixed order and then sets the key. Rows of vlTimesheetDetail carry a
 * plHeadID string, but no relation between the two tables is defined here.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlTimesheetHeaderDataTable : slDataTable
  {
    public vlTimesheetHeaderDataTable()
    {
      InitMetaData();
    }
    public vlTimesheetHeaderDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
	    
    protected void InitMetaData()
    {
      TableName = "vlTimesheetHeader";

      DataColumn plID = new DataColumn("plID", typeof(string));
      // Columns flagged as DalreTix PrimaryKey remain non-unique in the DataTable. Only plID is
      // constrained.
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      DataColumn plProjID = new DataColumn("plProjID", typeof(string));
      plProjID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plProjID);
      // plPrtaID, plEsteID, plActvID, plCompID and plCmpsID carry no DalreTix flag, unlike the
      // other ID columns.
      DataColumn plPrtaID = new DataColumn("plPrtaID", typeof(string));
      this.Columns.Add(plPrtaID);
      DataColumn plActyID = new DataColumn("plActyID", typeof(string));
      plActyID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plActyID);
      DataColumn plEmplID = new DataColumn("plEmplID", typeof(string));
      plEmplID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plEmplID);
      DataColumn plResourceID = new DataColumn("plResourceID", typeof(string));
      plResourceID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plResourceID);
      DataColumn plPeriID = new DataColumn("plPeriID", typeof(string));
      plPeriID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPeriID);
      DataColumn plEsteID = new DataColumn("plEsteID", typeof(string));
      this.Columns.Add(plEsteID);
      DataColumn plActvID = new DataColumn("plActvID", typeof(string));
      this.Columns.Add(plActvID);
      // 400 characters is the only explicit length limit in this table, and the ID columns are
      // unbounded strings.
      DataColumn plPrtaDescr = new DataColumn("plPrtaDescr", typeof(string));
      plPrtaDescr.MaxLength = 400;
      this.Columns.Add(plPrtaDescr);
      DataColumn plCompID = new DataColumn("plCompID", typeof(string));
      this.Columns.Add(plCompID);
      DataColumn plCmpsID = new DataColumn("plCmpsID", typeof(string));
      this.Columns.Add(plCmpsID);
      // plDateFrom and plDateTo use Unspecified mode, like every date column in this set.
      DataColumn plDateFrom = new DataColumn("plDateFrom", typeof(DateTime));
      plDateFrom.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plDateFrom);
      DataColumn plDateTo = new DataColumn("plDateTo", typeof(DateTime));
      plDateTo.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plDateTo);
      // plIsMoney is the last column, at ordinal 14.
      DataColumn plIsMoney = new DataColumn("plIsMoney", typeof(short));
      plIsMoney.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plIsMoney);

      // Setting PrimaryKey makes plID non-nullable, so a new row must have plID filled before it
      // is added.
      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;
    }
  }
}
