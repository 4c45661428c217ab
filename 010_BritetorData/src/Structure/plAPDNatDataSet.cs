/*
 * Builds a dataset named plAPDNat that holds a plAPDNat table and a plEmployeeAPDNat table joined
 * parent to child. The parameterless constructor adds both tables and the relation through
 * InitMetaData. The serialization constructor only hands info and context to the base and adds
 * nothing itself.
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
    public class plAPDNatDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plAPDNatDataSet()
        {
            InitMetaData();
        }
        public plAPDNatDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plAPDNat";
            this.Tables.Add(new plAPDNatDataTable());
            this.Tables.Add(new plEmployeeAPDNatDataTable());
            // Passing true makes the relation create constraints. plID must be unique in plAPDNat,
            // and any non-null plHAPDN in plEmployeeAPDNat must match an existing plID. Deleting a
            // parent row or changing its key cascades to the matching child rows.
            global::System.Data.DataRelation plAPDNatplIDToplEmployeeAPDNatplHAPDNRel = new global::System.Data.DataRelation("plAPDNatplIDToplEmployeeAPDNatplHAPDNRel", new global::System.Data.DataColumn[] {
                        this.Tables["plAPDNat"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plEmployeeAPDNat"].Columns["plHAPDN"]}, true);
            this.Relations.Add(plAPDNatplIDToplEmployeeAPDNatplHAPDNRel);
        }
    }
}
