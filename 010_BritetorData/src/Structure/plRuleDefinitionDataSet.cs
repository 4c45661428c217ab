/*
 * Builds the "plRuleDefinition" typed DataSet as a tree of five tables. plRuleGroupDef and
 * plRuleParamDefCore are children of plRuleDefinition through plRudeID, plRuleParamDef is a child
 * of plRuleGroupDef through plRugdID, and plRuleParamDefEnt is a child of plRuleParamDef through
 * plRupdID.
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
    public class plRuleDefinitionDataSet : slDataSet
    {
        public plRuleDefinitionDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plRuleDefinitionDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plRuleDefinition";
            this.Tables.Add(new plRuleDefinitionDataTable());
            this.Tables.Add(new plRuleGroupDefDataTable());
            this.Tables.Add(new plRuleParamDefDataTable());
            this.Tables.Add(new plRuleParamDefEntDataTable());
            this.Tables.Add(new plRuleParamDefCoreDataTable());

            // All four relations pass true, so each parent plID gets a unique constraint and each
            // child column a foreign key; the tables are added first because every relation finds
            // its columns by table name.
            this.Relations.Add("plRuleDefinitionplIDToplRuleGroupDefplRudeIDRel", this.Tables["plRuleDefinition"].Columns["plID"], this.Tables["plRuleGroupDef"].Columns["plRudeID"], true);
            this.Relations.Add("plRuleGroupDefplIDToplRuleParamDefplRugdIDRel", this.Tables["plRuleGroupDef"].Columns["plID"], this.Tables["plRuleParamDef"].Columns["plRugdID"], true);
            this.Relations.Add("plRuleParamDefplIDToplRuleParamDefEntplRupdIDRel", this.Tables["plRuleParamDef"].Columns["plID"], this.Tables["plRuleParamDefEnt"].Columns["plRupdID"], true);
            this.Relations.Add("plRuleDefinitionplIDToplRuleParamDefCoreplRudeIDRel", this.Tables["plRuleDefinition"].Columns["plID"], this.Tables["plRuleParamDefCore"].Columns["plRudeID"], true);
        }
    }
}
