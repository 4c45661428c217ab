/*
 * Wraps one DataRow as a programme record with a code, description, StartDate/EndDate, decision,
 * comments, beneficiary count and EmprID, each mapped to a "pl"-prefixed column. The dates are
 * DateTime? values written with SetRawValueNullable<DateTime>, which is why System is imported.
 * Rules require ID, Code, EmprID and RevNum, and cap the length of Code, Description and Decision.
 * InitDefaultValues sets a GUID ID and a RevNum of 1.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	public class plCompProgrammesDataObject : slDataObject
	{
		public plCompProgrammesDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		/// <summary>
		/// StartDate and EndDate are both optional and never compared, so an EndDate earlier than
		/// StartDate passes every rule in this class.
		/// </summary>
		public DateTime? StartDate
		{
		    get
		    {
		        return GetRawValue<DateTime?>("plStartDate");
		    }set
		    {
		        SetRawValueNullable<DateTime>("plStartDate", "StartDate", value);
		    }
		}
		public DateTime? EndDate
		{
		    get
		    {
		        return GetRawValue<DateTime?>("plEndDate");
		    }set
		    {
		        SetRawValueNullable<DateTime>("plEndDate", "EndDate", value);
		    }
		}
		public string Decision
		{
		    get
		    {
		        return GetRawValue<string>("plDecision");
		    }set
		    {
		        SetRawValueString("plDecision", "Decision", value);
		    }
		}
		/// <summary>
		/// Comments has neither a null rule nor a length rule, so any text, including null, passes
		/// validation here.
		/// </summary>
		public string Comments
		{
		    get
		    {
		        return GetRawValue<string>("plComments");
		    }set
		    {
		        SetRawValueString("plComments", "Comments", value);
		    }
		}
		/// <summary>
		/// A nullable count with no rule, so both null and negative values pass.
		/// </summary>
		public int? BeneficiariesNo
		{
		    get
		    {
		        return GetRawValue<int?>("plBeneficiariesNo");
		    }set
		    {
		        SetRawValueNullable<int>("plBeneficiariesNo", "BeneficiariesNo", value);
		    }
		}
		public string EmprID
		{
		    get
		    {
		        return GetRawValue<string>("plEmprID");
		    }set
		    {
		        SetRawValueString("plEmprID", "EmprID", value);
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

		private bool CheckNull_EmprID()
		{
			if ( EmprID == null )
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
		/// The length caps are Code 15, Description 100 and Decision 255. Null passes each check,
		/// and only Code also has a null rule. For example, a 256-character Decision fails while a
		/// null one passes.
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
			return !(Description.Length > 100);
		}

		private bool CheckSize_Decision()
		{
			if ( Decision == null )
			{ return true; }
			return !(Decision.Length > 255);
		}

		#endregion

		protected override List<slRule> CreateRules()
		{
			// Null rules come first, then length rules. EmprID is required even though nothing
			// here gives it a default.
			List<slRule> ret =	base.CreateRules();
			ret.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			ret.Add(new SimpleRule("EmprID", "Employment program cannot be null", CheckNull_EmprID));
			ret.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			ret.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			ret.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			ret.Add(new SimpleRule("Decision", "Decision exceeds the maximum length assigned", CheckSize_Decision));
			return ret;
		}

		#region Create Methods

		/// <summary>
		/// Only ID and RevNum get defaults. Code and EmprID must still be supplied for their null
		/// rules to pass, unless the row already holds them.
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
