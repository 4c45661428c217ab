/*
 * Sets up plFieldDefCopy: six columns keyed on plID, with plFideID and plRevNum tagged Required
 * and the three Int16 columns plIsForCopy, plIsForAdCopy and plCalcSum carrying no flag. Only the
 * parameterless constructor calls InitMetaData.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plFieldDefCopy table.
/// </summary>
[Serializable]
public class plFieldDefCopyDataTable : slDataTable {
    public plFieldDefCopyDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// This constructor relies on the base class to restore the columns from info.
    /// </summary>
    public plFieldDefCopyDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plFieldDefCopy";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plFideID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            // These Int16 columns accept any value from -32768 to 32767; the schema does not limit
            // them to 0 or 1.
            c = new DataColumn("plIsForCopy", typeof(Int16));            
            this.Columns.Add(c);
            c = new DataColumn("plRevNum", typeof(int));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plIsForAdCopy", typeof(Int16));            
            this.Columns.Add(c);
            c = new DataColumn("plCalcSum", typeof(Int16));            
            this.Columns.Add(c);
            // Only plID is unique, so several rows may point to the same plFideID.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
