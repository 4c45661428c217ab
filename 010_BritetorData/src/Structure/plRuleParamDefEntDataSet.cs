/*
 * Builds a typed DataSet named "plRuleParamDefEnt" holding one plRuleParamDefEntDataTable. Unlike
 * plRuleParamDefDataSet, it adds no parent table or relation, so plRupdID values are not checked
 * here.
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
    public class plRuleParamDefEntDataSet : slDataSet
    {
        public plRuleParamDefEntDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plRuleParamDefEntDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plRuleParamDefEnt";
            this.Tables.Add(new plRuleParamDefEntDataTable());
        }
    }
}
