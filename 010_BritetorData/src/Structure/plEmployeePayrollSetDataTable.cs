/*
 * Defines the plEmployeePayrollSet table schema on slDataTable: five columns, each flagged
 * cfPrimaryKey in ExtendedProperties. Only plID is set as the DataTable primary key. InitMetaData
 * builds the schema from the parameterless constructor, and the serialization constructor leaves
 * it to the base.
 */
namespace Britetor.Data.Structure
{
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using DalreTix.Base.DataObjects;
    using DalreTix.Base.DbUtils;

    [Serializable]
    public class plEmployeePayrollSetDataTable : slDataTable
    {
        public plEmployeePayrollSetDataTable()
        {
            this.InitMetaData();
        }

        public plEmployeePayrollSetDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plEmployeePayrollSet";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plRevNum is Int32 and the three following ID columns are unbounded strings. Their
            // cfPrimaryKey flags do not stop two rows from sharing the same combination of these
            // values.
            dc = new DataColumn("plRevNum", typeof(int))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plPediID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEmplID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plPaedID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // The ADO.NET key covers plID only, so a null or repeated plID throws when the row is
            // added.
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            base.PrimaryKey = keyarr;
        }
    }
}
