/*
 * Builds the "plRegsection" table schema of five columns keyed on plID, added by InitMetaData from
 * the parameterless constructor. plRegkID is a plain string column with no relation declared, so
 * nothing here ties its values to another table. All columns but plDescription carry
 * slIdentifier2.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRegsectionDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRegsectionDataTable() : 
                base() {
            // The table is ready for rows once this call returns; the other constructor leaves the
            // columns to the base class.
            this.InitMetaData();
        }

        public plRegsectionDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Calling this twice throws DuplicateNameException, since column names must be unique
        /// within the table.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRegsection";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);

            // plRevNum is a short here, so values above 32767 cannot be stored, a tighter range
            // than the int plRevNum of the plRegionK table.
            column = new global::System.Data.DataColumn("plRevNum", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plRegkID has no MaxLength and no constraint, so any string or DBNull is accepted.
            column = new global::System.Data.DataColumn("plRegkID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);
            // The key makes plID unique and non-null, while plCode and plRegkID may repeat.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
