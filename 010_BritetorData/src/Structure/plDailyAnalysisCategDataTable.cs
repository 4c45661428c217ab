/*
 * Declares the plDailyAnalysisCateg table: six columns keyed on plID, with plCode capped at 15
 * characters, plDescription at 100, and plCatType and plReserved stored as Int16.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plDailyAnalysisCategDataTable : slDataTable
    {
		public plDailyAnalysisCategDataTable()
		{
			InitMetaData();
		}

		public plDailyAnalysisCategDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plDailyAnalysisCateg";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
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
			// plCatType is flagged COMPUTED but plReserved in the next step is not, while
			// plContract flags its plReserved column; the same column name does not mean the same
			// flag.
			col = new DataColumn("plCatType", typeof(System.Int16));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plReserved", typeof(System.Int16));
			Columns.Add(col);
			// plCode is not unique: only plID gets the key's unique constraint, so duplicate codes
			// are accepted.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
