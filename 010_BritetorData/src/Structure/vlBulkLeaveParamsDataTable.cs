/*
 * Builds the vlBulkLeaveParams table schema: string filter columns with length caps, date range
 * columns in Unspecified DateTime mode, a Decimal duration and a plEmplIDs string of up to 4000
 * characters. InitMetaData runs only from the parameterless constructor; the serialization
 * constructor leaves the schema to the base class. plID is the single enforced key, while other
 * columns carry only a PrimaryKey flag as metadata.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	[Serializable]
	public class vlBulkLeaveParamsDataTable : slDataTable
	{
		#region Constructors
	
		public vlBulkLeaveParamsDataTable()
		{
			// Creates the columns immediately, so the table can receive rows as soon as it is
			// constructed.
			InitMetaData();
		}

		public vlBulkLeaveParamsDataTable( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
		#endregion
				

		protected void InitMetaData()
		{
			this.TableName = "vlBulkLeaveParams";
			
			DataColumn column;
			column = new DataColumn("plID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plUserID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plWrpsID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			// plCompanies and plSites are both flagged and capped at 4000 characters; a
			// 4001-character string fails on assignment.
			column = new DataColumn("plCompanies", typeof(System.String));
			column.MaxLength = 4000;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plSites", typeof(System.String));
			column.MaxLength = 4000;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plEmplCodes", typeof(System.String));
			column.MaxLength = 250;
			Columns.Add(column);
			column = new DataColumn("plEmplCodeFrom", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plEmplCodeTo", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plAbscID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plEmplModels", typeof(System.String));
			column.MaxLength = 4000;
			Columns.Add(column);
			// The four From and To date columns have no PrimaryKey flag and accept null;
			// Unspecified mode keeps their clock values unchanged on serialization.
			column = new DataColumn("plHireDateFrom", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(column);
			column = new DataColumn("plHireDateTo", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(column);
			column = new DataColumn("plEndDateFrom", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(column);
			column = new DataColumn("plEndDateTo", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(column);
			column = new DataColumn("plPatmIDs", typeof(System.String));
			column.MaxLength = 2000;
			Columns.Add(column);
			column = new DataColumn("plStartDate", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plEndDate", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(column);
			// plDuration is Decimal, so fractional amounts such as 0.5 are held exactly rather
			// than as binary floating point.
			column = new DataColumn("plDuration", typeof(System.Decimal));
			Columns.Add(column);
			column = new DataColumn("plEmplIDs", typeof(System.String));
			column.MaxLength = 4000;
			Columns.Add(column);
			
			// Setting PrimaryKey turns off AllowDBNull for plID and adds a unique constraint, so
			// every row needs its own plID.
			PrimaryKey = new DataColumn[] { this.Columns["plID"]};
		}
	}
}
