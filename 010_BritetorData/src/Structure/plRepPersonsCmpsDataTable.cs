/*
 * Builds the "plRepPersonsCmps" table schema: three string ID columns, plID, plCppaID and
 * plPersonID, plus an optional plFipaID and a short plPersonRole. plID is the key, and every
 * column except plFipaID is flagged slIdentifier2.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRepPersonsCmpsDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRepPersonsCmpsDataTable() : 
                base() {
            // The parameterless path is the only one that creates the columns.
            this.InitMetaData();
        }

        public plRepPersonsCmpsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Adds five columns in a fixed order, then sets the key; a repeat call fails on the
        /// duplicate column name.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRepPersonsCmps";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCppaID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plFipaID is the only column here with no slColumnFlags entry, so that key reads null
            // for it.
            column = new global::System.Data.DataColumn("plFipaID", typeof(string));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plPersonID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plPersonRole holds a short, from -32768 to 32767; the table itself places no tighter
            // limit on it.
            column = new global::System.Data.DataColumn("plPersonRole", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);
            // Rows must carry a distinct non-null plID; the same plPersonID may appear in many
            // rows, since only plID is unique.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
