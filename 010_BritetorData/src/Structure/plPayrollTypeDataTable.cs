/*
 * Defines the plPayrollType table schema: eight columns with plID as the primary key, added by
 * InitMetaData when the table is created with the default constructor. Here plRevNum comes after
 * plDescription rather than right after plID, so column ordinals differ from those of the other
 * tables.
 */
using System;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPayrollTypeDataTable : slDataTable
    {
        public plPayrollTypeDataTable() 
        { 
            InitMetaData();
        }
        public plPayrollTypeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected void InitMetaData() 
        {
            this.TableName = "plPayrollType";

            System.Data.DataColumn column; 
            column = new System.Data.DataColumn("plID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(System.String));
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDescription", typeof(System.String));
            column.MaxLength = 100;
            this.Columns.Add(column);
            
            // plRevNum sits at ordinal 3 in this table, not 1 as in plPayrollState, so index-based
            // access cannot be shared between the two.
            column = new System.Data.DataColumn("plRevNum", typeof(System.Int32));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plpType", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plReserved", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plWeightFactor is a decimal column with no scale or range set, so the table stores
            // whatever decimal value is assigned, including zero or a negative number.
            column = new System.Data.DataColumn("plWeightFactor", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRepCode", typeof(System.String));
            // plRepCode allows at most 5 characters: "ABCDE" is accepted, but "ABCDEF" throws
            // ArgumentException.
            column.MaxLength = 5;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            // Only plID is unique, so plCode and plRepCode may repeat across rows at the table
            // level.
            this.PrimaryKey = new System.Data.DataColumn[] {
                this.Columns["plID"]};
        }
    }
}
