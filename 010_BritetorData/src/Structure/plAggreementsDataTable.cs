/*
 * Builds the plAggreements schema with the same five columns, types, length caps, flags and order
 * as plAdminPoint: plID, plCode capped at 20, plDescription, plKnownFrom and plComments. The
 * parameterless constructor runs InitMetaData, which sets plID as the sole primary key. The
 * serialization constructor relies on base(info, context).
 */
using System;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;
using System.Data;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plAggreementsDataTable: slDataTable
	 {
	 
		// *******************************
		// Public members.
		// *******************************
        public plAggreementsDataTable()
		{
		/* Initialize table structure */
		InitMetaData();
		}

		// *******************************
		// Protected members.
		// *******************************
        // Constructor;
		public plAggreementsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        /// <summary>
        /// Runs once from the parameterless constructor; Add order fixes ordinals 0 through 4.
        /// </summary>
        protected void InitMetaData()
          {
            this.TableName = "plAggreements";

             // Define columns for the data table.
			
			DataColumn objCol;
			
				// Column plID
			objCol = new DataColumn("plID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCode
			objCol = new DataColumn("plCode", System.Type.GetType("System.String"));
			// A 21-character code throws ArgumentException when assigned.
			objCol.MaxLength = 20;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plDescription
			objCol = new DataColumn("plDescription", System.Type.GetType("System.String"));
			objCol.MaxLength = 255;
			this.Columns.Add(objCol);
			
				// Column plKnownFrom
			objCol = new DataColumn("plKnownFrom", System.Type.GetType("System.DateTime"));
			objCol.DateTimeMode = DataSetDateTime.Unspecified;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plComments
			objCol = new DataColumn("plComments", System.Type.GetType("System.String"));
			objCol.MaxLength = 255;
			this.Columns.Add(objCol);
			
		  
			                // PrimaryKey ...
			                DataColumn[] keys = new DataColumn[1];
                
							// PrimaryKeyColumn ...
                            keys[0] = this.Columns["plID"];
			                // Making plID the primary key enforces uniqueness and non-null values
			                // on plID only.
			                this.PrimaryKey = keys;
		  }
		
} // Class plAggreementsDataTable
}    // Name SPACE Britetor.Data.Structure
