/*
 * Typed view over one DataRow of filter settings. It holds company and site IDs, a period, person
 * and employee selections given as masks or From/To bounds, PTypes, a SynopticAnalytic value and a
 * PerOrType number. Properties read and write "pl"-prefixed columns through the slDataObject base,
 * and setters also pass the property name used by the rules. CreateRules requires ID, CompID,
 * CompsID and PerOrType and caps string lengths. InitDefaultValues sets ID and PerOrType, so only
 * CompID and CompsID must come from the caller for the null rules to pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlTsmedeFltParamsDataObject  : slDataObject
	{
		public vlTsmedeFltParamsDataObject(DataRow row, slDataObjectContext dataObjectContext):base(row, dataObjectContext)
		{
		}

		public string ID 
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		public string CompID 
		{
			get { return GetRawValue<string>("plCompID"); }
			set { SetRawValueString("plCompID", "CompID", value); }
		}

		public string CompsID 
		{
			get { return GetRawValue<string>("plCompsID"); }
			set { SetRawValueString("plCompsID", "CompsID", value); }
		}

		public string PeriodID 
		{
			get { return GetRawValue<string>("plPeriodID"); }
			set { SetRawValueString("plPeriodID", "PeriodID", value); }
		}

		public string PersonMask 
		{
			get { return GetRawValue<string>("plPersonMask"); }
			set { SetRawValueString("plPersonMask", "PersonMask", value); }
		}

		public string PersonTo 
		{
			get { return GetRawValue<string>("plPersonTo"); }
			set { SetRawValueString("plPersonTo", "PersonTo", value); }
		}

		public string PersonFrom 
		{
			get { return GetRawValue<string>("plPersonFrom"); }
			set { SetRawValueString("plPersonFrom", "PersonFrom", value); }
		}

		public string EmplMask 
		{
			get { return GetRawValue<string>("plEmplMask"); }
			set { SetRawValueString("plEmplMask", "EmplMask", value); }
		}

		public string EmplFrom 
		{
			get { return GetRawValue<string>("plEmplFrom"); }
			set { SetRawValueString("plEmplFrom", "EmplFrom", value); }
		}

		public string EmplTo 
		{
			get { return GetRawValue<string>("plEmplTo"); }
			set { SetRawValueString("plEmplTo", "EmplTo", value); }
		}

		public string PTypes 
		{
			get { return GetRawValue<string>("plPTypes"); }
			set { SetRawValueString("plPTypes", "PTypes", value); }
		}

		public string SynopticAnalytic 
		{
			get { return GetRawValue<string>("plSynopticAnalytic"); }
			set { SetRawValueString("plSynopticAnalytic", "SynopticAnalytic", value); }
		}

		/// <summary>
		/// Nullable in type, but CheckNull_PerOrType rejects null; InitDefaultValues starts it at
		/// 1.
		/// </summary>
		public Nullable<short> PerOrType 
		{
			get { return GetRawValue<Nullable<short>>("plPerOrType"); }
			set { SetRawValueNullable<short>("plPerOrType", "PerOrType", value); }
		}

		#region Simple Rules
		private Boolean CheckNull_ID()
		{
			return ID != null;
		}
		private Boolean CheckNull_CompID()
		{
			return CompID != null;
		}
		private Boolean CheckNull_CompsID()
		{
			return CompsID != null;
		}
		private Boolean CheckNull_PerOrType()
		{
			return PerOrType.HasValue;
		}
		/// <summary>
		/// Null passes every length check, so unset filters are allowed. PersonMask, EmplMask and
		/// PTypes take up to 2000 characters, the From/To values 50, and SynopticAnalytic 10, so an
		/// 11-character SynopticAnalytic fails.
		/// </summary>
		private Boolean CheckSize_PersonMask()
		{
			return PersonMask == null || (PersonMask.Length <= 2000);
		}
		private Boolean CheckSize_PersonTo()
		{
			return PersonTo == null || (PersonTo.Length <= 50);
		}
		private Boolean CheckSize_PersonFrom()
		{
			return PersonFrom == null || (PersonFrom.Length <= 50);
		}
		private Boolean CheckSize_EmplMask()
		{
			return EmplMask == null || (EmplMask.Length <= 2000);
		}
		private Boolean CheckSize_EmplFrom()
		{
			return EmplFrom == null || (EmplFrom.Length <= 50);
		}
		private Boolean CheckSize_EmplTo()
		{
			return EmplTo == null || (EmplTo.Length <= 50);
		}
		private Boolean CheckSize_PTypes()
		{
			return PTypes == null || (PTypes.Length <= 2000);
		}
		private Boolean CheckSize_SynopticAnalytic()
		{
			return SynopticAnalytic == null || (SynopticAnalytic.Length <= 10);
		}
		#endregion

		/// <summary>
		/// Appends to the base rules. PeriodID gets no rule, so null is accepted there, unlike ID,
		/// CompID, CompsID and PerOrType, which each fail when unset.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> ret = base.CreateRules();
			ret.Add(new SimpleRule("ID","ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("CompID","Company cannot be null", CheckNull_CompID));
			ret.Add(new SimpleRule("CompsID","Site cannot be null", CheckNull_CompsID));
			ret.Add(new SimpleRule("PerOrType","PerOrType cannot be null", CheckNull_PerOrType));
			ret.Add(new SimpleRule("PersonMask","PersonMask exceeds the maximum length assigned", CheckSize_PersonMask));
			ret.Add(new SimpleRule("PersonTo","PersonTo exceeds the maximum length assigned", CheckSize_PersonTo));
			ret.Add(new SimpleRule("PersonFrom","PersonFrom exceeds the maximum length assigned", CheckSize_PersonFrom));
			ret.Add(new SimpleRule("EmplMask","EmplMask exceeds the maximum length assigned", CheckSize_EmplMask));
			ret.Add(new SimpleRule("EmplFrom","EmplFrom exceeds the maximum length assigned", CheckSize_EmplFrom));
			ret.Add(new SimpleRule("EmplTo","EmplTo exceeds the maximum length assigned", CheckSize_EmplTo));
			ret.Add(new SimpleRule("PTypes","PTypes exceeds the maximum length assigned", CheckSize_PTypes));
			ret.Add(new SimpleRule("SynopticAnalytic","SynopticAnalytic exceeds the maximum length assigned", CheckSize_SynopticAnalytic));
			return ret;
		}

		/// <summary>
		/// Setting PerOrType to 1 meets its null rule from the start; CompID and CompsID are left
		/// unset and fail until assigned.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			PerOrType = 1;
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
