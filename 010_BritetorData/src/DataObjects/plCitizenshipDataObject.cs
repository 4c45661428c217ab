/*
 * Wraps one DataRow as a coded entry with ID, Code, Description and a RevNum counter, each stored
 * under a "pl"-prefixed column. Rules require ID, Code and RevNum, and cap Code at 15 and
 * Description at 100 characters. InitDefaultValues sets a GUID ID and a RevNum of 1.
 */
namespace Britetor.Data.DataObjects
{
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	public class plCitizenshipDataObject : slDataObject
	{
		public plCitizenshipDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		public int? RevNum
		{
		    get
		    {
		        return GetRawValue<int?>("plRevNum");
		    }set
		    {
		        SetRawValueNullable<int>("plRevNum", "RevNum", value);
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

		private bool CheckNull_Code()
		{
			if ( Code == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_RevNum()
		{
			if ( RevNum == null )
			{ return false; }
			return true;
		}

		/// <summary>
		/// Null passes here and is left to the Code null rule. A 15-character code passes and a
		/// 16-character one fails.
		/// </summary>
		private bool CheckSize_Code()
		{
			if ( Code == null )
			{ return true; }
			return !(Code.Length > 15);
		}

		/// <summary>
		/// Description has no null rule, so it may be null, and this length check treats null as
		/// within the limit of 100.
		/// </summary>
		private bool CheckSize_Description()
		{
			if ( Description == null )
			{ return true; }
			return !(Description.Length > 100);
		}

		#endregion

		protected override List<slRule> CreateRules()
		{
			List<slRule> ret =	base.CreateRules();
			ret.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			ret.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			ret.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			ret.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			return ret;
		}

		#region Create Methods

		/// <summary>
		/// RevNum starts at 1; nothing in this class changes it afterwards.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RevNum = 1;
		}

		#endregion

		public  virtual string  NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
