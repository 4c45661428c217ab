/*
 * Builds the "plScale" typed DataSet: a plScale parent table with two child tables, plScaleResult
 * and plScaleDefDim, each pointing back to plScale.plID through its own plScalID column.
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
    public class plScaleDataSet : slDataSet
    {
        public plScaleDataSet()
        {
            InitMetaData();
        }

        //Deserialization Ctor
        public plScaleDataSet(SerializationInfo info, StreamingContext context)
         : base(info, context)
        {
        }

        //Metadata Handling
        protected void InitMetaData()
        {
            this.DataSetName = "plScale";
            this.Tables.Add(new plScaleDataTable());
            this.Tables.Add(new plScaleResultDataTable());
            this.Tables.Add(new plScaleDefDimDataTable());

            // Passing true puts a unique constraint on plScale.plID and a foreign key on each
            // child's plScalID, so a result or dimension row needs a matching plScale row while
            // constraints are enforced.
            this.Relations.Add("plScaleplIDToplScaleResultplScalIDRel", this.Tables["plScale"].Columns["plID"], this.Tables["plScaleResult"].Columns["plScalID"], true);
            this.Relations.Add("plScaleplIDToplScaleDefDimplScalIDRel", this.Tables["plScale"].Columns["plID"], this.Tables["plScaleDefDim"].Columns["plScalID"], true);
        }
    }
}
