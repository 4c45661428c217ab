/*
 * Defines the plAbsenceCategory dataset: one plAbsenceCategory parent table and four child tables,
 * each tied back to the parent's plID by a relation that creates constraints. The parameterless
 * constructor calls InitMetaData. That method adds all five tables before any relation, because
 * each relation looks up its columns by table name. The serialization constructor adds no tables
 * or relations itself and leaves the contents to the base constructor.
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
    public class plAbsenceCategoryDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plAbsenceCategoryDataSet()
        {
            InitMetaData();
        }
        public plAbsenceCategoryDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plAbsenceCategory";
            this.Tables.Add(new plAbsenceCategoryDataTable());
            this.Tables.Add(new plAbsenceCatNextDataTable());
            this.Tables.Add(new plHistoricDataTable());
            this.Tables.Add(new plAbsCatInBenefitDataTable());
            this.Tables.Add(new plAbsCatPayableDataTable());
            // Child key plAbscID. With constraints enforced, a plAbsenceCatNext row with plAbscID
            // 7 is rejected unless some plAbsenceCategory row has plID 7, and deleting that parent
            // row also deletes the child row.
            global::System.Data.DataRelation plAbsenceCategoryplIDToplAbsenceCatNextplAbscIDRel = new global::System.Data.DataRelation("plAbsenceCategoryplIDToplAbsenceCatNextplAbscIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plAbsenceCategory"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plAbsenceCatNext"].Columns["plAbscID"]}, true);
            this.Relations.Add(plAbsenceCategoryplIDToplAbsenceCatNextplAbscIDRel);
            // Here the child column is plEntityID rather than plAbscID, so plHistoric rows point
            // at their category through a key with a generic name.
            global::System.Data.DataRelation plAbsenceCategoryplIDToplHistoricplEntityIDRel = new global::System.Data.DataRelation("plAbsenceCategoryplIDToplHistoricplEntityIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plAbsenceCategory"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plHistoric"].Columns["plEntityID"]}, true);
            this.Relations.Add(plAbsenceCategoryplIDToplHistoricplEntityIDRel);
            // plAbsCatInBenefit follows the same rule on plAbscID. Every relation in this method
            // requires plID to be unique in plAbsenceCategory.
            global::System.Data.DataRelation plAbsenceCategoryplIDToplAbsCatInBenefitplAbscIDRel = new global::System.Data.DataRelation("plAbsenceCategoryplIDToplAbsCatInBenefitplAbscIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plAbsenceCategory"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plAbsCatInBenefit"].Columns["plAbscID"]}, true);
            this.Relations.Add(plAbsenceCategoryplIDToplAbsCatInBenefitplAbscIDRel);
            // This is the last of the four relations. If any table or column name in these lookups
            // is unknown, the collection indexer returns null and building the relation fails with
            // an exception.
            global::System.Data.DataRelation plAbsenceCategoryplIDToplAbsCatPayableplAbscIDRel = new global::System.Data.DataRelation("plAbsenceCategoryplIDToplAbsCatPayableplAbscIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plAbsenceCategory"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plAbsCatPayable"].Columns["plAbscID"]}, true);
            this.Relations.Add(plAbsenceCategoryplIDToplAbsCatPayableplAbscIDRel);
        }
    }
}
