/*
 * Defines the five-column plWageLevels schema: an ID, a code, a description, a plKnownFrom date
 * and comments, with plID as the primary key. Three of the columns are tagged Protected in
 * slColumnFlags. InitMetaData runs only from the parameterless constructor.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class plWageLevelsDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Schema is created here, before any row exists.
        /// </summary>
        public plWageLevelsDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// Schema comes from the serialized data through the base constructor.
        /// </summary>
        public plWageLevelsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected void InitMetaData() {
            this.TableName = "plWageLevels";
            System.Data.DataColumn column;
            
            column = new System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 20;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDescription", typeof(string));
            // Both plDescription and plComments cap values at 255 characters, while plCode stops
            // at 20.
            column.MaxLength = 255;
            this.Columns.Add(column);
            
            // The date is kept with Kind Unspecified, so Local or Utc inputs lose their kind and
            // serialization shifts no offset.
            column = new System.Data.DataColumn("plKnownFrom", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plComments", typeof(string));
            column.MaxLength = 255;
            this.Columns.Add(column);
            
            // plID is the key, so rows with a missing or repeated plID are refused.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
