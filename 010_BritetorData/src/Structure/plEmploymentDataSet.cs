/*
 * Defines the plEmployment dataset: six tables tied together by six constraint-creating relations.
 * plEmployment is the parent of plEmploymentCat, plHistoric, plPeriodicDet and
 * plPeriodicChargeWage. plPerCharWageFinDim has two parents, plPeriodicDet through plPedeID and
 * plPeriodicChargeWage through plPecwID. InitMetaData adds all six tables before any relation,
 * because each relation finds its columns by table name. The serialization constructor adds none
 * of this.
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
    public class plEmploymentDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plEmploymentDataSet()
        {
            InitMetaData();
        }
        public plEmploymentDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plEmployment";
            this.Tables.Add(new plEmploymentDataTable());
            this.Tables.Add(new plEmploymentCatDataTable());
            this.Tables.Add(new plHistoricDataTable());
            this.Tables.Add(new plPeriodicDetDataTable());
            this.Tables.Add(new plPerCharWageFinDimDataTable());
            this.Tables.Add(new plPeriodicChargeWageDataTable());
            // plEmploymentCat rows reference an employment through plEmplID. The four relations
            // that use plEmployment as parent all require plID to be unique there.
            global::System.Data.DataRelation plEmploymentplIDToplEmploymentCatplEmplIDRel = new global::System.Data.DataRelation("plEmploymentplIDToplEmploymentCatplEmplIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plEmployment"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plEmploymentCat"].Columns["plEmplID"]}, true);
            this.Relations.Add(plEmploymentplIDToplEmploymentCatplEmplIDRel);
            // plHistoric uses plEntityID as its key to the employment. A non-null plEntityID
            // without a matching plID is rejected while constraints are enforced.
            global::System.Data.DataRelation plEmploymentplIDToplHistoricplEntityIDRel = new global::System.Data.DataRelation("plEmploymentplIDToplHistoricplEntityIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plEmployment"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plHistoric"].Columns["plEntityID"]}, true);
            this.Relations.Add(plEmploymentplIDToplHistoricplEntityIDRel);
            // plPeriodicDet also keys to the employment through plEntityID. Deleting an employment
            // cascades to these rows, and from them further down the next relation.
            global::System.Data.DataRelation plEmploymentplIDToplPeriodicDetplEntityIDRel = new global::System.Data.DataRelation("plEmploymentplIDToplPeriodicDetplEntityIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plEmployment"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plPeriodicDet"].Columns["plEntityID"]}, true);
            this.Relations.Add(plEmploymentplIDToplPeriodicDetplEntityIDRel);
            // This relation makes plPeriodicDet.plID a unique parent key. Cascade example:
            // deleting employment plID 5 removes a plPeriodicDet row with plEntityID 5 and plID 9,
            // which then removes the plPerCharWageFinDim rows with plPedeID 9.
            global::System.Data.DataRelation plPeriodicDetplIDToplPerCharWageFinDimplPedeIDRel = new global::System.Data.DataRelation("plPeriodicDetplIDToplPerCharWageFinDimplPedeIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plPeriodicDet"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plPerCharWageFinDim"].Columns["plPedeID"]}, true);
            this.Relations.Add(plPeriodicDetplIDToplPerCharWageFinDimplPedeIDRel);
            // plPeriodicChargeWage rows reference an employment through plEmplID, with the same
            // uniqueness and cascade rules as the other children of plEmployment.
            global::System.Data.DataRelation plEmploymentplIDToplPeriodicChargeWageplEmplIDRel = new global::System.Data.DataRelation("plEmploymentplIDToplPeriodicChargeWageplEmplIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plEmployment"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plPeriodicChargeWage"].Columns["plEmplID"]}, true);
            this.Relations.Add(plEmploymentplIDToplPeriodicChargeWageplEmplIDRel);
            // This is the second foreign key on plPerCharWageFinDim. Its rows must satisfy both
            // relations: a non-null plPedeID must match a plPeriodicDet.plID, and a non-null
            // plPecwID must match a plPeriodicChargeWage.plID. Deleting either parent deletes the
            // row.
            global::System.Data.DataRelation plPeriodicChargeWageplIDToplPerCharWageFinDimplPecwIDRel = new global::System.Data.DataRelation("plPeriodicChargeWageplIDToplPerCharWageFinDimplPecwIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plPeriodicChargeWage"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plPerCharWageFinDim"].Columns["plPecwID"]}, true);
            this.Relations.Add(plPeriodicChargeWageplIDToplPerCharWageFinDimplPecwIDRel);
        }
    }
}
