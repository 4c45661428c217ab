/*
 * Describes a six-column plWageKindWadeDet table whose rows pair a plWakiID with a plWadeID, along
 * with a line number and two short values. Every column is tagged Protected in slColumnFlags, and
 * plID is the only key. The default constructor builds this schema; the serialization constructor
 * relies on the base class.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class plWageKindWadeDetDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Builds the schema during construction.
        /// </summary>
        public plWageKindWadeDetDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// Restores from serialized state without running InitMetaData.
        /// </summary>
        public plWageKindWadeDetDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected void InitMetaData() {
            this.TableName = "plWageKindWadeDet";
            System.Data.DataColumn column;
            
            column = new System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plWakiID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plWadeID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // plLinenum is a plain int with no uniqueness or ordering rule, so several rows may
            // carry the same line number.
            column = new System.Data.DataColumn("plLinenum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRightForEEE", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRightForPensReduct", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // Only plID is constrained. The same plWakiID and plWadeID pair, or the same pair with
            // the same plLinenum, can appear in many rows without error.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
