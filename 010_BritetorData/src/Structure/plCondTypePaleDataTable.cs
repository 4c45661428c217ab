/*
 * Declares the plCondTypePale table as three string columns, plID, plPacnID and plPaleID, each
 * flagged COMPUTED, with plID as the single-column primary key.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plCondTypePaleDataTable : slDataTable
    {
		public plCondTypePaleDataTable()
		{
			InitMetaData();
		}

		/// <summary>
		/// Does not call InitMetaData, so the column set of a deserialized table is whatever the
		/// base constructor rebuilds from info.
		/// </summary>
		public plCondTypePaleDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plCondTypePale";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plPacnID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plPaleID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// PrimaryKey takes a DataColumn[], so a one-element array is built, and Rows.Find then
			// takes a single plID value.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
