/*
 * Builds the "plRuleParamDef" table schema of eight columns keyed on plID. Every column except
 * plDescription is flagged slIdentifier2. Beyond the string plID, plCode, plDescription and
 * plRugdID columns, four shorts hold plFieldType, plMandatory, plInOut and plParamType.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRuleParamDefDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRuleParamDefDataTable() : 
                base() {
            // Runs InitMetaData so the new table has its columns and key before any rows are
            // added.
            this.InitMetaData();
        }

        public plRuleParamDefDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Adds the eight columns once; calling it again throws DuplicateNameException.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRuleParamDef";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plCode allows 50 characters, while plDescription below allows 100.
            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);

            // plRugdID is an unbounded string flagged slIdentifier2; no constraint ties it to
            // another table.
            column = new global::System.Data.DataColumn("plRugdID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // The four short columns each hold -32768..32767 and still allow DBNull, since
            // AllowDBNull stays at its default.
            column = new global::System.Data.DataColumn("plFieldType", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plMandatory", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plInOut", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plParamType is also a short column in plRuleParamDefCore, where it carries the same
            // slIdentifier2 flag.
            column = new global::System.Data.DataColumn("plParamType", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);
            // The key makes plID unique and non-null, and Rows.Find looks rows up by it.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
