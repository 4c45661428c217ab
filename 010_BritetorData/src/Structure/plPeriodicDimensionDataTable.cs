/*
 * Builds the schema of the plPeriodicDimension slDataTable. InitMetaData, run by the parameterless
 * constructor, adds six columns: the String identifier plID, a length-limited plCode and
 * plDescription, an Int32 plRevNum, plAttempt as a String of up to 100 characters, and an Int16
 * plReserved. plID is then made the PrimaryKey. The serialization constructor relies on the base
 * class to restore the columns.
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
	public class plPeriodicDimensionDataTable : slDataTable
	{

		public plPeriodicDimensionDataTable()
		{
			this.InitMetaData();
		}

		public plPeriodicDimensionDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicDimension

			// Table preferences
			this.TableName = "plPeriodicDimension";

			DataColumn col = null;
			DataColumn[] pk = null;


			// Columns

				// plID
				col = new DataColumn("plID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plCode
				col = new DataColumn("plCode", typeof(System.String));
				// MaxLength 50 causes codes longer than 50 characters to throw on assignment.
				// plCode is flagged fPrimaryKey, but the DataTable does not make it unique.
				col.MaxLength = 50;
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plDescription
				col = new DataColumn("plDescription", typeof(System.String));
				col.MaxLength = 100;
			this.Columns.Add(col);

				// plRevNum
				col = new DataColumn("plRevNum", typeof(System.Int32));
				// plRevNum is Int32, unlike the Int16 flag-style columns elsewhere, and carries
				// the fPrimaryKey tag.
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plAttempt
				col = new DataColumn("plAttempt", typeof(System.String));
				// plAttempt is text here, while plPerIrregularWage declares a column of the same
				// name as Int16.
				col.MaxLength = 100;
			this.Columns.Add(col);

				// plReserved
				col = new DataColumn("plReserved", typeof(System.Int16));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicDimensionDataTable

} // namespace Britetor.Data.Structure
