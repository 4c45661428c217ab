/*
 * Builds the 54-column plAbsenceCategory schema as an slDataTable, using the same steps as the
 * other tables here. The parameterless constructor calls InitMetaData, which sets the table name
 * and adds each column in order. It then caps some string lengths with MaxLength and makes plID
 * the only DataTable primary key. Most columns carry an "slColumnFlags" entry of
 * slExtendedColumnFlags.primaryKeyExt. The string, FideID and duration columns after plAbgrID have
 * no flag, and plCarriedForwardBalance alone is tagged calculatedCol. The serialization
 * constructor relies on base(info, context) and skips InitMetaData.
 */
using System;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;
using System.Data;

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Serializable together with the SerializationInfo constructor lets the table be rebuilt from
    /// a serialized stream without rerunning InitMetaData.
    /// </summary>
    [Serializable]
    public class plAbsenceCategoryDataTable: slDataTable
	 {
	 
		// *******************************
		// Public members.
		// *******************************
        public plAbsenceCategoryDataTable()
		{
		/* Initialize table structure */
		InitMetaData();
		}

		// *******************************
		// Protected members.
		// *******************************
        // Constructor;
		public plAbsenceCategoryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        /// <summary>
        /// Must run once on an empty column set; a second call throws DuplicateNameException at
        /// plID. Add order sets column ordinals, so inserting a column in the middle shifts the
        /// index of every column after it.
        /// </summary>
        protected void InitMetaData()
          {
            // The name a DataSet uses to find this table and the name written to serialized
            // output.
            this.TableName = "plAbsenceCategory";

             // Define columns for the data table.
			
			DataColumn objCol;
			
				// Column plID
			objCol = new DataColumn("plID", System.Type.GetType("System.String"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCode
			objCol = new DataColumn("plCode", System.Type.GetType("System.String"));
			// MaxLength is enforced when a value is set: a 51-character plCode throws
			// ArgumentException, and the default of -1, kept on strings without a MaxLength line,
			// means no limit.
			objCol.MaxLength = 50;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plDescription
			objCol = new DataColumn("plDescription", System.Type.GetType("System.String"));
			objCol.MaxLength = 100;
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAnalyticDescr
			objCol = new DataColumn("plAnalyticDescr", System.Type.GetType("System.String"));
			// Has a 100-character cap like plDescription, but no "slColumnFlags" entry; reading
			// that key for this column returns null.
			objCol.MaxLength = 100;
			this.Columns.Add(objCol);
			
				// Column plAbsenceType
			objCol = new DataColumn("plAbsenceType", System.Type.GetType("System.Int16"));
	        // Many category settings are Int16 columns, each limited to -32768 through 32767.
	        // Values outside that range fail conversion on assignment.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plPayable
			objCol = new DataColumn("plPayable", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAbgrID
			objCol = new DataColumn("plAbgrID", System.Type.GetType("System.String"));
			// plAbgrID has no MaxLength and no flag, so any string length is accepted.
			this.Columns.Add(objCol);
			
				// Column plUsageDuration
			objCol = new DataColumn("plUsageDuration", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plEligibleEmpl
			objCol = new DataColumn("plEligibleEmpl", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plForDependingPerson
			objCol = new DataColumn("plForDependingPerson", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plLimit
			objCol = new DataColumn("plLimit", System.Type.GetType("System.Decimal"));
	        // plLimit is Decimal, so fractional limits such as 12.5 are stored exactly.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAbsenceUnit
			objCol = new DataColumn("plAbsenceUnit", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAutoPost
			objCol = new DataColumn("plAutoPost", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCalculateException
			objCol = new DataColumn("plCalculateException", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plCarryForward
			objCol = new DataColumn("plCarryForward", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plContIDBal
			objCol = new DataColumn("plContIDBal", System.Type.GetType("System.String"));
			// plContIDBal and plContIDStore carry neither a flag nor a length cap.
			this.Columns.Add(objCol);
			
				// Column plContIDStore
			objCol = new DataColumn("plContIDStore", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plStoreBalance
			objCol = new DataColumn("plStoreBalance", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plReqLeaveGreaterBal
			objCol = new DataColumn("plReqLeaveGreaterBal", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plBalCarriedForward
			objCol = new DataColumn("plBalCarriedForward", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plPermitOverlap
			objCol = new DataColumn("plPermitOverlap", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plInitialPhase
			objCol = new DataColumn("plInitialPhase", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAnalysisRepr
			objCol = new DataColumn("plAnalysisRepr", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAnnualCompensation
			objCol = new DataColumn("plAnnualCompensation", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plNextToWeekend
			objCol = new DataColumn("plNextToWeekend", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plNextToOtherLeave
			objCol = new DataColumn("plNextToOtherLeave", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plAttachDocs
			objCol = new DataColumn("plAttachDocs", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plComment
			objCol = new DataColumn("plComment", System.Type.GetType("System.String"));
			// Accepts up to 255 characters, and it is one of the columns with no "slColumnFlags"
			// entry.
			objCol.MaxLength = 255;
			this.Columns.Add(objCol);
			
				// Column plRevNum
			objCol = new DataColumn("plRevNum", System.Type.GetType("System.Int32"));
	        // Int32, unlike the Int16 option columns, so it holds values up to 2147483647.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plFideIDCarryFrwd
			objCol = new DataColumn("plFideIDCarryFrwd", System.Type.GetType("System.String"));
			// The eleven FideID string columns from here down have no flag and no MaxLength, and
			// the four FideIDHours columns added later follow the same pattern.
			this.Columns.Add(objCol);
			
				// Column plFideIDDaysOrHours
			objCol = new DataColumn("plFideIDDaysOrHours", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDWage
			objCol = new DataColumn("plFideIDWage", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDDaysOrHourWP
			objCol = new DataColumn("plFideIDDaysOrHourWP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDWageWP
			objCol = new DataColumn("plFideIDWageWP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDDaysOrHourSP
			objCol = new DataColumn("plFideIDDaysOrHourSP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDWageSP
			objCol = new DataColumn("plFideIDWageSP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDDaysOrHourNP
			objCol = new DataColumn("plFideIDDaysOrHourNP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDWageNP
			objCol = new DataColumn("plFideIDWageNP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDSocialInstWP
			objCol = new DataColumn("plFideIDSocialInstWP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDEmployerWP
			objCol = new DataColumn("plFideIDEmployerWP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plReserved
			objCol = new DataColumn("plReserved", System.Type.GetType("System.Int16"));
	        // plReserved sits between unflagged columns but is flagged itself, so the flag cannot
	        // be inferred from a column's position.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plMinDuration
			objCol = new DataColumn("plMinDuration", System.Type.GetType("System.Int16"));
			// The three duration limits are Int16 columns with no flag. Nothing in the schema
			// checks that plMinDuration is no greater than plMaxDuration.
			this.Columns.Add(objCol);
			
				// Column plMaxDuration
			objCol = new DataColumn("plMaxDuration", System.Type.GetType("System.Int16"));
			this.Columns.Add(objCol);
			
				// Column plMaxDurForwardBal
			objCol = new DataColumn("plMaxDurForwardBal", System.Type.GetType("System.Int16"));
			this.Columns.Add(objCol);
			
				// Column plAllowSuspendedDays
			objCol = new DataColumn("plAllowSuspendedDays", System.Type.GetType("System.Int16"));
	        // plAllowSuspendedDays, plUseInterDate and plActionOnInterDate are flagged again after
	        // the unflagged duration columns.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plUseInterDate
			objCol = new DataColumn("plUseInterDate", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plActionOnInterDate
			objCol = new DataColumn("plActionOnInterDate", System.Type.GetType("System.Int16"));
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.primaryKeyExt);
			this.Columns.Add(objCol);
			
				// Column plFirstSectionDur
			objCol = new DataColumn("plFirstSectionDur", System.Type.GetType("System.Int16"));
			// The two section durations are unflagged Int16 columns.
			this.Columns.Add(objCol);
			
				// Column plSecondSectionDur
			objCol = new DataColumn("plSecondSectionDur", System.Type.GetType("System.Int16"));
			this.Columns.Add(objCol);
			
				// Column plFideIDHours
			objCol = new DataColumn("plFideIDHours", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDHoursWP
			objCol = new DataColumn("plFideIDHoursWP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDHourSP
			objCol = new DataColumn("plFideIDHourSP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plFideIDHoursNP
			objCol = new DataColumn("plFideIDHoursNP", System.Type.GetType("System.String"));
			this.Columns.Add(objCol);
			
				// Column plCarriedForwardBalance
			objCol = new DataColumn("plCarriedForwardBalance", System.Type.GetType("System.String"));
	        // The only column tagged calculatedCol instead of primaryKeyExt. It is typed String
	        // and has no Expression, so the DataTable computes nothing for it; its value is
	        // whatever a caller stores.
	        objCol.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.calculatedCol);
			this.Columns.Add(objCol);
			
		  
			                // PrimaryKey ...
			                DataColumn[] keys = new DataColumn[1];
                
							// PrimaryKeyColumn ...
                            keys[0] = this.Columns["plID"];
			                // plID is the sole key, so plCode is not unique at this level, and
			                // rows with equal codes are accepted if their plIDs differ.
			                this.PrimaryKey = keys;
		  }
		
} // Class plAbsenceCategoryDataTable
}    // Name SPACE Britetor.Data.Structure
