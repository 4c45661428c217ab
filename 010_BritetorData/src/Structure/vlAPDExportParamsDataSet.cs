/*
 * Builds a typed DataSet named "vlAPDExportParams" holding one vlAPDExportParamsDataTable, with no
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
    public class vlAPDExportParamsDataSet : slDataSet
    {
        public vlAPDExportParamsDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlAPDExportParamsDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            // This name is also the root element name when the DataSet is written to XML, so
            // renaming it changes that output.
            this.DataSetName = "vlAPDExportParams";
            this.Tables.Add(new vlAPDExportParamsDataTable());
        }
    }
}
