/*
 * Builds the "vlOAEDExportParams" typed DataSet: a vlOAEDExportParams parent and a
 * vlOAEDExpPayEvent child whose plOAEDExpID refers to the parent's plID.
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
    public class vlOAEDExportParamsDataSet : slDataSet
    {
        public vlOAEDExportParamsDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public vlOAEDExportParamsDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "vlOAEDExportParams";
            this.Tables.Add(new vlOAEDExportParamsDataTable());
            this.Tables.Add(new vlOAEDExpPayEventDataTable());

            // Needs both tables already added, since it finds them by name; true adds a unique
            // constraint on vlOAEDExportParams.plID and a foreign key on plOAEDExpID.
            this.Relations.Add("vlOAEDExportParamsplIDTovlOAEDExpPayEventplOAEDExpIDRel", this.Tables["vlOAEDExportParams"].Columns["plID"], this.Tables["vlOAEDExpPayEvent"].Columns["plOAEDExpID"], true);
        }
    }
}
