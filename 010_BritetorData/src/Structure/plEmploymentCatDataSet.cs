/*
 * Declares a dataset named plEmploymentCat with one table. plEmploymentDataSet also uses the same
 * table class, there as a child keyed by plEmplID. Here it has no relation.
 */
namespace Britetor.Data.Structure{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.SerializableAttribute()]
    public class plEmploymentCatDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plEmploymentCatDataSet()
        {
            InitMetaData();
        }
        public plEmploymentCatDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plEmploymentCat";
            this.Tables.Add(new plEmploymentCatDataTable());
        }
    }
}
