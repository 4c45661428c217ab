using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{ // Table: vlPerCalcEmplPrg

	/// <summary>
	/// An employee's per-period day and percentage figures. All counts and percentages are Decimal,
	/// so fractional days are kept exactly.
	/// </summary>
	[System.Serializable()]
	public class vlPerCalcEmplPrgDataTable : slDataTable
	{
		public vlPerCalcEmplPrgDataTable() : base() 
		{
			InitMetaData();
		}

		/// <summary>
		/// The schema is restored by the base class, and InitMetaData is not repeated.
		/// </summary>
		public vlPerCalcEmplPrgDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context) 
		{ 
		}

		protected void InitMetaData()
		{
			// TableName
			this.TableName = "vlPerCalcEmplPrg";

			// Create and Add the Columns			
			DataColumn col;			
			
			// Column plID Type System.String Caption plID
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plDaysType Type System.Int16 Caption plDaysType
			col = new DataColumn("plDaysType", typeof(System.Int16));
			this.Columns.Add(col);

			// Column plDateFrom Type System.DateTime Caption plDateFrom
			col = new DataColumn("plDateFrom", typeof(System.DateTime));
			// The date range bounds keep their Kind as Unspecified, so they do not move across
			// time zones.
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plDateTo Type System.DateTime Caption plDateTo
			col = new DataColumn("plDateTo", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plDayNo Type System.Decimal Caption plDayNo
			col = new DataColumn("plDayNo", typeof(System.Decimal));
			this.Columns.Add(col);

			// Column plPosostoOAED Type System.Decimal Caption plPosostoOAED
			col = new DataColumn("plPosostoOAED", typeof(System.Decimal));
			this.Columns.Add(col);

			// Column plPediID Type System.String Caption plPediID
			col = new DataColumn("plPediID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plWorkDaysNo Type System.Decimal Caption plWorkDaysNo
			col = new DataColumn("plWorkDaysNo", typeof(System.Decimal));
			this.Columns.Add(col);

			// Column plDaysPososto1 Type System.Decimal Caption plDaysPososto1
			col = new DataColumn("plDaysPososto1", typeof(System.Decimal));
			this.Columns.Add(col);

			// Column plDaysPososto2 Type System.Decimal Caption plDaysPososto2
			col = new DataColumn("plDaysPososto2", typeof(System.Decimal));
			this.Columns.Add(col);

			// Column plTotalDays Type System.Decimal Caption plTotalDays
			col = new DataColumn("plTotalDays", typeof(System.Decimal));
			this.Columns.Add(col);

			// Create and Add Constraints
			DataColumn[] PKey = new DataColumn[1];
			// plID is the single key column. Rows are told apart only by plID, not by date range
			// or plPediID.
			PKey[0] = this.Columns["plID"];
			this.PrimaryKey = PKey;

		} //InitMetaData

	} // End [Serializable] class

} // End Namespace
