using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlWageLevels table.
    /// </summary>
    [Serializable()]
    public class vlWageLevelsDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlWageLevelsDataSet():base()
	    {
        	// Builds the single table immediately, so callers can index it by name without a
        	// check.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlWageLevelsDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlWageLevels";
	        
	        
	        Tables.Add(new vlWageLevelsDataTable());
	    
	    	
	    }
	    #endregion
    }
}
