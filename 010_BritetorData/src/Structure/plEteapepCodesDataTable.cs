/*
 * Builds the plEteapepCodes schema: seven columns, of which plID, plCode and plRevNum are tagged
 * Required and the rest carry no flag, with plID as the primary key. InitMetaData runs only from
 * the parameterless constructor.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plEteapepCodes table.
/// </summary>
[Serializable]
public class plEteapepCodesDataTable : slDataTable {
    public plEteapepCodesDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// The columns are not recreated here; they come from the serialized state restored by the base
    /// class.
    /// </summary>
    public plEteapepCodesDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEteapepCodes";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plCode", typeof(string));
            c.MaxLength = 50;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plDescription", typeof(string));
            c.MaxLength = 255;            
            this.Columns.Add(c);
            c = new DataColumn("plAbbr", typeof(string));
            c.MaxLength = 100;            
            this.Columns.Add(c);
            // plMain allows only 10 characters, so an 11-character value fails on assignment.
            c = new DataColumn("plMain", typeof(string));
            c.MaxLength = 10;            
            this.Columns.Add(c);
            c = new DataColumn("plMasterOper", typeof(string));
            c.MaxLength = 100;            
            this.Columns.Add(c);
            // plRevNum is added last, so its zero-based ordinal is 6 (plID 0 through plMasterOper
            // 5); code that reads columns by index must follow this order.
            c = new DataColumn("plRevNum", typeof(int));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // The key is set after plID exists, because Columns["plID"] returns null for a missing
            // name.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
