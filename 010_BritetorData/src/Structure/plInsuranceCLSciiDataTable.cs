using System;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Three-column table in which every column carries the ReadOnly flag and plID is the key.
    /// </summary>
    [Serializable]
    public class plInsuranceCLSciiDataTable : slDataTable
	{
        #region Serialization [1]
        public plInsuranceCLSciiDataTable()
            : base()
        {
            InitMetaData();
        }

        public plInsuranceCLSciiDataTable(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
       
        #region MetaData Init
        protected void InitMetaData()
        {
            TableName = "plInsuranceCLScii";
            DataColumn dc;
            dc = new DataColumn("plID", typeof(string));
            // The flag is metadata under the "slColumnFlags" key; DataColumn.ReadOnly stays false,
            // so the table itself still accepts writes.
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plInasID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plSciiID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);

			
			// PrimaryKey makes plID unique and non-null, so adding a row with a repeated or
			// missing plID throws.
			DataColumn[] primaryKeyList = new DataColumn[1];
			primaryKeyList[0] = Columns["plID"];
			PrimaryKey = primaryKeyList;
        }
        #endregion // MetaData Init
    }
}
