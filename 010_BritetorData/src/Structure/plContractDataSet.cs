/*
 * Builds the plContract dataset from a plContract parent table and two child tables,
 * plContractSetOfRule and plHistoric. InitMetaData names the dataset, adds the three tables, then
 * creates two relations that find their columns by table name, so the tables must be added first.
 * The serialization constructor adds none of this.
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
    public class plContractDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plContractDataSet()
        {
            InitMetaData();
        }
        public plContractDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plContract";
            this.Tables.Add(new plContractDataTable());
            this.Tables.Add(new plContractSetOfRuleDataTable());
            this.Tables.Add(new plHistoricDataTable());
            // Links plContractSetOfRule.plCoctID to plContract.plID with constraints. Each
            // non-null plCoctID must match a contract, and changing or deleting a contract's plID
            // cascades to its rule rows.
            global::System.Data.DataRelation plContractplIDToplContractSetOfRuleplCoctIDRel = new global::System.Data.DataRelation("plContractplIDToplContractSetOfRuleplCoctIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plContract"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plContractSetOfRule"].Columns["plCoctID"]}, true);
            this.Relations.Add(plContractplIDToplContractSetOfRuleplCoctIDRel);
            // Links plHistoric to the contract through plEntityID. Together with the previous
            // relation, this means plID must be unique in plContract.
            global::System.Data.DataRelation plContractplIDToplHistoricplEntityIDRel = new global::System.Data.DataRelation("plContractplIDToplHistoricplEntityIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plContract"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plHistoric"].Columns["plEntityID"]}, true);
            this.Relations.Add(plContractplIDToplHistoricplEntityIDRel);
        }
    }
}
