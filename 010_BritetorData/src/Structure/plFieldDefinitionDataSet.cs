/*
 * Defines the plFieldDefinition dataset: a plFieldDefinition parent table with two children,
 * plFieldDefEnum and plAppEntFieldDef, both keyed by plFideID. plAppEntityDataSet uses the same
 * plAppEntFieldDef table class with a different parent key. InitMetaData adds the three tables
 * first, because both relations look them up by name. The serialization constructor adds none of
 * them.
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
    public class plFieldDefinitionDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plFieldDefinitionDataSet()
        {
            InitMetaData();
        }
        public plFieldDefinitionDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plFieldDefinition";
            this.Tables.Add(new plFieldDefinitionDataTable());
            this.Tables.Add(new plFieldDefEnumDataTable());
            this.Tables.Add(new plAppEntFieldDefDataTable());
            // plFieldDefEnum rows must carry a plFideID that matches an existing
            // plFieldDefinition.plID when non-null, and they are deleted with their definition.
            global::System.Data.DataRelation plFieldDefinitionplIDToplFieldDefEnumplFideIDRel = new global::System.Data.DataRelation("plFieldDefinitionplIDToplFieldDefEnumplFideIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plFieldDefinition"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plFieldDefEnum"].Columns["plFideID"]}, true);
            this.Relations.Add(plFieldDefinitionplIDToplFieldDefEnumplFideIDRel);
            // This relation uses the same parent column as the previous one, so plID stays a
            // single unique key in plFieldDefinition. A plAppEntFieldDef row whose plFideID
            // matches no definition is rejected while constraints are enforced.
            global::System.Data.DataRelation plFieldDefinitionplIDToplAppEntFieldDefplFideIDRel = new global::System.Data.DataRelation("plFieldDefinitionplIDToplAppEntFieldDefplFideIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plFieldDefinition"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plAppEntFieldDef"].Columns["plFideID"]}, true);
            this.Relations.Add(plFieldDefinitionplIDToplAppEntFieldDefplFideIDRel);
        }
    }
}
