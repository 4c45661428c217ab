/*
 * Builds a typed DataSet named "vlExportE3Params" with a single vlExportE3ParamsDataTable and no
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
    public class vlExportE3ParamsDataSet : slDataSet
    {
        public vlExportE3ParamsDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlExportE3ParamsDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlExportE3Params";
            // A fresh table is created here because a DataTable already in another DataSet cannot
            // be added to this one.
            this.Tables.Add(new vlExportE3ParamsDataTable());
        }
    }
}
