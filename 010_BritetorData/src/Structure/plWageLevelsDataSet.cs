/*
 * Builds the "plWageLevels" typed DataSet: a plWageLevels parent table and a plLevelsDet child
 * whose plWaleID refers to plWageLevels.plID.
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
    public class plWageLevelsDataSet : slDataSet
    {
        public plWageLevelsDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plWageLevelsDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plWageLevels";
            this.Tables.Add(new plWageLevelsDataTable());
            this.Tables.Add(new plLevelsDetDataTable());

            // With true passed, plID must be unique, and while constraints are enforced a
            // plLevelsDet row whose plWaleID has no matching plWageLevels.plID is rejected.
            this.Relations.Add("plWageLevelsplIDToplLevelsDetplWaleIDRel", this.Tables["plWageLevels"].Columns["plID"], this.Tables["plLevelsDet"].Columns["plWaleID"], true);
        }
    }
}
