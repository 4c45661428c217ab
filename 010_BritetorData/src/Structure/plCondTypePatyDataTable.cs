/*
 * Declares the plCondTypePaty table: string columns plID, plPacnID and plPatyID, each flagged
 * COMPUTED, with plID as the primary key.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plCondTypePatyDataTable : slDataTable
    {
		public plCondTypePatyDataTable()
		{
			// The schema is built in the constructor, so a new table already has its columns and
			// key before any row is added.
			InitMetaData();
		}

		public plCondTypePatyDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plCondTypePaty";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plPacnID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// None of the three columns sets MaxLength, so string length is not limited in this
			// table.
			col = new DataColumn("plPatyID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
