/*
 * Defines plEventsLog: six columns keyed by plID, with plExecutionDate and plExecutionTime as
 * separate Required DateTime columns. The parameterless constructor fills in the columns through
 * InitMetaData; the serialization constructor does not.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plEventsLog table.
/// </summary>
[Serializable]
public class plEventsLogDataTable : slDataTable {
    public plEventsLogDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// InitMetaData is skipped here, since the base class restores columns from info.
    /// </summary>
    public plEventsLogDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEventsLog";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // plSourceType is Int16, so its values range from -32768 to 32767.
            c = new DataColumn("plSourceType", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plExecutionDate", typeof(System.DateTime));
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // plExecutionTime is a full DateTime column too, so the schema does not strip any date
            // part a caller stores in it.
            c = new DataColumn("plExecutionTime", typeof(System.DateTime));
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plErrorMessage", typeof(string));
            // Messages longer than 1000 characters are rejected on assignment rather than cut.
            c.MaxLength = 1000;            
            this.Columns.Add(c);
            // plUserID has no flag and no MaxLength.
            c = new DataColumn("plUserID", typeof(string));            
            this.Columns.Add(c);
            // plID as primary key rejects duplicate or null log IDs.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
