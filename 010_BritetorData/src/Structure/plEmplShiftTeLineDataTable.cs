/*
 * Builds the schema for plEmplShiftTeLine rows. The parameterless constructor calls InitMetaData,
 * which sets the table name, appends fourteen columns of string, DateTime and Int16 type and sets
 * plID as the one-column primary key. The serialization constructor relies on the base class
 * instead.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plEmplShiftTeLine table.
/// </summary>
[Serializable]
public class plEmplShiftTeLineDataTable : slDataTable {
    public plEmplShiftTeLineDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// No InitMetaData call here, so the column set is whatever the base class rebuilds from info;
    /// re-adding columns would collide with restored names.
    /// </summary>
    public plEmplShiftTeLineDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEmplShiftTeLine";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            // The slColumnFlags entry is only metadata stored on the column. AllowDBNull is left
            // at its default, so ADO.NET itself does not refuse a null in a column tagged
            // Required; only plID is forced non-null, by the primary key.
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plEsteID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plLineDate", typeof(System.DateTime));
            // Unspecified mode keeps dates with no local or UTC kind attached, so no time zone
            // shift is applied to them when the table is serialized.
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plPasdID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plInsured", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // plKnownFrom and plKnownTo carry no flag, so they have no slColumnFlags entry at all
            // rather than an Optional one.
            c = new DataColumn("plKnownFrom", typeof(System.DateTime));
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;            
            this.Columns.Add(c);
            c = new DataColumn("plKnownTo", typeof(System.DateTime));
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;            
            this.Columns.Add(c);
            c = new DataColumn("plIsFinalized", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plState", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plPrevPasdID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plDateMod", typeof(System.DateTime));
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;            
            this.Columns.Add(c);
            c = new DataColumn("plAbseID", typeof(string));
            // plAbseID, plKind and plChPasdID are tagged ReadOnly only through the extended
            // property. DataColumn.ReadOnly stays false, so the table still accepts writes to
            // them.
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;            
            this.Columns.Add(c);
            c = new DataColumn("plKind", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(c);
            c = new DataColumn("plChPasdID", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(c);
            // The order of the Add calls above fixes each column's ordinal, which any access by
            // index depends on. The key is assigned last so that plID already exists.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
