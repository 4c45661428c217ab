using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{ // Table: vlPayrollTypes

	/// <summary>
	/// Payroll types in use. Each row pairs a plID key with a plPatyID and a plUsed Int16 value.
	/// </summary>
	[System.Serializable()]
	public class vlPayrollTypesDataTable : slDataTable
	{
		public vlPayrollTypesDataTable() : base() 
		{
			InitMetaData();
		}

		/// <summary>
		/// The deserialization path takes its schema from the stream and does not rebuild it.
		/// </summary>
		public vlPayrollTypesDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context) 
		{ 
		}

		protected void InitMetaData()
		{
			// TableName
			this.TableName = "vlPayrollTypes";

			// Create and Add the Columns			
			DataColumn col;			
			
			// Column plID Type System.String Caption plID
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPatyID Type System.String Caption plPatyID
			col = new DataColumn("plPatyID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plUsed Type System.Int16 Caption plUsed
			col = new DataColumn("plUsed", typeof(System.Int16));
			this.Columns.Add(col);

			// Create and Add Constraints
			DataColumn[] PKey = new DataColumn[1];
			// Only plID is unique. The same plPatyID can appear in several rows.
			PKey[0] = this.Columns["plID"];
			this.PrimaryKey = PKey;

		} //InitMetaData

	} // End [Serializable] class

} // End Namespace
