/*
 * Declares the plWageKind table schema: eleven columns appended in a fixed order, six marked
 * Protected in slColumnFlags, and plID set as the primary key. The default constructor builds this
 * through InitMetaData; the serialization constructor leaves it to the base class.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class plWageKindDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Creates the column set immediately, so rows can be added right after construction.
        /// </summary>
        public plWageKindDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// Deserialization path; InitMetaData is skipped and the base constructor supplies the
        /// schema from info.
        /// </summary>
        public plWageKindDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected void InitMetaData() {
            this.TableName = "plWageKind";
            System.Data.DataColumn column;
            
            column = new System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCode", typeof(string));
            // The plCode limit here is 50 characters, wider than the 15 used in plWageDef, so a
            // code that fits one table can be rejected by the other.
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);
            
            // plSciiID and the short columns below it carry no slColumnFlags entry. Of the columns
            // after plReserved, only plPemeID is tagged Protected.
            column = new System.Data.DataColumn("plSciiID", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRevNum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plReserved", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plOrderPerInst", typeof(short));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPemeID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plInstitution", typeof(short));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plWagesTable", typeof(short));
            this.Columns.Add(column);
            
            // plLawProv accepts at most 30 characters; a 31-character value throws when set.
            column = new System.Data.DataColumn("plLawProv", typeof(string));
            column.MaxLength = 30;
            this.Columns.Add(column);
            
            // The key covers plID alone, so rows without a plID cannot be added, while nulls stay
            // allowed in every other column.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
