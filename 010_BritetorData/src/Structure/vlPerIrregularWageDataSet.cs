using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlPerIrregularWage table.
    /// </summary>
    [Serializable()]
    public class vlPerIrregularWageDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlPerIrregularWageDataSet():base()
	    {
        	// Builds the single-table schema up front, so callers can index Tables without
        	// checking for it first.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlPerIrregularWageDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlPerIrregularWage";
	        
	        
	        Tables.Add(new vlPerIrregularWageDataTable());
	    
	    	
	    }
	    #endregion
    }
}
