using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlTSAYExportParams table.
    /// </summary>
    [Serializable()]
    public class vlTSAYExportParamsDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlTSAYExportParamsDataSet():base()
	    {
        	// Creates both tables and the relation between them, so callers can read the child
        	// rows straight away.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlTSAYExportParamsDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlTSAYExportParams";
	        
	        
	        Tables.Add(new vlTSAYExportParamsDataTable());
	        // This table is also registered on its own in vlTSAYExpPayEventDataSet. The columns
	        // used here must match those in that set.
	        Tables.Add(new vlTSAYExpPayEventDataTable());
	        

	        // Links export-parameter rows by plID to pay-event rows by plTSAYExpID. With
	        // constraints on, a pay event needs an existing parent, and deleting or changing a
	        // parent cascades to its events.
	        Relations.Add("vlTSAYExportParamsplIDTovlTSAYExpPayEventplTSAYExpIDRel", Tables["vlTSAYExportParams"].Columns["plID"], Tables["vlTSAYExpPayEvent"].Columns["plTSAYExpID"], true);
	    	
	    }
	    #endregion
    }
}
