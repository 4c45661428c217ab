/*
 * Wraps one DataRow as a typed object whose thirteen string properties read and write columns
 * through the slDataObject base. CreateRules attaches null checks to five columns and length
 * limits to five others, which the base can run against the current values. InitDefaultValues
 * fills ID with a fresh GUID string, obtained through the overridable NewGuid. The object keeps no
 * fields of its own, so every value lives in the wrapped row and context.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base.DataObjects;

using DalreTix.Base;

namespace Britetor.Data.DataObjects
{
	public class vlChangeWaKiParamsDataObject: slDataObject
	{
		
		/// <summary>
		/// Hands the row and context unchanged to slDataObject; every property below reads and
		/// writes through them.
		/// </summary>
		public vlChangeWaKiParamsDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row,
		dataObjectContext)
		{
		}
		
		#region Table columns
		/// <summary>
		/// ID - Non nullable column
		/// </summary>
		public string ID
		{
			get
			{
				// Each getter reads the "pl"-prefixed column, while each setter passes that column
				// name together with the bare property name, so both strings must be kept in step
				// when a column or property is renamed.
				return GetRawValue<string>("plID");
			}
			set
			{
				SetRawValueString("plID","ID", value);
			}
		}
		
		/// <summary>
		/// CompID - Non nullable column
		/// </summary>
		public string CompID
		{
			get
			{
				return GetRawValue<string>("plCompID");
			}
			set
			{
				SetRawValueString("plCompID","CompID", value);
			}
		}
		
		/// <summary>
		/// CmpsID - Non nullable column
		/// </summary>
		public string CmpsID
		{
			get
			{
				return GetRawValue<string>("plCmpsID");
			}
			set
			{
				SetRawValueString("plCmpsID","CmpsID", value);
			}
		}
		
		/// <summary>
		/// HAPDID - Nullable column
		/// </summary>
		public string HAPDID
		{
			get
			{
				// HAPDID, WakiFrom and WakiTo get no rule in CreateRules, so null or any length
				// passes validation for them.
				return GetRawValue<string>("plHAPDID");
			}
			set
			{
				SetRawValueString("plHAPDID","HAPDID", value);
			}
		}
		
		/// <summary>
		/// EmplFrom - Nullable column
		/// </summary>
		public string EmplFrom
		{
			get
			{
				return GetRawValue<string>("plEmplFrom");
			}
			set
			{
				SetRawValueString("plEmplFrom","EmplFrom", value);
			}
		}
		
		/// <summary>
		/// EmplTo - Nullable column
		/// </summary>
		public string EmplTo
		{
			get
			{
				return GetRawValue<string>("plEmplTo");
			}
			set
			{
				SetRawValueString("plEmplTo","EmplTo", value);
			}
		}
		
		/// <summary>
		/// EmplMask - Nullable column
		/// </summary>
		public string EmplMask
		{
			get
			{
				return GetRawValue<string>("plEmplMask");
			}
			set
			{
				SetRawValueString("plEmplMask","EmplMask", value);
			}
		}
		
		/// <summary>
		/// Month - Nullable column
		/// </summary>
		public string Month
		{
			get
			{
				return GetRawValue<string>("plMonth");
			}
			set
			{
				SetRawValueString("plMonth","Month", value);
			}
		}
		
		/// <summary>
		/// Year - Nullable column
		/// </summary>
		public string Year
		{
			get
			{
				return GetRawValue<string>("plYear");
			}
			set
			{
				SetRawValueString("plYear","Year", value);
			}
		}
		
		/// <summary>
		/// WakiFrom - Nullable column
		/// </summary>
		public string WakiFrom
		{
			get
			{
				return GetRawValue<string>("plWakiFrom");
			}
			set
			{
				SetRawValueString("plWakiFrom","WakiFrom", value);
			}
		}
		
		/// <summary>
		/// WakiTo - Nullable column
		/// </summary>
		public string WakiTo
		{
			get
			{
				return GetRawValue<string>("plWakiTo");
			}
			set
			{
				SetRawValueString("plWakiTo","WakiTo", value);
			}
		}
		
		/// <summary>
		/// UserID - Non nullable column
		/// </summary>
		public string UserID
		{
			get
			{
				return GetRawValue<string>("plUserID");
			}
			set
			{
				SetRawValueString("plUserID","UserID", value);
			}
		}
		
		/// <summary>
		/// WrkpID - Non nullable column
		/// </summary>
		public string WrkpID
		{
			get
			{
				return GetRawValue<string>("plWrkpID");
			}
			set
			{
				SetRawValueString("plWrkpID","WrkpID", value);
			}
		}

		#endregion
		
		#region Rules
		
		/// <summary>
		/// Each CheckNull_ method returns true when the value is present; CreateRules pairs it with
		/// a "cannot be null" message, so false marks a failure.
		/// </summary>
		private bool CheckNull_ID()
		{
			return ID != null;
		}
		
		private bool CheckNull_CompID()
		{
			return CompID != null;
		}
		
		private bool CheckNull_CmpsID()
		{
			return CmpsID != null;
		}
		
		private bool CheckNull_UserID()
		{
			return UserID != null;
		}
		
		private bool CheckNull_WrkpID()
		{
			return WrkpID != null;
		}
		
		/// <summary>
		/// A null value returns true here, so these nullable columns accept a missing value and
		/// only a present one is measured: 50 characters pass, 51 fail.
		/// </summary>
		private bool CheckSize_EmplFrom()
		{
			if ( EmplFrom == null ) return true;
			return EmplFrom.Length <= 50;
		}
		
		private bool CheckSize_EmplTo()
		{
			if ( EmplTo == null ) return true;
			return EmplTo.Length <= 50;
		}
		
		private bool CheckSize_EmplMask()
		{
			if ( EmplMask == null ) return true;
			return EmplMask.Length <= 2000;
		}
		
		/// <summary>
		/// Month allows at most 2 characters, so "12" passes and "123" fails; Year below allows at
		/// most 4.
		/// </summary>
		private bool CheckSize_Month()
		{
			if ( Month == null ) return true;
			return Month.Length <= 2;
		}
		
		private bool CheckSize_Year()
		{
			if ( Year == null ) return true;
			return Year.Length <= 4;
		}
		
		/// <summary>
		/// Starts from the base class's rule list so inherited rules stay in force, then appends
		/// one rule per check, keyed by property name. ID, CompID, CmpsID, UserID and WrkpID get
		/// only a null rule and no length limit.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rls = base.CreateRules();
			
			
			
			rls.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rls.Add(new SimpleRule("CompID", "Company cannot be null", new SimpleRuleDelegate(CheckNull_CompID)));
			rls.Add(new SimpleRule("CmpsID", "Company site cannot be null", new SimpleRuleDelegate(CheckNull_CmpsID)));
			rls.Add(new SimpleRule("UserID", "User cannot be null", new SimpleRuleDelegate(CheckNull_UserID)));
			rls.Add(new SimpleRule("WrkpID", "Workpost cannot be null", new SimpleRuleDelegate(CheckNull_WrkpID)));
			rls.Add(new SimpleRule("EmplFrom", "EmplFrom exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmplFrom)));
			rls.Add(new SimpleRule("EmplTo", "EmplTo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmplTo)));
			rls.Add(new SimpleRule("EmplMask", "EmplMask exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmplMask)));
			rls.Add(new SimpleRule("Month", "Month exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Month)));
			rls.Add(new SimpleRule("Year", "Year exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Year)));

			return rls;
		}
		#endregion
		
		#region Defaults
		/// <summary>
		/// Gives the object a new key by assigning ID from NewGuid. It touches no other column.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}
		
		/// <summary>
		/// Virtual so a subclass can supply a different ID string; the default converts the value
		/// from slSys.NewGuid() with ToString.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
		#endregion
	}
}
