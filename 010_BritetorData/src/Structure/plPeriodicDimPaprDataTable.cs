/*
 * Builds the schema of the plPeriodicDimPapr slDataTable: plID, plPemeID and plPaprID, each a
 * String tagged fPrimaryKey. It has the same layout as plPeriodicDimPale and plPeriodicDimPaty,
 * with plPaprID as the third column.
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
	public class plPeriodicDimPaprDataTable : slDataTable
	{

		public plPeriodicDimPaprDataTable()
		{
			this.InitMetaData();
		}

		public plPeriodicDimPaprDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicDimPapr

			// Table preferences
			this.TableName = "plPeriodicDimPapr";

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

				// plPaprID
				col = new DataColumn("plPaprID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			// Setting PrimaryKey constrains plID to be unique and non-null. The plPemeID and
			// plPaprID columns stay unconstrained, so the same pair can appear in many rows.
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicDimPaprDataTable

} // namespace Britetor.Data.Structure
