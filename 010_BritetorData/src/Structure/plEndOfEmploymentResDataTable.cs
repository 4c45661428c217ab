/*
 * Holds the schema for plEndOfEmploymentRes. The parameterless constructor runs InitMetaData,
 * which adds six columns and keys the table on plID. The deserialization constructor leaves the
 * columns to the base class.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plEndOfEmploymentRes table.
/// </summary>
[Serializable]
public class plEndOfEmploymentResDataTable : slDataTable {
    public plEndOfEmploymentResDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// InitMetaData is not called here, so the restored state alone defines the columns.
    /// </summary>
    public plEndOfEmploymentResDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEndOfEmploymentRes";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plRevNum", typeof(int));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plCode", typeof(string));
            // plCode is limited to 15 characters here, so a 16-character code is rejected when
            // assigned.
            c.MaxLength = 15;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plDescription", typeof(string));
            c.MaxLength = 100;            
            this.Columns.Add(c);
            // plReason and plReserved are Required Int16 columns; any value from -32768 to 32767
            // fits, because the schema sets no smaller range.
            c = new DataColumn("plReason", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plReserved", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // A second row with an existing plID is refused by the primary key constraint.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
