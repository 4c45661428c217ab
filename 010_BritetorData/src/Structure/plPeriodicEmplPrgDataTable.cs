/*
 * Builds the schema of the plPeriodicEmplPrg slDataTable: plID and plPediID identifiers, a
 * plDateFrom and plDateTo pair, and a Decimal plPercent. The parameterless constructor runs
 * InitMetaData, which sets plID as the only PrimaryKey column; the serialization constructor
 * relies on the base class.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	[Serializable]
	public class plPeriodicEmplPrgDataTable : slDataTable
	{

		public plPeriodicEmplPrgDataTable()
		{
			this.InitMetaData();
		}

		public plPeriodicEmplPrgDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicEmplPrg

			// Table preferences
			this.TableName = "plPeriodicEmplPrg";

			DataColumn col = null;
			DataColumn[] pk = null;


			// Columns

				// plID
				col = new DataColumn("plID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plPediID
				col = new DataColumn("plPediID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plDateFrom
				col = new DataColumn("plDateFrom", typeof(System.DateTime));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
				// Unspecified mode keeps dates free of UTC or local conversion when the table is
				// serialized. Both date columns use it, so they stay comparable with each other.
				col.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(col);

				// plDateTo
				col = new DataColumn("plDateTo", typeof(System.DateTime));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
				col.DateTimeMode = DataSetDateTime.Unspecified;
			// The table itself sets no relation between plDateFrom and plDateTo; a row with From
			// later than To is accepted.
			this.Columns.Add(col);

				// plPercent
				col = new DataColumn("plPercent", typeof(System.Decimal));
			// plPercent has no slColumnFlags entry and no range limit, so any Decimal value is
			// stored as given.
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicEmplPrgDataTable

} // namespace Britetor.Data.Structure
