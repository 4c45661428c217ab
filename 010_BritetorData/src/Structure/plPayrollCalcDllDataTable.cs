using System;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPayrollCalcDllDataTable : slDataTable
	{
        #region Serialization [1]
        /// <summary>
        /// Only this constructor builds the schema through InitMetaData.
        /// </summary>
        public plPayrollCalcDllDataTable()
            : base()
        {
            InitMetaData();
        }

        /// <summary>
        /// No InitMetaData call here: the columns come only from what base(info, context) restores.
        /// </summary>
        public plPayrollCalcDllDataTable(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
       
        #region MetaData Init
        protected void InitMetaData()
        {
            TableName = "plPayrollCalcDll";
            DataColumn dc;
            dc = new DataColumn("plID", typeof(string));
            // ReadOnly is only an ExtendedProperties flag. DataColumn.ReadOnly stays false, so
            // DataTable itself still accepts edits.
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plUniqueGuid", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plCalcScript", typeof(byte[]));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plContID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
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
