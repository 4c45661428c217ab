/*
 * Wraps one DataRow as a typed payroll-event row that hangs off an export-parameters row through
 * TSAYExpID. Each property reads and writes its own "pl"-prefixed column through the slDataObject
 * base. Setters also pass the property name. CreateRules adds null and length checks on top of the
 * base rules. InitDefaultValues fills ID and Selected, so a new row starts with only those two
 * null rules met.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlTSAYExpPayEventDataObject  : slDataObject
	{
		public vlTSAYExpPayEventDataObject(DataRow row, slDataObjectContext dataObjectContext):base(row, dataObjectContext)
		{
		}

		public string ID 
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		public string TSAYExpID 
		{
			get { return GetRawValue<string>("plTSAYExpID"); }
			set { SetRawValueString("plTSAYExpID", "TSAYExpID", value); }
		}

		public string PaevID 
		{
			get { return GetRawValue<string>("plPaevID"); }
			set { SetRawValueString("plPaevID", "PaevID", value); }
		}

		public string Code 
		{
			get { return GetRawValue<string>("plCode"); }
			set { SetRawValueString("plCode", "Code", value); }
		}

		public string Description 
		{
			get { return GetRawValue<string>("plDescription"); }
			set { SetRawValueString("plDescription", "Description", value); }
		}

		public Nullable<DateTime> PaymentDate 
		{
			get { return GetRawValue<Nullable<DateTime>>("plPaymentDate"); }
			set { SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value); }
		}

		public Nullable<short> Selected 
		{
			get { return GetRawValue<Nullable<short>>("plSelected"); }
			set { SetRawValueNullable<short>("plSelected", "Selected", value); }
		}

		#region Simple Rules
		private Boolean CheckNull_ID()
		{
			return ID != null;
		}
		private Boolean CheckNull_TSAYExpID()
		{
			return TSAYExpID != null;
		}
		private Boolean CheckNull_PaevID()
		{
			return PaevID != null;
		}
		private Boolean CheckNull_Code()
		{
			return Code != null;
		}
		private Boolean CheckNull_Description()
		{
			return Description != null;
		}
		private Boolean CheckNull_PaymentDate()
		{
			return PaymentDate.HasValue;
		}
		private Boolean CheckNull_Selected()
		{
			return Selected.HasValue;
		}
		/// <summary>
		/// Passes on null, so a missing Code is reported once, by its null rule, and not also as
		/// too long; 20 characters pass and 21 fail.
		/// </summary>
		private Boolean CheckSize_Code()
		{
			return Code == null || (Code.Length <= 20);
		}
		private Boolean CheckSize_Description()
		{
			return Description == null || (Description.Length <= 100);
		}
		#endregion

		/// <summary>
		/// Keeps whatever rules the base list returns and appends one SimpleRule per check. Each
		/// rule carries the property name it reports against, a message, and a delegate that
		/// returns true when the value is acceptable.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> ret = base.CreateRules();
			ret.Add(new SimpleRule("ID","ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("TSAYExpID","TSAYExpID cannot be null", CheckNull_TSAYExpID));
			ret.Add(new SimpleRule("PaevID","Payroll event cannot be null", CheckNull_PaevID));
			ret.Add(new SimpleRule("Code","Code cannot be null", CheckNull_Code));
			ret.Add(new SimpleRule("Description","Description cannot be null", CheckNull_Description));
			ret.Add(new SimpleRule("PaymentDate","Payment date cannot be null", CheckNull_PaymentDate));
			ret.Add(new SimpleRule("Selected","Selected cannot be null", CheckNull_Selected));
			ret.Add(new SimpleRule("Code","Code exceeds the maximum length assigned", CheckSize_Code));
			ret.Add(new SimpleRule("Description","Description exceeds the maximum length assigned", CheckSize_Description));
			return ret;
		}

		/// <summary>
		/// Only ID and Selected are filled. TSAYExpID, PaevID, Code, Description and PaymentDate
		/// stay unset and fail their null rules until the caller assigns them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			Selected = 0;
		}

		/// <summary>
		/// Returns the string form of slSys.NewGuid(); being virtual, a derived class can change
		/// how InitDefaultValues produces the ID string.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
