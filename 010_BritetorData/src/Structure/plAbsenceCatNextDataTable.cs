/*
 * Builds the three-column plAbsenceCatNext schema: plID, plAbscID and plAbscIDOther are all
 * strings. Each column is tagged in ExtendedProperties with slExtendedColumnFlags.primaryKeyExt,
 * and plID alone is set as the DataTable primary key. The parameterless constructor builds this
 * through InitMetaData. The serialization constructor leaves the schema to base(info, context).
 */
using System;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;
using System.Data;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plAbsenceCatNextDataTable: slDataTable
	 {
	 
		// *******************************
		// Public members.
		// *******************************
        public plAbsenceCatNextDataTable()
		{
		/* Initialize table structure */
		InitMetaData();
		}

		// *******************************
		// Protected members.
		// *******************************
        // Constructor;
		public plAbsenceCatNextDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        /// <summary>
        /// Run once, from the parameterless constructor; repeating it would hit
        /// DuplicateNameException on plID.
        /// </summary>
        protected void InitMetaData()
          {
            this.TableName = "plAbsenceCatNext";

             // Define columns for the data table.
			
			DataColumn objCol;
			
				// Column plID
			objCol = new DataColumn("plID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAbscID
			objCol = new DataColumn("plAbscID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAbscIDOther
			objCol = new DataColumn("plAbscIDOther", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
		  
			                // PrimaryKey ...
			                DataColumn[] keys = new DataColumn[1];
                
							// PrimaryKeyColumn ...
                            keys[0] = this.Columns["plID"];
			                // The key is plID only, so two rows may share the same plAbscID and
			                // plAbscIDOther pair as long as their plID values differ.
			                this.PrimaryKey = keys;
		  }
		
} // Class plAbsenceCatNextDataTable
}    // Name SPACE Britetor.Data.Structure
