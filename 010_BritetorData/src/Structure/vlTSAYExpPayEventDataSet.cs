using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlTSAYExpPayEvent table.
    /// </summary>
    [Serializable()]
    public class vlTSAYExpPayEventDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlTSAYExpPayEventDataSet():base()
	    {
        	// Builds the schema on construction only. Deserialized instances skip this call.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlTSAYExpPayEventDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlTSAYExpPayEvent";
	        
	        
	        Tables.Add(new vlTSAYExpPayEventDataTable());
	    
	    	
	    }
	    #endregion
    }
}
