using System;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Table of plInsuranceClKPKLine rows keyed by plID. All five columns carry the ReadOnly flag
    /// as metadata only.
    /// </summary>
    [Serializable]
    public class plInsuranceClKPKLineDataTable : slDataTable
	{
        #region Serialization [1]
        public plInsuranceClKPKLineDataTable()
            : base()
        {
            InitMetaData();
        }

        public plInsuranceClKPKLineDataTable(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
       
        #region MetaData Init
        protected void InitMetaData()
        {
            TableName = "plInsuranceClKPKLine";
            DataColumn dc;
            dc = new DataColumn("plID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plInasID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plCcncID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plCcncCode", typeof(string));
            // Assigning a plCcncCode longer than 10 characters throws ArgumentException, whether
            // or not the ReadOnly flag is set.
            dc.MaxLength = 10;
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			// No default value is set, so this short holds DBNull in a new row until it is
			// assigned.
			dc = new DataColumn("plInsClassCoverage", typeof(short));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);

			
			// A single-column key, so Rows.Find takes one plID value and a duplicate plID throws
			// on add.
			DataColumn[] primaryKeyList = new DataColumn[1];
			primaryKeyList[0] = Columns["plID"];
			PrimaryKey = primaryKeyList;
        }
        #endregion // MetaData Init
    }
}
