/*
 * Builds the vlPayOvertime table: fourteen columns keyed on plID. Only plID and plReqDate carry
 * the ManualRefresh flag. Time data comes as two start/end DateTime pairs and a Decimal
 * plDuration, and the table neither computes plDuration nor checks it against those times.
 */
using System;
using System.Data;
using DalreTix.Base.DbUtils;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.Structure {

	[Serializable()]
	public class vlPayOvertimeDataTable : slDataTable {
		public vlPayOvertimeDataTable() {
			InitMetaData();
		}

		public vlPayOvertimeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Runs once from the parameterless constructor, and a repeated call throws
		/// DuplicateNameException.
		/// </summary>
		protected void InitMetaData() {
			this.TableName = "vlPayOvertime";
			
			DataColumn tmp = new DataColumn("plID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// Decimal keeps fractions exact, so 1.25 stays 1.25.
			tmp = new DataColumn("plDuration", typeof(System.Decimal));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plStartTime", typeof(System.DateTime));
		    // DateTimeMode is set before rows exist, because changing it later throws
		    // InvalidOperationException.
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEndTime", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			// No MaxLength, unlike plAse and plComments, which are capped at 255 characters.
			tmp = new DataColumn("plSepeRes", typeof(System.String));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plAse", typeof(System.String));
		    // Assigning 256 characters throws ArgumentException.
		    tmp.MaxLength = 255;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plComments", typeof(System.String));
		    tmp.MaxLength = 255;
		    this.Columns.Add(tmp);

			// plCancellation, plUpdateSepe and plOvertime are Int16, so they read back as boxed
			// shorts.
			tmp = new DataColumn("plCancellation", typeof(System.Int16));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plUpdateSepe", typeof(System.Int16));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plOvertime", typeof(System.Int16));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plDistance", typeof(System.Decimal));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plReqDate", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plStartTimesec", typeof(System.DateTime));
		    // The second start/end pair is independent of the first, and nothing ties the two
		    // together.
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plEndTimesec", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    this.Columns.Add(tmp);

			// A duplicate plID throws ConstraintException.
			this.PrimaryKey = new DataColumn[]{this.Columns["plID"]};
		}
	}
}
