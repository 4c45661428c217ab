/*
 * Builds the vlMassCalcRetro table schema: 26 columns keyed on plID. Most columns are strings with
 * fixed MaxLength caps, grouped as Codes/From/To triples and From/To date pairs, plus two
 * byte-array columns. Only the parameterless constructor adds the columns. The caps are enforced
 * by ADO.NET when a value is assigned, not when the row is saved.
 */
using System;
using System.Data;
using DalreTix.Base.DbUtils;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.Structure {

	[Serializable()]
	public class vlMassCalcRetroDataTable : slDataTable {
		public vlMassCalcRetroDataTable() {
			InitMetaData();
		}

		public vlMassCalcRetroDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Must run once on an empty column collection, because re-adding any of these names throws
		/// DuplicateNameException.
		/// </summary>
		protected void InitMetaData() {
			this.TableName = "vlMassCalcRetro";
			
			DataColumn tmp = new DataColumn("plCompanies", typeof(System.String));
		    // Assigning a 4001-character string to this column throws ArgumentException, so
		    // callers must shorten or split longer values before storing them.
		    tmp.MaxLength = 4000;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// A byte array, unlike the string columns around it, and no MaxLength applies to it.
			tmp = new DataColumn("plEmplIDs", typeof(System.Byte[]));
		    this.Columns.Add(tmp);

			// The plEmploymentCodeFlt group takes 250 characters, and its From and To bounds take
			// 50 each. The same 250/50/50 caps repeat for plContCodes and plCodes below.
			tmp = new DataColumn("plEmploymentCodeFlt", typeof(System.String));
		    tmp.MaxLength = 250;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEmploymentCodeFltFrom", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEmploymentCodeFltTo", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			// plID is added sixth, so its ordinal is 5. It is still the sole primary key set at
			// the end, and code reading by index must use position 5, not 0.
			tmp = new DataColumn("plID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaymentDate", typeof(System.DateTime));
		    // DateTimeMode is set before the column joins the table and before any row exists.
		    // Once rows are present, it can only change between Unspecified and UnspecifiedLocal.
		    // With Unspecified, no time-zone offset is applied when the table is serialized.
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPeriIDs", typeof(System.String));
		    // Capped at 2000 characters, as is plPatmIDs, which is half the 4000 given to plSites,
		    // plPatyIDs, plPaprIDs and plCompanies.
		    tmp.MaxLength = 2000;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plSites", typeof(System.String));
		    tmp.MaxLength = 4000;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plUserID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plWrpsID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPatyIDs", typeof(System.String));
		    tmp.MaxLength = 4000;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaprIDs", typeof(System.String));
		    tmp.MaxLength = 4000;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plContCodeFrom", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plContCodes", typeof(System.String));
		    tmp.MaxLength = 250;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plContCodeTo", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			// The second byte-array column, with no length cap, like plEmplIDs.
			tmp = new DataColumn("plEmplCategory", typeof(System.Byte[]));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEmplModels", typeof(System.String));
		    tmp.MaxLength = 4000;
		    this.Columns.Add(tmp);

			// Dates come in From/To pairs for end and hire dates, and the table does not check
			// that From is not later than To.
			tmp = new DataColumn("plEndDateFrom", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEndDateTo", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plHireDateFrom", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plHireDateTo", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPatmIDs", typeof(System.String));
		    tmp.MaxLength = 2000;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plCodeFrom", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plCodes", typeof(System.String));
		    tmp.MaxLength = 250;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plCodeTo", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			// A unique, non-null plID is required. A duplicate value throws ConstraintException,
			// and Rows.Find searches on this column.
			this.PrimaryKey = new DataColumn[]{this.Columns["plID"]};
		}
	}
}
