/*
 * Wraps one DataRow as a typed record holding a day type, a DateFrom to DateTo range and several
 * decimal values, each stored in a "pl"-prefixed column through the slDataObject accessors. Every
 * value except ID and PediID is nullable, and only those two carry not-null rules, which
 * CreateRules appends to the base rules. InitDefaultValues gives a new record its ID as a GUID
 * string and leaves all other columns unset.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlPerCalcEmplPrgDataObject : slDataObject
	{
		//Constructor
		public vlPerCalcEmplPrgDataObject(System.Data.DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}
	
		/// <summary>
		/// The numbers 1 to 5 are what plDaysType holds, so renumbering a member changes how
		/// existing rows read back.
		/// </summary>
		public enum DaysTypeEnum
		{
			WorkDays= 1,
			SubsidizedDays= 2,
			UnpaidDays= 3,
			WaitingDays= 4,
			OaedPercent= 5
		}
	
		public string ID
		{ 
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value);}
		}	
	
		public DaysTypeEnum? DaysType
		{ 
			// The enum type is passed so the number stored in plDaysType is turned back into a
			// DaysTypeEnum member.
			get { return GetRawValueEnum<DaysTypeEnum?>(typeof(DaysTypeEnum), "plDaysType"); }
			set { SetRawValueNullable<DaysTypeEnum>("plDaysType", "DaysType", value);}
		}	
	
		public DateTime? DateFrom
		{ 
			get { return GetRawValue<DateTime?>("plDateFrom"); }
			set { SetRawValueNullable<DateTime>("plDateFrom", "DateFrom", value);}
		}	
	
		public DateTime? DateTo
		{ 
			get { return GetRawValue<DateTime?>("plDateTo"); }
			set { SetRawValueNullable<DateTime>("plDateTo", "DateTo", value);}
		}	
	
		public Decimal? DayNo
		{ 
			get { return GetRawValue<Decimal?>("plDayNo"); }
			set { SetRawValueNullable<Decimal>("plDayNo", "DayNo", value);}
		}	
	
		public Decimal? PosostoOAED
		{ 
			get { return GetRawValue<Decimal?>("plPosostoOAED"); }
			set { SetRawValueNullable<Decimal>("plPosostoOAED", "PosostoOAED", value);}
		}	
	
		public string PediID
		{ 
			get { return GetRawValue<string>("plPediID"); }
			set { SetRawValueString("plPediID", "PediID", value);}
		}	
	
		public Decimal? WorkDaysNo
		{ 
			get { return GetRawValue<Decimal?>("plWorkDaysNo"); }
			set { SetRawValueNullable<Decimal>("plWorkDaysNo", "WorkDaysNo", value);}
		}	
	
		public Decimal? DaysPososto1
		{ 
			get { return GetRawValue<Decimal?>("plDaysPososto1"); }
			set { SetRawValueNullable<Decimal>("plDaysPososto1", "DaysPososto1", value);}
		}	
	
		public Decimal? DaysPososto2
		{ 
			get { return GetRawValue<Decimal?>("plDaysPososto2"); }
			set { SetRawValueNullable<Decimal>("plDaysPososto2", "DaysPososto2", value);}
		}	
	
		public Decimal? TotalDays
		{ 
			get { return GetRawValue<Decimal?>("plTotalDays"); }
			set { SetRawValueNullable<Decimal>("plTotalDays", "TotalDays", value);}
		}	
	
 		private bool CheckNull_ID()
		{ 
			return ID != null;
		}
	
 		/// <summary>
 		/// Only null fails; an empty PediID passes.
 		/// </summary>
 		private bool CheckNull_PediID()
		{ 
			return PediID != null;
		}
	

		/// <summary>
		/// Extends rather than replaces the base rule list, so any rules from slDataObject stay in
		/// the returned list alongside these two.
		/// </summary>
		protected override List<slRule> CreateRules()
		{ 
			var rules = base.CreateRules();
	
			rules.Add(new SimpleRule("ID","ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("PediID","PediID cannot be null", CheckNull_PediID));
	
			return rules;
		}
	
		/// <summary>
		/// Only ID gets a default; DaysType, the dates and every decimal stay null until set.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}
	
		public virtual string NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}
	}
}
