/*
 * Declares the plCoverageCodeNum table: ten columns, every one flagged COMPUTED, with plID as the
 * primary key. Types mix string, Int32, Decimal and Int16, and two string columns are capped at 10
 * and 1000 characters.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plCoverageCodeNumDataTable : slDataTable
    {
		public plCoverageCodeNumDataTable()
		{
			InitMetaData();
		}

		public plCoverageCodeNumDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plCoverageCodeNum";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plRevNum", typeof(System.Int32));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plCode", typeof(System.String));
			// plCode allows at most 10 characters, while plDescription below allows 1000, the
			// largest cap in any of these tables.
			col.MaxLength = 10;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plDescription", typeof(System.String));
			col.MaxLength = 1000;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plEmployeeFactor", typeof(System.Decimal));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plEmployerFactor", typeof(System.Decimal));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// plTotalFactor is an ordinary stored column, not a DataColumn.Expression, so nothing
			// here ties it to plEmployeeFactor or plEmployerFactor. Factors of 1.5 and 2.0 can sit
			// beside any total value.
			col = new DataColumn("plTotalFactor", typeof(System.Decimal));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// plaMonth and plaYear are Int16 with no range check, so the table accepts a month of
			// 13 or a year of 0.
			col = new DataColumn("plaMonth", typeof(System.Int16));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plaYear", typeof(System.Int16));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plIsUserDefined", typeof(System.Int16));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
