/*
 * Defines the "plPointsDet" table: four string columns keyed on plID, created by InitMetaData when
 * the parameterless constructor runs. Every column, including the 255-character plDescription, is
 * flagged slIdentifier2.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plPointsDetDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plPointsDetDataTable() : 
                base() {
            // Only this constructor builds the columns; the serialization constructor below relies
            // on the base class.
            this.InitMetaData();
        }

        public plPointsDetDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Like the other tables, calling this twice on one instance throws DuplicateNameException
        /// at the first Columns.Add.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plPointsDet";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 255;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plAdpoID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plCode is limited to 20 characters; a longer value throws ArgumentException when
            // assigned to a row.
            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 20;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);
            // After this, plID rejects null and duplicates, so every row needs a distinct plID
            // before it is added.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
