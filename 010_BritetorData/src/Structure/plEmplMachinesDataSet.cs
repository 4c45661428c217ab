/*
 * Sets up a one-table dataset named plEmplMachines, with no relations. A new instance gets the
 * table from InitMetaData. A deserialized one passes info and context to the base without adding a
 * table.
 */
namespace Britetor.Data.Structure{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.SerializableAttribute()]
    public class plEmplMachinesDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plEmplMachinesDataSet()
        {
            InitMetaData();
        }
        public plEmplMachinesDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plEmplMachines";
            this.Tables.Add(new plEmplMachinesDataTable());
        }
    }
}
