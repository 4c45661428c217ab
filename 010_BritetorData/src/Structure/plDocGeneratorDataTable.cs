/*
 * Defines the plDocGenerator table schema on slDataTable: six columns, with plID as the DataTable
 * primary key. The parameterless constructor builds the schema through InitMetaData. The
 * serialization constructor relies on the base to restore it, so the columns are not added twice.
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
    public class plDocGeneratorDataTable : slDataTable
    {
        public plDocGeneratorDataTable()
        {
            this.InitMetaData();
        }

        public plDocGeneratorDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.TableName = "plDocGenerator";
            DataColumn dc = new DataColumn("plID", typeof(string))
            {
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            // plCode is limited to 15 characters and flagged cfPrimaryKey, but it is not part of
            // the ADO.NET key. Two rows may share a code as far as this table is concerned.
            dc = new DataColumn("plCode", typeof(string))
            {
                MaxLength = 15,
                ExtendedProperties = { ["slColumnFlags"] = slExtendedColumnFlags.cfPrimaryKey }
            };
            base.Columns.Add(dc);
            dc = new DataColumn("plDescription", typeof(string))
            {
                MaxLength = 100
            };
            base.Columns.Add(dc);
            // The three document text columns keep the default MaxLength of -1, which leaves their
            // length unlimited.
            dc = new DataColumn("plDocText", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plDocTextHtml", typeof(string));
            base.Columns.Add(dc);
            dc = new DataColumn("plDocTextRtf", typeof(string));
            base.Columns.Add(dc);
            DataColumn[] keyarr = new DataColumn[] { base.Columns["plID"] };
            // Only plID forms the key, so adding a row with a null or repeated plID throws.
            base.PrimaryKey = keyarr;
        }
    }
}
