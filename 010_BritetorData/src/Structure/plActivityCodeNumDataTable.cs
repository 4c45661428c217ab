/*
 * Builds the six-column plActivityCodeNum schema: string plID, plCode capped at 10 and
 * plDescription capped at 1000, two Int16 columns, and an Int32 plRevNum. Each column carries the
 * "slColumnFlags" primaryKeyExt entry, and plID is the only DataTable primary key. The
 * parameterless constructor runs InitMetaData, and the serialization constructor relies on
 * base(info, context).
 */
using System;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;
using System.Data;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plActivityCodeNumDataTable: slDataTable
	 {
	 
		// *******************************
		// Public members.
		// *******************************
        public plActivityCodeNumDataTable()
		{
		/* Initialize table structure */
		InitMetaData();
		}

		// *******************************
		// Protected members.
		// *******************************
        // Constructor;
		public plActivityCodeNumDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        /// <summary>
        /// Called once from the parameterless constructor; the Add order fixes column ordinals 0
        /// through 5.
        /// </summary>
        protected void InitMetaData()
          {
            this.TableName = "plActivityCodeNum";

             // Define columns for the data table.
			
			DataColumn objCol;
			
				// Column plID
			objCol = new DataColumn("plID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCode
			objCol = new DataColumn("plCode", System.Type.GetType("System.String"));
			// An 11-character code is rejected with ArgumentException when assigned.
			objCol.MaxLength = 10;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plDescription
			objCol = new DataColumn("plDescription", System.Type.GetType("System.String"));
			// Allows up to 1000 characters, far more than the 100 or 255 used for descriptions in
			// the other tables.
			objCol.MaxLength = 1000;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plIsActive
			objCol = new DataColumn("plIsActive", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plIsUserDefined
			objCol = new DataColumn("plIsUserDefined", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plRevNum
			objCol = new DataColumn("plRevNum", System.Type.GetType("System.Int32"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
		  
			                // PrimaryKey ...
			                DataColumn[] keys = new DataColumn[1];
                
							// PrimaryKeyColumn ...
                            keys[0] = this.Columns["plID"];
			                // plID alone is unique; plCode values may repeat across rows.
			                this.PrimaryKey = keys;
		  }
		
} // Class plActivityCodeNumDataTable
}    // Name SPACE Britetor.Data.Structure
