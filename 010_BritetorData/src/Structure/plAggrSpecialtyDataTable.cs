/*
 * Builds the seven-column plAggrSpecialty schema through InitMetaData, called by the parameterless
 * constructor. The first four columns, plID, plDescription, plAggrID and plCode, carry the
 * "slColumnFlags" primaryKeyExt entry. plScdeID, plKnownFrom and plHasRulesChanges carry no flag.
 * plID is the only DataTable primary key, and the serialization constructor leaves the schema to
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
    public class plAggrSpecialtyDataTable: slDataTable
	 {
	 
		// *******************************
		// Public members.
		// *******************************
        public plAggrSpecialtyDataTable()
		{
		/* Initialize table structure */
		InitMetaData();
		}

		// *******************************
		// Protected members.
		// *******************************
        // Constructor;
		public plAggrSpecialtyDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        /// <summary>
        /// Must run once on an empty table; a second call fails at the first Columns.Add with
        /// DuplicateNameException.
        /// </summary>
        protected void InitMetaData()
          {
            this.TableName = "plAggrSpecialty";

             // Define columns for the data table.
			
			DataColumn objCol;
			
				// Column plID
			objCol = new DataColumn("plID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plDescription
			objCol = new DataColumn("plDescription", System.Type.GetType("System.String"));
			// plDescription is flagged here, unlike in plAdminPoint and plAggreements, where the
			// same 255-character description has no flag.
			objCol.MaxLength = 255;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAggrID
			objCol = new DataColumn("plAggrID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCode
			objCol = new DataColumn("plCode", System.Type.GetType("System.String"));
			objCol.MaxLength = 20;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plScdeID
			objCol = new DataColumn("plScdeID", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plKnownFrom
			objCol = new DataColumn("plKnownFrom", System.Type.GetType("System.DateTime"));
			// plKnownFrom uses Unspecified DateTime mode like the other tables but has no flag
			// here, while plAdminPoint flags it.
			objCol.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(objCol);
			
				// Column plHasRulesChanges
			objCol = new DataColumn("plHasRulesChanges", System.Type.GetType("System.Int16"));
			this.Columns.Add(objCol);
			
		  
			                // PrimaryKey ...
			                DataColumn[] keys = new DataColumn[1];
                
							// PrimaryKeyColumn ...
                            keys[0] = this.Columns["plID"];
			                // Only plID is unique, so rows may share plAggrID or plCode.
			                this.PrimaryKey = keys;
		  }
		
} // Class plAggrSpecialtyDataTable
}    // Name SPACE Britetor.Data.Structure
