/*
 * Builds the in-memory schema for the plHeaderInsur table, a twelve-column slDataTable. The
 * parameterless constructor calls InitMetaData, which sets the table name, adds the string ID,
 * Int16 indicator, Int32 revision and Decimal amount columns, and flags several of them with
 * CursorKeyField. It finishes by keying the table on plID. Deserialized instances keep the schema
 * that the base constructor restores instead.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderInsurDataTable:slDataTable
	{		
		public plHeaderInsurDataTable() : base()
		{
			InitMetaData();
		}

		/// <summary>
		/// InitMetaData is skipped here, since re-adding column names that were already restored
		/// would be refused.
		/// </summary>
		public plHeaderInsurDataTable(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}		
		

						
		protected void InitMetaData()
		{       
			base.TableName = "plHeaderInsur";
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
			// Here plExportedToFile carries no slColumnFlags entry, unlike the same-named column
			// in plHeaderAPD.
			DataColumn dtplExportedToFile = new DataColumn( "plExportedToFile", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplExportedToFile ) ;
			DataColumn dtplRevNum = new DataColumn( "plRevNum", typeof( System.Int32 ) ) ;
			dtplRevNum.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplRevNum ) ;
			DataColumn dtplCurrID = new DataColumn( "plCurrID", typeof( System.String ) ) ;
			base.Columns.Add( dtplCurrID ) ;
			// Salary and contribution amounts are Decimal, so sums such as 1000.10 + 0.20 stay
			// exact. The table does not derive any one of these amounts from the others.
			DataColumn dtplTotalSalary = new DataColumn( "plTotalSalary", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTotalSalary ) ;
			DataColumn dtplInsuredSalary = new DataColumn( "plInsuredSalary", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplInsuredSalary ) ;
			DataColumn dtplContribution = new DataColumn( "plContribution", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplContribution ) ;
			DataColumn dtplPatyID = new DataColumn( "plPatyID", typeof( System.String ) ) ;
			base.Columns.Add( dtplPatyID ) ;
			DataColumn dtplEmplContribution = new DataColumn( "plEmplContribution", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplEmplContribution ) ;
			
			// Only plID forms the key. Rows with the same plCompID and plPeriID are both accepted
			// if their plID values differ.
			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = Columns["plID"] ;
			this.PrimaryKey = pkColumns;
			
			
	        
		}
	}
} 
