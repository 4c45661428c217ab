/*
 * Wraps one DataRow as a record that links a CadeID to a LedeID under its own ID. All three
 * strings are read and written through the base class under "pl"-prefixed column names. The only
 * rules are that none of the three may be null, and InitDefaultValues supplies the ID from
 * NewGuid.
 */
namespace Britetor.Data.DataObjects
{
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	public class plCatLevelsDataObject : slDataObject
	{
		public plCatLevelsDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		public string CadeID
		{
		    get
		    {
		        return GetRawValue<string>("plCadeID");
		    }set
		    {
		        SetRawValueString("plCadeID", "CadeID", value);
		    }
		}
		public string LedeID
		{
		    get
		    {
		        return GetRawValue<string>("plLedeID");
		    }set
		    {
		        SetRawValueString("plLedeID", "LedeID", value);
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

		private bool CheckNull_CadeID()
		{
			if ( CadeID == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_LedeID()
		{
			if ( LedeID == null )
			{ return false; }
			return true;
		}

		#endregion

		protected override List<slRule> CreateRules()
		{
			// All three rules are null checks; no length limits are enforced on these IDs.
			List<slRule> ret =	base.CreateRules();
			ret.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("CadeID", "Public sector categories  ID cannot be null", CheckNull_CadeID));
			ret.Add(new SimpleRule("LedeID", "Wage levels  ID cannot be null", CheckNull_LedeID));
			return ret;
		}

		#region Create Methods

		/// <summary>
		/// Only ID is filled here, so the caller must still set CadeID and LedeID unless the row
		/// already holds them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}

		#endregion

		public  virtual string  NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
