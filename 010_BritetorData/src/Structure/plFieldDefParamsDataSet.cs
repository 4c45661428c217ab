/*
 * Combines a plFieldDefParams parent table with a plFieldDefParamsLine child table. The
 * parameterless constructor calls InitMetaData, which adds both tables before the relation that
 * looks them up by name. The serialization constructor adds neither the tables nor the relation.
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
    public class plFieldDefParamsDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plFieldDefParamsDataSet()
        {
            InitMetaData();
        }
        public plFieldDefParamsDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plFieldDefParams";
            this.Tables.Add(new plFieldDefParamsDataTable());
            this.Tables.Add(new plFieldDefParamsLineDataTable());
            // With constraints created, plID must be unique in plFieldDefParams, and a line with
            // plFipaID 2 is accepted only while a parent with plID 2 exists. Deleting or rekeying
            // that parent cascades to its lines.
            global::System.Data.DataRelation plFieldDefParamsplIDToplFieldDefParamsLineplFipaIDRel = new global::System.Data.DataRelation("plFieldDefParamsplIDToplFieldDefParamsLineplFipaIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plFieldDefParams"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plFieldDefParamsLine"].Columns["plFipaID"]}, true);
            this.Relations.Add(plFieldDefParamsplIDToplFieldDefParamsLineplFipaIDRel);
        }
    }
}
