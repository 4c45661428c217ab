/*
 * Defines the plPeriodic table schema, the widest of these tables at thirty-seven columns keyed by
 * plID. InitMetaData, run only from the parameterless constructor, adds the columns in a fixed
 * order: references and dates for the row, then insert and update audit columns, then person and
 * currency columns with exchange rates, then status columns, and finally five columns flagged
 * CalcValue. The serialization constructor does not call InitMetaData, so a restored table keeps
 * whatever schema base(info, context) creates.
 */
using System;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPeriodicDataTable : slDataTable
    {
        public plPeriodicDataTable() 
        { 
            InitMetaData();
        }
        public plPeriodicDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected void InitMetaData() 
        {
            this.TableName = "plPeriodic";

            System.Data.DataColumn column; 
            column = new System.Data.DataColumn("plID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRevNum", typeof(System.Int32));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plPeriID and plPeriodYear are both required. Nothing in the table relates
            // plPeriodYear to plPeriID, so each is set independently.
            column = new System.Data.DataColumn("plPeriID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPeriodYear", typeof(System.Int32));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plPatyID, plPaprID and plPaleID are plain strings with no foreign-key constraint in
            // this table, so the DataTable accepts any value for them.
            column = new System.Data.DataColumn("plPatyID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPaprID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPaleID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plAttempt has no default value, so a new row holds DBNull there until it is set.
            column = new System.Data.DataColumn("plAttempt", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plPaymentDate is required, while plKnownFrom below has no flag and may stay DBNull.
            column = new System.Data.DataColumn("plPaymentDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plKnownFrom", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            // plRefDateFrom and plRefDateTo are both required, but the table has no rule that the
            // start must not come after the end.
            column = new System.Data.DataColumn("plRefDateFrom", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRefDateTo", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCoctID", typeof(System.String));
            this.Columns.Add(column);
            
            // The insert trio of plInsUserID, plInsWrpsID and plInsDate is flagged RequiredValue.
            // The update trio further down has no flags, so rows may leave all three update
            // columns as DBNull.
            column = new System.Data.DataColumn("plInsUserID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plInsWrpsID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // Every DateTime column in this table uses Unspecified mode, so none of these dates is
            // shifted between time zones when the table is serialized.
            column = new System.Data.DataColumn("plInsDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plUpdUserID", typeof(System.String));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plUpdWrpsID", typeof(System.String));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plUpdDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPersID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plEmplID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // Of the three currency IDs, plCurrIDEntity and plCurrIDBook are required and
            // plCurrIDCollateral is optional.
            column = new System.Data.DataColumn("plCurrIDEntity", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCurrIDBook", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCurrIDCollateral", typeof(System.String));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plExrtID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plCollExRate is optional like plCurrIDCollateral, while plExRate below is required.
            // Neither has a range, so a zero rate is stored as given.
            column = new System.Data.DataColumn("plCollExRate", typeof(decimal));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plExRate", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plUpdStatus and plGLUpdated are required Int16 status values, and the table defines
            // no set of allowed codes for them.
            column = new System.Data.DataColumn("plUpdStatus", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plEsteID, plRtctID and plPaloProcessNum carry no flag and may be DBNull.
            column = new System.Data.DataColumn("plEsteID", typeof(System.String));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRtctID", typeof(System.String));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPaloProcessNum", typeof(System.Int32));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plGLUpdated", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // Every column from here to the end is flagged CalcValue. plCalcSignature allows up to
            // 200 characters, so a 201-character value throws ArgumentException.
            column = new System.Data.DataColumn("plCalcSignature", typeof(System.String));
            column.MaxLength = 200;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CalcValue;
            this.Columns.Add(column);
            
            // plValidDate is the only DateTime column in this table marked CalcValue.
            column = new System.Data.DataColumn("plValidDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CalcValue;
            this.Columns.Add(column);
            
            // plPayrollLevel, plPayrollType and plPayrollProcess are text columns of up to 100
            // characters each, flagged CalcValue instead of RequiredValue.
            column = new System.Data.DataColumn("plPayrollLevel", typeof(System.String));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CalcValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPayrollType", typeof(System.String));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CalcValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPayrollProcess", typeof(System.String));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CalcValue;
            this.Columns.Add(column);
            // The key on plID rejects a second row with the same plID. Several rows may share the
            // same plPersID, plPeriID and plAttempt, since no key covers those columns.
            this.PrimaryKey = new System.Data.DataColumn[] {
                this.Columns["plID"]};
        }
    }
}
