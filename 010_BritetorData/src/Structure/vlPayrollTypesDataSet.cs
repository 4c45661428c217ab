using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlPayrollTypes table.
    /// </summary>
    [Serializable()]
    public class vlPayrollTypesDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlPayrollTypesDataSet():base()
	    {
        	// Adds the schema only on normal construction. Deserialization goes through the other
        	// constructor, which does not call this.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlPayrollTypesDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlPayrollTypes";
	        
	        
	        Tables.Add(new vlPayrollTypesDataTable());
	    		
	    }
	    #endregion
    }
}
