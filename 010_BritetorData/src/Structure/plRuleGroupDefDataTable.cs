/*
 * Builds the "plRuleGroupDef" table schema: plID, a 50-character plCode, a 100-character
 * plDescription, a string plRudeID and two short columns, plGrpRecurrence and plGrpMandatory. The
 * key is plID, and flags are set on all columns except plDescription and plGrpRecurrence.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRuleGroupDefDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRuleGroupDefDataTable() : 
                base() {
            // The parameterless path runs InitMetaData; the serialization path does not.
            this.InitMetaData();
        }

        public plRuleGroupDefDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Each Columns.Add appends, so a second call on one instance throws
        /// DuplicateNameException.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRuleGroupDef";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);

            // plRudeID is an unbounded string with no constraint, so nothing here checks it
            // against the rule-definition table.
            column = new global::System.Data.DataColumn("plRudeID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plGrpRecurrence has no flags, while plGrpMandatory, also a short, is flagged
            // slIdentifier2.
            column = new global::System.Data.DataColumn("plGrpRecurrence", typeof(short));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plGrpMandatory", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);
            // After this, plID is unique and non-null, and Rows.Find uses it.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
