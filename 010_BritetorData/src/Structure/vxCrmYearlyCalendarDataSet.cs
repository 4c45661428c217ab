using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vxCrmYearlyCalendar table.
    /// </summary>
    [Serializable()]
    public class vxCrmYearlyCalendarDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vxCrmYearlyCalendarDataSet():base()
	    {
        	// Creates the vxCrmYearlyCalendar table on construction. The serialization constructor
        	// rebuilds it from the stream instead.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vxCrmYearlyCalendarDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vxCrmYearlyCalendar";
	        
	        
	        Tables.Add(new vxCrmYearlyCalendarDataTable());
	    
	    	
	    }
	    #endregion
    }
}
