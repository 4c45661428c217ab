/*
 * Gives vlShiftTemplParam thirteen columns, ending in a byte-array plEmplIDs, with a primary key
 * on plID. The default constructor calls InitMetaData to build the schema. The serialization
 * constructor passes info and context to the base class and adds no columns itself.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlShiftTemplParamDataTable : slDataTable
  {
    public vlShiftTemplParamDataTable()
    {
      InitMetaData();
    }
    /// <summary>
    /// Only the base serialization constructor runs here, and InitMetaData is skipped.
    /// </summary>
    public vlShiftTemplParamDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
	    
	  protected void InitMetaData()
    {
      TableName = "vlShiftTemplParam";

      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      // The description list and both description range bounds share a 250-character limit, while
      // the code range bounds further down are capped at 50.
      DataColumn plEDescrs = new DataColumn("plEDescrs", typeof(string));
      plEDescrs.MaxLength = 250;
      this.Columns.Add(plEDescrs);
      DataColumn plEDescrFrom = new DataColumn("plEDescrFrom", typeof(string));
      plEDescrFrom.MaxLength = 250;
      this.Columns.Add(plEDescrFrom);
      DataColumn plEDescrTo = new DataColumn("plEDescrTo", typeof(string));
      plEDescrTo.MaxLength = 250;
      this.Columns.Add(plEDescrTo);
      DataColumn plECodes = new DataColumn("plECodes", typeof(string));
      plECodes.MaxLength = 250;
      this.Columns.Add(plECodes);
      DataColumn plECodeFrom = new DataColumn("plECodeFrom", typeof(string));
      plECodeFrom.MaxLength = 50;
      this.Columns.Add(plECodeFrom);
      DataColumn plECodeTo = new DataColumn("plECodeTo", typeof(string));
      plECodeTo.MaxLength = 50;
      this.Columns.Add(plECodeTo);
      // The DalreTix PrimaryKey marker here does not add a DataTable constraint. Only plID is
      // enforced.
      DataColumn plUserID = new DataColumn("plUserID", typeof(string));
      plUserID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plUserID);
      DataColumn plWrpsID = new DataColumn("plWrpsID", typeof(string));
      plWrpsID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plWrpsID);
      // plCompanies carries no DalreTix key flag, although the neighbouring plSites does. Both
      // allow 4000 characters.
      DataColumn plCompanies = new DataColumn("plCompanies", typeof(string));
      plCompanies.MaxLength = 4000;
      this.Columns.Add(plCompanies);
      DataColumn plSites = new DataColumn("plSites", typeof(string));
      plSites.MaxLength = 4000;
      plSites.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plSites);
      // plPeriods is a 2000-character string rather than a single ID column.
      DataColumn plPeriods = new DataColumn("plPeriods", typeof(string));
      plPeriods.MaxLength = 2000;
      plPeriods.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPeriods);
      // Holds byte arrays, so assigned values must be byte[] or DBNull.
      DataColumn plEmplIDs = new DataColumn("plEmplIDs", typeof(byte[]));
      plEmplIDs.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plEmplIDs);

	    // The name here must match the one used when the column was created, because Columns
	    // returns null for an unknown name.
	    DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;
    }
  }
}
