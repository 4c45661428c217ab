/*
 * Builds the vlOAEDExpPayEvent table: seven columns keyed on plID, each tagged with ManualRefresh
 * in its slColumnFlags extended property. The layout matches vlPayCalcEvents column for column,
 * except that plOAEDExpID takes the second place and plCode is capped at 20 characters instead of
 * 50.
 */
using System;
using System.Data;
using DalreTix.Base.DbUtils;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.Structure {

	[Serializable()]
	public class vlOAEDExpPayEventDataTable : slDataTable {
		public vlOAEDExpPayEventDataTable() {
			InitMetaData();
		}

		public vlOAEDExpPayEventDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Must run only once, because a second call throws DuplicateNameException.
		/// </summary>
		protected void InitMetaData() {
			this.TableName = "vlOAEDExpPayEvent";
			
			DataColumn tmp = new DataColumn("plID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plOAEDExpID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plPaevID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plCode", typeof(System.String));
		    // plCode is capped at 20 characters, while vlPayCalcEvents allows 50. Copying a 21- to
		    // 50-character code from there into this table throws ArgumentException.
		    tmp.MaxLength = 20;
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

			// A boxed short, and unboxing it directly as int throws InvalidCastException.
			tmp = new DataColumn("plSelected", typeof(System.Int16));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			// plID must be unique and non-null, and a duplicate throws ConstraintException.
			this.PrimaryKey = new DataColumn[]{this.Columns["plID"]};
		}
	}
}
