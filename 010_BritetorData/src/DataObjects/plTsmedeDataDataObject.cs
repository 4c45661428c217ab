/*
 * Wraps one DataRow as a typed record of nullable string, short, decimal, DateTime and enum
 * properties, each reading and writing a column named by the property with a "pl" prefix through
 * the slDataObject base. Every decimal setter first passes the value through GetRoundedValue under
 * the property's name, so stored amounts are the rounded ones. CreateRules adds non-null and
 * maximum-length checks after the base rules, and InitDefaultValues gives a new record a GUID key
 * and zero amounts. Fields with null rules that are not defaulted, such as HetsID or CurrID, must
 * be set by the caller before the rules pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Constructor Class plTsmedeDataDataObject
	/// </summary>

	public class plTsmedeDataDataObject : slDataObject
	{
		#region Constructor

		/// <summary>
		/// The row and context are handed straight to slDataObject, which holds the column values
		/// that every property below reads and writes.
		/// </summary>
		public plTsmedeDataDataObject(DataRow row, slDataObjectContext dataObjectContext): base(row, dataObjectContext)
		{
		}

		#endregion

		#region Field Property

		/// <summary>Identity Field</summary>
		public string ID
		{
			get
			{
				// Getters read the prefixed column name; setters pass both that column name and
				// the plain property name, so the base class knows which property changed.
				return GetRawValue<string>("plID");
			}
			set
			{
				SetRawValueString("plID", "ID", value);
			}
		}

		public string HetsID
		{
			get
			{
				return GetRawValue<string>("plHetsID");
			}
			set
			{
				SetRawValueString("plHetsID", "HetsID", value);
			}
		}

		public string ForYear
		{
			get
			{
				return GetRawValue<string>("plForYear");
			}
			set
			{
				SetRawValueString("plForYear", "ForYear", value);
			}
		}

		public string ForMonth
		{
			get
			{
				return GetRawValue<string>("plForMonth");
			}
			set
			{
				SetRawValueString("plForMonth", "ForMonth", value);
			}
		}

		public short? MatchOrMismatch
		{
			get
			{
				return GetRawValue<short?>("plMatchOrMismatch");
			}
			set
			{
				// Unlike NegativeAmount, this field gets no value in InitDefaultValues, so a new
				// record keeps whatever the row already holds.
				SetRawValueNullable<short>("plMatchOrMismatch", "MatchOrMismatch", value);
			}
		}

		public short? NegativeAmount
		{
			get
			{
				return GetRawValue<short?>("plNegativeAmount");
			}
			set
			{
				SetRawValueNullable<short>("plNegativeAmount", "NegativeAmount", value);
			}
		}

		public string PostalCode
		{
			get
			{
				return GetRawValue<string>("plPostalCode");
			}
			set
			{
				SetRawValueString("plPostalCode", "PostalCode", value);
			}
		}

		public string CityDescr
		{
			get
			{
				return GetRawValue<string>("plCityDescr");
			}
			set
			{
				SetRawValueString("plCityDescr", "CityDescr", value);
			}
		}

		public string Address
		{
			get
			{
				return GetRawValue<string>("plAddress");
			}
			set
			{
				SetRawValueString("plAddress", "Address", value);
			}
		}

		public string CompanyTitle
		{
			get
			{
				return GetRawValue<string>("plCompanyTitle");
			}
			set
			{
				SetRawValueString("plCompanyTitle", "CompanyTitle", value);
			}
		}

		public string AME
		{
			get
			{
				return GetRawValue<string>("plAME");
			}
			set
			{
				SetRawValueString("plAME", "AME", value);
			}
		}

		public string EmplID
		{
			get
			{
				return GetRawValue<string>("plEmplID");
			}
			set
			{
				SetRawValueString("plEmplID", "EmplID", value);
			}
		}

		public string EmplETAA
		{
			get
			{
				return GetRawValue<string>("plEmplETAA");
			}
			set
			{
				SetRawValueString("plEmplETAA", "EmplETAA", value);
			}
		}

		public string CityID
		{
			get
			{
				return GetRawValue<string>("plCityID");
			}
			set
			{
				SetRawValueString("plCityID", "CityID", value);
			}
		}

		public string AMKA
		{
			get
			{
				return GetRawValue<string>("plAMKA");
			}
			set
			{
				SetRawValueString("plAMKA", "AMKA", value);
			}
		}

		public string Surname
		{
			get
			{
				return GetRawValue<string>("plSurname");
			}
			set
			{
				SetRawValueString("plSurname", "Surname", value);
			}
		}

		public string Name
		{
			get
			{
				return GetRawValue<string>("plName");
			}
			set
			{
				SetRawValueString("plName", "Name", value);
			}
		}

		public string FatherName
		{
			get
			{
				return GetRawValue<string>("plFatherName");
			}
			set
			{
				SetRawValueString("plFatherName", "FatherName", value);
			}
		}

		public decimal? Salary
		{
			get
			{
				return GetRawValue<decimal?>("plSalary");
			}
			set
			{
				// Rounding happens before storing, keyed by the property name, so a value read
				// back can differ from the one assigned; every decimal property in this class
				// follows the same two steps.
				value = (decimal?) GetRoundedValue(value, "Salary");
				SetRawValueNullable<decimal>("plSalary", "Salary", value);
			}
		}

		public decimal? mPensionPersonal
		{
			get
			{
				return GetRawValue<decimal?>("plmPensionPersonal");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "mPensionPersonal");
				SetRawValueNullable<decimal>("plmPensionPersonal", "mPensionPersonal", value);
			}
		}

		public decimal? mPensionEmployer
		{
			get
			{
				return GetRawValue<decimal?>("plmPensionEmployer");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "mPensionEmployer");
				SetRawValueNullable<decimal>("plmPensionEmployer", "mPensionEmployer", value);
			}
		}

		public decimal? SpecialIncrease
		{
			get
			{
				return GetRawValue<decimal?>("plSpecialIncrease");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "SpecialIncrease");
				SetRawValueNullable<decimal>("plSpecialIncrease", "SpecialIncrease", value);
			}
		}

		public decimal? SupplementaryPers
		{
			get
			{
				return GetRawValue<decimal?>("plSupplementaryPers");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "SupplementaryPers");
				SetRawValueNullable<decimal>("plSupplementaryPers", "SupplementaryPers", value);
			}
		}

		public decimal? SupplementaryEmple
		{
			get
			{
				return GetRawValue<decimal?>("plSupplementaryEmple");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "SupplementaryEmple");
				SetRawValueNullable<decimal>("plSupplementaryEmple", "SupplementaryEmple", value);
			}
		}

		public decimal? Oneoff
		{
			get
			{
				return GetRawValue<decimal?>("plOneoff");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "Oneoff");
				SetRawValueNullable<decimal>("plOneoff", "Oneoff", value);
			}
		}

		public decimal? KytPersonal
		{
			get
			{
				return GetRawValue<decimal?>("plKytPersonal");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "KytPersonal");
				SetRawValueNullable<decimal>("plKytPersonal", "KytPersonal", value);
			}
		}

		public decimal? KytEmployer
		{
			get
			{
				return GetRawValue<decimal?>("plKytEmployer");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "KytEmployer");
				SetRawValueNullable<decimal>("plKytEmployer", "KytEmployer", value);
			}
		}

		public decimal? TotalPayment
		{
			get
			{
				return GetRawValue<decimal?>("plTotalPayment");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "TotalPayment");
				SetRawValueNullable<decimal>("plTotalPayment", "TotalPayment", value);
			}
		}

		public DateTime? PaymentDate
		{
			get
			{
				return GetRawValue<DateTime?>("plPaymentDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value);
			}
		}

		public string WakiID
		{
			get
			{
				return GetRawValue<string>("plWakiID");
			}
			set
			{
				SetRawValueString("plWakiID", "WakiID", value);
			}
		}

		public string WakiIDCode
		{
			get
			{
				return GetRawValue<string>("plWakiIDCode");
			}
			set
			{
				SetRawValueString("plWakiIDCode", "WakiIDCode", value);
			}
		}

		public PaymentAreaEnum? PaymentArea
		{
			get
			{
				// The non-nullable enum type is passed separately from the nullable result type so
				// the base can convert the stored column value into a PaymentAreaEnum.
				return GetRawValueEnum<PaymentAreaEnum?>(typeof(PaymentAreaEnum), "plPaymentArea");
			}
			set
			{
				// The enum is stored through the same nullable path as the short and DateTime
				// fields, so clearing it means assigning null.
				SetRawValueNullable<PaymentAreaEnum>("plPaymentArea", "PaymentArea", value);
			}
		}

		public DateTime? FromDate
		{
			get
			{
				return GetRawValue<DateTime?>("plFromDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plFromDate", "FromDate", value);
			}
		}

		public DateTime? ToDate
		{
			get
			{
				return GetRawValue<DateTime?>("plToDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plToDate", "ToDate", value);
			}
		}

		public string CurrID
		{
			get
			{
				return GetRawValue<string>("plCurrID");
			}
			set
			{
				SetRawValueString("plCurrID", "CurrID", value);
			}
		}

		public decimal? ExtraCharges
		{
			get
			{
				return GetRawValue<decimal?>("plExtraCharges");
			}
			set
			{
				value = (decimal?) GetRoundedValue(value, "ExtraCharges");
				SetRawValueNullable<decimal>("plExtraCharges", "ExtraCharges", value);
			}
		}

		#endregion

		/////////////////////////////////////////////////////////////////////
		#region Rule Check Delegates
		/////////////////////////////////////////////////////////////////////

		private bool CheckNull_ID()
		{
			// Each rule delegate returns true when the record is valid; the SimpleRule built from
			// it in CreateRules carries the message reported when it returns false.
			return ID != null;
		}

		private bool CheckNull_HetsID()
		{
			return HetsID != null;
		}

		private bool CheckNull_ForYear()
		{
			return ForYear != null;
		}

		private bool CheckNull_ForMonth()
		{
			return ForMonth != null;
		}

		private bool CheckNull_EmplID()
		{
			return EmplID != null;
		}

		private bool CheckNull_CurrID()
		{
			return CurrID != null;
		}

		private bool CheckSize_ForYear()
		{
			// A null value passes every size check; only a non-null string longer than the limit
			// fails, so "12345" fails here while "" and null pass.
			return ! (ForYear != null && ForYear.Length > 4);
		}

		private bool CheckSize_ForMonth()
		{
			return ! (ForMonth != null && ForMonth.Length > 2);
		}

		private bool CheckSize_PostalCode()
		{
			return ! (PostalCode != null && PostalCode.Length > 6);
		}

		private bool CheckSize_CityDescr()
		{
			return ! (CityDescr != null && CityDescr.Length > 15);
		}

		private bool CheckSize_Address()
		{
			return ! (Address != null && Address.Length > 25);
		}

		private bool CheckSize_CompanyTitle()
		{
			return ! (CompanyTitle != null && CompanyTitle.Length > 40);
		}

		private bool CheckSize_AME()
		{
			return ! (AME != null && AME.Length > 7);
		}

		private bool CheckSize_EmplETAA()
		{
			return ! (EmplETAA != null && EmplETAA.Length > 7);
		}

		private bool CheckSize_AMKA()
		{
			return ! (AMKA != null && AMKA.Length > 11);
		}

		private bool CheckSize_Surname()
		{
			return ! (Surname != null && Surname.Length > 20);
		}

		private bool CheckSize_Name()
		{
			// Name and FatherName share a 9-character limit, far shorter than Surname's 20, so
			// longer given names fail validation.
			return ! (Name != null && Name.Length > 9);
		}

		private bool CheckSize_FatherName()
		{
			return ! (FatherName != null && FatherName.Length > 9);
		}

		private bool CheckSize_WakiIDCode()
		{
			// Only WakiIDCode has a length limit of 2; WakiID itself has no size rule.
			return ! (WakiIDCode != null && WakiIDCode.Length > 2);
		}


		#endregion

		/////////////////////////////////////////////////////////////////////
		#region Rules
		/////////////////////////////////////////////////////////////////////
		protected override List<slRule> CreateRules()
		{
			// Starting from the base list keeps the inherited rules, and the rules here are
			// appended after them.
			List<slRule> rlis = base.CreateRules();

			// Null checks come first, then length checks; ForYear and ForMonth appear in both
			// groups, so a null ForYear fails only its null rule while its length rule still
			// passes.
			rlis.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rlis.Add(new SimpleRule("HetsID", "Header Tsmede ID cannot be null", CheckNull_HetsID));
			rlis.Add(new SimpleRule("ForYear", "For year cannot be null", CheckNull_ForYear));
			rlis.Add(new SimpleRule("ForMonth", "For month cannot be null", CheckNull_ForMonth));
			rlis.Add(new SimpleRule("EmplID", "Employment cannot be null", CheckNull_EmplID));
			rlis.Add(new SimpleRule("CurrID", "Currency cannot be null", CheckNull_CurrID));
			rlis.Add(new SimpleRule("ForYear", "ForYear exceeds the maximum length assigned", CheckSize_ForYear));
			rlis.Add(new SimpleRule("ForMonth", "ForMonth exceeds the maximum length assigned", CheckSize_ForMonth));
			rlis.Add(new SimpleRule("PostalCode", "PostalCode exceeds the maximum length assigned", CheckSize_PostalCode));
			rlis.Add(new SimpleRule("CityDescr", "CityDescr exceeds the maximum length assigned", CheckSize_CityDescr));
			rlis.Add(new SimpleRule("Address", "Address exceeds the maximum length assigned", CheckSize_Address));
			rlis.Add(new SimpleRule("CompanyTitle", "CompanyTitle exceeds the maximum length assigned", CheckSize_CompanyTitle));
			rlis.Add(new SimpleRule("AME", "AME exceeds the maximum length assigned", CheckSize_AME));
			rlis.Add(new SimpleRule("EmplETAA", "EmplETAA exceeds the maximum length assigned", CheckSize_EmplETAA));
			rlis.Add(new SimpleRule("AMKA", "AMKA exceeds the maximum length assigned", CheckSize_AMKA));
			rlis.Add(new SimpleRule("Surname", "Surname exceeds the maximum length assigned", CheckSize_Surname));
			rlis.Add(new SimpleRule("Name", "Name exceeds the maximum length assigned", CheckSize_Name));
			rlis.Add(new SimpleRule("FatherName", "FatherName exceeds the maximum length assigned", CheckSize_FatherName));
			rlis.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", CheckSize_WakiIDCode));
			return rlis;
		}
		#endregion

		#region NewGuid
		/// <summary>
		/// Virtual so a derived type can change how keys are made; the GUID from slSys is returned
		/// in string form because the ID property stores a string.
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
			// Only the key and the amount fields are defaulted; HetsID, ForYear, ForMonth, EmplID
			// and CurrID stay unset, so their null rules fail until the caller fills them.
			ID = NewGuid();
			// Each 0M goes through its setter and so through GetRoundedValue, exactly like any
			// amount assigned later.
			TotalPayment = 0M;
			mPensionPersonal = 0M;
			mPensionEmployer = 0M;
			SpecialIncrease = 0M;
			SupplementaryPers = 0M;
			SupplementaryEmple = 0M;
			Oneoff = 0M;
			KytEmployer = 0M;
			KytPersonal = 0M;
			Salary = 0M;
			// NegativeAmount is a short, so it takes the integer literal 0 rather than a decimal.
			NegativeAmount = 0;
			ExtraCharges = 0M;
		}
		#endregion

		#region Enum Definitions
		/// <summary>
		/// Backs the nullable PaymentArea property; members start at 1, so no named value
		/// corresponds to 0.
		/// </summary>
		public enum PaymentAreaEnum
		{
			EteCash = 1,
			EteTransfer = 2,
			Internetbanking = 3,
			D24 = 4,
			DOY = 5
		}
		#endregion
	}
}
