/*
 * Builds ten ADO.NET table schemas in code, each a subclass of slDataTable that defines its
 * columns itself. A new instance runs InitMetaData from its parameterless constructor. That method
 * names the table, adds typed columns one at a time, sets string length limits and date handling,
 * and tags many columns with an slColumnFlags extended property. It then makes plID the only
 * column of the real primary key. The serialization constructor skips InitMetaData and passes the
 * incoming data to the base constructor. The classes share no state, and each instance owns its
 * own column set.
 */
namespace Britetor.Data.Structure
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using DalreTix.Base.DataObjects;
    using DalreTix.Base.DbUtils;
    
    
    /// <summary>
    /// Schema named vlEmployeeInfo with seventeen columns, all strings except the two DateTime
    /// columns plHireDate and plRetireDate. Thirteen of the columns carry the slColumnFlags
    /// primary-key tag, but the ADO.NET key is plID alone.
    /// </summary>
    [Serializable()]
	public class vlEmployeeInfoDataTable : slDataTable
	{
		/// <summary>
		/// Only this constructor builds the schema, so a table made here has every column and the
		/// plID key in place before any row is added.
		/// </summary>
		public vlEmployeeInfoDataTable()
		{
			this.InitMetaData();
		}

		/// <summary>
		/// Runs when a serialized table is read back. It does not call InitMetaData, so the columns
		/// are whatever the base constructor restores from info. If the columns were already
		/// restored, running InitMetaData as well would add plID a second time, and Columns.Add
		/// throws DuplicateNameException on a repeated name.
		/// </summary>
		public vlEmployeeInfoDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// Must run once on an empty column collection, because a second call re-adds the same
		/// names and fails. The order of the Add calls fixes the column ordinals: plID is ordinal 0
		/// and plSurname is ordinal 16.
		/// </summary>
		protected void InitMetaData()
		{
            // TableName is the name the table goes by in a DataSet and when serialized. A DataSet
            // rejects a second table with the same name and namespace.
            this.TableName = "vlEmployeeInfo";

            DataColumn column = new DataColumn("plID", typeof(string));
            // The slColumnFlags entry is only stored in the column's ExtendedProperties bag.
            // ADO.NET itself attaches no behaviour to it, so it neither forces uniqueness nor
            // forbids DBNull.
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCmpsID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompanyCode", typeof(string));
            // MaxLength 50 means that assigning a 51-character string to this column in a row
            // throws ArgumentException rather than truncating. Columns left without MaxLength,
            // such as plID and plCmpsID, keep the default of -1, which means no limit.
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompanyTitle", typeof(string));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plElemID", typeof(string));
            Columns.Add(column);

            column = new DataColumn("plEmcaCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plEmcaID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plEmcaName", typeof(string));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plEmplID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plFatherName", typeof(string));
            column.MaxLength = 50;
            Columns.Add(column);

            column = new DataColumn("plHireDate", typeof(DateTime));
            // With Unspecified, a stored value keeps its clock reading and has
            // DateTimeKind.Unspecified. A midnight hire date serialized on one machine therefore
            // reads back as midnight elsewhere instead of being shifted by a time-zone offset.
            column.DateTimeMode = DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plName", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plPersID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // At 20 characters this is the tightest string limit in the table, and it has no
            // primary-key tag.
            column = new DataColumn("plRegistrationNumber", typeof(string));
            column.MaxLength = 20;
            Columns.Add(column);

            column = new DataColumn("plRetireDate", typeof(DateTime));
            // AllowDBNull keeps its default of true, so a row can leave the retire date empty.
            // Readers must test for DBNull before casting to DateTime, or the cast throws
            // InvalidCastException.
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            column = new DataColumn("plSurname", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // Putting plID in PrimaryKey sets Unique and disallows DBNull for that column. Adding
            // a second row with the same plID raises ConstraintException, and adding a row whose
            // plID is null raises NoNullAllowedException. Rows.Find looks rows up by this one
            // value, while the other tagged columns may repeat or be null.
            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;


		}
	}    
    
    /// <summary>
    /// Schema named vlExportE3Params with twenty-six columns. They cover ID-list strings of up to
    /// 4000 characters, a hire-date range, code filter strings, file and path columns, user and
    /// site strings, and several short-valued columns. Only one row shape is defined; the table
    /// does not limit how many rows it holds.
    /// </summary>
    [Serializable()]
	public class vlExportE3ParamsDataTable : slDataTable
	{
		/// <summary>
		/// As in every class here, only the parameterless constructor builds the columns.
		/// </summary>
		public vlExportE3ParamsDataTable()
		{
			this.InitMetaData();
		}

		/// <summary>
		/// Does not build columns itself; the serialized info passed to the base constructor is the
		/// only source of the schema on this path.
		/// </summary>
		public vlExportE3ParamsDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// Adds the columns in a fixed order, so ordinals stay stable for code that reads by index:
		/// plID is 0 and plUploadFile is 25.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlExportE3Params";

            // No MaxLength is set on plID, so key strings of any length are accepted.
            DataColumn column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // At 50 characters, plCompsIDs is much tighter than the 4000 allowed for
            // plCompSitesIDs. A longer list here fails with ArgumentException when set on a row.
            column = new DataColumn("plCompsIDs", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompSitesIDs", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // The From and To hire dates are separate columns with no constraint between them. A
            // row may hold a From date after its To date, or leave either one as DBNull.
            column = new DataColumn("plFromDateOfHire", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            column = new DataColumn("plToDateOfHire", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            column = new DataColumn("plEmploymentModelIDs", typeof(string));
            column.MaxLength = 4000;
            Columns.Add(column);

            column = new DataColumn("plSpecialtyIDs", typeof(string));
            column.MaxLength = 2000;
            Columns.Add(column);

            // An exact filter and its From/To pair are three independent columns, each capped at
            // 25 characters. All three can be set on one row, and the table does not compare From
            // with To.
            column = new DataColumn("plEmploymentCodeFlt", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plEmploymentCodeFltFrom", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plEmploymentCodeFltTo", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFlt", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFltFrom", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFltTo", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            // Spelled with a capital P, unlike its neighbours. Columns["plpathFile"] still finds
            // it, because DataColumnCollection falls back to a case-insensitive match when no
            // exact match exists, but code that compares names with string equality will not.
            column = new DataColumn("PlpathFile", typeof(string));
            column.MaxLength = 250;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // Stored as short, not bool. The boxed value must be unboxed as short, so
            // (int)row["plActive"] throws InvalidCastException while
            // Convert.ToInt32(row["plActive"]) works.
            column = new DataColumn("plActive", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // A byte array column with no length limit; the table places no rule on the bytes it
            // holds.
            column = new DataColumn("plEmplIDs", typeof(byte[]));
            Columns.Add(column);

            column = new DataColumn("plFile", typeof(string));
            column.MaxLength = 255;
            Columns.Add(column);

            column = new DataColumn("plExportType", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plUserName", typeof(string));
            column.MaxLength = 100;
            Columns.Add(column);

            // A plain string column limited to 100 characters with no extended property, handled
            // like any other value in the row.
            column = new DataColumn("plPassword", typeof(string));
            column.MaxLength = 100;
            Columns.Add(column);

            column = new DataColumn("plSite", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            column = new DataColumn("plUserID", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            column = new DataColumn("plWrpsID", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            column = new DataColumn("plExecution", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            column = new DataColumn("plExecutionTime", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            // A short column without a primary-key tag; DBNull is allowed, as for every column
            // here except plID.
            column = new DataColumn("plUploadFile", typeof(short));
            Columns.Add(column);

            // As in the other tables, plID is the only column of the enforced key, even though
            // five other columns carry the primary-key tag.
            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;


		}
	}    
    
    /// <summary>
    /// Schema named vlExportE4Params with twenty-five columns. It shares the ID-list, hire-date,
    /// filter, path, plActive, plExportType and plEmplIDs columns with vlExportE3Params. It adds
    /// plDateHistoricalData, plActivity, a plFdate/plTDate pair, short-valued change columns,
    /// plSepeComm and plComments. It has none of the file, user, site and execution columns.
    /// </summary>
    [Serializable()]
	public class vlExportE4ParamsDataTable : slDataTable
	{
		public vlExportE4ParamsDataTable()
		{
			this.InitMetaData();
		}

		public vlExportE4ParamsDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// The order of the Add calls sets the ordinals: plID is 0, plDateHistoricalData is 3 and
		/// plEmplIDs is 24.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlExportE4Params";

            DataColumn column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompsIDs", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompSitesIDs", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // Another Unspecified DateTime column. Like the other date columns it may be DBNull,
            // since no key or AllowDBNull setting applies to it.
            column = new DataColumn("plDateHistoricalData", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            column = new DataColumn("plFromDateOfHire", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            column = new DataColumn("plToDateOfHire", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            // Capped at 50 characters and untagged, so it can repeat freely across rows.
            column = new DataColumn("plActivity", typeof(string));
            column.MaxLength = 50;
            Columns.Add(column);

            column = new DataColumn("plEmploymentModelIDs", typeof(string));
            column.MaxLength = 4000;
            Columns.Add(column);

            column = new DataColumn("plSpecialtyIDs", typeof(string));
            column.MaxLength = 2000;
            Columns.Add(column);

            column = new DataColumn("plEmploymentCodeFlt", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plEmploymentCodeFltFrom", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plEmploymentCodeFltTo", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFlt", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFltFrom", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFltTo", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("PlpathFile", typeof(string));
            column.MaxLength = 250;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // plFdate and plTDate differ in the case of their second letter group, and both are
            // found by a case-insensitive lookup. No rule ties their values together.
            column = new DataColumn("plFdate", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            column = new DataColumn("plTDate", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            // Both change columns are short rather than bool, so the same unboxing rule as for
            // plActive applies when reading them.
            column = new DataColumn("plChangedSalary", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plChangedEmplModel", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plActive", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plSepeComm", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plExportType", typeof(short));
            Columns.Add(column);

            // Capped at 200 characters; longer text throws ArgumentException on assignment instead
            // of being cut.
            column = new DataColumn("plComments", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            column = new DataColumn("plEmplIDs", typeof(byte[]));
            Columns.Add(column);

            // The key is plID alone, so the rows may share every other value, including the tagged
            // PlpathFile and plActive.
            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;
		}
	}
    
    
    /// <summary>
    /// Schema named vlExportE8Params with twenty columns. It reuses the ID-list, filter and path
    /// columns of the E3 and E4 tables and adds plPeriID, a plFromDate/plToDate pair, a second byte
    /// array column plIDs and plUploadFile.
    /// </summary>
    [Serializable()]
	public class vlExportE8ParamsDataTable : slDataTable
	{
		/// <summary>
		/// Builds the full column set; a table made through the serialization constructor has only
		/// what the base restores.
		/// </summary>
		public vlExportE8ParamsDataTable()
		{
			this.InitMetaData();
		}

		public vlExportE8ParamsDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// plID is ordinal 0 and plUploadFile is ordinal 19.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlExportE8Params";

            DataColumn column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompsIDs", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompSitesIDs", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plEmploymentModelIDs", typeof(string));
            column.MaxLength = 4000;
            Columns.Add(column);

            column = new DataColumn("plSpecialtyIDs", typeof(string));
            column.MaxLength = 2000;
            Columns.Add(column);

            column = new DataColumn("plEmploymentCodeFlt", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plEmploymentCodeFltFrom", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plEmploymentCodeFltTo", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFlt", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFltFrom", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("plPersonCodeFltTo", typeof(string));
            column.MaxLength = 25;
            Columns.Add(column);

            column = new DataColumn("PlpathFile", typeof(string));
            column.MaxLength = 250;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plEmplIDs", typeof(byte[]));
            Columns.Add(column);

            // An untagged string with no MaxLength, unlike the 50-character ID columns.
            column = new DataColumn("plPeriID", typeof(string));
            Columns.Add(column);

            column = new DataColumn("plFromDate", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            column = new DataColumn("plToDate", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            // plIDs sits beside plEmplIDs as a second independent byte array. Neither has a length
            // limit, and the table treats both as opaque bytes.
            column = new DataColumn("plIDs", typeof(byte[]));
            Columns.Add(column);

            column = new DataColumn("plUploadFile", typeof(short));
            Columns.Add(column);

            // Setting PrimaryKey also lets Rows.Find(value) locate a row by its plID.
            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;
		}
	} 
    
    /// <summary>
    /// Schema named vlExportTEAX with four string columns. All four carry the primary-key tag, but
    /// only plID is enforced.
    /// </summary>
    [Serializable()]
	public class vlExportTEAXDataTable : slDataTable
	{
		public vlExportTEAXDataTable()
		{
			this.InitMetaData();
		}

		public vlExportTEAXDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// plCmpSites allows 4000 characters and plPath 250; exceeding either limit throws
		/// ArgumentException when a row value is set.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlExportTEAX";

            DataColumn column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCmpID", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCmpSites", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plPath", typeof(string));
            column.MaxLength = 250;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;
		}
	}    
    
    /// <summary>
    /// Schema named vlExportTEAYFE with the four TEAX columns plus plHeaderID, plSubDate and
    /// plIsTeax. All seven columns carry the primary-key tag, while ADO.NET enforces only plID.
    /// </summary>
    [Serializable()]
	public class vlExportTEAYFEDataTable : slDataTable
	{
		public vlExportTEAYFEDataTable()
		{
			this.InitMetaData();
		}

		public vlExportTEAYFEDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// plHeaderID is ordinal 4, plSubDate 5 and plIsTeax 6.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlExportTEAYFE";

            DataColumn column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCmpID", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCmpSites", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plPath", typeof(string));
            column.MaxLength = 250;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plHeaderID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plSubDate", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // Stored as short, so read it with a short unbox or Convert rather than as bool or
            // int.
            column = new DataColumn("plIsTeax", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;
		}
	}     
    
	/// <summary>
	/// The table is named vlFieldDefAppEntity, which differs from the class name. Code that fetches
	/// it from a DataSet by name must use that TableName string.
	/// </summary>
	[Serializable()]
	public class vlFielDefAppEntityDataTable : slDataTable
	{
		public vlFielDefAppEntityDataTable()
		{
			this.InitMetaData();
		}

		public vlFielDefAppEntityDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// Three string columns with no length limits. Only plID is tagged and keyed, so plFideID
		/// and plApenID may repeat and may be DBNull.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlFieldDefAppEntity";

            DataColumn column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plFideID", typeof(string));
            Columns.Add(column);

            column = new DataColumn("plApenID", typeof(string));
            Columns.Add(column);

            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;
		}
	} 
    
    
	/// <summary>
	/// Schema named vlGetBankDataInfoExportParams with six columns. Here plCmpsID is capped at 4000
	/// characters, whereas the column of the same name in vlEmployeeInfo has no limit. Each table
	/// sets its own limits.
	/// </summary>
	[Serializable()]
	public class vlGetBankDataInfoExportParamsDataTable : slDataTable
	{
		public vlGetBankDataInfoExportParamsDataTable()
		{
			this.InitMetaData();
		}

		public vlGetBankDataInfoExportParamsDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// Five of the six columns carry the primary-key tag; plFromMasterSBankAccnt is the only
		/// untagged one.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlGetBankDataInfoExportParams";

            DataColumn column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompID", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCmpsID", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plBankID", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // A short column beside its string counterpart plFromMasterSBankAccntID. The schema
            // does not link the two, so either can be set without the other.
            column = new DataColumn("plFromMasterSBankAccnt", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plFromMasterSBankAccntID", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;
		}
	} 
    
    
    /// <summary>
    /// Schema named vlImportOsykWiz with eight columns, all untagged except plID.
    /// </summary>
    [Serializable()]
	public class vlImportOsykWizDataTable : slDataTable
	{
		public vlImportOsykWizDataTable()
		{
			this.InitMetaData();
		}

		public vlImportOsykWizDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// plExecution is added before plID, so ordinal 0 here is plExecution, not plID. Code that
		/// reads this table by index must not assume the key comes first.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlImportOsykWiz";

            DataColumn column = new DataColumn("plExecution", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // plFromInternet and plFromLocal are independent short columns. Nothing in the schema
            // stops both from being set, or both from being DBNull, on one row.
            column = new DataColumn("plFromInternet", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plFromLocal", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plLocalPath", typeof(string));
            column.MaxLength = 255;
            Columns.Add(column);

            column = new DataColumn("plUserID", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            column = new DataColumn("plWrpsID", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            column = new DataColumn("plExecutionTime", typeof(string));
            column.MaxLength = 200;
            Columns.Add(column);

            // The key is still plID, even though it sits at ordinal 1.
            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;
		}
	}
    
    
    /// <summary>
    /// Schema named vlJL10CalcParams with thirteen columns, including a payment-date range, a
    /// company list of up to 4000 characters, a year string, a byte array of IDs and four
    /// short-valued columns.
    /// </summary>
    [Serializable()]
	public class vlJL10CalcParamsDataTable : slDataTable
	{
		public vlJL10CalcParamsDataTable()
		{
			this.InitMetaData();
		}

		public vlJL10CalcParamsDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
    
		/// <summary>
		/// plPaymDateTo is added before plPaymDateFrom, so the To date has ordinal 1 and the From
		/// date ordinal 4.
		/// </summary>
		protected void InitMetaData()
		{
            this.TableName = "vlJL10CalcParams";

            DataColumn column = new DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plPaymDateTo", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            // Tagged as a primary-key column but with no MaxLength and no enforced uniqueness.
            column = new DataColumn("plUserID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plCompanies", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plPaymDateFrom", typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            Columns.Add(column);

            column = new DataColumn("plDelExported", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            // Unlike plEmplIDs, which holds bytes, plDelIDs is a plain string with no length
            // limit.
            column = new DataColumn("plDelIDs", typeof(string));
            Columns.Add(column);

            column = new DataColumn("plEmplIDs", typeof(byte[]));
            Columns.Add(column);

            // MaxLength 4 accepts a four-digit year string such as "1999"; a fifth character
            // throws ArgumentException when the row value is set.
            column = new DataColumn("plYear", typeof(string));
            column.MaxLength = 4;
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
            Columns.Add(column);

            column = new DataColumn("plPeriID", typeof(string));
            Columns.Add(column);

            // The three trailing columns are short values with no tag and no default value, so a
            // new row holds DBNull in each until it is assigned.
            column = new DataColumn("plIsTempAbsence", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plIsTotal", typeof(short));
            Columns.Add(column);

            column = new DataColumn("plIsFinal", typeof(short));
            Columns.Add(column);

            // As in every table here, only plID is in the ADO.NET primary key, whatever the
            // slColumnFlags tags say.
            DataColumn[] PKey = new DataColumn[1];
            PKey[0] = Columns["plID"];
            PrimaryKey = PKey;
		}
    }
}
