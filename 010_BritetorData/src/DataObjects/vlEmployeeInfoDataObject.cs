/*
 * Wraps one DataRow as a typed object whose properties expose employee, company, site and category
 * columns through the slDataObject base. Most columns are strings, and HireDate and RetireDate are
 * nullable DateTime values. CreateRules attaches thirteen null checks and eight length limits,
 * which the base can run against the current values. InitDefaultValues fills ID with a fresh GUID
 * string, obtained through the overridable NewGuid. The object keeps no fields of its own, so all
 * state lives in the wrapped row and context.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base.DataObjects;

using DalreTix.Base;

namespace Britetor.Data.DataObjects
{
	public class vlEmployeeInfoDataObject: slDataObject
	{
		
		/// <summary>
		/// Hands the row and context unchanged to slDataObject; every property reads and writes
		/// through them.
		/// </summary>
		public vlEmployeeInfoDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row,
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
				// Each getter reads the "pl"-prefixed column, while each setter also passes the
				// bare property name, so both strings must change together on a rename.
				return GetRawValue<string>("plID");
			}
			set
			{
				SetRawValueString("plID","ID", value);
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
		/// CompanyCode - Non nullable column
		/// </summary>
		public string CompanyCode
		{
			get
			{
				return GetRawValue<string>("plCompanyCode");
			}
			set
			{
				SetRawValueString("plCompanyCode","CompanyCode", value);
			}
		}
		
		/// <summary>
		/// CompanyTitle - Non nullable column
		/// </summary>
		public string CompanyTitle
		{
			get
			{
				return GetRawValue<string>("plCompanyTitle");
			}
			set
			{
				SetRawValueString("plCompanyTitle","CompanyTitle", value);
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
		/// ElemID - Nullable column
		/// </summary>
		public string ElemID
		{
			get
			{
				// ElemID gets no rule in CreateRules, so null or any length passes validation.
				return GetRawValue<string>("plElemID");
			}
			set
			{
				SetRawValueString("plElemID","ElemID", value);
			}
		}
		
		/// <summary>
		/// EmcaCode - Non nullable column
		/// </summary>
		public string EmcaCode
		{
			get
			{
				return GetRawValue<string>("plEmcaCode");
			}
			set
			{
				SetRawValueString("plEmcaCode","EmcaCode", value);
			}
		}
		
		/// <summary>
		/// EmcaID - Non nullable column
		/// </summary>
		public string EmcaID
		{
			get
			{
				return GetRawValue<string>("plEmcaID");
			}
			set
			{
				SetRawValueString("plEmcaID","EmcaID", value);
			}
		}
		
		/// <summary>
		/// EmcaName - Non nullable column
		/// </summary>
		public string EmcaName
		{
			get
			{
				return GetRawValue<string>("plEmcaName");
			}
			set
			{
				SetRawValueString("plEmcaName","EmcaName", value);
			}
		}
		
		/// <summary>
		/// EmplID - Non nullable column
		/// </summary>
		public string EmplID
		{
			get
			{
				return GetRawValue<string>("plEmplID");
			}
			set
			{
				SetRawValueString("plEmplID","EmplID", value);
			}
		}
		
		/// <summary>
		/// FatherName - Nullable column
		/// </summary>
		public string FatherName
		{
			get
			{
				return GetRawValue<string>("plFatherName");
			}
			set
			{
				SetRawValueString("plFatherName","FatherName", value);
			}
		}
		
		/// <summary>
		/// HireDate - Non nullable column
		/// </summary>
		public DateTime? HireDate
		{
			get
			{
				// Typed DateTime? even though the column is marked non-nullable, so assigning null
				// is accepted here and is reported only when CheckNull_HireDate runs. The setter
				// goes through SetRawValueNullable<DateTime> rather than the string setter.
				return GetRawValue<DateTime?>("plHireDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plHireDate","HireDate", value);;
			}
		}
		
		/// <summary>
		/// Name - Non nullable column
		/// </summary>
		public string Name
		{
			get
			{
				return GetRawValue<string>("plName");
			}
			set
			{
				SetRawValueString("plName","Name", value);
			}
		}
		
		/// <summary>
		/// PersID - Non nullable column
		/// </summary>
		public string PersID
		{
			get
			{
				return GetRawValue<string>("plPersID");
			}
			set
			{
				SetRawValueString("plPersID","PersID", value);
			}
		}
		
		/// <summary>
		/// RegistrationNumber - Nullable column
		/// </summary>
		public string RegistrationNumber
		{
			get
			{
				return GetRawValue<string>("plRegistrationNumber");
			}
			set
			{
				SetRawValueString("plRegistrationNumber","RegistrationNumber", value);
			}
		}
		
		/// <summary>
		/// RetireDate - Nullable column
		/// </summary>
		public DateTime? RetireDate
		{
			get
			{
				// RetireDate has no rule, so null, meaning no retirement date, always passes
				// validation.
				return GetRawValue<DateTime?>("plRetireDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plRetireDate","RetireDate", value);;
			}
		}
		
		/// <summary>
		/// Surname - Non nullable column
		/// </summary>
		public string Surname
		{
			get
			{
				return GetRawValue<string>("plSurname");
			}
			set
			{
				SetRawValueString("plSurname","Surname", value);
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
		
		private bool CheckNull_CmpsID()
		{
			return CmpsID != null;
		}
		
		private bool CheckNull_CompanyCode()
		{
			return CompanyCode != null;
		}
		
		private bool CheckNull_CompanyTitle()
		{
			return CompanyTitle != null;
		}
		
		private bool CheckNull_CompID()
		{
			return CompID != null;
		}
		
		private bool CheckNull_EmcaCode()
		{
			return EmcaCode != null;
		}
		
		private bool CheckNull_EmcaID()
		{
			return EmcaID != null;
		}
		
		private bool CheckNull_EmcaName()
		{
			return EmcaName != null;
		}
		
		private bool CheckNull_EmplID()
		{
			return EmplID != null;
		}
		
		private bool CheckNull_HireDate()
		{
			// Comparing the DateTime? with null tests whether a date is set: any date passes, and
			// only an unset value fails.
			return HireDate != null;
		}
		
		private bool CheckNull_Name()
		{
			return Name != null;
		}
		
		private bool CheckNull_PersID()
		{
			return PersID != null;
		}
		
		private bool CheckNull_Surname()
		{
			return Surname != null;
		}
		
		/// <summary>
		/// Returns true for null so a missing value is left to CheckNull_CompanyCode. A null
		/// CompanyCode therefore fails one rule, not two. A 50-character code passes and a
		/// 51-character code fails.
		/// </summary>
		private bool CheckSize_CompanyCode()
		{
			if ( CompanyCode == null ) return true;
			return CompanyCode.Length <= 50;
		}
		
		private bool CheckSize_CompanyTitle()
		{
			if ( CompanyTitle == null ) return true;
			// CompanyTitle and EmcaName allow up to 100 characters, while the codes, Name, Surname
			// and FatherName allow 50.
			return CompanyTitle.Length <= 100;
		}
		
		private bool CheckSize_EmcaCode()
		{
			if ( EmcaCode == null ) return true;
			return EmcaCode.Length <= 50;
		}
		
		private bool CheckSize_EmcaName()
		{
			if ( EmcaName == null ) return true;
			return EmcaName.Length <= 100;
		}
		
		/// <summary>
		/// FatherName is nullable with no null rule, so this length check is its only constraint.
		/// </summary>
		private bool CheckSize_FatherName()
		{
			if ( FatherName == null ) return true;
			return FatherName.Length <= 50;
		}
		
		private bool CheckSize_Name()
		{
			if ( Name == null ) return true;
			return Name.Length <= 50;
		}
		
		/// <summary>
		/// RegistrationNumber has the tightest limit, 20 characters, and like FatherName it has no
		/// null rule.
		/// </summary>
		private bool CheckSize_RegistrationNumber()
		{
			if ( RegistrationNumber == null ) return true;
			return RegistrationNumber.Length <= 20;
		}
		
		private bool CheckSize_Surname()
		{
			if ( Surname == null ) return true;
			return Surname.Length <= 50;
		}
		
		/// <summary>
		/// Appends to the base class's rule list so inherited rules stay in force. All null rules
		/// are added first, then all length rules, so a property such as Name can hold two entries
		/// under the same key. ID, CmpsID, CompID, EmcaID, EmplID, PersID and HireDate get only a
		/// null rule.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rls = base.CreateRules();
			
			
			
			rls.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rls.Add(new SimpleRule("CmpsID", "Company site cannot be null", new SimpleRuleDelegate(CheckNull_CmpsID)));
			rls.Add(new SimpleRule("CompanyCode", "Company code cannot be null", new SimpleRuleDelegate(CheckNull_CompanyCode)));
			rls.Add(new SimpleRule("CompanyTitle", "Company title cannot be null", new SimpleRuleDelegate(CheckNull_CompanyTitle)));
			rls.Add(new SimpleRule("CompID", "Company ID cannot be null", new SimpleRuleDelegate(CheckNull_CompID)));
			rls.Add(new SimpleRule("EmcaCode", "Employee category code cannot be null", new SimpleRuleDelegate(CheckNull_EmcaCode)));
			rls.Add(new SimpleRule("EmcaID", "Employee category cannot be null", new SimpleRuleDelegate(CheckNull_EmcaID)));
			rls.Add(new SimpleRule("EmcaName", "Employee category name cannot be null", new SimpleRuleDelegate(CheckNull_EmcaName)));
			rls.Add(new SimpleRule("EmplID", "Employee cannot be null", new SimpleRuleDelegate(CheckNull_EmplID)));
			rls.Add(new SimpleRule("HireDate", "Hire date cannot be null", new SimpleRuleDelegate(CheckNull_HireDate)));
			rls.Add(new SimpleRule("Name", "Name cannot be null", new SimpleRuleDelegate(CheckNull_Name)));
			rls.Add(new SimpleRule("PersID", "Person cannot be null", new SimpleRuleDelegate(CheckNull_PersID)));
			rls.Add(new SimpleRule("Surname", "Surname cannot be null", new SimpleRuleDelegate(CheckNull_Surname)));
			rls.Add(new SimpleRule("CompanyCode", "CompanyCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CompanyCode)));
			rls.Add(new SimpleRule("CompanyTitle", "CompanyTitle exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CompanyTitle)));
			rls.Add(new SimpleRule("EmcaCode", "EmcaCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmcaCode)));
			rls.Add(new SimpleRule("EmcaName", "EmcaName exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_EmcaName)));
			rls.Add(new SimpleRule("FatherName", "FatherName exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_FatherName)));
			rls.Add(new SimpleRule("Name", "Name exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Name)));
			rls.Add(new SimpleRule("RegistrationNumber", "RegistrationNumber exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_RegistrationNumber)));
			rls.Add(new SimpleRule("Surname", "Surname exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Surname)));

			return rls;
		}
		#endregion
		
		#region Defaults
		/// <summary>
		/// Gives the object a new key by assigning ID from NewGuid. It sets no other column, so
		/// HireDate and the other required columns still need values before the null rules pass.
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
