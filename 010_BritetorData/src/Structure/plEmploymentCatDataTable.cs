/*
 * Sets up the plEmploymentCat table schema with five columns, every one tagged Required through
 * slColumnFlags, and plID as its single-column primary key. Only the parameterless constructor
 * runs InitMetaData; the serialization constructor takes the schema from the serialized state.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plEmploymentCat table.
/// </summary>
[Serializable]
public class plEmploymentCatDataTable : slDataTable {
    public plEmploymentCatDataTable() : base() {
        this.InitMetaData();
    }
    public plEmploymentCatDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEmploymentCat";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plRevNum", typeof(int));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // plMsCtIDRoot and plMsCtIDLeaf are plain string columns with no MaxLength, so ADO.NET
            // places no length limit on them.
            c = new DataColumn("plMsCtIDRoot", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plMsCtIDLeaf", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plEmplID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // Only plID is constrained, so two rows may share the same plEmplID and category pair
            // as long as their plID values differ.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
