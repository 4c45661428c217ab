/*
 * Defines typed tables, each a subclass of slDataTable. The parameterless constructor of each
 * calls its own InitMetaData, which sets TableName, adds the columns in a fixed order with their
 * types, length limits and an slColumnFlags entry in ExtendedProperties, and then makes plID the
 * single-column primary key. The serialization constructors pass info and context straight to the
 * base and skip InitMetaData, so a deserialized table's schema comes from whatever the base
 * restores. No table here refers to another: columns such as plCompID, plApenID or plCadeID hold
 * string ids, but no DataRelation or foreign-key constraint is declared, so any link between
 * tables has to be kept by other code.
 */
#pragma warning disable 1591

namespace Britetor.Data.Structure {
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plAPDNatDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Builds the whole schema at construction, so a new instance already has its 26 columns
        /// and its key before any row is added. Rows made with NewRow carry those columns in the
        /// order InitMetaData adds them.
        /// </summary>
        public plAPDNatDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Rebuilds a serialized instance by handing info and context to the base without running
        /// InitMetaData. If the base has already restored the columns, adding the same names again
        /// would make DataColumnCollection.Add throw a DuplicateNameException.
        /// </summary>
        public plAPDNatDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Adds each column through one reused local. Every assignment creates a new DataColumn, so
        /// the settings made before Add apply only to that column. The Add order fixes each
        /// column's ordinal, and row[0] and ItemArray depend on it: inserting a column in the
        /// middle shifts every later ordinal.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plAPDNat";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            // The flag is an slExtendedColumnFlags value cast from a plain integer. DataColumn
            // itself ignores ExtendedProperties, so only code that reads the "slColumnFlags" key
            // acts on it. For a column added without the entry, such as plCompanyTitle, looking up
            // that key returns null.
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCompID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCompanyTitle", typeof(string));
            // MaxLength is enforced on assignment: an 81-character title makes the row setter
            // throw an ArgumentException. String columns left without MaxLength, such as
            // plLegalRepr and plContPerson, keep the default of -1 and accept any length.
            dataColumn.MaxLength = 80;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCompanyName", typeof(string));
            dataColumn.MaxLength = 80;
            this.Columns.Add(dataColumn);
            // Stored as a short, so values must fall within -32768 to 32767 like the other short
            // columns in this table.
            dataColumn = new global::System.Data.DataColumn("plStatementType", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCurrency", typeof(string));
            dataColumn.MaxLength = 15;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plSign", typeof(string));
            dataColumn.MaxLength = 50;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plLegalRepr", typeof(string));
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plLegalReprName", typeof(string));
            // The representative's name may be up to 1000 characters, far more than the 80 allowed
            // for the company name and title above.
            dataColumn.MaxLength = 1000;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plLegalReprTIN", typeof(string));
            // Limited to nine characters: "123456789" fits, but a ten-character value, for
            // instance one with a separator added, is rejected when assigned.
            dataColumn.MaxLength = 9;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plTypeShip", typeof(string));
            dataColumn.MaxLength = 100;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plShipID", typeof(string));
            dataColumn.MaxLength = 100;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plShipName", typeof(string));
            dataColumn.MaxLength = 255;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plContPerson", typeof(string));
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plPersonPhone", typeof(string));
            dataColumn.MaxLength = 50;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plContPersonName", typeof(string));
            dataColumn.MaxLength = 1000;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plPersonMobile", typeof(string));
            dataColumn.MaxLength = 50;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plPersonEmail", typeof(string));
            // Only 30 characters are allowed here, so an address of 31 or more characters can't be
            // stored, even though the contact name beside it allows 1000.
            dataColumn.MaxLength = 30;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plFromMonth", typeof(string));
            // The period is kept as text: months are capped at two characters and years at four,
            // so "07" fits and "007" is rejected. The column checks only the length, not whether
            // the text is numeric or whether the from period comes before the to period.
            dataColumn.MaxLength = 2;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plFromYear", typeof(string));
            dataColumn.MaxLength = 4;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plToMonth", typeof(string));
            dataColumn.MaxLength = 2;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plToYear", typeof(string));
            dataColumn.MaxLength = 4;
            this.Columns.Add(dataColumn);
            // plExportedToFile and plIsModifiedByUser are shorts that carry the same flag entry as
            // the id columns.
            dataColumn = new global::System.Data.DataColumn("plExportedToFile", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plIsModifiedByUser", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plRevNum is an int, not a short, so it accepts values up to 2147483647.
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCurrID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // Runs after all the Adds because the indexer finds plID by name. Making it the key
            // sets it unique and non-nullable: a second row with the same plID throws a
            // ConstraintException, a row without one throws a NoNullAllowedException, and
            // Rows.Find(id) can look rows up by it.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plAppEntFieldDefDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Creates a four-column schema: three string ids that carry the flag entry, and one
        /// limited plRealFieldName.
        /// </summary>
        public plAppEntFieldDefDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Deserialization path: the schema is whatever the base rebuilds from info, because
        /// InitMetaData is not called here.
        /// </summary>
        public plAppEntFieldDefDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// plApenID and plFideID are strings with no length limit, and no constraint ties them to
        /// plAppEntity or any other table, so a value that matches no row elsewhere is still
        /// accepted.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plAppEntFieldDef";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plApenID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plFideID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRealFieldName", typeof(string));
            // The only limited column in this table: a 51-character field name is rejected when
            // assigned.
            dataColumn.MaxLength = 50;
            this.Columns.Add(dataColumn);
            // Makes plID the unique, non-null key, so rows can be looked up with Rows.Find.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plAppEntityDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Creates the five-column schema on construction, ending with the plID key.
        /// </summary>
        public plAppEntityDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Leaves column setup to the base restore; calling InitMetaData as well could add columns
        /// a second time.
        /// </summary>
        public plAppEntityDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Here both string columns plEntityName and plDescription have a 100-character limit and
        /// also carry the flag entry, so a column can have both.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plAppEntity";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plEntityName", typeof(string));
            dataColumn.MaxLength = 100;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plDescription", typeof(string));
            dataColumn.MaxLength = 100;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // Revision number stored as an int, placed between the description and plObjectName.
            // That placement is what fixes its ordinal, 3.
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plObjectName has a limit but no flag entry, unlike the columns above it.
            dataColumn = new global::System.Data.DataColumn("plObjectName", typeof(string));
            dataColumn.MaxLength = 100;
            this.Columns.Add(dataColumn);
            // The key on plID is set after the columns exist, since the lookup is by name.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plAppEntLDefDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Builds the 16-column schema at construction time.
        /// </summary>
        public plAppEntLDefDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Used only when deserializing; InitMetaData is not run.
        /// </summary>
        public plAppEntLDefDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Most columns carry the flag entry. plSubPgrpID, plScreenID, plErrorType, plEditorDescr
        /// and plEditorInfo do not.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plAppEntLDef";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plApenID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // The column is named plFildID, whereas plAppEntFieldDef and plBenefitLiabilityTp use
            // plFideID, so code that matches columns by name across tables must use each spelling
            // as written.
            dataColumn = new global::System.Data.DataColumn("plFildID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plPgrpID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plSubPgrpID is a string limited to 100 characters, while the other id columns here
            // have no limit.
            dataColumn = new global::System.Data.DataColumn("plSubPgrpID", typeof(string));
            dataColumn.MaxLength = 100;
            this.Columns.Add(dataColumn);
            // plMandatory, like plSubPgrpColumn and plFieldColumn, is a short rather than a bool,
            // so any short value is accepted.
            dataColumn = new global::System.Data.DataColumn("plMandatory", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plSubPgrpColumn", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plFieldColumn", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // The three order columns are shorts, so a DataView sorted on "plGroupOrder,
            // plSubGroupOrder, plFieldOrder" sorts them as numbers: 2 comes before 10, which would
            // not hold if they were strings.
            dataColumn = new global::System.Data.DataColumn("plGroupOrder", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plSubGroupOrder", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plFieldOrder", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plScreenID has neither a limit nor the flag entry.
            dataColumn = new global::System.Data.DataColumn("plScreenID", typeof(string));
            this.Columns.Add(dataColumn);
            // plErrorType is the only short in this table without the flag entry.
            dataColumn = new global::System.Data.DataColumn("plErrorType", typeof(short));
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plEditorDescr", typeof(string));
            dataColumn.MaxLength = 50;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plEditorInfo", typeof(string));
            dataColumn.MaxLength = 255;
            this.Columns.Add(dataColumn);
            // The key is set last and covers plID only.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plBenefitLiabilityDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Sets up the 14-column schema on construction.
        /// </summary>
        public plBenefitLiabilityDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Restores from info through the base; no columns are added here.
        /// </summary>
        public plBenefitLiabilityDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Besides the string ids, this table mixes DateTime, decimal, short and int columns.
        /// plName and plSurname, near the end, carry a different flag value from the rest.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plBenefitLiability";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plBlkdID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plBltpID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plEmplID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plPersID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plCurrID here has no flag entry, while the plCurrID column in plAPDNatDataTable has
            // one.
            dataColumn = new global::System.Data.DataColumn("plCurrID", typeof(string));
            this.Columns.Add(dataColumn);
            // DateTimeMode is set before the column is added to the table, while it holds no rows.
            // In Unspecified mode a stored value keeps no Local or UTC kind.
            dataColumn = new global::System.Data.DataColumn("plRequestDate", typeof(global::System.DateTime));
            dataColumn.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plAmount is a System.Decimal with no scale set on the column, so values keep
            // whatever precision they are given.
            dataColumn = new global::System.Data.DataColumn("plAmount", typeof(decimal));
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plPhase", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plEffectiveDate and plApprovalDate use the same Unspecified mode as plRequestDate
            // but have no flag entry.
            dataColumn = new global::System.Data.DataColumn("plEffectiveDate", typeof(global::System.DateTime));
            dataColumn.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plApprovalDate", typeof(global::System.DateTime));
            dataColumn.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plName", typeof(string));
            dataColumn.MaxLength = 100;
            // These two columns are given flag value 1 rather than the 2 used by the other flagged
            // columns, so code that reads slColumnFlags sees a different value for them.
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(1);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plSurname", typeof(string));
            dataColumn.MaxLength = 100;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(1);
            this.Columns.Add(dataColumn);
            // plID becomes the unique, non-null key.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plBenefitLiabilityKdDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Builds the five-column schema on construction.
        /// </summary>
        public plBenefitLiabilityKdDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Deserialization constructor; the base rebuilds the table and InitMetaData is skipped.
        /// </summary>
        public plBenefitLiabilityKdDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Every column in this table carries the same flag entry.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plBenefitLiabilityKd";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // The code is limited to 15 characters: "ABC" fits, and a 16-character code is
            // rejected when assigned.
            dataColumn = new global::System.Data.DataColumn("plCode", typeof(string));
            dataColumn.MaxLength = 15;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plDescription", typeof(string));
            dataColumn.MaxLength = 100;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plKind is a short, so it holds any value from -32768 to 32767.
            dataColumn = new global::System.Data.DataColumn("plKind", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // Sets plID as the single-column key.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plBenefitLiabilityTpDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Creates the five-column schema on construction.
        /// </summary>
        public plBenefitLiabilityTpDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// The schema comes from the base restore, not from InitMetaData.
        /// </summary>
        public plBenefitLiabilityTpDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Same code and description limits as plBenefitLiabilityKd, but the last column is the
        /// string plFideID rather than a short.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plBenefitLiabilityTp";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCode", typeof(string));
            dataColumn.MaxLength = 15;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plDescription", typeof(string));
            dataColumn.MaxLength = 100;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plFideID has no length limit and carries the flag entry.
            dataColumn = new global::System.Data.DataColumn("plFideID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // Makes plID unique and required.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plCalcModelsDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Builds the six-column schema on construction.
        /// </summary>
        public plCalcModelsDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Deserialization path; no columns are added here.
        /// </summary>
        public plCalcModelsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// plCode here allows 50 characters, compared with 15 in most other tables in this file,
        /// and plComments allows 255.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plCalcModels";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCode", typeof(string));
            dataColumn.MaxLength = 50;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plDescription", typeof(string));
            dataColumn.MaxLength = 100;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plComments", typeof(string));
            dataColumn.MaxLength = 255;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plActive is a short with the flag entry, so any short is accepted, not only 0 and 1.
            dataColumn = new global::System.Data.DataColumn("plActive", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // The key is plID alone; nothing makes plCode unique.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plCatDetDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Creates the four-column schema on construction.
        /// </summary>
        public plCatDetDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Restoration constructor that relies on the base for the schema.
        /// </summary>
        public plCatDetDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// All four columns carry the flag entry.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plCatDet";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // The description allows 255 characters, and the code below allows 20.
            dataColumn = new global::System.Data.DataColumn("plDescription", typeof(string));
            dataColumn.MaxLength = 255;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCadeID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCode", typeof(string));
            dataColumn.MaxLength = 20;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // Only plID is unique, so two rows may share the same plCode or plCadeID.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plCatLevelsDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Builds the three-column schema on construction.
        /// </summary>
        public plCatLevelsDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Deserialization constructor; InitMetaData is not called.
        /// </summary>
        public plCatLevelsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Three unlimited string ids, all flagged: plID plus plCadeID and plLedeID, with no
        /// constraint tying them to other tables.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plCatLevels";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCadeID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plLedeID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // Uniqueness is on plID, so the same plCadeID and plLedeID pair can appear in more
            // than one row.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plCcncSpecialAssocDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Sets up the seven-column schema on construction.
        /// </summary>
        public plCcncSpecialAssocDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Restores through the base from info and context.
        /// </summary>
        public plCcncSpecialAssocDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Every column carries the flag entry, and none has a length limit.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plCcncSpecialAssoc";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plSpicID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // Two ids from the same kind of column, one for the destination and one for the
            // source; nothing requires them to differ.
            dataColumn = new global::System.Data.DataColumn("plCcncIDDest", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCcncIDSource", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plFromDate and plToDate are ints, not DateTime, so comparisons and sorting on them
            // are plain integer comparisons.
            dataColumn = new global::System.Data.DataColumn("plFromDate", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plToDate", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plIsUserDefined is a short with the flag entry.
            dataColumn = new global::System.Data.DataColumn("plIsUserDefined", typeof(short));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // The key is plID only, so overlapping ranges for the same pair are not blocked by the
            // table.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plCitizenshipDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Creates the four-column schema on construction.
        /// </summary>
        public plCitizenshipDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Deserialization constructor; the schema comes from the base.
        /// </summary>
        public plCitizenshipDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// plDescription here has a limit but no flag entry, unlike plCode and plRevNum.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plCitizenship";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // The code is capped at 15 characters.
            dataColumn = new global::System.Data.DataColumn("plCode", typeof(string));
            dataColumn.MaxLength = 15;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plDescription", typeof(string));
            dataColumn.MaxLength = 100;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plID is set as the unique, non-null key.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plClockMachinesDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Builds the eight-column schema on construction.
        /// </summary>
        public plClockMachinesDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Restoration path; InitMetaData is skipped.
        /// </summary>
        public plClockMachinesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// The first four columns carry the flag entry, and the four connection columns after them
        /// do not.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plClockMachines";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCode", typeof(string));
            dataColumn.MaxLength = 15;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plDescription", typeof(string));
            dataColumn.MaxLength = 255;
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // The machine address is a string of up to 50 characters, and the column does not
            // check its format.
            dataColumn = new global::System.Data.DataColumn("plMachineIP", typeof(string));
            dataColumn.MaxLength = 50;
            this.Columns.Add(dataColumn);
            // The port is stored as text of up to 25 characters, so sorting is by characters:
            // "443" sorts before "80", because '4' comes before '8'.
            dataColumn = new global::System.Data.DataColumn("plPort", typeof(string));
            dataColumn.MaxLength = 25;
            this.Columns.Add(dataColumn);
            // plUserName and plPassword are plain string columns of up to 150 characters each.
            dataColumn = new global::System.Data.DataColumn("plUserName", typeof(string));
            dataColumn.MaxLength = 150;
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plPassword", typeof(string));
            dataColumn.MaxLength = 150;
            this.Columns.Add(dataColumn);
            // The key is plID; plCode is not made unique.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plCmpsPayrollParmsDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        /// <summary>
        /// Creates the five-column schema on construction.
        /// </summary>
        public plCmpsPayrollParmsDataTable() {
            InitMetaData();
        }

        /// <summary>
        /// Deserialization constructor that relies entirely on the base.
        /// </summary>
        public plCmpsPayrollParmsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// The four id columns before plFileID carry the flag entry, and plFileID does not.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "plCmpsPayrollParms";
            global::System.Data.DataColumn dataColumn;

            dataColumn = new global::System.Data.DataColumn("plID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plRevNum", typeof(int));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCompID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            dataColumn = new global::System.Data.DataColumn("plCmpsID", typeof(string));
            dataColumn.ExtendedProperties["slColumnFlags"] = (global::DalreTix.Base.DbUtils.slExtendedColumnFlags)(2);
            this.Columns.Add(dataColumn);
            // plFileID is an unlimited string with no flag entry.
            dataColumn = new global::System.Data.DataColumn("plFileID", typeof(string));
            this.Columns.Add(dataColumn);
            // Sets plID as the key, after every column has been added.
            this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.Columns["plID"]};
        }
    }
}
#pragma warning restore 1591
