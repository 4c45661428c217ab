/*
 * Wraps one data row describing a period as typed properties over "pl"-prefixed columns: a code
 * and description, a month and year, a date range and a selection flag. CreateRules adds presence
 * and length checks to the base rules. InitDefaultValues gives a new row a GUID ID, revision 1 and
 * an unselected flag, leaving Code and both dates for the caller to set.
 */
namespace Britetor.Data.DataObjects
{
	public class plPeriodDataObject:
		DalreTix.Base.DataObjects.slDataObject
	{
		public plPeriodDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}

		#region Properties

		public string ID
		{
			get
			{
				return GetRawValue<string>("plID");
			}
			set
			{
				SetRawValueString("plID", "ID", value);
			}
		}

		/// <summary>
		/// Required by a rule; InitDefaultValues starts it at 1.
		/// </summary>
		public int? RevNum
		{
			get
			{
				return GetRawValue<int?>("plRevNum");
			}
			set
			{
				SetRawValueNullable<int>("plRevNum", "RevNum", value);
			}
		}

		public string Code
		{
			get
			{
				return GetRawValue<string>("plCode");
			}
			set
			{
				SetRawValueString("plCode", "Code", value);
			}
		}

		public string Description
		{
			get
			{
				return GetRawValue<string>("plDescription");
			}
			set
			{
				SetRawValueString("plDescription", "Description", value);
			}
		}

		public short? PeriodMonth
		{
			get
			{
				return GetRawValue<short?>("plPeriodMonth");
			}
			set
			{
				SetRawValueNullable<short>("plPeriodMonth", "PeriodMonth", value);
			}
		}

		public int? PeriodYear
		{
			get
			{
				return GetRawValue<int?>("plPeriodYear");
			}
			set
			{
				SetRawValueNullable<int>("plPeriodYear", "PeriodYear", value);
			}
		}

		/// <summary>
		/// DateFrom and DateTo each have a not-null rule and get no default, so a new row fails
		/// validation until both are assigned.
		/// </summary>
		public System.DateTime? DateFrom
		{
			get
			{
				return GetRawValue<System.DateTime?>("plDateFrom");
			}
			set
			{
				SetRawValueNullable<System.DateTime>("plDateFrom", "DateFrom", value);
			}
		}

		public System.DateTime? DateTo
		{
			get
			{
				return GetRawValue<System.DateTime?>("plDateTo");
			}
			set
			{
				SetRawValueNullable<System.DateTime>("plDateTo", "DateTo", value);
			}
		}

		/// <summary>
		/// Held as a short rather than a bool; InitDefaultValues sets it to 0 and no rule checks
		/// it.
		/// </summary>
		public short? IsSelected
		{
			get
			{
				return GetRawValue<short?>("plIsSelected");
			}
			set
			{
				SetRawValueNullable<short>("plIsSelected", "IsSelected", value);
			}
		}

		#endregion

		#region Rules

		private bool CheckNull_ID()
		{
			return !(ID == null);
		}
		private bool CheckNull_RevNum()
		{
			return RevNum.HasValue;
		}
		private bool CheckNull_Code()
		{
			return !(Code == null);
		}
		private bool CheckNull_DateFrom()
		{
			return DateFrom.HasValue;
		}
		private bool CheckNull_DateTo()
		{
			return DateTo.HasValue;
		}

		/// <summary>
		/// Null passes here because CheckNull_Code reports it separately, so a missing code yields
		/// one message, not two. A 15-character code passes and a 16-character one fails.
		/// </summary>
		private bool CheckSize_Code()
		{
			return	Code == null ||
				!(Code.Length > 15);
		}
		/// <summary>
		/// Description has no null rule, so null passes; up to 100 characters are accepted, and 101
		/// fails.
		/// </summary>
		private bool CheckSize_Description()
		{
			return	Description == null ||
				!(Description.Length > 100);
		}

		/// <summary>
		/// Code gets two rules, one for presence and one for length, both filed under the name
		/// "Code".
		/// </summary>
		protected override System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> CreateRules()
		{
			System.Collections.Generic.List<DalreTix.Base.DataObjects.slRule> rules = base.CreateRules();
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("DateFrom", "Date from cannot be null", CheckNull_DateFrom));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("DateTo", "Date to cannot be null", CheckNull_DateTo));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			return rules;
		}

		#endregion

		#region Default values

		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RevNum = 1;
			IsSelected = 0;
		}

		/// <summary>
		/// Same GUID helper as in the wage dimension object; virtual, so a subclass can change how
		/// IDs are made.
		/// </summary>
		public virtual string NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion
	}
}
