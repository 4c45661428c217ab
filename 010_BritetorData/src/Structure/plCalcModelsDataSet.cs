/*
 * Builds the plCalcModels dataset from a plCalcModels parent table and a plHistoric child table.
 * InitMetaData adds both tables, then a relation that looks them up by name, so this order is
 * required. Deserialized instances skip InitMetaData entirely.
 */
namespace Britetor.Data.Structure{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.SerializableAttribute()]
    public class plCalcModelsDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plCalcModelsDataSet()
        {
            InitMetaData();
        }
        public plCalcModelsDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plCalcModels";
            this.Tables.Add(new plCalcModelsDataTable());
            this.Tables.Add(new plHistoricDataTable());
            // plHistoric rows attach to a model through plEntityID. A non-null plEntityID must
            // equal an existing plCalcModels.plID, plID must be unique, and deleting a model
            // cascades to its plHistoric rows.
            global::System.Data.DataRelation plCalcModelsplIDToplHistoricplEntityIDRel = new global::System.Data.DataRelation("plCalcModelsplIDToplHistoricplEntityIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plCalcModels"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plHistoric"].Columns["plEntityID"]}, true);
            this.Relations.Add(plCalcModelsplIDToplHistoricplEntityIDRel);
        }
    }
}
