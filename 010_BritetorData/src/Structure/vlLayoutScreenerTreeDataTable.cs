/*
 * Builds the in-memory schema of the vlLayoutScreenerTree table: twelve columns keyed on plID. The
 * parameterless constructor adds the columns, and the serialization constructor leaves the schema
 * to the base class. plParentID and plRootID are plain string columns with no DataRelation or
 * constraint tying them to plID, so the table never checks that a referenced parent or root row
 * exists.
 */
using System;
using System.Data;
using DalreTix.Base.DbUtils;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.Structure {

	/// <summary>
	/// The attribute works with the (SerializationInfo, StreamingContext) constructor below, which
	/// is called to rebuild the table when it is deserialized.
	/// </summary>
	[Serializable()]
	public class vlLayoutScreenerTreeDataTable : slDataTable {
		public vlLayoutScreenerTreeDataTable() {
			// Fresh instances get their columns here, so every new table starts with the full
			// schema before any row is added.
			InitMetaData();
		}

		/// <summary>
		/// InitMetaData is not called on this path, and the columns are left to the base
		/// constructor and the serialized state.
		/// </summary>
		public vlLayoutScreenerTreeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Call this only once, on a table with no columns. A second call reaches Columns.Add with
		/// a name already present and throws DuplicateNameException. Column ordinals follow the Add
		/// order, so plID is 0 and plScreenID is 11.
		/// </summary>
		protected void InitMetaData() {
			this.TableName = "vlLayoutScreenerTree";
			
			DataColumn tmp = new DataColumn("plID", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plDescription", typeof(System.String));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plParentID", typeof(System.String));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plRootID", typeof(System.String));
		    this.Columns.Add(tmp);

			// Int16 rather than bool or Int32, so a value read back is a boxed short, and casting
			// it straight to int throws InvalidCastException.
			tmp = new DataColumn("plNodeType", typeof(System.Int16));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plOrder", typeof(System.Int32));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plHasChange", typeof(System.Int16));
		    tmp.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ManualRefresh;
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plKeyID", typeof(System.String));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plColumn", typeof(System.Int16));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plHistoricField", typeof(System.Byte[]));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plUsedInBrowser", typeof(System.Int16));
		    this.Columns.Add(tmp);

			tmp = new DataColumn("plScreenID", typeof(System.String));
		    this.Columns.Add(tmp);

			// Making plID the key makes it unique and non-null. Adding a second row with the same
			// plID throws ConstraintException, and Rows.Find can look rows up by it.
			this.PrimaryKey = new DataColumn[]{this.Columns["plID"]};
		}
	}
}
