/*
 * Builds the schema of the plPeriodicDimPaty slDataTable: three String columns, plID, plPemeID and
 * plPatyID, all tagged fPrimaryKey. The parameterless constructor runs InitMetaData;
 * deserialization goes through the base class without it.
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
	public class plPeriodicDimPatyDataTable : slDataTable
	{

		public plPeriodicDimPatyDataTable()
		{
			this.InitMetaData();
		}

		public plPeriodicDimPatyDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicDimPaty

			// Table preferences
			this.TableName = "plPeriodicDimPaty";

			DataColumn col = null;
			DataColumn[] pk = null;


			// Columns

				// plID
				col = new DataColumn("plID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plPemeID
				col = new DataColumn("plPemeID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plPatyID
				col = new DataColumn("plPatyID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			// Only plID is placed in PrimaryKey, so a missing or repeated plID throws on insert,
			// while duplicate plPemeID and plPatyID pairs are accepted.
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicDimPatyDataTable

} // namespace Britetor.Data.Structure
