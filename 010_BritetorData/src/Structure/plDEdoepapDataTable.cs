/*
 * Builds the in-memory schema of the plDEdoepap table on top of slDataTable. The parameterless
 * constructor runs InitMetaData, which sets the table name, adds fourteen typed columns in a fixed
 * order and makes plID the DataTable primary key. Column markers are stored in each column's
 * ExtendedProperties under the "slColumnFlags" key. The deserializing constructor leaves the
 * schema to the base.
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
    public class plDEdoepapDataTable : slDataTable
    {
        public plDEdoepapDataTable()
        {
            this.InitMetaData();
        }

        /// <summary>
        /// The columns come from the serialized state passed to the base constructor, so
        /// InitMetaData is not run here. Running it again would add names that already exist, which
        /// DataColumnCollection rejects with a DuplicateNameException.
        /// </summary>
        public plDEdoepapDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plDEdoepap";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plHedoID carries the cfPrimaryKey flag only as metadata. It does not join the
            // DataTable key that is set at the end, so ADO.NET checks uniqueness on plID alone.
            dc = new DataColumn("plHedoID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plEmplID", typeof(string));
            base.Columns.Add(dc);
            // With MaxLength 11, assigning a longer string to this column throws an
            // ArgumentException.
            dc = new DataColumn("plAMKA", typeof(string))
            {
                MaxLength = 11,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plPatyID", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plWorkDays", typeof(int));
            base.Columns.Add(dc);
            dc = new DataColumn("plCurrID", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plTotalSalary", typeof(decimal))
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
            dc = new DataColumn("plWakiID", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plSpecialty", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfIdentity }
            };
            base.Columns.Add(dc);
            // plWakiIDCode is the only column in this table flagged cfNoDb.
            dc = new DataColumn("plWakiIDCode", typeof(string))
            {
                MaxLength = 100,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfNoDb }
            };
            base.Columns.Add(dc);
            // The lookup by name only works after plID has been added. Once the key is set, plID
            // becomes non-nullable and unique, so adding a second row with the same plID throws a
            // ConstraintException.
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            base.PrimaryKey = keyarr;
        }
    }
}
