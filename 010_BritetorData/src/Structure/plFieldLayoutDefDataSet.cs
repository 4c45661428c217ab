/*
 * Builds the plFieldLayoutDef dataset from a plFieldLayoutDef parent table and a plAppEntLDef
 * child table keyed by plFildID. InitMetaData adds both tables before relating them, because the
 * relation finds them by name. Deserialized instances skip InitMetaData.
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
    public class plFieldLayoutDefDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plFieldLayoutDefDataSet()
        {
            InitMetaData();
        }
        public plFieldLayoutDefDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plFieldLayoutDef";
            this.Tables.Add(new plFieldLayoutDefDataTable());
            this.Tables.Add(new plAppEntLDefDataTable());
            // Creates a unique key on plFieldLayoutDef.plID and a foreign key on
            // plAppEntLDef.plFildID. A non-null plFildID without a matching plID is rejected, and
            // deleting a layout cascades to its plAppEntLDef rows.
            global::System.Data.DataRelation plFieldLayoutDefplIDToplAppEntLDefplFildIDRel = new global::System.Data.DataRelation("plFieldLayoutDefplIDToplAppEntLDefplFildIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plFieldLayoutDef"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plAppEntLDef"].Columns["plFildID"]}, true);
            this.Relations.Add(plFieldLayoutDefplIDToplAppEntLDefplFildIDRel);
        }
    }
}
