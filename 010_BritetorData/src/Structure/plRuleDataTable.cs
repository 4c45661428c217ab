/*
 * Builds the "plRule" table schema of fourteen columns keyed on plID. The first nine columns use
 * the same pattern as the other tables: slIdentifier2 on identity and required-looking fields,
 * with no flags on plDescription, plPacnIDCalc, plPacnIDOther and plComment. The last five string
 * columns, plCondPatyStr through plCondPhaseStr, carry clnDiscardAfterLoad instead of
 * slIdentifier2. That is the only flag value in this table besides slIdentifier2, and this code
 * attaches it without acting on it.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRuleDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRuleDataTable() : 
                base() {
            // The fourteen columns and the key exist only on instances built through this
            // constructor.
            this.InitMetaData();
        }

        public plRuleDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Column order is fixed here, from plID at ordinal 0 to plCondPhaseStr at ordinal 13; a
        /// second call throws DuplicateNameException.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRule";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plRevNum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plCode allows 50 characters and carries slIdentifier2.
            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plRudeID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // The two plPacnID columns have no flags and no MaxLength, so reading "slColumnFlags"
            // from them returns null.
            column = new global::System.Data.DataColumn("plPacnIDCalc", typeof(string));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plPacnIDOther", typeof(string));
            this.Columns.Add(column);

            // plReserved is a short with slIdentifier2, so values are limited to -32768..32767.
            column = new global::System.Data.DataColumn("plReserved", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plComment may hold up to 255 characters; longer values throw ArgumentException on
            // assignment.
            column = new global::System.Data.DataColumn("plComment", typeof(string));
            column.MaxLength = 255;
            this.Columns.Add(column);

            // clnDiscardAfterLoad is stored alone, not ORed with slIdentifier2, so a test for
            // slIdentifier2 on this column fails. No MaxLength is set, so the string length is
            // unbounded.
            column = new global::System.Data.DataColumn("plCondPatyStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.clnDiscardAfterLoad;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCondLvlStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.clnDiscardAfterLoad;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCondPaprStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.clnDiscardAfterLoad;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCondAttemptStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.clnDiscardAfterLoad;
            this.Columns.Add(column);

            // plCondPhaseStr is the last of the five columns with the same clnDiscardAfterLoad
            // setting; a new condition column of this kind would repeat this pattern.
            column = new global::System.Data.DataColumn("plCondPhaseStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.clnDiscardAfterLoad;
            this.Columns.Add(column);
            // Set after all fourteen columns exist; plID becomes unique and non-null.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
