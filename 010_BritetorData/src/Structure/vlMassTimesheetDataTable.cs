/*
 * Builds the vlMassTimesheet table schema: ten columns keyed on plID. These are the string
 * references plProjID, plPrtaID, plActyID and plPeriID, a byte-array plEmplIDs, a
 * plDateFrom/plDateTo pair, an Int16 plCentrEntry and a Decimal plHours. The serialization
 * constructor adds no columns and relies on the base class.
 */
using System;
using System.Data;
using DalreTix.Base.DbUtils;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.Structure {

	[Serializable()]
	public class vlMassTimesheetDataTable : slDataTable {
		public vlMassTimesheetDataTable() {
			InitMetaData();
		}

		public vlMassTimesheetDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Call this once only, because a repeated call throws DuplicateNameException on the first
		/// column.
		/// </summary>
		protected void InitMetaData() {
			this.TableName = "vlMassTimesheet";
			
			DataColumn tmp = new DataColumn("plID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plProjID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPrtaID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plActyID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// Here the byte-array plEmplIDs carries the ManualRefresh flag, while the column of
			// the same name in vlMassCalcRetro has none.
			tmp = new DataColumn("plEmplIDs", typeof(System.Byte[]));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPeriID", typeof(System.String));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plDateFrom", typeof(System.DateTime));
		    // Setting DateTimeMode before rows exist avoids the InvalidOperationException raised
		    // when the mode changes on a populated table. Nothing checks that plDateFrom is not
		    // after plDateTo.
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plDateTo", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			// A boxed short on read, so cast to short before widening.
			tmp = new DataColumn("plCentrEntry", typeof(System.Int16));
		    this.Columns.Add(tmp);

			// Decimal keeps fractional hours exact, so 7.5 stays 7.5 with no binary floating-point
			// rounding.
			tmp = new DataColumn("plHours", typeof(System.Decimal));
		    this.Columns.Add(tmp);

			// Duplicate plID values throw ConstraintException.
			this.PrimaryKey = new DataColumn[]{this.Columns["plID"]};
		}
	}
}
