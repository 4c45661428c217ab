/*
 * Builds the vlPayCalcEvents table: seven columns keyed on plID, each tagged ManualRefresh in its
 * slColumnFlags extended property. The layout mirrors vlOAEDExpPayEvent, except that plPaCalcID is
 * the second column and plCode allows 50 characters instead of 20. Only the parameterless
 * constructor adds columns, and the serialization constructor leaves the schema to the base class.
 */
using System;
using System.Data;
using DalreTix.Base.DbUtils;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.Structure {

	[Serializable()]
	public class vlPayCalcEventsDataTable : slDataTable {
		public vlPayCalcEventsDataTable() {
			InitMetaData();
		}

		public vlPayCalcEventsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Call this once, because a second call throws DuplicateNameException.
		/// </summary>
		protected void InitMetaData() {
			this.TableName = "vlPayCalcEvents";
			
			DataColumn tmp = new DataColumn("plID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaCalcID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaevID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plCode", typeof(System.String));
		    // Codes of 21 to 50 characters fit here but are rejected if copied into
		    // vlOAEDExpPayEvent, whose plCode cap is 20.
		    tmp.MaxLength = 50;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plDescription", typeof(System.String));
		    tmp.MaxLength = 100;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaymentDate", typeof(System.DateTime));
		    tmp.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// Stored as Int16, so a direct cast of the cell to int throws InvalidCastException.
			tmp = new DataColumn("plSelected", typeof(System.Int16));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// plID must be unique and non-null.
			this.PrimaryKey = new DataColumn[]{this.Columns["plID"]};
		}
	}
}
