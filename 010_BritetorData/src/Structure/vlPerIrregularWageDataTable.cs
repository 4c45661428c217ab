using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{ // Table: vlPerIrregularWage

	/// <summary>
	/// Irregular wage amounts. Each row carries a Decimal plVasi amount and several string IDs, and
	/// only plID is unique.
	/// </summary>
	[System.Serializable()]
	public class vlPerIrregularWageDataTable : slDataTable
	{
		public vlPerIrregularWageDataTable() : base() 
		{
			InitMetaData();
		}

		/// <summary>
		/// Deserialization restores the existing columns and does not call InitMetaData.
		/// </summary>
		public vlPerIrregularWageDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context) 
		{ 
		}

		protected void InitMetaData()
		{
			// TableName
			this.TableName = "vlPerIrregularWage";

			// Create and Add the Columns			
			DataColumn col;			
			
			// Column plID Type System.String Caption plID
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plAllFideID Type System.String Caption plAllFideID
			col = new DataColumn("plAllFideID", typeof(System.String));
			// Of the string columns, only plID and plPediID carry the NVarChar flag. The other ID
			// columns have no flag and no MaxLength.
			this.Columns.Add(col);

			// Column plPediID Type System.String Caption plPediID
			col = new DataColumn("plPediID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPrevFideID Type System.String Caption plPrevFideID
			col = new DataColumn("plPrevFideID", typeof(System.String));
			this.Columns.Add(col);

			// Column plVasi Type System.Decimal Caption plVasi
			col = new DataColumn("plVasi", typeof(System.Decimal));
			this.Columns.Add(col);

			// Column plCurrentFideID Type System.String Caption plCurrentFideID
			col = new DataColumn("plCurrentFideID", typeof(System.String));
			this.Columns.Add(col);

			// Column plScciID Type System.String Caption plScciID
			col = new DataColumn("plScciID", typeof(System.String));
			this.Columns.Add(col);

			// Create and Add Constraints
			DataColumn[] PKey = new DataColumn[1];
			// plID is the key column. A duplicate or null plID makes the row add fail.
			PKey[0] = this.Columns["plID"];
			this.PrimaryKey = PKey;

		} //InitMetaData

	} // End [Serializable] class

} // End Namespace
