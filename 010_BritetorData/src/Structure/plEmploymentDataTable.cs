/*
 * Defines the in-memory shape of plEmployment, with thirty-two columns added by InitMetaData in a
 * fixed order: dates, Int16 flags, a decimal salary, many string ID and file columns, and two
 * Int16 columns tagged ReadOnly. The parameterless constructor runs InitMetaData, which ends by
 * making plID the primary key. The deserializing constructor leaves column creation to the base
 * class.
 */
namespace Britetor.Data.Structure{
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

/// <summary>
/// Represents a strongly typed in-memory data structure that maps to plEmployment table.
/// </summary>
[Serializable]
public class plEmploymentDataTable : slDataTable {
    public plEmploymentDataTable() : base() {
        this.InitMetaData();
    }
    /// <summary>
    /// InitMetaData is skipped on this path, since the base class restores columns from info and
    /// adding them again would collide with restored names.
    /// </summary>
    public plEmploymentDataTable(SerializationInfo info, StreamingContext context)
        : base(info, context) {
    }
    protected void InitMetaData() {
            this.TableName = "plEmployment";
            DataColumn c;
            c = new DataColumn("plID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plRevNum", typeof(int));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plCode", typeof(string));
            // plCode is capped at 50 characters, so assigning a 51-character code throws instead
            // of truncating.
            c.MaxLength = 50;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plDescription", typeof(string));
            c.MaxLength = 100;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            c = new DataColumn("plHireDate", typeof(System.DateTime));
            // Unspecified mode stores these dates without a local or UTC kind, so no time zone
            // conversion is applied on serialization.
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            c = new DataColumn("plEmplEndDate", typeof(System.DateTime));
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            c = new DataColumn("plEoerID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            // Flag-like Int16 columns such as plActive and plParallelEmpl accept any value from
            // -32768 to 32767; the schema itself does not restrict them to 0 or 1.
            c = new DataColumn("plActive", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plCompID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plCmpsID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plPersID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plParallelEmpl", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Required;
            this.Columns.Add(c);
            c = new DataColumn("plPapoID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            c = new DataColumn("plPaspID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            // plSalary is decimal, so amounts keep exact base-10 digits; for example, 1234.56
            // stays 1234.56 instead of becoming a binary approximation.
            c = new DataColumn("plSalary", typeof(decimal));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            // Between here and plAutoCreatePlanning, only plBankID and plEmplStartDate carry a
            // flag (Optional). The other columns in that range have no slColumnFlags entry.
            c = new DataColumn("plContID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plEmmoID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plCurrID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plPatmID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plBankID", typeof(string));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            c = new DataColumn("plEmplStartDate", typeof(System.DateTime));
            c.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.Optional;
            this.Columns.Add(c);
            c = new DataColumn("plFdtnID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plComments", typeof(string));
            // plComments allows up to 1000 characters, so a 1001-character comment is rejected on
            // assignment.
            c.MaxLength = 1000;            
            this.Columns.Add(c);
            // The file columns set no MaxLength, so their strings are unbounded at the table
            // level.
            c = new DataColumn("plFile", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plForeignFile", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plYoungFile", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plE5File", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plE9File", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plFromEmplID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plModelID", typeof(string));            
            this.Columns.Add(c);
            c = new DataColumn("plAutoCreatePlanning", typeof(Int16));
            // The ReadOnly tag is metadata only; DataColumn.ReadOnly stays false for
            // plAutoCreatePlanning and plChangePlanning.
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(c);
            c = new DataColumn("plChangePlanning", typeof(Int16));
            c.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(c);
            // The key is set after every column exists; it makes plID unique and non-null across
            // all rows.
            DataColumn[] _pk = new DataColumn[1];
            _pk[0] = this.Columns["plID"];
            this.PrimaryKey = _pk;
    }
}
}
