/*
 * Builds a DataSet named vlPrintPayrollEntry with one parent table and five child tables, each
 * child linked to the parent by a relation from the parent's ID column to the child's PEDIID
 * column. The default constructor runs InitMetaData to build this schema; the serialization
 * constructor only hands info and context to the base and does not call it.
 */
using System;
using System.Data;
using DalreTix.Base;
using System.Runtime.Serialization;


namespace Britetor.Data.Structure
{
	/// <summary>
    /// Represents an instantiation of the vlPrintPayrollEntry table.
    /// </summary>
    [Serializable()]
    public class vlPrintPayrollEntryDataSet:DalreTix.Base.DataObjects.slDataSet
    {
    	#region Constructors
    
    	/// <summary>
        /// Creates a typified instance of a custom DataSet.
        /// </summary>
	    public vlPrintPayrollEntryDataSet():base()
	    {
        	// An instance built this way has all six tables and five relations in place before any
        	// rows are loaded.
        	this.InitMetaData();
	    }
    	
	    /// <summary>
        /// Necessary constructor to support serialization of child DataSets.
        /// </summary>
		public vlPrintPayrollEntryDataSet(SerializationInfo info, StreamingContext context):base(info, context)
	    {
	    }
	    
	    #endregion
	    
	    #region Initialization Methods
	
	    protected void InitMetaData()
	    {
	        this.DataSetName = "vlPrintPayrollEntry";
	        
	        
	        // All six tables must be added before the relations, which look tables up by name; an
	        // unmatched name yields a null table and an exception on Columns.
	        Tables.Add(new vlPrintPayrollEntryDataTable());
	        Tables.Add(new vlPrintPayrollEntryWageDataTable());
	        Tables.Add(new vlPrintPayrollEntryChargeDataTable());
	        Tables.Add(new vlPrintPayrollEntryOtherChargeDataTable());
	        Tables.Add(new vlPrintPayrollEntryTimeDataTable());
	        Tables.Add(new vlPrintPayrollEntryTotalDataTable());
	        

	        // Passing true adds a unique constraint on the parent ID and a foreign key on each
	        // child PEDIID, so duplicate parent IDs and child rows pointing at no parent are
	        // rejected.
	        Relations.Add("vlPrintPayrollEntryIDTovlPrintPayrollEntryWagePEDIIDRel", Tables["vlPrintPayrollEntry"].Columns["ID"], Tables["vlPrintPayrollEntryWage"].Columns["PEDIID"], true);
	        Relations.Add("vlPrintPayrollEntryIDTovlPrintPayrollEntryChargePEDIIDRel", Tables["vlPrintPayrollEntry"].Columns["ID"], Tables["vlPrintPayrollEntryCharge"].Columns["PEDIID"], true);
	        Relations.Add("vlPrintPayrollEntryIDTovlPrintPayrollEntryOtherChargePEDIIDRel", Tables["vlPrintPayrollEntry"].Columns["ID"], Tables["vlPrintPayrollEntryOtherCharge"].Columns["PEDIID"], true);
	        Relations.Add("vlPrintPayrollEntryIDTovlPrintPayrollEntryTimePEDIIDRel", Tables["vlPrintPayrollEntry"].Columns["ID"], Tables["vlPrintPayrollEntryTime"].Columns["PEDIID"], true);
	        Relations.Add("vlPrintPayrollEntryIDTovlPrintPayrollEntryTotalPEDIIDRel", Tables["vlPrintPayrollEntry"].Columns["ID"], Tables["vlPrintPayrollEntryTotal"].Columns["PEDIID"], true);
	    	
	    }
	    #endregion
    }
}
