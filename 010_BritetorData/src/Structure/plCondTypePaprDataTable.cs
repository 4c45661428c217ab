/*
 * Declares the plCondTypePapr table: three string columns, plID, plPacnID and plPaprID, all
 * carrying the COMPUTED flag and keyed on plID.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plCondTypePaprDataTable : slDataTable
    {
		public plCondTypePaprDataTable()
		{
			InitMetaData();
		}

		public plCondTypePaprDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plCondTypePapr";
			DataColumn col;
			// The order of Columns.Add fixes the ordinals (plID is 0, plPacnID 1, plPaprID 2), and
			// Rows.Add(object[]) and ItemArray use that order.
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plPacnID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plPaprID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// plPacnID and plPaprID are not part of the key, so two rows may repeat the same pair
			// as long as their plID values differ.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
