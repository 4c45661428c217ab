/*
 * Holds the parameters of one export run as a typed view over a DataRow. It covers a period, a
 * payment-date range, employee and contract code filters given as lists or From/To bounds, hire
 * and end date ranges, an output Path, a SubmitCode and a Type drawn from TypeEnum. Values live in
 * "pl"-prefixed columns read and written through the slDataObject base. PayrollEvents attaches the
 * vlTSAYExpPayEventDataObject rows to this record and is built on first access. CreateRules makes
 * ten fields mandatory and caps every string filter's length. InitDefaultValues supplies only the
 * ID, so the other required fields must be set before the rules can pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlTSAYExportParamsDataObject  : slDataObject
	{
		/// <summary>
		/// Members are numbered 1 to 8 explicitly, with no member for zero; the Type property
		/// converts the plType column into this enum through GetRawValueEnum.
		/// </summary>
		public enum TypeEnum
		{
			RegPayroll = 1,
			ChristBen = 2,
			EastBen = 3,
			VacBen = 4,
			AddFee = 5,
			RetroSal = 6,
			RetroCha = 7,
			CorrState = 8,
		}
		
		public vlTSAYExportParamsDataObject(DataRow row, slDataObjectContext dataObjectContext):base(row, dataObjectContext)
		{
		}

		/// <summary>
		/// Each property maps to a column of the same name prefixed with "pl". Setters also pass
		/// the plain property name, the same name the rules in CreateRules report against.
		/// </summary>
		public string ID 
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		public string PeriID 
		{
			get { return GetRawValue<string>("plPeriID"); }
			set { SetRawValueString("plPeriID", "PeriID", value); }
		}

		public string PatyID 
		{
			get { return GetRawValue<string>("plPatyID"); }
			set { SetRawValueString("plPatyID", "PatyID", value); }
		}

		public string PaprID 
		{
			get { return GetRawValue<string>("plPaprID"); }
			set { SetRawValueString("plPaprID", "PaprID", value); }
		}

		public string PaleID 
		{
			get { return GetRawValue<string>("plPaleID"); }
			set { SetRawValueString("plPaleID", "PaleID", value); }
		}

		public Nullable<short> Attempt 
		{
			get { return GetRawValue<Nullable<short>>("plAttempt"); }
			set { SetRawValueNullable<short>("plAttempt", "Attempt", value); }
		}

		public string CodeFrom 
		{
			get { return GetRawValue<string>("plCodeFrom"); }
			set { SetRawValueString("plCodeFrom", "CodeFrom", value); }
		}

		public string CodeTo 
		{
			get { return GetRawValue<string>("plCodeTo"); }
			set { SetRawValueString("plCodeTo", "CodeTo", value); }
		}

		public string Codes 
		{
			get { return GetRawValue<string>("plCodes"); }
			set { SetRawValueString("plCodes", "Codes", value); }
		}

		public Nullable<DateTime> PaymentDate 
		{
			get { return GetRawValue<Nullable<DateTime>>("plPaymentDate"); }
			set { SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value); }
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

		public string Company 
		{
			get { return GetRawValue<string>("plCompany"); }
			set { SetRawValueString("plCompany", "Company", value); }
		}

		public string Site 
		{
			get { return GetRawValue<string>("plSite"); }
			set { SetRawValueString("plSite", "Site", value); }
		}

		public string EmplCodes 
		{
			get { return GetRawValue<string>("plEmplCodes"); }
			set { SetRawValueString("plEmplCodes", "EmplCodes", value); }
		}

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

		public string ContCodes 
		{
			get { return GetRawValue<string>("plContCodes"); }
			set { SetRawValueString("plContCodes", "ContCodes", value); }
		}

		public string ContCodeFrom 
		{
			get { return GetRawValue<string>("plContCodeFrom"); }
			set { SetRawValueString("plContCodeFrom", "ContCodeFrom", value); }
		}

		public string ContCodeTo 
		{
			get { return GetRawValue<string>("plContCodeTo"); }
			set { SetRawValueString("plContCodeTo", "ContCodeTo", value); }
		}

		public Nullable<DateTime> HireDateFrom 
		{
			get { return GetRawValue<Nullable<DateTime>>("plHireDateFrom"); }
			set { SetRawValueNullable<DateTime>("plHireDateFrom", "HireDateFrom", value); }
		}

		public Nullable<DateTime> HireDateTo 
		{
			get { return GetRawValue<Nullable<DateTime>>("plHireDateTo"); }
			set { SetRawValueNullable<DateTime>("plHireDateTo", "HireDateTo", value); }
		}

		public Nullable<DateTime> EndDateFrom 
		{
			get { return GetRawValue<Nullable<DateTime>>("plEndDateFrom"); }
			set { SetRawValueNullable<DateTime>("plEndDateFrom", "EndDateFrom", value); }
		}

		public Nullable<DateTime> EndDateTo 
		{
			get { return GetRawValue<Nullable<DateTime>>("plEndDateTo"); }
			set { SetRawValueNullable<DateTime>("plEndDateTo", "EndDateTo", value); }
		}

		public string PaevID 
		{
			get { return GetRawValue<string>("plPaevID"); }
			set { SetRawValueString("plPaevID", "PaevID", value); }
		}

		public string EmplModels 
		{
			get { return GetRawValue<string>("plEmplModels"); }
			set { SetRawValueString("plEmplModels", "EmplModels", value); }
		}

		public string PatmIDs 
		{
			get { return GetRawValue<string>("plPatmIDs"); }
			set { SetRawValueString("plPatmIDs", "PatmIDs", value); }
		}

		public Nullable<DateTime> PayDateFrom 
		{
			get { return GetRawValue<Nullable<DateTime>>("plPayDateFrom"); }
			set { SetRawValueNullable<DateTime>("plPayDateFrom", "PayDateFrom", value); }
		}

		public Nullable<DateTime> PayDateTo 
		{
			get { return GetRawValue<Nullable<DateTime>>("plPayDateTo"); }
			set { SetRawValueNullable<DateTime>("plPayDateTo", "PayDateTo", value); }
		}

		public Nullable<short> EnableLog 
		{
			get { return GetRawValue<Nullable<short>>("plEnableLog"); }
			set { SetRawValueNullable<short>("plEnableLog", "EnableLog", value); }
		}

		public Nullable<decimal> CleanWages 
		{
			get { return GetRawValue<Nullable<decimal>>("plCleanWages"); }
			set { SetRawValueNullable<decimal>("plCleanWages", "CleanWages", value); }
		}

		public string EmplIDs 
		{
			get { return GetRawValue<string>("plEmplIDs"); }
			set { SetRawValueString("plEmplIDs", "EmplIDs", value); }
		}

		public string Path 
		{
			get { return GetRawValue<string>("plPath"); }
			set { SetRawValueString("plPath", "Path", value); }
		}

		public string SubmitCode 
		{
			get { return GetRawValue<string>("plSubmitCode"); }
			set { SetRawValueString("plSubmitCode", "SubmitCode", value); }
		}

		/// <summary>
		/// Nullable, so a freshly initialised object has no Type, and CheckNull_Type fails until
		/// one is assigned.
		/// </summary>
		public Nullable<vlTSAYExportParamsDataObject.TypeEnum> Type 
		{
			get { return GetRawValueEnum<Nullable<vlTSAYExportParamsDataObject.TypeEnum>>(typeof(vlTSAYExportParamsDataObject.TypeEnum), "plType"); }
			set { SetRawValueNullable<vlTSAYExportParamsDataObject.TypeEnum>("plType", "Type", value); }
		}

		/// <summary>
		/// Backing field for PayrollEvents; it stays null until the getter first runs, and after
		/// that the same collection instance is returned on every read.
		/// </summary>
		private vlTSAYExpPayEventCollection _PayrollEvents = null;
		[slTypedCollection(typeof(vlTSAYExpPayEventDataObject))]
		public vlTSAYExpPayEventCollection PayrollEvents
		{
			// On first read the collection gets this object as parent and the relation name that
			// pairs this record's plID with the events' plTSAYExpID column. It also gets this
			// object's DataObjectContext. That context is read only at this moment, so the
			// collection keeps the context this object had on first access.
			get 
			{
				if(_PayrollEvents == null)
				{
					_PayrollEvents = new vlTSAYExpPayEventCollection();
					_PayrollEvents.ParentObject = this;
					_PayrollEvents.RelationName = "vlTSAYExportParamsplIDTovlTSAYExpPayEventplTSAYExpIDRel";
					_PayrollEvents.DataObjectContext = DataObjectContext;
				}
				return _PayrollEvents;
			}
		}
		#region Simple Rules
		private Boolean CheckNull_ID()
		{
			return ID != null;
		}
		private Boolean CheckNull_PeriID()
		{
			return PeriID != null;
		}
		private Boolean CheckNull_UserID()
		{
			return UserID != null;
		}
		private Boolean CheckNull_WrpsID()
		{
			return WrpsID != null;
		}
		private Boolean CheckNull_Company()
		{
			return Company != null;
		}
		private Boolean CheckNull_Site()
		{
			return Site != null;
		}
		/// <summary>
		/// PayDateFrom and PayDateTo are both mandatory; the hire and end date ranges and
		/// PaymentDate have no rules and accept null.
		/// </summary>
		private Boolean CheckNull_PayDateFrom()
		{
			return PayDateFrom.HasValue;
		}
		private Boolean CheckNull_PayDateTo()
		{
			return PayDateTo.HasValue;
		}
		private Boolean CheckNull_SubmitCode()
		{
			return SubmitCode != null;
		}
		private Boolean CheckNull_Type()
		{
			return Type.HasValue;
		}
		/// <summary>
		/// Length checks pass on null, so an unset optional filter is accepted and a required field
		/// is reported only by its null rule. Limits are 50 for the From/To bounds and SubmitCode,
		/// 250 for Codes, EmplCodes, ContCodes and Path, 2000 for PatmIDs, and 4000 for EmplModels
		/// and EmplIDs.
		/// </summary>
		private Boolean CheckSize_CodeFrom()
		{
			return CodeFrom == null || (CodeFrom.Length <= 50);
		}
		private Boolean CheckSize_CodeTo()
		{
			return CodeTo == null || (CodeTo.Length <= 50);
		}
		private Boolean CheckSize_Codes()
		{
			return Codes == null || (Codes.Length <= 250);
		}
		private Boolean CheckSize_EmplCodes()
		{
			return EmplCodes == null || (EmplCodes.Length <= 250);
		}
		private Boolean CheckSize_EmplCodeFrom()
		{
			return EmplCodeFrom == null || (EmplCodeFrom.Length <= 50);
		}
		private Boolean CheckSize_EmplCodeTo()
		{
			return EmplCodeTo == null || (EmplCodeTo.Length <= 50);
		}
		private Boolean CheckSize_ContCodes()
		{
			return ContCodes == null || (ContCodes.Length <= 250);
		}
		private Boolean CheckSize_ContCodeFrom()
		{
			return ContCodeFrom == null || (ContCodeFrom.Length <= 50);
		}
		private Boolean CheckSize_ContCodeTo()
		{
			return ContCodeTo == null || (ContCodeTo.Length <= 50);
		}
		private Boolean CheckSize_EmplModels()
		{
			return EmplModels == null || (EmplModels.Length <= 4000);
		}
		private Boolean CheckSize_PatmIDs()
		{
			return PatmIDs == null || (PatmIDs.Length <= 2000);
		}
		private Boolean CheckSize_EmplIDs()
		{
			return EmplIDs == null || (EmplIDs.Length <= 4000);
		}
		private Boolean CheckSize_Path()
		{
			return Path == null || (Path.Length <= 250);
		}
		/// <summary>
		/// SubmitCode has both a null rule and a length rule under the same property name. Null
		/// fails only the first, a 51-character value fails only the second, and 0 to 50 characters
		/// pass both.
		/// </summary>
		private Boolean CheckSize_SubmitCode()
		{
			return SubmitCode == null || (SubmitCode.Length <= 50);
		}
		#endregion

		/// <summary>
		/// Appends to the base rules, with null rules on ten fields and length rules on fifteen
		/// strings. PatyID, PaprID, PaleID, PaevID, Attempt, PaymentDate, the hire and end dates,
		/// EnableLog and CleanWages get no rule at all, so any value, null included, is accepted
		/// for them.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> ret = base.CreateRules();
			ret.Add(new SimpleRule("ID","ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("PeriID","Period cannot be null", CheckNull_PeriID));
			ret.Add(new SimpleRule("UserID","User cannot be null", CheckNull_UserID));
			ret.Add(new SimpleRule("WrpsID","Workpost cannot be null", CheckNull_WrpsID));
			ret.Add(new SimpleRule("Company","Company cannot be null", CheckNull_Company));
			ret.Add(new SimpleRule("Site","Site cannot be null", CheckNull_Site));
			ret.Add(new SimpleRule("PayDateFrom","Payment date from cannot be null", CheckNull_PayDateFrom));
			ret.Add(new SimpleRule("PayDateTo","Payment date to cannot be null", CheckNull_PayDateTo));
			ret.Add(new SimpleRule("SubmitCode","Submittance code cannot be null", CheckNull_SubmitCode));
			ret.Add(new SimpleRule("Type","Type cannot be null", CheckNull_Type));
			ret.Add(new SimpleRule("CodeFrom","CodeFrom exceeds the maximum length assigned", CheckSize_CodeFrom));
			ret.Add(new SimpleRule("CodeTo","CodeTo exceeds the maximum length assigned", CheckSize_CodeTo));
			ret.Add(new SimpleRule("Codes","Codes exceeds the maximum length assigned", CheckSize_Codes));
			ret.Add(new SimpleRule("EmplCodes","EmplCodes exceeds the maximum length assigned", CheckSize_EmplCodes));
			ret.Add(new SimpleRule("EmplCodeFrom","EmplCodeFrom exceeds the maximum length assigned", CheckSize_EmplCodeFrom));
			ret.Add(new SimpleRule("EmplCodeTo","EmplCodeTo exceeds the maximum length assigned", CheckSize_EmplCodeTo));
			ret.Add(new SimpleRule("ContCodes","ContCodes exceeds the maximum length assigned", CheckSize_ContCodes));
			ret.Add(new SimpleRule("ContCodeFrom","ContCodeFrom exceeds the maximum length assigned", CheckSize_ContCodeFrom));
			ret.Add(new SimpleRule("ContCodeTo","ContCodeTo exceeds the maximum length assigned", CheckSize_ContCodeTo));
			ret.Add(new SimpleRule("EmplModels","EmplModels exceeds the maximum length assigned", CheckSize_EmplModels));
			ret.Add(new SimpleRule("PatmIDs","PatmIDs exceeds the maximum length assigned", CheckSize_PatmIDs));
			ret.Add(new SimpleRule("EmplIDs","EmplIDs exceeds the maximum length assigned", CheckSize_EmplIDs));
			ret.Add(new SimpleRule("Path","Path exceeds the maximum length assigned", CheckSize_Path));
			ret.Add(new SimpleRule("SubmitCode","SubmitCode exceeds the maximum length assigned", CheckSize_SubmitCode));
			return ret;
		}

		/// <summary>
		/// Only ID is filled, leaving PeriID, UserID, WrpsID, Company, Site, PayDateFrom,
		/// PayDateTo, SubmitCode and Type to fail their null rules until set; Type in particular
		/// has no default.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}

		/// <summary>
		/// Returns the string form of slSys.NewGuid(); being virtual, a derived class can replace
		/// how InitDefaultValues produces the ID.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
