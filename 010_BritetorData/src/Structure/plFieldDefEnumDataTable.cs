/*
 * Describes plFieldDefEnum: four Required columns keyed on plID, pairing a plFideID with an Int16
 * plEnumValue and a description of up to 100 characters. InitMetaData runs only from the
 * parameterless constructor.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plFieldDefEnum table.
/// </summary>
[Serializable]
public class plFieldDefEnumDataTable : slDataTable {
    public plFieldDefEnumDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// The columns are not built here but restored from info by the base class.
    /// </summary>
    public plFieldDefEnumDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plFieldDefEnum";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plFideID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // Nothing here makes plFideID plus plEnumValue unique; only plID is constrained, so
            // two rows may repeat the same pair.
            c = new DataColumn("plEnumValue", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plEnumDescription", typeof(string));
            // A 101-character description is rejected when assigned, because of the 100-character
            // MaxLength.
            c.MaxLength = 100;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // The key is set last so that the plID column already exists when it is looked up by
            // name.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
