/*
 * Builds the "plRule" typed DataSet: a plRule table and a plRuleParams child table joined from
 * plID to plRuleID.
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
    public class plRuleDataSet : slDataSet
    {
        public plRuleDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plRuleDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plRule";
            this.Tables.Add(new plRuleDataTable());
            this.Tables.Add(new plRuleParamsDataTable());

            // Must follow both Add calls since tables are found by name; true adds a unique
            // constraint on plRule.plID and a foreign key on plRuleParams.plRuleID.
            this.Relations.Add("plRuleplIDToplRuleParamsplRuleIDRel", this.Tables["plRule"].Columns["plID"], this.Tables["plRuleParams"].Columns["plRuleID"], true);
        }
    }
}
