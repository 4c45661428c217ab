/*
 * Lays out the plEmploymentModel table. InitMetaData, called by the parameterless constructor,
 * adds twenty columns, all tagged Required except plComment, which has no flag, and keys the table
 * on plID. Most of the columns are decimal day and hour figures grouped per week and per month.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plEmploymentModel table.
/// </summary>
[Serializable]
public class plEmploymentModelDataTable : slDataTable {
    public plEmploymentModelDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// The columns are not built here; the base class restores them from info.
    /// </summary>
    public plEmploymentModelDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEmploymentModel";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plRevNum", typeof(int));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plCode", typeof(string));
            c.MaxLength = 50;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plDescription", typeof(string));
            c.MaxLength = 100;
            // plDescription is tagged Required here, and its 100-character MaxLength still
            // applies, so a 101-character description is rejected.
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // plWorkSystem and plEmplSystem are Int16, holding -32768 to 32767, with no narrower
            // range set by the schema.
            c = new DataColumn("plWorkSystem", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plEmplSystem", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // The week and month figures are decimal rather than integer, so fractional values
            // such as 4.5 days or 37.5 hours are stored exactly.
            c = new DataColumn("plWeekLegalDays", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plWeekConvDays", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plWeekRealDays", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plWeekFullDays", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plWeekPartTimeDays", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // The hour columns follow the day columns above in the same Legal, Conv, Real, Full,
            // PartTime order, so their ordinals run in parallel, five apart.
            c = new DataColumn("plWeekLegalHours", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plWeekConvHours", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plWeekRealHours", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plWeekFullHours", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plWeekPartTimeHours", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plMonthRealDays", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plMonthInsuredDays", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // plPakiID is a Required string with no MaxLength.
            c = new DataColumn("plPakiID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plComment", typeof(string));
            // plComment carries no flag but is still capped at 255 characters.
            c.MaxLength = 255;            
            this.Columns.Add(c);
            // The primary key makes plID unique and non-null; no other column or column pair is
            // constrained.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
