/*
 * Defines the plPeriod table schema: nine columns created by InitMetaData from the default
 * constructor, with plID as the primary key. Each row holds a month and year pair, a required date
 * range, and a plIsSelected column flagged CalcValue.
 */
using System;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPeriodDataTable : slDataTable
    {
        public plPeriodDataTable() 
        { 
            InitMetaData();
        }
        public plPeriodDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected void InitMetaData() 
        {
            this.TableName = "plPeriod";

            System.Data.DataColumn column; 
            column = new System.Data.DataColumn("plID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRevNum", typeof(System.Int32));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(System.String));
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDescription", typeof(System.String));
            column.MaxLength = 100;
            this.Columns.Add(column);
            
            // plPeriodMonth and plPeriodYear have no flag entry and different widths, Int16 and
            // Int32. The table checks neither of them against plDateFrom or plDateTo, so a month
            // of 13 is stored as given.
            column = new System.Data.DataColumn("plPeriodMonth", typeof(System.Int16));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPeriodYear", typeof(System.Int32));
            this.Columns.Add(column);
            
            // plDateFrom and plDateTo are both required, but the table adds no rule that one must
            // come before the other.
            column = new System.Data.DataColumn("plDateFrom", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDateTo", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plIsSelected is an Int16 rather than a Boolean column. Like plDurationStr in
            // plPayShiftDef, it carries the CalcValue marker.
            column = new System.Data.DataColumn("plIsSelected", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CalcValue;
            this.Columns.Add(column);
            // The key is plID only, so the table does not reject two rows with the same month and
            // year.
            this.PrimaryKey = new System.Data.DataColumn[] {
                this.Columns["plID"]};
        }
    }
}
