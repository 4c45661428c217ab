/*
 * Builds a serializable typed DataSet named "plRegsection" that wraps a single
 * plRegsectionDataTable, with no relations or constraints added here.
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
    public class plRegsectionDataSet : slDataSet
    {
        public plRegsectionDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plRegsectionDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plRegsection";
            // A fresh table is created for each DataSet, since a DataTable can belong to only one
            // DataSet at a time.
            this.Tables.Add(new plRegsectionDataTable());
        }
    }
}
