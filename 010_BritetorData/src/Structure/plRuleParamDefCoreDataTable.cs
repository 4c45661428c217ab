/*
 * Builds the "plRuleParamDefCore" table schema of seven columns keyed on plID. The first four,
 * plID, plRudeID, a 15-character plCode and a short plParamType, are flagged slIdentifier2. The
 * last three ID strings, plApenID, plFideID and plScdeID, have no flags and no length limit.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRuleParamDefCoreDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRuleParamDefCoreDataTable() : 
                base() {
            // Produces a table with all seven columns and the key but no rows.
            this.InitMetaData();
        }

        public plRuleParamDefCoreDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Not repeatable on one instance; the duplicate "plID" column would throw.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRuleParamDefCore";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plRudeID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plCode is capped at 15 characters, shorter than the 50 used by plRuleParamDef.
            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plParamType is a short, limited to -32768..32767.
            column = new global::System.Data.DataColumn("plParamType", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // The three trailing ID columns accept any string or DBNull; no relation is declared
            // for them.
            column = new global::System.Data.DataColumn("plApenID", typeof(string));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plFideID", typeof(string));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plScdeID", typeof(string));
            this.Columns.Add(column);
            // plID becomes the unique, non-null key; the other ID columns may repeat freely.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
