/*
 * Builds the plDailyAnalysis dataset: a plDailyAnalysis parent table and a plHourlyAnalysis child
 * table keyed by plDanlID. InitMetaData adds both tables before relating them, because the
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
    public class plDailyAnalysisDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plDailyAnalysisDataSet()
        {
            InitMetaData();
        }
        public plDailyAnalysisDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plDailyAnalysis";
            this.Tables.Add(new plDailyAnalysisDataTable());
            this.Tables.Add(new plHourlyAnalysisDataTable());
            // Creates a unique key on plDailyAnalysis.plID and a foreign key on
            // plHourlyAnalysis.plDanlID. A non-null plDanlID without a matching plID is rejected,
            // and deleting a daily row deletes its hourly rows.
            global::System.Data.DataRelation plDailyAnalysisplIDToplHourlyAnalysisplDanlIDRel = new global::System.Data.DataRelation("plDailyAnalysisplIDToplHourlyAnalysisplDanlIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plDailyAnalysis"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plHourlyAnalysis"].Columns["plDanlID"]}, true);
            this.Relations.Add(plDailyAnalysisplIDToplHourlyAnalysisplDanlIDRel);
        }
    }
}
