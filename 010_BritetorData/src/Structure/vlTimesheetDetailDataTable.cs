/*
 * Shapes vlTimesheetDetail as eight columns keyed on plID: a from date and a to date, decimal
 * plDuration and plExtraWage, and string plActvResID, plHeadID and plResourceID values. The
 * default constructor builds the columns through InitMetaData, and the serialization constructor
 * leaves that to the base class.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlTimesheetDetailDataTable : slDataTable
  {
    public vlTimesheetDetailDataTable()
    {
      InitMetaData();
    }
    public vlTimesheetDetailDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
	    
    protected void InitMetaData()
    {
      TableName = "vlTimesheetDetail";

      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      // Only plFromDate carries the DalreTix flag, and plToDate beside it does not.
      DataColumn plFromDate = new DataColumn("plFromDate", typeof(DateTime));
      plFromDate.DateTimeMode = DataSetDateTime.Unspecified;
      plFromDate.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plFromDate);
      DataColumn plToDate = new DataColumn("plToDate", typeof(DateTime));
      plToDate.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plToDate);
      DataColumn plActvResID = new DataColumn("plActvResID", typeof(string));
      this.Columns.Add(plActvResID);
      // Decimal columns hold exact values, so a duration of 7.5 stays 7.5 rather than becoming a
      // binary approximation.
      DataColumn plDuration = new DataColumn("plDuration", typeof(decimal));
      this.Columns.Add(plDuration);
      // plHeadID is a plain string. No DataRelation to vlTimesheetHeader is created here, so the
      // DataTable itself does not link the two tables.
      DataColumn plHeadID = new DataColumn("plHeadID", typeof(string));
      plHeadID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plHeadID);
      DataColumn plExtraWage = new DataColumn("plExtraWage", typeof(decimal));
      this.Columns.Add(plExtraWage);
      DataColumn plResourceID = new DataColumn("plResourceID", typeof(string));
      plResourceID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plResourceID);
	  
      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;
    }
  }
}
