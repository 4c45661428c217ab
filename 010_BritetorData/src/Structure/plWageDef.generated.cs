/*
 * Builds the DataTable schema for plWageDef: fourteen string, int and short columns, seven of them
 * tagged Protected through slColumnFlags, with plID as the single-column primary key. The
 * parameterless constructor runs InitMetaData, while deserialization relies on the base
 * constructor alone. Two string columns carry length limits that DataTable enforces whenever a
 * value is set.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class plWageDefDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Runs InitMetaData once so the schema exists before any row is created.
        /// </summary>
        public plWageDefDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// Does not call InitMetaData, so the schema comes from the serialized state handed to the
        /// base class.
        /// </summary>
        public plWageDefDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected void InitMetaData() {
            this.TableName = "plWageDef";
            System.Data.DataColumn column;
            
            column = new System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(string));
            // MaxLength makes DataTable reject longer strings when they are set. A 15-character
            // code is accepted, while a 16-character one throws. Columns without MaxLength keep
            // the default of -1, which means no limit.
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);
            
            // The three FideID columns here hold plain strings with no length limit, and nothing
            // in this schema ties them to another table.
            column = new System.Data.DataColumn("plFideIDHours", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFideIDDays", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFideIDMoney", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRevNum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // A short column accepts only values from -32768 to 32767; a wider number fails
            // conversion when it is assigned to a row.
            column = new System.Data.DataColumn("plReserved", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSharedWages", typeof(short));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFideIDFromDate", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFideIDToDate", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plIsSystem", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plWithoutCharges", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFideIDHis", typeof(string));
            this.Columns.Add(column);
            
            // Only plID is unique and non-null. Two definitions may share the same plCode, because
            // the table places no constraint on that column.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
