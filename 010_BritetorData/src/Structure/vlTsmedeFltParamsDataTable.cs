/*
 * Defines vlTsmedeFltParams as thirteen columns keyed on plID: company and period IDs, person and
 * employee masks with From and To bounds, a plPTypes list, a 10-character plSynopticAnalytic and a
 * short plPerOrType. The default constructor builds this schema through InitMetaData, and the
 * serialization constructor relies on the base class instead.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlTsmedeFltParamsDataTable : slDataTable
  {
  public vlTsmedeFltParamsDataTable()
    {
      InitMetaData();
    }
  public vlTsmedeFltParamsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    protected void InitMetaData()
    {
      TableName = "vlTsmedeFltParams";

      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      DataColumn plCompID = new DataColumn("plCompID", typeof(string));
      plCompID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plCompID);
      DataColumn plCompsID = new DataColumn("plCompsID", typeof(string));
      plCompsID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plCompsID);
      DataColumn plPeriodID = new DataColumn("plPeriodID", typeof(string));
      this.Columns.Add(plPeriodID);
      // The masks and plPTypes allow 2000 characters, while the single bounds allow 50.
      DataColumn plPersonMask = new DataColumn("plPersonMask", typeof(string));
      plPersonMask.MaxLength = 2000;
      this.Columns.Add(plPersonMask);
      // plPersonTo is added before plPersonFrom, the reverse of the employee pair below. By
      // ordinal, plPersonTo is 5 and plPersonFrom is 6.
      DataColumn plPersonTo = new DataColumn("plPersonTo", typeof(string));
      plPersonTo.MaxLength = 50;
      this.Columns.Add(plPersonTo);
      DataColumn plPersonFrom = new DataColumn("plPersonFrom", typeof(string));
      plPersonFrom.MaxLength = 50;
      this.Columns.Add(plPersonFrom);
      DataColumn plEmplMask = new DataColumn("plEmplMask", typeof(string));
      plEmplMask.MaxLength = 2000;
      this.Columns.Add(plEmplMask);
      DataColumn plEmplFrom = new DataColumn("plEmplFrom", typeof(string));
      plEmplFrom.MaxLength = 50;
      this.Columns.Add(plEmplFrom);
      DataColumn plEmplTo = new DataColumn("plEmplTo", typeof(string));
      plEmplTo.MaxLength = 50;
      this.Columns.Add(plEmplTo);
      DataColumn plPTypes = new DataColumn("plPTypes", typeof(string));
      plPTypes.MaxLength = 2000;
      this.Columns.Add(plPTypes);
      // Capped at 10 characters, so an 11-character string fails on assignment.
      DataColumn plSynopticAnalytic = new DataColumn("plSynopticAnalytic", typeof(string));
      plSynopticAnalytic.MaxLength = 10;
      this.Columns.Add(plSynopticAnalytic);
      // plPerOrType is the only short column here and the only non-ID column with the DalreTix
      // flag.
      DataColumn plPerOrType = new DataColumn("plPerOrType", typeof(short));
      plPerOrType.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPerOrType);

      // Key lookups such as Rows.Find use plID alone.
      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;
    }
  }
}
