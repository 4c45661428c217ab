/*
 * Builds a typed DataSet named "vlCalcTimeAndAttendance" with a single
 * vlCalcTimeAndAttendanceDataTable and no relations.
 */
using System;
using System.Runtime.Serialization;
using System.Data;

using Britetor.Data.Structure;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.Structure
{
    //Typed DataSet
    [Serializable]
    public class vlCalcTimeAndAttendanceDataSet : slDataSet
    {
        public vlCalcTimeAndAttendanceDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlCalcTimeAndAttendanceDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlCalcTimeAndAttendance";
            // A new table instance per DataSet is needed because a DataTable can belong to only
            // one DataSet at a time.
            this.Tables.Add(new vlCalcTimeAndAttendanceDataTable());
        }
    }
}
