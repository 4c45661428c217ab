/*
 * Builds the seven-column plAbsenceGroup schema: the parameterless constructor runs InitMetaData,
 * which names the table, adds the columns in order, caps plCode at 15 and plDescription at 100
 * characters, and sets plID as the primary key. Here plRevNum is the second column, so its ordinal
 * is 1, unlike in plAbsenceBalance. plLimit and plScalID have no "slColumnFlags" entry, and all
 * other columns carry primaryKeyExt. The serialization constructor leaves the schema to base(info,
 * context).
 */
using System;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;
using System.Data;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plAbsenceGroupDataTable: slDataTable
	 {
	 
		// *******************************
		// Public members.
		// *******************************
        public plAbsenceGroupDataTable()
		{
		/* Initialize table structure */
		InitMetaData();
		}

		// *******************************
		// Protected members.
		// *******************************
        // Constructor;
		public plAbsenceGroupDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        /// <summary>
        /// Runs once from the parameterless constructor; calling it again throws
        /// DuplicateNameException on plID.
        /// </summary>
        protected void InitMetaData()
          {
            this.TableName = "plAbsenceGroup";

             // Define columns for the data table.
			
			DataColumn objCol;
			
				// Column plID
			objCol = new DataColumn("plID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plRevNum
			objCol = new DataColumn("plRevNum", System.Type.GetType("System.Int32"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCode
			objCol = new DataColumn("plCode", System.Type.GetType("System.String"));
			// A 16-character code throws ArgumentException here, even though plCode in
			// plAbsenceCategory accepts up to 50 characters.
			objCol.MaxLength = 15;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plDescription
			objCol = new DataColumn("plDescription", System.Type.GetType("System.String"));
			objCol.MaxLength = 100;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plLimit
			objCol = new DataColumn("plLimit", System.Type.GetType("System.Decimal"));
			// Decimal with no flag, unlike plLimit in plAbsenceCategory, which carries
			// primaryKeyExt.
			this.Columns.Add(objCol);
			
				// Column plScalID
			objCol = new DataColumn("plScalID", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plMainSocialSick
			objCol = new DataColumn("plMainSocialSick", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
		  
			                // PrimaryKey ...
			                DataColumn[] keys = new DataColumn[1];
                
							// PrimaryKeyColumn ...
                            keys[0] = this.Columns["plID"];
			                // Setting PrimaryKey makes plID unique and non-null, so inserting a
			                // duplicate plID raises ConstraintException.
			                this.PrimaryKey = keys;
		  }
		
} // Class plAbsenceGroupDataTable
}    // Name SPACE Britetor.Data.Structure
