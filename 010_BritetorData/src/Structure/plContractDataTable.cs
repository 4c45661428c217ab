/*
 * Declares the plContract table schema: nine columns keyed on plID. Five of them (plID, plRevNum,
 * plCode, plComment, plReserved) are flagged COMPUTED and the other four have no flag.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plContractDataTable : slDataTable
    {
		public plContractDataTable()
		{
			InitMetaData();
		}

		public plContractDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plContract";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plRevNum", typeof(System.Int32));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plCode", typeof(System.String));
			// Sets a 50-character cap; assigning a longer string to plCode throws
			// ArgumentException rather than truncating it.
			col.MaxLength = 50;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plDescription", typeof(System.String));
			col.MaxLength = 255;
			Columns.Add(col);
			// plComment and plDescription share the 255-character limit, but only plComment is
			// flagged COMPUTED.
			col = new DataColumn("plComment", typeof(System.String));
			col.MaxLength = 255;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// In this Int16 column values are converted on assignment, and anything outside
			// -32768..32767 fails the conversion and throws.
			col = new DataColumn("plReserved", typeof(System.Int16));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plPakiID", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plAggrID", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plAgspID", typeof(System.String));
			Columns.Add(col);
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
