/*
 * Three data objects each wrap a DataRow through the slDataObject base and expose typed properties
 * that read and write columns named with a "pl" prefix. Each class follows the same pattern. The
 * constructor hands the row and context to the base. CreateRules extends the base's rule list with
 * null and maximum-length checks keyed by property name. InitDefaultValues seeds a new string ID
 * from NewGuid plus a few starting values. Every property goes through the base's raw-value
 * accessors, so the classes keep no fields of their own, and the decimal setters in the first
 * class round values before storing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using System.Data.Common;

namespace Britetor.Data.DataObjects {
	/// <summary>DataObject based on table plEmplDataJL10		
	/// </summary>
	public class plEmplDataJL10DataObject : slDataObject {

		#region Constructors
		/// <summary>
		/// The row and context go straight to the base class, and every property below reaches its
		/// data through the base accessors by column name.
		/// </summary>
		public plEmplDataJL10DataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext) { }
		#endregion

		#region Rules

		/// <summary>
		/// Null checks fail only on null; an empty string passes, because nothing here tests the
		/// length of a required value.
		/// </summary>
		private bool CheckNull_ID() { 
			return ID != null;
		}

		private bool CheckNull_EDID() { 
			return EDID != null;
		}

		/// <summary>
		/// Size checks accept null, so an unset optional column never fails its length rule. For
		/// example, a 4-character PeriodYear passes and a 5-character one fails.
		/// </summary>
		private bool CheckSize_PeriodYear() {
			return PeriodYear == null || PeriodYear.Length <= 4;
		}

		private bool CheckSize_WakiIDCode() {
			return WakiIDCode == null || WakiIDCode.Length <= 2;
		}

		private bool CheckNull_WakiID() { 
			return WakiID != null;
		}

		private bool CheckNull_EmplID() { 
			return EmplID != null;
		}

		private bool CheckSize_AMKA() {
			return AMKA == null || AMKA.Length <= 11;
		}

		private bool CheckSize_Surname() {
			return Surname == null || Surname.Length <= 50;
		}

		private bool CheckSize_Name() {
			return Name == null || Name.Length <= 30;
		}

		private bool CheckSize_OtherName() {
			return OtherName == null || OtherName.Length <= 150;
		}

		private bool CheckSize_LawProv() {
			return LawProv == null || LawProv.Length <= 30;
		}

		/// <summary>
		/// Starting from the base list keeps any inherited rules in force. Null rules are added
		/// before size rules, and each rule pairs the property name used by the setters with a
		/// message and the delegate that decides it.
		/// </summary>
		protected override List<slRule> CreateRules() {
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", this.CheckNull_ID));
			rules.Add(new SimpleRule("EDID", "HJLID cannot be null", this.CheckNull_EDID));
			rules.Add(new SimpleRule("WakiID", "Wage kind cannot be null", this.CheckNull_WakiID));
			rules.Add(new SimpleRule("EmplID", "Employment cannot be null", this.CheckNull_EmplID));
			rules.Add(new SimpleRule("PeriodYear", "PeriodYear exceeds the maximum length assigned", this.CheckSize_PeriodYear));
			rules.Add(new SimpleRule("WakiIDCode", "WakiIDCode exceeds the maximum length assigned", this.CheckSize_WakiIDCode));
			rules.Add(new SimpleRule("AMKA", "AMKA exceeds the maximum length assigned", this.CheckSize_AMKA));
			rules.Add(new SimpleRule("Surname", "Surname exceeds the maximum length assigned", this.CheckSize_Surname));
			rules.Add(new SimpleRule("Name", "Name exceeds the maximum length assigned", this.CheckSize_Name));
			rules.Add(new SimpleRule("OtherName", "OtherName exceeds the maximum length assigned", this.CheckSize_OtherName));
			rules.Add(new SimpleRule("LawProv", "LawProv exceeds the maximum length assigned", this.CheckSize_LawProv));
			return rules;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The setter passes both the column name and the property name. The property name is the
		/// same string that the rules in CreateRules use, so both must change together if a
		/// property is renamed.
		/// </summary>
		public string ID { 
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		public string EDID { 
			get { return GetRawValue<string>("plEDID"); }
			set { SetRawValueString("plEDID", "EDID", value); }
		}

		public string PeriodYear { 
			get { return GetRawValue<string>("plPeriodYear"); }
			set { SetRawValueString("plPeriodYear", "PeriodYear", value); }
		}

		public string WakiID { 
			get { return GetRawValue<string>("plWakiID"); }
			set { SetRawValueString("plWakiID", "WakiID", value); }
		}

		public string WakiIDCode { 
			get { return GetRawValue<string>("plWakiIDCode"); }
			set { SetRawValueString("plWakiIDCode", "WakiIDCode", value); }
		}

		/// <summary>
		/// The assigned amount is rounded first and only then stored, so reading TotalWages back
		/// can return a different value than the one assigned.
		/// </summary>
		public decimal? TotalWages { 
			get { return GetRawValue<decimal?>("plTotalWages"); }
			set {
                // GetRoundedValue is keyed by property name, and its result is cast back to
                // decimal? before the nullable store; the same two steps repeat in every decimal
                // setter of this class.
                value = (decimal?)GetRoundedValue(value, "TotalWages");
				SetRawValueNullable<decimal>("plTotalWages", "TotalWages", value);
			}
		}

		public decimal? CleanWages { 
			get { return GetRawValue<decimal?>("plCleanWages"); }
			set {
                value = (decimal?)GetRoundedValue(value, "CleanWages");
				SetRawValueNullable<decimal>("plCleanWages", "CleanWages", value);
			}
		}

		public decimal? TotalCharges { 
			get { return GetRawValue<decimal?>("plTotalCharges"); }
			set {
                value = (decimal?)GetRoundedValue(value, "TotalCharges");
				SetRawValueNullable<decimal>("plTotalCharges", "TotalCharges", value);
			}
		}

		public decimal? Tax { 
			get { return GetRawValue<decimal?>("plTax"); }
			set {
                value = (decimal?)GetRoundedValue(value, "Tax");
				SetRawValueNullable<decimal>("plTax", "Tax", value);
			}
		}

		public decimal? TaxTaken { 
			get { return GetRawValue<decimal?>("plTaxTaken"); }
			set {
                value = (decimal?)GetRoundedValue(value, "TaxTaken");
				SetRawValueNullable<decimal>("plTaxTaken", "TaxTaken", value);
			}
		}

		public decimal? EEE { 
			get { return GetRawValue<decimal?>("plEEE"); }
			set {
                value = (decimal?)GetRoundedValue(value, "EEE");
				SetRawValueNullable<decimal>("plEEE", "EEE", value);
			}
		}

		public decimal? Xartosimo { 
			get { return GetRawValue<decimal?>("plXartosimo"); }
			set {
                value = (decimal?)GetRoundedValue(value, "Xartosimo");
				SetRawValueNullable<decimal>("plXartosimo", "Xartosimo", value);
			}
		}

		public decimal? OGA { 
			get { return GetRawValue<decimal?>("plOGA"); }
			set {
                value = (decimal?)GetRoundedValue(value, "OGA");
				SetRawValueNullable<decimal>("plOGA", "OGA", value);
			}
		}

		public string EmplID { 
			get { return GetRawValue<string>("plEmplID"); }
			set { SetRawValueString("plEmplID", "EmplID", value); }
		}

		public string AMKA { 
			get { return GetRawValue<string>("plAMKA"); }
			set { SetRawValueString("plAMKA", "AMKA", value); }
		}

		public string Surname { 
			get { return GetRawValue<string>("plSurname"); }
			set { SetRawValueString("plSurname", "Surname", value); }
		}

		public string Name { 
			get { return GetRawValue<string>("plName"); }
			set { SetRawValueString("plName", "Name", value); }
		}

		public string OtherName { 
			get { return GetRawValue<string>("plOtherName"); }
			set { SetRawValueString("plOtherName", "OtherName", value); }
		}

		/// <summary>
		/// Unlike the decimal properties, this int column is stored without any rounding step.
		/// </summary>
		public int? Chirdren { 
			get { return GetRawValue<int?>("plChirdren"); }
			set { SetRawValueNullable<int>("plChirdren", "Chirdren", value); }
		}

		public string LawProv { 
			get { return GetRawValue<string>("plLawProv"); }
			set { SetRawValueString("plLawProv", "LawProv", value); }
		}

		/// <summary>
		/// PersID has no rule in this class, so it can stay null without failing validation.
		/// </summary>
		public string PersID { 
			get { return GetRawValue<string>("plPersID"); }
			set { SetRawValueString("plPersID", "PersID", value); }
		}
		#endregion

		#region Operations
		/// <summary>
		/// Virtual so a subclass can supply IDs another way; InitDefaultValues calls it to fill ID.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
		/// <summary>
		/// Init DataObject Default Values
		/// </summary>		
		public override void InitDefaultValues() {
			// The ID is filled here, so the ID null rule passes on a freshly initialised object.
			// The other required values (EDID, WakiID, EmplID) still have to be set before their
			// rules pass.
			ID = NewGuid();
			// Each zero goes through the rounding setter, just like a user edit, so the defaults
			// follow the same storage path as later changes.
			TotalWages = 0;
			CleanWages = 0;
			TotalCharges = 0;
			Tax = 0;
			TaxTaken = 0;
			EEE = 0;
			Xartosimo = 0;
			OGA = 0;
		}

		#endregion
	}


	/// <summary>DataObject based on table plEmplMachines		
	/// </summary>
	public class plEmplMachinesDataObject : slDataObject {

		#region Constructors
		/// <summary>
		/// The row and context are passed to the base, as in the first class.
		/// </summary>
		public plEmplMachinesDataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext) { }
		#endregion

		#region Rules

		private bool CheckNull_ID() { 
			return ID != null;
		}

		private bool CheckNull_RevNum() {
			return RevNum != null;
		}

		private bool CheckNull_PersID() { 
			return PersID != null;
		}

		private bool CheckNull_EmplID() { 
			return EmplID != null;
		}

		private bool CheckNull_FDate() {
			return FDate != null;
		}

		/// <summary>
		/// CardNo has two rules registered under the same property name. A null card number fails
		/// this one but passes the size rule, because the size check accepts null.
		/// </summary>
		private bool CheckNull_CardNo() { 
			return CardNo != null;
		}

		/// <summary>
		/// For example, a card number of 150 characters passes this check and one of 151 characters
		/// fails.
		/// </summary>
		private bool CheckSize_CardNo() {
			return CardNo == null || CardNo.Length <= 150;
		}

		/// <summary>
		/// Only five properties are made mandatory here. TDate has no rule, so an open-ended range
		/// with only FDate set still validates, and nothing in this class compares FDate with
		/// TDate.
		/// </summary>
		protected override List<slRule> CreateRules() {
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", this.CheckNull_ID));
			rules.Add(new SimpleRule("RevNum", "RevisionNumber cannot be null", this.CheckNull_RevNum));
			rules.Add(new SimpleRule("PersID", "Person cannot be null", this.CheckNull_PersID));
			rules.Add(new SimpleRule("EmplID", "Employment cannot be null", this.CheckNull_EmplID));
			rules.Add(new SimpleRule("FDate", "From date cannot be null", this.CheckNull_FDate));
			rules.Add(new SimpleRule("CardNo", "Card number cannot be null", this.CheckNull_CardNo));
			rules.Add(new SimpleRule("CardNo", "CardNo exceeds the maximum length assigned", this.CheckSize_CardNo));
			return rules;
		}
		#endregion

		#region Properties
		public string ID { 
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		/// <summary>
		/// RevNum is required but is filled with 1 by InitDefaultValues, so new objects pass its
		/// rule without further work.
		/// </summary>
		public int? RevNum { 
			get { return GetRawValue<int?>("plRevNum"); }
			set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
		}

		public string PersID { 
			get { return GetRawValue<string>("plPersID"); }
			set { SetRawValueString("plPersID", "PersID", value); }
		}

		public string EmplID { 
			get { return GetRawValue<string>("plEmplID"); }
			set { SetRawValueString("plEmplID", "EmplID", value); }
		}

		/// <summary>
		/// FDate is required by a rule, while TDate, read and written the same way, may stay null.
		/// </summary>
		public DateTime? FDate { 
			get { return GetRawValue<DateTime?>("plFDate"); }
			set { SetRawValueNullable<DateTime>("plFDate", "FDate", value); }
		}

		public DateTime? TDate { 
			get { return GetRawValue<DateTime?>("plTDate"); }
			set { SetRawValueNullable<DateTime>("plTDate", "TDate", value); }
		}

		public string CardNo { 
			get { return GetRawValue<string>("plCardNo"); }
			set { SetRawValueString("plCardNo", "CardNo", value); }
		}
		#endregion

		#region Operations
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
		/// <summary>
		/// Init DataObject Default Values
		/// </summary>		
		public override void InitDefaultValues() {
			// These defaults satisfy only the ID and RevNum rules. PersID, EmplID, FDate and
			// CardNo must still be assigned before validation succeeds.
			ID = NewGuid();
			RevNum = 1;
			
		}

		#endregion
	}


	/// <summary>DataObject based on table plEmployeeAPDNat		
	/// </summary>
	public class plEmployeeAPDNatDataObject : slDataObject {

		#region Constructors
		/// <summary>
		/// The row and context are passed to the base, as in the other two classes.
		/// </summary>
		public plEmployeeAPDNatDataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext) { }
		#endregion

		#region Lookups
		
		/// <summary>
		/// The numbers are what the column holds: MaritalStatus stores the underlying int, so 2 in
		/// the column reads back as Married.
		/// </summary>
		public enum MaritalStatusEnum : int {
			Single = 1,
			Married = 2,
			Divorced = 3,
			Widowed = 4,
			Other = 5,
		}


	
		#endregion

		#region Rules

		private bool CheckNull_ID() { 
			return ID != null;
		}

		private bool CheckNull_HAPDN() { 
			return HAPDN != null;
		}

		private bool CheckNull_EmplID() { 
			return EmplID != null;
		}

		private bool CheckSize_AMA() {
			return AMA == null || AMA.Length <= 9;
		}

		private bool CheckSize_AMKA() {
			return AMKA == null || AMKA.Length <= 11;
		}

		private bool CheckSize_Surname() {
			return Surname == null || Surname.Length <= 50;
		}

		private bool CheckSize_Name() {
			return Name == null || Name.Length <= 30;
		}

		private bool CheckSize_FatherName() {
			return FatherName == null || FatherName.Length <= 30;
		}

		/// <summary>
		/// This rule checks only that a value is present; InitDefaultValues sets 0, which satisfies
		/// it.
		/// </summary>
		private bool CheckNull_IsModifiedByUser() {
			return IsModifiedByUser != null;
		}

		private bool CheckNull_HireDate() {
			return HireDate != null;
		}

		private bool CheckSize_Phone() {
			return Phone == null || Phone.Length <= 50;
		}

		private bool CheckSize_Mobile() {
			return Mobile == null || Mobile.Length <= 50;
		}

		private bool CheckSize_Email() {
			return Email == null || Email.Length <= 50;
		}

		private bool CheckSize_TIN() {
			return TIN == null || TIN.Length <= 15;
		}

		private bool CheckSize_sIdentify() {
			return sIdentify == null || sIdentify.Length <= 50;
		}

		private bool CheckSize_Gender() {
			return Gender == null || Gender.Length <= 10;
		}

		/// <summary>
		/// Five null rules come first, then length rules for the free-text columns. Nationality,
		/// Speciality, SpecialityNat, EndOfEmplRes, ContID and ExCode are strings with no rule
		/// here, so they are neither required nor length-checked.
		/// </summary>
		protected override List<slRule> CreateRules() {
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", this.CheckNull_ID));
			rules.Add(new SimpleRule("HAPDN", "Header APD Nat cannot be null", this.CheckNull_HAPDN));
			rules.Add(new SimpleRule("EmplID", "Employment cannot be null", this.CheckNull_EmplID));
			rules.Add(new SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null", this.CheckNull_IsModifiedByUser));
			rules.Add(new SimpleRule("HireDate", "Hire date cannot be null", this.CheckNull_HireDate));
			rules.Add(new SimpleRule("AMA", "AMA exceeds the maximum length assigned", this.CheckSize_AMA));
			rules.Add(new SimpleRule("AMKA", "AMKA exceeds the maximum length assigned", this.CheckSize_AMKA));
			rules.Add(new SimpleRule("Surname", "Surname exceeds the maximum length assigned", this.CheckSize_Surname));
			rules.Add(new SimpleRule("Name", "Name exceeds the maximum length assigned", this.CheckSize_Name));
			rules.Add(new SimpleRule("FatherName", "FatherName exceeds the maximum length assigned", this.CheckSize_FatherName));
			rules.Add(new SimpleRule("Phone", "Phone exceeds the maximum length assigned", this.CheckSize_Phone));
			rules.Add(new SimpleRule("Mobile", "Mobile exceeds the maximum length assigned", this.CheckSize_Mobile));
			rules.Add(new SimpleRule("Email", "Email exceeds the maximum length assigned", this.CheckSize_Email));
			rules.Add(new SimpleRule("TIN", "TIN exceeds the maximum length assigned", this.CheckSize_TIN));
			rules.Add(new SimpleRule("sIdentify", "sIdentify exceeds the maximum length assigned", this.CheckSize_sIdentify));
			rules.Add(new SimpleRule("Gender", "Gender exceeds the maximum length assigned", this.CheckSize_Gender));
			return rules;
		}
		#endregion

		#region Properties
		public string ID { 
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		public string HAPDN { 
			get { return GetRawValue<string>("plHAPDN"); }
			set { SetRawValueString("plHAPDN", "HAPDN", value); }
		}

		public string EmplID { 
			get { return GetRawValue<string>("plEmplID"); }
			set { SetRawValueString("plEmplID", "EmplID", value); }
		}

		/// <summary>
		/// Identification and CodeEx are nullable shorts without rules, so null is accepted for
		/// both.
		/// </summary>
		public short? Identification { 
			get { return GetRawValue<short?>("plIdentification"); }
			set { SetRawValueNullable<short>("plIdentification", "Identification", value); }
		}

		public string AMA { 
			get { return GetRawValue<string>("plAMA"); }
			set { SetRawValueString("plAMA", "AMA", value); }
		}

		public string AMKA { 
			get { return GetRawValue<string>("plAMKA"); }
			set { SetRawValueString("plAMKA", "AMKA", value); }
		}

		public string Surname { 
			get { return GetRawValue<string>("plSurname"); }
			set { SetRawValueString("plSurname", "Surname", value); }
		}

		public string Name { 
			get { return GetRawValue<string>("plName"); }
			set { SetRawValueString("plName", "Name", value); }
		}

		public string FatherName { 
			get { return GetRawValue<string>("plFatherName"); }
			set { SetRawValueString("plFatherName", "FatherName", value); }
		}

		public string Nationality { 
			get { return GetRawValue<string>("plNationality"); }
			set { SetRawValueString("plNationality", "Nationality", value); }
		}

		public string Speciality { 
			get { return GetRawValue<string>("plSpeciality"); }
			set { SetRawValueString("plSpeciality", "Speciality", value); }
		}

		public DateTime? DateOfBirth { 
			get { return GetRawValue<DateTime?>("plDateOfBirth"); }
			set { SetRawValueNullable<DateTime>("plDateOfBirth", "DateOfBirth", value); }
		}

		/// <summary>
		/// This short flag is the one required non-key value that InitDefaultValues fills in.
		/// </summary>
		public short? IsModifiedByUser { 
			get { return GetRawValue<short?>("plIsModifiedByUser"); }
			set { SetRawValueNullable<short>("plIsModifiedByUser", "IsModifiedByUser", value); }
		}

		/// <summary>
		/// The getter passes the enum type so that the base can turn the raw column value into
		/// MaritalStatusEnum. The setter stores the enum through the generic nullable setter rather
		/// than as a plain int.
		/// </summary>
		public MaritalStatusEnum? MaritalStatus { 
			get { return GetRawValueEnum<MaritalStatusEnum?>(typeof(MaritalStatusEnum), "plMaritalStatus"); }
			set { SetRawValueNullable<MaritalStatusEnum>("plMaritalStatus", "MaritalStatus", value); }
		}

		/// <summary>
		/// HireDate is mandatory, while EndDate stays optional, and no rule relates the two dates
		/// to each other.
		/// </summary>
		public DateTime? HireDate { 
			get { return GetRawValue<DateTime?>("plHireDate"); }
			set { SetRawValueNullable<DateTime>("plHireDate", "HireDate", value); }
		}

		public DateTime? EndDate { 
			get { return GetRawValue<DateTime?>("plEndDate"); }
			set { SetRawValueNullable<DateTime>("plEndDate", "EndDate", value); }
		}

		public string EndOfEmplRes { 
			get { return GetRawValue<string>("plEndOfEmplRes"); }
			set { SetRawValueString("plEndOfEmplRes", "EndOfEmplRes", value); }
		}

		public string SpecialityNat { 
			get { return GetRawValue<string>("plSpecialityNat"); }
			set { SetRawValueString("plSpecialityNat", "SpecialityNat", value); }
		}

		public string ContID { 
			get { return GetRawValue<string>("plContID"); }
			set { SetRawValueString("plContID", "ContID", value); }
		}

		public short? CodeEx { 
			get { return GetRawValue<short?>("plCodeEx"); }
			set { SetRawValueNullable<short>("plCodeEx", "CodeEx", value); }
		}

		public string Phone { 
			get { return GetRawValue<string>("plPhone"); }
			set { SetRawValueString("plPhone", "Phone", value); }
		}

		public string Mobile { 
			get { return GetRawValue<string>("plMobile"); }
			set { SetRawValueString("plMobile", "Mobile", value); }
		}

		public string Email { 
			get { return GetRawValue<string>("plEmail"); }
			set { SetRawValueString("plEmail", "Email", value); }
		}

		public string TIN { 
			get { return GetRawValue<string>("plTIN"); }
			set { SetRawValueString("plTIN", "TIN", value); }
		}

		public string sIdentify { 
			get { return GetRawValue<string>("plsIdentify"); }
			set { SetRawValueString("plsIdentify", "sIdentify", value); }
		}

		public string Gender { 
			get { return GetRawValue<string>("plGender"); }
			set { SetRawValueString("plGender", "Gender", value); }
		}

		public string ExCode { 
			get { return GetRawValue<string>("plExCode"); }
			set { SetRawValueString("plExCode", "ExCode", value); }
		}
		#endregion

		#region Operations
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
		/// <summary>
		/// Init DataObject Default Values
		/// </summary>		
		public override void InitDefaultValues() {
			// The ID and IsModifiedByUser rules pass after this runs. HAPDN, EmplID and HireDate
			// must still be assigned before validation succeeds.
			ID = NewGuid();
			IsModifiedByUser = 0;
			
		}

		#endregion
	}

}
