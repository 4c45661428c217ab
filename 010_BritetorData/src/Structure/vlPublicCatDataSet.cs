using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlPublicCat table.
    /// </summary>
    [Serializable()]
    public class vlPublicCatDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlPublicCatDataSet():base()
	    {
        	// Builds the schema only here. A deserialized instance gets its tables from the stream
        	// rather than from this call.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlPublicCatDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlPublicCat";
	        
	        
	        Tables.Add(new vlPublicCatDataTable());
	    
	    	
	    }
	    #endregion
    }
}
