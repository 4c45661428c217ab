/*
 * Builds the "plScreeners" typed DataSet: a plScreeners parent with two children, plScreenerRights
 * and plAppEntLDef, both keyed to plScreeners.plID through a plScreenID column.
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
    public class plScreenersDataSet : slDataSet
    {
        public plScreenersDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plScreenersDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plScreeners";
            this.Tables.Add(new plScreenersDataTable());
            this.Tables.Add(new plScreenerRightsDataTable());
            this.Tables.Add(new plAppEntLDefDataTable());

            // With true passed, plID values must be unique, and while constraints are enforced a
            // plScreenerRights or plAppEntLDef row whose plScreenID matches no plScreeners.plID is
            // rejected.
            this.Relations.Add("plScreenersplIDToplScreenerRightsplScreenIDRel", this.Tables["plScreeners"].Columns["plID"], this.Tables["plScreenerRights"].Columns["plScreenID"], true);
            this.Relations.Add("plScreenersplIDToplAppEntLDefplScreenIDRel", this.Tables["plScreeners"].Columns["plID"], this.Tables["plAppEntLDef"].Columns["plScreenID"], true);
        }
    }
}
