/*
 * Describes the plEmplShiftTempl table in memory. InitMetaData, run by the parameterless
 * constructor, adds eight columns, gives each one an slColumnFlags value of Required, Optional or
 * ReadOnly, and sets plID as the primary key. The deserializing constructor does not rebuild the
 * columns.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plEmplShiftTempl table.
/// </summary>
[Serializable]
public class plEmplShiftTemplDataTable : slDataTable {
    public plEmplShiftTemplDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// The columns are not created here; they come from the serialized state handled by the base
    /// class.
    /// </summary>
    public plEmplShiftTemplDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEmplShiftTempl";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plCode", typeof(string));
            // A 50-character limit applies, so a 51-character plCode is rejected when assigned.
            c.MaxLength = 50;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plDescription", typeof(string));
            c.MaxLength = 100;
            // The Optional tag is stored explicitly, so code that reads slColumnFlags finds a
            // value for this column rather than a missing key.
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            c = new DataColumn("plRevNum", typeof(int));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plEmplID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plPersID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plPeriID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plIsChanged", typeof(Int16));
            // The ReadOnly tag does not set DataColumn.ReadOnly, so ADO.NET still lets plIsChanged
            // be written.
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(c);
            // plID becomes unique and non-null, so adding a second row with an existing plID
            // throws a constraint error.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
