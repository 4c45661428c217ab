/*
 * Builds the schema of the three-column plPeriodicDetH slDataTable: plID, plPediID and plHistID,
 * all String and all tagged fPrimaryKey through slColumnFlags. The parameterless constructor runs
 * InitMetaData; the serialization constructor relies on the base class.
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
	public class plPeriodicDetHDataTable : slDataTable
	{

		public plPeriodicDetHDataTable()
		{
			this.InitMetaData();
		}

		public plPeriodicDetHDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicDetH

			// Table preferences
			this.TableName = "plPeriodicDetH";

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

				// plHistID
				col = new DataColumn("plHistID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			// Only plID enters the PrimaryKey array. A second row with the same plPediID and
			// plHistID but a new plID is therefore accepted by the DataTable.
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicDetHDataTable

} // namespace Britetor.Data.Structure
