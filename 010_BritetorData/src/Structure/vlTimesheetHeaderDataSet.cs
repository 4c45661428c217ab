using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlTimesheetHeader table.
    /// </summary>
    [Serializable()]
    public class vlTimesheetHeaderDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlTimesheetHeaderDataSet():base()
	    {
        	// Both the header table and the detail table, plus the relation between them, exist as
        	// soon as the constructor returns.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlTimesheetHeaderDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlTimesheetHeader";
	        
	        
	        Tables.Add(new vlTimesheetHeaderDataTable());
	        // Add the detail table before the relation below, because the relation reads its
	        // plHeadID column by table name.
	        Tables.Add(new vlTimesheetDetailDataTable());
	        

	        // Ties each detail row's plHeadID to its header's plID. The constraints created here
	        // (true) cascade header deletes and key changes to the detail rows, and they reject
	        // any detail row whose header is missing.
	        Relations.Add("vlTimesheetHeaderplIDTovlTimesheetDetailplHeadIDRel", Tables["vlTimesheetHeader"].Columns["plID"], Tables["vlTimesheetDetail"].Columns["plHeadID"], true);
	    	
	    }
	    #endregion
    }
}
