/*
 * Defines twelve serializable table schemas on the SLDataTable base, each with a fixed table name,
 * a list of typed columns and a one-column string primary key named plID. Every class follows the
 * same path: its parameterless constructor calls InitMetaData once, which adds the columns in a
 * fixed order, tags some of them with the same slColumnFlags extended property value, and then
 * sets PrimaryKey from the plID column it has just added. The serialization constructors skip
 * InitMetaData and leave the rebuilding of the schema to base(info, context). No rows, relations
 * or constraints beyond the primary keys are defined here.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using SLDataTable = DalreTix.Base.DataObjects.slDataTable;

namespace Britetor.Data.Structure
{
	/// <summary>
	/// plPayrollEvent DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollEventDataTable : SLDataTable
	{
		
		/// <summary>
		/// Builds the schema as soon as the table is created, so a new instance can take rows at
		/// once. InitMetaData must run only once per instance, because adding a second column with
		/// the same name makes Columns.Add throw DuplicateNameException.
		/// </summary>
		public plPayrollEventDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollEventDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Columns are added in the order written, so each column's ordinal follows this sequence,
		/// with plID at ordinal 0. Code that reads columns by index depends on that order. Columns
		/// without a MaxLength keep the DataColumn default of -1, which means no limit. Every
		/// column except plID keeps AllowDBNull true.
		/// </summary>
		protected void InitMetaData()
		{
			// DataSet.Tables lookups and XML serialization identify the table by this name, so
			// renaming it changes how it is found and written.
			TableName = "plPayrollEvent";

			// A single variable is reused for every column. Each new DataColumn is fully set up
			// before Columns.Add, so no column enters the collection half configured.
			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			// ExtendedProperties is a free-form property bag that DataColumn does not interpret,
			// so the cast value takes effect only where other code reads the slColumnFlags key. In
			// this table it is set on plID, plCode, plPaymentDate and plRevNum, but not on the
			// other three columns.
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCode", typeof(string));
			// MaxLength applies only to string columns. With 50, storing a 51-character plCode
			// throws ArgumentException on assignment instead of truncating the value.
			dc.MaxLength = 50;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));
			dc.MaxLength = 100;
			Columns.Add(dc);

			dc = new DataColumn("plPaymentDate", typeof(DateTime));
			// Unspecified mode stores every value with DateTimeKind.Unspecified and converts Local
			// or Utc values when they are assigned, so serialization across time zones applies no
			// offset. It is set before Columns.Add because changing DateTimeMode on a column whose
			// table already has rows is restricted.
			dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plEndOfEmploymentRes", typeof(string));  
			Columns.Add(dc);

			// An Int16 column holds only -32768 to 32767. Assigning 40000 fails with an exception
			// rather than wrapping.
			dc = new DataColumn("plIsEmplHotel", typeof(Int16));
			Columns.Add(dc);

            // Setting PrimaryKey makes plID unique and non-nullable. A second row with the same
            // plID throws ConstraintException, and a row with a null plID throws
            // NoNullAllowedException. Columns["plID"] returns null for a missing name, so this
            // step must come after plID has been added.
            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollEventDet DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollEventDetDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once, the same way as every other table in this namespace.
		/// </summary>
		public plPayrollEventDetDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollEventDetDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Every column here carries the slColumnFlags value except plCoctID. The class defines no
		/// DataRelation or foreign-key constraint, so nothing in this table checks plPaevID,
		/// plPeriID, plPatyID, plPaprID or plPaleID against rows of other tables.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollEventDet";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPaevID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPeriID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plPeriodYear is a plain int with no range check, so any Int32 value is accepted.
			dc = new DataColumn("plPeriodYear", typeof(int));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPatyID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPaprID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPaleID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plAttempt is Int16 here and also in plPayrollLogDataTable, so values moved between
			// the two tables fit the same range.
			dc = new DataColumn("plAttempt", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plOrder has no uniqueness constraint, so several rows may carry the same order
			// value.
			dc = new DataColumn("plOrder", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCoctID", typeof(string));  
			Columns.Add(dc);

            // Only plID forms the key. Two rows may share plPaevID, plPeriID and plPeriodYear as
            // long as their plID values differ.
            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollGroup DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollGroupDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once so the group schema exists before any row is added.
		/// </summary>
		public plPayrollGroupDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollGroupDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// The column layout matches plPayrollLevelDataTable up to plRevNum, then adds two flagged
		/// Int16 columns of its own.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollGroup";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCode", typeof(string));
			// plCode is limited to 15 characters here, compared with 50 in
			// plPayrollEventDataTable. A 16-character code throws on assignment.
			dc.MaxLength = 15;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));
			dc.MaxLength = 100;
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plReserved", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plIsSubgroup is stored as Int16, not bool, so any value from -32768 to 32767 is
			// accepted, not just two states.
			dc = new DataColumn("plIsSubgroup", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollLevel DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollLevelDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once so the level schema is in place before use.
		/// </summary>
		public plPayrollLevelDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollLevelDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Seven columns, all flagged except plDescription. The column name plpLevel is spelled
		/// with a lowercase p, and lookups by name must use it as written.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollLevel";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCode", typeof(string));
			dc.MaxLength = 15;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));
			dc.MaxLength = 100;
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// DataColumnCollection lookups ignore case when no exact match exists. Even so,
			// Columns.Add would reject a second column that differs from plpLevel only in case.
			dc = new DataColumn("plpLevel", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plReserved", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// With MaxLength 5, the code "ABCDE" fits, while "ABCDEF" throws ArgumentException.
			dc = new DataColumn("plRepCode", typeof(string));
			dc.MaxLength = 5;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollLog DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollLogDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once; the log schema is the widest in this namespace after
		/// plPayrollSettingsDataTable.
		/// </summary>
		public plPayrollLogDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollLogDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Twenty-two columns. Flagging is mixed: plPediID, plAttempt, plPhase, plRuleID, plSofrID,
		/// plPatyID, plPaprID, plPaleID and plPaymentDate have no slColumnFlags entry, while the
		/// identifying, error and description columns do.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollLog";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plSubsystem", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plLineNum is not part of the key, so duplicate line numbers are allowed as long as
			// plID differs.
			dc = new DataColumn("plLineNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPediID", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plEmplID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPersID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPeriID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plAttempt", typeof(Int16));
			Columns.Add(dc);

			dc = new DataColumn("plPhase", typeof(Int16));
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));
			// plDescription allows up to 2000 characters here, compared with 100 in the other
			// tables, so log text is cut off only by this limit.
			dc.MaxLength = 2000;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescrKind", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plProcessNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plErrorType and plErrorCode are both Int16, so codes above 32767 cannot be stored.
			dc = new DataColumn("plErrorType", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plErrorCode", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plRuleID", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plCoctID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plSofrID", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plPatyID", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plPaprID", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plPaleID", typeof(string));  
			Columns.Add(dc);

			// plPaymentDate carries no slColumnFlags entry here, unlike the column of the same
			// name in plPayrollEventDataTable.
			dc = new DataColumn("plPaymentDate", typeof(DateTime));
			dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			Columns.Add(dc);

			// plInsDate uses the same Unspecified mode as plPaymentDate, so both columns store
			// their values without time zone conversion.
			dc = new DataColumn("plInsDate", typeof(DateTime));
			dc.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

            // As in every table here, plID alone forms the key, so each log entry needs its own
            // plID.
            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollPaymentKind DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollPaymentKindDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once so the payment kind schema exists.
		/// </summary>
		public plPayrollPaymentKindDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollPaymentKindDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Unlike the group and level tables, plRevNum is added before plCode, so column ordinals
		/// differ: plRevNum is ordinal 1 and plCode is ordinal 2.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollPaymentKind";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCode", typeof(string));
			dc.MaxLength = 15;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));
			dc.MaxLength = 100;
			Columns.Add(dc);

			// plKind is a flagged Int16; the class puts no further limit on which values are
			// allowed.
			dc = new DataColumn("plKind", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plReserved", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollPaymentTerm DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollPaymentTermDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once to build the payment term schema.
		/// </summary>
		public plPayrollPaymentTermDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollPaymentTermDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Has the same columns as the payment kind table except plReserved, but plRevNum is added
		/// after plDescription, so index-based access differs between the two.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollPaymentTerm";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCode", typeof(string));
			dc.MaxLength = 15;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));
			dc.MaxLength = 100;
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plKind", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollPosition DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollPositionDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once to build the position schema.
		/// </summary>
		public plPayrollPositionDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollPositionDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Four columns; plRevNum is at ordinal 1 as in the payment kind table, and plCode allows
		/// 50 characters, as in the event table.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollPosition";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCode", typeof(string));  
			dc.MaxLength = 50;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));  
			dc.MaxLength = 100;
			Columns.Add(dc);

            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollProcess DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollProcessDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once to build the process schema.
		/// </summary>
		public plPayrollProcessDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollProcessDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Same layout as plPayrollLevelDataTable, except that plProcess replaces plpLevel, so both
		/// tables share ordinals 0 to 3 and ordinals 5 and 6.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollProcess";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCode", typeof(string));
			dc.MaxLength = 15;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));
			dc.MaxLength = 100;
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plProcess", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plReserved", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plRepCode has the same 5-character limit as in the level table.
			dc = new DataColumn("plRepCode", typeof(string));
			dc.MaxLength = 5;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollProcNum DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollProcNumDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once to build the two-column schema.
		/// </summary>
		public plPayrollProcNumDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollProcNumDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Holds only plID and a flagged int plProcessNum. The number column is not unique, so two
		/// rows may hold the same plProcessNum.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollProcNum";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plProcessNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollSettings DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollSettingsDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once; this is the widest schema here, and adding every column one by
		/// one happens at construction time.
		/// </summary>
		public plPayrollSettingsDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollSettingsDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Forty-one columns in a fixed order. Most string ID columns have no MaxLength, so they
		/// accept text of any length, while plSSEUrlAdr is capped at 255.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollSettings";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plDaysDecs, plHoursDecs and plFactorDecs are Int16 counts with no range check here,
			// so negative values are stored as given.
			dc = new DataColumn("plDaysDecs", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plHoursDecs", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plFactorDecs", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDRule", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDCont", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDFide", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDRude", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDSofr", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDScde", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plCmskIDPers and plCmskIDEmpl carry no slColumnFlags entry, unlike the plCmskID
			// columns above them.
			dc = new DataColumn("plCmskIDPers", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDEmpl", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plExrtIDCalc", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCalcLogType", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// plSLConfigVersion is an int; comparing versions with it is plain integer comparison.
			dc = new DataColumn("plSLConfigVersion", typeof(int));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDPaev", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plSyncEmplWithErpMed", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDefaultActivation", typeof(Int16));
			Columns.Add(dc);

			dc = new DataColumn("plDefPartyRole", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plAttemptNum", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			// A decimal column stores System.Decimal values without any scale or precision limit
			// set here, so rounding is left to the code that fills it.
			dc = new DataColumn("plPrecision", typeof(decimal));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plFideIDHist", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plFideIDPer", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plMsCtIDAccCat", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plAgrCreationType", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plPacnIDCalc", typeof(string));  
			Columns.Add(dc);

			// The monthly, daily and hourly settings come in pairs: a string ID column followed by
			// an Int16 column, and none of the six is flagged.
			dc = new DataColumn("plMonthlyContID", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plMonthlySofr", typeof(Int16));
			Columns.Add(dc);

			dc = new DataColumn("plDailyContID", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plDailySofr", typeof(Int16));
			Columns.Add(dc);

			dc = new DataColumn("plHourlyContID", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plHourlySofr", typeof(Int16));
			Columns.Add(dc);

			// A 256-character value in plSSEUrlAdr throws ArgumentException on assignment.
			dc = new DataColumn("plSSEUrlAdr", typeof(string));
			dc.MaxLength = 255;
			Columns.Add(dc);

			dc = new DataColumn("plCmskIDEmpr", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plConfirmHisValues", typeof(Int16));
			Columns.Add(dc);

			dc = new DataColumn("plDefHisValidDate", typeof(Int16));
			Columns.Add(dc);

			// plAutoSyncInitData is flagged, while plConfirmHisValues and plDefHisValidDate next
			// to it are not.
			dc = new DataColumn("plAutoSyncInitData", typeof(Int16));
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plFideIDHistNet", typeof(string));  
			Columns.Add(dc);

			dc = new DataColumn("plPayrollConditions", typeof(Int16));
			Columns.Add(dc);

            // plID is the only key, so in DataTable terms the table can hold any number of
            // settings rows with different plID values.
            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
	/// <summary>
	/// plPayrollSpeciality DataTable	
	/// </summary> 
	[Serializable]
	public class plPayrollSpecialityDataTable : SLDataTable
	{
		
		/// <summary>
		/// Runs InitMetaData once to build the speciality schema.
		/// </summary>
		public plPayrollSpecialityDataTable()
			: base()  
        {
            InitMetaData();
        }
        /// <summary>
        /// used for serialization
        /// </summary>
        public plPayrollSpecialityDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)  
        {
        }

		/// <summary>
		/// Has the same four columns in the same order as the position table, except that plCode is
		/// limited to 15 characters instead of 50.
		/// </summary>
		protected void InitMetaData()
		{
			TableName = "plPayrollSpeciality";

			DataColumn dc;
						
			dc = new DataColumn("plID", typeof(string));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plRevNum", typeof(int));  
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plCode", typeof(string));  
			dc.MaxLength = 15;
			dc.ExtendedProperties["slColumnFlags"] = (DalreTix.Base.DbUtils.slExtendedColumnFlags)(0x0002);
			Columns.Add(dc);

			dc = new DataColumn("plDescription", typeof(string));  
			dc.MaxLength = 100;
			Columns.Add(dc);

            // Setting the key last makes plID unique and non-nullable only once every column
            // exists; the same order is used in each table above.
            DataColumn[] pk = new DataColumn[1];
            pk[0] = Columns["plID"];
			PrimaryKey = pk;
		}
    }
    
}
