/*
 * Builds the in-memory schema of the plAbsenceBalance table as an slDataTable. The parameterless
 * constructor runs InitMetaData, which names the table, adds 23 typed columns in a fixed order and
 * makes plID the only DataTable primary key. The serialization constructor passes straight to
 * base(info, context) and never runs InitMetaData, so a deserialized instance has only the columns
 * the base restores. Every column except plAbgrID gets an ExtendedProperties entry "slColumnFlags"
 * set to slExtendedColumnFlags.primaryKeyExt. That tag is stored apart from, and does not change,
 * the DataTable.PrimaryKey assigned at the end.
 */
using System;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;
using System.Data;

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Serializable lets the table go through binary serialization, and the constructor taking
    /// SerializationInfo and StreamingContext is the one used to rebuild it.
    /// </summary>
    [Serializable]
    public class plAbsenceBalanceDataTable: slDataTable
	 {
	 
		// *******************************
		// Public members.
		// *******************************
        public plAbsenceBalanceDataTable()
		{
		/* Initialize table structure */
		InitMetaData();
		}

		// *******************************
		// Protected members.
		// *******************************
        // Constructor;
		public plAbsenceBalanceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        /// <summary>
        /// Meant to run once, on a table with no columns: Columns.Add throws DuplicateNameException
        /// when a name already exists, so a second call fails at plID. The order of the Add calls
        /// fixes each column's ordinal, so any code reading rows by column index depends on it.
        /// </summary>
        protected void InitMetaData()
          {
            // TableName is the key for finding this table by name in a DataSet and the name
            // written when the table is serialized.
            this.TableName = "plAbsenceBalance";

             // Define columns for the data table.
			
			DataColumn objCol;
			
				// Column plID
			objCol = new DataColumn("plID", System.Type.GetType("System.String"));
	        // objCol is replaced by a new DataColumn before each Add, so each column has its own
	        // ExtendedProperties collection and the repeated "slColumnFlags" key never collides.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plEmplID
			objCol = new DataColumn("plEmplID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plPersID
			objCol = new DataColumn("plPersID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAbscID
			objCol = new DataColumn("plAbscID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAbgrID
			objCol = new DataColumn("plAbgrID", System.Type.GetType("System.String"));
			// The only column here without an "slColumnFlags" entry; indexing ExtendedProperties
			// with that key returns null for it, so readers of the flag must allow a missing
			// value.
			this.Columns.Add(objCol);
			
				// Column plRevNum
			objCol = new DataColumn("plRevNum", System.Type.GetType("System.Int32"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plStartDate
			objCol = new DataColumn("plStartDate", System.Type.GetType("System.DateTime"));
			// In DataSetDateTime.Unspecified mode, values are kept with DateTimeKind.Unspecified,
			// so a Local or Utc value assigned here does not keep its kind. The mode is set before
			// Columns.Add, while the column holds no data.
			objCol.DateTimeMode = DataSetDateTime.Unspecified;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plEndDate
			objCol = new DataColumn("plEndDate", System.Type.GetType("System.DateTime"));
			objCol.DateTimeMode = DataSetDateTime.Unspecified;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plEligible
			objCol = new DataColumn("plEligible", System.Type.GetType("System.Decimal"));
	        // Decimal keeps fractional amounts exact; for example, 2.5 plus 0.1 gives exactly 2.6,
	        // with none of the binary rounding that Double would add.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plPrevYear
			objCol = new DataColumn("plPrevYear", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plUsed
			objCol = new DataColumn("plUsed", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plRequested
			objCol = new DataColumn("plRequested", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plBalance
			objCol = new DataColumn("plBalance", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plGroupEligible
			objCol = new DataColumn("plGroupEligible", System.Type.GetType("System.Decimal"));
	        // The five Group-prefixed decimals match the five columns above in type and flag. No
	        // Expression links any of them, so plBalance or plGroupBalance holds only what the
	        // caller stores.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plGroupPrevYear
			objCol = new DataColumn("plGroupPrevYear", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plGroupUsed
			objCol = new DataColumn("plGroupUsed", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plGroupRequested
			objCol = new DataColumn("plGroupRequested", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plGroupBalance
			objCol = new DataColumn("plGroupBalance", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plUnit
			objCol = new DataColumn("plUnit", System.Type.GetType("System.Int16"));
	        // Int16 accepts -32768 to 32767; a value such as 40000 fails conversion when assigned
	        // to this column.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCanHave
			objCol = new DataColumn("plCanHave", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plValue
			objCol = new DataColumn("plValue", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plErrorNum
			objCol = new DataColumn("plErrorNum", System.Type.GetType("System.Decimal"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plOutdated
			objCol = new DataColumn("plOutdated", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
		  
			                // PrimaryKey ...
			                DataColumn[] keys = new DataColumn[1];
                
							// PrimaryKeyColumn ...
                            keys[0] = this.Columns["plID"];
			                // Only plID forms the key. Setting PrimaryKey makes plID unique and
			                // disallows null, so adding a second row with plID "A" after one
			                // already has it raises ConstraintException, and Rows.Find takes one
			                // plID value.
			                this.PrimaryKey = keys;
		  }
		
} // Class plAbsenceBalanceDataTable
}    // Name SPACE Britetor.Data.Structure
