#pragma warning disable 1591

namespace Britetor.Data.Structure {
    
    
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plHeaderTaisitDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Only this constructor builds the schema, so a new instance already has its name, all
        /// twelve columns and its primary key in place before any row is added.
        /// </summary>
        public plHeaderTaisitDataTable() {
            // InitMetaData is protected but not virtual, so this call runs the method declared in
            // this class even when the instance belongs to a derived class that hides it with new.
            this.InitMetaData();
        }
        
        /// <summary>
        /// This is the deserialization path. It does not call InitMetaData and adds no columns, so
        /// an instance built here has only the schema that base(info, context) restores from the
        /// serialized data.
        /// </summary>
        public plHeaderTaisitDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The schema is built in a fixed sequence: name, then columns, then key. Each column's
        /// ordinal equals its place in that sequence, for example plID is 0 and plRevNum is 11, so
        /// code that reads by index depends on this order. Calling the method again on the same
        /// instance throws DuplicateNameException when plID is added a second time.
        /// </summary>
        protected void InitMetaData() {
            base.TableName = "plHeaderTaisit";
            // One variable is reused for every column. Each assignment creates a new DataColumn,
            // and the properties set between its creation and Columns.Add apply only to that
            // column.
            global::System.Data.DataColumn column;
			
			column = new global::System.Data.DataColumn("plID", typeof(string));
			// The flag value goes into the column's ExtendedProperties under the exact key
			// slColumnFlags, so any lookup must use the same key. A column added without this line
			// simply has no entry under that key.
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCompID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCmpsID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plAmEmployer", typeof(string));
			// MaxLength limits string values: a seven-character value is accepted, while assigning
			// an eight-character one throws ArgumentException. String columns without this setting
			// keep the default of -1, meaning no limit, as plID does.
			column.MaxLength = 7;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plDebtorCode", typeof(string));
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForYear", typeof(string));
			// The year text allows at most four characters and the month text, set below, at most
			// two. A five-character year or a three-character month is therefore rejected on
			// assignment, not truncated.
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForMonth", typeof(string));
			column.MaxLength = 2;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			// This column is typed short, not bool. A set value reads back as a boxed Int16, so
			// unboxing it directly as int or bool throws InvalidCastException.
			column = new global::System.Data.DataColumn("plExportedToFile", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plIsModifiedByUser", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			// plWakiIDCode and plPatyID are the only columns in this table added without a
			// slColumnFlags entry. Every other column is marked ReadOnly.
			column = new global::System.Data.DataColumn("plWakiIDCode", typeof(string));
			column.MaxLength = 2;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plPatyID", typeof(string));
			base.Columns.Add(column);
			
			// plRevNum is the only int column here. Reading it gives a boxed Int32, or DBNull if
			// it was never set.
			column = new global::System.Data.DataColumn("plRevNum", typeof(int));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			// The key is set after all the columns exist because Columns["plID"] returns null for
			// a name not yet added. Setting it puts a unique constraint on plID and disallows
			// null, so a row whose plID is null or already present throws. An empty string is a
			// valid key, but only once.
			this.PrimaryKey = new global::System.Data.DataColumn[] {
                        base.Columns["plID"]};
			
        }
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plHeaderTayfeDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// This constructor runs the same way as the others. Here InitMetaData adds the twelve
        /// columns of plHeaderTaisit, unchanged and in the same order, and then five more, for
        /// seventeen in all.
        /// </summary>
        public plHeaderTayfeDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// This constructor only forwards to the base for deserialization. InitMetaData is not run,
        /// so no column is added here.
        /// </summary>
        public plHeaderTayfeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Ordinals 0 to 11 match plHeaderTaisit column for column, so index-based reads written
        /// for that table reach the same fields here. The five extra columns take ordinals 12 to
        /// 16.
        /// </summary>
        protected void InitMetaData() {
            base.TableName = "plHeaderTayfe";
            global::System.Data.DataColumn column;
			
			column = new global::System.Data.DataColumn("plID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCompID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCmpsID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plAmEmployer", typeof(string));
			column.MaxLength = 7;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plDebtorCode", typeof(string));
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForYear", typeof(string));
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForMonth", typeof(string));
			column.MaxLength = 2;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plExportedToFile", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plIsModifiedByUser", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plWakiIDCode", typeof(string));
			column.MaxLength = 2;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plPatyID", typeof(string));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plRevNum", typeof(int));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plEmployeeCharge", typeof(decimal));
			// From here on, columns get the StoreHere flag instead of ReadOnly. These five are the
			// only StoreHere columns in the table, while the first twelve repeat the flagging of
			// plHeaderTaisit.
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plEmployerCharge", typeof(decimal));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			// plInsuredDays is decimal rather than an integer type, so fractional values are kept
			// exactly as assigned and read back as boxed decimals.
			column = new global::System.Data.DataColumn("plInsuredDays", typeof(decimal));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			// plLineKind is the only short column among the five StoreHere columns; the other four
			// are decimal.
			column = new global::System.Data.DataColumn("plLineKind", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plWages", typeof(decimal));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			// The key covers plID alone, so two rows identical in every other column are still
			// accepted as long as their plID values differ.
			this.PrimaryKey = new global::System.Data.DataColumn[] {
                        base.Columns["plID"]};
			
        }
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plHeaderTeaxDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// This table is a narrower header: ten columns, each flagged ReadOnly, with no column left
        /// unflagged.
        /// </summary>
        public plHeaderTeaxDataTable() {
            this.InitMetaData();
        }
        
        public plHeaderTeaxDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The column order differs from plHeaderTaisit. plExportedToFile sits at ordinal 4, before
        /// year and month, and plDebtorCode follows them at ordinal 7. Index-based access therefore
        /// cannot be shared with the other header tables; only access by name can.
        /// </summary>
        protected void InitMetaData() {
            base.TableName = "plHeaderTeax";
            global::System.Data.DataColumn column;
			
			column = new global::System.Data.DataColumn("plID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCompID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCmpsID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			// The employer column here is named plAmTeaxEmployer. A lookup of
			// Columns["plAmEmployer"], the name used by the other header tables, returns null for
			// this table. The seven-character limit stays the same.
			column = new global::System.Data.DataColumn("plAmTeaxEmployer", typeof(string));
			column.MaxLength = 7;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plExportedToFile", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForYear", typeof(string));
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForMonth", typeof(string));
			column.MaxLength = 2;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plDebtorCode", typeof(string));
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plIsModifiedByUser", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plRevNum", typeof(int));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			// plID is the key here as well. This table has no plWakiIDCode or plPatyID column, so
			// name lookups for them also return null.
			this.PrimaryKey = new global::System.Data.DataColumn[] {
                        base.Columns["plID"]};
			
        }
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plHeaderTeayfeDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// This table has eighteen columns: the eleven leading columns of plHeaderTaisit, an extra
        /// ReadOnly plIsTeax, plRevNum, and the same five StoreHere columns as plHeaderTayfe.
        /// </summary>
        public plHeaderTeayfeDataTable() {
            this.InitMetaData();
        }
        
        public plHeaderTeayfeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Ordinals match plHeaderTaisit only up to plPatyID at 10. plIsTeax takes 11 and pushes
        /// plRevNum to 12. The StoreHere columns then follow as plWages, plEmployeeCharge,
        /// plEmployerCharge, plLineKind, plInsuredDays, which is not the order used in
        /// plHeaderTayfe.
        /// </summary>
        protected void InitMetaData() {
            base.TableName = "plHeaderTeayfe";
            global::System.Data.DataColumn column;
			
			column = new global::System.Data.DataColumn("plID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCompID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCmpsID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plAmEmployer", typeof(string));
			column.MaxLength = 7;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plDebtorCode", typeof(string));
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForYear", typeof(string));
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForMonth", typeof(string));
			column.MaxLength = 2;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plExportedToFile", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plIsModifiedByUser", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plWakiIDCode", typeof(string));
			column.MaxLength = 2;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plPatyID", typeof(string));
			base.Columns.Add(column);
			
			// plIsTeax is a short column with the ReadOnly flag. It reads back as a boxed Int16,
			// or DBNull for a row where it was never set.
			column = new global::System.Data.DataColumn("plIsTeax", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plRevNum", typeof(int));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			// The StoreHere columns start here, after plRevNum, so they occupy ordinals 13 to 17.
			column = new global::System.Data.DataColumn("plWages", typeof(decimal));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plEmployeeCharge", typeof(decimal));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plEmployerCharge", typeof(decimal));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plLineKind", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plInsuredDays", typeof(decimal));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			// As in the other tables, only plID forms the key and carries the unique, non-null
			// rule.
			this.PrimaryKey = new global::System.Data.DataColumn[] {
                        base.Columns["plID"]};
			
        }
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plHeaderTsmedeDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// This table has thirty-seven columns. It mixes the shared identifying columns with
        /// address text, many decimal amounts, three DateTime columns and bookkeeping flags.
        /// </summary>
        public plHeaderTsmedeDataTable() {
            this.InitMetaData();
        }
        
        public plHeaderTsmedeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Only nine of the thirty-seven columns get a flag entry, all ReadOnly: plID, plCompID,
        /// plCmpsID, plForYear, plForMonth, plExportedToFile, plCurrID, plIsModifiedByUser and
        /// plRevNum. Every amount and date column is left without one.
        /// </summary>
        protected void InitMetaData() {
            base.TableName = "plHeaderTsmede";
            global::System.Data.DataColumn column;
			
			column = new global::System.Data.DataColumn("plID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCompID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCmpsID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForYear", typeof(string));
			column.MaxLength = 4;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plForMonth", typeof(string));
			column.MaxLength = 2;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			// plMatchOrMismatch is the first unflagged column. It is typed short, so it reads back
			// as a boxed Int16.
			column = new global::System.Data.DataColumn("plMatchOrMismatch", typeof(short));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plPostalCode", typeof(string));
			// The text columns carry explicit limits: postal code 6, city description 15, address
			// 25, company title 40, plAME 7. For example, a 26-character address throws on
			// assignment, while plCityID, set below, has no limit.
			column.MaxLength = 6;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCityDescr", typeof(string));
			column.MaxLength = 15;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plAddress", typeof(string));
			column.MaxLength = 25;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCompanyTitle", typeof(string));
			column.MaxLength = 40;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plAME", typeof(string));
			column.MaxLength = 7;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCityID", typeof(string));
			base.Columns.Add(column);
			
			// The decimal columns from here to plTotalPayment are independent. No Expression or
			// constraint ties plTotalPayment to the others, so any total must be kept consistent
			// by the code that fills the row.
			column = new global::System.Data.DataColumn("plSalary", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plmPensionPersonal", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plmPensionEmployer", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plSpecialIncrease", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plSupplementaryPers", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plSupplementaryEmple", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plOneoff", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plKytPersonal", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plKytEmployer", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plmPensionAdd", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plSupplementaryAdd", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plSpecialIncreaseAdd", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plOneOffAdd", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plKytAdd", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plTotalPayment", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plPaymentDate", typeof(global::System.DateTime));
			// DateTimeMode is set to Unspecified instead of the default UnspecifiedLocal, which
			// affects how these values are serialized. It is set before rows exist because
			// changing the mode is restricted once the table holds rows. plFromDate and plToDate
			// below get the same setting.
			column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
			base.Columns.Add(column);
			
			// plPaymentArea is typed short, like plMatchOrMismatch, and has no flag.
			column = new global::System.Data.DataColumn("plPaymentArea", typeof(short));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plFromDate", typeof(global::System.DateTime));
			column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plToDate", typeof(global::System.DateTime));
			column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
			base.Columns.Add(column);
			
			// plExportedToFile, plCurrID, plIsModifiedByUser and plRevNum at the end are
			// ReadOnly-flagged. plExtraCharges and plExtraChargesAdd, which sit among them, have
			// no flag.
			column = new global::System.Data.DataColumn("plExportedToFile", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCurrID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plIsModifiedByUser", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plExtraCharges", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plExtraChargesAdd", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plRevNum", typeof(int));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			// The key is plID alone. It has no MaxLength, so its only limits are the unique and
			// non-null rules that the key adds.
			this.PrimaryKey = new global::System.Data.DataColumn[] {
                        base.Columns["plID"]};
			
        }
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plHEdoepapDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// This table has eleven columns, four of them ReadOnly-flagged: plID, plCompID, plPeriID
        /// and plRevNum. The rest have no flag entry.
        /// </summary>
        public plHEdoepapDataTable() {
            this.InitMetaData();
        }
        
        public plHEdoepapDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Unlike the plHeader tables, this one has no year, month or plCmpsID columns; plPeriID
        /// takes ordinal 2. plRevNum comes at ordinal 4, ahead of the amount columns.
        /// </summary>
        protected void InitMetaData() {
            base.TableName = "plHEdoepap";
            global::System.Data.DataColumn column;
			
			column = new global::System.Data.DataColumn("plID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCompID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plPeriID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			// plExportedToFile has no flag entry here. A slColumnFlags lookup on this column finds
			// nothing in this table, while the plHeader tables return ReadOnly for the same name.
			column = new global::System.Data.DataColumn("plExportedToFile", typeof(short));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plRevNum", typeof(int));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plCurrID", typeof(string));
			base.Columns.Add(column);
			
			// The salary, day and charge columns are unflagged decimals. plInsuredDays has the
			// same decimal type as in plHeaderTayfe, so readers get the same value type from both
			// tables.
			column = new global::System.Data.DataColumn("plTotalSalary", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plInsuredDays", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plEmployerCharge", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plEmployeeCharge", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plPatyID", typeof(string));
			base.Columns.Add(column);
			// The key is plID alone, as in the other six tables, so adding a duplicate plID here
			// also throws.
			this.PrimaryKey = new global::System.Data.DataColumn[] {
                        base.Columns["plID"]};
			
        }
    }
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.Serializable()]
    public class plHistoricDataTable : global::DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// This table has twenty-five columns keyed by plID: six ReadOnly-flagged, ten
        /// StoreHere-flagged and nine with no flag entry.
        /// </summary>
        public plHistoricDataTable() {
            this.InitMetaData();
        }
        
        public plHistoricDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// There are five DateTime columns, all with DateTimeMode Unspecified. No constraint
        /// compares any two of them, so, for example, a plValidTo earlier than plValidFrom is
        /// accepted.
        /// </summary>
        protected void InitMetaData() {
            base.TableName = "plHistoric";
            global::System.Data.DataColumn column;
			
			column = new global::System.Data.DataColumn("plID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plFideID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plApenID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plEntityID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			// plValidFrom is the only DateTime column flagged ReadOnly. plValidTo, plKnownFrom,
			// plKnownTo and plDateTimeValue have no flag.
			column = new global::System.Data.DataColumn("plValidFrom", typeof(global::System.DateTime));
			column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plValidTo", typeof(global::System.DateTime));
			column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plKnownFrom", typeof(global::System.DateTime));
			column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plKnownTo", typeof(global::System.DateTime));
			column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
			base.Columns.Add(column);
			
			// Several typed value columns follow: decimal, string up to 255 characters, unlimited
			// string, string up to 50, and DateTime. The schema does not require any particular
			// one to be filled, so a row may leave them all DBNull.
			column = new global::System.Data.DataColumn("plFloatValue", typeof(decimal));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plStringValue", typeof(string));
			column.MaxLength = 255;
			base.Columns.Add(column);
			
			// plGuidValue is typed string, not Guid, and has no MaxLength. It reads back as text,
			// so comparing it with a Guid needs a conversion first.
			column = new global::System.Data.DataColumn("plGuidValue", typeof(string));
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plGuidTable", typeof(string));
			column.MaxLength = 50;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plDateTimeValue", typeof(global::System.DateTime));
			column.DateTimeMode = global::System.Data.DataSetDateTime.Unspecified;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plComment", typeof(string));
			// plComment is capped at 150 characters, so a 151-character comment throws
			// ArgumentException on assignment.
			column.MaxLength = 150;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plUserID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
			base.Columns.Add(column);
			
			// Every column from here to the end is StoreHere-flagged. plReadOnly is flagged
			// StoreHere, not ReadOnly, because a column's name has no bearing on the flag stored
			// for it.
			column = new global::System.Data.DataColumn("plPgrpID", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plEditorType", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plFideDataType", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plReadOnly", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plMandatory", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			// plEditorDescr and plFideCode are unlimited strings. Every other StoreHere column in
			// this block except plPgrpID is typed short.
			column = new global::System.Data.DataColumn("plEditorDescr", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plTemporary", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plFideCode", typeof(string));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plHasChangedEvent", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			
			column = new global::System.Data.DataColumn("plErrorType", typeof(short));
			column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.StoreHere;
			base.Columns.Add(column);
			// The key is plID alone; plFideID, plApenID and plEntityID are not part of it, so
			// several rows may share them as long as plID differs.
			this.PrimaryKey = new global::System.Data.DataColumn[] {
                        base.Columns["plID"]};
			
        }
    }
}

#pragma warning restore 1591
