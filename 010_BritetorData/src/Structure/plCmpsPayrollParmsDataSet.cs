/*
 * Defines the plCmpsPayrollParms dataset: a parent table with two children, plHistoric and
 * plRepPersonsCmps, each linked back to the parent's plID. The parameterless constructor calls
 * InitMetaData, which adds all three tables first because both relations look them up by name. The
 * serialization constructor adds no tables or relations itself.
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
    public class plCmpsPayrollParmsDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plCmpsPayrollParmsDataSet()
        {
            InitMetaData();
        }
        public plCmpsPayrollParmsDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plCmpsPayrollParms";
            this.Tables.Add(new plCmpsPayrollParmsDataTable());
            this.Tables.Add(new plHistoricDataTable());
            this.Tables.Add(new plRepPersonsCmpsDataTable());
            // First relation. A non-null plHistoric.plEntityID must match an existing
            // plCmpsPayrollParms.plID, and deleting the parent removes its plHistoric rows.
            global::System.Data.DataRelation plCmpsPayrollParmsplIDToplHistoricplEntityIDRel = new global::System.Data.DataRelation("plCmpsPayrollParmsplIDToplHistoricplEntityIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plCmpsPayrollParms"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plHistoric"].Columns["plEntityID"]}, true);
            this.Relations.Add(plCmpsPayrollParmsplIDToplHistoricplEntityIDRel);
            // Second relation, on the same parent column. Both relations require plID to be unique
            // in plCmpsPayrollParms. A plRepPersonsCmps row with plCppaID 4 is rejected while no
            // parent has plID 4, and it is deleted along with that parent.
            global::System.Data.DataRelation plCmpsPayrollParmsplIDToplRepPersonsCmpsplCppaIDRel = new global::System.Data.DataRelation("plCmpsPayrollParmsplIDToplRepPersonsCmpsplCppaIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plCmpsPayrollParms"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plRepPersonsCmps"].Columns["plCppaID"]}, true);
            this.Relations.Add(plCmpsPayrollParmsplIDToplRepPersonsCmpsplCppaIDRel);
        }
    }
}
