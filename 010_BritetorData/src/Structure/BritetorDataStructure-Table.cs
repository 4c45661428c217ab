/*
 * Builds in-memory table schemas on top of slDataTable. Each class's parameterless constructor
 * runs InitMetaData, which names the table, appends typed DataColumns in a fixed order, tags some
 * columns with an "slColumnFlags" extended property, and then makes the string column plID the
 * single-column primary key. The classes share no state, and every instance owns its own column
 * set. The serialization constructors pass straight to the base class and never run InitMetaData,
 * so a table rebuilt that way gets its columns only from what the base restores. Column order
 * fixes ordinal positions, and the key is set last because it looks plID up by name among the
 * columns already added.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    #region Data table :: plSpecialInsuranceCa
    /// <summary>
    /// Serializable table of five columns keyed on plID. plCode and plDescription carry length
    /// limits, and every column carries the INTERNALONLY flag.
    /// </summary>
    [Serializable()]
    public class plSpecialInsuranceCaDataTable : slDataTable
    {
        #region Public members
        /// <summary>
        /// Building the schema here means a table created with new is ready for rows at once.
        /// Without this call it would have no columns and no key.
        /// </summary>
        public plSpecialInsuranceCaDataTable()
        {
            InitMetaData();
        }

        /// <summary>
        /// Deserialization path. It does not call InitMetaData, and adding that call here would try
        /// to add columns a restored table may already hold; Columns.Add throws
        /// DuplicateNameException on a repeated name.
        /// </summary>
        public plSpecialInsuranceCaDataTable(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Private members
        /// <summary>
        /// Must run exactly once per instance, on an empty table. A second call fails with
        /// DuplicateNameException at the first Columns.Add. It is protected, so derived classes can
        /// reach it, but they must not run it after the serialization constructor.
        /// </summary>
        protected void InitMetaData()
        {
            #region Basic table definition
            //  table base name
            this.TableName = "plSpecialInsuranceCa";
            #endregion

            #region Columns definition
            // One variable is reused for every column, and each assignment creates a fresh
            // DataColumn. Any property has to be set before the variable is reassigned, because
            // after that the previous column is reachable only through Columns.
            DataColumn col;

            //  plID
            col = new DataColumn("plID", typeof(System.String));
            // The flag is stored in the column's ExtendedProperties hashtable under the key
            // "slColumnFlags". Columns that never get an entry return null for that key rather
            // than a flag value, so readers have to handle both cases.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plCode
            col = new DataColumn("plCode", typeof(System.String));
            // Strings longer than MaxLength are rejected when assigned. An 11-character plCode
            // throws ArgumentException, while 10 or fewer characters are accepted. String columns
            // with no MaxLength keep the default of -1, which means no limit.
            col.MaxLength = 10;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plRevNum
            col = new DataColumn("plRevNum", typeof(System.Int32));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plDescription
            col = new DataColumn("plDescription", typeof(System.String));
            col.MaxLength = 1000;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plIsUserDefined
            col = new DataColumn("plIsUserDefined", typeof(System.Int16));
            // Int16 column, so the row rejects any value that cannot be converted into the range
            // -32768 to 32767.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            #endregion

            #region Primary Key definition
            // Setting PrimaryKey makes plID non-nullable and unique. Adding a row with a null plID
            // throws NoNullAllowedException, and a second row with the same plID throws
            // ConstraintException. The key also enables Rows.Find by plID.
            DataColumn[] PK = new DataColumn[1];
            // The lookup by name returns the column object added above. It has to come after that
            // Columns.Add, because a name not yet in the collection yields null.
            PK[0] = this.Columns["plID"];
            
            // The key array holds one element, so Rows.Find on this table takes a single value:
            // the plID string.
            this.PrimaryKey = PK;
            #endregion
        }
        #endregion
    }
    #endregion

    #region Data table :: plSpecialityCodeNum
    /// <summary>
    /// Same five columns, types, limits and flags as the table above, but plRevNum is added before
    /// plCode. Their zero-based ordinals are therefore 1 and 2 here, against 2 and 1 there, so code
    /// reading either table by index cannot share offsets between them.
    /// </summary>
    [Serializable()]
    public class plSpecialityCodeNumDataTable : slDataTable
    {
        #region Public members
        public plSpecialityCodeNumDataTable()
        {
            // Schema built at construction, as in the other tables.
            InitMetaData();
        }

        /// <summary>
        /// Leaves the schema to the base class, like every other serialization constructor here.
        /// </summary>
        public plSpecialityCodeNumDataTable(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Private members
        /// <summary>
        /// Must run once on an empty instance. A repeat call fails on the duplicate plID column.
        /// </summary>
        protected void InitMetaData()
        {
            #region Basic table definition
            //  table base name
            this.TableName = "plSpecialityCodeNum";
            #endregion

            #region Columns definition
            DataColumn col;

            //  plID
            col = new DataColumn("plID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plRevNum
            col = new DataColumn("plRevNum", typeof(System.Int32));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            // plRevNum lands at ordinal 1 here because it is added second.
            this.Columns.Add(col);

            //  plCode
            col = new DataColumn("plCode", typeof(System.String));
            col.MaxLength = 10;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plDescription
            col = new DataColumn("plDescription", typeof(System.String));
            col.MaxLength = 1000;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plIsUserDefined
            col = new DataColumn("plIsUserDefined", typeof(System.Int16));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            #endregion

            #region Primary Key definition
            // Single-column key on plID, with the same null and duplicate checks as the other
            // tables.
            DataColumn[] PK = new DataColumn[1];
            PK[0] = this.Columns["plID"];
            
            this.PrimaryKey = PK;
            #endregion
        }
        #endregion
    }
    #endregion

    #region Data table :: plTaisitData
    /// <summary>
    /// Serializable table of twenty columns keyed on plID. It mixes string identifiers, Int16
    /// codes, a from/to date pair, Decimal amounts and length-limited name strings. Some columns
    /// are flagged INTERNALONLY, some INDUSTRYSPECIFIC, and several have no flag entry at all.
    /// </summary>
    [Serializable()]
    public class plTaisitDataDataTable : slDataTable
    {
        #region Public members
        public plTaisitDataDataTable()
        {
            // Schema built at construction.
            InitMetaData();
        }

        /// <summary>
        /// Does not rebuild columns or key; the base restores them.
        /// </summary>
        public plTaisitDataDataTable(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Private members
        /// <summary>
        /// Runs once per new instance. The column order here fixes the ordinals 0 to 19.
        /// </summary>
        protected void InitMetaData()
        {
            #region Basic table definition
            //  table base name
            this.TableName = "plTaisitData";
            #endregion

            #region Columns definition
            DataColumn col;

            //  plID
            col = new DataColumn("plID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plHtasID
            col = new DataColumn("plHtasID", typeof(System.String));
            // plHtasID gets no flag entry, unlike the second identifier column of the two similar
            // tables further down, which is flagged INTERNALONLY.
            this.Columns.Add(col);

            //  plEmplID
            col = new DataColumn("plEmplID", typeof(System.String));
            this.Columns.Add(col);

            //  plAmEmployment
            col = new DataColumn("plAmEmployment", typeof(System.String));
            // Capped at 6 characters, so a seven-character value throws on assignment.
            col.MaxLength = 6;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plWakiID
            col = new DataColumn("plWakiID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plWakiIDCode
            col = new DataColumn("plWakiIDCode", typeof(System.String));
            col.MaxLength = 2;
            this.Columns.Add(col);

            //  plLineKind
            col = new DataColumn("plLineKind", typeof(System.Int16));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plInsuranceClass
            col = new DataColumn("plInsuranceClass", typeof(System.Int16));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plFromDate
            col = new DataColumn("plFromDate", typeof(System.DateTime));
            // DateTimeMode Unspecified stores assigned values with DateTimeKind.Unspecified and
            // serializes them without a time-zone offset, so the same clock reading comes back
            // after a round trip. The mode is set before the column joins the table, while no rows
            // can exist.
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plToDate
            col = new DataColumn("plToDate", typeof(System.DateTime));
            // Same mode as plFromDate, so both dates of a row are stored and serialized alike.
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plJobRel
            col = new DataColumn("plJobRel", typeof(System.String));
            // Two-character limit, the same as plWakiIDCode above.
            col.MaxLength = 2;
            this.Columns.Add(col);

            //  plInsuredDays
            col = new DataColumn("plInsuredDays", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plSimpleOrHeavyDuty
            col = new DataColumn("plSimpleOrHeavyDuty", typeof(System.Int16));
            this.Columns.Add(col);

            //  plDailyWage
            col = new DataColumn("plDailyWage", typeof(System.Decimal));
            // Marked INDUSTRYSPECIFIC, as are plWages, plAmEmployment and both name columns in
            // this table.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plWages
            col = new DataColumn("plWages", typeof(System.Decimal));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plEmployeeCharge
            col = new DataColumn("plEmployeeCharge", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plEmployerCharge
            col = new DataColumn("plEmployerCharge", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plNewlyIInsured
            col = new DataColumn("plNewlyIInsured", typeof(System.Int16));
            this.Columns.Add(col);

            //  plSurname
            col = new DataColumn("plSurname", typeof(System.String));
            // plSurname allows 30 characters and plName, below, allows 20.
            col.MaxLength = 30;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plName
            col = new DataColumn("plName", typeof(System.String));
            col.MaxLength = 20;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            #endregion

            #region Primary Key definition
            // Key on plID: no nulls, no duplicates.
            DataColumn[] PK = new DataColumn[1];
            PK[0] = this.Columns["plID"];
            
            this.PrimaryKey = PK;
            #endregion
        }
        #endregion
    }
    #endregion

    #region Data table :: plTayfeData
    /// <summary>
    /// Same columns, types, limits and order as the twenty-column table above, with two
    /// differences. Its second column, plHetaID, is flagged INTERNALONLY, and a trailing Int16
    /// plLevel makes twenty-one columns, with plLevel at ordinal 20.
    /// </summary>
    [Serializable()]
    public class plTayfeDataDataTable : slDataTable
    {
        #region Public members
        public plTayfeDataDataTable()
        {
            // Schema built at construction.
            InitMetaData();
        }

        /// <summary>
        /// Schema is left to the base class.
        /// </summary>
        public plTayfeDataDataTable(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Private members
        /// <summary>
        /// Runs once per new instance. Its first twenty columns mirror the table above in both
        /// order and limits.
        /// </summary>
        protected void InitMetaData()
        {
            #region Basic table definition
            //  table base name
            this.TableName = "plTayfeData";
            #endregion

            #region Columns definition
            DataColumn col;

            //  plID
            col = new DataColumn("plID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plHetaID
            col = new DataColumn("plHetaID", typeof(System.String));
            // Flagged INTERNALONLY, where the matching column in the table above has no flag
            // entry.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plEmplID
            col = new DataColumn("plEmplID", typeof(System.String));
            this.Columns.Add(col);

            //  plAmEmployment
            col = new DataColumn("plAmEmployment", typeof(System.String));
            col.MaxLength = 6;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plWakiID
            col = new DataColumn("plWakiID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plWakiIDCode
            col = new DataColumn("plWakiIDCode", typeof(System.String));
            col.MaxLength = 2;
            this.Columns.Add(col);

            //  plLineKind
            col = new DataColumn("plLineKind", typeof(System.Int16));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plInsuranceClass
            col = new DataColumn("plInsuranceClass", typeof(System.Int16));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plFromDate
            col = new DataColumn("plFromDate", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plToDate
            col = new DataColumn("plToDate", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plJobRel
            col = new DataColumn("plJobRel", typeof(System.String));
            col.MaxLength = 2;
            this.Columns.Add(col);

            //  plInsuredDays
            col = new DataColumn("plInsuredDays", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plSimpleOrHeavyDuty
            col = new DataColumn("plSimpleOrHeavyDuty", typeof(System.Int16));
            this.Columns.Add(col);

            //  plDailyWage
            col = new DataColumn("plDailyWage", typeof(System.Decimal));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plWages
            col = new DataColumn("plWages", typeof(System.Decimal));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plEmployeeCharge
            col = new DataColumn("plEmployeeCharge", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plEmployerCharge
            col = new DataColumn("plEmployerCharge", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plNewlyIInsured
            col = new DataColumn("plNewlyIInsured", typeof(System.Int16));
            this.Columns.Add(col);

            //  plSurname
            col = new DataColumn("plSurname", typeof(System.String));
            col.MaxLength = 30;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plName
            col = new DataColumn("plName", typeof(System.String));
            col.MaxLength = 20;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plLevel
            col = new DataColumn("plLevel", typeof(System.Int16));
            // PLAIN is stored explicitly, so the "slColumnFlags" entry exists and holds that
            // value. Unflagged columns, by contrast, have no entry at all.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PLAIN;
            this.Columns.Add(col);

            #endregion

            #region Primary Key definition
            // Key on plID, as everywhere in this file.
            DataColumn[] PK = new DataColumn[1];
            PK[0] = this.Columns["plID"];
            
            this.PrimaryKey = PK;
            #endregion
        }
        #endregion
    }
    #endregion

    #region Data table :: plTeaxData
    /// <summary>
    /// Serializable table of twelve columns keyed on plID. It has no date, line-kind,
    /// insurance-class or name columns, ends with an Int16 plAttribute, and flags plEmplID and
    /// plSimpleOrHeavyDuty INTERNALONLY where the similar tables leave them unflagged.
    /// </summary>
    [Serializable()]
    public class plTeaxDataDataTable : slDataTable
    {
        #region Public members
        public plTeaxDataDataTable()
        {
            // Schema built at construction.
            InitMetaData();
        }

        /// <summary>
        /// Schema is left to the base class.
        /// </summary>
        public plTeaxDataDataTable(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Private members
        /// <summary>
        /// Runs once per new instance. The column order here differs from the twenty-column tables
        /// after the sixth column, so their ordinals do not line up.
        /// </summary>
        protected void InitMetaData()
        {
            #region Basic table definition
            //  table base name
            this.TableName = "plTeaxData";
            #endregion

            #region Columns definition
            DataColumn col;

            //  plID
            col = new DataColumn("plID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plHeteID
            col = new DataColumn("plHeteID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plEmplID
            col = new DataColumn("plEmplID", typeof(System.String));
            // plEmplID is flagged INTERNALONLY here, whereas the other tables with a plEmplID
            // column leave it unflagged.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plAmEmploymentTeax
            col = new DataColumn("plAmEmploymentTeax", typeof(System.String));
            col.MaxLength = 6;
            // The only column in the file whose flag value joins two flags with bitwise OR, so any
            // reader of "slColumnFlags" meets a combined value here rather than a single flag. The
            // six-character limit matches plAmEmployment in the other tables.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY | slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plWakiID
            col = new DataColumn("plWakiID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plWakiIDCode
            col = new DataColumn("plWakiIDCode", typeof(System.String));
            col.MaxLength = 2;
            this.Columns.Add(col);

            //  plInsuredDays
            col = new DataColumn("plInsuredDays", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plSimpleOrHeavyDuty
            col = new DataColumn("plSimpleOrHeavyDuty", typeof(System.Int16));
            // Flagged INTERNALONLY only in this table. Elsewhere plSimpleOrHeavyDuty has no entry.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plWages
            col = new DataColumn("plWages", typeof(System.Decimal));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plEmployeeCharge
            col = new DataColumn("plEmployeeCharge", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plEmployerCharge
            col = new DataColumn("plEmployerCharge", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plAttribute
            col = new DataColumn("plAttribute", typeof(System.Int16));
            // Trailing Int16 column at ordinal 11, with no flag entry.
            this.Columns.Add(col);

            #endregion

            #region Primary Key definition
            // Key on plID.
            DataColumn[] PK = new DataColumn[1];
            PK[0] = this.Columns["plID"];
            
            this.PrimaryKey = PK;
            #endregion
        }
        #endregion
    }
    #endregion

    #region Data table :: plTeayfeData
    /// <summary>
    /// Matches the twenty-one-column table with plLevel, plus plPatyID, a string column with no
    /// flag and no length limit. plPatyID is inserted before plLevel, so plLevel moves from ordinal
    /// 20 to 21. The second column, plHetfID, is flagged INTERNALONLY.
    /// </summary>
    [Serializable()]
    public class plTeayfeDataDataTable : slDataTable
    {
        #region Public members
        public plTeayfeDataDataTable()
        {
            // Schema built at construction.
            InitMetaData();
        }

        /// <summary>
        /// Schema is left to the base class.
        /// </summary>
        public plTeayfeDataDataTable(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Private members
        /// <summary>
        /// Runs once per new instance. The first nineteen columns follow the same order as the two
        /// similar tables above.
        /// </summary>
        protected void InitMetaData()
        {
            #region Basic table definition
            //  table base name
            this.TableName = "plTeayfeData";
            #endregion

            #region Columns definition
            DataColumn col;

            //  plID
            col = new DataColumn("plID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plHetfID
            col = new DataColumn("plHetfID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plEmplID
            col = new DataColumn("plEmplID", typeof(System.String));
            this.Columns.Add(col);

            //  plAmEmployment
            col = new DataColumn("plAmEmployment", typeof(System.String));
            col.MaxLength = 6;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plWakiID
            col = new DataColumn("plWakiID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plWakiIDCode
            col = new DataColumn("plWakiIDCode", typeof(System.String));
            col.MaxLength = 2;
            this.Columns.Add(col);

            //  plLineKind
            col = new DataColumn("plLineKind", typeof(System.Int16));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plInsuranceClass
            col = new DataColumn("plInsuranceClass", typeof(System.Int16));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plFromDate
            col = new DataColumn("plFromDate", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plToDate
            col = new DataColumn("plToDate", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plJobRel
            col = new DataColumn("plJobRel", typeof(System.String));
            col.MaxLength = 2;
            this.Columns.Add(col);

            //  plInsuredDays
            col = new DataColumn("plInsuredDays", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plSimpleOrHeavyDuty
            col = new DataColumn("plSimpleOrHeavyDuty", typeof(System.Int16));
            this.Columns.Add(col);

            //  plDailyWage
            col = new DataColumn("plDailyWage", typeof(System.Decimal));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plWages
            col = new DataColumn("plWages", typeof(System.Decimal));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plEmployeeCharge
            col = new DataColumn("plEmployeeCharge", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plEmployerCharge
            col = new DataColumn("plEmployerCharge", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plNewlyIInsured
            col = new DataColumn("plNewlyIInsured", typeof(System.Int16));
            this.Columns.Add(col);

            //  plSurname
            col = new DataColumn("plSurname", typeof(System.String));
            col.MaxLength = 30;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plName
            col = new DataColumn("plName", typeof(System.String));
            col.MaxLength = 20;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plPatyID
            col = new DataColumn("plPatyID", typeof(System.String));
            // No MaxLength, so it keeps the default of -1 and accepts strings of any length.
            this.Columns.Add(col);

            //  plLevel
            col = new DataColumn("plLevel", typeof(System.Int16));
            // PLAIN is stored explicitly, as in the twenty-one-column table.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PLAIN;
            this.Columns.Add(col);

            #endregion

            #region Primary Key definition
            // Key on plID.
            DataColumn[] PK = new DataColumn[1];
            PK[0] = this.Columns["plID"];
            
            this.PrimaryKey = PK;
            #endregion
        }
        #endregion
    }
    #endregion

    #region Data table :: plTempHistoric
    /// <summary>
    /// Serializable table of fifteen columns keyed on plID. It holds three string identifiers, two
    /// pairs of Unspecified-mode dates, value columns of four types (Decimal, length-limited
    /// string, string, DateTime), a table-name string, a comment and a user identifier.
    /// </summary>
    [Serializable()]
    public class plTempHistoricDataTable : slDataTable
    {
        #region Public members
        public plTempHistoricDataTable()
        {
            // Schema built at construction.
            InitMetaData();
        }

        /// <summary>
        /// Schema is left to the base class.
        /// </summary>
        public plTempHistoricDataTable(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Private members
        /// <summary>
        /// Runs once per new instance. All five DateTime columns get Unspecified mode before they
        /// are added.
        /// </summary>
        protected void InitMetaData()
        {
            #region Basic table definition
            //  table base name
            this.TableName = "plTempHistoric";
            #endregion

            #region Columns definition
            DataColumn col;

            //  plID
            col = new DataColumn("plID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plFideID
            col = new DataColumn("plFideID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plApenID
            col = new DataColumn("plApenID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plEntityID
            col = new DataColumn("plEntityID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plValidFrom
            col = new DataColumn("plValidFrom", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            // The only DateTime column in the file that also carries a flag; it has both the mode
            // and INTERNALONLY.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plValidTo
            col = new DataColumn("plValidTo", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plKnownFrom
            col = new DataColumn("plKnownFrom", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plKnownTo
            col = new DataColumn("plKnownTo", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plFloatValue
            col = new DataColumn("plFloatValue", typeof(System.Decimal));
            // Stored as System.Decimal, with no precision or scale limit on the column.
            this.Columns.Add(col);

            //  plStringValue
            col = new DataColumn("plStringValue", typeof(System.String));
            col.MaxLength = 255;
            // A 256-character value throws on assignment.
            this.Columns.Add(col);

            //  plGuidValue
            col = new DataColumn("plGuidValue", typeof(System.String));
            // A plain string column with no length limit, so any text is accepted. No format check
            // happens here.
            this.Columns.Add(col);

            //  plGuidTable
            col = new DataColumn("plGuidTable", typeof(System.String));
            col.MaxLength = 50;
            // Limited to 50 characters.
            this.Columns.Add(col);

            //  plDateTimeValue
            col = new DataColumn("plDateTimeValue", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plComment
            col = new DataColumn("plComment", typeof(System.String));
            col.MaxLength = 150;
            // Limited to 150 characters. Longer comments throw rather than being cut short.
            this.Columns.Add(col);

            //  plUserID
            col = new DataColumn("plUserID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            // INTERNALONLY, like the identifier columns at the top of this table.
            this.Columns.Add(col);

            #endregion

            #region Primary Key definition
            DataColumn[] PK = new DataColumn[1];
            PK[0] = this.Columns["plID"];
            
            // Key on plID.
            this.PrimaryKey = PK;
            #endregion
        }
        #endregion
    }
    #endregion

    #region Data table :: plTsmedeData
    /// <summary>
    /// Serializable table of thirty-six columns keyed on plID, the widest in the file. Year and
    /// month are held as short strings, address and name fields have tight length limits, and most
    /// of the columns are Decimal amounts with no precision limit. It ends with three dates, a
    /// currency identifier and plExtraCharges.
    /// </summary>
    [Serializable()]
    public class plTsmedeDataDataTable : slDataTable
    {
        #region Public members
        public plTsmedeDataDataTable()
        {
            // Schema built at construction.
            InitMetaData();
        }

        /// <summary>
        /// Schema is left to the base class.
        /// </summary>
        public plTsmedeDataDataTable(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion

        #region Private members
        /// <summary>
        /// Runs once per new instance. The ordinals run from plID at 0 to plExtraCharges at 35.
        /// </summary>
        protected void InitMetaData()
        {
            #region Basic table definition
            //  table base name
            this.TableName = "plTsmedeData";
            #endregion

            #region Columns definition
            DataColumn col;

            //  plID
            col = new DataColumn("plID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plHetsID
            col = new DataColumn("plHetsID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plForYear
            col = new DataColumn("plForYear", typeof(System.String));
            col.MaxLength = 4;
            // A string of at most 4 characters: four characters fit and five throw. Because the
            // column is a string, nothing checks that the value is numeric.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plForMonth
            col = new DataColumn("plForMonth", typeof(System.String));
            col.MaxLength = 2;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            // Two-character string with no range check; any two characters are accepted.
            this.Columns.Add(col);

            //  plMatchOrMismatch
            col = new DataColumn("plMatchOrMismatch", typeof(System.Int16));
            // Int16 column with no flag entry, like plNegativeAmount.
            this.Columns.Add(col);

            //  plNegativeAmount
            col = new DataColumn("plNegativeAmount", typeof(System.Int16));
            this.Columns.Add(col);

            //  plPostalCode
            col = new DataColumn("plPostalCode", typeof(System.String));
            col.MaxLength = 6;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            // Six-character limit, INDUSTRYSPECIFIC.
            this.Columns.Add(col);

            //  plCityDescr
            col = new DataColumn("plCityDescr", typeof(System.String));
            col.MaxLength = 15;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plAddress
            col = new DataColumn("plAddress", typeof(System.String));
            col.MaxLength = 25;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plCompanyTitle
            col = new DataColumn("plCompanyTitle", typeof(System.String));
            col.MaxLength = 40;
            // Limited to 40 characters, with no flag entry.
            this.Columns.Add(col);

            //  plAME
            col = new DataColumn("plAME", typeof(System.String));
            col.MaxLength = 7;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plEmplID
            col = new DataColumn("plEmplID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            this.Columns.Add(col);

            //  plEmplETAA
            col = new DataColumn("plEmplETAA", typeof(System.String));
            col.MaxLength = 7;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plCityID
            col = new DataColumn("plCityID", typeof(System.String));
            this.Columns.Add(col);

            //  plAMKA
            col = new DataColumn("plAMKA", typeof(System.String));
            col.MaxLength = 11;
            // Limited to 11 characters.
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plSurname
            col = new DataColumn("plSurname", typeof(System.String));
            col.MaxLength = 20;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            // The surname limit here is 20, with 9 for plName and plFatherName, which is shorter
            // than the 30 and 20 used in the employment-line tables. A 25-character surname fits
            // there but throws here.
            this.Columns.Add(col);

            //  plName
            col = new DataColumn("plName", typeof(System.String));
            col.MaxLength = 9;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plFatherName
            col = new DataColumn("plFatherName", typeof(System.String));
            col.MaxLength = 9;
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plSalary
            col = new DataColumn("plSalary", typeof(System.Decimal));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            this.Columns.Add(col);

            //  plmPensionPersonal
            col = new DataColumn("plmPensionPersonal", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plmPensionEmployer
            col = new DataColumn("plmPensionEmployer", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plSpecialIncrease
            col = new DataColumn("plSpecialIncrease", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plSupplementaryPers
            col = new DataColumn("plSupplementaryPers", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plSupplementaryEmple
            col = new DataColumn("plSupplementaryEmple", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plOneoff
            col = new DataColumn("plOneoff", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plKytPersonal
            col = new DataColumn("plKytPersonal", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plKytEmployer
            col = new DataColumn("plKytEmployer", typeof(System.Decimal));
            this.Columns.Add(col);

            //  plTotalPayment
            col = new DataColumn("plTotalPayment", typeof(System.Decimal));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INDUSTRYSPECIFIC;
            // A stored value like any other column. No Expression is set, so nothing in the schema
            // derives it from the other amounts.
            this.Columns.Add(col);

            //  plPaymentDate
            col = new DataColumn("plPaymentDate", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plWakiID
            col = new DataColumn("plWakiID", typeof(System.String));
            // Left unflagged here, whereas every other table in the file flags plWakiID
            // INTERNALONLY.
            this.Columns.Add(col);

            //  plWakiIDCode
            col = new DataColumn("plWakiIDCode", typeof(System.String));
            col.MaxLength = 2;
            this.Columns.Add(col);

            //  plPaymentArea
            col = new DataColumn("plPaymentArea", typeof(System.Int16));
            this.Columns.Add(col);

            //  plFromDate
            col = new DataColumn("plFromDate", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            // Both range dates use Unspecified mode, like plPaymentDate above.
            this.Columns.Add(col);

            //  plToDate
            col = new DataColumn("plToDate", typeof(System.DateTime));
            col.DateTimeMode = DataSetDateTime.Unspecified;
            this.Columns.Add(col);

            //  plCurrID
            col = new DataColumn("plCurrID", typeof(System.String));
            col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.INTERNALONLY;
            // INTERNALONLY, with no length limit.
            this.Columns.Add(col);

            //  plExtraCharges
            col = new DataColumn("plExtraCharges", typeof(System.Decimal));
            this.Columns.Add(col);

            #endregion

            #region Primary Key definition
            // Key on plID: no nulls and no duplicates, with the same exceptions as in the other
            // tables.
            DataColumn[] PK = new DataColumn[1];
            PK[0] = this.Columns["plID"];
            
            this.PrimaryKey = PK;
            #endregion
        }
        #endregion
    }
    #endregion
}
