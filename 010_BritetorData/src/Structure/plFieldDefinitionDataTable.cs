/*
 * Builds the in-memory schema for the plFieldDefinition table, a twenty-two-column slDataTable.
 * The parameterless constructor calls InitMetaData, which names the table, adds each column with
 * its CLR type and any length limit, and tags selected columns with an slColumnFlags entry. Last,
 * it makes plID the single-column primary key. The default value a row can carry is spread over
 * four separately typed columns. The serialization constructor bypasses InitMetaData and leaves
 * the schema to the base constructor.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	/// <summary>
	/// The Serializable attribute works together with the (info, context) constructor, so instances
	/// can be rebuilt from a serialization stream.
	/// </summary>
	[Serializable()]
	public class plFieldDefinitionDataTable:slDataTable
	{		
		public plFieldDefinitionDataTable() : base()
		{
			InitMetaData();
		}

		/// <summary>
		/// InitMetaData is not run here. Columns and key come only from what the base constructor
		/// restores from info.
		/// </summary>
		public plFieldDefinitionDataTable(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}		
		

						
		/// <summary>
		/// This method is not virtual and is called once from the parameterless constructor. A
		/// second call on the same instance would re-add existing column names, and the column
		/// collection rejects those with a DuplicateNameException.
		/// </summary>
		protected void InitMetaData()
		{       
			base.TableName = "plFieldDefinition";
			DataColumn dtplID = new DataColumn( "plID", typeof( System.String ) ) ;
			dtplID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplID ) ;
			DataColumn dtplRevNum = new DataColumn( "plRevNum", typeof( System.Int32 ) ) ;
			dtplRevNum.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplRevNum ) ;
			DataColumn dtplCode = new DataColumn( "plCode", typeof( System.String ) ) ;
			dtplCode.MaxLength = 50 ;
			dtplCode.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplCode ) ;
			DataColumn dtplDescription = new DataColumn( "plDescription", typeof( System.String ) ) ;
			dtplDescription.MaxLength = 100 ;
			dtplDescription.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplDescription ) ;
			DataColumn dtplDataType = new DataColumn( "plDataType", typeof( System.Int16 ) ) ;
			dtplDataType.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplDataType ) ;
			DataColumn dtplFieldType = new DataColumn( "plFieldType", typeof( System.Int16 ) ) ;
			dtplFieldType.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplFieldType ) ;
			DataColumn dtplReserved = new DataColumn( "plReserved", typeof( System.Int16 ) ) ;
			dtplReserved.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplReserved ) ;
			DataColumn dtplAppTableName = new DataColumn( "plAppTableName", typeof( System.String ) ) ;
			dtplAppTableName.MaxLength = 100 ;
			base.Columns.Add( dtplAppTableName ) ;
			DataColumn dtplAppFieldName = new DataColumn( "plAppFieldName", typeof( System.String ) ) ;
			dtplAppFieldName.MaxLength = 50 ;
			base.Columns.Add( dtplAppFieldName ) ;
			DataColumn dtplAppCode = new DataColumn( "plAppCode", typeof( System.String ) ) ;
			dtplAppCode.MaxLength = 50 ;
			base.Columns.Add( dtplAppCode ) ;
			DataColumn dtplAppDescr = new DataColumn( "plAppDescr", typeof( System.String ) ) ;
			dtplAppDescr.MaxLength = 50 ;
			base.Columns.Add( dtplAppDescr ) ;
			// plHasDefaultValue is an Int16 rather than a Boolean. The default itself can sit in
			// any of the following four columns: Decimal, String, a String holding the guid, and
			// DateTime. The table does not check that only one of them is filled, or that the
			// filled one agrees with this column.
			DataColumn dtplHasDefaultValue = new DataColumn( "plHasDefaultValue", typeof( System.Int16 ) ) ;
			dtplHasDefaultValue.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplHasDefaultValue ) ;
			// Despite its name, this column is Decimal, so a value such as 0.1 is held exactly
			// rather than as a binary double.
			DataColumn dtplDefaultFloatValue = new DataColumn( "plDefaultFloatValue", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplDefaultFloatValue ) ;
			DataColumn dtplDefaultStringValue = new DataColumn( "plDefaultStringValue", typeof( System.String ) ) ;
			dtplDefaultStringValue.MaxLength = 255 ;
			base.Columns.Add( dtplDefaultStringValue ) ;
			// The guid default is held as text with no MaxLength, not as System.Guid, so the table
			// does not check its format.
			DataColumn dtplDefaultGuidValue = new DataColumn( "plDefaultGuidValue", typeof( System.String ) ) ;
			base.Columns.Add( dtplDefaultGuidValue ) ;
			DataColumn dtplDefaultDateTimeVal = new DataColumn( "plDefaultDateTimeVal", typeof( System.DateTime ) ) ;
			// Unspecified mode keeps the DateTime without a time-zone offset when the table is
			// serialized, so the stored default is not shifted between machines in different
			// zones. The mode is set before the column is added to the table.
			dtplDefaultDateTimeVal.DateTimeMode = DataSetDateTime.Unspecified ;
			base.Columns.Add( dtplDefaultDateTimeVal ) ;
			DataColumn dtplCurrID = new DataColumn( "plCurrID", typeof( System.String ) ) ;
			base.Columns.Add( dtplCurrID ) ;
			// plRealFieldDefDecs is Int16 and has no slColumnFlags entry, unlike the Int16
			// indicator columns around it.
			DataColumn dtplRealFieldDefDecs = new DataColumn( "plRealFieldDefDecs", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplRealFieldDefDecs ) ;
			DataColumn dtplHasOnChangedEvent = new DataColumn( "plHasOnChangedEvent", typeof( System.Int16 ) ) ;
			dtplHasOnChangedEvent.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplHasOnChangedEvent ) ;
			DataColumn dtplHasFilteringEvent = new DataColumn( "plHasFilteringEvent", typeof( System.Int16 ) ) ;
			dtplHasFilteringEvent.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplHasFilteringEvent ) ;
			DataColumn dtplServerOperation = new DataColumn( "plServerOperation", typeof( System.String ) ) ;
			dtplServerOperation.MaxLength = 100 ;
			base.Columns.Add( dtplServerOperation ) ;
			DataColumn dtplIsPersonalData = new DataColumn( "plIsPersonalData", typeof( System.Int16 ) ) ;
			dtplIsPersonalData.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplIsPersonalData ) ;
			
			// plID alone forms the key. A row added with an existing plID is rejected, and setting
			// the key also makes plID non-nullable.
			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = Columns["plID"] ;
			this.PrimaryKey = pkColumns;
			
			
	        
		}
	}
} 
