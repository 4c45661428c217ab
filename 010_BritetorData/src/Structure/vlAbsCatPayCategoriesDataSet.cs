/*
 * Builds a typed DataSet named "vlAbsCatPayCategories" with one vlAbsCatPayCategoriesDataTable on
 * its own.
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
    public class vlAbsCatPayCategoriesDataSet : slDataSet
    {
        public vlAbsCatPayCategoriesDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlAbsCatPayCategoriesDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlAbsCatPayCategories";
            // vlAbsCatPayParamsDataSet uses the same table type as a child keyed by plAbsCPayID;
            // here the table has no parent, so those values are not checked.
            this.Tables.Add(new vlAbsCatPayCategoriesDataTable());
        }
    }
}
