/*
 * Builds the vlOAEDExportParams table: 35 columns keyed on plID, which is added first. Several
 * references are single-valued strings with no length cap (plPeriID, plPatyID, plPaprID, plPaleID,
 * plCompany, plSite). The code groups repeat the 250/50/50 Codes/From/To caps, and hire, end and
 * pay dates come as From/To pairs. plCleanWages is the only Decimal column, and plEmplIDs is a
 * 4000-character string rather than a byte array.
 */
using System;
using System.Data;
using DalreTix.Base.DbUtils;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.Structure {

	[Serializable()]
	public class vlOAEDExportParamsDataTable : slDataTable {
		public vlOAEDExportParamsDataTable() {
			InitMetaData();
		}

		public vlOAEDExportParamsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Run this only once per instance, because re-adding these names throws
		/// DuplicateNameException.
		/// </summary>
		protected void InitMetaData() {
			this.TableName = "vlOAEDExportParams";
			
			DataColumn tmp = new DataColumn("plID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPeriID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// plPatyID, plPaprID and plPaleID keep the default MaxLength of -1, so strings of any
			// length are accepted.
			tmp = new DataColumn("plPatyID", typeof(System.String));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaprID", typeof(System.String));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaleID", typeof(System.String));
		    this.Columns.Add(tmp);

			// Int16, so a value above 32767 cannot be stored, and assigning 40000 is rejected
			// during conversion.
			tmp = new DataColumn("plAttempt", typeof(System.Int16));
		    this.Columns.Add(tmp);

			// The order here is From, To, Codes, while vlMassCalcRetro uses From, Codes, To, so
			// copying between the two tables by ordinal puts values in the wrong columns.
			tmp = new DataColumn("plCodeFrom", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plCodeTo", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plCodes", typeof(System.String));
		    tmp.MaxLength = 250;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaymentDate", typeof(System.DateTime));
		    // DateTimeMode must be set while the table is still empty. Unspecified writes no
		    // time-zone offset on serialization.
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plUserID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plWrpsID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plCompany", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plSite", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// The plEmplCodes group uses the same caps of 250 for the list and 50 for each bound.
			tmp = new DataColumn("plEmplCodes", typeof(System.String));
		    tmp.MaxLength = 250;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEmplCodeFrom", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEmplCodeTo", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plContCodes", typeof(System.String));
		    tmp.MaxLength = 250;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plContCodeFrom", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plContCodeTo", typeof(System.String));
		    tmp.MaxLength = 50;
		    this.Columns.Add(tmp);

			// No date pair is checked for From not being later than To.
			tmp = new DataColumn("plHireDateFrom", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plHireDateTo", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEndDateFrom", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEndDateTo", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaevID", typeof(System.String));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEmplModels", typeof(System.String));
		    tmp.MaxLength = 4000;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPatmIDs", typeof(System.String));
		    tmp.MaxLength = 2000;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPayDateFrom", typeof(System.DateTime));
		    // Unlike the hire and end date bounds, the pay-date bounds carry the ManualRefresh
		    // flag.
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPayDateTo", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEnableLog", typeof(System.Int16));
		    this.Columns.Add(tmp);

			// Decimal keeps amounts exact, so 1234.56 stays 1234.56 with no binary rounding.
			tmp = new DataColumn("plCleanWages", typeof(System.Decimal));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEmplIDs", typeof(System.String));
		    // A string capped at 4000 characters, while plEmplIDs in vlMassCalcRetro and
		    // vlMassTimesheet is a byte array. Values cannot be copied between them without
		    // conversion.
		    tmp.MaxLength = 4000;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPath", typeof(System.String));
		    // A value longer than 250 characters throws ArgumentException on assignment.
		    tmp.MaxLength = 250;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plSubmitCode", typeof(System.String));
		    tmp.MaxLength = 50;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// Int16, so read it back as a boxed short.
			tmp = new DataColumn("plType", typeof(System.Int16));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// A duplicate plID throws ConstraintException.
			this.PrimaryKey = new DataColumn[]{this.Columns["plID"]};
		}
	}
}
