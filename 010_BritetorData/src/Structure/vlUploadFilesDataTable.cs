/*
 * Lays out vlUploadFiles as ten columns keyed on plID: a plPerIDs list, user name, password, file
 * name, the 20-character plAccountTin and plTIN, plFMYID and two short columns. InitMetaData
 * builds this schema for the default constructor, and the serialization constructor defers to the
 * base class.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
  [Serializable]
  public class vlUploadFilesDataTable : slDataTable
  {
  public vlUploadFilesDataTable()
    {
      InitMetaData();
    }
  public vlUploadFilesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    protected void InitMetaData()
    {
      TableName = "vlUploadFiles";

      DataColumn plID = new DataColumn("plID", typeof(string));
      plID.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plID);
      // The period ID list is capped at 2000 characters. The DalreTix key marker adds no uniqueness.
      DataColumn plPerIDs = new DataColumn("plPerIDs", typeof(string));
      plPerIDs.MaxLength = 2000;
      plPerIDs.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
      this.Columns.Add(plPerIDs);
      // plUserName and plPassword are plain strings capped at 100 characters, and this table
      // applies no other constraint to them.
      DataColumn plUserName = new DataColumn("plUserName", typeof(string));
      plUserName.MaxLength = 100;
      this.Columns.Add(plUserName);
      DataColumn plPassword = new DataColumn("plPassword", typeof(string));
      plPassword.MaxLength = 100;
      this.Columns.Add(plPassword);
      // plFileName allows 255 characters, so a longer name fails on assignment.
      DataColumn plFileName = new DataColumn("plFileName", typeof(string));
      plFileName.MaxLength = 255;
      this.Columns.Add(plFileName);
      // plAccountRole and plStateType are Int16 columns.
      DataColumn plAccountRole = new DataColumn("plAccountRole", typeof(short));
      this.Columns.Add(plAccountRole);
      DataColumn plAccountTin = new DataColumn("plAccountTin", typeof(string));
      plAccountTin.MaxLength = 20;
      this.Columns.Add(plAccountTin);
      // plAccountTin and plTIN share the same 20-character limit.
      DataColumn plTIN = new DataColumn("plTIN", typeof(string));
      plTIN.MaxLength = 20;
      this.Columns.Add(plTIN);
      DataColumn plFMYID = new DataColumn("plFMYID", typeof(string));
      this.Columns.Add(plFMYID);
      DataColumn plStateType = new DataColumn("plStateType", typeof(short));
      this.Columns.Add(plStateType);

      DataColumn[] PrimaryKeyColumns = new DataColumn[1];
      PrimaryKeyColumns[0] = this.Columns["plID"];
      this.PrimaryKey = PrimaryKeyColumns;
    }
  }
}
