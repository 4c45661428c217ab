using System;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Table of plInsuranceCoverage rows keyed by plID. Every column carries the ReadOnly flag,
    /// which the DataTable itself does not enforce.
    /// </summary>
    [Serializable]
    public class plInsuranceCoverageDataTable : slDataTable
	{
        #region Serialization [1]
        public plInsuranceCoverageDataTable()
            : base()
        {
            InitMetaData();
        }

        public plInsuranceCoverageDataTable(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
       
        #region MetaData Init
        protected void InitMetaData()
        {
            TableName = "plInsuranceCoverage";
            DataColumn dc;
            dc = new DataColumn("plID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plRevNum", typeof(int));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plCode", typeof(string));
            // plCode is capped at 15 characters; a 16-character code throws ArgumentException when
            // assigned.
            dc.MaxLength = 15;
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plDescription", typeof(string));
            dc.MaxLength = 100;
            // MaxLength is enforced by the column even though the ReadOnly flag is also present,
            // so the 100-character cap applies to every write.
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plReserved", typeof(short));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plFideID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			// Typed as short, so values outside -32768 to 32767 cannot be stored here.
			dc = new DataColumn("plRefEnum", typeof(short));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);

			
			// plID becomes unique and non-null; a repeated plID throws ConstraintException on add.
			DataColumn[] primaryKeyList = new DataColumn[1];
			primaryKeyList[0] = Columns["plID"];
			PrimaryKey = primaryKeyList;
        }
        #endregion // MetaData Init
    }
}
