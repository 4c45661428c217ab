using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlTsmedeFltParams table.
    /// </summary>
    [Serializable()]
    public class vlTsmedeFltParamsDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlTsmedeFltParamsDataSet():base()
	    {
        	// Creates the single-table schema, so the table exists before any caller uses the set.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlTsmedeFltParamsDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlTsmedeFltParams";
	        
	        
	        Tables.Add(new vlTsmedeFltParamsDataTable());
	    
	    	
	    }
	    #endregion
    }
}
