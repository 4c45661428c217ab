using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{ // Table: vlPayrollLogHeader

	/// <summary>
	/// In-memory header of a payroll processing log. It has the same construction and key rules as
	/// the other tables in this namespace.
	/// </summary>
	[System.Serializable()]
	public class vlPayrollLogHeaderDataTable : slDataTable
	{
		public vlPayrollLogHeaderDataTable() : base() 
		{
			InitMetaData();
		}

		/// <summary>
		/// Columns come back from the serialized state. InitMetaData is not called here, so the
		/// columns are not added twice.
		/// </summary>
		public vlPayrollLogHeaderDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context) 
		{ 
		}

		protected void InitMetaData()
		{
			// TableName
			this.TableName = "vlPayrollLogHeader";

			// Create and Add the Columns			
			DataColumn col;			
			
			// Column plID Type System.String Caption plID
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plSubsystem Type System.Int16 Caption plSubsystem
			col = new DataColumn("plSubsystem", typeof(System.Int16));
			// plSubsystem is Int16 but carries the NVarChar flag. Code that reads the flag treats
			// it as text.
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plEmplID Type System.String Caption plEmplID
			col = new DataColumn("plEmplID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPersID Type System.String Caption plPersID
			col = new DataColumn("plPersID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPeriID Type System.String Caption plPeriID
			col = new DataColumn("plPeriID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plAttempt Type System.Int16 Caption plAttempt
			col = new DataColumn("plAttempt", typeof(System.Int16));
			// plAttempt in this table has no column flag, unlike plAttempt in vlPayrollCalcParams.
			// Both are still Int16.
			this.Columns.Add(col);

			// Column plProcessNum Type System.Int32 Caption plProcessNum
			col = new DataColumn("plProcessNum", typeof(System.Int32));
			// plProcessNum is the only Int32 column in these tables, and it carries the NVarChar
			// flag.
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plCoctID Type System.String Caption plCoctID
			col = new DataColumn("plCoctID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPatyID Type System.String Caption plPatyID
			col = new DataColumn("plPatyID", typeof(System.String));
			// plPatyID, plPaprID and plPaleID have no flag in this table, although
			// vlPayrollCalcParams flags its columns of the same names.
			this.Columns.Add(col);

			// Column plPaprID Type System.String Caption plPaprID
			col = new DataColumn("plPaprID", typeof(System.String));
			this.Columns.Add(col);

			// Column plPaleID Type System.String Caption plPaleID
			col = new DataColumn("plPaleID", typeof(System.String));
			this.Columns.Add(col);

			// Column plPaymentDate Type System.DateTime Caption plPaymentDate
			col = new DataColumn("plPaymentDate", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plPeriod Type System.String Caption plPeriod
			col = new DataColumn("plPeriod", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Create and Add Constraints
			DataColumn[] PKey = new DataColumn[1];
			// plID alone identifies a log header. Every row needs a distinct, non-null plID.
			PKey[0] = this.Columns["plID"];
			this.PrimaryKey = PKey;

		} //InitMetaData

	} // End [Serializable] class

} // End Namespace
