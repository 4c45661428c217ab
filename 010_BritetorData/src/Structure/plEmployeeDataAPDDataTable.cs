/*
 * Builds the plEmployeeDataAPD table schema on slDataTable with fourteen columns, added by
 * InitMetaData when the parameterless constructor runs. Most personal fields carry cfIdentity and
 * four columns carry cfPrimaryKey in ExtendedProperties. plPersID is the only column flagged
 * cfNoDb, and the DataTable primary key is plID alone. The serialization constructor gets its
 * schema from the base.
 */
namespace Britetor.Data.Structure
{
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using DalreTix.Base.DataObjects;
    using DalreTix.Base.DbUtils;

    [Serializable]
    public class plEmployeeDataAPDDataTable : slDataTable
    {
        public plEmployeeDataAPDDataTable()
        {
            this.InitMetaData();
        }

        /// <summary>
        /// The base constructor restores the columns from the serialized info, so InitMetaData must
        /// not run here or the names would collide.
        /// </summary>
        public plEmployeeDataAPDDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plEmployeeDataAPD";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plHAPD", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEmplID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plAMA allows 9 characters and plAMKA 11. Longer strings throw an ArgumentException
            // when assigned.
            dc = new DataColumn("plAMA", typeof(string))
            {
                MaxLength = 9,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plAMKA", typeof(string))
            {
                MaxLength = 11,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plSurname", typeof(string))
            {
                MaxLength = 50,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plName", typeof(string))
            {
                MaxLength = 30,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plFatherName", typeof(string))
            {
                MaxLength = 30,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plFatherName and plMotherName share the 30-character limit of plName. plSurname
            // allows 50.
            dc = new DataColumn("plMotherName", typeof(string))
            {
                MaxLength = 30,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plDateOfBirth", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plTIN is capped at 9 characters here, against 15 in the plEmployeeAPDNat table.
            dc = new DataColumn("plTIN", typeof(string))
            {
                MaxLength = 9,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plIsModifiedByUser is an Int16 flagged cfPrimaryKey. The flag adds no uniqueness
            // check in the DataTable.
            dc = new DataColumn("plIsModifiedByUser", typeof(short))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plMaritalStatus", typeof(short))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plPersID has no length limit and carries the cfNoDb flag.
            dc = new DataColumn("plPersID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfNoDb }
            };
            base.Columns.Add(dc);
            // After this, plID must be present and unique in every row, and Rows.Find searches by
            // it alone.
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            base.PrimaryKey = keyarr;
        }
    }
}
