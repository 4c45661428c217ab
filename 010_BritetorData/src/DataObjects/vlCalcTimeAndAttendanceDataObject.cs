/*
 * Wraps one DataRow of calculation parameters: string filters, a date range, several IDs, two
 * byte-array columns and two short flags, each read and written through the slDataObject base by
 * "pl"-prefixed column name. CreateRules builds on the base rule list with three null rules (ID,
 * FromDate, DateTo) and thirteen length caps on string filters. PeriID, UserID, WrpsID, the byte
 * arrays and the short flags are not checked here. InitDefaultValues sets only ID, so FromDate and
 * DateTo must come from the caller before the object passes its rules.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlCalcTimeAndAttendanceDataObject : slDataObject
	{
		/// <summary>
		/// Passes the row and context straight to the base; the class adds no fields, only typed
		/// accessors and rules.
		/// </summary>
		public vlCalcTimeAndAttendanceDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}

		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
        }

		public string CalcModels
		{
			get { return GetRawValue<string>("plCalcModels"); }
			set { SetRawValueString("plCalcModels", "CalcModels", value); }
        }

		/// <summary>
		/// The person-code, employment-code and contract-code filters each come as one Flt or Codes
		/// string plus From and To strings; the size rules cap the single string at 250 characters
		/// and each bound at 25 (person) or 50 (employment and contract).
		/// </summary>
		public string PersonCodeFlt
		{
			get { return GetRawValue<string>("plPersonCodeFlt"); }
			set { SetRawValueString("plPersonCodeFlt", "PersonCodeFlt", value); }
        }

		public string PersonCodeFltFrom
		{
			get { return GetRawValue<string>("plPersonCodeFltFrom"); }
			set { SetRawValueString("plPersonCodeFltFrom", "PersonCodeFltFrom", value); }
        }

		public string PersonCodeFltTo
		{
			get { return GetRawValue<string>("plPersonCodeFltTo"); }
			set { SetRawValueString("plPersonCodeFltTo", "PersonCodeFltTo", value); }
        }

		public string EmploymentCodeFlt
		{
			get { return GetRawValue<string>("plEmploymentCodeFlt"); }
			set { SetRawValueString("plEmploymentCodeFlt", "EmploymentCodeFlt", value); }
        }

		public string EmploymentCodeFltFrom
		{
			get { return GetRawValue<string>("plEmploymentCodeFltFrom"); }
			set { SetRawValueString("plEmploymentCodeFltFrom", "EmploymentCodeFltFrom", value); }
        }

		public string EmploymentCodeFltTo
		{
			get { return GetRawValue<string>("plEmploymentCodeFltTo"); }
			set { SetRawValueString("plEmploymentCodeFltTo", "EmploymentCodeFltTo", value); }
        }

		/// <summary>
		/// FromDate and DateTo are the only values required besides ID; no rule compares them, so a
		/// FromDate later than DateTo still passes.
		/// </summary>
		public DateTime? FromDate
		{
			get { return GetRawValue<DateTime?>("plFromDate"); }
			set { SetRawValueNullable<DateTime>("plFromDate", "FromDate", value); }
        }

		/// <summary>
		/// PeriID, UserID and WrpsID are strings with neither a null rule nor a length rule, so any
		/// value, including null, passes.
		/// </summary>
		public string PeriID
		{
			get { return GetRawValue<string>("plPeriID"); }
			set { SetRawValueString("plPeriID", "PeriID", value); }
        }

		public DateTime? DateTo
		{
			get { return GetRawValue<DateTime?>("plDateTo"); }
			set { SetRawValueNullable<DateTime>("plDateTo", "DateTo", value); }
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

		public string ContCodes
		{
			get { return GetRawValue<string>("plContCodes"); }
			set { SetRawValueString("plContCodes", "ContCodes", value); }
        }

		public string ContCodeTo
		{
			get { return GetRawValue<string>("plContCodeTo"); }
			set { SetRawValueString("plContCodeTo", "ContCodeTo", value); }
        }

		public string ContCodeFrom
		{
			get { return GetRawValue<string>("plContCodeFrom"); }
			set { SetRawValueString("plContCodeFrom", "ContCodeFrom", value); }
        }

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

		public string CalcCategories
		{
			get { return GetRawValue<string>("plCalcCategories"); }
			set { SetRawValueString("plCalcCategories", "CalcCategories", value); }
        }

		/// <summary>
		/// byte[] has no nullable form, so EmplIDs and EmplCategory use the generic SetRawValue
		/// setter; no rule checks their content or size, and as reference types they may be null.
		/// </summary>
		public byte[] EmplIDs
		{
			get { return GetRawValue<byte[]>("plEmplIDs"); }
			set { SetRawValue<byte[]>("plEmplIDs", "EmplIDs", value); }
        }

		public byte[] EmplCategory
		{
			get { return GetRawValue<byte[]>("plEmplCategory"); }
			set { SetRawValue<byte[]>("plEmplCategory", "EmplCategory", value); }
        }

		/// <summary>
		/// IsDeletion and DelProtected are nullable shorts with no rules and no defaults, so they
		/// stay null unless set.
		/// </summary>
		public short? IsDeletion
		{
			get { return GetRawValue<short?>("plIsDeletion"); }
			set { SetRawValueNullable<short>("plIsDeletion", "IsDeletion", value); }
        }

		public short? DelProtected
		{
			get { return GetRawValue<short?>("plDelProtected"); }
			set { SetRawValueNullable<short>("plDelProtected", "DelProtected", value); }
        }

        private bool CheckNull_ID()
        {
            return (ID != null);
        }

        private bool CheckNull_FromDate()
        {
            return (FromDate != null);
        }

        private bool CheckNull_DateTo()
        {
            return (DateTo != null);
        }

        private bool CheckSize_CalcModels() 
        { 
            return (CalcModels == null || CalcModels.Length <= 4000) ; 
        } 

        private bool CheckSize_PersonCodeFlt() 
        { 
            return (PersonCodeFlt == null || PersonCodeFlt.Length <= 250) ; 
        } 

        /// <summary>
        /// Person-code bounds allow 25 characters, half of the 50 allowed for employment and
        /// contract bounds; a 30-character PersonCodeFltFrom fails while the same string in
        /// EmploymentCodeFltFrom passes.
        /// </summary>
        private bool CheckSize_PersonCodeFltFrom() 
        { 
            return (PersonCodeFltFrom == null || PersonCodeFltFrom.Length <= 25) ; 
        } 

        private bool CheckSize_PersonCodeFltTo() 
        { 
            return (PersonCodeFltTo == null || PersonCodeFltTo.Length <= 25) ; 
        } 

        private bool CheckSize_EmploymentCodeFlt() 
        { 
            return (EmploymentCodeFlt == null || EmploymentCodeFlt.Length <= 250) ; 
        } 

        private bool CheckSize_EmploymentCodeFltFrom() 
        { 
            return (EmploymentCodeFltFrom == null || EmploymentCodeFltFrom.Length <= 50) ; 
        } 

        private bool CheckSize_EmploymentCodeFltTo() 
        { 
            return (EmploymentCodeFltTo == null || EmploymentCodeFltTo.Length <= 50) ; 
        } 

        private bool CheckSize_ContCodes() 
        { 
            return (ContCodes == null || ContCodes.Length <= 250) ; 
        } 

        /// <summary>
        /// Null passes this cap, so an empty contract bound is accepted; 50 characters pass, 51
        /// fail.
        /// </summary>
        private bool CheckSize_ContCodeTo() 
        { 
            return (ContCodeTo == null || ContCodeTo.Length <= 50) ; 
        } 

        private bool CheckSize_ContCodeFrom() 
        { 
            return (ContCodeFrom == null || ContCodeFrom.Length <= 50) ; 
        } 

        private bool CheckSize_Companies() 
        { 
            return (Companies == null || Companies.Length <= 4000) ; 
        } 

        private bool CheckSize_Sites() 
        { 
            return (Sites == null || Sites.Length <= 4000) ; 
        } 

        /// <summary>
        /// Same 4000-character cap as CalcModels, Companies and Sites, with null allowed, since
        /// none of these has a null rule.
        /// </summary>
        private bool CheckSize_CalcCategories() 
        { 
            return (CalcCategories == null || CalcCategories.Length <= 4000) ; 
        } 

        /// <summary>
        /// Appends three null rules then thirteen length caps after the base rules; no property
        /// here gets both a null and a size rule, so each property has at most one rule from this
        /// method.
        /// </summary>
        protected override List<slRule> CreateRules()
		{
			List<slRule> result = base.CreateRules();

			result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("FromDate", "FromDate cannot be null", CheckNull_FromDate));
			result.Add(new SimpleRule("DateTo", "DateTo cannot be null", CheckNull_DateTo));
			result.Add(new SimpleRule("CalcModels", "CalcModels exceeds the maximum length assigned", CheckSize_CalcModels));
			result.Add(new SimpleRule("PersonCodeFlt", "PersonCodeFlt exceeds the maximum length assigned", CheckSize_PersonCodeFlt));
			result.Add(new SimpleRule("PersonCodeFltFrom", "PersonCodeFltFrom exceeds the maximum length assigned", CheckSize_PersonCodeFltFrom));
			result.Add(new SimpleRule("PersonCodeFltTo", "PersonCodeFltTo exceeds the maximum length assigned", CheckSize_PersonCodeFltTo));
			result.Add(new SimpleRule("EmploymentCodeFlt", "EmploymentCodeFlt exceeds the maximum length assigned", CheckSize_EmploymentCodeFlt));
			result.Add(new SimpleRule("EmploymentCodeFltFrom", "EmploymentCodeFltFrom exceeds the maximum length assigned", CheckSize_EmploymentCodeFltFrom));
			result.Add(new SimpleRule("EmploymentCodeFltTo", "EmploymentCodeFltTo exceeds the maximum length assigned", CheckSize_EmploymentCodeFltTo));
			result.Add(new SimpleRule("ContCodes", "ContCodes exceeds the maximum length assigned", CheckSize_ContCodes));
			result.Add(new SimpleRule("ContCodeTo", "ContCodeTo exceeds the maximum length assigned", CheckSize_ContCodeTo));
			result.Add(new SimpleRule("ContCodeFrom", "ContCodeFrom exceeds the maximum length assigned", CheckSize_ContCodeFrom));
			result.Add(new SimpleRule("Companies", "Companies exceeds the maximum length assigned", CheckSize_Companies));
			result.Add(new SimpleRule("Sites", "Sites exceeds the maximum length assigned", CheckSize_Sites));
			result.Add(new SimpleRule("CalcCategories", "CalcCategories exceeds the maximum length assigned", CheckSize_CalcCategories));
			return result;
		}

		/// <summary>
		/// Only ID is defaulted; FromDate and DateTo still fail their null rules until the caller
		/// sets them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}

		/// <summary>
		/// Virtual, so a subclass can change how IDs are produced; returns slSys.NewGuid converted
		/// to a string.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

	}
}
