/*
 * Wraps one DataRow as a typed record whose string fields ID, Description, CadeID and Code are
 * read and written through the base class under the same names prefixed with "pl". CreateRules
 * adds null and length checks on those fields. InitDefaultValues fills ID with a fresh GUID string
 * when a new record is set up.
 */
namespace Britetor.Data.DataObjects
{
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	public class plCatDetDataObject : slDataObject
	{
		public plCatDetDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		public string Description
		{
		    get
		    {
		        return GetRawValue<string>("plDescription");
		    }set
		    {
		        SetRawValueString("plDescription", "Description", value);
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
		public string Code
		{
		    get
		    {
		        return GetRawValue<string>("plCode");
		    }set
		    {
		        SetRawValueString("plCode", "Code", value);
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

		private bool CheckNull_Description()
		{
			if ( Description == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_CadeID()
		{
			if ( CadeID == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_Code()
		{
			if ( Code == null )
			{ return false; }
			return true;
		}

		/// <summary>
		/// A null Description passes here and is reported only by the separate null rule. With the
		/// limit of 255, a 255-character text passes and a 256-character one fails.
		/// </summary>
		private bool CheckSize_Description()
		{
			if ( Description == null )
			{ return true; }
			return !(Description.Length > 255);
		}

		private bool CheckSize_Code()
		{
			if ( Code == null )
			{ return true; }
			return !(Code.Length > 20);
		}

		#endregion

		protected override List<slRule> CreateRules()
		{
			// The base rules come first and these are appended. Description and Code each get two
			// rules, one for null and one for length, under the same property name.
			List<slRule> ret =	base.CreateRules();
			ret.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
			ret.Add(new SimpleRule("CadeID", "Public sector categories  ID cannot be null", CheckNull_CadeID));
			ret.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			ret.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			ret.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			return ret;
		}

		#region Create Methods

		/// <summary>
		/// Only ID gets a default. Unless the row already holds values, the CadeID, Code and
		/// Description null rules fail until those fields are set.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}

		#endregion

		/// <summary>
		/// Virtual, so a derived class can supply a different ID string. The default is the text
		/// form of what slSys.NewGuid returns.
		/// </summary>
		public  virtual string  NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
