/*
 * Wraps one DataRow as an association record with a SpicID, a source and a destination CcncID, a
 * FromDate/ToDate pair of nullable ints and an IsUserDefined flag, each mapped to a "pl"-prefixed
 * column. CreateRules makes all seven fields mandatory through null checks. InitDefaultValues
 * gives a new record a GUID ID and an IsUserDefined of 0.
 */
namespace Britetor.Data.DataObjects
{
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	public class plCcncSpecialAssocDataObject : slDataObject
	{
		public plCcncSpecialAssocDataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{}

		#region Public and Protected Properties

		public string ID
		{
		    get
		    {
		        return GetRawValue<string>("plID");
		    }set
		    {
		        SetRawValueString("plID", "ID", value);
		    }
		}
		public string SpicID
		{
		    get
		    {
		        return GetRawValue<string>("plSpicID");
		    }set
		    {
		        SetRawValueString("plSpicID", "SpicID", value);
		    }
		}
		public string CcncIDDest
		{
		    get
		    {
		        return GetRawValue<string>("plCcncIDDest");
		    }set
		    {
		        SetRawValueString("plCcncIDDest", "CcncIDDest", value);
		    }
		}
		public string CcncIDSource
		{
		    get
		    {
		        return GetRawValue<string>("plCcncIDSource");
		    }set
		    {
		        SetRawValueString("plCcncIDSource", "CcncIDSource", value);
		    }
		}
		/// <summary>
		/// Typed int? rather than DateTime and written with SetRawValueNullable&lt;int&gt;. The
		/// property type lets null through, and the FromDate null rule is what reports it.
		/// </summary>
		public int? FromDate
		{
		    get
		    {
		        return GetRawValue<int?>("plFromDate");
		    }set
		    {
		        SetRawValueNullable<int>("plFromDate", "FromDate", value);
		    }
		}
		public int? ToDate
		{
		    get
		    {
		        return GetRawValue<int?>("plToDate");
		    }set
		    {
		        SetRawValueNullable<int>("plToDate", "ToDate", value);
		    }
		}
		/// <summary>
		/// Kept as short? and written with SetRawValueNullable&lt;short&gt;. InitDefaultValues sets
		/// it to 0, which satisfies its null rule.
		/// </summary>
		public short? IsUserDefined
		{
		    get
		    {
		        return GetRawValue<short?>("plIsUserDefined");
		    }set
		    {
		        SetRawValueNullable<short>("plIsUserDefined", "IsUserDefined", value);
		    }
		}
		#endregion

		#region Check Methods

		private bool CheckNull_ID()
		{
			if ( ID == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_SpicID()
		{
			if ( SpicID == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_CcncIDDest()
		{
			if ( CcncIDDest == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_CcncIDSource()
		{
			if ( CcncIDSource == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_FromDate()
		{
			if ( FromDate == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_ToDate()
		{
			if ( ToDate == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_IsUserDefined()
		{
			if ( IsUserDefined == null )
			{ return false; }
			return true;
		}

		#endregion

		protected override List<slRule> CreateRules()
		{
			// No length or range rules are added, and nothing compares FromDate with ToDate, so
			// any pair of non-null dates passes.
			List<slRule> ret =	base.CreateRules();
			ret.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("SpicID", "Special insurance case cannot be null", CheckNull_SpicID));
			ret.Add(new SimpleRule("CcncIDDest", "Destination coverage code number cannot be null", CheckNull_CcncIDDest));
			ret.Add(new SimpleRule("CcncIDSource", "Source coverage code number cannot be null", CheckNull_CcncIDSource));
			ret.Add(new SimpleRule("FromDate", "From date cannot be null", CheckNull_FromDate));
			ret.Add(new SimpleRule("ToDate", "To date cannot be null", CheckNull_ToDate));
			ret.Add(new SimpleRule("IsUserDefined", "User defined cannot be null", CheckNull_IsUserDefined));
			return ret;
		}

		#region Create Methods

		/// <summary>
		/// IsUserDefined is defaulted so a new record passes its null rule. SpicID, both CcncIDs
		/// and both dates get no default.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			IsUserDefined = 0;
		}

		#endregion

		public  virtual string  NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
