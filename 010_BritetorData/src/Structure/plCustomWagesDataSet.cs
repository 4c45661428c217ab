/*
 * Combines a plCustomWages parent table with a plCustomWagesDet child table. The parameterless
 * constructor calls InitMetaData, which adds both tables before the relation that looks them up by
 * name. The serialization constructor adds neither the tables nor the relation.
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
    public class plCustomWagesDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plCustomWagesDataSet()
        {
            InitMetaData();
        }
        public plCustomWagesDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plCustomWages";
            this.Tables.Add(new plCustomWagesDataTable());
            this.Tables.Add(new plCustomWagesDetDataTable());
            // With constraints created, plID must be unique in plCustomWages, and a detail row
            // with plCuwaID 12 needs a plCustomWages row with plID 12. Deleting that parent
            // cascades to the detail row.
            global::System.Data.DataRelation plCustomWagesplIDToplCustomWagesDetplCuwaIDRel = new global::System.Data.DataRelation("plCustomWagesplIDToplCustomWagesDetplCuwaIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plCustomWages"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plCustomWagesDet"].Columns["plCuwaID"]}, true);
            this.Relations.Add(plCustomWagesplIDToplCustomWagesDetplCuwaIDRel);
        }
    }
}
