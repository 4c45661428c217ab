/*
 * Builds the schema of the plPeriodicDimPale slDataTable, three String columns plID, plPemeID and
 * plPaleID, all tagged fPrimaryKey in slColumnFlags. InitMetaData runs only from the parameterless
 * constructor, and the serialization constructor defers to the base class.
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
	public class plPeriodicDimPaleDataTable : slDataTable
	{

		public plPeriodicDimPaleDataTable()
		{
			this.InitMetaData();
		}

		public plPeriodicDimPaleDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicDimPale

			// Table preferences
			this.TableName = "plPeriodicDimPale";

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

				// plPaleID
				col = new DataColumn("plPaleID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			// The DataTable enforces uniqueness on plID alone. Two rows sharing the same plPemeID
			// and plPaleID pair are not rejected, whatever the flags say.
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicDimPaleDataTable

} // namespace Britetor.Data.Structure
