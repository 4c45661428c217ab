using System;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Typed table for plHourlyAnalysis rows, keyed by plID. Only the default constructor builds
    /// the columns; the serialization constructor leaves the schema to the base.
    /// </summary>
    [Serializable]
    public class plHourlyAnalysisDataTable : slDataTable
	{
        #region Serialization [1]
        public plHourlyAnalysisDataTable()
            : base()
        {
            InitMetaData();
        }

        /// <summary>
        /// Adds no columns and leaves the schema to the base serialization constructor; calling
        /// InitMetaData here as well would add column names that already exist.
        /// </summary>
        public plHourlyAnalysisDataTable(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
       
        #region MetaData Init
        protected void InitMetaData()
        {
            TableName = "plHourlyAnalysis";
            DataColumn dc;
            dc = new DataColumn("plID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plDescription", typeof(string));
            dc.MaxLength = 100;
			Columns.Add(dc);
			dc = new DataColumn("plDanlID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plFromTime", typeof(System.DateTime));
            // Unspecified keeps the stored clock time as it is, with no local or UTC shift when
            // the table is serialized or merged.
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plToTime", typeof(System.DateTime));
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plDuration", typeof(System.DateTime));
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plWadeID", typeof(string));
			Columns.Add(dc);
			dc = new DataColumn("plNextStep", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plPosted", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plRevNum", typeof(int));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("IsOvertime", typeof(short));
            // The flag is only an extended property and DataColumn.AutoIncrement stays false, so
            // the table generates no values and new rows hold DBNull until set.
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.AutoIncrement;
			Columns.Add(dc);
			dc = new DataColumn("plIsAddWork", typeof(short));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.AutoIncrement;
			Columns.Add(dc);
			dc = new DataColumn("plIsSecondPart", typeof(short));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.AutoIncrement;
			Columns.Add(dc);
			dc = new DataColumn("plIsOverWork", typeof(short));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.AutoIncrement;
			Columns.Add(dc);

			
			DataColumn[] primaryKeyList = new DataColumn[1];
			primaryKeyList[0] = Columns["plID"];
			PrimaryKey = primaryKeyList;
        }
        #endregion // MetaData Init
    }
}
