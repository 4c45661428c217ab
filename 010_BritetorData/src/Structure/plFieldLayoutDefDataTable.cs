/*
 * Builds the in-memory schema for the plFieldLayoutDef table, a ten-column slDataTable. The
 * parameterless constructor calls InitMetaData, which sets the table name and adds the columns
 * with their types, string limits and slColumnFlags entries. It then keys the table on plID.
 * plFideID is an ordinary string column here, with no constraint linking it to another table.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plFieldLayoutDefDataTable:slDataTable
	{		
		public plFieldLayoutDefDataTable() : base()
		{
			InitMetaData();
		}

		/// <summary>
		/// No columns are built here. The schema is whatever the base constructor restores from
		/// info.
		/// </summary>
		public plFieldLayoutDefDataTable(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}		
		

						
		protected void InitMetaData()
		{       
			base.TableName = "plFieldLayoutDef";
			DataColumn dtplID = new DataColumn( "plID", typeof( System.String ) ) ;
			dtplID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplID ) ;
			DataColumn dtplRevNum = new DataColumn( "plRevNum", typeof( System.Int32 ) ) ;
			dtplRevNum.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplRevNum ) ;
			DataColumn dtplFideID = new DataColumn( "plFideID", typeof( System.String ) ) ;
			dtplFideID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplFideID ) ;
			DataColumn dtplSelDefinition = new DataColumn( "plSelDefinition", typeof( System.String ) ) ;
			// plSelDefinition accepts up to 150 characters. A 151-character value is rejected on
			// assignment, while plEditorInfo below allows up to 255.
			dtplSelDefinition.MaxLength = 150 ;
			base.Columns.Add( dtplSelDefinition ) ;
			DataColumn dtplEditorType = new DataColumn( "plEditorType", typeof( System.Int16 ) ) ;
			dtplEditorType.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplEditorType ) ;
			DataColumn dtplEditorDescr = new DataColumn( "plEditorDescr", typeof( System.String ) ) ;
			dtplEditorDescr.MaxLength = 50 ;
			dtplEditorDescr.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplEditorDescr ) ;
			DataColumn dtplEditorInfo = new DataColumn( "plEditorInfo", typeof( System.String ) ) ;
			dtplEditorInfo.MaxLength = 255 ;
			base.Columns.Add( dtplEditorInfo ) ;
			DataColumn dtplReserved = new DataColumn( "plReserved", typeof( System.Int16 ) ) ;
			dtplReserved.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplReserved ) ;
			DataColumn dtplMultiCheck = new DataColumn( "plMultiCheck", typeof( System.Int16 ) ) ;
			dtplMultiCheck.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplMultiCheck ) ;
			// plUsedInBrowser is the only Int16 column in this table without an slColumnFlags
			// entry.
			DataColumn dtplUsedInBrowser = new DataColumn( "plUsedInBrowser", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplUsedInBrowser ) ;
			
			// Setting the key makes plID unique and non-nullable and enables Rows.Find by plID.
			// plID must be added before this point, because lookup by an unknown name returns
			// null.
			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = Columns["plID"] ;
			this.PrimaryKey = pkColumns;
			
			
	        
		}
	}
} 
