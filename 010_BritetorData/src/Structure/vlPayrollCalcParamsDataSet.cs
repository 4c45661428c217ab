using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlPayrollCalcParams table.
    /// </summary>
    [Serializable()]
    public class vlPayrollCalcParamsDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlPayrollCalcParamsDataSet():base()
	    {
        	// Must run before use, because the relation below looks up both tables by name and
        	// needs them registered first.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlPayrollCalcParamsDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlPayrollCalcParams";
	        
	        
	        Tables.Add(new vlPayrollCalcParamsDataTable());
	        // The child table has to be added here before the relation is built. Relations.Add can
	        // only bind columns of tables already in this set.
	        Tables.Add(new vlPayCalcEventsDataTable());
	        

	        // Links each parameter row's plID to the event rows whose plPaCalcID matches. The
	        // final true also creates foreign-key constraints, so deleting or changing a parent
	        // plID cascades to its events, and a child whose plPaCalcID has no parent is rejected
	        // while constraints are enforced.
	        Relations.Add("vlPayrollCalcParamsplIDTovlPayCalcEventsplPaCalcIDRel", Tables["vlPayrollCalcParams"].Columns["plID"], Tables["vlPayCalcEvents"].Columns["plPaCalcID"], true);
	    	
	    }
	    #endregion
    }
}
