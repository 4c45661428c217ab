/*
 * Builds vxCrmYearlyCalendar with a plID key, a plFullDate date and a short plPlIsHoliday, and all
 * three columns carry the DalreTix flag. The default constructor builds this schema, and the
 * serialization constructor defers to the base class.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vxCrmYearlyCalendarDataTable : slDataTable
  {
    public vxCrmYearlyCalendarDataTable()
    {
      InitMetaData();
    }
    public vxCrmYearlyCalendarDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
	    
    protected void InitMetaData()
    {
      TableName = "vxCrmYearlyCalendar";

      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      // Because only plID is unique, two rows with the same plFullDate are accepted.
      DataColumn plFullDate = new DataColumn("plFullDate", typeof(DateTime));
      plFullDate.DateTimeMode = DataSetDateTime.Unspecified;
      plFullDate.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plFullDate);
      // Lookups must use the name plPlIsHoliday exactly as it is written here.
      DataColumn plPlIsHoliday = new DataColumn("plPlIsHoliday", typeof(short));
      plPlIsHoliday.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPlIsHoliday);

      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;

    }
  }
}
