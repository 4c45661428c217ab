/*
 * Defines the plAppEntity dataset: a plAppEntity parent table and a plAppEntFieldDef child table
 * keyed by plApenID. plFieldDefinitionDataSet uses the same child table class keyed by plFideID
 * instead. The parameterless constructor builds everything in InitMetaData, and the serialization
 * constructor defers to the base.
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
    public class plAppEntityDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plAppEntityDataSet()
        {
            InitMetaData();
        }
        public plAppEntityDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plAppEntity";
            this.Tables.Add(new plAppEntityDataTable());
            this.Tables.Add(new plAppEntFieldDefDataTable());
            // Creates a unique key on plAppEntity.plID and a foreign key on
            // plAppEntFieldDef.plApenID. A non-null plApenID without a matching plID is rejected,
            // and parent deletes cascade to the child rows.
            global::System.Data.DataRelation plAppEntityplIDToplAppEntFieldDefplApenIDRel = new global::System.Data.DataRelation("plAppEntityplIDToplAppEntFieldDefplApenIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plAppEntity"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plAppEntFieldDef"].Columns["plApenID"]}, true);
            this.Relations.Add(plAppEntityplIDToplAppEntFieldDefplApenIDRel);
        }
    }
}
