/*
 * Builds the "vlBankExportParams" typed DataSet: a vlBankExportParams parent and a
 * vlBankExpPayEvent child whose plBankExID refers to the parent's plID.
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
    public class vlBankExportParamsDataSet : slDataSet
    {
        public vlBankExportParamsDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlBankExportParamsDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlBankExportParams";
            this.Tables.Add(new vlBankExportParamsDataTable());
            this.Tables.Add(new vlBankExpPayEventDataTable());

            // Passing true puts a unique constraint on vlBankExportParams.plID and a foreign key
            // on plBankExID, so while constraints are enforced a pay event row needs a matching
            // parent.
            this.Relations.Add("vlBankExportParamsplIDTovlBankExpPayEventplBankExIDRel", this.Tables["vlBankExportParams"].Columns["plID"], this.Tables["vlBankExpPayEvent"].Columns["plBankExID"], true);
        }
    }
}
