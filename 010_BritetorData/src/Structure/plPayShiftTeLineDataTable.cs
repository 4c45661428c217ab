/*
 * Builds the schema of the plPayShiftTeLine table: six columns keyed by plID, created by the
 * default constructor through InitMetaData. The serialization constructor relies on the base class
 * for its columns instead. Every column except plPsteID carries the RequiredValue flag, and the
 * Int16 columns plWeek and plDayOfWeek have no range set, so the table accepts any short value.
 */
using System;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPayShiftTeLineDataTable : slDataTable
    {
        public plPayShiftTeLineDataTable() 
        { 
            InitMetaData();
        }
        /// <summary>
        /// As in the other tables, InitMetaData is skipped here, so a deserialized table does not
        /// rebuild these columns itself.
        /// </summary>
        public plPayShiftTeLineDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected void InitMetaData() 
        {
            this.TableName = "plPayShiftTeLine";

            System.Data.DataColumn column; 
            column = new System.Data.DataColumn("plID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plPsteID is the only column here without a flag entry, so rows may leave it as
            // DBNull.
            column = new System.Data.DataColumn("plPsteID", typeof(System.String));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plWeek", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDayOfWeek", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPasdID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plInsured", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            // The primary key is plID alone. Two rows with the same plWeek and plDayOfWeek are
            // allowed as long as their plID values differ.
            this.PrimaryKey = new System.Data.DataColumn[] {
                this.Columns["plID"]};
        }
    }
}
