/*
 * Builds the plPayShiftTempl table schema in InitMetaData, which is called only from the
 * parameterless constructor. The table has seven columns, all flagged RequiredValue, with plID as
 * the primary key. The serialization constructor restores the table through the base class without
 * rebuilding these columns.
 */
using System;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPayShiftTemplDataTable : slDataTable
    {
        public plPayShiftTemplDataTable() 
        { 
            InitMetaData();
        }
        public plPayShiftTemplDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected void InitMetaData() 
        {
            this.TableName = "plPayShiftTempl";

            System.Data.DataColumn column; 
            column = new System.Data.DataColumn("plID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRevNum", typeof(System.Int32));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(System.String));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDescription", typeof(System.String));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plWeekDuration is an Int16, so the table accepts values from -32768 to 32767. No
            // narrower range is set here.
            column = new System.Data.DataColumn("plWeekDuration", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plStartDate is the only date column in this table. Unlike the From/To columns of
            // plPayShiftDef, it carries the RequiredValue flag, and Unspecified mode keeps its
            // value free of time-zone conversion.
            column = new System.Data.DataColumn("plStartDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFixedTime", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            // With plID as the key, the table rejects a duplicate plID with ConstraintException.
            // plCode has no unique constraint, so two rows may share a code.
            this.PrimaryKey = new System.Data.DataColumn[] {
                this.Columns["plID"]};
        }
    }
}
