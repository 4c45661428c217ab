/*
 * Defines the vlAbsCatPayCategories schema: six columns, all tagged Protected in slColumnFlags,
 * keyed on plID. Besides the key, each row carries plAbsCPayID and plAbsCatID strings, a code of
 * up to 50 characters, a description of up to 250, and a short plSelected value. The parameterless
 * constructor builds it, and deserialization relies on the base class.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class vlAbsCatPayCategoriesDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Schema is built here.
        /// </summary>
        public vlAbsCatPayCategoriesDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// InitMetaData is not run when restoring from serialized data.
        /// </summary>
        public vlAbsCatPayCategoriesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected void InitMetaData() {
            this.TableName = "vlAbsCatPayCategories";
            System.Data.DataColumn column;
            
            column = new System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plAbsCPayID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDescription", typeof(string));
            // The description limit of 250 is checked whenever a value is set; a 251-character
            // string throws.
            column.MaxLength = 250;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // plSelected is a short with no default value, so a new row holds DBNull there until
            // it is set.
            column = new System.Data.DataColumn("plSelected", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // plAbsCatID is added last, at ordinal 5. Neither it nor plAbsCPayID has any
            // uniqueness rule, so many rows may share the same value.
            column = new System.Data.DataColumn("plAbsCatID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // Only plID is unique and non-null.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
