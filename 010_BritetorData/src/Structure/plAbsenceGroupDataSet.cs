/*
 * Declares the plAbsenceGroup dataset, a single table with no relations. The parameterless
 * constructor builds it through InitMetaData. The serialization constructor only forwards info and
 * context to the base and adds no table of its own.
 */
namespace Britetor.Data.Structure{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.SerializableAttribute()]
    public class plAbsenceGroupDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plAbsenceGroupDataSet()
        {
            InitMetaData();
        }
        public plAbsenceGroupDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plAbsenceGroup";
            this.Tables.Add(new plAbsenceGroupDataTable());
        }
    }
}
