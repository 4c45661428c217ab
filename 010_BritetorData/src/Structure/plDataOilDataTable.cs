/*
 * Builds the in-memory schema of the plDataOil table as an slDataTable subclass. The parameterless
 * constructor calls InitMetaData, which names the table, adds twenty-five typed columns and makes
 * plID the only column of the DataTable primary key. Columns are added in declaration order, and
 * that order fixes their ordinals and the order of values in a row's ItemArray. Per-column markers
 * (cfPrimaryKey, cfIdentity, cfNoDb) go into ExtendedProperties under "slColumnFlags".
 * Deserialization goes through the second constructor, which relies on the base to restore columns
 * and rows.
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
    public class plDataOilDataTable : slDataTable
    {
        public plDataOilDataTable()
        {
            this.InitMetaData();
        }

        /// <summary>
        /// InitMetaData is skipped here because the schema arrives with the serialized data.
        /// Re-adding the columns would throw a DuplicateNameException.
        /// </summary>
        public plDataOilDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plDataOil";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plHeoiID is tagged cfPrimaryKey in its flags, yet the ADO.NET key built below holds
            // only plID, so duplicate plHeoiID values are accepted by the table.
            dc = new DataColumn("plHeoiID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEmplID", typeof(string));
            base.Columns.Add(dc);
            // The length limits on plAMKA (11) and plTIN (9) are enforced by ADO.NET when a value
            // is assigned. For example, a 10-character value set on plTIN throws an
            // ArgumentException.
            dc = new DataColumn("plAMKA", typeof(string))
            {
                MaxLength = 11,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plTIN", typeof(string))
            {
                MaxLength = 9,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plPatyID", typeof(string));
            base.Columns.Add(dc);
            // The three year-month columns are plain strings with no MaxLength, so the table
            // enforces no format or length on them. This is separate from the DateTime pair
            // plMonthStart and plMonthEnd declared further down.
            dc = new DataColumn("plSalaryYearMonth", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plYearMonthStart", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plYearMonthEnd", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plWorkDays", typeof(int));
            base.Columns.Add(dc);
            // plStampType and plIncomeType are Int16 columns. A value outside the short range
            // cannot be stored and fails conversion on assignment.
            dc = new DataColumn("plStampType", typeof(short));
            base.Columns.Add(dc);
            dc = new DataColumn("plOvertimeHours", typeof(decimal));
            base.Columns.Add(dc);
            dc = new DataColumn("plCurrID", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plTotalSalary", typeof(decimal))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plInsuredSalary", typeof(decimal))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEmployerCharge", typeof(decimal));
            base.Columns.Add(dc);
            dc = new DataColumn("plEmployeeCharge", typeof(decimal));
            base.Columns.Add(dc);
            dc = new DataColumn("plComments", typeof(string))
            {
                MaxLength = 50
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plIncomeType", typeof(short));
            base.Columns.Add(dc);
            dc = new DataColumn("plWakiID", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plIncomeTypeDescr", typeof(string))
            {
                MaxLength = 50
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plSalary", typeof(decimal))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // With DateTimeMode Unspecified, values are kept as given and serialized without a
            // time-zone offset, so they are not shifted when the table is read on a machine in
            // another zone. DateTimeMode must be set before the column holds rows.
            dc = new DataColumn("plMonthStart", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plMonthEnd", typeof(DateTime))
            {
                DateTimeMode = DataSetDateTime.Unspecified
            };
            base.Columns.Add(dc);
            // plWakiIDCode is the only column flagged cfNoDb here. Its 100-character limit is
            // still enforced in memory.
            dc = new DataColumn("plWakiIDCode", typeof(string))
            {
                MaxLength = 100,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfNoDb }
            };
            base.Columns.Add(dc);
            // Setting PrimaryKey makes plID non-nullable and unique, and Rows.Find searches by
            // this value alone.
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            base.PrimaryKey = keyarr;
        }
    }
}
