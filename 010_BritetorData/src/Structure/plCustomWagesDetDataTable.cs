/*
 * Declares the plCustomWagesDet table: four string columns keyed on plID. plID and plCuwaID are
 * flagged COMPUTED, while plFideID and plRuleID have no flag.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plCustomWagesDetDataTable : slDataTable
    {
		public plCustomWagesDetDataTable()
		{
			InitMetaData();
		}

		public plCustomWagesDetDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plCustomWagesDet";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// No DataRelation or ForeignKeyConstraint is created here, so a plCuwaID value is not
			// checked against any other table.
			col = new DataColumn("plCuwaID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plFideID", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plRuleID", typeof(System.String));
			Columns.Add(col);
			// Once the key is set, a row with a null plID is rejected, while the other three
			// columns still allow DBNull.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
