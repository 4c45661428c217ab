/*
 * Declares the plContractSetOfRule table: a string key plID, string columns plCoctID and plSofrID,
 * and an Int32 plCalcOrder, all four flagged COMPUTED.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plContractSetOfRuleDataTable : slDataTable
    {
		public plContractSetOfRuleDataTable()
		{
			InitMetaData();
		}

		public plContractSetOfRuleDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plContractSetOfRule";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plCoctID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plSofrID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// The column only holds the number; nothing here sorts rows by plCalcOrder or keeps
			// its values unique.
			col = new DataColumn("plCalcOrder", typeof(System.Int32));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// Only plID is unique, so several rows may share one plCoctID and plSofrID pair as
			// long as their plID differs.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
