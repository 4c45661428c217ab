/*
 * Builds vlTSAYExportParams, the widest table in this set with thirty-five columns, keyed on plID.
 * InitMetaData adds them in one fixed pass: several string IDs, a short plAttempt, code lists and
 * From/To ranges, user, company and site values, date ranges, a decimal plCleanWages and trailing
 * string and short columns. The default constructor builds this schema, and the serialization
 * constructor leaves column setup to the base class.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlTSAYExportParamsDataTable : slDataTable
  {
  public vlTSAYExportParamsDataTable()
    {
      InitMetaData();
    }
    public vlTSAYExportParamsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
	    
  /// <summary>
  /// Columns are appended in source order, so plID is ordinal 0, plPaymentDate 9 and plType 34.
  /// Inserting a column in the middle shifts every later ordinal.
  /// </summary>
  protected void InitMetaData()
    {
      TableName = "vlTSAYExportParams";

      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      DataColumn plPeriID = new DataColumn("plPeriID", typeof(string));
      plPeriID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPeriID);
      DataColumn plPatyID = new DataColumn("plPatyID", typeof(string));
      this.Columns.Add(plPatyID);
      DataColumn plPaprID = new DataColumn("plPaprID", typeof(string));
      this.Columns.Add(plPaprID);
      DataColumn plPaleID = new DataColumn("plPaleID", typeof(string));
      this.Columns.Add(plPaleID);
      // A short column, so assigning 40000 fails because it lies outside the Int16 range.
      DataColumn plAttempt = new DataColumn("plAttempt", typeof(short));
      this.Columns.Add(plAttempt);
      // Codes come in three shapes with shared limits: From and To bounds of 50 characters and a
      // list of up to 250. The same pattern repeats below for employee and contract codes.
      DataColumn plCodeFrom = new DataColumn("plCodeFrom", typeof(string));
      plCodeFrom.MaxLength = 50;
      this.Columns.Add(plCodeFrom);
      DataColumn plCodeTo = new DataColumn("plCodeTo", typeof(string));
      plCodeTo.MaxLength = 50;
      this.Columns.Add(plCodeTo);
      DataColumn plCodes = new DataColumn("plCodes", typeof(string));
      plCodes.MaxLength = 250;
      this.Columns.Add(plCodes);
      // This single plPaymentDate has no DalreTix flag, while the plPayDateFrom and plPayDateTo
      // pair further down do.
      DataColumn plPaymentDate = new DataColumn("plPaymentDate", typeof(DateTime));
      plPaymentDate.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plPaymentDate);
      DataColumn plUserID = new DataColumn("plUserID", typeof(string));
      plUserID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plUserID);
      DataColumn plWrpsID = new DataColumn("plWrpsID", typeof(string));
      plWrpsID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plWrpsID);
      // plCompany and plSite are single strings with no MaxLength, unlike the 4000-character
      // plCompanies and plSites columns in other tables.
      DataColumn plCompany = new DataColumn("plCompany", typeof(string));
      plCompany.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plCompany);
      DataColumn plSite = new DataColumn("plSite", typeof(string));
      plSite.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plSite);
      DataColumn plEmplCodes = new DataColumn("plEmplCodes", typeof(string));
      plEmplCodes.MaxLength = 250;
      this.Columns.Add(plEmplCodes);
      DataColumn plEmplCodeFrom = new DataColumn("plEmplCodeFrom", typeof(string));
      plEmplCodeFrom.MaxLength = 50;
      this.Columns.Add(plEmplCodeFrom);
      DataColumn plEmplCodeTo = new DataColumn("plEmplCodeTo", typeof(string));
      plEmplCodeTo.MaxLength = 50;
      this.Columns.Add(plEmplCodeTo);
      DataColumn plContCodes = new DataColumn("plContCodes", typeof(string));
      plContCodes.MaxLength = 250;
      this.Columns.Add(plContCodes);
      DataColumn plContCodeFrom = new DataColumn("plContCodeFrom", typeof(string));
      plContCodeFrom.MaxLength = 50;
      this.Columns.Add(plContCodeFrom);
      DataColumn plContCodeTo = new DataColumn("plContCodeTo", typeof(string));
      plContCodeTo.MaxLength = 50;
      this.Columns.Add(plContCodeTo);
      // Each hire and end date bound uses Unspecified mode, so no local offset is applied to it on
      // serialization.
      DataColumn plHireDateFrom = new DataColumn("plHireDateFrom", typeof(DateTime));
      plHireDateFrom.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plHireDateFrom);
      DataColumn plHireDateTo = new DataColumn("plHireDateTo", typeof(DateTime));
      plHireDateTo.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plHireDateTo);
      DataColumn plEndDateFrom = new DataColumn("plEndDateFrom", typeof(DateTime));
      plEndDateFrom.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plEndDateFrom);
      DataColumn plEndDateTo = new DataColumn("plEndDateTo", typeof(DateTime));
      plEndDateTo.DateTimeMode = DataSetDateTime.Unspecified;
      this.Columns.Add(plEndDateTo);
      // plPaevID has no flag here, though vlTSAYExpPayEvent flags its column of the same name.
      DataColumn plPaevID = new DataColumn("plPaevID", typeof(string));
      this.Columns.Add(plPaevID);
      // plEmplModels allows up to 4000 characters and plPatmIDs up to 2000.
      DataColumn plEmplModels = new DataColumn("plEmplModels", typeof(string));
      plEmplModels.MaxLength = 4000;
      this.Columns.Add(plEmplModels);
      DataColumn plPatmIDs = new DataColumn("plPatmIDs", typeof(string));
      plPatmIDs.MaxLength = 2000;
      this.Columns.Add(plPatmIDs);
      DataColumn plPayDateFrom = new DataColumn("plPayDateFrom", typeof(DateTime));
      plPayDateFrom.DateTimeMode = DataSetDateTime.Unspecified;
      plPayDateFrom.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPayDateFrom);
      DataColumn plPayDateTo = new DataColumn("plPayDateTo", typeof(DateTime));
      plPayDateTo.DateTimeMode = DataSetDateTime.Unspecified;
      plPayDateTo.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPayDateTo);
      // plEnableLog is a short, not a bool, so code reading it must treat it as Int16.
      DataColumn plEnableLog = new DataColumn("plEnableLog", typeof(short));
      this.Columns.Add(plEnableLog);
      // plCleanWages is decimal, so amounts keep exact base-10 precision.
      DataColumn plCleanWages = new DataColumn("plCleanWages", typeof(decimal));
      this.Columns.Add(plCleanWages);
      // Here plEmplIDs is a 4000-character string, whereas the recalculation and shift-template
      // tables type their column of the same name as byte[]. Values cannot move between them
      // without conversion.
      DataColumn plEmplIDs = new DataColumn("plEmplIDs", typeof(string));
      plEmplIDs.MaxLength = 4000;
      this.Columns.Add(plEmplIDs);
      DataColumn plPath = new DataColumn("plPath", typeof(string));
      plPath.MaxLength = 250;
      this.Columns.Add(plPath);
      DataColumn plSubmitCode = new DataColumn("plSubmitCode", typeof(string));
      plSubmitCode.MaxLength = 50;
      plSubmitCode.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plSubmitCode);
      // A short type code. The DalreTix PrimaryKey marker does not make it unique in the table.
      DataColumn plType = new DataColumn("plType", typeof(short));
      plType.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plType);

      // Only plID becomes unique and non-null. Every other column accepts DBNull and duplicate
      // values.
      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;
    }
  }
}
