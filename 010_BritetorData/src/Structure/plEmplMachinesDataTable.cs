/*
 * Defines the plEmplMachines table schema on slDataTable with seven columns, created by
 * InitMetaData from the parameterless constructor. Every column except plTDate is flagged
 * cfPrimaryKey in ExtendedProperties, yet the DataTable key set at the end is plID alone. The
 * deserializing constructor relies on the base to restore the schema.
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
    public class plEmplMachinesDataTable : slDataTable
    {
        public plEmplMachinesDataTable()
        {
            this.InitMetaData();
        }

        public plEmplMachinesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plEmplMachines";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plRevNum is an Int32 column flagged cfPrimaryKey. ADO.NET does not check it for
            // uniqueness.
            dc = new DataColumn("plRevNum", typeof(int))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plPersID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEmplID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plFDate carries the cfPrimaryKey flag and plTDate does not. Both use the Unspecified
            // mode, so no time-zone offset is written or applied on serialization.
            dc = new DataColumn("plFDate", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plTDate", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified
            };
            base.Columns.Add(dc);
            // plCardNo allows up to 150 characters. A longer value throws an ArgumentException.
            dc = new DataColumn("plCardNo", typeof(string))
            {
                MaxLength = 150,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // Setting the key makes plID non-nullable and unique, and Rows.Find looks rows up by
            // plID only.
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            base.PrimaryKey = keyarr;
        }
    }
}
