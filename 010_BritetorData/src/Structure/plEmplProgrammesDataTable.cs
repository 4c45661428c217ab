/*
 * Defines the in-memory schema for plEmplProgrammes rows. The parameterless constructor runs
 * InitMetaData, which names the table, adds nine typed columns in a fixed order, tags some of them
 * with an slColumnFlags extended property and makes plID the single primary key. The
 * deserialization constructor skips InitMetaData and takes its shape from the serialized data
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
/// Represents a strongly typed in-memory data structure that maps to plEmplProgrammes table.
/// </summary>
[Serializable]
public class plEmplProgrammesDataTable : slDataTable {
    public plEmplProgrammesDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// InitMetaData is not called here, so the columns come from what the base class restores from
    /// info; adding them again would clash with any restored column of the same name.
    /// </summary>
    public plEmplProgrammesDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEmplProgrammes";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plCode", typeof(string));
            // MaxLength makes ADO.NET reject a longer string, so a 51-character code fails when
            // assigned while a 50-character one is accepted.
            c.MaxLength = 50;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plDescription", typeof(string));
            c.MaxLength = 100;            
            this.Columns.Add(c);
            c = new DataColumn("plRevNum", typeof(int));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // Int16 columns hold -32768 to 32767, and a value outside that range cannot be stored.
            c = new DataColumn("plProgramType", typeof(Int16));            
            this.Columns.Add(c);
            c = new DataColumn("plSubsidyType", typeof(Int16));            
            this.Columns.Add(c);
            c = new DataColumn("plProgramDuration", typeof(int));            
            this.Columns.Add(c);
            c = new DataColumn("plDecision", typeof(string));
            c.MaxLength = 255;            
            this.Columns.Add(c);
            c = new DataColumn("plMiniDecision", typeof(string));
            c.MaxLength = 255;            
            this.Columns.Add(c);
            // The key is set only after plID has been added, because Columns["plID"] returns null
            // for a missing name. As primary key, plID becomes unique and non-null, so a second
            // row with the same plID is refused.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
