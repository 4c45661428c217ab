namespace Britetor.Data.DataObjects
{
  using System;
	using System.Data;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;
	using Microsoft.CSharp;
	using SLDataObjects = DalreTix.Base.DataObjects;
	using SLDB = DalreTix.Base.DbUtils;
	using SLSys = DalreTix.Base.slSys;
	using SLBaseApp = DalreTix.Base;

	/// <summary>
	/// vlUploadFilesDataObject wraps a row from the vlUploadFiles schema and hence a row from the plUploadFiles
	/// database table.
	/// In this class there are convenient properties created for you, that can be used
	/// to manipulate data from the underlying database table.
	/// Each property has two accessor methods GetRawValue and SetRawValue.
	/// The GetRawValue will return exactly what is stored in the database table.
	/// SetRawValue expects a value that must be storeable inside the database table, no
	/// conversions are performed.
	/// </summary>
	public  class vlUploadFilesDataObject: SLDataObjects.slDataObject
	{
	/// <summary>
	/// Default Constructor
	/// </summary>
	public vlUploadFilesDataObject(System.Data.DataRow row, SLDataObjects.slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}

	/// <summary>
	/// ID of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string ID
	{
		// Reads plID with no conversion, so a row that was never initialised returns null here;
		// InitDefaultValues is what fills it for new rows.
		get { 
			return GetRawValue<string>("plID"); 
		}
		set 
		{ 
			// The second argument is the property name, which the base class presumably uses to
			// report changes; it must stay equal to the name the rule for ID is registered under.
			SetRawValueString("plID", "ID", value); 
		}
	}

	/// <summary>
	/// PerIDs of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string PerIDs
	{
		get { 
			// PerIDs is required and limited to 2000 characters by the rules below, but neither is
			// enforced here; a longer or null value is stored and only fails at validation.
			return GetRawValue<string>("plPerIDs"); 
		}
		set 
		{ 
			SetRawValueString("plPerIDs", "PerIDs", value); 
		}
	}

	/// <summary>
	/// UserName of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string UserName
	{
		get { 
			return GetRawValue<string>("plUserName"); 
		}
		set 
		{ 
			SetRawValueString("plUserName", "UserName", value); 
		}
	}

	/// <summary>
	/// Password of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string Password
	{
		get { 
			return GetRawValue<string>("plPassword"); 
		}
		set 
		{ 
			// Stored exactly as given; the only check applied is the 100 character limit in
			// CheckSize_Password.
			SetRawValueString("plPassword", "Password", value); 
		}
	}

	/// <summary>
	/// FileName of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string FileName
	{
		get { 
			return GetRawValue<string>("plFileName"); 
		}
		set 
		{ 
			SetRawValueString("plFileName", "FileName", value); 
		}
	}

	/// <summary>
	/// Type definition for the property AccountRole
	/// </summary>
	public enum AccountRoleEnum
	{
			/// <summary>Defines an Enum Value of: Accountant</summary>
			Accountant = 1,
			/// <summary>Defines an Enum Value of: LegRepr</summary>
			LegRepr = 2,
			/// <summary>Defines an Enum Value of: Fme</summary>
			Fme = 3,
			/// <summary>Defines an Enum Value of: AccOffice</summary>
			AccOffice = 4,
	}

	/// <summary>
	/// AccountRole. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public vlUploadFilesDataObject.AccountRoleEnum? AccountRole
	{
		get { 
			// The enum type is passed explicitly because the type argument is the nullable form; a
			// null column yields null rather than a default member.
			return GetRawValueEnum<vlUploadFilesDataObject.AccountRoleEnum?>(typeof(vlUploadFilesDataObject.AccountRoleEnum), "plAccountRole"); 
		}
		set 
		{ 
			// Storing a value outside AccountRoleEnum is not rejected by this setter, since C#
			// enums accept any underlying integer.
			SetRawValueNullable<vlUploadFilesDataObject.AccountRoleEnum>("plAccountRole", "AccountRole", value); 
		}
	}

	/// <summary>
	/// AccountTin of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string AccountTin
	{
		get { 
			return GetRawValue<string>("plAccountTin"); 
		}
		set 
		{ 
			SetRawValueString("plAccountTin", "AccountTin", value); 
		}
	}

	/// <summary>
	/// TIN of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string TIN
	{
		get { 
			return GetRawValue<string>("plTIN"); 
		}
		set 
		{ 
			SetRawValueString("plTIN", "TIN", value); 
		}
	}

	/// <summary>
	/// FMYID of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string FMYID
	{
		get { 
			return GetRawValue<string>("plFMYID"); 
		}
		set 
		{ 
			SetRawValueString("plFMYID", "FMYID", value); 
		}
	}

	/// <summary>
	/// Type definition for the property StateType
	/// </summary>
	public enum StateTypeEnum
	{
			/// <summary>Defines an Enum Value of: Initial</summary>
			Initial = 1,
			/// <summary>Defines an Enum Value of: SuppH</summary>
			SuppH = 2,
			/// <summary>Defines an Enum Value of: SalMod</summary>
			SalMod = 3,
	}

	/// <summary>
	/// StateType. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public vlUploadFilesDataObject.StateTypeEnum? StateType
	{
		get { 
			// Same nullable enum pattern as AccountRole: a null column reads back as null, not as
			// Initial.
			return GetRawValueEnum<vlUploadFilesDataObject.StateTypeEnum?>(typeof(vlUploadFilesDataObject.StateTypeEnum), "plStateType"); 
		}
		set 
		{ 
			SetRawValueNullable<vlUploadFilesDataObject.StateTypeEnum>("plStateType", "StateType", value); 
		}
	}

	bool CheckNull_ID()
	{
	   return this.ID != null;
	}

	bool CheckNull_PerIDs()
	{
	   return this.PerIDs != null;
	}

	/// <summary>
	/// Null passes this size check on purpose; nullness is reported separately by CheckNull_PerIDs,
	/// so a null value yields one message, not two.
	/// </summary>
	bool CheckSize_PerIDs()
	{
	   // Length counts UTF-16 characters, so 2000 is a character limit, not a byte limit.
	   if (this.PerIDs != null && this.PerIDs.Length > 2000)
			return false;
		return true;
	}

	bool CheckSize_UserName()
	{
	   if (this.UserName != null && this.UserName.Length > 100)
			return false;
		return true;
	}

	bool CheckSize_Password()
	{
	   if (this.Password != null && this.Password.Length > 100)
			return false;
		return true;
	}

	bool CheckSize_FileName()
	{
	   // FileName allows up to 255 characters; exactly 255 passes and 256 fails.
	   if (this.FileName != null && this.FileName.Length > 255)
			return false;
		return true;
	}

	bool CheckSize_AccountTin()
	{
	   // AccountTin and TIN share the 20 character limit; change both if the column widths change.
	   if (this.AccountTin != null && this.AccountTin.Length > 20)
			return false;
		return true;
	}

	bool CheckSize_TIN()
	{
	   if (this.TIN != null && this.TIN.Length > 20)
			return false;
		return true;
	}

	/// <summary>
	/// Create the custom rules for this dataobject.
	/// Override this function, call base first then
	/// add your rule(s) to the rules collection
	/// </summary>
	protected override List<SLDataObjects.slRule> CreateRules()
	{
		// The base rules are collected first so that the rules added here extend them rather than
		// replace them.
		List<SLDataObjects.slRule> rules = base.CreateRules();

		// Each rule pairs a property name with a delegate that returns false on failure; the
		// message text is what is reported when the delegate returns false.
		rules.Add(new SLDataObjects.SimpleRule("ID",
		"ID cannot be null",
		 new SLDataObjects.SimpleRuleDelegate(CheckNull_ID)));
		rules.Add(new SLDataObjects.SimpleRule("PerIDs",
		"PerIDs cannot be null",
		 new SLDataObjects.SimpleRuleDelegate(CheckNull_PerIDs)));
		rules.Add(new SLDataObjects.SimpleRule("PerIDs",
		"PerIDs exceeds the maximum length assigned",
		 new SLDataObjects.SimpleRuleDelegate(CheckSize_PerIDs)));
		rules.Add(new SLDataObjects.SimpleRule("UserName",
		"UserName exceeds the maximum length assigned",
		 new SLDataObjects.SimpleRuleDelegate(CheckSize_UserName)));
		rules.Add(new SLDataObjects.SimpleRule("Password",
		"Password exceeds the maximum length assigned",
		 new SLDataObjects.SimpleRuleDelegate(CheckSize_Password)));
		rules.Add(new SLDataObjects.SimpleRule("FileName",
		"FileName exceeds the maximum length assigned",
		 new SLDataObjects.SimpleRuleDelegate(CheckSize_FileName)));
		rules.Add(new SLDataObjects.SimpleRule("AccountTin",
		"AccountTin exceeds the maximum length assigned",
		 new SLDataObjects.SimpleRuleDelegate(CheckSize_AccountTin)));
		rules.Add(new SLDataObjects.SimpleRule("TIN",
		"TIN exceeds the maximum length assigned",
		 new SLDataObjects.SimpleRuleDelegate(CheckSize_TIN)));
		return rules;
	}

	/// <summary>
	/// Sets the properties to theyre default value as defined for them in the data structure
	/// </summary>
	public override void InitDefaultValues()
	{
		// Only ID gets a default; every other column, including the required PerIDs, starts null
		// and must be set before validation passes.
		ID = NewGuid();
	}

	/// <summary>
	/// Virtual so a derived type can supply its own identifiers; the result is stored as text in
	/// plID.
	/// </summary>
	public virtual string NewGuid()
	{
		return SLSys.NewGuid().ToString();
	}
	}
}

namespace Britetor.Data.DataObjects
{
  using System;
	using System.Data;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;
	using Microsoft.CSharp;
	using SLDataObjects = DalreTix.Base.DataObjects;
	using SLDB = DalreTix.Base.DbUtils;
	using SLSys = DalreTix.Base.slSys;
	using SLBaseApp = DalreTix.Base;

	/// <summary>
	/// vlWageLevelsDataObject wraps a row from the vlWageLevels schema and hence a row from the plWageLevels
	/// database table.
	/// In this class there are convenient properties created for you, that can be used
	/// to manipulate data from the underlying database table.
	/// Each property has two accessor methods GetRawValue and SetRawValue.
	/// The GetRawValue will return exactly what is stored in the database table.
	/// SetRawValue expects a value that must be storeable inside the database table, no
	/// conversions are performed.
	/// </summary>
	public  class vlWageLevelsDataObject: SLDataObjects.slDataObject
	{
	/// <summary>
	/// Default Constructor
	/// </summary>
	public vlWageLevelsDataObject(System.Data.DataRow row, SLDataObjects.slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}

	/// <summary>
	/// ID of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string ID
	{
		get { 
			return GetRawValue<string>("plID"); 
		}
		set 
		{ 
			SetRawValueString("plID", "ID", value); 
		}
	}

	/// <summary>
	/// ParentID of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string ParentID
	{
		get { 
			return GetRawValue<string>("plParentID"); 
		}
		set 
		{ 
			SetRawValueString("plParentID", "ParentID", value); 
		}
	}

	/// <summary>
	/// Code of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string Code
	{
		get { 
			return GetRawValue<string>("plCode"); 
		}
		set 
		{ 
			SetRawValueString("plCode", "Code", value); 
		}
	}

	/// <summary>
	/// Description of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string Description
	{
		get { 
			return GetRawValue<string>("plDescription"); 
		}
		set 
		{ 
			SetRawValueString("plDescription", "Description", value); 
		}
	}

	/// <summary>
	/// Gets or sets the known from. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	/// <value>The known from.</value>
	public DateTime? KnownFrom
	{
		get { 
			return GetRawValue<DateTime?>("plKnownFrom"); 
		}
		set 
		{ 
			SetRawValueNullable<DateTime>("plKnownFrom", "KnownFrom", value); 
		}
	}

	/// <summary>
	/// ID is required by this rule, yet InitDefaultValues below does not assign it, so callers must
	/// set ID themselves on new wage level rows.
	/// </summary>
	bool CheckNull_ID()
	{
	   return this.ID != null;
	}

	bool CheckNull_Code()
	{
	   return this.Code != null;
	}

	bool CheckNull_Description()
	{
	   return this.Description != null;
	}

	/// <summary>
	/// Code is both required and limited to 50 characters; a null value fails only the null rule,
	/// because this check lets null through.
	/// </summary>
	bool CheckSize_Code()
	{
	   if (this.Code != null && this.Code.Length > 50)
			return false;
		return true;
	}

	bool CheckSize_Description()
	{
	   // Description allows up to 250 characters, one fewer than FileName's limit in the upload
	   // record.
	   if (this.Description != null && this.Description.Length > 250)
			return false;
		return true;
	}

	/// <summary>
	/// Create the custom rules for this dataobject.
	/// Override this function, call base first then
	/// add your rule(s) to the rules collection
	/// </summary>
	protected override List<SLDataObjects.slRule> CreateRules()
	{
		List<SLDataObjects.slRule> rules = base.CreateRules();

		rules.Add(new SLDataObjects.SimpleRule("ID",
		"ID cannot be null",
		 new SLDataObjects.SimpleRuleDelegate(CheckNull_ID)));
		rules.Add(new SLDataObjects.SimpleRule("Code",
		"Code cannot be null",
		 new SLDataObjects.SimpleRuleDelegate(CheckNull_Code)));
		rules.Add(new SLDataObjects.SimpleRule("Description",
		"Description cannot be null",
		 new SLDataObjects.SimpleRuleDelegate(CheckNull_Description)));
		rules.Add(new SLDataObjects.SimpleRule("Code",
		"Code exceeds the maximum length assigned",
		 new SLDataObjects.SimpleRuleDelegate(CheckSize_Code)));
		rules.Add(new SLDataObjects.SimpleRule("Description",
		"Description exceeds the maximum length assigned",
		 new SLDataObjects.SimpleRuleDelegate(CheckSize_Description)));
		return rules;
	}

	/// <summary>
	/// Sets the properties to theyre default value as defined for them in the data structure
	/// </summary>
	public override void InitDefaultValues()
	{
	}

	/// <summary>
	/// Not called by InitDefaultValues in this class; it is there for callers that need to create
	/// an ID.
	/// </summary>
	public virtual string NewGuid()
	{
		return SLSys.NewGuid().ToString();
	}
	}
}

namespace Britetor.Data.DataObjects
{
  using System;
	using System.Data;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;
	using Microsoft.CSharp;
	using SLDataObjects = DalreTix.Base.DataObjects;
	using SLDB = DalreTix.Base.DbUtils;
	using SLSys = DalreTix.Base.slSys;
	using SLBaseApp = DalreTix.Base;

	/// <summary>
	/// vxCrmYearlyCalendarDataObject wraps a row from the vxCrmYearlyCalendar schema and hence a row from the britetorCrmYearlyCalendar
	/// database table.
	/// In this class there are convenient properties created for you, that can be used
	/// to manipulate data from the underlying database table.
	/// Each property has two accessor methods GetRawValue and SetRawValue.
	/// The GetRawValue will return exactly what is stored in the database table.
	/// SetRawValue expects a value that must be storeable inside the database table, no
	/// conversions are performed.
	/// </summary>
	public  class vxCrmYearlyCalendarDataObject: SLDataObjects.slDataObject
	{
	/// <summary>
	/// Default Constructor
	/// </summary>
	public vxCrmYearlyCalendarDataObject(System.Data.DataRow row, SLDataObjects.slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}

	/// <summary>
	/// ID of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public string ID
	{
		get { 
			return GetRawValue<string>("plID"); 
		}
		set 
		{ 
			SetRawValueString("plID", "ID", value); 
		}
	}

	/// <summary>
	/// FullDate of the current instance. This property returns what is stored in 
	/// the database table. It might contain null. 
	/// </summary>
	public DateTime? FullDate
	{
		get { 
			return GetRawValue<DateTime?>("plFullDate"); 
		}
		set 
		{ 
			SetRawValueNullable<DateTime>("plFullDate", "FullDate", value); 
		}
	}

	/// <summary>
	/// Gets or sets the is holiday.
	/// </summary>
	/// <value>The is holiday.</value>
	public short? PlIsHoliday
	{
		get { 
			return GetRawValue<short?>("plPlIsHoliday"); 
		}
		set 
		{ 
			SetRawValueNullable<short>("plPlIsHoliday", "PlIsHoliday", value); 
		}
	}

	bool CheckNull_ID()
	{
	   return this.ID != null;
	}

	bool CheckNull_FullDate()
	{
	   // A DateTime? is checked with HasValue; no range check exists, so DateTime.MinValue passes.
	   return this.FullDate.HasValue;
	}

	/// <summary>
	/// The short? value widens to int? without loss, so the null test gives the same result as
	/// testing PlIsHoliday directly.
	/// </summary>
	bool CheckNull_PlIsHoliday()
	{
	   int? value = PlIsHoliday;
	   if (value == null)
	      return false;
		return true;
	}

	/// <summary>
	/// Create the custom rules for this dataobject.
	/// Override this function, call base first then
	/// add your rule(s) to the rules collection
	/// </summary>
	protected override List<SLDataObjects.slRule> CreateRules()
	{
		List<SLDataObjects.slRule> rules = base.CreateRules();

		rules.Add(new SLDataObjects.SimpleRule("ID",
		"ID cannot be null",
		 new SLDataObjects.SimpleRuleDelegate(CheckNull_ID)));
		rules.Add(new SLDataObjects.SimpleRule("FullDate",
		"FullDate cannot be null",
		 new SLDataObjects.SimpleRuleDelegate(CheckNull_FullDate)));
		// The message says "Is payroll holiday" while the property is PlIsHoliday; the property
		// name, not the message, links the rule to the field.
		rules.Add(new SLDataObjects.SimpleRule("PlIsHoliday",
		"Is payroll holiday cannot be null",
		 new SLDataObjects.SimpleRuleDelegate(CheckNull_PlIsHoliday)));
		return rules;
	}

	/// <summary>
	/// Sets the properties to theyre default value as defined for them in the data structure
	/// </summary>
	public override void InitDefaultValues()
	{
	}

	/// <summary>
	/// As with wage levels, no default ID is set for calendar rows, so callers must supply one.
	/// </summary>
	public virtual string NewGuid()
	{
		return SLSys.NewGuid().ToString();
	}
	}
}
