/*
 * Builds a typed DataSet named "plRuleParamDefCore" holding only a plRuleParamDefCoreDataTable,
 * with no relations; the parameterless constructor sets it up through InitMetaData.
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
    public class plRuleParamDefCoreDataSet : slDataSet
    {
        public plRuleParamDefCoreDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plRuleParamDefCoreDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plRuleParamDefCore";
            // The same table type is a child of plRuleDefinition in plRuleDefinitionDataSet; here
            // it stands alone, so plRudeID is not checked.
            this.Tables.Add(new plRuleParamDefCoreDataTable());
        }
    }
}
