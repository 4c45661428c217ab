/*
 * Builds the "plRetroCalcType" table schema of four columns keyed on plID: plID, an int
 * plProcessNum, a 100-character plDescription and a string plPaedID. Every column except
 * plDescription is flagged slIdentifier2.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plRetroCalcTypeDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        public plRetroCalcTypeDataTable() : 
                base() {
            // InitMetaData is called once here, after the base constructor.
            this.InitMetaData();
        }

        public plRetroCalcTypeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Not safe to call again on the same instance: the first Columns.Add would throw
        /// DuplicateNameException.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plRetroCalcType";
            global::System.Data.DataColumn column;

            column = new global::System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plProcessNum is an int column that still allows DBNull, because AllowDBNull is left
            // at its default.
            column = new global::System.Data.DataColumn("plProcessNum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plDescription", typeof(string));
            column.MaxLength = 100;
            this.Columns.Add(column);

            // plPaedID has no length limit and no constraint linking it to another table.
            column = new global::System.Data.DataColumn("plPaedID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);
            // The key makes plID the lookup for Rows.Find and rejects null or duplicate values.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
