/*
 * Builds the seventeen-column vlAbsCatPayParams schema, with plID as the primary key. The first
 * five columns are tagged Protected in slColumnFlags and the rest carry no flag. The columns mix
 * decimal amounts, three Unspecified-mode dates, IDs, a plCode capped at 150 characters, and short
 * values. InitMetaData runs only from the parameterless constructor.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class vlAbsCatPayParamsDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Creates the columns and the key when the table is constructed.
        /// </summary>
        public vlAbsCatPayParamsDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// Deserializing leaves the schema to the base constructor.
        /// </summary>
        public vlAbsCatPayParamsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected void InitMetaData() {
            this.TableName = "vlAbsCatPayParams";
            System.Data.DataColumn column;
            
            column = new System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // plCompKind is a short, so it holds only the range -32768 to 32767.
            column = new System.Data.DataColumn("plCompKind", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPeriID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plUserID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plWrkpID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // plBalance and plBalToPay use decimal, which keeps base-10 amounts exact. Both allow
            // DBNull, so a reader must handle a missing balance.
            column = new System.Data.DataColumn("plBalance", typeof(decimal));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plBalToPay", typeof(decimal));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plEmplID", typeof(string));
            this.Columns.Add(column);
            
            // plEndDate, plStartDate and plHireDate all use Unspecified mode, so no time-zone
            // conversion is applied. The table does not check that the start date comes before the
            // end date.
            column = new System.Data.DataColumn("plEndDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plReason", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCalcGifts", typeof(short));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plStartDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plHireDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            // plCode allows up to 150 characters here, three times the 50 used for codes in the
            // other tables.
            column = new System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 150;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCompID", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCmpsID", typeof(string));
            this.Columns.Add(column);
            
            // plKeepWork is the last column, at ordinal 16.
            column = new System.Data.DataColumn("plKeepWork", typeof(short));
            this.Columns.Add(column);
            
            // The key is plID alone, so several rows may share plEmplID or plPeriID.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
