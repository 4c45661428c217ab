/*
 * Builds the in-memory schema of a table named plCommunity. It adds five columns in a fixed order,
 * makes the string column plID the primary key, and tags four columns with an slColumnFlags
 * extended property. Only the parameterless constructor builds this schema. The serialization
 * constructor skips InitMetaData and leaves the columns to whatever the base restores.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plCommunityDataTable : slDataTable
    {
		public plCommunityDataTable()
		{
			InitMetaData();
		}

		public plCommunityDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plCommunity";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			// ADO.NET ignores extended properties, so the COMPUTED value matters only to code that
			// reads the slColumnFlags key.
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plCode", typeof(System.String));
			col.MaxLength = 15;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plDescription", typeof(System.String));
			col.MaxLength = 100;
			Columns.Add(col);
			col = new DataColumn("plRevNum", typeof(System.Int32));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plMuniID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
