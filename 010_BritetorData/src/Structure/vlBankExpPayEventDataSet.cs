/*
 * Builds a typed DataSet named "vlBankExpPayEvent" with one vlBankExpPayEventDataTable and no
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
    public class vlBankExpPayEventDataSet : slDataSet
    {
        public vlBankExpPayEventDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlBankExpPayEventDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlBankExpPayEvent";
            // The same table type is the child in vlBankExportParamsDataSet; here no parent is
            // added, so plBankExID is not checked against anything.
            this.Tables.Add(new vlBankExpPayEventDataTable());
        }
    }
}
