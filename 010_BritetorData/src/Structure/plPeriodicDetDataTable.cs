/*
 * Builds the schema of the plPeriodicDet slDataTable. InitMetaData, run by the parameterless
 * constructor only, adds eleven columns offering several typed value slots (two Decimal, a String,
 * a String holding a Guid value with its table name, and a DateTime) next to the plPediID and
 * plFideID identifiers, and makes plID the PrimaryKey. Two trailing columns are flagged fVirtual.
 * The serialization constructor restores state through the base class instead.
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
	public class plPeriodicDetDataTable : slDataTable
	{

		public plPeriodicDetDataTable()
		{
			this.InitMetaData();
		}

		public plPeriodicDetDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicDet

			// Table preferences
			this.TableName = "plPeriodicDet";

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

				// plFideID
				col = new DataColumn("plFideID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plEmplFloatValue
				col = new DataColumn("plEmplFloatValue", typeof(System.Decimal));
			this.Columns.Add(col);

				// plFloatValue
				col = new DataColumn("plFloatValue", typeof(System.Decimal));
			this.Columns.Add(col);

				// plStringValue
				col = new DataColumn("plStringValue", typeof(System.String));
				// MaxLength 255 makes the DataTable reject longer strings; assigning a value of
				// 256 characters throws instead of truncating.
				col.MaxLength = 255;
			this.Columns.Add(col);

				// plGuidValue
				col = new DataColumn("plGuidValue", typeof(System.String));
			// plGuidValue is typed String with no MaxLength, so any length is accepted and nothing
			// checks that the text is a valid Guid.
			this.Columns.Add(col);

				// plGuidTable
				col = new DataColumn("plGuidTable", typeof(System.String));
				col.MaxLength = 50;
			this.Columns.Add(col);

				// plDateTimeValue
				col = new DataColumn("plDateTimeValue", typeof(System.DateTime));
				// DataSetDateTime.Unspecified stores DateTime values without UTC or local
				// conversion, and the mode cannot be changed once the table holds rows.
				col.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(col);

				// plEntityID
				col = new DataColumn("plEntityID", typeof(System.String));
				// plEntityID and plTemporary carry the fVirtual flag rather than fPrimaryKey;
				// plTemporary is Int16, not Boolean.
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fVirtual);
			this.Columns.Add(col);

				// plTemporary
				col = new DataColumn("plTemporary", typeof(System.Int16));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fVirtual);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicDetDataTable

} // namespace Britetor.Data.Structure
