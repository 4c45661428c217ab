/*
 * Builds the in-memory schema of an slDataTable named plPerIrregularWage. The parameterless
 * constructor runs InitMetaData, which sets the table name, adds ten typed columns in a fixed
 * order and makes plID the only column of the ADO.NET PrimaryKey. The serialization constructor
 * hands all state to the base class and skips InitMetaData, so a deserialized table has only the
 * schema the base restores. Most columns carry an slColumnFlags extended property of fPrimaryKey;
 * that is metadata for other code and is separate from the PrimaryKey array.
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
	public class plPerIrregularWageDataTable : slDataTable
	{

		/// <summary>
		/// A table built this way is ready for rows at once. Calling InitMetaData a second time on
		/// the same instance would throw, because Columns.Add rejects a column name already
		/// present.
		/// </summary>
		public plPerIrregularWageDataTable()
		{
			this.InitMetaData();
		}

		public plPerIrregularWageDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPerIrregularWage

			// Table preferences
			this.TableName = "plPerIrregularWage";

			DataColumn col = null;
			DataColumn[] pk = null;


			// Columns

				// plID
				col = new DataColumn("plID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plPeriID
				col = new DataColumn("plPeriID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plPatyID
				col = new DataColumn("plPatyID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plPaprID
				col = new DataColumn("plPaprID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plAttempt
				col = new DataColumn("plAttempt", typeof(System.Int16));
				// plAttempt is Int16 here, while plPeriodicDimension declares a column of the same
				// name as a String of at most 100 characters, so values cannot be copied between
				// the two without conversion.
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plCalcBase
				col = new DataColumn("plCalcBase", typeof(System.Decimal));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plCurrID
				col = new DataColumn("plCurrID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plFideIDHist
				col = new DataColumn("plFideIDHist", typeof(System.String));
			// plFideIDHist is the one column in this table added without an slColumnFlags entry,
			// so code reading that property must cope with it being absent.
			this.Columns.Add(col);

				// plSciiID
				col = new DataColumn("plSciiID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plPediID
				col = new DataColumn("plPediID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			// Setting PrimaryKey makes plID unique and non-null, so adding a row with a missing or
			// repeated plID throws; the other fPrimaryKey-flagged columns get no such constraint
			// from the DataTable.
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPerIrregularWageDataTable

} // namespace Britetor.Data.Structure
