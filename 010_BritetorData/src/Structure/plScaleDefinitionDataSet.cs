/*
 * Builds the "plScaleDefinition" typed DataSet as a three-level chain: plScaleDefinition rows own
 * plScaleDimension rows through plScdeID, and these in turn own plScaleDimValue rows through
 * plScdiID.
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
    public class plScaleDefinitionDataSet : slDataSet
    {
        public plScaleDefinitionDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plScaleDefinitionDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plScaleDefinition";
            this.Tables.Add(new plScaleDefinitionDataTable());
            this.Tables.Add(new plScaleDimensionDataTable());
            this.Tables.Add(new plScaleDimValueDataTable());

            // Each relation passes true, adding a unique constraint on the parent plID and a
            // foreign key on the child column; all three tables are added first because columns
            // are looked up by table name.
            this.Relations.Add("plScaleDefinitionplIDToplScaleDimensionplScdeIDRel", this.Tables["plScaleDefinition"].Columns["plID"], this.Tables["plScaleDimension"].Columns["plScdeID"], true);
            this.Relations.Add("plScaleDimensionplIDToplScaleDimValueplScdiIDRel", this.Tables["plScaleDimension"].Columns["plID"], this.Tables["plScaleDimValue"].Columns["plScdiID"], true);
        }
    }
}
