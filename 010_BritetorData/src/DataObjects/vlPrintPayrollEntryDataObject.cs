/*
 * Exposes a data row holding period, payroll, person, employment, company site, company and
 * currency columns as typed read-write properties. Every property goes through the base
 * slDataObject: getters call GetRawValue with the column name, and setters call
 * SetRawValueNullable for value types or SetRawValueString for text, so the class keeps no scalar
 * fields of its own. The Wage, Charge, OtherCharge, Time and Total collections are created on
 * first read and linked to this object, a relation name and the shared DataObjectContext.
 * CreateRules appends presence and maximum-length checks to the base list, each a delegate to a
 * private method that reads the current property value when the rule runs.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
    /// <summary>
    /// The rule messages in CreateRules name the column prefixes used below: CMPS columns belong to
    /// the company site, CMPSPR columns to the primary company site, EMPL to the employment, and
    /// TRANSCURR and BOOKCURR to the transaction and book currencies. The only instance state
    /// declared here is the five collection fields; every other value is read from and written to
    /// the row handled by the base class.
    /// </summary>
    public class vlPrintPayrollEntryDataObject : DalreTix.Base.DataObjects.slDataObject {

        /// <summary>
        /// Backing field for Wage, null until the Wage getter first runs; from then on it holds the
        /// one collection instance that every later read of Wage returns, because nothing in this
        /// class sets it back to null.
        /// </summary>
        private vlPrintPayrollEntryWageCollection _Wage;
        /// <summary>
        /// Backing field for Charge, filled on the first read of Charge in the same way as _Wage
        /// and never cleared by this class.
        /// </summary>
        private vlPrintPayrollEntryChargeCollection _Charge;
        /// <summary>
        /// Backing field for OtherCharge; like the other four, it is created on demand by its
        /// getter and not by the constructor.
        /// </summary>
        private vlPrintPayrollEntryOtherChargeCollection _OtherCharge;
        /// <summary>
        /// Backing field for Time, filled lazily by the Time getter; until that getter runs, no
        /// vlPrintPayrollEntryTimeCollection exists for this object.
        /// </summary>
        private vlPrintPayrollEntryTimeCollection _Time;
        /// <summary>
        /// Backing field for Total, the last of the five lazily created child collections.
        /// </summary>
        private vlPrintPayrollEntryTotalCollection _Total;

        /// <summary>
        /// Hands the row and context straight to the base constructor and does nothing else, so
        /// none of the five child collections exists when construction finishes. The collection
        /// getters later copy this.DataObjectContext, as it stands at the moment of each first
        /// read, into the collection they create.
        /// </summary>
        public vlPrintPayrollEntryDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext) {
        }

        #region Properties
        /// <summary>
        /// PERIODMONTH
        /// </summary>
        public System.Nullable<short> PERIODMONTH {
            get {
                // Returns the column as short?, so a caller must allow for no value. No rule added
                // in CreateRules requires this column or limits it to a month range, so any short
                // value, including 0 or 13, passes those rules.
                return this.GetRawValue<System.Nullable<short>>("PERIODMONTH");
            }
            set {
                // Both string arguments carry the same column name here, as in every setter of
                // this class. Renaming a column means changing both of them, the getter's name and
                // any SimpleRule in CreateRules naming it, because all of these are plain strings
                // that the compiler does not check against each other.
                this.SetRawValueNullable<short>("PERIODMONTH", "PERIODMONTH", value);
            }
        }

        /// <summary>
        /// PERIODYEAR
        /// </summary>
        public System.Nullable<int> PERIODYEAR {
            get {
                // PERIODYEAR uses int? rather than the short? used for the month and the code
                // columns; the getter's type argument and the setter's SetRawValueNullable<int>
                // are both int, and changing one without the other would read back a different
                // type than was written.
                return this.GetRawValue<System.Nullable<int>>("PERIODYEAR");
            }
            set {
                this.SetRawValueNullable<int>("PERIODYEAR", "PERIODYEAR", value);
            }
        }

        /// <summary>
        /// PERIODDATEFROM
        /// </summary>
        public System.Nullable<System.DateTime> PERIODDATEFROM {
            get {
                // PERIODDATEFROM has a presence rule: CheckNull_PERIODDATEFROM returns false
                // whenever this getter yields null, and the matching rule reports that the date
                // cannot be null.
                return this.GetRawValue<System.Nullable<System.DateTime>>("PERIODDATEFROM");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("PERIODDATEFROM", "PERIODDATEFROM", value);
            }
        }

        /// <summary>
        /// PERIODDATETO
        /// </summary>
        public System.Nullable<System.DateTime> PERIODDATETO {
            get {
                // PERIODDATETO also has only a presence rule. CreateRules does not compare it with
                // PERIODDATEFROM, so a row whose end date falls before its start date still passes
                // both date rules.
                return this.GetRawValue<System.Nullable<System.DateTime>>("PERIODDATETO");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("PERIODDATETO", "PERIODDATETO", value);
            }
        }

        /// <summary>
        /// PAYROLLTYPECODE
        /// </summary>
        public string PAYROLLTYPECODE {
            get {
                // PAYROLLTYPECODE is covered by two separate rules: CheckNull_PAYROLLTYPECODE
                // requires a non-null value and CheckSize_PAYROLLTYPECODE limits it to 15
                // characters. The payroll process and payroll level codes follow the same
                // presence-plus-length pattern with the same limit.
                return this.GetRawValue<string>("PAYROLLTYPECODE");
            }
            set {
                // Text columns go through SetRawValueString instead of SetRawValueNullable<T>,
                // since string is a reference type and cannot be wrapped in System.Nullable; a
                // null string is handed on to the base method as it is.
                this.SetRawValueString("PAYROLLTYPECODE", "PAYROLLTYPECODE", value);
            }
        }

        /// <summary>
        /// PAYROLLTYPEDESCR
        /// </summary>
        public string PAYROLLTYPEDESCR {
            get {
                // PAYROLLTYPEDESCR carries a 100-character length rule but no presence rule, so a
                // null description passes every rule that CreateRules adds.
                return this.GetRawValue<string>("PAYROLLTYPEDESCR");
            }
            set {
                this.SetRawValueString("PAYROLLTYPEDESCR", "PAYROLLTYPEDESCR", value);
            }
        }

        /// <summary>
        /// PAYROLLTYPEPTYPE
        /// </summary>
        public System.Nullable<short> PAYROLLTYPEPTYPE {
            get {
                // A required short? column: its presence check, CheckNull_PAYROLLTYPEPTYPE, widens
                // the value to int? before testing HasValue, which does not change the outcome.
                return this.GetRawValue<System.Nullable<short>>("PAYROLLTYPEPTYPE");
            }
            set {
                this.SetRawValueNullable<short>("PAYROLLTYPEPTYPE", "PAYROLLTYPEPTYPE", value);
            }
        }

        /// <summary>
        /// PAYROLLPROCESSCODE
        /// </summary>
        public string PAYROLLPROCESSCODE {
            get {
                return this.GetRawValue<string>("PAYROLLPROCESSCODE");
            }
            set {
                this.SetRawValueString("PAYROLLPROCESSCODE", "PAYROLLPROCESSCODE", value);
            }
        }

        /// <summary>
        /// PAYROLLPROCESSDESCR
        /// </summary>
        public string PAYROLLPROCESSDESCR {
            get {
                return this.GetRawValue<string>("PAYROLLPROCESSDESCR");
            }
            set {
                this.SetRawValueString("PAYROLLPROCESSDESCR", "PAYROLLPROCESSDESCR", value);
            }
        }

        /// <summary>
        /// PAYROLLPROCESSPPROCESS
        /// </summary>
        public System.Nullable<short> PAYROLLPROCESSPPROCESS {
            get {
                // PAYROLLPROCESSPPROCESS is required by CheckNull_PAYROLLPROCESSPPROCESS; no rule
                // restricts which short values it may hold.
                return this.GetRawValue<System.Nullable<short>>("PAYROLLPROCESSPPROCESS");
            }
            set {
                this.SetRawValueNullable<short>("PAYROLLPROCESSPPROCESS", "PAYROLLPROCESSPPROCESS", value);
            }
        }

        /// <summary>
        /// PAYROLLLEVELCODE
        /// </summary>
        public string PAYROLLLEVELCODE {
            get {
                return this.GetRawValue<string>("PAYROLLLEVELCODE");
            }
            set {
                this.SetRawValueString("PAYROLLLEVELCODE", "PAYROLLLEVELCODE", value);
            }
        }

        /// <summary>
        /// PAYROLLLEVELDESCR
        /// </summary>
        public string PAYROLLLEVELDESCR {
            get {
                return this.GetRawValue<string>("PAYROLLLEVELDESCR");
            }
            set {
                this.SetRawValueString("PAYROLLLEVELDESCR", "PAYROLLLEVELDESCR", value);
            }
        }

        /// <summary>
        /// PAYROLLLEVELPLEVEL
        /// </summary>
        public System.Nullable<short> PAYROLLLEVELPLEVEL {
            get {
                // PAYROLLLEVELPLEVEL is the third required short? column of the payroll group,
                // checked for presence only.
                return this.GetRawValue<System.Nullable<short>>("PAYROLLLEVELPLEVEL");
            }
            set {
                this.SetRawValueNullable<short>("PAYROLLLEVELPLEVEL", "PAYROLLLEVELPLEVEL", value);
            }
        }

        /// <summary>
        /// ATTEMPT
        /// </summary>
        public System.Nullable<short> ATTEMPT {
            get {
                // ATTEMPT is a short?, so it holds at most 32767; the setter takes a short, so a
                // caller holding an int count needs an explicit cast before the value reaches
                // SetRawValueNullable. Its only rule is presence.
                return this.GetRawValue<System.Nullable<short>>("ATTEMPT");
            }
            set {
                this.SetRawValueNullable<short>("ATTEMPT", "ATTEMPT", value);
            }
        }

        /// <summary>
        /// PAYMENTDATE
        /// </summary>
        public System.Nullable<System.DateTime> PAYMENTDATE {
            get {
                // PAYMENTDATE must be present; no rule relates it to PERIODDATEFROM or
                // PERIODDATETO.
                return this.GetRawValue<System.Nullable<System.DateTime>>("PAYMENTDATE");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("PAYMENTDATE", "PAYMENTDATE", value);
            }
        }

        /// <summary>
        /// CONTACTCODE
        /// </summary>
        public string CONTACTCODE {
            get {
                // CONTACTCODE has a presence rule and a 50-character limit; CONTRACTDESCR, the
                // next property, is optional and allows up to 255 characters.
                return this.GetRawValue<string>("CONTACTCODE");
            }
            set {
                this.SetRawValueString("CONTACTCODE", "CONTACTCODE", value);
            }
        }

        /// <summary>
        /// CONTRACTDESCR
        /// </summary>
        public string CONTRACTDESCR {
            get {
                return this.GetRawValue<string>("CONTRACTDESCR");
            }
            set {
                this.SetRawValueString("CONTRACTDESCR", "CONTRACTDESCR", value);
            }
        }

        /// <summary>
        /// PERSONCODE
        /// </summary>
        public string PERSONCODE {
            get {
                // PERSONCODE, PERSONNAME and PERSONSURNAME are the only person columns with
                // presence rules; every other PERSON column, including the identity, passport,
                // address and contact fields, carries at most a length limit.
                return this.GetRawValue<string>("PERSONCODE");
            }
            set {
                this.SetRawValueString("PERSONCODE", "PERSONCODE", value);
            }
        }

        /// <summary>
        /// PERSONNAME
        /// </summary>
        public string PERSONNAME {
            get {
                return this.GetRawValue<string>("PERSONNAME");
            }
            set {
                this.SetRawValueString("PERSONNAME", "PERSONNAME", value);
            }
        }

        /// <summary>
        /// PERSONSURNAME
        /// </summary>
        public string PERSONSURNAME {
            get {
                return this.GetRawValue<string>("PERSONSURNAME");
            }
            set {
                this.SetRawValueString("PERSONSURNAME", "PERSONSURNAME", value);
            }
        }

        /// <summary>
        /// PERSONTIN
        /// </summary>
        public string PERSONTIN {
            get {
                // PERSONTIN is limited to 25 characters by CheckSize_PERSONTIN; only the length is
                // checked, so any characters within that length pass.
                return this.GetRawValue<string>("PERSONTIN");
            }
            set {
                this.SetRawValueString("PERSONTIN", "PERSONTIN", value);
            }
        }

        /// <summary>
        /// COUNTRYDESCR
        /// </summary>
        public string COUNTRYDESCR {
            get {
                return this.GetRawValue<string>("COUNTRYDESCR");
            }
            set {
                this.SetRawValueString("COUNTRYDESCR", "COUNTRYDESCR", value);
            }
        }

        /// <summary>
        /// PREFDESCR
        /// </summary>
        public string PREFDESCR {
            get {
                return this.GetRawValue<string>("PREFDESCR");
            }
            set {
                this.SetRawValueString("PREFDESCR", "PREFDESCR", value);
            }
        }

        /// <summary>
        /// REGIONDESCR
        /// </summary>
        public string REGIONDESCR {
            get {
                return this.GetRawValue<string>("REGIONDESCR");
            }
            set {
                this.SetRawValueString("REGIONDESCR", "REGIONDESCR", value);
            }
        }

        /// <summary>
        /// TAXOFFICEDESCR
        /// </summary>
        public string TAXOFFICEDESCR {
            get {
                return this.GetRawValue<string>("TAXOFFICEDESCR");
            }
            set {
                this.SetRawValueString("TAXOFFICEDESCR", "TAXOFFICEDESCR", value);
            }
        }

        /// <summary>
        /// PERSONIDENTITYCARD
        /// </summary>
        public string PERSONIDENTITYCARD {
            get {
                // PERSONIDENTITYCARD shares the 25-character limit of PERSONTIN, while the issuing
                // authority in the next property allows 50.
                return this.GetRawValue<string>("PERSONIDENTITYCARD");
            }
            set {
                this.SetRawValueString("PERSONIDENTITYCARD", "PERSONIDENTITYCARD", value);
            }
        }

        /// <summary>
        /// PERSONIDENTITYISSUEAUTH
        /// </summary>
        public string PERSONIDENTITYISSUEAUTH {
            get {
                return this.GetRawValue<string>("PERSONIDENTITYISSUEAUTH");
            }
            set {
                this.SetRawValueString("PERSONIDENTITYISSUEAUTH", "PERSONIDENTITYISSUEAUTH", value);
            }
        }

        /// <summary>
        /// PERSONIDENTITYISSUEDATE
        /// </summary>
        public System.Nullable<System.DateTime> PERSONIDENTITYISSUEDATE {
            get {
                // PERSONIDENTITYISSUEDATE, like PERSONBIRTHDAY and PERSONPASSPORTISSUEDATE, has no
                // rule in CreateRules; any DateTime value or null passes there.
                return this.GetRawValue<System.Nullable<System.DateTime>>("PERSONIDENTITYISSUEDATE");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("PERSONIDENTITYISSUEDATE", "PERSONIDENTITYISSUEDATE", value);
            }
        }

        /// <summary>
        /// PERSONFATHERSNAME
        /// </summary>
        public string PERSONFATHERSNAME {
            get {
                return this.GetRawValue<string>("PERSONFATHERSNAME");
            }
            set {
                this.SetRawValueString("PERSONFATHERSNAME", "PERSONFATHERSNAME", value);
            }
        }

        /// <summary>
        /// PERSONSPOUSENAME
        /// </summary>
        public string PERSONSPOUSENAME {
            get {
                return this.GetRawValue<string>("PERSONSPOUSENAME");
            }
            set {
                this.SetRawValueString("PERSONSPOUSENAME", "PERSONSPOUSENAME", value);
            }
        }

        /// <summary>
        /// PERSONMAIDENNAME
        /// </summary>
        public string PERSONMAIDENNAME {
            get {
                return this.GetRawValue<string>("PERSONMAIDENNAME");
            }
            set {
                this.SetRawValueString("PERSONMAIDENNAME", "PERSONMAIDENNAME", value);
            }
        }

        /// <summary>
        /// PERSONBIRTHPLACE
        /// </summary>
        public string PERSONBIRTHPLACE {
            get {
                return this.GetRawValue<string>("PERSONBIRTHPLACE");
            }
            set {
                this.SetRawValueString("PERSONBIRTHPLACE", "PERSONBIRTHPLACE", value);
            }
        }

        /// <summary>
        /// PERSONBIRTHDAY
        /// </summary>
        public System.Nullable<System.DateTime> PERSONBIRTHDAY {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("PERSONBIRTHDAY");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("PERSONBIRTHDAY", "PERSONBIRTHDAY", value);
            }
        }

        /// <summary>
        /// PERSONMOTHERNAME
        /// </summary>
        public string PERSONMOTHERNAME {
            get {
                return this.GetRawValue<string>("PERSONMOTHERNAME");
            }
            set {
                this.SetRawValueString("PERSONMOTHERNAME", "PERSONMOTHERNAME", value);
            }
        }

        /// <summary>
        /// PERSONPASSPORT
        /// </summary>
        public string PERSONPASSPORT {
            get {
                return this.GetRawValue<string>("PERSONPASSPORT");
            }
            set {
                this.SetRawValueString("PERSONPASSPORT", "PERSONPASSPORT", value);
            }
        }

        /// <summary>
        /// PERSONPASSPORTISSUEAUTH
        /// </summary>
        public string PERSONPASSPORTISSUEAUTH {
            get {
                return this.GetRawValue<string>("PERSONPASSPORTISSUEAUTH");
            }
            set {
                this.SetRawValueString("PERSONPASSPORTISSUEAUTH", "PERSONPASSPORTISSUEAUTH", value);
            }
        }

        /// <summary>
        /// PERSONPASSPORTISSUEDATE
        /// </summary>
        public System.Nullable<System.DateTime> PERSONPASSPORTISSUEDATE {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("PERSONPASSPORTISSUEDATE");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("PERSONPASSPORTISSUEDATE", "PERSONPASSPORTISSUEDATE", value);
            }
        }

        /// <summary>
        /// PERSONSTREET
        /// </summary>
        public string PERSONSTREET {
            get {
                return this.GetRawValue<string>("PERSONSTREET");
            }
            set {
                this.SetRawValueString("PERSONSTREET", "PERSONSTREET", value);
            }
        }

        /// <summary>
        /// PERSONSTREETNUMBER
        /// </summary>
        public string PERSONSTREETNUMBER {
            get {
                return this.GetRawValue<string>("PERSONSTREETNUMBER");
            }
            set {
                this.SetRawValueString("PERSONSTREETNUMBER", "PERSONSTREETNUMBER", value);
            }
        }

        /// <summary>
        /// PERSONPOSTALCODE
        /// </summary>
        public string PERSONPOSTALCODE {
            get {
                return this.GetRawValue<string>("PERSONPOSTALCODE");
            }
            set {
                this.SetRawValueString("PERSONPOSTALCODE", "PERSONPOSTALCODE", value);
            }
        }

        /// <summary>
        /// PERSONPHONE1
        /// </summary>
        public string PERSONPHONE1 {
            get {
                return this.GetRawValue<string>("PERSONPHONE1");
            }
            set {
                this.SetRawValueString("PERSONPHONE1", "PERSONPHONE1", value);
            }
        }

        /// <summary>
        /// PERSONPHONE2
        /// </summary>
        public string PERSONPHONE2 {
            get {
                return this.GetRawValue<string>("PERSONPHONE2");
            }
            set {
                this.SetRawValueString("PERSONPHONE2", "PERSONPHONE2", value);
            }
        }

        /// <summary>
        /// PERSONCELLPHONE
        /// </summary>
        public string PERSONCELLPHONE {
            get {
                return this.GetRawValue<string>("PERSONCELLPHONE");
            }
            set {
                this.SetRawValueString("PERSONCELLPHONE", "PERSONCELLPHONE", value);
            }
        }

        /// <summary>
        /// PERSONEMAIL
        /// </summary>
        public string PERSONEMAIL {
            get {
                // PERSONEMAIL is limited to 50 characters; its format is not examined by any rule
                // here.
                return this.GetRawValue<string>("PERSONEMAIL");
            }
            set {
                this.SetRawValueString("PERSONEMAIL", "PERSONEMAIL", value);
            }
        }

        /// <summary>
        /// PERSONFAX
        /// </summary>
        public string PERSONFAX {
            get {
                return this.GetRawValue<string>("PERSONFAX");
            }
            set {
                this.SetRawValueString("PERSONFAX", "PERSONFAX", value);
            }
        }

        /// <summary>
        /// PERSONGENDER
        /// </summary>
        public System.Nullable<short> PERSONGENDER {
            get {
                // PERSONGENDER is a raw short? code; this class neither maps it to names nor
                // limits its range, and no rule requires it.
                return this.GetRawValue<System.Nullable<short>>("PERSONGENDER");
            }
            set {
                this.SetRawValueNullable<short>("PERSONGENDER", "PERSONGENDER", value);
            }
        }

        /// <summary>
        /// NATIONALITYDESCR
        /// </summary>
        public string NATIONALITYDESCR {
            get {
                return this.GetRawValue<string>("NATIONALITYDESCR");
            }
            set {
                this.SetRawValueString("NATIONALITYDESCR", "NATIONALITYDESCR", value);
            }
        }

        /// <summary>
        /// CITIZENSHIPDESCR
        /// </summary>
        public string CITIZENSHIPDESCR {
            get {
                return this.GetRawValue<string>("CITIZENSHIPDESCR");
            }
            set {
                this.SetRawValueString("CITIZENSHIPDESCR", "CITIZENSHIPDESCR", value);
            }
        }

        /// <summary>
        /// PERSONMARITALSTATUS
        /// </summary>
        public System.Nullable<short> PERSONMARITALSTATUS {
            get {
                // PERSONMARITALSTATUS is handled like PERSONGENDER: a short? code with no rule and
                // no translation in this class.
                return this.GetRawValue<System.Nullable<short>>("PERSONMARITALSTATUS");
            }
            set {
                this.SetRawValueNullable<short>("PERSONMARITALSTATUS", "PERSONMARITALSTATUS", value);
            }
        }

        /// <summary>
        /// EMPLCODE
        /// </summary>
        public string EMPLCODE {
            get {
                return this.GetRawValue<string>("EMPLCODE");
            }
            set {
                this.SetRawValueString("EMPLCODE", "EMPLCODE", value);
            }
        }

        /// <summary>
        /// EMPLDESCR
        /// </summary>
        public string EMPLDESCR {
            get {
                return this.GetRawValue<string>("EMPLDESCR");
            }
            set {
                this.SetRawValueString("EMPLDESCR", "EMPLDESCR", value);
            }
        }

        /// <summary>
        /// HIREDATE
        /// </summary>
        public System.Nullable<System.DateTime> HIREDATE {
            get {
                // HIREDATE and EMPLENDDATE are DateTime? columns with no rules; EMPLENDDATE may be
                // null, and nothing here compares it with HIREDATE.
                return this.GetRawValue<System.Nullable<System.DateTime>>("HIREDATE");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("HIREDATE", "HIREDATE", value);
            }
        }

        /// <summary>
        /// EMPLENDDATE
        /// </summary>
        public System.Nullable<System.DateTime> EMPLENDDATE {
            get {
                return this.GetRawValue<System.Nullable<System.DateTime>>("EMPLENDDATE");
            }
            set {
                this.SetRawValueNullable<System.DateTime>("EMPLENDDATE", "EMPLENDDATE", value);
            }
        }

        /// <summary>
        /// PLDESCRIPTION
        /// </summary>
        public string PLDESCRIPTION {
            get {
                return this.GetRawValue<string>("PLDESCRIPTION");
            }
            set {
                this.SetRawValueString("PLDESCRIPTION", "PLDESCRIPTION", value);
            }
        }

        /// <summary>
        /// EMPLACTIVE
        /// </summary>
        public System.Nullable<short> EMPLACTIVE {
            get {
                // EMPLACTIVE is a short? with a presence rule only; 0, 1 or any other short pass
                // alike, because CheckNull_EMPLACTIVE tests HasValue and not the number.
                return this.GetRawValue<System.Nullable<short>>("EMPLACTIVE");
            }
            set {
                this.SetRawValueNullable<short>("EMPLACTIVE", "EMPLACTIVE", value);
            }
        }

        /// <summary>
        /// PARALLELEMPL
        /// </summary>
        public System.Nullable<short> PARALLELEMPL {
            get {
                // PARALLELEMPL is checked the same way as EMPLACTIVE: any stored short passes, and
                // only a missing value fails.
                return this.GetRawValue<System.Nullable<short>>("PARALLELEMPL");
            }
            set {
                this.SetRawValueNullable<short>("PARALLELEMPL", "PARALLELEMPL", value);
            }
        }

        /// <summary>
        /// POSITIONDESCR
        /// </summary>
        public string POSITIONDESCR {
            get {
                return this.GetRawValue<string>("POSITIONDESCR");
            }
            set {
                this.SetRawValueString("POSITIONDESCR", "POSITIONDESCR", value);
            }
        }

        /// <summary>
        /// PAYMENTTERMDESCR
        /// </summary>
        public string PAYMENTTERMDESCR {
            get {
                return this.GetRawValue<string>("PAYMENTTERMDESCR");
            }
            set {
                this.SetRawValueString("PAYMENTTERMDESCR", "PAYMENTTERMDESCR", value);
            }
        }

        /// <summary>
        /// EMPLSALARY
        /// </summary>
        public System.Nullable<decimal> EMPLSALARY {
            get {
                // EMPLSALARY is the only decimal column in the class and has no rule. The decimal
                // type holds the amount without binary floating-point rounding, and this class
                // applies no currency decimal count to it.
                return this.GetRawValue<System.Nullable<decimal>>("EMPLSALARY");
            }
            set {
                this.SetRawValueNullable<decimal>("EMPLSALARY", "EMPLSALARY", value);
            }
        }

        /// <summary>
        /// EMPLOYMENTMODELDESCR
        /// </summary>
        public string EMPLOYMENTMODELDESCR {
            get {
                return this.GetRawValue<string>("EMPLOYMENTMODELDESCR");
            }
            set {
                this.SetRawValueString("EMPLOYMENTMODELDESCR", "EMPLOYMENTMODELDESCR", value);
            }
        }

        /// <summary>
        /// PAYMENTKINDTYPE
        /// </summary>
        public System.Nullable<short> PAYMENTKINDTYPE {
            get {
                // PAYMENTKINDTYPE is an optional short? code; its description column follows with
                // a 100-character limit.
                return this.GetRawValue<System.Nullable<short>>("PAYMENTKINDTYPE");
            }
            set {
                this.SetRawValueNullable<short>("PAYMENTKINDTYPE", "PAYMENTKINDTYPE", value);
            }
        }

        /// <summary>
        /// PAYMENTKINDDESCR
        /// </summary>
        public string PAYMENTKINDDESCR {
            get {
                return this.GetRawValue<string>("PAYMENTKINDDESCR");
            }
            set {
                this.SetRawValueString("PAYMENTKINDDESCR", "PAYMENTKINDDESCR", value);
            }
        }

        /// <summary>
        /// BANKDESCR
        /// </summary>
        public string BANKDESCR {
            get {
                return this.GetRawValue<string>("BANKDESCR");
            }
            set {
                this.SetRawValueString("BANKDESCR", "BANKDESCR", value);
            }
        }

        /// <summary>
        /// CMPSID
        /// </summary>
        public string CMPSID {
            get {
                // CMPSID and CMPSCOMPID are required strings with no length rule, unlike CMPSCODE
                // with its 15-character limit and CMPSDESCR with 100.
                return this.GetRawValue<string>("CMPSID");
            }
            set {
                this.SetRawValueString("CMPSID", "CMPSID", value);
            }
        }

        /// <summary>
        /// CMPSCOMPID
        /// </summary>
        public string CMPSCOMPID {
            get {
                return this.GetRawValue<string>("CMPSCOMPID");
            }
            set {
                this.SetRawValueString("CMPSCOMPID", "CMPSCOMPID", value);
            }
        }

        /// <summary>
        /// CMPSPRIMARY
        /// </summary>
        public System.Nullable<short> CMPSPRIMARY {
            get {
                // CMPSPRIMARY is a required short?; the rule tests only that some value is
                // present.
                return this.GetRawValue<System.Nullable<short>>("CMPSPRIMARY");
            }
            set {
                this.SetRawValueNullable<short>("CMPSPRIMARY", "CMPSPRIMARY", value);
            }
        }

        /// <summary>
        /// CMPSCODE
        /// </summary>
        public string CMPSCODE {
            get {
                return this.GetRawValue<string>("CMPSCODE");
            }
            set {
                this.SetRawValueString("CMPSCODE", "CMPSCODE", value);
            }
        }

        /// <summary>
        /// CMPSDESCR
        /// </summary>
        public string CMPSDESCR {
            get {
                return this.GetRawValue<string>("CMPSDESCR");
            }
            set {
                this.SetRawValueString("CMPSDESCR", "CMPSDESCR", value);
            }
        }

        /// <summary>
        /// CMPSPHONE1
        /// </summary>
        public string CMPSPHONE1 {
            get {
                return this.GetRawValue<string>("CMPSPHONE1");
            }
            set {
                this.SetRawValueString("CMPSPHONE1", "CMPSPHONE1", value);
            }
        }

        /// <summary>
        /// CMPSPHONE2
        /// </summary>
        public string CMPSPHONE2 {
            get {
                return this.GetRawValue<string>("CMPSPHONE2");
            }
            set {
                this.SetRawValueString("CMPSPHONE2", "CMPSPHONE2", value);
            }
        }

        /// <summary>
        /// CMPSFAX
        /// </summary>
        public string CMPSFAX {
            get {
                return this.GetRawValue<string>("CMPSFAX");
            }
            set {
                this.SetRawValueString("CMPSFAX", "CMPSFAX", value);
            }
        }

        /// <summary>
        /// CMPSEMAIL
        /// </summary>
        public string CMPSEMAIL {
            get {
                // CMPSEMAIL and CMPSURL each allow 50 characters, the same limit as the person
                // e-mail.
                return this.GetRawValue<string>("CMPSEMAIL");
            }
            set {
                this.SetRawValueString("CMPSEMAIL", "CMPSEMAIL", value);
            }
        }

        /// <summary>
        /// CMPSURL
        /// </summary>
        public string CMPSURL {
            get {
                return this.GetRawValue<string>("CMPSURL");
            }
            set {
                this.SetRawValueString("CMPSURL", "CMPSURL", value);
            }
        }

        /// <summary>
        /// CMPSSTREET
        /// </summary>
        public string CMPSSTREET {
            get {
                return this.GetRawValue<string>("CMPSSTREET");
            }
            set {
                this.SetRawValueString("CMPSSTREET", "CMPSSTREET", value);
            }
        }

        /// <summary>
        /// CMPSSTRTNMBR
        /// </summary>
        public string CMPSSTRTNMBR {
            get {
                return this.GetRawValue<string>("CMPSSTRTNMBR");
            }
            set {
                this.SetRawValueString("CMPSSTRTNMBR", "CMPSSTRTNMBR", value);
            }
        }

        /// <summary>
        /// CMPSPOSTALCODE
        /// </summary>
        public string CMPSPOSTALCODE {
            get {
                return this.GetRawValue<string>("CMPSPOSTALCODE");
            }
            set {
                this.SetRawValueString("CMPSPOSTALCODE", "CMPSPOSTALCODE", value);
            }
        }

        /// <summary>
        /// CMPSTAXODESCR
        /// </summary>
        public string CMPSTAXODESCR {
            get {
                return this.GetRawValue<string>("CMPSTAXODESCR");
            }
            set {
                this.SetRawValueString("CMPSTAXODESCR", "CMPSTAXODESCR", value);
            }
        }

        /// <summary>
        /// CMPSPROFDESCR
        /// </summary>
        public string CMPSPROFDESCR {
            get {
                return this.GetRawValue<string>("CMPSPROFDESCR");
            }
            set {
                this.SetRawValueString("CMPSPROFDESCR", "CMPSPROFDESCR", value);
            }
        }

        /// <summary>
        /// CMPSREGNDESCR
        /// </summary>
        public string CMPSREGNDESCR {
            get {
                return this.GetRawValue<string>("CMPSREGNDESCR");
            }
            set {
                this.SetRawValueString("CMPSREGNDESCR", "CMPSREGNDESCR", value);
            }
        }

        /// <summary>
        /// CMPSPREFDESCR
        /// </summary>
        public string CMPSPREFDESCR {
            get {
                return this.GetRawValue<string>("CMPSPREFDESCR");
            }
            set {
                this.SetRawValueString("CMPSPREFDESCR", "CMPSPREFDESCR", value);
            }
        }

        /// <summary>
        /// CMPSCTRNDESCR
        /// </summary>
        public string CMPSCTRNDESCR {
            get {
                return this.GetRawValue<string>("CMPSCTRNDESCR");
            }
            set {
                this.SetRawValueString("CMPSCTRNDESCR", "CMPSCTRNDESCR", value);
            }
        }

        /// <summary>
        /// COMPID
        /// </summary>
        public string COMPID {
            get {
                // COMPID is required and has no length rule; COMPANYCODE, next, is required and
                // limited to 50 characters, more than the 15 allowed for CMPSCODE.
                return this.GetRawValue<string>("COMPID");
            }
            set {
                this.SetRawValueString("COMPID", "COMPID", value);
            }
        }

        /// <summary>
        /// COMPANYCODE
        /// </summary>
        public string COMPANYCODE {
            get {
                return this.GetRawValue<string>("COMPANYCODE");
            }
            set {
                this.SetRawValueString("COMPANYCODE", "COMPANYCODE", value);
            }
        }

        /// <summary>
        /// COMPANYTITLE
        /// </summary>
        public string COMPANYTITLE {
            get {
                return this.GetRawValue<string>("COMPANYTITLE");
            }
            set {
                this.SetRawValueString("COMPANYTITLE", "COMPANYTITLE", value);
            }
        }

        /// <summary>
        /// COMPDISTVTITLE
        /// </summary>
        public string COMPDISTVTITLE {
            get {
                // COMPDISTVTITLE is optional and limited to 100 characters, the same limit as
                // COMPANYTITLE, which is required.
                return this.GetRawValue<string>("COMPDISTVTITLE");
            }
            set {
                this.SetRawValueString("COMPDISTVTITLE", "COMPDISTVTITLE", value);
            }
        }

        /// <summary>
        /// COMPTIN
        /// </summary>
        public string COMPTIN {
            get {
                return this.GetRawValue<string>("COMPTIN");
            }
            set {
                this.SetRawValueString("COMPTIN", "COMPTIN", value);
            }
        }

        /// <summary>
        /// COMPTAXODESCR
        /// </summary>
        public string COMPTAXODESCR {
            get {
                return this.GetRawValue<string>("COMPTAXODESCR");
            }
            set {
                this.SetRawValueString("COMPTAXODESCR", "COMPTAXODESCR", value);
            }
        }

        /// <summary>
        /// COMPPROFDESCR
        /// </summary>
        public string COMPPROFDESCR {
            get {
                return this.GetRawValue<string>("COMPPROFDESCR");
            }
            set {
                this.SetRawValueString("COMPPROFDESCR", "COMPPROFDESCR", value);
            }
        }

        /// <summary>
        /// CMPSPRCODE
        /// </summary>
        public string CMPSPRCODE {
            get {
                // The CMPSPR columns repeat the CMPS set for the primary company site. Only
                // CMPSPRCODE and CMPSPRDESCR are required, and each CMPSPR length limit equals the
                // one on the CMPS column with the same suffix, such as 15 for the code and 25 for
                // each phone.
                return this.GetRawValue<string>("CMPSPRCODE");
            }
            set {
                this.SetRawValueString("CMPSPRCODE", "CMPSPRCODE", value);
            }
        }

        /// <summary>
        /// CMPSPRDESCR
        /// </summary>
        public string CMPSPRDESCR {
            get {
                return this.GetRawValue<string>("CMPSPRDESCR");
            }
            set {
                this.SetRawValueString("CMPSPRDESCR", "CMPSPRDESCR", value);
            }
        }

        /// <summary>
        /// CMPSPRPHONE1
        /// </summary>
        public string CMPSPRPHONE1 {
            get {
                return this.GetRawValue<string>("CMPSPRPHONE1");
            }
            set {
                this.SetRawValueString("CMPSPRPHONE1", "CMPSPRPHONE1", value);
            }
        }

        /// <summary>
        /// CMPSPRPHONE2
        /// </summary>
        public string CMPSPRPHONE2 {
            get {
                return this.GetRawValue<string>("CMPSPRPHONE2");
            }
            set {
                this.SetRawValueString("CMPSPRPHONE2", "CMPSPRPHONE2", value);
            }
        }

        /// <summary>
        /// CMPSPRFAX
        /// </summary>
        public string CMPSPRFAX {
            get {
                return this.GetRawValue<string>("CMPSPRFAX");
            }
            set {
                this.SetRawValueString("CMPSPRFAX", "CMPSPRFAX", value);
            }
        }

        /// <summary>
        /// CMPSPREMAIL
        /// </summary>
        public string CMPSPREMAIL {
            get {
                return this.GetRawValue<string>("CMPSPREMAIL");
            }
            set {
                this.SetRawValueString("CMPSPREMAIL", "CMPSPREMAIL", value);
            }
        }

        /// <summary>
        /// CMPSPRURL
        /// </summary>
        public string CMPSPRURL {
            get {
                return this.GetRawValue<string>("CMPSPRURL");
            }
            set {
                this.SetRawValueString("CMPSPRURL", "CMPSPRURL", value);
            }
        }

        /// <summary>
        /// CMPSPRSTREET
        /// </summary>
        public string CMPSPRSTREET {
            get {
                return this.GetRawValue<string>("CMPSPRSTREET");
            }
            set {
                this.SetRawValueString("CMPSPRSTREET", "CMPSPRSTREET", value);
            }
        }

        /// <summary>
        /// CMPSPRSTRTNMBR
        /// </summary>
        public string CMPSPRSTRTNMBR {
            get {
                return this.GetRawValue<string>("CMPSPRSTRTNMBR");
            }
            set {
                this.SetRawValueString("CMPSPRSTRTNMBR", "CMPSPRSTRTNMBR", value);
            }
        }

        /// <summary>
        /// CMPSPRPOSTALCODE
        /// </summary>
        public string CMPSPRPOSTALCODE {
            get {
                return this.GetRawValue<string>("CMPSPRPOSTALCODE");
            }
            set {
                this.SetRawValueString("CMPSPRPOSTALCODE", "CMPSPRPOSTALCODE", value);
            }
        }

        /// <summary>
        /// CMPSPRTAXODESCR
        /// </summary>
        public string CMPSPRTAXODESCR {
            get {
                return this.GetRawValue<string>("CMPSPRTAXODESCR");
            }
            set {
                this.SetRawValueString("CMPSPRTAXODESCR", "CMPSPRTAXODESCR", value);
            }
        }

        /// <summary>
        /// CMPSPRPROFDESCR
        /// </summary>
        public string CMPSPRPROFDESCR {
            get {
                return this.GetRawValue<string>("CMPSPRPROFDESCR");
            }
            set {
                this.SetRawValueString("CMPSPRPROFDESCR", "CMPSPRPROFDESCR", value);
            }
        }

        /// <summary>
        /// CMPSPRREGNDESCR
        /// </summary>
        public string CMPSPRREGNDESCR {
            get {
                return this.GetRawValue<string>("CMPSPRREGNDESCR");
            }
            set {
                this.SetRawValueString("CMPSPRREGNDESCR", "CMPSPRREGNDESCR", value);
            }
        }

        /// <summary>
        /// CMPSPRPREFDESCR
        /// </summary>
        public string CMPSPRPREFDESCR {
            get {
                return this.GetRawValue<string>("CMPSPRPREFDESCR");
            }
            set {
                this.SetRawValueString("CMPSPRPREFDESCR", "CMPSPRPREFDESCR", value);
            }
        }

        /// <summary>
        /// CMPSPRCTRNDESCR
        /// </summary>
        public string CMPSPRCTRNDESCR {
            get {
                return this.GetRawValue<string>("CMPSPRCTRNDESCR");
            }
            set {
                this.SetRawValueString("CMPSPRCTRNDESCR", "CMPSPRCTRNDESCR", value);
            }
        }

        /// <summary>
        /// TRANSCURRSYMBOL
        /// </summary>
        public string TRANSCURRSYMBOL {
            get {
                // TRANSCURRSYMBOL is required and at most 5 characters, the shortest limit in the
                // class; BOOKCURRSYMBOL has the same 5-character limit.
                return this.GetRawValue<string>("TRANSCURRSYMBOL");
            }
            set {
                this.SetRawValueString("TRANSCURRSYMBOL", "TRANSCURRSYMBOL", value);
            }
        }

        /// <summary>
        /// TRANSCURRDESCR
        /// </summary>
        public string TRANSCURRDESCR {
            get {
                return this.GetRawValue<string>("TRANSCURRDESCR");
            }
            set {
                this.SetRawValueString("TRANSCURRDESCR", "TRANSCURRDESCR", value);
            }
        }

        /// <summary>
        /// TRANSCURRVALUEDECS
        /// </summary>
        public System.Nullable<short> TRANSCURRVALUEDECS {
            get {
                // TRANSCURRVALUEDECS and TRANSCURRPRICEDECS hold the decimal counts named in their
                // rule messages as short?; both must be present, but no rule bounds them, so a
                // negative count passes.
                return this.GetRawValue<System.Nullable<short>>("TRANSCURRVALUEDECS");
            }
            set {
                this.SetRawValueNullable<short>("TRANSCURRVALUEDECS", "TRANSCURRVALUEDECS", value);
            }
        }

        /// <summary>
        /// TRANSCURRPRICEDECS
        /// </summary>
        public System.Nullable<short> TRANSCURRPRICEDECS {
            get {
                return this.GetRawValue<System.Nullable<short>>("TRANSCURRPRICEDECS");
            }
            set {
                this.SetRawValueNullable<short>("TRANSCURRPRICEDECS", "TRANSCURRPRICEDECS", value);
            }
        }

        /// <summary>
        /// BOOKCURRSYMBOL
        /// </summary>
        public string BOOKCURRSYMBOL {
            get {
                return this.GetRawValue<string>("BOOKCURRSYMBOL");
            }
            set {
                this.SetRawValueString("BOOKCURRSYMBOL", "BOOKCURRSYMBOL", value);
            }
        }

        /// <summary>
        /// BOOKCURRDESCR
        /// </summary>
        public string BOOKCURRDESCR {
            get {
                return this.GetRawValue<string>("BOOKCURRDESCR");
            }
            set {
                this.SetRawValueString("BOOKCURRDESCR", "BOOKCURRDESCR", value);
            }
        }

        /// <summary>
        /// BOOKCURRVALUEDECS
        /// </summary>
        public System.Nullable<short> BOOKCURRVALUEDECS {
            get {
                // BOOKCURRVALUEDECS must be present, checked by CheckNull_BOOKCURRVALUEDECS
                // through the same widening pattern as the other short columns.
                return this.GetRawValue<System.Nullable<short>>("BOOKCURRVALUEDECS");
            }
            set {
                this.SetRawValueNullable<short>("BOOKCURRVALUEDECS", "BOOKCURRVALUEDECS", value);
            }
        }

        /// <summary>
        /// BOOKCURRPRICEDECS
        /// </summary>
        public System.Nullable<short> BOOKCURRPRICEDECS {
            get {
                // No rule in CreateRules names BOOKCURRPRICEDECS, so a null value passes the rules
                // added there.
                return this.GetRawValue<System.Nullable<short>>("BOOKCURRPRICEDECS");
            }
            set {
                this.SetRawValueNullable<short>("BOOKCURRPRICEDECS", "BOOKCURRPRICEDECS", value);
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public string ID {
            get {
                // ID is required but has no length rule. It is a string, the same type that
                // NewGuid returns.
                return this.GetRawValue<string>("ID");
            }
            set {
                this.SetRawValueString("ID", "ID", value);
            }
        }

        /// <summary>
        /// SPECIALITYDESCR
        /// </summary>
        public string SPECIALITYDESCR {
            get {
                return this.GetRawValue<string>("SPECIALITYDESCR");
            }
            set {
                this.SetRawValueString("SPECIALITYDESCR", "SPECIALITYDESCR", value);
            }
        }

        /// <summary>
        /// ROWNO
        /// </summary>
        public System.Nullable<int> ROWNO {
            get {
                // ROWNO and NUMOFROW are int? columns with no rules; nothing in this class relates
                // one to the other.
                return this.GetRawValue<System.Nullable<int>>("ROWNO");
            }
            set {
                this.SetRawValueNullable<int>("ROWNO", "ROWNO", value);
            }
        }

        /// <summary>
        /// NUMOFROW
        /// </summary>
        public System.Nullable<int> NUMOFROW {
            get {
                return this.GetRawValue<System.Nullable<int>>("NUMOFROW");
            }
            set {
                this.SetRawValueNullable<int>("NUMOFROW", "NUMOFROW", value);
            }
        }

        /// <summary>
        /// COMMENTS
        /// </summary>
        public string COMMENTS {
            get {
                // COMMENTS allows up to 1000 characters, the largest limit here; a string of 1001
                // characters makes CheckSize_COMMENTS return false.
                return this.GetRawValue<string>("COMMENTS");
            }
            set {
                this.SetRawValueString("COMMENTS", "COMMENTS", value);
            }
        }

        /// <summary>
        /// SEPECOMMENTS
        /// </summary>
        public string SEPECOMMENTS {
            get {
                // SEPECOMMENTS is limited to 255 characters, a quarter of the COMMENTS limit.
                return this.GetRawValue<string>("SEPECOMMENTS");
            }
            set {
                this.SetRawValueString("SEPECOMMENTS", "SEPECOMMENTS", value);
            }
        }

        /// <summary>
        /// ORGSTRCT
        /// </summary>
        public string ORGSTRCT {
            get {
                // ORGSTRCT, the last scalar column, has no rule of any kind.
                return this.GetRawValue<string>("ORGSTRCT");
            }
            set {
                this.SetRawValueString("ORGSTRCT", "ORGSTRCT", value);
            }
        }
        #endregion

        #region Detail Relationship Properties
        /// <summary>
        /// Gets the Wage object that is related to this object
        /// by the vlPrintPayrollEntryIDTovlPrintPayrollEntryWagePEDIIDRel relation.
        /// This is a one to many related object.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollection(typeof(vlPrintPayrollEntryWageDataObject))]
        public vlPrintPayrollEntryWageCollection Wage {
            get {
                // The collection is built on the first read only; later reads skip this block and
                // return the same object, so items added through one read are visible through the
                // next.
                if ((this._Wage == null)) {
                    this._Wage = new vlPrintPayrollEntryWageCollection();
                    // ParentObject, RelationName and DataObjectContext are all assigned before the
                    // first return, so a collection returned by this getter already has its
                    // parent, relation name and context.
                    this._Wage.ParentObject = this;
                    // The relation name is a plain string, so a typo still compiles. Each of the
                    // five getters uses its own name, and copying one getter into another without
                    // changing this string would label the new collection with the wrong relation.
                    this._Wage.RelationName = "vlPrintPayrollEntryIDTovlPrintPayrollEntryWagePEDIIDRel";
                    // The context is copied once, at creation; if this object's DataObjectContext
                    // changes afterwards, this getter does not pass the new value on, because the
                    // block does not run again.
                    this._Wage.DataObjectContext = this.DataObjectContext;
                }
                return this._Wage;
            }
        }

        /// <summary>
        /// Gets the Charge object that is related to this object
        /// by the vlPrintPayrollEntryIDTovlPrintPayrollEntryChargePEDIIDRel relation.
        /// This is a one to many related object.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollection(typeof(vlPrintPayrollEntryChargeDataObject))]
        public vlPrintPayrollEntryChargeCollection Charge {
            // Same lazy creation as Wage, with vlPrintPayrollEntryChargeCollection and its own
            // relation name; the slTypedCollection attribute above names
            // vlPrintPayrollEntryChargeDataObject as the item type.
            get {
                if ((this._Charge == null)) {
                    this._Charge = new vlPrintPayrollEntryChargeCollection();
                    this._Charge.ParentObject = this;
                    this._Charge.RelationName = "vlPrintPayrollEntryIDTovlPrintPayrollEntryChargePEDIIDRel";
                    this._Charge.DataObjectContext = this.DataObjectContext;
                }
                return this._Charge;
            }
        }

        /// <summary>
        /// Gets the OtherCharge object that is related to this object
        /// by the vlPrintPayrollEntryIDTovlPrintPayrollEntryOtherChargePEDIIDRel relation.
        /// This is a one to many related object.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollection(typeof(vlPrintPayrollEntryOtherChargeDataObject))]
        public vlPrintPayrollEntryOtherChargeCollection OtherCharge {
            // OtherCharge repeats the pattern with its own collection type, attribute item type
            // and relation name; all three must name OtherCharge types for the pieces to agree.
            get {
                if ((this._OtherCharge == null)) {
                    this._OtherCharge = new vlPrintPayrollEntryOtherChargeCollection();
                    this._OtherCharge.ParentObject = this;
                    this._OtherCharge.RelationName = "vlPrintPayrollEntryIDTovlPrintPayrollEntryOtherChargePEDIIDRel";
                    this._OtherCharge.DataObjectContext = this.DataObjectContext;
                }
                return this._OtherCharge;
            }
        }

        /// <summary>
        /// Gets the Time object that is related to this object
        /// by the vlPrintPayrollEntryIDTovlPrintPayrollEntryTimePEDIIDRel relation.
        /// This is a one to many related object.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollection(typeof(vlPrintPayrollEntryTimeDataObject))]
        public vlPrintPayrollEntryTimeCollection Time {
            // A sixth relation would copy this block: all four assignments are needed, since
            // skipping one leaves that member at whatever the collection's own constructor gives
            // it.
            get {
                if ((this._Time == null)) {
                    this._Time = new vlPrintPayrollEntryTimeCollection();
                    this._Time.ParentObject = this;
                    this._Time.RelationName = "vlPrintPayrollEntryIDTovlPrintPayrollEntryTimePEDIIDRel";
                    this._Time.DataObjectContext = this.DataObjectContext;
                }
                return this._Time;
            }
        }

        /// <summary>
        /// Gets the Total object that is related to this object
        /// by the vlPrintPayrollEntryIDTovlPrintPayrollEntryTotalPEDIIDRel relation.
        /// This is a one to many related object.
        /// </summary>
        [DalreTix.Base.DataObjects.slTypedCollection(typeof(vlPrintPayrollEntryTotalDataObject))]
        public vlPrintPayrollEntryTotalCollection Total {
            // The five getters do not depend on each other, so any of them can be read first, or
            // never; a collection that is never read is never created.
            get {
                if ((this._Total == null)) {
                    this._Total = new vlPrintPayrollEntryTotalCollection();
                    this._Total.ParentObject = this;
                    this._Total.RelationName = "vlPrintPayrollEntryIDTovlPrintPayrollEntryTotalPEDIIDRel";
                    this._Total.DataObjectContext = this.DataObjectContext;
                }
                return this._Total;
            }
        }
        #endregion

        #region Check Null Methods
        /// <summary>
        /// Despite the CheckNull name, returns true when PERIODDATEFROM has a value and false when
        /// it is null; the rule built from it therefore fails exactly when the date is missing, as
        /// its message says.
        /// </summary>
        private bool CheckNull_PERIODDATEFROM() {
            return this.PERIODDATEFROM.HasValue;
        }

        private bool CheckNull_PERIODDATETO() {
            return this.PERIODDATETO.HasValue;
        }

        /// <summary>
        /// String presence checks compare only with null, so an empty string counts as present and
        /// passes; only a null reference fails.
        /// </summary>
        private bool CheckNull_PAYROLLTYPECODE() {
            return (this.PAYROLLTYPECODE != null);
        }

        private bool CheckNull_PAYROLLTYPEPTYPE() {
            // Example: if PAYROLLTYPEPTYPE holds 2, value is 2, widened becomes 2 as int?, and the
            // method returns true; with no value, widened is null and it returns false. Widening
            // never changes whether a value exists, so the result equals value.HasValue.
            System.Nullable<short> value = this.PAYROLLTYPEPTYPE;
            // GetValueOrDefault is reached only after HasValue is true, and the null arm is cast
            // to int? so both arms of the conditional share that type.
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_PAYROLLPROCESSCODE() {
            return (this.PAYROLLPROCESSCODE != null);
        }

        private bool CheckNull_PAYROLLPROCESSPPROCESS() {
            System.Nullable<short> value = this.PAYROLLPROCESSPPROCESS;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_PAYROLLLEVELCODE() {
            return (this.PAYROLLLEVELCODE != null);
        }

        private bool CheckNull_PAYROLLLEVELPLEVEL() {
            System.Nullable<short> value = this.PAYROLLLEVELPLEVEL;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_ATTEMPT() {
            // Example: ATTEMPT holding 0 gives widened 0 and returns true; only an absent ATTEMPT
            // returns false.
            System.Nullable<short> value = this.ATTEMPT;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_PAYMENTDATE() {
            return this.PAYMENTDATE.HasValue;
        }

        private bool CheckNull_CONTACTCODE() {
            return (this.CONTACTCODE != null);
        }

        private bool CheckNull_PERSONCODE() {
            return (this.PERSONCODE != null);
        }

        private bool CheckNull_PERSONNAME() {
            return (this.PERSONNAME != null);
        }

        private bool CheckNull_PERSONSURNAME() {
            return (this.PERSONSURNAME != null);
        }

        private bool CheckNull_EMPLCODE() {
            return (this.EMPLCODE != null);
        }

        private bool CheckNull_EMPLACTIVE() {
            // A stored 0 still returns true here, so this check cannot tell an inactive flag from
            // an active one; it reports only that the column is filled.
            System.Nullable<short> value = this.EMPLACTIVE;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_PARALLELEMPL() {
            System.Nullable<short> value = this.PARALLELEMPL;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_CMPSID() {
            // CMPSID passes for any non-null string, whatever its length, since no size check
            // exists for it.
            return (this.CMPSID != null);
        }

        private bool CheckNull_CMPSCOMPID() {
            return (this.CMPSCOMPID != null);
        }

        private bool CheckNull_CMPSPRIMARY() {
            System.Nullable<short> value = this.CMPSPRIMARY;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_CMPSCODE() {
            return (this.CMPSCODE != null);
        }

        private bool CheckNull_CMPSDESCR() {
            return (this.CMPSDESCR != null);
        }

        private bool CheckNull_COMPID() {
            return (this.COMPID != null);
        }

        private bool CheckNull_COMPANYCODE() {
            return (this.COMPANYCODE != null);
        }

        private bool CheckNull_COMPANYTITLE() {
            return (this.COMPANYTITLE != null);
        }

        private bool CheckNull_CMPSPRCODE() {
            return (this.CMPSPRCODE != null);
        }

        private bool CheckNull_CMPSPRDESCR() {
            return (this.CMPSPRDESCR != null);
        }

        private bool CheckNull_TRANSCURRSYMBOL() {
            return (this.TRANSCURRSYMBOL != null);
        }

        private bool CheckNull_TRANSCURRDESCR() {
            return (this.TRANSCURRDESCR != null);
        }

        private bool CheckNull_TRANSCURRVALUEDECS() {
            // Same widening test as the other short columns; TRANSCURRVALUEDECS holding 2 returns
            // true, a missing value returns false.
            System.Nullable<short> value = this.TRANSCURRVALUEDECS;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_TRANSCURRPRICEDECS() {
            System.Nullable<short> value = this.TRANSCURRPRICEDECS;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_BOOKCURRSYMBOL() {
            return (this.BOOKCURRSYMBOL != null);
        }

        private bool CheckNull_BOOKCURRDESCR() {
            return (this.BOOKCURRDESCR != null);
        }

        private bool CheckNull_BOOKCURRVALUEDECS() {
            System.Nullable<short> value = this.BOOKCURRVALUEDECS;
            System.Nullable<int> widened = value.HasValue ? ((int)value.GetValueOrDefault()) : ((System.Nullable<int>)null);
            return widened.HasValue;
        }

        private bool CheckNull_ID() {
            // Last of the presence checks; a non-null ID of any length, including an empty one,
            // returns true.
            return (this.ID != null);
        }
        #endregion

        #region Check Size Methods
        private bool CheckSize_PAYROLLTYPECODE() {
            // Returns true for null or for a string of at most 15 characters. Example: "ABC" gives
            // 3 <= 15, so true; a 16-character code gives false. Null passes here, and the
            // separate presence rule is the one that rejects it.
            return ((this.PAYROLLTYPECODE == null) || (this.PAYROLLTYPECODE.Length <= 15));
        }

        private bool CheckSize_PAYROLLTYPEDESCR() {
            return ((this.PAYROLLTYPEDESCR == null) || (this.PAYROLLTYPEDESCR.Length <= 100));
        }

        private bool CheckSize_PAYROLLPROCESSCODE() {
            return ((this.PAYROLLPROCESSCODE == null) || (this.PAYROLLPROCESSCODE.Length <= 15));
        }

        private bool CheckSize_PAYROLLPROCESSDESCR() {
            return ((this.PAYROLLPROCESSDESCR == null) || (this.PAYROLLPROCESSDESCR.Length <= 100));
        }

        private bool CheckSize_PAYROLLLEVELCODE() {
            return ((this.PAYROLLLEVELCODE == null) || (this.PAYROLLLEVELCODE.Length <= 15));
        }

        private bool CheckSize_PAYROLLLEVELDESCR() {
            return ((this.PAYROLLLEVELDESCR == null) || (this.PAYROLLLEVELDESCR.Length <= 100));
        }

        private bool CheckSize_CONTACTCODE() {
            return ((this.CONTACTCODE == null) || (this.CONTACTCODE.Length <= 50));
        }

        private bool CheckSize_CONTRACTDESCR() {
            // CONTRACTDESCR allows 255 characters; a null value passes, and so does any string of
            // 0 to 255 characters.
            return ((this.CONTRACTDESCR == null) || (this.CONTRACTDESCR.Length <= 255));
        }

        private bool CheckSize_PERSONCODE() {
            return ((this.PERSONCODE == null) || (this.PERSONCODE.Length <= 50));
        }

        private bool CheckSize_PERSONNAME() {
            return ((this.PERSONNAME == null) || (this.PERSONNAME.Length <= 100));
        }

        private bool CheckSize_PERSONSURNAME() {
            return ((this.PERSONSURNAME == null) || (this.PERSONSURNAME.Length <= 100));
        }

        private bool CheckSize_PERSONTIN() {
            // Length counts UTF-16 code units, so a character outside the basic plane counts as
            // two toward the limit of 25.
            return ((this.PERSONTIN == null) || (this.PERSONTIN.Length <= 25));
        }

        private bool CheckSize_COUNTRYDESCR() {
            return ((this.COUNTRYDESCR == null) || (this.COUNTRYDESCR.Length <= 100));
        }

        private bool CheckSize_PREFDESCR() {
            return ((this.PREFDESCR == null) || (this.PREFDESCR.Length <= 100));
        }

        private bool CheckSize_REGIONDESCR() {
            return ((this.REGIONDESCR == null) || (this.REGIONDESCR.Length <= 100));
        }

        private bool CheckSize_TAXOFFICEDESCR() {
            return ((this.TAXOFFICEDESCR == null) || (this.TAXOFFICEDESCR.Length <= 100));
        }

        private bool CheckSize_PERSONIDENTITYCARD() {
            return ((this.PERSONIDENTITYCARD == null) || (this.PERSONIDENTITYCARD.Length <= 25));
        }

        private bool CheckSize_PERSONIDENTITYISSUEAUTH() {
            return ((this.PERSONIDENTITYISSUEAUTH == null) || (this.PERSONIDENTITYISSUEAUTH.Length <= 50));
        }

        private bool CheckSize_PERSONFATHERSNAME() {
            // The father's name, like the spouse, maiden and mother names, is limited to 25
            // characters, a quarter of the 100 allowed for PERSONNAME.
            return ((this.PERSONFATHERSNAME == null) || (this.PERSONFATHERSNAME.Length <= 25));
        }

        private bool CheckSize_PERSONSPOUSENAME() {
            return ((this.PERSONSPOUSENAME == null) || (this.PERSONSPOUSENAME.Length <= 25));
        }

        private bool CheckSize_PERSONMAIDENNAME() {
            return ((this.PERSONMAIDENNAME == null) || (this.PERSONMAIDENNAME.Length <= 25));
        }

        private bool CheckSize_PERSONBIRTHPLACE() {
            return ((this.PERSONBIRTHPLACE == null) || (this.PERSONBIRTHPLACE.Length <= 50));
        }

        private bool CheckSize_PERSONMOTHERNAME() {
            return ((this.PERSONMOTHERNAME == null) || (this.PERSONMOTHERNAME.Length <= 25));
        }

        private bool CheckSize_PERSONPASSPORT() {
            return ((this.PERSONPASSPORT == null) || (this.PERSONPASSPORT.Length <= 25));
        }

        private bool CheckSize_PERSONPASSPORTISSUEAUTH() {
            return ((this.PERSONPASSPORTISSUEAUTH == null) || (this.PERSONPASSPORTISSUEAUTH.Length <= 50));
        }

        private bool CheckSize_PERSONSTREET() {
            return ((this.PERSONSTREET == null) || (this.PERSONSTREET.Length <= 50));
        }

        private bool CheckSize_PERSONSTREETNUMBER() {
            // PERSONSTREETNUMBER allows 15 characters, against 50 for PERSONSTREET; the company
            // site street numbers share the same 15.
            return ((this.PERSONSTREETNUMBER == null) || (this.PERSONSTREETNUMBER.Length <= 15));
        }

        private bool CheckSize_PERSONPOSTALCODE() {
            return ((this.PERSONPOSTALCODE == null) || (this.PERSONPOSTALCODE.Length <= 15));
        }

        private bool CheckSize_PERSONPHONE1() {
            return ((this.PERSONPHONE1 == null) || (this.PERSONPHONE1.Length <= 25));
        }

        private bool CheckSize_PERSONPHONE2() {
            return ((this.PERSONPHONE2 == null) || (this.PERSONPHONE2.Length <= 25));
        }

        private bool CheckSize_PERSONCELLPHONE() {
            return ((this.PERSONCELLPHONE == null) || (this.PERSONCELLPHONE.Length <= 25));
        }

        private bool CheckSize_PERSONEMAIL() {
            return ((this.PERSONEMAIL == null) || (this.PERSONEMAIL.Length <= 50));
        }

        private bool CheckSize_PERSONFAX() {
            return ((this.PERSONFAX == null) || (this.PERSONFAX.Length <= 25));
        }

        private bool CheckSize_NATIONALITYDESCR() {
            return ((this.NATIONALITYDESCR == null) || (this.NATIONALITYDESCR.Length <= 100));
        }

        private bool CheckSize_CITIZENSHIPDESCR() {
            return ((this.CITIZENSHIPDESCR == null) || (this.CITIZENSHIPDESCR.Length <= 100));
        }

        private bool CheckSize_EMPLCODE() {
            return ((this.EMPLCODE == null) || (this.EMPLCODE.Length <= 50));
        }

        private bool CheckSize_EMPLDESCR() {
            return ((this.EMPLDESCR == null) || (this.EMPLDESCR.Length <= 100));
        }

        private bool CheckSize_PLDESCRIPTION() {
            return ((this.PLDESCRIPTION == null) || (this.PLDESCRIPTION.Length <= 100));
        }

        private bool CheckSize_POSITIONDESCR() {
            return ((this.POSITIONDESCR == null) || (this.POSITIONDESCR.Length <= 100));
        }

        private bool CheckSize_PAYMENTTERMDESCR() {
            return ((this.PAYMENTTERMDESCR == null) || (this.PAYMENTTERMDESCR.Length <= 100));
        }

        private bool CheckSize_EMPLOYMENTMODELDESCR() {
            return ((this.EMPLOYMENTMODELDESCR == null) || (this.EMPLOYMENTMODELDESCR.Length <= 100));
        }

        private bool CheckSize_PAYMENTKINDDESCR() {
            return ((this.PAYMENTKINDDESCR == null) || (this.PAYMENTKINDDESCR.Length <= 100));
        }

        private bool CheckSize_BANKDESCR() {
            return ((this.BANKDESCR == null) || (this.BANKDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSCODE() {
            return ((this.CMPSCODE == null) || (this.CMPSCODE.Length <= 15));
        }

        private bool CheckSize_CMPSDESCR() {
            return ((this.CMPSDESCR == null) || (this.CMPSDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPHONE1() {
            return ((this.CMPSPHONE1 == null) || (this.CMPSPHONE1.Length <= 25));
        }

        private bool CheckSize_CMPSPHONE2() {
            return ((this.CMPSPHONE2 == null) || (this.CMPSPHONE2.Length <= 25));
        }

        private bool CheckSize_CMPSFAX() {
            return ((this.CMPSFAX == null) || (this.CMPSFAX.Length <= 25));
        }

        private bool CheckSize_CMPSEMAIL() {
            return ((this.CMPSEMAIL == null) || (this.CMPSEMAIL.Length <= 50));
        }

        private bool CheckSize_CMPSURL() {
            return ((this.CMPSURL == null) || (this.CMPSURL.Length <= 50));
        }

        private bool CheckSize_CMPSSTREET() {
            return ((this.CMPSSTREET == null) || (this.CMPSSTREET.Length <= 50));
        }

        private bool CheckSize_CMPSSTRTNMBR() {
            return ((this.CMPSSTRTNMBR == null) || (this.CMPSSTRTNMBR.Length <= 15));
        }

        private bool CheckSize_CMPSPOSTALCODE() {
            return ((this.CMPSPOSTALCODE == null) || (this.CMPSPOSTALCODE.Length <= 15));
        }

        private bool CheckSize_CMPSTAXODESCR() {
            return ((this.CMPSTAXODESCR == null) || (this.CMPSTAXODESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPROFDESCR() {
            return ((this.CMPSPROFDESCR == null) || (this.CMPSPROFDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSREGNDESCR() {
            return ((this.CMPSREGNDESCR == null) || (this.CMPSREGNDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPREFDESCR() {
            return ((this.CMPSPREFDESCR == null) || (this.CMPSPREFDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSCTRNDESCR() {
            return ((this.CMPSCTRNDESCR == null) || (this.CMPSCTRNDESCR.Length <= 100));
        }

        private bool CheckSize_COMPANYCODE() {
            return ((this.COMPANYCODE == null) || (this.COMPANYCODE.Length <= 50));
        }

        private bool CheckSize_COMPANYTITLE() {
            return ((this.COMPANYTITLE == null) || (this.COMPANYTITLE.Length <= 100));
        }

        private bool CheckSize_COMPDISTVTITLE() {
            return ((this.COMPDISTVTITLE == null) || (this.COMPDISTVTITLE.Length <= 100));
        }

        private bool CheckSize_COMPTIN() {
            return ((this.COMPTIN == null) || (this.COMPTIN.Length <= 25));
        }

        private bool CheckSize_COMPTAXODESCR() {
            return ((this.COMPTAXODESCR == null) || (this.COMPTAXODESCR.Length <= 100));
        }

        private bool CheckSize_COMPPROFDESCR() {
            return ((this.COMPPROFDESCR == null) || (this.COMPPROFDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPRCODE() {
            return ((this.CMPSPRCODE == null) || (this.CMPSPRCODE.Length <= 15));
        }

        private bool CheckSize_CMPSPRDESCR() {
            return ((this.CMPSPRDESCR == null) || (this.CMPSPRDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPRPHONE1() {
            return ((this.CMPSPRPHONE1 == null) || (this.CMPSPRPHONE1.Length <= 25));
        }

        private bool CheckSize_CMPSPRPHONE2() {
            return ((this.CMPSPRPHONE2 == null) || (this.CMPSPRPHONE2.Length <= 25));
        }

        private bool CheckSize_CMPSPRFAX() {
            return ((this.CMPSPRFAX == null) || (this.CMPSPRFAX.Length <= 25));
        }

        private bool CheckSize_CMPSPREMAIL() {
            return ((this.CMPSPREMAIL == null) || (this.CMPSPREMAIL.Length <= 50));
        }

        private bool CheckSize_CMPSPRURL() {
            return ((this.CMPSPRURL == null) || (this.CMPSPRURL.Length <= 50));
        }

        private bool CheckSize_CMPSPRSTREET() {
            return ((this.CMPSPRSTREET == null) || (this.CMPSPRSTREET.Length <= 50));
        }

        private bool CheckSize_CMPSPRSTRTNMBR() {
            return ((this.CMPSPRSTRTNMBR == null) || (this.CMPSPRSTRTNMBR.Length <= 15));
        }

        private bool CheckSize_CMPSPRPOSTALCODE() {
            return ((this.CMPSPRPOSTALCODE == null) || (this.CMPSPRPOSTALCODE.Length <= 15));
        }

        private bool CheckSize_CMPSPRTAXODESCR() {
            return ((this.CMPSPRTAXODESCR == null) || (this.CMPSPRTAXODESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPRPROFDESCR() {
            return ((this.CMPSPRPROFDESCR == null) || (this.CMPSPRPROFDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPRREGNDESCR() {
            return ((this.CMPSPRREGNDESCR == null) || (this.CMPSPRREGNDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPRPREFDESCR() {
            return ((this.CMPSPRPREFDESCR == null) || (this.CMPSPRPREFDESCR.Length <= 100));
        }

        private bool CheckSize_CMPSPRCTRNDESCR() {
            return ((this.CMPSPRCTRNDESCR == null) || (this.CMPSPRCTRNDESCR.Length <= 100));
        }

        private bool CheckSize_TRANSCURRSYMBOL() {
            // A 6-character symbol returns false; because the null rule also applies to this
            // column, a valid value is non-null and at most 5 characters long, so an empty string
            // meets both.
            return ((this.TRANSCURRSYMBOL == null) || (this.TRANSCURRSYMBOL.Length <= 5));
        }

        private bool CheckSize_TRANSCURRDESCR() {
            return ((this.TRANSCURRDESCR == null) || (this.TRANSCURRDESCR.Length <= 100));
        }

        private bool CheckSize_BOOKCURRSYMBOL() {
            return ((this.BOOKCURRSYMBOL == null) || (this.BOOKCURRSYMBOL.Length <= 5));
        }

        private bool CheckSize_BOOKCURRDESCR() {
            return ((this.BOOKCURRDESCR == null) || (this.BOOKCURRDESCR.Length <= 100));
        }

        private bool CheckSize_SPECIALITYDESCR() {
            return ((this.SPECIALITYDESCR == null) || (this.SPECIALITYDESCR.Length <= 100));
        }

        private bool CheckSize_COMMENTS() {
            // The || short-circuits, so Length is never read on a null COMMENTS; the same order
            // protects every CheckSize method from a null reference.
            return ((this.COMMENTS == null) || (this.COMMENTS.Length <= 1000));
        }

        private bool CheckSize_SEPECOMMENTS() {
            // SEPECOMMENTS passes for null or up to 255 characters; a 256-character string returns
            // false.
            return ((this.SEPECOMMENTS == null) || (this.SEPECOMMENTS.Length <= 255));
        }
        #endregion

        /// <summary>
        /// Builds the rule list on top of what base.CreateRules returns: presence rules first, then
        /// length rules, each a SimpleRule holding a column name, a message and a delegate to one
        /// of the private check methods above. A column can appear twice, once for each kind of
        /// check.
        /// </summary>
        protected override List<DalreTix.Base.DataObjects.slRule> CreateRules() {
            // Calling the base first keeps the inherited rules; the additions are appended after
            // them, so base rules come first in the returned order.
            List<DalreTix.Base.DataObjects.slRule> retValue = base.CreateRules();
            // Each delegate is bound to this instance, so when a rule is evaluated it reads the
            // property's current value, not the value it had when CreateRules ran.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERIODDATEFROM", "Period date from cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PERIODDATEFROM)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERIODDATETO", "Period date to cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PERIODDATETO)));
            // A null PAYROLLTYPECODE fails only this rule, since the size check passes null; a
            // 16-character code fails only the size rule further down.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLTYPECODE", "Payroll type code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PAYROLLTYPECODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLTYPEPTYPE", "Payroll type cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PAYROLLTYPEPTYPE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLPROCESSCODE", "Payroll process code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PAYROLLPROCESSCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLPROCESSPPROCESS", "Payroll process cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PAYROLLPROCESSPPROCESS)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLLEVELCODE", "Payroll level code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PAYROLLLEVELCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLLEVELPLEVEL", "Payroll level cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PAYROLLLEVELPLEVEL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("ATTEMPT", "Attempt cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_ATTEMPT)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYMENTDATE", "Payment date cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PAYMENTDATE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CONTACTCODE", "Payroll contract code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CONTACTCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONCODE", "Person code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PERSONCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONNAME", "Person name cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PERSONNAME)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONSURNAME", "Person surname cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PERSONSURNAME)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("EMPLCODE", "Employment code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_EMPLCODE)));
            // The EMPLACTIVE and PARALLELEMPL rules, like the other short-column rules, check only
            // presence; neither restricts the stored number.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("EMPLACTIVE", "Active employment cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_EMPLACTIVE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PARALLELEMPL", "Parallel employment cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_PARALLELEMPL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSID", "ID Company site cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CMPSID)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSCOMPID", "ID company cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CMPSCOMPID)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRIMARY", "Primary company site cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CMPSPRIMARY)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSCODE", "Company site code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CMPSCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSDESCR", "Company site description cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CMPSDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPID", "ID company cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_COMPID)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPANYCODE", "Company code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_COMPANYCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPANYTITLE", "Company title cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_COMPANYTITLE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRCODE", "Primary company site code cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CMPSPRCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRDESCR", "Primary company site description cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_CMPSPRDESCR)));
            // TRANSCURRSYMBOL appears again among the size rules, so a valid symbol is non-null
            // and at most 5 characters.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("TRANSCURRSYMBOL", "Transaction currency symbol cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_TRANSCURRSYMBOL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("TRANSCURRDESCR", "Employment currency description cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_TRANSCURRDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("TRANSCURRVALUEDECS", "Transaction currency value decimals cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_TRANSCURRVALUEDECS)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("TRANSCURRPRICEDECS", "Transaction currency price decimals cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_TRANSCURRPRICEDECS)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("BOOKCURRSYMBOL", "Book currency symbol cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_BOOKCURRSYMBOL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("BOOKCURRDESCR", "Book currency description cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_BOOKCURRDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("BOOKCURRVALUEDECS", "Book currency value decimals cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_BOOKCURRVALUEDECS)));
            // The ID rule closes the presence group; every rule added after it is a length check.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID Periodic cannot be null", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckNull_ID)));
            // From here on, each message is built from the raw column name rather than a readable
            // label, and each delegate returns true for null or for a value within its limit.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLTYPECODE", "PAYROLLTYPECODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PAYROLLTYPECODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLTYPEDESCR", "PAYROLLTYPEDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PAYROLLTYPEDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLPROCESSCODE", "PAYROLLPROCESSCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PAYROLLPROCESSCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLPROCESSDESCR", "PAYROLLPROCESSDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PAYROLLPROCESSDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLLEVELCODE", "PAYROLLLEVELCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PAYROLLLEVELCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYROLLLEVELDESCR", "PAYROLLLEVELDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PAYROLLLEVELDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CONTACTCODE", "CONTACTCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CONTACTCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CONTRACTDESCR", "CONTRACTDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CONTRACTDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONCODE", "PERSONCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONNAME", "PERSONNAME exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONNAME)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONSURNAME", "PERSONSURNAME exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONSURNAME)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONTIN", "PERSONTIN exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONTIN)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COUNTRYDESCR", "COUNTRYDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_COUNTRYDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PREFDESCR", "PREFDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PREFDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("REGIONDESCR", "REGIONDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_REGIONDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("TAXOFFICEDESCR", "TAXOFFICEDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_TAXOFFICEDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONIDENTITYCARD", "PERSONIDENTITYCARD exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONIDENTITYCARD)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONIDENTITYISSUEAUTH", "PERSONIDENTITYISSUEAUTH exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONIDENTITYISSUEAUTH)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONFATHERSNAME", "PERSONFATHERSNAME exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONFATHERSNAME)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONSPOUSENAME", "PERSONSPOUSENAME exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONSPOUSENAME)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONMAIDENNAME", "PERSONMAIDENNAME exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONMAIDENNAME)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONBIRTHPLACE", "PERSONBIRTHPLACE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONBIRTHPLACE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONMOTHERNAME", "PERSONMOTHERNAME exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONMOTHERNAME)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONPASSPORT", "PERSONPASSPORT exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONPASSPORT)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONPASSPORTISSUEAUTH", "PERSONPASSPORTISSUEAUTH exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONPASSPORTISSUEAUTH)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONSTREET", "PERSONSTREET exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONSTREET)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONSTREETNUMBER", "PERSONSTREETNUMBER exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONSTREETNUMBER)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONPOSTALCODE", "PERSONPOSTALCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONPOSTALCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONPHONE1", "PERSONPHONE1 exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONPHONE1)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONPHONE2", "PERSONPHONE2 exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONPHONE2)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONCELLPHONE", "PERSONCELLPHONE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONCELLPHONE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONEMAIL", "PERSONEMAIL exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONEMAIL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PERSONFAX", "PERSONFAX exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PERSONFAX)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("NATIONALITYDESCR", "NATIONALITYDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_NATIONALITYDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CITIZENSHIPDESCR", "CITIZENSHIPDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CITIZENSHIPDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("EMPLCODE", "EMPLCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_EMPLCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("EMPLDESCR", "EMPLDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_EMPLDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PLDESCRIPTION", "PLDESCRIPTION exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PLDESCRIPTION)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("POSITIONDESCR", "POSITIONDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_POSITIONDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYMENTTERMDESCR", "PAYMENTTERMDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PAYMENTTERMDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("EMPLOYMENTMODELDESCR", "EMPLOYMENTMODELDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_EMPLOYMENTMODELDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("PAYMENTKINDDESCR", "PAYMENTKINDDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_PAYMENTKINDDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("BANKDESCR", "BANKDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_BANKDESCR)));
            // CMPSCODE has both rules: presence earlier in the list and this 15-character limit.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSCODE", "CMPSCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSDESCR", "CMPSDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPHONE1", "CMPSPHONE1 exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPHONE1)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPHONE2", "CMPSPHONE2 exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPHONE2)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSFAX", "CMPSFAX exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSFAX)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSEMAIL", "CMPSEMAIL exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSEMAIL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSURL", "CMPSURL exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSURL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSSTREET", "CMPSSTREET exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSSTREET)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSSTRTNMBR", "CMPSSTRTNMBR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSSTRTNMBR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPOSTALCODE", "CMPSPOSTALCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPOSTALCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSTAXODESCR", "CMPSTAXODESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSTAXODESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPROFDESCR", "CMPSPROFDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPROFDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSREGNDESCR", "CMPSREGNDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSREGNDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPREFDESCR", "CMPSPREFDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPREFDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSCTRNDESCR", "CMPSCTRNDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSCTRNDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPANYCODE", "COMPANYCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_COMPANYCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPANYTITLE", "COMPANYTITLE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_COMPANYTITLE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPDISTVTITLE", "COMPDISTVTITLE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_COMPDISTVTITLE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPTIN", "COMPTIN exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_COMPTIN)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPTAXODESCR", "COMPTAXODESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_COMPTAXODESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMPPROFDESCR", "COMPPROFDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_COMPPROFDESCR)));
            // The CMPSPR size rules run in the same order as the CMPS ones above them, one rule
            // for each CMPSPR check method.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRCODE", "CMPSPRCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRDESCR", "CMPSPRDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRPHONE1", "CMPSPRPHONE1 exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRPHONE1)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRPHONE2", "CMPSPRPHONE2 exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRPHONE2)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRFAX", "CMPSPRFAX exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRFAX)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPREMAIL", "CMPSPREMAIL exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPREMAIL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRURL", "CMPSPRURL exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRURL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRSTREET", "CMPSPRSTREET exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRSTREET)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRSTRTNMBR", "CMPSPRSTRTNMBR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRSTRTNMBR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRPOSTALCODE", "CMPSPRPOSTALCODE exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRPOSTALCODE)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRTAXODESCR", "CMPSPRTAXODESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRTAXODESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRPROFDESCR", "CMPSPRPROFDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRPROFDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRREGNDESCR", "CMPSPRREGNDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRREGNDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRPREFDESCR", "CMPSPRPREFDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRPREFDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("CMPSPRCTRNDESCR", "CMPSPRCTRNDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_CMPSPRCTRNDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("TRANSCURRSYMBOL", "TRANSCURRSYMBOL exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_TRANSCURRSYMBOL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("TRANSCURRDESCR", "TRANSCURRDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_TRANSCURRDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("BOOKCURRSYMBOL", "BOOKCURRSYMBOL exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_BOOKCURRSYMBOL)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("BOOKCURRDESCR", "BOOKCURRDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_BOOKCURRDESCR)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("SPECIALITYDESCR", "SPECIALITYDESCR exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_SPECIALITYDESCR)));
            // COMMENTS has no presence rule, so this 1000-character check is the only rule on it.
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("COMMENTS", "COMMENTS exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_COMMENTS)));
            retValue.Add(new DalreTix.Base.DataObjects.SimpleRule("SEPECOMMENTS", "SEPECOMMENTS exceeds the maximum length assigned", new DalreTix.Base.DataObjects.SimpleRuleDelegate(this.CheckSize_SEPECOMMENTS)));
            // Returns the same list object received from the base, now extended, so callers get
            // the base rules and these rules together.
            return retValue;
        }

        /// <summary>
        /// Overrides without calling base.InitDefaultValues, so calling InitDefaultValues on this
        /// type sets no default values and does not run the base implementation either.
        /// </summary>
        public override void InitDefaultValues() {
        }

        /// <summary>
        /// Virtual, so a subclass can change how identifiers are produced; the text returned is
        /// whatever ToString gives for the result of slSys.NewGuid().
        /// </summary>
        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
