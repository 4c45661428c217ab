/*
 * Declares the plDailyAnalysis table: thirty-two columns keyed on plID, the widest schema among
 * these tables. Fourteen are DateTime columns, each switched to DateTimeMode.Unspecified before it
 * is added. Only plID and plRevNum carry COMPUTED. The last eight columns, plPeriID through
 * plIsScheduled, carry DO_NOT_UPSERT, and all other columns have no flag.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plDailyAnalysisDataTable : slDataTable
    {
		public plDailyAnalysisDataTable()
		{
			InitMetaData();
		}

		public plDailyAnalysisDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plDailyAnalysis";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// plDate holds a full DateTime, and nothing here strips the time part, so two values
			// on the same day can differ.
			col = new DataColumn("plDate", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plEstlID", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plEmplID", typeof(System.String));
			Columns.Add(col);
			// Each From and To pair is two separate columns with no constraint between them, so
			// the table accepts a To that is earlier than its From.
			col = new DataColumn("plActTimeFrom", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plActTimeTo", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plSchedTimeFrom", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plSchedTimeTo", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plResTimeFrom", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plResTimeTo", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plClmaID", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plDcatID", typeof(System.String));
			Columns.Add(col);
			// Comments are capped at 255 characters, and assigning a longer string throws.
			col = new DataColumn("plComments", typeof(System.String));
			col.MaxLength = 255;
			Columns.Add(col);
			col = new DataColumn("plRevNum", typeof(System.Int32));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plAbsaID", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plAbscID", typeof(System.String));
			Columns.Add(col);
			// plProtected is a plain Int16, and nothing in the schema makes a row read-only based
			// on it; DataColumn.ReadOnly stays false.
			col = new DataColumn("plProtected", typeof(System.Int16));
			Columns.Add(col);
			col = new DataColumn("plPasdID", typeof(System.String));
			Columns.Add(col);
			// The six columns ending in s are a second set of From/To DateTime values, separate
			// from the ones above that share the name without the s. Their ordinals run from 18 to
			// 23.
			col = new DataColumn("plActTimeFroms", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plActTimeTos", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plSchedTimeFroms", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plSchedTimeTos", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plResTimeFroms", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plResTimeTos", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			// From here to the end, every column is flagged DO_NOT_UPSERT instead of COMPUTED.
			// Their ordinals are 24 to 31, after all the columns without that flag.
			col = new DataColumn("plPeriID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			col = new DataColumn("plEsteID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			col = new DataColumn("plValidDate", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			// plCalcSignature, at 200 characters, is the only column in the DO_NOT_UPSERT block
			// with a length cap.
			col = new DataColumn("plCalcSignature", typeof(System.String));
			col.MaxLength = 200;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			col = new DataColumn("plContractID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			col = new DataColumn("plPersonID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			col = new DataColumn("plIsTemp", typeof(System.Int16));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			col = new DataColumn("plIsScheduled", typeof(System.Int16));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			// With plID as the key, Rows.Find(id) works and a row without a plID is rejected;
			// other columns, even plEmplID and plDate, may be null or repeat.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
