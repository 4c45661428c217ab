/*
 * Builds the in-memory schema for the plHeaderAPD table, a forty-three-column slDataTable. The
 * parameterless constructor calls InitMetaData, which names the table and appends the columns in a
 * fixed order, each with its type and optional string limit. Selected columns are tagged with a
 * CursorKeyField flag, and plCurrid alone gets ComputedField. InitMetaData finally makes plID the
 * sole primary key. Periods are held as short strings, amounts as Decimal and dates as DateTime in
 * Unspecified mode. The serialization constructor skips InitMetaData and relies on the base
 * constructor for the schema.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	/// <summary>
	/// Serializable, paired with the (info, context) constructor, lets this table be rebuilt from a
	/// serialization stream.
	/// </summary>
	[Serializable()]
	public class plHeaderAPDDataTable:slDataTable
	{		
		public plHeaderAPDDataTable() : base()
		{
			InitMetaData();
		}

		/// <summary>
		/// Calling InitMetaData here would re-add column names already restored from info, which
		/// the column collection refuses.
		/// </summary>
		public plHeaderAPDDataTable(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}		
		

						
		/// <summary>
		/// Order matters in two ways. Columns are appended in the order listed, which sets their
		/// ordinal positions. The primary key is set only after plID has been added.
		/// </summary>
		protected void InitMetaData()
		{       
			base.TableName = "plHeaderAPD";
			DataColumn dtplID = new DataColumn( "plID", typeof( System.String ) ) ;
			dtplID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplID ) ;
			DataColumn dtplCompID = new DataColumn( "plCompID", typeof( System.String ) ) ;
			dtplCompID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplCompID ) ;
			DataColumn dtplCmpsID = new DataColumn( "plCmpsID", typeof( System.String ) ) ;
			dtplCmpsID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplCmpsID ) ;
			// plMediaCount and plNoOfMedia are Int16 with no flags. The table does not relate one
			// to the other.
			DataColumn dtplMediaCount = new DataColumn( "plMediaCount", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplMediaCount ) ;
			DataColumn dtplNoOfMedia = new DataColumn( "plNoOfMedia", typeof( System.Int16 ) ) ;
			base.Columns.Add( dtplNoOfMedia ) ;
			DataColumn dtplFileName = new DataColumn( "plFileName", typeof( System.String ) ) ;
			// plFileName allows at most 8 characters. An 8-character name is stored, and a
			// 9-character one is rejected on assignment.
			dtplFileName.MaxLength = 8 ;
			base.Columns.Add( dtplFileName ) ;
			DataColumn dtplVersion = new DataColumn( "plVersion", typeof( System.String ) ) ;
			// plVersion is limited to two characters, so a value such as "01" fits and "001" does
			// not.
			dtplVersion.MaxLength = 2 ;
			base.Columns.Add( dtplVersion ) ;
			DataColumn dtplStatementType = new DataColumn( "plStatementType", typeof( System.Int16 ) ) ;
			dtplStatementType.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplStatementType ) ;
			DataColumn dtplSscoID = new DataColumn( "plSscoID", typeof( System.String ) ) ;
			base.Columns.Add( dtplSscoID ) ;
			DataColumn dtplSscoCode = new DataColumn( "plSscoCode", typeof( System.String ) ) ;
			// plSscoCode allows three characters, while its companion plSscoDescription allows 50.
			// plSscoID has no length limit.
			dtplSscoCode.MaxLength = 3 ;
			base.Columns.Add( dtplSscoCode ) ;
			DataColumn dtplSscoDescription = new DataColumn( "plSscoDescription", typeof( System.String ) ) ;
			dtplSscoDescription.MaxLength = 50 ;
			base.Columns.Add( dtplSscoDescription ) ;
			DataColumn dtplCompanyTitle = new DataColumn( "plCompanyTitle", typeof( System.String ) ) ;
			dtplCompanyTitle.MaxLength = 80 ;
			base.Columns.Add( dtplCompanyTitle ) ;
			DataColumn dtplCompanyName = new DataColumn( "plCompanyName", typeof( System.String ) ) ;
			dtplCompanyName.MaxLength = 80 ;
			base.Columns.Add( dtplCompanyName ) ;
			DataColumn dtplFatherName = new DataColumn( "plFatherName", typeof( System.String ) ) ;
			dtplFatherName.MaxLength = 30 ;
			base.Columns.Add( dtplFatherName ) ;
			DataColumn dtplAME = new DataColumn( "plAME", typeof( System.String ) ) ;
			dtplAME.MaxLength = 10 ;
			base.Columns.Add( dtplAME ) ;
			DataColumn dtplTIN = new DataColumn( "plTIN", typeof( System.String ) ) ;
			// plTIN is a string of at most nine characters rather than a number, so leading zeros
			// are kept. A ten-character value is rejected.
			dtplTIN.MaxLength = 9 ;
			base.Columns.Add( dtplTIN ) ;
			DataColumn dtplAddress = new DataColumn( "plAddress", typeof( System.String ) ) ;
			dtplAddress.MaxLength = 50 ;
			base.Columns.Add( dtplAddress ) ;
			DataColumn dtplAddressNum = new DataColumn( "plAddressNum", typeof( System.String ) ) ;
			dtplAddressNum.MaxLength = 10 ;
			base.Columns.Add( dtplAddressNum ) ;
			DataColumn dtplPostalCode = new DataColumn( "plPostalCode", typeof( System.String ) ) ;
			// The postal code is also text capped at 5 characters, which keeps any leading zero.
			// The project postal code further down allows 15.
			dtplPostalCode.MaxLength = 5 ;
			base.Columns.Add( dtplPostalCode ) ;
			DataColumn dtplCityID = new DataColumn( "plCityID", typeof( System.String ) ) ;
			dtplCityID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplCityID ) ;
			DataColumn dtplCityDescr = new DataColumn( "plCityDescr", typeof( System.String ) ) ;
			dtplCityDescr.MaxLength = 30 ;
			base.Columns.Add( dtplCityDescr ) ;
			// Period bounds are stored as strings: two characters for a month and four for a year.
			// The table checks only their length, not that they are numeric or that the start
			// period comes before the end period.
			DataColumn dtplFromMonth = new DataColumn( "plFromMonth", typeof( System.String ) ) ;
			dtplFromMonth.MaxLength = 2 ;
			base.Columns.Add( dtplFromMonth ) ;
			DataColumn dtplFromYear = new DataColumn( "plFromYear", typeof( System.String ) ) ;
			dtplFromYear.MaxLength = 4 ;
			base.Columns.Add( dtplFromYear ) ;
			DataColumn dtplToMonth = new DataColumn( "plToMonth", typeof( System.String ) ) ;
			dtplToMonth.MaxLength = 2 ;
			base.Columns.Add( dtplToMonth ) ;
			DataColumn dtplToYear = new DataColumn( "plToYear", typeof( System.String ) ) ;
			dtplToYear.MaxLength = 4 ;
			base.Columns.Add( dtplToYear ) ;
			// These totals are Decimal with no precision limit from the table. Fractional values
			// such as 12.5 days are accepted.
			DataColumn dtplTotalInsuredDays = new DataColumn( "plTotalInsuredDays", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTotalInsuredDays ) ;
			DataColumn dtplTotalWages = new DataColumn( "plTotalWages", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTotalWages ) ;
			DataColumn dtplTotalCharges = new DataColumn( "plTotalCharges", typeof( System.Decimal ) ) ;
			base.Columns.Add( dtplTotalCharges ) ;
			DataColumn dtplDateGiven = new DataColumn( "plDateGiven", typeof( System.DateTime ) ) ;
			// With Unspecified mode, the dates are serialized without a time-zone offset and are
			// not shifted when the table is loaded on a machine in another zone.
			dtplDateGiven.DateTimeMode = DataSetDateTime.Unspecified ;
			base.Columns.Add( dtplDateGiven ) ;
			DataColumn dtplDateOfStopActivity = new DataColumn( "plDateOfStopActivity", typeof( System.DateTime ) ) ;
			dtplDateOfStopActivity.DateTimeMode = DataSetDateTime.Unspecified ;
			base.Columns.Add( dtplDateOfStopActivity ) ;
			// plExportedToFile and plIsModifiedByUser are Int16 indicators tagged CursorKeyField.
			// The table itself gives them no default.
			DataColumn dtplExportedToFile = new DataColumn( "plExportedToFile", typeof( System.Int16 ) ) ;
			dtplExportedToFile.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplExportedToFile ) ;
			DataColumn dtplIsModifiedByUser = new DataColumn( "plIsModifiedByUser", typeof( System.Int16 ) ) ;
			dtplIsModifiedByUser.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplIsModifiedByUser ) ;
			DataColumn dtplRevNum = new DataColumn( "plRevNum", typeof( System.Int32 ) ) ;
			dtplRevNum.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplRevNum ) ;
			DataColumn dtplAMOE = new DataColumn( "plAMOE", typeof( System.String ) ) ;
			dtplAMOE.MaxLength = 50 ;
			base.Columns.Add( dtplAMOE ) ;
			DataColumn dtplProjDescr = new DataColumn( "plProjDescr", typeof( System.String ) ) ;
			dtplProjDescr.MaxLength = 100 ;
			base.Columns.Add( dtplProjDescr ) ;
			DataColumn dtplProjStreet = new DataColumn( "plProjStreet", typeof( System.String ) ) ;
			dtplProjStreet.MaxLength = 50 ;
			base.Columns.Add( dtplProjStreet ) ;
			DataColumn dtplProjAddressNum = new DataColumn( "plProjAddressNum", typeof( System.String ) ) ;
			// The project address columns allow longer values than the company address columns: 15
			// characters for the number and postal code versus 10 and 5 above.
			dtplProjAddressNum.MaxLength = 15 ;
			base.Columns.Add( dtplProjAddressNum ) ;
			DataColumn dtplProjPostalCode = new DataColumn( "plProjPostalCode", typeof( System.String ) ) ;
			dtplProjPostalCode.MaxLength = 15 ;
			base.Columns.Add( dtplProjPostalCode ) ;
			DataColumn dtplProjCityID = new DataColumn( "plProjCityID", typeof( System.String ) ) ;
			base.Columns.Add( dtplProjCityID ) ;
			DataColumn dtplProjCityDescr = new DataColumn( "plProjCityDescr", typeof( System.String ) ) ;
			dtplProjCityDescr.MaxLength = 30 ;
			base.Columns.Add( dtplProjCityDescr ) ;
			DataColumn dtplProjID = new DataColumn( "plProjID", typeof( System.String ) ) ;
			base.Columns.Add( dtplProjID ) ;
			DataColumn dtplSciiID = new DataColumn( "plSciiID", typeof( System.String ) ) ;
			dtplSciiID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.CursorKeyField ;
			base.Columns.Add( dtplSciiID ) ;
			DataColumn dtplCurrid = new DataColumn( "plCurrid", typeof( System.String ) ) ;
			// plCurrid is the only column here flagged ComputedField instead of CursorKeyField.
			// The flag sits only in ExtendedProperties, and no Expression is set, so DataTable
			// does not compute the value itself. Lookups by "plCurrID" still find this column,
			// because name lookup falls back to case-insensitive matching.
			dtplCurrid.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ComputedField ;
			base.Columns.Add( dtplCurrid ) ;
			
			// plID alone is the key. It is unique and non-nullable once set, and Rows.Find(plID)
			// locates a row.
			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = Columns["plID"] ;
			this.PrimaryKey = pkColumns;
			
			
	        
		}
	}
} 
