/*
 * Declares the plCustomWages table: twelve columns keyed on plID, mostly Int16 and string. Only
 * plID, plDescription and plRevNum are flagged COMPUTED, and plIsFromServer is the only column
 * that carries DO_NOT_UPSERT.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plCustomWagesDataTable : slDataTable
    {
		public plCustomWagesDataTable()
		{
			InitMetaData();
		}

		public plCustomWagesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plCustomWages";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plDescription", typeof(System.String));
			col.MaxLength = 100;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plCategory", typeof(System.Int16));
			Columns.Add(col);
			col = new DataColumn("plKind", typeof(System.Int16));
			Columns.Add(col);
			// plSurcharges is a string capped at 100 characters, not a number, and nothing here
			// parses its contents.
			col = new DataColumn("plSurcharges", typeof(System.String));
			col.MaxLength = 100;
			Columns.Add(col);
			col = new DataColumn("plTaxation", typeof(System.Int16));
			Columns.Add(col);
			col = new DataColumn("plRevNum", typeof(System.Int32));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// plCode has no flag here, unlike plCode in plContract, where it is flagged COMPUTED.
			col = new DataColumn("plCode", typeof(System.String));
			col.MaxLength = 50;
			Columns.Add(col);
			// plNotes has no MaxLength, so strings of any length are accepted.
			col = new DataColumn("plNotes", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plWageType", typeof(System.Int16));
			Columns.Add(col);
			col = new DataColumn("plPacnIDOther", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plIsFromServer", typeof(System.Int16));
			// Each column stores a single slColumnFlags value, so this column is DO_NOT_UPSERT and
			// not COMPUTED; no column in these tables combines the two.
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
