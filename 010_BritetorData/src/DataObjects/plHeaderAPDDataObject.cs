/*
 * Wraps one data row as a typed header record for a statement, with one property per column. Each
 * property reads and writes a column whose name is "pl" plus the property name, through base-class
 * helpers. Decimal setters round the value before storing it. EmployeeData builds its child
 * collection on first access and hands it this object, a relation name and the shared data-object
 * context, so child rows resolve through this header. CreateRules adds required-value and
 * maximum-length checks to the base rules, and InitDefaultValues seeds a new record with an
 * identifier, zero totals and starting flags.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
    public class plHeaderAPDDataObject : slDataObject {
		/// <summary>
		/// Builds the collection lazily: the first get creates it and sets its parent, relation
		/// name and context, and later gets return that same instance. The context is copied at
		/// creation, so a context assigned to this object afterwards does not reach an existing
		/// collection.
		/// </summary>
		[slTypedCollection(typeof(plEmployeeDataAPDDataObject))]
		public plEmployeeDataAPDCollection EmployeeData {
			get {
				if (this._EmployeeData == null) {
					this._EmployeeData = new plEmployeeDataAPDCollection();
					this._EmployeeData.ParentObject = this;
					// The relation to the employee rows is named only by this literal string, so
					// it must match the relation defined on the data.
					this._EmployeeData.RelationName = "plHeaderAPDplIDToplEmployeeDataAPDplHAPDRel";
					this._EmployeeData.DataObjectContext = this.DataObjectContext;
				}
				return this._EmployeeData;
			}
		}
		
		
		#region Properties
		/// <summary>
		/// String setters pass the column name and the property name as separate arguments, so both
		/// must stay in step when a column or property is renamed.
		/// </summary>
		public string ID {
			get {
				return GetRawValue<string>("plID");
			}
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
		public string CompID {
			get {
				return GetRawValue<string>("plCompID");
			}
			set {
				SetRawValueString("plCompID", "CompID", value);
			}
		}
		public string CmpsID {
			get {
				return GetRawValue<string>("plCmpsID");
			}
			set {
				SetRawValueString("plCmpsID", "CmpsID", value);
			}
		}
		/// <summary>
		/// Int16? properties accept null, and the setter hands the nullable value to
		/// SetRawValueNullable unchanged.
		/// </summary>
		public Int16? MediaCount {
			get {
				return GetRawValue<Int16?>("plMediaCount");
			}
			set {
				SetRawValueNullable<Int16>("plMediaCount", "MediaCount", value);
			}
		}
		public Int16? NoOfMedia {
			get {
				return GetRawValue<Int16?>("plNoOfMedia");
			}
			set {
				SetRawValueNullable<Int16>("plNoOfMedia", "NoOfMedia", value);
			}
		}
		public string FileName {
			get {
				return GetRawValue<string>("plFileName");
			}
			set {
				SetRawValueString("plFileName", "FileName", value);
			}
		}
		public string Version {
			get {
				return GetRawValue<string>("plVersion");
			}
			set {
				SetRawValueString("plVersion", "Version", value);
			}
		}
		/// <summary>
		/// Reads through GetRawValueEnum with the enum type, so the stored value maps to
		/// StatementTypeEnum, whose members are 1 to 4.
		/// </summary>
		public StatementTypeEnum? StatementType {
			get {
				return GetRawValueEnum<StatementTypeEnum?>(typeof(StatementTypeEnum), "plStatementType");
			}
			set {
				SetRawValueNullable<StatementTypeEnum>("plStatementType", "StatementType", value);
			}
		}
		public string SscoID {
			get {
				return GetRawValue<string>("plSscoID");
			}
			set {
				SetRawValueString("plSscoID", "SscoID", value);
			}
		}
		public string SscoCode {
			get {
				return GetRawValue<string>("plSscoCode");
			}
			set {
				SetRawValueString("plSscoCode", "SscoCode", value);
			}
		}
		public string SscoDescription {
			get {
				return GetRawValue<string>("plSscoDescription");
			}
			set {
				SetRawValueString("plSscoDescription", "SscoDescription", value);
			}
		}
		public string CompanyTitle {
			get {
				return GetRawValue<string>("plCompanyTitle");
			}
			set {
				SetRawValueString("plCompanyTitle", "CompanyTitle", value);
			}
		}
		public string CompanyName {
			get {
				return GetRawValue<string>("plCompanyName");
			}
			set {
				SetRawValueString("plCompanyName", "CompanyName", value);
			}
		}
		public string FatherName {
			get {
				return GetRawValue<string>("plFatherName");
			}
			set {
				SetRawValueString("plFatherName", "FatherName", value);
			}
		}
		public string AME {
			get {
				return GetRawValue<string>("plAME");
			}
			set {
				SetRawValueString("plAME", "AME", value);
			}
		}
		public string TIN {
			get {
				return GetRawValue<string>("plTIN");
			}
			set {
				SetRawValueString("plTIN", "TIN", value);
			}
		}
		public string Address {
			get {
				return GetRawValue<string>("plAddress");
			}
			set {
				SetRawValueString("plAddress", "Address", value);
			}
		}
		public string AddressNum {
			get {
				return GetRawValue<string>("plAddressNum");
			}
			set {
				SetRawValueString("plAddressNum", "AddressNum", value);
			}
		}
		public string PostalCode {
			get {
				return GetRawValue<string>("plPostalCode");
			}
			set {
				SetRawValueString("plPostalCode", "PostalCode", value);
			}
		}
		public string CityID {
			get {
				return GetRawValue<string>("plCityID");
			}
			set {
				SetRawValueString("plCityID", "CityID", value);
			}
		}
		public string CityDescr {
			get {
				return GetRawValue<string>("plCityDescr");
			}
			set {
				SetRawValueString("plCityDescr", "CityDescr", value);
			}
		}
		/// <summary>
		/// Months and years are held as strings. The size rules limit them to 2 and 4 characters,
		/// and nothing here checks that they are numeric or that the from period comes before the
		/// to period.
		/// </summary>
		public string FromMonth {
			get {
				return GetRawValue<string>("plFromMonth");
			}
			set {
				SetRawValueString("plFromMonth", "FromMonth", value);
			}
		}
		public string FromYear {
			get {
				return GetRawValue<string>("plFromYear");
			}
			set {
				SetRawValueString("plFromYear", "FromYear", value);
			}
		}
		public string ToMonth {
			get {
				return GetRawValue<string>("plToMonth");
			}
			set {
				SetRawValueString("plToMonth", "ToMonth", value);
			}
		}
		public string ToYear {
			get {
				return GetRawValue<string>("plToYear");
			}
			set {
				SetRawValueString("plToYear", "ToYear", value);
			}
		}
		public Decimal? TotalInsuredDays {
			get {
				return GetRawValue<Decimal?>("plTotalInsuredDays");
			}
			set {
				// The incoming value is replaced by the result of GetRoundedValue, keyed by this
				// property's name, so the stored value can differ from what the caller assigned.
				value = (Decimal?)GetRoundedValue(value, "TotalInsuredDays");
				SetRawValueNullable<Decimal>("plTotalInsuredDays", "TotalInsuredDays", value);
			}
		}
		public Decimal? TotalWages {
			get {
				return GetRawValue<Decimal?>("plTotalWages");
			}
			set {
				// Rounded by name like TotalInsuredDays before storing.
				value = (Decimal?)GetRoundedValue(value, "TotalWages");
				SetRawValueNullable<Decimal>("plTotalWages", "TotalWages", value);
			}
		}
		public Decimal? TotalCharges {
			get {
				return GetRawValue<Decimal?>("plTotalCharges");
			}
			set {
				// Rounded by name like the other totals before storing.
				value = (Decimal?)GetRoundedValue(value, "TotalCharges");
				SetRawValueNullable<Decimal>("plTotalCharges", "TotalCharges", value);
			}
		}
		public DateTime? DateGiven {
			get {
				return GetRawValue<DateTime?>("plDateGiven");
			}
			set {
				SetRawValueNullable<DateTime>("plDateGiven", "DateGiven", value);
			}
		}
		public DateTime? DateOfStopActivity {
			get {
				return GetRawValue<DateTime?>("plDateOfStopActivity");
			}
			set {
				SetRawValueNullable<DateTime>("plDateOfStopActivity", "DateOfStopActivity", value);
			}
		}
		/// <summary>
		/// Held as an Int16 rather than a bool. InitDefaultValues sets it to 0, and a null value
		/// fails its required rule.
		/// </summary>
		public Int16? ExportedToFile {
			get {
				return GetRawValue<Int16?>("plExportedToFile");
			}
			set {
				SetRawValueNullable<Int16>("plExportedToFile", "ExportedToFile", value);
			}
		}
		/// <summary>
		/// Int16 flag like ExportedToFile, also seeded to 0 and required to be non-null.
		/// </summary>
		public Int16? IsModifiedByUser {
			get {
				return GetRawValue<Int16?>("plIsModifiedByUser");
			}
			set {
				SetRawValueNullable<Int16>("plIsModifiedByUser", "IsModifiedByUser", value);
			}
		}
		/// <summary>
		/// Starts at 1 from InitDefaultValues and is required by a null rule.
		/// </summary>
		public Int32? RevNum {
			get {
				return GetRawValue<Int32?>("plRevNum");
			}
			set {
				SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
			}
		}
		public string AMOE {
			get {
				return GetRawValue<string>("plAMOE");
			}
			set {
				SetRawValueString("plAMOE", "AMOE", value);
			}
		}
		public string ProjDescr {
			get {
				return GetRawValue<string>("plProjDescr");
			}
			set {
				SetRawValueString("plProjDescr", "ProjDescr", value);
			}
		}
		public string ProjStreet {
			get {
				return GetRawValue<string>("plProjStreet");
			}
			set {
				SetRawValueString("plProjStreet", "ProjStreet", value);
			}
		}
		/// <summary>
		/// The project fields have their own length limits, which are not those of the company
		/// address, for example 15 for the project address number against 10 for AddressNum.
		/// </summary>
		public string ProjAddressNum {
			get {
				return GetRawValue<string>("plProjAddressNum");
			}
			set {
				SetRawValueString("plProjAddressNum", "ProjAddressNum", value);
			}
		}
		public string ProjPostalCode {
			get {
				return GetRawValue<string>("plProjPostalCode");
			}
			set {
				SetRawValueString("plProjPostalCode", "ProjPostalCode", value);
			}
		}
		public string ProjCityID {
			get {
				return GetRawValue<string>("plProjCityID");
			}
			set {
				SetRawValueString("plProjCityID", "ProjCityID", value);
			}
		}
		public string ProjCityDescr {
			get {
				return GetRawValue<string>("plProjCityDescr");
			}
			set {
				SetRawValueString("plProjCityDescr", "ProjCityDescr", value);
			}
		}
		public string ProjID {
			get {
				return GetRawValue<string>("plProjID");
			}
			set {
				SetRawValueString("plProjID", "ProjID", value);
			}
		}
		public string SciiID {
			get {
				return GetRawValue<string>("plSciiID");
			}
			set {
				SetRawValueString("plSciiID", "SciiID", value);
			}
		}
		public string Currid {
			get {
				return GetRawValue<string>("plCurrid");
			}
			set {
				SetRawValueString("plCurrid", "Currid", value);
			}
		}
		#endregion


		#region Nullable Check
		/// <summary>
		/// Each null check returns true when the value is present. Only ID, CompID, CmpsID,
		/// StatementType, CityID, ExportedToFile, IsModifiedByUser, RevNum and SciiID are required,
		/// so every other property may be left null.
		/// </summary>
		private bool CheckNull_ID() {
			return this.ID != null;
		}
		private bool CheckNull_CompID() {
			return this.CompID != null;
		}
		private bool CheckNull_CmpsID() {
			return this.CmpsID != null;
		}
		/// <summary>
		/// Compares the nullable enum with null, so any stored enum value passes, whether or not it
		/// is a defined member.
		/// </summary>
		private bool CheckNull_StatementType() {
			return this.StatementType != null;
		}
		private bool CheckNull_CityID() {
			return this.CityID != null;
		}
		private bool CheckNull_ExportedToFile() {
			return this.ExportedToFile != null;
		}
		private bool CheckNull_IsModifiedByUser() {
			return this.IsModifiedByUser != null;
		}
		private bool CheckNull_RevNum() {
			return this.RevNum != null;
		}
		private bool CheckNull_SciiID() {
			return this.SciiID != null;
		}
		#endregion


		#region Size Check
		/// <summary>
		/// Each size check accepts null and compares the length with &lt;=. For example, an
		/// 8-character FileName passes and a 9-character one fails. An empty string always passes.
		/// </summary>
		private bool CheckSize_FileName() {
			return this.FileName == null || this.FileName.Length <= 8;
		}
		private bool CheckSize_Version() {
			return this.Version == null || this.Version.Length <= 2;
		}
		private bool CheckSize_SscoCode() {
			return this.SscoCode == null || this.SscoCode.Length <= 3;
		}
		private bool CheckSize_SscoDescription() {
			return this.SscoDescription == null || this.SscoDescription.Length <= 50;
		}
		private bool CheckSize_CompanyTitle() {
			return this.CompanyTitle == null || this.CompanyTitle.Length <= 80;
		}
		private bool CheckSize_CompanyName() {
			return this.CompanyName == null || this.CompanyName.Length <= 80;
		}
		private bool CheckSize_FatherName() {
			return this.FatherName == null || this.FatherName.Length <= 30;
		}
		private bool CheckSize_AME() {
			return this.AME == null || this.AME.Length <= 10;
		}
		private bool CheckSize_TIN() {
			return this.TIN == null || this.TIN.Length <= 9;
		}
		private bool CheckSize_Address() {
			return this.Address == null || this.Address.Length <= 50;
		}
		private bool CheckSize_AddressNum() {
			return this.AddressNum == null || this.AddressNum.Length <= 10;
		}
		/// <summary>
		/// The limit of 5 applies only to PostalCode, while ProjPostalCode allows 15.
		/// </summary>
		private bool CheckSize_PostalCode() {
			return this.PostalCode == null || this.PostalCode.Length <= 5;
		}
		private bool CheckSize_CityDescr() {
			return this.CityDescr == null || this.CityDescr.Length <= 30;
		}
		private bool CheckSize_FromMonth() {
			return this.FromMonth == null || this.FromMonth.Length <= 2;
		}
		private bool CheckSize_FromYear() {
			return this.FromYear == null || this.FromYear.Length <= 4;
		}
		private bool CheckSize_ToMonth() {
			return this.ToMonth == null || this.ToMonth.Length <= 2;
		}
		private bool CheckSize_ToYear() {
			return this.ToYear == null || this.ToYear.Length <= 4;
		}
		private bool CheckSize_AMOE() {
			return this.AMOE == null || this.AMOE.Length <= 50;
		}
		private bool CheckSize_ProjDescr() {
			return this.ProjDescr == null || this.ProjDescr.Length <= 100;
		}
		private bool CheckSize_ProjStreet() {
			return this.ProjStreet == null || this.ProjStreet.Length <= 50;
		}
		private bool CheckSize_ProjAddressNum() {
			return this.ProjAddressNum == null || this.ProjAddressNum.Length <= 15;
		}
		private bool CheckSize_ProjPostalCode() {
			return this.ProjPostalCode == null || this.ProjPostalCode.Length <= 15;
		}
		private bool CheckSize_ProjCityDescr() {
			return this.ProjCityDescr == null || this.ProjCityDescr.Length <= 30;
		}
		#endregion


        /// <summary>
        /// Starts from the base class's rule list and appends the required-value rules first, then
        /// one length rule per limited string. Each SimpleRule pairs a property name and a message
        /// with a check that returns true when the value is acceptable.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();

			/// Nullable Rules
			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			// The messages for CompID, CmpsID and SciiID use wording that differs from their
			// property names, so the property name passed as the first argument is what ties a
			// rule to its field.
			rules.Add(new SimpleRule("CompID", "Company cannot be null", CheckNull_CompID));
			rules.Add(new SimpleRule("CmpsID", "Company site cannot be null", CheckNull_CmpsID));
			rules.Add(new SimpleRule("StatementType", "Statement type cannot be null", CheckNull_StatementType));
			rules.Add(new SimpleRule("CityID", "CityID cannot be null", CheckNull_CityID));
			rules.Add(new SimpleRule("ExportedToFile", "Exported to file cannot be null", CheckNull_ExportedToFile));
			rules.Add(new SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null", CheckNull_IsModifiedByUser));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			rules.Add(new SimpleRule("SciiID", "Social insurance institution cannot be null", CheckNull_SciiID));

			/// Size Rules
			rules.Add(new SimpleRule("FileName", "FileName exceeds the maximum length assigned", CheckSize_FileName));
			rules.Add(new SimpleRule("Version", "Version exceeds the maximum length assigned", CheckSize_Version));
			rules.Add(new SimpleRule("SscoCode", "SscoCode exceeds the maximum length assigned", CheckSize_SscoCode));
			rules.Add(new SimpleRule("SscoDescription", "SscoDescription exceeds the maximum length assigned", CheckSize_SscoDescription));
			rules.Add(new SimpleRule("CompanyTitle", "CompanyTitle exceeds the maximum length assigned", CheckSize_CompanyTitle));
			rules.Add(new SimpleRule("CompanyName", "CompanyName exceeds the maximum length assigned", CheckSize_CompanyName));
			rules.Add(new SimpleRule("FatherName", "FatherName exceeds the maximum length assigned", CheckSize_FatherName));
			rules.Add(new SimpleRule("AME", "AME exceeds the maximum length assigned", CheckSize_AME));
			rules.Add(new SimpleRule("TIN", "TIN exceeds the maximum length assigned", CheckSize_TIN));
			rules.Add(new SimpleRule("Address", "Address exceeds the maximum length assigned", CheckSize_Address));
			rules.Add(new SimpleRule("AddressNum", "AddressNum exceeds the maximum length assigned", CheckSize_AddressNum));
			rules.Add(new SimpleRule("PostalCode", "PostalCode exceeds the maximum length assigned", CheckSize_PostalCode));
			rules.Add(new SimpleRule("CityDescr", "CityDescr exceeds the maximum length assigned", CheckSize_CityDescr));
			rules.Add(new SimpleRule("FromMonth", "FromMonth exceeds the maximum length assigned", CheckSize_FromMonth));
			rules.Add(new SimpleRule("FromYear", "FromYear exceeds the maximum length assigned", CheckSize_FromYear));
			rules.Add(new SimpleRule("ToMonth", "ToMonth exceeds the maximum length assigned", CheckSize_ToMonth));
			rules.Add(new SimpleRule("ToYear", "ToYear exceeds the maximum length assigned", CheckSize_ToYear));
			rules.Add(new SimpleRule("AMOE", "AMOE exceeds the maximum length assigned", CheckSize_AMOE));
			rules.Add(new SimpleRule("ProjDescr", "ProjDescr exceeds the maximum length assigned", CheckSize_ProjDescr));
			rules.Add(new SimpleRule("ProjStreet", "ProjStreet exceeds the maximum length assigned", CheckSize_ProjStreet));
			rules.Add(new SimpleRule("ProjAddressNum", "ProjAddressNum exceeds the maximum length assigned", CheckSize_ProjAddressNum));
			rules.Add(new SimpleRule("ProjPostalCode", "ProjPostalCode exceeds the maximum length assigned", CheckSize_ProjPostalCode));
			rules.Add(new SimpleRule("ProjCityDescr", "ProjCityDescr exceeds the maximum length assigned", CheckSize_ProjCityDescr));

            return rules;
        }

        /// <summary>
        /// Covers the required rules for ID, ExportedToFile, IsModifiedByUser and RevNum. CompID,
        /// CmpsID, StatementType, CityID and SciiID stay null until the caller sets them, so those
        /// rules fail until then.
        /// </summary>
        public override void InitDefaultValues() {
            // Goes through the virtual NewGuid, so a subclass can supply its own identifiers.
            this.ID = NewGuid();
			// The totals are set through their property setters, so the zero defaults also pass
			// through GetRoundedValue.
			this.TotalInsuredDays = 0;
			this.TotalWages = 0;
			this.TotalCharges = 0;
			this.ExportedToFile = 0;
			this.IsModifiedByUser = 0;
			this.RevNum = 1;
        }


        /// <summary>
        /// Returns the string form of slSys.NewGuid() and is overridable.
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }



		/// <summary>
		/// Only wraps the given row and context and sets no defaults, because seeding happens in
		/// InitDefaultValues.
		/// </summary>
		public plHeaderAPDDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {
		}

		/// <summary>
		/// Stays null until the first EmployeeData get creates the collection.
		/// </summary>
		plEmployeeDataAPDCollection _EmployeeData;

		// Enums
		public enum StatementTypeEnum : int {
			///<summary>
			///Normal
			///</summary>
			Normal = 1,

			///<summary>
			///Stopped
			///</summary>
			Stopped = 2,

			///<summary>
			///Resubmission
			///</summary>
			Resubmission = 3,

			///<summary>
			///Additional
			///</summary>
			Additional = 4,
		}


	}
}
