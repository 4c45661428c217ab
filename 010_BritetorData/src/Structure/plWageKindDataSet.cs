/*
 * Builds the "plWageKind" typed DataSet: a plWageKind parent table and a plWageKindWadeDet child
 * table whose plWakiID points at plWageKind.plID.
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
    public class plWageKindDataSet : slDataSet
    {
        public plWageKindDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plWageKindDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plWageKind";
            this.Tables.Add(new plWageKindDataTable());
            this.Tables.Add(new plWageKindWadeDetDataTable());

            // Must come after both Add calls because tables are found by name; true adds a unique
            // constraint on plWageKind.plID and a foreign key on plWakiID.
            this.Relations.Add("plWageKindplIDToplWageKindWadeDetplWakiIDRel", this.Tables["plWageKind"].Columns["plID"], this.Tables["plWageKindWadeDet"].Columns["plWakiID"], true);
        }
    }
}
