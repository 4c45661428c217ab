/*
 * Defines the plEmplDataJL10 table schema on slDataTable with twenty-one columns, built by
 * InitMetaData when the parameterless constructor runs. The columns are decimal amounts, string
 * identifiers and names with length limits, and one integer count. Four columns are tagged
 * cfPrimaryKey in ExtendedProperties, but only plID becomes the DataTable primary key. plPersID is
 * the one column flagged cfNoDb. The serialization constructor skips InitMetaData and lets the
 * base rebuild the schema.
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
    public class plEmplDataJL10DataTable : slDataTable
    {
        public plEmplDataJL10DataTable()
        {
            this.InitMetaData();
        }

        /// <summary>
        /// InitMetaData is left out because the base restores columns from the serialized info.
        /// Adding them again would raise a DuplicateNameException.
        /// </summary>
        public plEmplDataJL10DataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plEmplDataJL10";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEDID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // The period year is held as a string of at most 4 characters, not as a number. A
            // fifth character throws an ArgumentException on assignment.
            dc = new DataColumn("plPeriodYear", typeof(string))
            {
                MaxLength = 4
            };
            base.Columns.Add(dc);
            // plWakiID is flagged cfPrimaryKey. The plWakiIDCode column that follows has MaxLength
            // 2 and no flag, unlike the cfNoDb, 100-character column of the same name in the
            // plDEdoepap and plDataOil tables.
            dc = new DataColumn("plWakiID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plWakiIDCode", typeof(string))
            {
                MaxLength = 2
            };
            base.Columns.Add(dc);
            // The wage, charge and tax columns are all decimal. Only plTotalWages and plCleanWages
            // carry the cfIdentity flag.
            dc = new DataColumn("plTotalWages", typeof(decimal))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plCleanWages", typeof(decimal))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plTotalCharges", typeof(decimal));
            base.Columns.Add(dc);
            dc = new DataColumn("plTax", typeof(decimal));
            base.Columns.Add(dc);
            dc = new DataColumn("plTaxTaken", typeof(decimal));
            base.Columns.Add(dc);
            dc = new DataColumn("plEEE", typeof(decimal));
            base.Columns.Add(dc);
            dc = new DataColumn("plXartosimo", typeof(decimal));
            base.Columns.Add(dc);
            dc = new DataColumn("plOGA", typeof(decimal));
            base.Columns.Add(dc);
            // plEmplID is flagged cfPrimaryKey here, not in the ADO.NET key. Its position after
            // the amount columns sets its ordinal in ItemArray.
            dc = new DataColumn("plEmplID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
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
            dc = new DataColumn("plOtherName", typeof(string))
            {
                MaxLength = 150,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plChirdren is an Int32 column; like every non-key column here it accepts DBNull
            // until a value is set.
            dc = new DataColumn("plChirdren", typeof(int));
            base.Columns.Add(dc);
            dc = new DataColumn("plLawProv", typeof(string))
            {
                MaxLength = 30
            };
            base.Columns.Add(dc);
            // plPersID has no MaxLength and carries the cfNoDb flag.
            dc = new DataColumn("plPersID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfNoDb }
            };
            base.Columns.Add(dc);
            // Only plID is the DataTable key. Duplicate or null plID values throw, while plEDID,
            // plWakiID and plEmplID are not checked for uniqueness.
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            base.PrimaryKey = keyarr;
        }
    }
}
