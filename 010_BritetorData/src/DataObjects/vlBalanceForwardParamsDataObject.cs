/*
 * Presents one DataRow as a typed parameter object: each property reads and writes the row column
 * named after it with a "pl" prefix, through the base raw-value helpers, and passes its own name
 * as the second argument. CreateRules adds null checks and maximum-length checks to the rules
 * inherited from the base class. InitDefaultValues fills ID with a fresh GUID string, so a new
 * object can pass the ID null check.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Parametri per calcolo Bilanci 
	/// </summary>

	public class vlBalanceForwardParamsDataObject: slDataObject
	{
		/// <summary>
		/// Passes the row and context to the base and does nothing else, so ID keeps whatever the
		/// row holds until InitDefaultValues runs.
		/// </summary>
		public /*dc*/ vlBalanceForwardParamsDataObject(System.Data.DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
			
		}
		#region generated code				


		#region po
		public /*pid*/ string ID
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
		#endregion

		#region po
		/// <summary>
		/// Null is a legal value for the property itself. A missing year is reported only as a
		/// failure of CheckNull_Year in the rule list.
		/// </summary>
		public /*pid*/ Int32? Year
		{
			get
			{
				return (Int32?)GetRawValue<Int32?>("plYear");
			}
			set
			{
				SetRawValueNullable<Int32>("plYear", "Year", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string UserID
		{
			get
			{
				return GetRawValue<string>("plUserID");
			}
			set
			{
				SetRawValueString("plUserID", "UserID", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string WrpsID
		{
			get
			{
				return GetRawValue<string>("plWrpsID");
			}
			set
			{
				SetRawValueString("plWrpsID", "WrpsID", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// Optional. It may be null and is limited to 250 characters by CheckSize_EmplCodes.
		/// </summary>
		public /*pid*/ string EmplCodes
		{
			get
			{
				return GetRawValue<string>("plEmplCodes");
			}
			set
			{
				SetRawValueString("plEmplCodes", "EmplCodes", value);
			}
		}
		#endregion

		#region po
		/// <summary>
		/// EmplCodeFrom and EmplCodeTo are each optional and limited to 50 characters. No rule
		/// compares the two bounds.
		/// </summary>
		public /*pid*/ string EmplCodeFrom
		{
			get
			{
				return GetRawValue<string>("plEmplCodeFrom");
			}
			set
			{
				SetRawValueString("plEmplCodeFrom", "EmplCodeFrom", value);
			}
		}
		#endregion

		#region po
		public /*pid*/ string EmplCodeTo
		{
			get
			{
				return GetRawValue<string>("plEmplCodeTo");
			}
			set
			{
				SetRawValueString("plEmplCodeTo", "EmplCodeTo", value);
			}
		}
		#endregion

		#region rules
		#region null/not null
		private bool CheckNull_ID()
		{
			return ID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_Year()
		{
			return Year.HasValue;
		}
		#endregion

		#region null/not null
		private bool CheckNull_UserID()
		{
			return UserID != null;
		}
		#endregion

		#region null/not null
		private bool CheckNull_WrpsID()
		{
			return WrpsID != null;
		}
		#endregion

		#region size greater than 250
		/// <summary>
		/// A null value counts as within the limit. A 250-character string passes and a
		/// 251-character one fails.
		/// </summary>
		private bool CheckSize_EmplCodes()
		{
			return EmplCodes == null || EmplCodes.Length <= 250;
		}
		#endregion

		#region size greater than 50
		private bool CheckSize_EmplCodeFrom()
		{
			return EmplCodeFrom == null || EmplCodeFrom.Length <= 50;
		}
		#endregion

		#region size greater than 50
		private bool CheckSize_EmplCodeTo()
		{
			return EmplCodeTo == null || EmplCodeTo.Length <= 50;
		}
		#endregion

		/// <summary>
		/// Builds on the base list so that inherited rules still apply. Each SimpleRule pairs a
		/// property name and a failure message with a delegate that returns true when the value is
		/// acceptable.
		/// </summary>
		protected override System.Collections.Generic.List<slRule> CreateRules()
		{
			System.Collections.Generic.List<slRule> list = base.CreateRules();
			
			list.Add(new SimpleRule("ID", "ID cannot be null",new SimpleRuleDelegate(CheckNull_ID)));
			list.Add(new SimpleRule("Year", "Year cannot be null",new SimpleRuleDelegate(CheckNull_Year)));
			list.Add(new SimpleRule("UserID", "UserID cannot be null",new SimpleRuleDelegate(CheckNull_UserID)));
			list.Add(new SimpleRule("WrpsID", "Workpost cannot be null",new SimpleRuleDelegate(CheckNull_WrpsID)));
			list.Add(new SimpleRule("EmplCodes", "EmplCodes exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_EmplCodes)));
			list.Add(new SimpleRule("EmplCodeFrom", "EmplCodeFrom exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_EmplCodeFrom)));
			list.Add(new SimpleRule("EmplCodeTo", "EmplCodeTo exceeds the maximum length assigned",new SimpleRuleDelegate(CheckSize_EmplCodeTo)));
			return list;
		}
		#endregion

		/// <summary>
		/// Sets only ID and does not call the base version, so Year, UserID and WrpsID still fail
		/// their null rules until a caller sets them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}
		/// <summary>
		/// Virtual, so a derived class can change how InitDefaultValues builds the ID. This version
		/// returns the string form of slSys.NewGuid().
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

		#endregion
	}

}
