using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{ // Table: vlPayrollCalcParams

	/// <summary>
	/// In-memory layout of one payroll run's parameters. The columns are declared in InitMetaData,
	/// and only plID is the key.
	/// </summary>
	[System.Serializable()]
	public class vlPayrollCalcParamsDataTable : slDataTable
	{
		/// <summary>
		/// A table built from scratch gets its columns and key here. Without InitMetaData it would
		/// be an empty table with no key.
		/// </summary>
		public vlPayrollCalcParamsDataTable() : base() 
		{
			InitMetaData();
		}

		/// <summary>
		/// Deserialization relies on the base class to restore columns and rows. Calling
		/// InitMetaData here as well would add every column a second time and throw a
		/// duplicate-name error.
		/// </summary>
		public vlPayrollCalcParamsDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context) 
		{ 
		}

		/// <summary>
		/// Column order is set by the order of the Add calls below. Positional readers of the rows
		/// depend on it, so insert new columns at the end.
		/// </summary>
		protected void InitMetaData()
		{
			// TableName
			this.TableName = "vlPayrollCalcParams";

			// Create and Add the Columns			
			DataColumn col;			
			
			// Column plID Type System.String Caption plID
			col = new DataColumn("plID", typeof(System.String));
			// The slColumnFlags entry is read through ExtendedProperties, outside ADO.NET itself.
			// Columns that carry no flag simply have no entry.
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPeriID Type System.String Caption plPeriID
			col = new DataColumn("plPeriID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPatyID Type System.String Caption plPatyID
			col = new DataColumn("plPatyID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPaprID Type System.String Caption plPaprID
			col = new DataColumn("plPaprID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plPaleID Type System.String Caption plPaleID
			col = new DataColumn("plPaleID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plAttempt Type System.Int16 Caption plAttempt
			col = new DataColumn("plAttempt", typeof(System.Int16));
			// This Int16 column carries the NVarChar flag, the same as the string ID columns.
			// Anything that reads the flag sees it as NVarChar, not as its .NET type.
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plCodeFrom Type System.String Caption plCodeFrom
			col = new DataColumn("plCodeFrom", typeof(System.String));
			// MaxLength counts characters. Assigning a longer string to the row throws an
			// ArgumentException instead of cutting the value short.
			col.MaxLength = 50;
			this.Columns.Add(col);

			// Column plCodeTo Type System.String Caption plCodeTo
			col = new DataColumn("plCodeTo", typeof(System.String));
			col.MaxLength = 50;
			this.Columns.Add(col);

			// Column plCodes Type System.String Caption plCodes
			col = new DataColumn("plCodes", typeof(System.String));
			col.MaxLength = 250;
			this.Columns.Add(col);

			// Column plPaymentDate Type System.DateTime Caption plPaymentDate
			col = new DataColumn("plPaymentDate", typeof(System.DateTime));
			// Unspecified stores values without any Kind conversion, so serialization does not
			// shift them by the time-zone offset.
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plUserID Type System.String Caption plUserID
			col = new DataColumn("plUserID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plWrpsID Type System.String Caption plWrpsID
			col = new DataColumn("plWrpsID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.NVarChar;
			this.Columns.Add(col);

			// Column plCompanies Type System.String Caption plCompanies
			col = new DataColumn("plCompanies", typeof(System.String));
			// This column and plSites take up to 4000 characters. That is far more than the 50
			// allowed for a single From/To code.
			col.MaxLength = 4000;
			this.Columns.Add(col);

			// Column plSites Type System.String Caption plSites
			col = new DataColumn("plSites", typeof(System.String));
			col.MaxLength = 4000;
			this.Columns.Add(col);

			// Column plEmplCodes Type System.String Caption plEmplCodes
			col = new DataColumn("plEmplCodes", typeof(System.String));
			col.MaxLength = 250;
			this.Columns.Add(col);

			// Column plEmplCodeFrom Type System.String Caption plEmplCodeFrom
			col = new DataColumn("plEmplCodeFrom", typeof(System.String));
			col.MaxLength = 50;
			this.Columns.Add(col);

			// Column plEmplCodeTo Type System.String Caption plEmplCodeTo
			col = new DataColumn("plEmplCodeTo", typeof(System.String));
			col.MaxLength = 50;
			this.Columns.Add(col);

			// Column plContCodes Type System.String Caption plContCodes
			col = new DataColumn("plContCodes", typeof(System.String));
			col.MaxLength = 250;
			this.Columns.Add(col);

			// Column plContCodeFrom Type System.String Caption plContCodeFrom
			col = new DataColumn("plContCodeFrom", typeof(System.String));
			col.MaxLength = 50;
			this.Columns.Add(col);

			// Column plContCodeTo Type System.String Caption plContCodeTo
			col = new DataColumn("plContCodeTo", typeof(System.String));
			col.MaxLength = 50;
			this.Columns.Add(col);

			// Column plHireDateFrom Type System.DateTime Caption plHireDateFrom
			col = new DataColumn("plHireDateFrom", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plHireDateTo Type System.DateTime Caption plHireDateTo
			col = new DataColumn("plHireDateTo", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plEndDateFrom Type System.DateTime Caption plEndDateFrom
			col = new DataColumn("plEndDateFrom", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plEndDateTo Type System.DateTime Caption plEndDateTo
			col = new DataColumn("plEndDateTo", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plPaevID Type System.String Caption plPaevID
			col = new DataColumn("plPaevID", typeof(System.String));
			// This string column has no MaxLength, so ADO.NET puts no limit on its length.
			this.Columns.Add(col);

			// Column plEmplModels Type System.String Caption plEmplModels
			col = new DataColumn("plEmplModels", typeof(System.String));
			col.MaxLength = 4000;
			this.Columns.Add(col);

			// Column plPatmIDs Type System.String Caption plPatmIDs
			col = new DataColumn("plPatmIDs", typeof(System.String));
			col.MaxLength = 2000;
			this.Columns.Add(col);

			// Column plPayDateFrom Type System.DateTime Caption plPayDateFrom
			col = new DataColumn("plPayDateFrom", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plPayDateTo Type System.DateTime Caption plPayDateTo
			col = new DataColumn("plPayDateTo", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plEnableLog Type System.Int16 Caption plEnableLog
			col = new DataColumn("plEnableLog", typeof(System.Int16));
			this.Columns.Add(col);

			// Column plCleanWages Type System.Decimal Caption plCleanWages
			col = new DataColumn("plCleanWages", typeof(System.Decimal));
			this.Columns.Add(col);

			// Column plEmplIDs Type System.Byte[] Caption plEmplIDs
			col = new DataColumn("plEmplIDs", typeof(System.Byte[]));
			this.Columns.Add(col);

			// Column plPath Type System.String Caption plPath
			col = new DataColumn("plPath", typeof(System.String));
			col.MaxLength = 250;
			this.Columns.Add(col);

			// Column plPayrollCalc Type System.Int16 Caption plPayrollCalc
			col = new DataColumn("plPayrollCalc", typeof(System.Int16));
			this.Columns.Add(col);

			// Column plEmplCategory Type System.Byte[] Caption plEmplCategory
			col = new DataColumn("plEmplCategory", typeof(System.Byte[]));
			this.Columns.Add(col);

			// Column plSpecialContract Type System.String Caption plSpecialContract
			col = new DataColumn("plSpecialContract", typeof(System.String));
			this.Columns.Add(col);

			// Column plModPeriodic Type System.Int16 Caption plModPeriodic
			col = new DataColumn("plModPeriodic", typeof(System.Int16));
			this.Columns.Add(col);

			// Column plFideCleanWages Type System.String Caption plFideCleanWages
			col = new DataColumn("plFideCleanWages", typeof(System.String));
			this.Columns.Add(col);

			// Column plToPeriID Type System.String Caption plToPeriID
			col = new DataColumn("plToPeriID", typeof(System.String));
			this.Columns.Add(col);

			// Column plToPaymentDate Type System.DateTime Caption plToPaymentDate
			col = new DataColumn("plToPaymentDate", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Column plToPatyID Type System.String Caption plToPatyID
			col = new DataColumn("plToPatyID", typeof(System.String));
			this.Columns.Add(col);

			// Column plToPaprID Type System.String Caption plToPaprID
			col = new DataColumn("plToPaprID", typeof(System.String));
			this.Columns.Add(col);

			// Column plToPaleID Type System.String Caption plToPaleID
			col = new DataColumn("plToPaleID", typeof(System.String));
			this.Columns.Add(col);

			// Column plPostHist Type System.Int16 Caption plPostHist
			col = new DataColumn("plPostHist", typeof(System.Int16));
			this.Columns.Add(col);

			// Column plPostHisDay Type System.DateTime Caption plPostHisDay
			col = new DataColumn("plPostHisDay", typeof(System.DateTime));
			col.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
			this.Columns.Add(col);

			// Create and Add Constraints
			DataColumn[] PKey = new DataColumn[1];
			// plID is the only key column. Adding a row with a duplicate or null plID throws a
			// ConstraintException, because PrimaryKey also forces AllowDBNull to false and Unique
			// to true.
			PKey[0] = this.Columns["plID"];
			this.PrimaryKey = PKey;

		} //InitMetaData

	} // End [Serializable] class

} // End Namespace
