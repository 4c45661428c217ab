/*
 * Wraps one DataRow of parameters whose nineteen properties map to "pl"-prefixed columns through
 * the slDataObject base accessors, with strings set through SetRawValueString and the dates and
 * Duration through SetRawValueNullable. CreateRules adds null checks for seven properties and
 * length caps for eight string properties to the base rules. The hire and end date bounds, EndDate
 * and Duration get no rule at all. InitDefaultValues sets only ID, so the caller must supply the
 * other six required values before validation passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlBulkLeaveParamsDataObject : slDataObject
	{
		public vlBulkLeaveParamsDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}

		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
        }

		public string UserID
		{
			get { return GetRawValue<string>("plUserID"); }
			set { SetRawValueString("plUserID", "UserID", value); }
        }

		public string WrpsID
		{
			get { return GetRawValue<string>("plWrpsID"); }
			set { SetRawValueString("plWrpsID", "WrpsID", value); }
        }

		/// <summary>
		/// Companies, Sites, EmplModels and EmplIDs are plain strings that their size rules cap at
		/// 4000 characters, so whatever each holds has to fit within that length.
		/// </summary>
		public string Companies
		{
			get { return GetRawValue<string>("plCompanies"); }
			set { SetRawValueString("plCompanies", "Companies", value); }
        }

		public string Sites
		{
			get { return GetRawValue<string>("plSites"); }
			set { SetRawValueString("plSites", "Sites", value); }
        }

		public string EmplCodes
		{
			get { return GetRawValue<string>("plEmplCodes"); }
			set { SetRawValueString("plEmplCodes", "EmplCodes", value); }
        }

		/// <summary>
		/// EmplCodeFrom and EmplCodeTo carry no null rule, so either may stay null; only their
		/// 50-character caps apply.
		/// </summary>
		public string EmplCodeFrom
		{
			get { return GetRawValue<string>("plEmplCodeFrom"); }
			set { SetRawValueString("plEmplCodeFrom", "EmplCodeFrom", value); }
        }

		public string EmplCodeTo
		{
			get { return GetRawValue<string>("plEmplCodeTo"); }
			set { SetRawValueString("plEmplCodeTo", "EmplCodeTo", value); }
        }

		public string AbscID
		{
			get { return GetRawValue<string>("plAbscID"); }
			set { SetRawValueString("plAbscID", "AbscID", value); }
        }

		public string EmplModels
		{
			get { return GetRawValue<string>("plEmplModels"); }
			set { SetRawValueString("plEmplModels", "EmplModels", value); }
        }

		/// <summary>
		/// HireDateFrom, HireDateTo, EndDateFrom and EndDateTo have no rules in CreateRules, so
		/// null or any date passes validation here, and no rule checks that a From bound comes
		/// before its To bound.
		/// </summary>
		public DateTime? HireDateFrom
		{
			get { return GetRawValue<DateTime?>("plHireDateFrom"); }
			set { SetRawValueNullable<DateTime>("plHireDateFrom", "HireDateFrom", value); }
        }

		public DateTime? HireDateTo
		{
			get { return GetRawValue<DateTime?>("plHireDateTo"); }
			set { SetRawValueNullable<DateTime>("plHireDateTo", "HireDateTo", value); }
        }

		public DateTime? EndDateFrom
		{
			get { return GetRawValue<DateTime?>("plEndDateFrom"); }
			set { SetRawValueNullable<DateTime>("plEndDateFrom", "EndDateFrom", value); }
        }

		public DateTime? EndDateTo
		{
			get { return GetRawValue<DateTime?>("plEndDateTo"); }
			set { SetRawValueNullable<DateTime>("plEndDateTo", "EndDateTo", value); }
        }

		public string PatmIDs
		{
			get { return GetRawValue<string>("plPatmIDs"); }
			set { SetRawValueString("plPatmIDs", "PatmIDs", value); }
        }

		public DateTime? StartDate
		{
			get { return GetRawValue<DateTime?>("plStartDate"); }
			set { SetRawValueNullable<DateTime>("plStartDate", "StartDate", value); }
        }

		public DateTime? EndDate
		{
			get { return GetRawValue<DateTime?>("plEndDate"); }
			set { SetRawValueNullable<DateTime>("plEndDate", "EndDate", value); }
        }

		/// <summary>
		/// Typed as decimal? so the property can hold null; no rule requires a value or limits its
		/// range.
		/// </summary>
		public decimal? Duration
		{
			get { return GetRawValue<decimal?>("plDuration"); }
			set { SetRawValueNullable<decimal>("plDuration", "Duration", value); }
        }

		public string EmplIDs
		{
			get { return GetRawValue<string>("plEmplIDs"); }
			set { SetRawValueString("plEmplIDs", "EmplIDs", value); }
        }

        private bool CheckNull_ID()
        {
            return (ID != null);
        }

        private bool CheckNull_UserID()
        {
            return (UserID != null);
        }

        private bool CheckNull_WrpsID()
        {
            return (WrpsID != null);
        }

        private bool CheckNull_Companies()
        {
            return (Companies != null);
        }

        private bool CheckNull_Sites()
        {
            return (Sites != null);
        }

        private bool CheckNull_AbscID()
        {
            return (AbscID != null);
        }

        private bool CheckNull_StartDate()
        {
            return (StartDate != null);
        }

        /// <summary>
        /// Null counts as valid, so a missing Companies fails only its null rule, not this one;
        /// 4000 characters pass and 4001 fail.
        /// </summary>
        private bool CheckSize_Companies() 
        { 
            return (Companies == null || Companies.Length <= 4000) ; 
        } 

        private bool CheckSize_Sites() 
        { 
            return (Sites == null || Sites.Length <= 4000) ; 
        } 

        /// <summary>
        /// EmplCodes has no null rule, so this 250-character cap is its only check, and null passes
        /// it.
        /// </summary>
        private bool CheckSize_EmplCodes() 
        { 
            return (EmplCodes == null || EmplCodes.Length <= 250) ; 
        } 

        private bool CheckSize_EmplCodeFrom() 
        { 
            return (EmplCodeFrom == null || EmplCodeFrom.Length <= 50) ; 
        } 

        private bool CheckSize_EmplCodeTo() 
        { 
            return (EmplCodeTo == null || EmplCodeTo.Length <= 50) ; 
        } 

        private bool CheckSize_EmplModels() 
        { 
            return (EmplModels == null || EmplModels.Length <= 4000) ; 
        } 

        private bool CheckSize_PatmIDs() 
        { 
            return (PatmIDs == null || PatmIDs.Length <= 2000) ; 
        } 

        private bool CheckSize_EmplIDs() 
        { 
            return (EmplIDs == null || EmplIDs.Length <= 4000) ; 
        } 

        /// <summary>
        /// Rules go after the base list in a fixed order, all null checks first and then the length
        /// caps; Companies and Sites each appear twice under the same property name, so an overlong
        /// value fails only the second rule.
        /// </summary>
        protected override List<slRule> CreateRules()
		{
			List<slRule> result = base.CreateRules();

			result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("UserID", "User cannot be null", CheckNull_UserID));
			result.Add(new SimpleRule("WrpsID", "Workpost cannot be null", CheckNull_WrpsID));
			result.Add(new SimpleRule("Companies", "Companies cannot be null", CheckNull_Companies));
			result.Add(new SimpleRule("Sites", "Sites cannot be null", CheckNull_Sites));
			result.Add(new SimpleRule("AbscID", "Absence category cannot be null", CheckNull_AbscID));
			result.Add(new SimpleRule("StartDate", "Start date cannot be null", CheckNull_StartDate));
			result.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", CheckSize_Companies));
			result.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned", CheckSize_Sites));
			result.Add(new SimpleRule("EmplCodes", "EmplCodes exceeds the maximum length assigned", CheckSize_EmplCodes));
			result.Add(new SimpleRule("EmplCodeFrom", "EmplCodeFrom exceeds the maximum length assigned", CheckSize_EmplCodeFrom));
			result.Add(new SimpleRule("EmplCodeTo", "EmplCodeTo exceeds the maximum length assigned", CheckSize_EmplCodeTo));
			result.Add(new SimpleRule("EmplModels", "EmplModels exceeds the maximum length assigned", CheckSize_EmplModels));
			result.Add(new SimpleRule("PatmIDs", "PatmIDs exceeds the maximum length assigned", CheckSize_PatmIDs));
			result.Add(new SimpleRule("EmplIDs", "EmplIDs exceeds the maximum length assigned", CheckSize_EmplIDs));
			return result;
		}

		/// <summary>
		/// Only ID gets a default, so UserID, WrpsID, Companies, Sites, AbscID and StartDate still
		/// fail their null rules until set.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}

		/// <summary>
		/// Virtual, so a subclass can supply its own IDs; returns slSys.NewGuid converted to a
		/// string.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

	}
}
