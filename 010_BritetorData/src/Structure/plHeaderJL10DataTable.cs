/*
 * Builds the in-memory schema for the plHeaderJL10 table, a twenty-nine-column slDataTable. The
 * parameterless constructor calls InitMetaData, which sets the table name, adds company, address,
 * period, amount and indicator columns with their types and string limits, and flags a few with
 * CursorKeyField. It then makes plID the primary key. The year is held as text, amounts as Decimal
 * and the four Is columns as Int16. The serialization constructor leaves the schema to the base
 * constructor.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderJL10DataTable:slDataTable
	{		
		public plHeaderJL10DataTable() : base()
		{
			InitMetaData();
		}

		/// <summary>
		/// The schema is not built here. Columns come from info through the base constructor, and
		/// adding them again would collide by name.
		/// </summary>
		public plHeaderJL10DataTable(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}		
		

						
		/// <summary>
		/// Columns are appended in listed order, which sets their ordinals. The key is set last,
		/// once plID exists.
		/// </summary>
		protected void InitMetaData()
		{       
			base.TableName = "plHeaderJL10";
			DataColumn dtplID = new DataColumn( "plID", typeof( System.String ) ) ;
			dtplID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplID ) ;
			// Unlike the other header tables, plCompID here has no slColumnFlags entry. Only plID,
			// plCurrid and plRevNum are flagged.
			DataColumn dtplCompID = new DataColumn( "plCompID", typeof( System.String ) ) ;
			base.Columns.Add( dtplCompID ) ;
			DataColumn dtplCompanyTitle = new DataColumn( "plCompanyTitle", typeof( System.String ) ) ;
			dtplCompanyTitle.MaxLength = 80 ;
			base.Columns.Add( dtplCompanyTitle ) ;
			DataColumn dtplCompanyName = new DataColumn( "plCompanyName", typeof( System.String ) ) ;
			dtplCompanyName.MaxLength = 80 ;
			base.Columns.Add( dtplCompanyName ) ;
			DataColumn dtplTIN = new DataColumn( "plTIN", typeof( System.String ) ) ;
			dtplTIN.MaxLength = 9 ;
			base.Columns.Add( dtplTIN ) ;
			DataColumn dtplAddress = new DataColumn( "plAddress", typeof( System.String ) ) ;
			dtplAddress.MaxLength = 50 ;
			base.Columns.Add( dtplAddress ) ;
			DataColumn dtplAddressNum = new DataColumn( "plAddressNum", typeof( System.String ) ) ;
			dtplAddressNum.MaxLength = 10 ;
			base.Columns.Add( dtplAddressNum ) ;
			DataColumn dtplPostalCode = new DataColumn( "plPostalCode", typeof( System.String ) ) ;
			dtplPostalCode.MaxLength = 5 ;
			base.Columns.Add( dtplPostalCode ) ;
			// plYear is a four-character string, so its length is checked but its digits are not.
			// A five-character value is rejected.
			DataColumn dtplYear = new DataColumn( "plYear", typeof( System.String ) ) ;
			dtplYear.MaxLength = 4 ;
			base.Columns.Add( dtplYear ) ;
			// The wage, tax and charge amounts are independent Decimal columns. The table computes
			// none of them from the others, so any relation between them must be kept by the code
			// that fills the rows.
			DataColumn dtplTotalWages = new DataColumn( "plTotalWages", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTotalWages ) ;
			DataColumn dtplTotalCharges = new DataColumn( "plTotalCharges", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTotalCharges ) ;
			// plActivity has no MaxLength, while plActivityCode is capped at 10 characters.
			DataColumn dtplActivity = new DataColumn( "plActivity", typeof( System.String ) ) ;
			base.Columns.Add( dtplActivity ) ;
			DataColumn dtplActivityCode = new DataColumn( "plActivityCode", typeof( System.String ) ) ;
			dtplActivityCode.MaxLength = 10 ;
			base.Columns.Add( dtplActivityCode ) ;
			DataColumn dtplRegnID = new DataColumn( "plRegnID", typeof( System.String ) ) ;
			base.Columns.Add( dtplRegnID ) ;
			DataColumn dtplRegion = new DataColumn( "plRegion", typeof( System.String ) ) ;
			dtplRegion.MaxLength = 100 ;
			base.Columns.Add( dtplRegion ) ;
			DataColumn dtplCleanWages = new DataColumn( "plCleanWages", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplCleanWages ) ;
			DataColumn dtplTax = new DataColumn( "plTax", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTax ) ;
			DataColumn dtplTaxTaken = new DataColumn( "plTaxTaken", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTaxTaken ) ;
			DataColumn dtplEEE = new DataColumn( "plEEE", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplEEE ) ;
			DataColumn dtplXartosimo = new DataColumn( "plXartosimo", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplXartosimo ) ;
			DataColumn dtplOga = new DataColumn( "plOga", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplOga ) ;
			// Here plCurrid is flagged CursorKeyField, not ComputedField as in plHeaderAPD. The
			// flag lives only in ExtendedProperties and changes no DataTable behaviour.
			DataColumn dtplCurrid = new DataColumn( "plCurrid", typeof( System.String ) ) ;
			dtplCurrid.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplCurrid ) ;
			DataColumn dtplExportedToFile = new DataColumn( "plExportedToFile", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplExportedToFile ) ;
			DataColumn dtplRevNum = new DataColumn( "plRevNum", typeof( System.Int32 ) ) ;
			dtplRevNum.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplRevNum ) ;
			DataColumn dtplPeriID = new DataColumn( "plPeriID", typeof( System.String ) ) ;
			base.Columns.Add( dtplPeriID ) ;
			// The four Is indicators are plain Int16 columns with no flags and no default. The
			// table does not stop more than one of them from being set on the same row.
			DataColumn dtplIsTotal = new DataColumn( "plIsTotal", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplIsTotal ) ;
			DataColumn dtplIsTempAbsence = new DataColumn( "plIsTempAbsence", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplIsTempAbsence ) ;
			DataColumn dtplIsTemporary = new DataColumn( "plIsTemporary", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplIsTemporary ) ;
			DataColumn dtplIsFinal = new DataColumn( "plIsFinal", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplIsFinal ) ;
			
			// plID alone is the key. Setting it adds a uniqueness constraint and makes plID
			// non-nullable.
			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = Columns["plID"] ;
			this.PrimaryKey = pkColumns;
			
			
	        
		}
	}
} 
