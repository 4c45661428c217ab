using System;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Table of plLevelsDet rows keyed by plID. All four columns carry the ReadOnly flag, which the
    /// DataTable does not enforce.
    /// </summary>
    [Serializable]
    public class plLevelsDetDataTable : slDataTable
	{
        #region Serialization [1]
        public plLevelsDetDataTable()
            : base()
        {
            InitMetaData();
        }

        public plLevelsDetDataTable(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
       
        #region MetaData Init
        protected void InitMetaData()
        {
            TableName = "plLevelsDet";
            DataColumn dc;
            dc = new DataColumn("plID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plDescription", typeof(string));
            // The description is capped at 255 characters; a longer string throws
            // ArgumentException on assignment.
            dc.MaxLength = 255;
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plWaleID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plCode", typeof(string));
            // plCode is capped at 20 characters, whether or not the ReadOnly flag is set.
            dc.MaxLength = 20;
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);

			
			// Setting the key makes plID unique and non-null; a duplicate or missing plID throws
			// on add.
			DataColumn[] primaryKeyList = new DataColumn[1];
			primaryKeyList[0] = Columns["plID"];
			PrimaryKey = primaryKeyList;
        }
        #endregion // MetaData Init
    }
}
