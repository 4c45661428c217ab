/*
 * Builds the "plRegionK" table schema: plID, a 15-character plCode, a 100-character plDescription
 * and an int plRevNum. The key is plID, and every column except plDescription is flagged
 * slIdentifier2.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRegionKDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRegionKDataTable() : 
                base() {
            // Runs the column setup; the serialization constructor does not.
            this.InitMetaData();
        }

        public plRegionKDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Not idempotent: a second call on the same instance fails on the duplicate "plID" column
        /// name.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRegionK";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // With MaxLength 15, a 15-character code is accepted and a 16-character one throws
            // ArgumentException.
            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);

            // plRevNum is an int here, ranging to about 2.1 billion, and DBNull stays allowed.
            column = new global::System.Data.DataColumn("plRevNum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);
            // Only plID gets the unique, non-null rule from the key; plCode may repeat across
            // rows.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
