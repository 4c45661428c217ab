/*
 * Builds a serializable typed DataSet named "plRegionK" holding one plRegionKDataTable and no
 * relations.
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
    public class plRegionKDataSet : slDataSet
    {
        public plRegionKDataSet()
        {
            // Only this constructor calls InitMetaData; the deserialization constructor hands
            // everything to the base and adds no table itself.
            InitMetaData();
        }

        //Deserialization Ctor
        public plRegionKDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plRegionK";
            this.Tables.Add(new plRegionKDataTable());
        }
    }
}
