using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlShiftTemplParam table.
    /// </summary>
    [Serializable()]
    public class vlShiftTemplParamDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlShiftTemplParamDataSet():base()
	    {
        	// Builds the single table up front, so later lookups by table name do not fail.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlShiftTemplParamDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlShiftTemplParam";
	        
	        
	        Tables.Add(new vlShiftTemplParamDataTable());
	    
	    	
	    }
	    #endregion
    }
}
