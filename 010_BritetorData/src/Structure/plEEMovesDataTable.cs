/*
 * Defines the plEEMoves table schema as an slDataTable subclass with ten columns, built by
 * InitMetaData from the parameterless constructor. Six columns carry the cfPrimaryKey flag in
 * ExtendedProperties, while the DataTable's own PrimaryKey is plID alone. The deserializing
 * constructor takes the schema from the serialized state instead.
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
    public class plEEMovesDataTable : slDataTable
    {
        public plEEMovesDataTable()
        {
            this.InitMetaData();
        }

        public plEEMovesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plEEMoves";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plRevNum, plMoveDate, plMoveTime, plCardNo and plMoveType all carry the cfPrimaryKey
            // flag besides plID. That flag is metadata only and adds no ADO.NET uniqueness check.
            dc = new DataColumn("plRevNum", typeof(int))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // The date and the time are kept in two separate DateTime columns. Both use the
            // Unspecified mode, so serialization writes no offset and neither value is shifted
            // across time zones.
            dc = new DataColumn("plMoveDate", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plMoveTime", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plCardNo", typeof(string))
            {
                MaxLength = 150,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plMoveType", typeof(short))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plMachineID", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plEmplID", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plNotes", typeof(string))
            {
                MaxLength = 1000
            };
            // plNotes accepts up to 1000 characters. A longer value throws an ArgumentException on
            // assignment.
            base.Columns.Add(dc);
            dc = new DataColumn("plUsedDanl", typeof(short));
            base.Columns.Add(dc);
            // The key column must already be in Columns when it is looked up by name. After this,
            // plID must be non-null and unique in every row.
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            base.PrimaryKey = keyarr;
        }
    }
}
