/*
 * Combines a plAggreements parent table with a plAggrSpecialty child table in one dataset. The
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
    public class plAggreementsDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plAggreementsDataSet()
        {
            InitMetaData();
        }
        public plAggreementsDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plAggreements";
            this.Tables.Add(new plAggreementsDataTable());
            this.Tables.Add(new plAggrSpecialtyDataTable());
            // With constraints on, a plAggrSpecialty row whose plAggrID is 3 needs a plAggreements
            // row with plID 3. Deleting that parent deletes the row, and plID must stay unique.
            global::System.Data.DataRelation plAggreementsplIDToplAggrSpecialtyplAggrIDRel = new global::System.Data.DataRelation("plAggreementsplIDToplAggrSpecialtyplAggrIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plAggreements"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plAggrSpecialty"].Columns["plAggrID"]}, true);
            this.Relations.Add(plAggreementsplIDToplAggrSpecialtyplAggrIDRel);
        }
    }
}
