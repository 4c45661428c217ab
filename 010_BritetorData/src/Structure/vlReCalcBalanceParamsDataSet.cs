using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlReCalcBalanceParams table.
    /// </summary>
    [Serializable()]
    public class vlReCalcBalanceParamsDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlReCalcBalanceParamsDataSet():base()
	    {
        	// The schema is created when the object is constructed, so the vlReCalcBalanceParams
        	// table is always present afterwards.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlReCalcBalanceParamsDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlReCalcBalanceParams";
	        
	        
	        Tables.Add(new vlReCalcBalanceParamsDataTable());
	    
	    	
	    }
	    #endregion
    }
}
