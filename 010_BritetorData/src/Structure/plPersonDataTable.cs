#pragma warning disable 1591

namespace Britetor.Data.Structure {

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plPersonDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// A table created this way starts with every column and the key in place but no rows,
        /// since InitMetaData runs right after the base constructor.
        /// </summary>
        public plPersonDataTable() : 
                base() {
            this.InitMetaData();
        }

        /// <summary>
        /// InitMetaData is not called here, so the schema is left to base(info, context). If the
        /// base restores the columns, adding them again would throw DuplicateNameException.
        /// </summary>
        public plPersonDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Adds to the existing Columns collection rather than replacing it, so it must run once
        /// per instance. A second call throws DuplicateNameException at the first Columns.Add,
        /// because "plID" is already there. Being protected and non-virtual, it can be called by
        /// subclasses but not overridden.
        /// </summary>
        protected void InitMetaData() {
            // A DataSet rejects a second table with the same name and namespace, so only one
            // plPerson table can sit in a given DataSet.
            this.TableName = "plPerson";
            // One variable is reused for every column, but each assignment creates a new
            // DataColumn, so columns already added are not touched.
            global::System.Data.DataColumn column;

            // No MaxLength is set, so plID accepts strings of any length; it becomes the primary
            // key at the end of the method.
            column = new global::System.Data.DataColumn("plID", typeof(string));
            // ExtendedProperties is a free-form key/value bag; the "slColumnFlags" key carries
            // this column's slExtendedColumnFlags value. A column that never sets the key returns
            // null for it.
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // MaxLength 100 makes the column reject longer strings: assigning a 101-character
            // value to a row throws ArgumentException instead of truncating it.
            column = new global::System.Data.DataColumn("plName", typeof(string));
            column.MaxLength = 100;
            // The two members are combined with bitwise OR, so the stored value carries both bits,
            // and a test for either slIdentifier3 or slIdentifier2 succeeds on this column.
            column.ExtendedProperties["slColumnFlags"] =
                    global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3
                    | global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plSurname", typeof(string));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] =
                    global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3
                    | global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // plCode allows up to 50 characters and carries only slIdentifier2, unlike the name
            // columns above, which carry both flags.
            column = new global::System.Data.DataColumn("plCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // AllowDBNull is left at its default of true, so plRevNum may hold DBNull despite its
            // int type; only plID is made non-null, and that happens through the key.
            column = new global::System.Data.DataColumn("plRevNum", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier2;
            this.Columns.Add(column);

            // The ID-named columns here are plain strings with no MaxLength and no constraint, so
            // the table does not check their values against any other table.
            column = new global::System.Data.DataColumn("plPrefID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCntrID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plRegnID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plTIN", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plTaxoID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plIdentityCardID", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plIdentityIssueAuth", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            // DateTimeMode Unspecified keeps values without time-zone conversion and serializes
            // them without an offset. It is set before the column joins the table, since changing
            // the mode once rows exist is mostly refused. This column has no slColumnFlags entry.
            column = new global::System.Data.DataColumn("plIdentityIssueDate", typeof(global::System.DateTime));
            column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plFathersName", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plSpousename", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plMaidenName", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plBirthPlace", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            // Unlike the two issue-date columns, plBirthday combines DateTimeMode Unspecified with
            // the slIdentifier3 flag.
            column = new global::System.Data.DataColumn("plBirthday", typeof(global::System.DateTime));
            column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plMothersName", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plPassportID", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plPassportIssueAuth", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            // Like plIdentityIssueDate, this date column gets no slColumnFlags entry, so reading
            // that key returns null.
            column = new global::System.Data.DataColumn("plPassportIssueDate", typeof(global::System.DateTime));
            column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plStreet", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plStreetNumber", typeof(string));
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plPostalCode", typeof(string));
            column.MaxLength = 15;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plPhone1", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plPhone2", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCellPhone", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            // plEmail has the widest limit in the table at 255 characters; the phone and fax
            // columns around it stop at 25.
            column = new global::System.Data.DataColumn("plEmail", typeof(string));
            column.MaxLength = 255;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plFax", typeof(string));
            column.MaxLength = 25;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            // A short column holds -32768 to 32767, and writing a value outside that range to a
            // row fails. plGender sets no MaxLength and no flags.
            column = new global::System.Data.DataColumn("plGender", typeof(short));
            this.Columns.Add(column);

            // plNameDayID is one of the few string columns with neither a length limit nor flags.
            column = new global::System.Data.DataColumn("plNameDayID", typeof(string));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plNatlID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plCitzID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            // plMaritalStatus is short like plGender, but unlike plGender it carries
            // slIdentifier3.
            column = new global::System.Data.DataColumn("plMaritalStatus", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            // MaxLength applies only to string columns, so plImage has no size limit; the column
            // stores byte arrays and has no flags.
            column = new global::System.Data.DataColumn("plImage", typeof(byte[]));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plMedrID", typeof(string));
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plMothersSurname", typeof(string));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            column = new global::System.Data.DataColumn("plFathersSurname", typeof(string));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = global::DalreTix.Base.DbUtils.slExtendedColumnFlags.slIdentifier3;
            this.Columns.Add(column);

            // plIdentityEndDate follows the same pattern as the other issue dates: Unspecified
            // mode and no flags.
            column = new global::System.Data.DataColumn("plIdentityEndDate", typeof(global::System.DateTime));
            column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);

            // This is the last column added, so it has the highest ordinal; code that reads
            // columns by index depends on this order.
            column = new global::System.Data.DataColumn("plReportingLangID", typeof(string));
            this.Columns.Add(column);
            // Setting PrimaryKey makes plID Unique and non-null. While constraints are enforced, a
            // row with a duplicate or null plID throws, and Rows.Find(id) looks rows up by it.
            // This line must follow the Columns.Add for "plID", because Columns["plID"] yields
            // null until that column is in the collection.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                    this.Columns["plID"]};
        }

    }

}
