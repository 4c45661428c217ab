/*
 * Builds a typed DataSet named "vlAPDCalcParams" with a single vlAPDCalcParamsDataTable and no
 * relations.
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
    public class vlAPDCalcParamsDataSet : slDataSet
    {
        public vlAPDCalcParamsDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlAPDCalcParamsDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlAPDCalcParams";
            // A new table is created per DataSet, since a DataTable cannot be added to a second
            // DataSet while it belongs to one.
            this.Tables.Add(new vlAPDCalcParamsDataTable());
        }
    }
}
