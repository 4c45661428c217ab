/*
 * Defines a three-level chain: plEmplShiftTempl rows own plEmplShiftTeLine rows, which in turn own
 * plAbsenceAnalysis rows. The parameterless constructor calls InitMetaData, which adds all three
 * tables before the two relations that look them up by name. The serialization constructor adds no
 * tables or relations itself.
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
    public class plEmplShiftTemplDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plEmplShiftTemplDataSet()
        {
            InitMetaData();
        }
        public plEmplShiftTemplDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plEmplShiftTempl";
            this.Tables.Add(new plEmplShiftTemplDataTable());
            this.Tables.Add(new plEmplShiftTeLineDataTable());
            this.Tables.Add(new plAbsenceAnalysisDataTable());
            // Top link. plEmplShiftTempl.plID must be unique, and each non-null plEsteID in
            // plEmplShiftTeLine must match an existing plID.
            global::System.Data.DataRelation plEmplShiftTemplplIDToplEmplShiftTeLineplEsteIDRel = new global::System.Data.DataRelation("plEmplShiftTemplplIDToplEmplShiftTeLineplEsteIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plEmplShiftTempl"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plEmplShiftTeLine"].Columns["plEsteID"]}, true);
            this.Relations.Add(plEmplShiftTemplplIDToplEmplShiftTeLineplEsteIDRel);
            // Second link, using the middle table's own plID as the parent key, so that plID must
            // also be unique. With cascading deletes, removing a template with plID 1 deletes its
            // lines that have plEsteID 1. That in turn deletes the plAbsenceAnalysis rows whose
            // plEstlID matches those lines' plID values.
            global::System.Data.DataRelation plEmplShiftTeLineplIDToplAbsenceAnalysisplEstlIDRel = new global::System.Data.DataRelation("plEmplShiftTeLineplIDToplAbsenceAnalysisplEstlIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plEmplShiftTeLine"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plAbsenceAnalysis"].Columns["plEstlID"]}, true);
            this.Relations.Add(plEmplShiftTeLineplIDToplAbsenceAnalysisplEstlIDRel);
        }
    }
}
