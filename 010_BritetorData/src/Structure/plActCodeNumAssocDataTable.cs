/*
 * Builds the seven-column plActCodeNumAssoc schema: four string ID columns, plFromDate and
 * plToDate, and the Int16 plIsUserDefined. Each column gets the "slColumnFlags" primaryKeyExt
 * entry, and only plID becomes the DataTable primary key. The parameterless constructor runs
 * InitMetaData, and the serialization constructor hands everything to base(info, context).
 */
using System;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;
using System.Data;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plActCodeNumAssocDataTable: slDataTable
	 {
	 
		// *******************************
		// Public members.
		// *******************************
        public plActCodeNumAssocDataTable()
		{
		/* Initialize table structure */
		InitMetaData();
		}

		// *******************************
		// Protected members.
		// *******************************
        // Constructor;
		public plActCodeNumAssocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        /// <summary>
        /// Must run once on an empty table, since a second run fails with DuplicateNameException at
        /// the first Columns.Add.
        /// </summary>
        protected void InitMetaData()
          {
            this.TableName = "plActCodeNumAssoc";

             // Define columns for the data table.
			
			DataColumn objCol;
			
				// Column plID
			objCol = new DataColumn("plID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAcncID
			objCol = new DataColumn("plAcncID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plSpncID
			objCol = new DataColumn("plSpncID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCcncID
			objCol = new DataColumn("plCcncID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plFromDate
			objCol = new DataColumn("plFromDate", System.Type.GetType("System.Int32"));
	        // plFromDate and plToDate are Int32, not DateTime, so a DateTime value cannot be
	        // assigned directly. Comparing them is plain integer comparison; for example, 5 sorts
	        // before 12. Nothing checks that plFromDate is no greater than plToDate.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plToDate
			objCol = new DataColumn("plToDate", System.Type.GetType("System.Int32"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plIsUserDefined
			objCol = new DataColumn("plIsUserDefined", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
		  
			                // PrimaryKey ...
			                DataColumn[] keys = new DataColumn[1];
                
							// PrimaryKeyColumn ...
                            keys[0] = this.Columns["plID"];
			                // Only plID is unique, so the same plAcncID, plSpncID and plCcncID
			                // combination may appear in several rows with different plIDs.
			                this.PrimaryKey = keys;
		  }
		
} // Class plActCodeNumAssocDataTable
}    // Name SPACE Britetor.Data.Structure
