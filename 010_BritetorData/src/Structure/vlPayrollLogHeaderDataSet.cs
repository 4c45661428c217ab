using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlPayrollLogHeader table.
    /// </summary>
    [Serializable()]
    public class vlPayrollLogHeaderDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlPayrollLogHeaderDataSet():base()
	    {
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlPayrollLogHeaderDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        // The DataSet name is the XML root on serialization, so keep it stable for stored or
	        // exchanged data.
	        this.DataSetName = "vlPayrollLogHeader";
	        
	        
	        Tables.Add(new vlPayrollLogHeaderDataTable());
	    
	    	
	    }
	    #endregion
    }
}
