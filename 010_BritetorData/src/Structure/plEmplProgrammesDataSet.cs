/*
 * Builds the plEmplProgrammes dataset from a plEmplProgrammes parent table and a plHistoric child
 * table. InitMetaData adds both tables, then a relation that looks them up by name, so this order
 * is required. The serialization constructor skips InitMetaData entirely.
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
    public class plEmplProgrammesDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plEmplProgrammesDataSet()
        {
            InitMetaData();
        }
        public plEmplProgrammesDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plEmplProgrammes";
            this.Tables.Add(new plEmplProgrammesDataTable());
            this.Tables.Add(new plHistoricDataTable());
            // plHistoric rows attach to a programme through plEntityID. A non-null value must
            // match an existing plEmplProgrammes.plID, plID must be unique, and deleting a
            // programme cascades to its plHistoric rows.
            global::System.Data.DataRelation plEmplProgrammesplIDToplHistoricplEntityIDRel = new global::System.Data.DataRelation("plEmplProgrammesplIDToplHistoricplEntityIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plEmplProgrammes"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plHistoric"].Columns["plEntityID"]}, true);
            this.Relations.Add(plEmplProgrammesplIDToplHistoricplEntityIDRel);
        }
    }
}
