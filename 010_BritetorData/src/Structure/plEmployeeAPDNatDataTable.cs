/*
 * Builds the plEmployeeAPDNat table schema as an slDataTable subclass with twenty-seven columns.
 * The parameterless constructor runs InitMetaData, which adds them in a fixed order and sets plID
 * as the DataTable primary key. Most personal fields carry the cfIdentity flag and five columns
 * carry cfPrimaryKey, all stored under "slColumnFlags" in ExtendedProperties. Those flags do not
 * change ADO.NET behaviour on their own; only MaxLength, the column types and the plID key are
 * enforced by the DataTable. The serialization constructor restores everything through the base.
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
    public class plEmployeeAPDNatDataTable : slDataTable
    {
        public plEmployeeAPDNatDataTable()
        {
            this.InitMetaData();
        }

        /// <summary>
        /// InitMetaData is skipped so that the columns restored by the base are not added a second
        /// time, which would throw a DuplicateNameException.
        /// </summary>
        public plEmployeeAPDNatDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plEmployeeAPDNat";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plHAPDN", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEmplID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plIdentification, plIsModifiedByUser, plMaritalStatus and plCodeEx are Int16
            // columns. A value outside the short range fails conversion on assignment.
            dc = new DataColumn("plIdentification", typeof(short));
            base.Columns.Add(dc);
            // plAMA is limited to 9 characters and plAMKA to 11. For example, an 11-character
            // value fits plAMKA but throws an ArgumentException on plAMA.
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
            // plNationality and plSpeciality have no MaxLength, so they accept strings of any
            // length despite their cfIdentity flag.
            dc = new DataColumn("plNationality", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plSpeciality", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plDateOfBirth", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plIsModifiedByUser is a short flagged cfPrimaryKey, not cfIdentity. Like the other
            // flagged columns, it is not part of the ADO.NET key.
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
            // plHireDate is flagged cfPrimaryKey while plEndDate has no flag. Both, like
            // plDateOfBirth, use the Unspecified mode, so no offset is written or applied on
            // serialization.
            dc = new DataColumn("plHireDate", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEndDate", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified
            };
            base.Columns.Add(dc);
            // plEndOfEmplRes, plSpecialityNat, plContID and plExCode are unbounded strings with no
            // flag.
            dc = new DataColumn("plEndOfEmplRes", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plSpecialityNat", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plContID", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plCodeEx", typeof(short));
            base.Columns.Add(dc);
            dc = new DataColumn("plPhone", typeof(string))
            {
                MaxLength = 50,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plMobile", typeof(string))
            {
                MaxLength = 50,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEmail", typeof(string))
            {
                MaxLength = 50,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plTIN allows 15 characters in this table, while the plDataOil and plEmployeeDataAPD
            // tables limit their plTIN columns to 9.
            dc = new DataColumn("plTIN", typeof(string))
            {
                MaxLength = 15,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plsIdentify", typeof(string))
            {
                MaxLength = 50,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plGender is capped at 10 characters and, unlike the surrounding personal fields,
            // carries no flag.
            dc = new DataColumn("plGender", typeof(string))
            {
                MaxLength = 10
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plExCode", typeof(string));
            base.Columns.Add(dc);
            // Only plID becomes the DataTable key. Adding a row whose plID is null or already
            // present throws.
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            base.PrimaryKey = keyarr;
        }
    }
}
