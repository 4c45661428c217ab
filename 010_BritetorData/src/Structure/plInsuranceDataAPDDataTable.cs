using System;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    /// <summary>
    /// Table of plInsuranceDataAPD rows keyed by plID. Columns are added in a fixed order, and that
    /// order sets each column's ordinal, so code reading by index depends on it.
    /// </summary>
    [Serializable]
    public class plInsuranceDataAPDDataTable : slDataTable
	{
        #region Serialization [1]
        public plInsuranceDataAPDDataTable()
            : base()
        {
            InitMetaData();
        }

        /// <summary>
        /// Builds no columns; the schema is left to the base serialization constructor, and adding
        /// the columns here as well would repeat names that already exist.
        /// </summary>
        public plInsuranceDataAPDDataTable(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
       
        #region MetaData Init
        protected void InitMetaData()
        {
            TableName = "plInsuranceDataAPD";
            DataColumn dc;
            dc = new DataColumn("plID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plEAPDID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plSiteInsuranceCode", typeof(string));
            // A site insurance code longer than 4 characters throws ArgumentException on
            // assignment.
            dc.MaxLength = 4;
			Columns.Add(dc);
			dc = new DataColumn("plAcncID", typeof(string));
			Columns.Add(dc);
			dc = new DataColumn("plAcncCode", typeof(string));
            dc.MaxLength = 4;
			Columns.Add(dc);
			dc = new DataColumn("plFullTime", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plAllWorkingDays", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plSundays", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plSpncID", typeof(string));
			Columns.Add(dc);
			dc = new DataColumn("plSpncCode", typeof(string));
            dc.MaxLength = 6;
			Columns.Add(dc);
			dc = new DataColumn("plSpicID", typeof(string));
			Columns.Add(dc);
			dc = new DataColumn("plSpicCode", typeof(string));
            dc.MaxLength = 6;
			Columns.Add(dc);
			dc = new DataColumn("plCcncID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plCcncCode", typeof(string));
            dc.MaxLength = 4;
			Columns.Add(dc);
			dc = new DataColumn("plPeriodMonth", typeof(string));
            // The period month and year are kept as strings capped at 2 and 4 characters, so they
            // sort and compare as text, not as numbers.
            dc.MaxLength = 2;
			Columns.Add(dc);
			dc = new DataColumn("plPeriodYear", typeof(string));
            dc.MaxLength = 4;
			Columns.Add(dc);
			dc = new DataColumn("plEmplStartDate", typeof(System.DateTime));
            // Unspecified stores employment dates without a kind, so no time-zone shift is applied
            // when the table is serialized.
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plEmplEndDate", typeof(System.DateTime));
            dc.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(dc);
			dc = new DataColumn("plWakiID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.ReadOnly;
			Columns.Add(dc);
			dc = new DataColumn("plWakiIDCode", typeof(string));
            dc.MaxLength = 2;
			Columns.Add(dc);
			// Decimal columns have no length cap and keep exact base-10 values, so amounts such as
			// 0.1 plus 0.2 sum to exactly 0.3.
			dc = new DataColumn("plInsuredDays", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plDailyWage", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plWages", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plEmployeeCharge", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plEmployerCharge", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plTotalCharge", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plEmployeeSubsidyM", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plEmployerSubsidyP", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plEmployerSubsidyM", typeof(decimal));
			Columns.Add(dc);
			dc = new DataColumn("plPaidCharges", typeof(decimal));
			Columns.Add(dc);
			// Short flag with no default; it is DBNull in a new row until set.
			dc = new DataColumn("plForNextMonth", typeof(short));
			Columns.Add(dc);
			dc = new DataColumn("plApdID", typeof(string));
			Columns.Add(dc);
			dc = new DataColumn("plExecSscoID", typeof(string));
			Columns.Add(dc);
			dc = new DataColumn("plExecSscoCode", typeof(string));
            dc.MaxLength = 3;
			Columns.Add(dc);
			dc = new DataColumn("plExecSscoDescr", typeof(string));
            dc.MaxLength = 50;
			Columns.Add(dc);
			dc = new DataColumn("plNumThreeYear", typeof(int));
			Columns.Add(dc);
			dc = new DataColumn("plDayReviews", typeof(int));
			Columns.Add(dc);
			dc = new DataColumn("plPhaseIkaID", typeof(string));
			Columns.Add(dc);
			dc = new DataColumn("plPhaseIkaCode", typeof(string));
            dc.MaxLength = 15;
			Columns.Add(dc);
			dc = new DataColumn("plCurrID", typeof(string));
            // The AutoIncrement flag is metadata only; DataColumn.AutoIncrement stays false, so
            // these string columns receive no generated values.
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.AutoIncrement;
			Columns.Add(dc);
			dc = new DataColumn("plSciiID", typeof(string));
            dc.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.AutoIncrement;
			Columns.Add(dc);

			
			// Only plID is in the key, so two rows may share every other column but not plID.
			DataColumn[] primaryKeyList = new DataColumn[1];
			primaryKeyList[0] = Columns["plID"];
			PrimaryKey = primaryKeyList;
        }
        #endregion // MetaData Init
    }
}
