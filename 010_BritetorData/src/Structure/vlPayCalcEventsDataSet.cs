#region Using directives

using System;
using DalreTix.Base;
using System.Data;
using System.Runtime.Serialization;

#endregion

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Represents an instantiation of the vlPayCalcEvents table.
    /// </summary>
    [Serializable()]
    public class vlPayCalcEventsDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlPayCalcEventsDataSet():base()
	    {
        	// Builds the table schema at construction, so a new instance always holds the
        	// vlPayCalcEvents table before any caller reads from it.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlPayCalcEventsDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    /// <summary>
	    /// Registers a single table with no relations. Adding the same table type twice would fail,
	    /// because DataTable names must be unique within a DataSet.
	    /// </summary>
	    protected void InitMetaData()
	    {
	        // The DataSet name appears as the root element in XML serialization, so renaming it
	        // breaks data written under the old name.
	        this.DataSetName = "vlPayCalcEvents";
	        
	        
	        Tables.Add(new vlPayCalcEventsDataTable());
	    
	    	
	    }
	    #endregion
    }
}
