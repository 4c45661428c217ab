/*
 * Builds the in-memory schema of the plPayShiftDef table as a DataTable subclass with fifteen
 * columns keyed by plID. The parameterless constructor creates the schema through InitMetaData,
 * while the serialization constructor leaves the schema to the base class. The From/To pairs are
 * DateTime columns without time-zone handling, the durations are decimals, and the text columns
 * carry length limits.
 */
using System;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPayShiftDefDataTable : slDataTable
    {
        /// <summary>
        /// Only this constructor runs InitMetaData, so a table created with new already has every
        /// column and the plID key in place.
        /// </summary>
        public plPayShiftDefDataTable() 
        { 
            InitMetaData();
        }
        /// <summary>
        /// This is the deserialization path, and InitMetaData is not called here. The table
        /// therefore has only the columns that base(info, context) creates from the serialized
        /// data, and a column added to InitMetaData does not reach tables restored this way.
        /// </summary>
        public plPayShiftDefDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Columns get their ordinals in the order they are added, so plID is 0 and plDurationStr
        /// is 14. Any code that reads rows by index depends on this order.
        /// </summary>
        protected void InitMetaData() 
        {
            this.TableName = "plPayShiftDef";

            System.Data.DataColumn column; 
            column = new System.Data.DataColumn("plID", typeof(System.String));
            // The RequiredValue flag is only stored in ExtendedProperties, and System.Data does
            // not act on it. AllowDBNull stays at its default of true, except where the primary
            // key below changes it.
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRevNum", typeof(System.Int32));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(System.String));
            // DataTable checks MaxLength when a value is set: a 50-character plCode is accepted,
            // but a 51-character one throws ArgumentException.
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDescription", typeof(System.String));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // The From/To columns have no slColumnFlags entry at all, unlike the required columns,
            // so they carry no flag for code that reads that property.
            column = new System.Data.DataColumn("plFirstPartFrom", typeof(System.DateTime));
            // Unspecified mode keeps DateTime values free of time-zone conversion, and they are
            // written without an offset when the table is serialized to XML.
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFirstPartTo", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSecodPartFrom", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSecondPartTo", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDuration", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plBreak", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plBreakFrom", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plBreakTo", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plBreakDuration", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plKind", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDurationStr", typeof(System.String));
            column.MaxLength = 255;
            // plDurationStr is the only column in this table marked CalcValue rather than
            // RequiredValue.
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CalcValue;
            this.Columns.Add(column);
            // The key is set after all columns exist, so Columns["plID"] finds the column by name.
            // The key also makes plID non-null and unique: adding a second row with the same plID
            // throws ConstraintException, and Rows.Find looks rows up by this column.
            this.PrimaryKey = new System.Data.DataColumn[] {
                this.Columns["plID"]};
        }
    }
}
