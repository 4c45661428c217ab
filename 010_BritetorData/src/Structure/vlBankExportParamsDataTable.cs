/*
 * Declares the schema of the vlBankExportParams table: forty-three typed columns mixing unbounded
 * strings, length-capped strings, Int16 values and four DateTime columns in Unspecified mode. The
 * parameterless constructor calls InitMetaData, which adds the columns in one fixed sequence and
 * finally sets plID as the DataTable primary key. A table rebuilt through the serialization
 * constructor does not run InitMetaData and depends on the serialized state for its columns. Many
 * columns also carry a PrimaryKey flag in slColumnFlags, which ADO.NET leaves unenforced.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	[Serializable]
	public class vlBankExportParamsDataTable : slDataTable
	{
		#region Constructors
	
		public vlBankExportParamsDataTable()
		{
			// Runs InitMetaData so that rows can be added right after construction.
			InitMetaData();
		}

		/// <summary>
		/// Leaves column setup to the serialized state given to the base constructor; InitMetaData
		/// is not run on this path.
		/// </summary>
		public vlBankExportParamsDataTable( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
		#endregion
				

		/// <summary>
		/// Columns are added in source order, which sets their ordinal positions; code that reads
		/// by index rather than by name depends on this sequence, so new columns belong at the end.
		/// </summary>
		protected void InitMetaData()
		{
			this.TableName = "vlBankExportParams";
			
			DataColumn column;
			column = new DataColumn("plID", typeof(System.String));
			// The slColumnFlags value is free-form extended-property metadata: ADO.NET attaches no
			// constraint to it, so flagged columns such as plPeriID still accept nulls and
			// duplicates.
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plPeriID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plPatyID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plPaprID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plPaleID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plAttempt", typeof(System.Int16));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plCodeFrom", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plCodeTo", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			// plCodes allows 250 characters against 50 for each range bound; setting a longer
			// string throws rather than truncating.
			column = new DataColumn("plCodes", typeof(System.String));
			column.MaxLength = 250;
			Columns.Add(column);
			column = new DataColumn("plPaymentDate", typeof(System.DateTime));
			// Unspecified mode keeps the clock value as assigned and only resets its Kind, so
			// dates are not shifted between time zones when the table is serialized.
			column.DateTimeMode = DataSetDateTime.Unspecified;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plUserID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plWrpsID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plCompanies", typeof(System.String));
			column.MaxLength = 4000;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plSites", typeof(System.String));
			column.MaxLength = 4000;
			Columns.Add(column);
			column = new DataColumn("plEmplCodes", typeof(System.String));
			column.MaxLength = 250;
			Columns.Add(column);
			column = new DataColumn("plEmplCodeFrom", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plEmplCodeTo", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			// Columns without MaxLength, such as plPaevID, accept strings of any length.
			column = new DataColumn("plPaevID", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plEmplModels", typeof(System.String));
			column.MaxLength = 2000;
			Columns.Add(column);
			column = new DataColumn("plPatmIDs", typeof(System.String));
			column.MaxLength = 2000;
			Columns.Add(column);
			column = new DataColumn("plEmplModelID", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plEmplStatus", typeof(System.Int16));
			Columns.Add(column);
			column = new DataColumn("plPrefID", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plRegnID", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plPaspIDs", typeof(System.String));
			column.MaxLength = 2000;
			Columns.Add(column);
			column = new DataColumn("plPayKinds", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plBankID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plNumPaymentOrder", typeof(System.String));
			column.MaxLength = 30;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plCodeCustBank", typeof(System.String));
			column.MaxLength = 50;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plContractNumber", typeof(System.String));
			column.MaxLength = 50;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plJustification", typeof(System.String));
			column.MaxLength = 30;
			Columns.Add(column);
			column = new DataColumn("plSerialNumFloppy", typeof(System.String));
			// A three-character cap: a value like "12" or "123" fits, while "1234" is rejected on
			// assignment.
			column.MaxLength = 3;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plAlphaNet", typeof(System.String));
			column.MaxLength = 10;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plSubmissionDate", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			// plPayDatefrom and plPayDateTo carry no PrimaryKey flag, unlike plPaymentDate and
			// plSubmissionDate, but share the same Unspecified mode.
			column = new DataColumn("plPayDatefrom", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(column);
			column = new DataColumn("plPayDateTo", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(column);
			column = new DataColumn("plBankAccountMaster", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plPaymentOrderCode", typeof(System.String));
			column.MaxLength = 6;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plBranchBIC", typeof(System.String));
			column.MaxLength = 12;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plOrgCode", typeof(System.String));
			column.MaxLength = 3;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plEurobankCode", typeof(System.String));
			column.MaxLength = 3;
			Columns.Add(column);
			// Int16 columns hold values from -32768 to 32767; plPayrollCalc and plEmplStatus
			// accept nothing outside that range.
			column = new DataColumn("plPayrollCalc", typeof(System.Int16));
			Columns.Add(column);
			column = new DataColumn("plBankAccountNum", typeof(System.String));
			column.MaxLength = 100;
			Columns.Add(column);
			
			// Only plID is made unique and non-null here, so Rows.Find takes a single plID value
			// even though many more columns are flagged PrimaryKey above.
			PrimaryKey = new DataColumn[] { this.Columns["plID"]};
		}
	}
}
