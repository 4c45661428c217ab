/*
 * Builds the "plSetOfRules" typed DataSet: a plSetOfRules table and a plRulesInSet child table
 * whose plSofrID points at plSetOfRules.plID.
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
    public class plSetOfRulesDataSet : slDataSet
    {
        public plSetOfRulesDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plSetOfRulesDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plSetOfRules";
            this.Tables.Add(new plSetOfRulesDataTable());
            this.Tables.Add(new plRulesInSetDataTable());
            // Comes right after the tables, since the name lookups return null until both are in
            // the collection; true adds the unique and foreign-key constraints for the link.
            this.Relations.Add("plSetOfRulesplIDToplRulesInSetplSofrIDRel", this.Tables["plSetOfRules"].Columns["plID"], this.Tables["plRulesInSet"].Columns["plSofrID"], true);
        }
    }
}
