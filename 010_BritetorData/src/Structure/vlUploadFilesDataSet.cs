using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlUploadFiles table.
    /// </summary>
    [Serializable()]
    public class vlUploadFilesDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlUploadFilesDataSet():base()
	    {
        	// Registers the schema on construction, so callers can rely on the vlUploadFiles table
        	// being present.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlUploadFilesDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlUploadFiles";
	        
	        
	        Tables.Add(new vlUploadFilesDataTable());
	    		
	    }
	    #endregion
    }
}
