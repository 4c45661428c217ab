/*
 * Builds the in-memory schema for the plFieldDefParamsLine table as an slDataTable subclass with
 * twelve columns. The parameterless constructor calls InitMetaData, which sets the table name and
 * adds each column with its type, an optional string length limit and an optional slColumnFlags
 * entry. It then keys the table on plID alone. A deserialized instance does not run InitMetaData
 * and keeps the schema that the base constructor restores.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plFieldDefParamsLineDataTable:slDataTable
	{		
		public plFieldDefParamsLineDataTable() : base()
		{
			InitMetaData();
		}

		/// <summary>
		/// Columns are not built here. Running InitMetaData on top of a restored schema would try
		/// to add columns whose names already exist.
		/// </summary>
		public plFieldDefParamsLineDataTable(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}		
		

						
		protected void InitMetaData()
		{       
			base.TableName = "plFieldDefParamsLine";
			DataColumn dtplID = new DataColumn( "plID", typeof( System.String ) ) ;
			dtplID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplID ) ;
			DataColumn dtplFipaID = new DataColumn( "plFipaID", typeof( System.String ) ) ;
			dtplFipaID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplFipaID ) ;
			// plColumn and plLine are Int16, so their values must lie in the range -32768 to
			// 32767. Assigning 40000, for example, fails conversion and is not stored.
			DataColumn dtplColumn = new DataColumn( "plColumn", typeof( System.Int16 ) ) ;
			dtplColumn.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplColumn ) ;
			DataColumn dtplLine = new DataColumn( "plLine", typeof( System.Int16 ) ) ;
			dtplLine.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplLine ) ;
			DataColumn dtplGroup = new DataColumn( "plGroup", typeof( System.String ) ) ;
			dtplGroup.MaxLength = 100 ;
			base.Columns.Add( dtplGroup ) ;
			// These ID columns set no MaxLength, so the table accepts any length for them. Only
			// the columns given an explicit MaxLength, such as plGroup at 100, are checked.
			DataColumn dtplFideID = new DataColumn( "plFideID", typeof( System.String ) ) ;
			base.Columns.Add( dtplFideID ) ;
			DataColumn dtplApenID = new DataColumn( "plApenID", typeof( System.String ) ) ;
			base.Columns.Add( dtplApenID ) ;
			DataColumn dtplDataType = new DataColumn( "plDataType", typeof( System.Int16 ) ) ;
			dtplDataType.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplDataType ) ;
			DataColumn dtplRSign = new DataColumn( "plRSign", typeof( System.Int16 ) ) ;
			dtplRSign.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplRSign ) ;
			DataColumn dtplTextTitle = new DataColumn( "plTextTitle", typeof( System.String ) ) ;
			dtplTextTitle.MaxLength = 100 ;
			dtplTextTitle.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplTextTitle ) ;
			DataColumn dtplPemeID = new DataColumn( "plPemeID", typeof( System.String ) ) ;
			base.Columns.Add( dtplPemeID ) ;
			DataColumn dtplColumnDescr = new DataColumn( "plColumnDescr", typeof( System.String ) ) ;
			dtplColumnDescr.MaxLength = 100 ;
			base.Columns.Add( dtplColumnDescr ) ;
			
			// The key holds only plID. Two rows that share plFipaID, plColumn and plLine are
			// therefore both accepted as long as their plID values differ.
			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = Columns["plID"] ;
			this.PrimaryKey = pkColumns;
			
			
	        
		}
	}
} 
