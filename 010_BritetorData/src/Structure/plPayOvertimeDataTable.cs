using System;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPayOvertimeDataTable : slDataTable
	{
        #region Serialization [1]
        /// <summary>
        /// Only this constructor builds the schema through InitMetaData.
        /// </summary>
        public plPayOvertimeDataTable()
            : base()
        {
            InitMetaData();
        }

        /// <summary>
        /// No InitMetaData call here: the columns come only from what base(info, context) restores.
        /// </summary>
        public plPayOvertimeDataTable(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
       
        #region MetaData Init
        /// <summary>
        /// Columns.Add throws on a repeated name, so this must run only once per instance. The Add
        /// order sets each column's ordinal.
        /// </summary>
        protected void InitMetaData()
        {
            TableName = "plPayOvertime";
            DataColumn dc;
            dc = new DataColumn("plID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plEmplID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plDuration", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plStartTime", typeof(System.DateTime));
            // Unspecified mode keeps these times from being shifted across time zones when the
            // table is serialized. The other DateTime columns are set the same way.
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plEndTime", typeof(System.DateTime));
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plSepeRes", typeof(string));
			Columns.Add(dc);
			dc = new DataColumn("plAse", typeof(string));
            // Assigning a longer string is rejected with ArgumentException.
            dc.MaxLength = 255;
			Columns.Add(dc);
			dc = new DataColumn("plComments", typeof(string));
            dc.MaxLength = 255;
			Columns.Add(dc);
			dc = new DataColumn("plCancellation", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plUpdateSepe", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plOvertime", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plDistance", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plRevNum", typeof(int));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plReqDate", typeof(System.DateTime));
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plStartTimesec", typeof(System.DateTime));
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plEndTimesec", typeof(System.DateTime));
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);

			
			// This must follow the Add calls. Once plID is the key, it must be non-null and
			// unique.
			DataColumn[] primaryKeyList = new DataColumn[1];
			primaryKeyList[0] = Columns["plID"];
			PrimaryKey = primaryKeyList;
        }
        #endregion // MetaData Init
    }
}
