/*
 * Builds the in-memory schema for the plFieldDefParams table on top of slDataTable. The
 * parameterless constructor runs InitMetaData once. That call names the table, adds ten typed
 * columns in a fixed order and makes plID the only primary key column. The serialization
 * constructor skips that step and takes its schema from the base constructor instead. Most columns
 * also carry an slColumnFlags entry in their extended properties.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plFieldDefParamsDataTable:slDataTable
	{		
		public plFieldDefParamsDataTable() : base()
		{
			InitMetaData();
		}

		/// <summary>
		/// InitMetaData is not called here, so the columns and key are whatever the base
		/// constructor restores from info. Adding them again would clash, because a column
		/// collection rejects a second column with the same name.
		/// </summary>
		public plFieldDefParamsDataTable(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}		
		

						
		protected void InitMetaData()
		{       
			base.TableName = "plFieldDefParams";
			DataColumn dtplID = new DataColumn( "plID", typeof( System.String ) ) ;
			// The flag is stored in ExtendedProperties, a free-form property bag that DataTable
			// itself never reads. It therefore adds no validation here and only matters to code
			// that looks up the "slColumnFlags" key.
			dtplID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplID ) ;
			DataColumn dtplDescription = new DataColumn( "plDescription", typeof( System.String ) ) ;
			// MaxLength is checked on string columns when a value is assigned: a 100-character
			// description is accepted, and a 101-character one is rejected with an exception.
			dtplDescription.MaxLength = 100 ;
			dtplDescription.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplDescription ) ;
			DataColumn dtplCode = new DataColumn( "plCode", typeof( System.String ) ) ;
			dtplCode.MaxLength = 50 ;
			dtplCode.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplCode ) ;
			DataColumn dtplParamType = new DataColumn( "plParamType", typeof( System.Int16 ) ) ;
			dtplParamType.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplParamType ) ;
			DataColumn dtplRepEnum = new DataColumn( "plRepEnum", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplRepEnum ) ;
			DataColumn dtplOtherEnum = new DataColumn( "plOtherEnum", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplOtherEnum ) ;
			DataColumn dtplRevNum = new DataColumn( "plRevNum", typeof( System.Int32 ) ) ;
			dtplRevNum.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplRevNum ) ;
			DataColumn dtplReserved = new DataColumn( "plReserved", typeof( System.Int16 ) ) ;
			dtplReserved.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplReserved ) ;
			DataColumn dtplComment = new DataColumn( "plComment", typeof( System.String ) ) ;
			dtplComment.MaxLength = 255 ;
			base.Columns.Add( dtplComment ) ;
			DataColumn dtplModelNum = new DataColumn( "plModelNum", typeof( System.Int16 ) ) ;
			dtplModelNum.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplModelNum ) ;
			
			// Setting PrimaryKey makes plID unique and non-nullable, so adding a second row with
			// the same plID fails, and Rows.Find can locate a row by plID. plID must already be in
			// Columns here, because lookup by an unknown name returns null.
			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = Columns["plID"] ;
			this.PrimaryKey = pkColumns;
			
			
	        
		}
	}
} 
