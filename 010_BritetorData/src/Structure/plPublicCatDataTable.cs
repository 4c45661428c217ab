/*
 * Builds the "plPublicCat" table schema of five columns keyed on plID. The flags separate the
 * columns: plID, plCode and plKnownFrom carry slIdentifier2, while plDescription and plComments
 * have no slColumnFlags entry at all.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plPublicCatDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plPublicCatDataTable() : 
                base() {
            // The columns exist only after InitMetaData returns, so rows can be added right after
            // construction.
            this.InitMetaData();
        }

        public plPublicCatDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Column order here fixes each column's ordinal: plID is 0 and plComments is 4.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plPublicCat";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 20;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 255;
            this.Columns.Add(column);

            // plKnownFrom uses DateTimeMode Unspecified, so its DateTime values are kept as given
            // without time-zone conversion, and it also carries slIdentifier2.
            column = new global::System.Data.DataColumn("plKnownFrom", typeof(global::System.DateTime));
            column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // Both free-text columns allow up to 255 characters and have no flags.
            column = new global::System.Data.DataColumn("plComments", typeof(string));
            column.MaxLength = 255;
            this.Columns.Add(column);
            // Sets plID as the key, so Rows.Find works by plID and duplicate or null plID values
            // are rejected.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
