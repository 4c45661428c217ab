using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlPayOvertime table.
    /// </summary>
    [Serializable()]
    public class vlPayOvertimeDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlPayOvertimeDataSet():base()
	    {
        	// Creates the schema in the default constructor only. The serialization constructor
        	// restores the tables from the stream instead.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlPayOvertimeDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        // Keep this value as it is, because the DataSet name is written out as the XML root
	        // when the set is serialized.
	        this.DataSetName = "vlPayOvertime";
	        
	        
	        Tables.Add(new vlPayOvertimeDataTable());
	    
	    	
	    }
	    #endregion
    }
}
