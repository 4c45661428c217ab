/*
 * Defines the in-memory schema of the plUserPayrollRight table as a DataTable subclass. The
 * parameterless constructor runs InitMetaData. That method names the table, appends twelve typed
 * columns in a fixed order, tags the first nine with a Protected slColumnFlags entry, and makes
 * plID the primary key. The serialization constructor passes its arguments to the base class and
 * never runs InitMetaData, so on that path the columns are whatever the base builds from the
 * serialized data.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class plUserPayrollRightDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Builds the schema at once so a new instance can take rows right away; without this call
        /// the table would have no columns to fill.
        /// </summary>
        public plUserPayrollRightDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// Deserialization path: InitMetaData is deliberately not called here, and the table's
        /// columns and key come only from what the base constructor reads out of info.
        /// </summary>
        public plUserPayrollRightDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Columns.Add appends, so the call order fixes each column's ordinal: plID is 0 and
        /// plUpdDate is 11. Moving a block shifts every later ordinal for any code that reads
        /// columns by index.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plUserPayrollRight";
            System.Data.DataColumn column;
            
            column = new System.Data.DataColumn("plID", typeof(string));
            // The flag is stored only in ExtendedProperties, a plain property bag that DataTable
            // itself does not act on; any effect comes from code that reads the slColumnFlags key.
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRevNum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plUsrlID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plApenID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFideID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSpecialRight", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plInsUserID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plInsWrpsID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plInsDate", typeof(System.DateTime));
            // Unspecified mode stores values with DateTimeKind.Unspecified, coercing Local or Utc
            // values on assignment, and applies no time-zone offset during serialization. It is
            // set before Columns.Add, while the column still has no rows.
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // The three plUpd columns get no slColumnFlags entry, unlike the nine columns above,
            // so anything reading that property finds no flag on them.
            column = new System.Data.DataColumn("plUpdUserID", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plUpdWrpsID", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plUpdDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            // Setting PrimaryKey also makes plID unique and non-null. Adding a row whose plID is
            // null or repeats an existing value throws, and Rows.Find looks rows up by this single
            // value.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
