/*
 * Builds the "plRuleDefinition" table schema of nine columns keyed on plID: an int plRevNum, a
 * 50-character plCode, a 100-character plDescription, three short columns and two unbounded
 * strings, plParamDefinition and plCalculationProcess. plID, plRevNum, plCode, plMethod and
 * plReserved carry slIdentifier2; the rest have no flags.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRuleDefinitionDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRuleDefinitionDataTable() : 
                base() {
            // Creates the columns and key; without this call the table would have no schema.
            this.InitMetaData();
        }

        public plRuleDefinitionDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Runs once per instance; repeating it fails on the duplicate "plID" name.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRuleDefinition";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plRevNum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);

            // plSetRecurrence is a short with no flags, unlike plMethod below, which carries
            // slIdentifier2.
            column = new global::System.Data.DataColumn("plSetRecurrence", typeof(short));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plMethod", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // Both text columns set no MaxLength, so strings of any length are accepted, unlike
            // plCode and plDescription above.
            column = new global::System.Data.DataColumn("plParamDefinition", typeof(string));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCalculationProcess", typeof(string));
            this.Columns.Add(column);

            // plReserved is a short flagged slIdentifier2, matching the plReserved column of
            // plRule.
            column = new global::System.Data.DataColumn("plReserved", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);
            // The key ensures that each plID appears at most once and is never null.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
