/*
 * Wraps one DataRow as a machine record: code, description and revision number, plus the
 * connection values MachineIP, Port, UserName and Password. Every field is a string except RevNum.
 * Rules require ID, Code, Description and RevNum and put length limits on six string fields. The
 * four connection fields have no null rule and may stay empty. InitDefaultValues gives a new
 * record a GUID ID and a RevNum of 1.
 */
namespace Britetor.Data.DataObjects
{
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	public class plClockMachinesDataObject : slDataObject
	{
		public plClockMachinesDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		public string MachineIP
		{
		    get
		    {
		        return GetRawValue<string>("plMachineIP");
		    }set
		    {
		        SetRawValueString("plMachineIP", "MachineIP", value);
		    }
		}
		/// <summary>
		/// Port is held as a string, so the only check on it is length; numeric text is never
		/// parsed or range-checked in this class.
		/// </summary>
		public string Port
		{
		    get
		    {
		        return GetRawValue<string>("plPort");
		    }set
		    {
		        SetRawValueString("plPort", "Port", value);
		    }
		}
		public string UserName
		{
		    get
		    {
		        return GetRawValue<string>("plUserName");
		    }set
		    {
		        SetRawValueString("plUserName", "UserName", value);
		    }
		}
		public string Password
		{
		    get
		    {
		        return GetRawValue<string>("plPassword");
		    }set
		    {
		        SetRawValueString("plPassword", "Password", value);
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

		private bool CheckNull_Description()
		{
			if ( Description == null )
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
		/// Code is capped at 15 and Description at 255. In each size check a null value passes and
		/// is left to the matching null rule.
		/// </summary>
		private bool CheckSize_Code()
		{
			if ( Code == null )
			{ return true; }
			return !(Code.Length > 15);
		}

		private bool CheckSize_Description()
		{
			if ( Description == null )
			{ return true; }
			return !(Description.Length > 255);
		}

		/// <summary>
		/// The connection limits are MachineIP 50, Port 25, UserName 150 and Password 150
		/// characters. For example, a 151-character user name fails, while null passes because
		/// these four fields have no null rule.
		/// </summary>
		private bool CheckSize_MachineIP()
		{
			if ( MachineIP == null )
			{ return true; }
			return !(MachineIP.Length > 50);
		}

		private bool CheckSize_Port()
		{
			if ( Port == null )
			{ return true; }
			return !(Port.Length > 25);
		}

		private bool CheckSize_UserName()
		{
			if ( UserName == null )
			{ return true; }
			return !(UserName.Length > 150);
		}

		private bool CheckSize_Password()
		{
			if ( Password == null )
			{ return true; }
			return !(Password.Length > 150);
		}

		#endregion

		protected override List<slRule> CreateRules()
		{
			// Four null rules are added before six length rules. Code and Description carry one of
			// each, while MachineIP, Port, UserName and Password carry length rules only.
			List<slRule> ret =	base.CreateRules();
			ret.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			ret.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
			ret.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			ret.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			ret.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			ret.Add(new SimpleRule("MachineIP", "MachineIP exceeds the maximum length assigned", CheckSize_MachineIP));
			ret.Add(new SimpleRule("Port", "Port exceeds the maximum length assigned", CheckSize_Port));
			ret.Add(new SimpleRule("UserName", "UserName exceeds the maximum length assigned", CheckSize_UserName));
			ret.Add(new SimpleRule("Password", "Password exceeds the maximum length assigned", CheckSize_Password));
			return ret;
		}

		#region Create Methods

		/// <summary>
		/// Only ID and RevNum are set; the connection fields stay as the row holds them.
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
