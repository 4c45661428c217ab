/*
 * Builds the schema of the plPeriodicExp slDataTable: plID, plLupeID and plPediID as Strings and
 * plDomainExp as Int16. The parameterless constructor runs InitMetaData and makes plID the
 * PrimaryKey; the serialization constructor restores state through the base class only.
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
	public class plPeriodicExpDataTable : slDataTable
	{

		public plPeriodicExpDataTable()
		{
			this.InitMetaData();
		}

		public plPeriodicExpDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicExp

			// Table preferences
			this.TableName = "plPeriodicExp";

			DataColumn col = null;
			DataColumn[] pk = null;


			// Columns

				// plID
				col = new DataColumn("plID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plLupeID
				col = new DataColumn("plLupeID", typeof(System.String));
			// plLupeID is the only column in this table added without an slColumnFlags entry.
			this.Columns.Add(col);

				// plPediID
				col = new DataColumn("plPediID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plDomainExp
				col = new DataColumn("plDomainExp", typeof(System.Int16));
				// plDomainExp is a numeric Int16 column tagged fPrimaryKey; like the other tagged
				// columns, it is not constrained by the DataTable.
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicExpDataTable

} // namespace Britetor.Data.Structure
