/*
 * Builds the in-memory schema for the plHeaderOil table, a thirteen-column slDataTable. The
 * parameterless constructor calls InitMetaData, which names the table, adds string ID, Int16,
 * Int32 revision and Decimal amount columns, and flags plID, plCompID, plPeriID and plRevNum with
 * CursorKeyField. It then sets plID as the only primary key column. A deserialized instance skips
 * this and keeps the schema that the base constructor restores.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderOilDataTable:slDataTable
	{		
		public plHeaderOilDataTable() : base()
		{
			InitMetaData();
		}

		/// <summary>
		/// No InitMetaData call is made here, because the restored schema would already contain
		/// these column names.
		/// </summary>
		public plHeaderOilDataTable(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}		
		

						
		protected void InitMetaData()
		{       
			base.TableName = "plHeaderOil";
			DataColumn dtplID = new DataColumn( "plID", typeof( System.String ) ) ;
			dtplID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplID ) ;
			DataColumn dtplCompID = new DataColumn( "plCompID", typeof( System.String ) ) ;
			dtplCompID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplCompID ) ;
			DataColumn dtplAME = new DataColumn( "plAME", typeof( System.String ) ) ;
			dtplAME.MaxLength = 10 ;
			base.Columns.Add( dtplAME ) ;
			DataColumn dtplPeriID = new DataColumn( "plPeriID", typeof( System.String ) ) ;
			dtplPeriID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplPeriID ) ;
			DataColumn dtplExportedToFile = new DataColumn( "plExportedToFile", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplExportedToFile ) ;
			DataColumn dtplRevNum = new DataColumn( "plRevNum", typeof( System.Int32 ) ) ;
			dtplRevNum.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplRevNum ) ;
			DataColumn dtplCurrID = new DataColumn( "plCurrID", typeof( System.String ) ) ;
			base.Columns.Add( dtplCurrID ) ;
			DataColumn dtplTotalSalary = new DataColumn( "plTotalSalary", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTotalSalary ) ;
			DataColumn dtplInsuredSalary = new DataColumn( "plInsuredSalary", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplInsuredSalary ) ;
			// The employer and employee charges are separate Decimal columns, held exactly. The
			// table does not tie their sum to plTotalSalary or plInsuredSalary.
			DataColumn dtplEmployerCharge = new DataColumn( "plEmployerCharge", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplEmployerCharge ) ;
			DataColumn dtplEmployeeCharge = new DataColumn( "plEmployeeCharge", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplEmployeeCharge ) ;
			DataColumn dtplPatyID = new DataColumn( "plPatyID", typeof( System.String ) ) ;
			base.Columns.Add( dtplPatyID ) ;
			
			// Setting the key makes plID unique and non-nullable, so a row added with an existing
			// plID is rejected.
			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = Columns["plID"] ;
			this.PrimaryKey = pkColumns;
			
			
	        
		}
	}
} 
