/*
 * Declares the plDataInsur table: twenty columns keyed on plID, mixing string, Int16, Int32,
 * Decimal and DateTime types. plID and plHeinID are flagged COMPUTED, four columns carry
 * READ_ONLY, and plWakiIDCode is the only column with DO_NOT_UPSERT.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plDataInsurDataTable : slDataTable
    {
		public plDataInsurDataTable()
		{
			InitMetaData();
		}

		public plDataInsurDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plDataInsur";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plHeinID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plEmplID", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plAMKA", typeof(System.String));
			// plAMKA is capped at 11 characters and plTIN below at 9. A longer value throws, and a
			// shorter one is accepted because no minimum is enforced.
			col.MaxLength = 11;
			// READ_ONLY exists only in the extended property. DataColumn.ReadOnly stays false, so
			// ADO.NET still lets code write plAMKA, plTIN and the two salary totals.
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.READ_ONLY;
			Columns.Add(col);
			col = new DataColumn("plTIN", typeof(System.String));
			col.MaxLength = 9;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.READ_ONLY;
			Columns.Add(col);
			col = new DataColumn("plPatyID", typeof(System.String));
			Columns.Add(col);
			// plSalaryYearMonth is a free string with no MaxLength, and nothing here checks its
			// format.
			col = new DataColumn("plSalaryYearMonth", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plWorkDays", typeof(System.Int32));
			Columns.Add(col);
			col = new DataColumn("plCurrID", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plTotalSalary", typeof(System.Decimal));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.READ_ONLY;
			Columns.Add(col);
			col = new DataColumn("plInsuredSalary", typeof(System.Decimal));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.READ_ONLY;
			Columns.Add(col);
			// plContribution and plEmplContribution are stored independently, each with its own
			// Int16 type column, and nothing ties them to plTotalSalary or plInsuredSalary.
			col = new DataColumn("plContribution", typeof(System.Decimal));
			Columns.Add(col);
			col = new DataColumn("plComments", typeof(System.String));
			col.MaxLength = 50;
			Columns.Add(col);
			col = new DataColumn("plContributionType", typeof(System.Int16));
			Columns.Add(col);
			col = new DataColumn("plWakiID", typeof(System.String));
			Columns.Add(col);
			// plMonthStart and plMonthEnd use Unspecified mode, and nothing checks that the start
			// comes before the end.
			col = new DataColumn("plMonthStart", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plMonthEnd", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plEmplContribution", typeof(System.Decimal));
			Columns.Add(col);
			col = new DataColumn("plEmplContrType", typeof(System.Int16));
			Columns.Add(col);
			col = new DataColumn("plWakiIDCode", typeof(System.String));
			col.MaxLength = 100;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.DO_NOT_UPSERT;
			Columns.Add(col);
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
