/*
 * Builds the "plRuleParamDef" typed DataSet with a plRuleParamDef table and a plRuleParamDefEnt
 * child table. plRuleDefinitionDataSet nests this same pair, with the same relation name, under
 * plRuleGroupDef.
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
    public class plRuleParamDefDataSet : slDataSet
    {
        public plRuleParamDefDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plRuleParamDefDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plRuleParamDef";
            this.Tables.Add(new plRuleParamDefDataTable());
            this.Tables.Add(new plRuleParamDefEntDataTable());

            // Passing true adds a unique constraint on plRuleParamDef.plID and a foreign key on
            // plRuleParamDefEnt.plRupdID.
            this.Relations.Add("plRuleParamDefplIDToplRuleParamDefEntplRupdIDRel", this.Tables["plRuleParamDef"].Columns["plID"], this.Tables["plRuleParamDefEnt"].Columns["plRupdID"], true);
        }
    }
}
