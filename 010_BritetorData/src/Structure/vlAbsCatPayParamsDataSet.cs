/*
 * Builds the "vlAbsCatPayParams" typed DataSet: a vlAbsCatPayParams parent and a
 * vlAbsCatPayCategories child whose plAbsCPayID points at the parent's plID.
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
    public class vlAbsCatPayParamsDataSet : slDataSet
    {
        public vlAbsCatPayParamsDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlAbsCatPayParamsDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlAbsCatPayParams";
            this.Tables.Add(new vlAbsCatPayParamsDataTable());
            this.Tables.Add(new vlAbsCatPayCategoriesDataTable());

            // Relies on both tables being added first, as it looks them up by name; true adds a
            // unique constraint on vlAbsCatPayParams.plID and a foreign key on plAbsCPayID.
            this.Relations.Add("vlAbsCatPayParamsplIDTovlAbsCatPayCategoriesplAbsCPayIDRel", this.Tables["vlAbsCatPayParams"].Columns["plID"], this.Tables["vlAbsCatPayCategories"].Columns["plAbsCPayID"], true);
        }
    }
}
