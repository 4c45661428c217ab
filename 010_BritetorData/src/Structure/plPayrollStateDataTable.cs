/*
 * Defines the plPayrollState table: six columns created by InitMetaData from the default
 * constructor, with plID as the primary key.
 */
using System;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPayrollStateDataTable : slDataTable
    {
        public plPayrollStateDataTable() 
        { 
            InitMetaData();
        }
        public plPayrollStateDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected void InitMetaData() 
        {
            this.TableName = "plPayrollState";

            System.Data.DataColumn column; 
            column = new System.Data.DataColumn("plID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRevNum", typeof(System.Int32));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(System.String));
            // plCode is limited to 15 characters here, shorter than the 50 allowed in the
            // pay-shift tables. A 16-character value throws ArgumentException when set.
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plDescription has no slColumnFlags entry, so it is the one optional text column of
            // this table, capped at 100 characters.
            column = new System.Data.DataColumn("plDescription", typeof(System.String));
            column.MaxLength = 100;
            this.Columns.Add(column);
            
            // plpState and plReserved are plain Int16 values, and the table defines no allowed set
            // of codes for them.
            column = new System.Data.DataColumn("plpState", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plReserved", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            // The key makes plID non-null and unique within the table, and Rows.Find locates rows
            // by it.
            this.PrimaryKey = new System.Data.DataColumn[] {
                this.Columns["plID"]};
        }
    }
}
