/*
 * Declares a dataset named plAggrSpecialty with one table. The same table class also appears as
 * the child table in plAggreementsDataSet, where it is keyed by plAggrID. Here it stands alone,
 * with no relation.
 */
namespace Britetor.Data.Structure{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.SerializableAttribute()]
    public class plAggrSpecialtyDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plAggrSpecialtyDataSet()
        {
            InitMetaData();
        }
        public plAggrSpecialtyDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plAggrSpecialty";
            this.Tables.Add(new plAggrSpecialtyDataTable());
        }
    }
}
