/*
 * Builds a typed DataSet named "vlLayoutScreenerTree" holding one vlLayoutScreenerTreeDataTable
 * and no relations.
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
    public class vlLayoutScreenerTreeDataSet : slDataSet
    {
        public vlLayoutScreenerTreeDataSet()
        {
            // Only this constructor runs InitMetaData; the deserialization constructor passes to
            // the base and adds no name or table.
            InitMetaData();
        }

        //Deserialization Ctor
        public vlLayoutScreenerTreeDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlLayoutScreenerTree";
            this.Tables.Add(new vlLayoutScreenerTreeDataTable());
        }
    }
}
