/*
 * Wraps one DataRow as a typed record that ties a user role, an application entity and a field
 * definition to a SpecialRight value, with insertion and update audit fields. Properties read and
 * write "pl"-prefixed columns through the slDataObject base. CreateRules requires the key,
 * revision number, the three links, the right and the three insertion fields to be set, while the
 * update fields have no rules. InitDefaultValues sets only a GUID key and RevNum 1, so the other
 * required fields must be assigned before the rules pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Constructor Class plUserPayrollRightDataObject
	/// </summary>

	public class plUserPayrollRightDataObject : slDataObject
	{
		#region Constructor

		/// <summary>
		/// The row and context go straight to slDataObject, which holds the column values used by
		/// every property below.
		/// </summary>
		public plUserPayrollRightDataObject(DataRow row, slDataObjectContext dataObjectContext): base(row, dataObjectContext)
		{
		}

		#endregion

		#region Field Property

		/// <summary>Identity Field</summary>
		public string ID
		{
			get
			{
				return GetRawValue<string>("plID");
			}
			set
			{
				SetRawValueString("plID", "ID", value);
			}
		}

		public int? RevNum
		{
			get
			{
				return GetRawValue<int?>("plRevNum");
			}
			set
			{
				// RevNum starts at 1 from InitDefaultValues; a null value fails its rule in
				// CreateRules.
				SetRawValueNullable<int>("plRevNum", "RevNum", value);
			}
		}

		public string UsrlID
		{
			get
			{
				return GetRawValue<string>("plUsrlID");
			}
			set
			{
				SetRawValueString("plUsrlID", "UsrlID", value);
			}
		}

		public string ApenID
		{
			get
			{
				return GetRawValue<string>("plApenID");
			}
			set
			{
				SetRawValueString("plApenID", "ApenID", value);
			}
		}

		public string FideID
		{
			get
			{
				return GetRawValue<string>("plFideID");
			}
			set
			{
				SetRawValueString("plFideID", "FideID", value);
			}
		}

		public SpecialRightEnum? SpecialRight
		{
			get
			{
				// The non-nullable enum type is passed separately so the base can turn the stored
				// column value into a SpecialRightEnum.
				return GetRawValueEnum<SpecialRightEnum?>(typeof(SpecialRightEnum), "plSpecialRight");
			}
			set
			{
				SetRawValueNullable<SpecialRightEnum>("plSpecialRight", "SpecialRight", value);
			}
		}

		public string InsUserID
		{
			get
			{
				return GetRawValue<string>("plInsUserID");
			}
			set
			{
				SetRawValueString("plInsUserID", "InsUserID", value);
			}
		}

		public string InsWrpsID
		{
			get
			{
				return GetRawValue<string>("plInsWrpsID");
			}
			set
			{
				SetRawValueString("plInsWrpsID", "InsWrpsID", value);
			}
		}

		public DateTime? InsDate
		{
			get
			{
				return GetRawValue<DateTime?>("plInsDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plInsDate", "InsDate", value);
			}
		}

		/// <summary>
		/// None of the three update fields has a rule, so a record passes validation with them left
		/// null.
		/// </summary>
		public string UpdUserID
		{
			get
			{
				return GetRawValue<string>("plUpdUserID");
			}
			set
			{
				SetRawValueString("plUpdUserID", "UpdUserID", value);
			}
		}

		public string UpdWrpsID
		{
			get
			{
				return GetRawValue<string>("plUpdWrpsID");
			}
			set
			{
				SetRawValueString("plUpdWrpsID", "UpdWrpsID", value);
			}
		}

		public DateTime? UpdDate
		{
			get
			{
				return GetRawValue<DateTime?>("plUpdDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plUpdDate", "UpdDate", value);
			}
		}

		#endregion

		/////////////////////////////////////////////////////////////////////
		#region Rule Check Delegates
		/////////////////////////////////////////////////////////////////////

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_RevNum()
		{
			// Value-type fields are checked with HasValue and reference-type ones with != null; in
			// both cases true means the field is set.
			return RevNum.HasValue;
		}

		private bool CheckNull_UsrlID()
		{
			return UsrlID != null;
		}

		private bool CheckNull_ApenID()
		{
			return ApenID != null;
		}

		private bool CheckNull_FideID()
		{
			return FideID != null;
		}

		private bool CheckNull_SpecialRight()
		{
			return SpecialRight != null;
		}

		private bool CheckNull_InsUserID()
		{
			return InsUserID != null;
		}

		private bool CheckNull_InsWrpsID()
		{
			return InsWrpsID != null;
		}

		private bool CheckNull_InsDate()
		{
			return InsDate.HasValue;
		}


		#endregion

		/////////////////////////////////////////////////////////////////////
		#region Rules
		/////////////////////////////////////////////////////////////////////
		protected override List<slRule> CreateRules()
		{
			List<slRule> rlis = base.CreateRules();

			// Base rules come first; each rule below names its property and the message reported
			// when its delegate returns false.
			rlis.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rlis.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			rlis.Add(new SimpleRule("UsrlID", "User role cannot be null", CheckNull_UsrlID));
			rlis.Add(new SimpleRule("ApenID", "Application entity cannot be null", CheckNull_ApenID));
			rlis.Add(new SimpleRule("FideID", "Field definition cannot be null", CheckNull_FideID));
			rlis.Add(new SimpleRule("SpecialRight", "Special right cannot be null", CheckNull_SpecialRight));
			rlis.Add(new SimpleRule("InsUserID", "User of insertion cannot be null", CheckNull_InsUserID));
			rlis.Add(new SimpleRule("InsWrpsID", "Workpost of insertion cannot be null", CheckNull_InsWrpsID));
			rlis.Add(new SimpleRule("InsDate", "Date of insertion cannot be null", CheckNull_InsDate));
			return rlis;
		}
		#endregion

		#region NewGuid
		/// <summary>
		/// Virtual so a derived type can change key generation; the slSys GUID is returned as a
		/// string to match the ID property.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
		#endregion

		#region Init Default Values

		/// <summary>
		/// Initialize fields with default values
		/// </summary>
		public override void InitDefaultValues()
		{
			// SpecialRight and the link and insertion fields are left unset here, so their null
			// rules fail until the caller assigns them.
			ID = NewGuid();
			RevNum = 1;
		}
		#endregion

		#region Enum Definitions
		/// <summary>
		/// Members start at 1, so no named value corresponds to 0; SpecialRight stays null until
		/// one of these is assigned.
		/// </summary>
		public enum SpecialRightEnum
		{
			ReadOnly = 1,
			NotVisible = 2
		}
		#endregion
	}
}
