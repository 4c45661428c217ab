/*
 * Builds the column schema of the vlBalanceForwardParams table on construction, with plID as the
 * only DataTable primary key; a deserialized instance takes its schema from the serialized state
 * instead.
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
	public class vlBalanceForwardParamsDataTable : slDataTable
	{
		#region Constructors
	
		public vlBalanceForwardParamsDataTable()
		{
			InitMetaData();
		}

		public vlBalanceForwardParamsDataTable( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
		#endregion
				

		protected void InitMetaData()
		{
			this.TableName = "vlBalanceForwardParams";
			
			DataColumn column;
			column = new DataColumn("plID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			// plYear is a 32-bit integer column, so assigned values are converted to Int32 and
			// input that cannot be converted is rejected.
			column = new DataColumn("plYear", typeof(System.Int32));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plUserID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plWrpsID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plEmplCodes", typeof(System.String));
			// plEmplCodes accepts up to 250 characters, while the From and To columns accept 50
			// each; a 51-character value fails on assignment instead of being truncated.
			column.MaxLength = 250;
			Columns.Add(column);
			column = new DataColumn("plEmplCodeFrom", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plEmplCodeTo", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			
			PrimaryKey = new DataColumn[] { this.Columns["plID"]};
		}
	}
}
