/*
 * Creates the vlChangeWaKiParams table schema on construction and keys it on plID; a deserialized
 * instance skips InitMetaData and takes its columns from the serialized state.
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
	public class vlChangeWaKiParamsDataTable : slDataTable
	{
		#region Constructors
	
		public vlChangeWaKiParamsDataTable()
		{
			InitMetaData();
		}

		public vlChangeWaKiParamsDataTable( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
		#endregion
				

		protected void InitMetaData()
		{
			this.TableName = "vlChangeWaKiParams";
			
			DataColumn column;
			column = new DataColumn("plID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plCompID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plCmpsID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plHAPDID", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plEmplFrom", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plEmplTo", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plEmplMask", typeof(System.String));
			column.MaxLength = 2000;
			Columns.Add(column);
			// plMonth and plYear are strings capped at 2 and 4 characters: "12" fits plMonth while
			// "123" is rejected, and no numeric check applies to either.
			column = new DataColumn("plMonth", typeof(System.String));
			column.MaxLength = 2;
			Columns.Add(column);
			column = new DataColumn("plYear", typeof(System.String));
			column.MaxLength = 4;
			Columns.Add(column);
			// plWakiFrom, plWakiTo and plHAPDID have no MaxLength, so any string length is
			// accepted.
			column = new DataColumn("plWakiFrom", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plWakiTo", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plUserID", typeof(System.String));
			// plUserID and plWrkpID carry the PrimaryKey flag as extended-property metadata only;
			// ADO.NET does not enforce it.
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plWrkpID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			
			// Only plID becomes unique and non-null; a repeated or missing plID makes adding the
			// row throw.
			PrimaryKey = new DataColumn[] { this.Columns["plID"]};
		}
	}
}
