/*
 * Describes the in-memory shape of the vlAPDExportParams table: a fixed list of typed columns with
 * length caps and DateTime modes, keyed by plID. The parameterless constructor runs InitMetaData
 * to build that schema, while the serialization constructor relies on the state passed to the base
 * class. Several columns carry a PrimaryKey flag in their extended properties, but only plID is
 * set as the DataTable primary key.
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
	public class vlAPDExportParamsDataTable : slDataTable
	{
		#region Constructors
	
		public vlAPDExportParamsDataTable()
		{
			InitMetaData();
		}

		/// <summary>
		/// Skips InitMetaData, so the columns of a deserialized table must come from the serialized
		/// state handed to the base constructor.
		/// </summary>
		public vlAPDExportParamsDataTable( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
		#endregion
				

		protected void InitMetaData()
		{
			this.TableName = "vlAPDExportParams";
			
			DataColumn column;
			column = new DataColumn("plID", typeof(System.String));
			// ExtendedProperties is a free-form bag that ADO.NET does not interpret, so this flag
			// is metadata for the slDataTable layer and enforces no uniqueness or null rule by
			// itself.
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plSites", typeof(System.String));
			column.MaxLength = 4000;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plCompanies", typeof(System.String));
			column.MaxLength = 4000;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plFilePath", typeof(System.String));
			column.MaxLength = 150;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plExportType", typeof(System.Int16));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plPersonCodeFlt", typeof(System.String));
			column.MaxLength = 25;
			Columns.Add(column);
			column = new DataColumn("plPersonCodeFltFrom", typeof(System.String));
			column.MaxLength = 25;
			Columns.Add(column);
			column = new DataColumn("plPersonCodeFltTo", typeof(System.String));
			column.MaxLength = 25;
			Columns.Add(column);
			column = new DataColumn("plEmploymentCodeFlt", typeof(System.String));
			column.MaxLength = 25;
			Columns.Add(column);
			column = new DataColumn("plEmploymentCodeFltFrom", typeof(System.String));
			column.MaxLength = 25;
			Columns.Add(column);
			column = new DataColumn("plEmploymentCodeFltTo", typeof(System.String));
			column.MaxLength = 25;
			Columns.Add(column);
			column = new DataColumn("plHeaderID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plSubmissionDate", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(column);
			column = new DataColumn("plStatementType", typeof(System.Int16));
			Columns.Add(column);
			column = new DataColumn("plPeriID", typeof(System.String));
			Columns.Add(column);
			
			// Setting PrimaryKey makes plID unique and disallows null, so adding a row without
			// plID or with a repeated plID throws; Rows.Find looks rows up by this single value.
			PrimaryKey = new DataColumn[] { this.Columns["plID"]};
		}
	}
}
