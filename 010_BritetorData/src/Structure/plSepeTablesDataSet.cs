/*
 * Builds a typed DataSet named "plSepeTables" holding one plSepeTablesDataTable and no relations.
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
    public class plSepeTablesDataSet : slDataSet
    {
        public plSepeTablesDataSet()
        {
            // Only this constructor calls InitMetaData; the deserialization constructor passes
            // straight to the base and adds nothing itself.
            InitMetaData();
        }

        //Deserialization Ctor
        public plSepeTablesDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plSepeTables";
            this.Tables.Add(new plSepeTablesDataTable());
        }
    }
}
