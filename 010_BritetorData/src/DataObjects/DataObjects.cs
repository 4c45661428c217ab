/*
 * Typed wrappers over data rows for four record kinds: a person, a points detail, a public
 * catalogue and a region. Each derives from slDataObject and is built from a DataRow plus a shared
 * slDataObjectContext. Every property reads a column named with a "pl" prefix through the base
 * GetRawValue helpers and writes back through the matching SetRawValue helper, passing both the
 * column name and the property name. Validation is declarative: each class overrides CreateRules
 * to append SimpleRule entries, each pairing a property name and message with a private predicate
 * that checks presence or maximum length. InitDefaultValues seeds a new record with an ID from the
 * overridable NewGuid, and in two classes with a revision number of 1, while the person and
 * catalogue classes also expose child collections that are built lazily and bound to the parent
 * and its context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Person record covering identity, document, address, contact and family fields. It has the
    /// widest rule set in this file, with five required fields and length limits on most text
    /// fields, and it reaches related historic entries through HistoricData.
    /// </summary>
    public class plPersonDataObject : slDataObject
    {

        /// <summary>
        /// Backing field for HistoricData. It stays null until the property is first read, then
        /// holds the single collection instance for this object for the rest of its life.
        /// </summary>
        private plHistoricCollection _HistoricData;

        /// <summary>
        /// Wraps an existing row. All field values live in the row and context handed to the base
        /// class, so nothing is copied here and the historic collection is not created yet.
        /// </summary>
        public plPersonDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }



        /// <summary>
        /// // Unique record identification ID assigned to every table row entry: 36 characters
        /// </summary>
         public string ID
         {
             // Reads column plID. Every column in this file carries the pl prefix, while the
             // property names drop it.
             get { return GetRawValue<string>("plID"); }
             // The setter passes the column name first and the public property name second, both
             // as string literals, so renaming the property does not update either string.
             set { SetRawValueString("plID", "ID", value); }
         }

        /// <summary>
        /// // Given name: 100 chars
        /// </summary>
         public string Name
         {
             get { return GetRawValue<string>("plName"); }
             set { SetRawValueString("plName", "Name", value); }
         }

        /// <summary>
        /// // Surname: 100 chars
        /// </summary>
         public string Surname
         {
             get { return GetRawValue<string>("plSurname"); }
             set { SetRawValueString("plSurname", "Surname", value); }
         }

        /// <summary>
        /// // Code: 50 chars
        /// </summary>
         public string Code
         {
             get { return GetRawValue<string>("plCode"); }
             set { SetRawValueString("plCode", "Code", value); }
         }

        /// <summary>
        /// // Revision number
        /// </summary>
         public int? RevNum
         {
             // RevNum is read as int?, so a null column value comes back as null. That fails the
             // RevNum null rule, and InitDefaultValues sets it to 1 for new records.
             get { return GetRawValue<int?>("plRevNum"); }
             // Nullable value types go through SetRawValueNullable with the underlying type as the
             // type argument, so int? is written as SetRawValueNullable<int>.
             set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
         }

         /// <summary>
         /// PrefID has neither a null rule nor a size rule in CreateRules, so any value, including
         /// null, passes this class's validation.
         /// </summary>
         public string PrefID
         {
             get { return GetRawValue<string>("plPrefID"); }
             set { SetRawValueString("plPrefID", "PrefID", value); }
         }

        /// <summary>
        /// // Occupation (Country)
        /// </summary>
         public string CntrID
         {
             get { return GetRawValue<string>("plCntrID"); }
             set { SetRawValueString("plCntrID", "CntrID", value); }
         }

        /// <summary>
        /// // Occupation (State)
        /// </summary>
         public string RegnID
         {
             get { return GetRawValue<string>("plRegnID"); }
             set { SetRawValueString("plRegnID", "RegnID", value); }
         }

        /// <summary>
        /// // Tax Identification Number: 25 chars
        /// </summary>
         public string TIN
         {
             // There is no null rule for TIN, so null is valid. A 25-character value passes
             // CheckSize_TIN and a 26-character value fails it.
             get { return GetRawValue<string>("plTIN"); }
             set { SetRawValueString("plTIN", "TIN", value); }
         }

        /// <summary>
        /// // Tax Authority ID
        /// </summary>
         public string TaxoID
         {
             get { return GetRawValue<string>("plTaxoID"); }
             set { SetRawValueString("plTaxoID", "TaxoID", value); }
         }

        /// <summary>
        /// // ID card number: 25 chars
        /// </summary>
         public string IdentityCardID
         {
             get { return GetRawValue<string>("plIdentityCardID"); }
             set { SetRawValueString("plIdentityCardID", "IdentityCardID", value); }
         }

        /// <summary>
        /// // Identity card issue authority: 50 chars
        /// </summary>
         public string IdentityIssueAuth
         {
             get { return GetRawValue<string>("plIdentityIssueAuth"); }
             set { SetRawValueString("plIdentityIssueAuth", "IdentityIssueAuth", value); }
         }

        /// <summary>
        /// // Identity card issue date
        /// </summary>
         public DateTime? IdentityIssueDate
         {
             // Dates are stored as nullable DateTime. None of the four date properties in this
             // class (IdentityIssueDate, Birthday, PassportIssueDate, IdentityEndDate) has a rule,
             // so any or all may be null.
             get { return GetRawValue<DateTime?>("plIdentityIssueDate"); }
             set { SetRawValueNullable<DateTime>("plIdentityIssueDate", "IdentityIssueDate", value); }
         }

        /// <summary>
        /// // Father's given name: 25 chars
        /// </summary>
         public string FathersName
         {
             get { return GetRawValue<string>("plFathersName"); }
             set { SetRawValueString("plFathersName", "FathersName", value); }
         }

        /// <summary>
        /// // Spouse full name: 25 chars
        /// </summary>
         public string Spousename
         {
             get { return GetRawValue<string>("plSpousename"); }
             set { SetRawValueString("plSpousename", "Spousename", value); }
         }

        /// <summary>
        /// // Maiden name: 25 chars
        /// </summary>
         public string MaidenName
         {
             get { return GetRawValue<string>("plMaidenName"); }
             set { SetRawValueString("plMaidenName", "MaidenName", value); }
         }

        /// <summary>
        /// // Birth place: 50 chars
        /// </summary>
         public string BirthPlace
         {
             get { return GetRawValue<string>("plBirthPlace"); }
             set { SetRawValueString("plBirthPlace", "BirthPlace", value); }
         }

        /// <summary>
        /// // Birth date
        /// </summary>
         public DateTime? Birthday
         {
             get { return GetRawValue<DateTime?>("plBirthday"); }
             set { SetRawValueNullable<DateTime>("plBirthday", "Birthday", value); }
         }

        /// <summary>
        /// // Mother's name: 25 chars
        /// </summary>
         public string MothersName
         {
             get { return GetRawValue<string>("plMothersName"); }
             set { SetRawValueString("plMothersName", "MothersName", value); }
         }

        /// <summary>
        /// // Passport id: 25 chars
        /// </summary>
         public string PassportID
         {
             get { return GetRawValue<string>("plPassportID"); }
             set { SetRawValueString("plPassportID", "PassportID", value); }
         }

        /// <summary>
        /// // Passport authority: 50 chars
        /// </summary>
         public string PassportIssueAuth
         {
             get { return GetRawValue<string>("plPassportIssueAuth"); }
             set { SetRawValueString("plPassportIssueAuth", "PassportIssueAuth", value); }
         }

        /// <summary>
        /// // Passport issue date
        /// </summary>
         public DateTime? PassportIssueDate
         {
             get { return GetRawValue<DateTime?>("plPassportIssueDate"); }
             set { SetRawValueNullable<DateTime>("plPassportIssueDate", "PassportIssueDate", value); }
         }

        /// <summary>
        /// // Residence address: Street address: 50 chars
        /// </summary>
         public string Street
         {
             get { return GetRawValue<string>("plStreet"); }
             set { SetRawValueString("plStreet", "Street", value); }
         }

        /// <summary>
        /// // Residence address: Street number: 15 chars
        /// </summary>
         public string StreetNumber
         {
             get { return GetRawValue<string>("plStreetNumber"); }
             set { SetRawValueString("plStreetNumber", "StreetNumber", value); }
         }

        /// <summary>
        /// // Residence address: Postal code: 15 chars
        /// </summary>
         public string PostalCode
         {
             get { return GetRawValue<string>("plPostalCode"); }
             set { SetRawValueString("plPostalCode", "PostalCode", value); }
         }

        /// <summary>
        /// // General phone: 25 chars
        /// </summary>
         public string Phone1
         {
             get { return GetRawValue<string>("plPhone1"); }
             set { SetRawValueString("plPhone1", "Phone1", value); }
         }

        /// <summary>
        /// // Extra phone: 25 chars
        /// </summary>
         public string Phone2
         {
             get { return GetRawValue<string>("plPhone2"); }
             set { SetRawValueString("plPhone2", "Phone2", value); }
         }

        /// <summary>
        /// // Cell Phone: 25 chars
        /// </summary>
         public string CellPhone
         {
             get { return GetRawValue<string>("plCellPhone"); }
             set { SetRawValueString("plCellPhone", "CellPhone", value); }
         }

        /// <summary>
        /// // E-mail: 255 chars
        /// </summary>
         public string Email
         {
             // Email carries the largest limit in this class, 255 characters, enforced by
             // CheckSize_Email, and null is accepted.
             get { return GetRawValue<string>("plEmail"); }
             set { SetRawValueString("plEmail", "Email", value); }
         }

        /// <summary>
        /// // FAX: 25 chars
        /// </summary>
         public string Fax
         {
             get { return GetRawValue<string>("plFax"); }
             set { SetRawValueString("plFax", "Fax", value); }
         }

        /// <summary>
        /// Members are pinned to 1 and 2, so the stored numbers do not shift if members are
        /// reordered. There is no member for 0.
        /// </summary>
        public enum GenderEnum
        {
            // Sex: 1=Male 2=Female
            Male=1,
            // Sex: 1=Male 2=Female
            Female=2
        }

        /// <summary>
        /// // Sex: 1=Male 2=Female
        /// </summary>
         public GenderEnum? Gender
         {
             // The plain enum type is passed alongside the nullable type argument, because
             // GenderEnum? is Nullable<GenderEnum> and not itself an enum type.
             get { return GetRawValueEnum<GenderEnum?>(typeof(GenderEnum), "plGender"); }
             // Assigning null goes through SetRawValueNullable like the other nullable fields.
             // Gender has no rule, so a missing value is accepted.
             set { SetRawValueNullable<GenderEnum>("plGender", "Gender", value); }
         }

        /// <summary>
        /// // Name day ID
        /// </summary>
         public string NameDayID
         {
             get { return GetRawValue<string>("plNameDayID"); }
             set { SetRawValueString("plNameDayID", "NameDayID", value); }
         }

        /// <summary>
        /// // Nationality (Country)
        /// </summary>
         public string NatlID
         {
             get { return GetRawValue<string>("plNatlID"); }
             set { SetRawValueString("plNatlID", "NatlID", value); }
         }

        /// <summary>
        /// // Citizenship (Country)
        /// </summary>
         public string CitzID
         {
             get { return GetRawValue<string>("plCitzID"); }
             set { SetRawValueString("plCitzID", "CitzID", value); }
         }

        /// <summary>
        /// Values are pinned to 1 through 5 so the stored numbers stay fixed regardless of member
        /// order. As with GenderEnum, no member has the value 0.
        /// </summary>
        public enum MaritalStatusEnum
        {
            // Marital status: 1=Single 2=Married 3=Divorced 4=Widowed 5=Other
            Single=1,
            // Marital status: 1=Single 2=Married 3=Divorced 4=Widowed 5=Other
            Married=2,
            // Marital status: 1=Single 2=Married 3=Divorced 4=Widowed 5=Other
            Divorced=3,
            // Marital status: 1=Single 2=Married 3=Divorced 4=Widowed 5=Other
            Widowed=4,
            // Marital status: 1=Single 2=Married 3=Divorced 4=Widowed 5=Other
            Other=5
        }

        /// <summary>
        /// // Marital status: 1=Single 2=Married 3=Divorced 4=Widowed 5=Other
        /// </summary>
         public MaritalStatusEnum? MaritalStatus
         {
             // Reads the same way as Gender, passing the non-nullable enum type explicitly.
             // MaritalStatus has no validation rule.
             get { return GetRawValueEnum<MaritalStatusEnum?>(typeof(MaritalStatusEnum), "plMaritalStatus"); }
             set { SetRawValueNullable<MaritalStatusEnum>("plMaritalStatus", "MaritalStatus", value); }
         }

        /// <summary>
        /// // Image
        /// </summary>
         public byte[] Image
         {
             // Read and written as a plain byte array through GetRawValue and SetRawValue rather
             // than the nullable variants, since an array is already a reference type. No rule
             // limits its size.
             get { return GetRawValue<byte[]>("plImage"); }
             set { SetRawValue<byte[]>("plImage", "Image", value); }
         }

        /// <summary>
        /// // Medical regimen
        /// </summary>
         public string MedrID
         {
             // MedrID, like the other ID-style reference fields here, has no null or length rule.
             get { return GetRawValue<string>("plMedrID"); }
             set { SetRawValueString("plMedrID", "MedrID", value); }
         }

        /// <summary>
        /// // Mother's surname: 100 chars
        /// </summary>
         public string MothersSurname
         {
             get { return GetRawValue<string>("plMothersSurname"); }
             set { SetRawValueString("plMothersSurname", "MothersSurname", value); }
         }

        /// <summary>
        /// // Father's surname: 100 chars
        /// </summary>
         public string FathersSurname
         {
             get { return GetRawValue<string>("plFathersSurname"); }
             set { SetRawValueString("plFathersSurname", "FathersSurname", value); }
         }

        /// <summary>
        /// // Identity card expiration date
        /// </summary>
         public DateTime? IdentityEndDate
         {
             get { return GetRawValue<DateTime?>("plIdentityEndDate"); }
             set { SetRawValueNullable<DateTime>("plIdentityEndDate", "IdentityEndDate", value); }
         }

        /// <summary>
        /// // Reporting language
        /// </summary>
         public string ReportingLangID
         {
             get { return GetRawValue<string>("plReportingLangID"); }
             set { SetRawValueString("plReportingLangID", "ReportingLangID", value); }
         }

    
        /// <summary>
        /// The attribute records plHistoricDataObject as the type tied to this collection property.
        /// </summary>
        [slTypedCollection(typeof(plHistoricDataObject))]
        public plHistoricCollection HistoricData
        {
            get 
            {
                // Lazy creation: the first read builds and configures the collection, and every
                // later read returns the cached instance.
                if (_HistoricData == null)
                {
                    _HistoricData = new plHistoricCollection();
                    // Parent, relation name and context are all assigned before the collection is
                    // returned, so no caller receives a collection without them. The relation name
                    // is a fixed string, not derived from any property.
                    _HistoricData.ParentObject = this;
                    _HistoricData.RelationName = "plPersonplIDToplHistoricplEntityIDRel";
                    // Takes the context held by the base object, so the parent and its collection
                    // share one context.
                    _HistoricData.DataObjectContext = base.DataObjectContext;
                }
                return _HistoricData; 
            }
        }


    

        #region Rules

        /// <summary>
        /// Presence check behind the ID rule. InitDefaultValues fills ID, so this fails only for a
        /// record whose ID was never initialised or was later cleared.
        /// </summary>
        private bool CheckNull_ID()
        {
            return (this.ID != null);
        }

        private bool CheckNull_Name()
        {
            return (this.Name != null);
        }

        private bool CheckNull_Surname()
        {
            return (this.Surname != null);
        }

        private bool CheckNull_Code()
        {
            return (this.Code != null);
        }

        private bool CheckNull_RevNum()
        {
            return (this.RevNum != null);
        }

        /// <summary>
        /// Null counts as passing so that a missing Name is reported only by the null rule, and so
        /// Length is never read on null. A 100-character name passes and a 101-character one fails.
        /// </summary>
        private bool CheckSize_Name()
        {
            return (this.Name == null) || (this.Name.Length <= 100);
        }

        private bool CheckSize_Surname()
        {
            return (this.Surname == null) || (this.Surname.Length <= 100);
        }

        private bool CheckSize_Code()
        {
            return (this.Code == null) || (this.Code.Length <= 50);
        }

        /// <summary>
        /// The same null-passes pattern holds for every CheckSize method. For optional fields such
        /// as TIN, this makes null fully valid.
        /// </summary>
        private bool CheckSize_TIN()
        {
            return (this.TIN == null) || (this.TIN.Length <= 25);
        }

        private bool CheckSize_IdentityCardID()
        {
            return (this.IdentityCardID == null) || (this.IdentityCardID.Length <= 25);
        }

        private bool CheckSize_IdentityIssueAuth()
        {
            return (this.IdentityIssueAuth == null) || (this.IdentityIssueAuth.Length <= 50);
        }

        private bool CheckSize_FathersName()
        {
            return (this.FathersName == null) || (this.FathersName.Length <= 25);
        }

        private bool CheckSize_Spousename()
        {
            return (this.Spousename == null) || (this.Spousename.Length <= 25);
        }

        private bool CheckSize_MaidenName()
        {
            return (this.MaidenName == null) || (this.MaidenName.Length <= 25);
        }

        private bool CheckSize_BirthPlace()
        {
            return (this.BirthPlace == null) || (this.BirthPlace.Length <= 50);
        }

        private bool CheckSize_MothersName()
        {
            return (this.MothersName == null) || (this.MothersName.Length <= 25);
        }

        private bool CheckSize_PassportID()
        {
            return (this.PassportID == null) || (this.PassportID.Length <= 25);
        }

        private bool CheckSize_PassportIssueAuth()
        {
            return (this.PassportIssueAuth == null) || (this.PassportIssueAuth.Length <= 50);
        }

        private bool CheckSize_Street()
        {
            return (this.Street == null) || (this.Street.Length <= 50);
        }

        /// <summary>
        /// Street number and postal code share the smallest limit in this class, 15 characters.
        /// </summary>
        private bool CheckSize_StreetNumber()
        {
            return (this.StreetNumber == null) || (this.StreetNumber.Length <= 15);
        }

        private bool CheckSize_PostalCode()
        {
            return (this.PostalCode == null) || (this.PostalCode.Length <= 15);
        }

        private bool CheckSize_Phone1()
        {
            return (this.Phone1 == null) || (this.Phone1.Length <= 25);
        }

        private bool CheckSize_Phone2()
        {
            return (this.Phone2 == null) || (this.Phone2.Length <= 25);
        }

        private bool CheckSize_CellPhone()
        {
            return (this.CellPhone == null) || (this.CellPhone.Length <= 25);
        }

        private bool CheckSize_Email()
        {
            return (this.Email == null) || (this.Email.Length <= 255);
        }

        private bool CheckSize_Fax()
        {
            return (this.Fax == null) || (this.Fax.Length <= 25);
        }

        private bool CheckSize_MothersSurname()
        {
            return (this.MothersSurname == null) || (this.MothersSurname.Length <= 100);
        }

        private bool CheckSize_FathersSurname()
        {
            return (this.FathersSurname == null) || (this.FathersSurname.Length <= 100);
        }

        
        /// <summary>
        /// Starts from the base class's list and appends this class's rules, so base rules come
        /// first. Null rules are added before size rules, and Name, Surname and Code each appear
        /// twice, once per check.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            
            // Each rule holds its predicate as a delegate bound to this instance. It therefore
            // reads the property values current when the rule is evaluated, not when the list is
            // built.
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("Name", "Name cannot be null", CheckNull_Name));
            rules.Add(new SimpleRule("Surname", "Surname cannot be null", CheckNull_Surname));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            // Size rules cover only free-text fields. PrefID, CntrID, RegnID, TaxoID, NameDayID,
            // NatlID, CitzID, MedrID and ReportingLangID have no length rule.
            rules.Add(new SimpleRule("Name", "Name exceeds the maximum length assigned", CheckSize_Name));
            rules.Add(new SimpleRule("Surname", "Surname exceeds the maximum length assigned", CheckSize_Surname));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("TIN", "TIN exceeds the maximum length assigned", CheckSize_TIN));
            rules.Add(new SimpleRule("IdentityCardID", "IdentityCardID exceeds the maximum length assigned", CheckSize_IdentityCardID));
            rules.Add(new SimpleRule("IdentityIssueAuth", "IdentityIssueAuth exceeds the maximum length assigned", CheckSize_IdentityIssueAuth));
            rules.Add(new SimpleRule("FathersName", "FathersName exceeds the maximum length assigned", CheckSize_FathersName));
            rules.Add(new SimpleRule("Spousename", "Spousename exceeds the maximum length assigned", CheckSize_Spousename));
            rules.Add(new SimpleRule("MaidenName", "MaidenName exceeds the maximum length assigned", CheckSize_MaidenName));
            rules.Add(new SimpleRule("BirthPlace", "BirthPlace exceeds the maximum length assigned", CheckSize_BirthPlace));
            rules.Add(new SimpleRule("MothersName", "MothersName exceeds the maximum length assigned", CheckSize_MothersName));
            rules.Add(new SimpleRule("PassportID", "PassportID exceeds the maximum length assigned", CheckSize_PassportID));
            rules.Add(new SimpleRule("PassportIssueAuth", "PassportIssueAuth exceeds the maximum length assigned", CheckSize_PassportIssueAuth));
            rules.Add(new SimpleRule("Street", "Street exceeds the maximum length assigned", CheckSize_Street));
            rules.Add(new SimpleRule("StreetNumber", "StreetNumber exceeds the maximum length assigned", CheckSize_StreetNumber));
            rules.Add(new SimpleRule("PostalCode", "PostalCode exceeds the maximum length assigned", CheckSize_PostalCode));
            rules.Add(new SimpleRule("Phone1", "Phone1 exceeds the maximum length assigned", CheckSize_Phone1));
            rules.Add(new SimpleRule("Phone2", "Phone2 exceeds the maximum length assigned", CheckSize_Phone2));
            rules.Add(new SimpleRule("CellPhone", "CellPhone exceeds the maximum length assigned", CheckSize_CellPhone));
            rules.Add(new SimpleRule("Email", "Email exceeds the maximum length assigned", CheckSize_Email));
            rules.Add(new SimpleRule("Fax", "Fax exceeds the maximum length assigned", CheckSize_Fax));
            rules.Add(new SimpleRule("MothersSurname", "MothersSurname exceeds the maximum length assigned", CheckSize_MothersSurname));
            rules.Add(new SimpleRule("FathersSurname", "FathersSurname exceeds the maximum length assigned", CheckSize_FathersSurname));

            return rules;
        }
        
        #endregion
       
        /// <summary>
        /// Seeds a new person with an ID from NewGuid and a RevNum of 1, which satisfies two of the
        /// five null rules. Name, Surname and Code stay null, so a freshly initialised person still
        /// fails three of this class's rules until they are set.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = NewGuid();
            this.RevNum = 1;
        }

        /// <summary>
        /// Virtual, so a subclass can supply its own identifiers. InitDefaultValues calls it
        /// through virtual dispatch, so an override changes the ID given to new records. The
        /// default returns the string form of slSys.NewGuid().
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }

    /// <summary>
    /// Points-detail record with four text fields, all of them required by null rules. It has no
    /// child collection and no revision number.
    /// </summary>
    public class plPointsDetDataObject : slDataObject
    {

        

        /// <summary>
        /// Wraps an existing row and context the same way the other classes do, with no extra
        /// state.
        /// </summary>
        public plPointsDetDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }



        /// <summary>
        /// // Unique record identification ID assigned to every table row entry: 36 characters
        /// </summary>
         public string ID
         {
             get { return GetRawValue<string>("plID"); }
             set { SetRawValueString("plID", "ID", value); }
         }

        /// <summary>
        /// // Description: 255 chars
        /// </summary>
         public string Description
         {
             get { return GetRawValue<string>("plDescription"); }
             set { SetRawValueString("plDescription", "Description", value); }
         }

        /// <summary>
        /// // Administrative Points ID
        /// </summary>
         public string AdpoID
         {
             // Required by the AdpoID rule but not length-checked.
             get { return GetRawValue<string>("plAdpoID"); }
             set { SetRawValueString("plAdpoID", "AdpoID", value); }
         }

        /// <summary>
        /// // Code: 20 chars
        /// </summary>
         public string Code
         {
             // The limit here is 20, against 50 for the person's Code, and each class checks its
             // own limit.
             get { return GetRawValue<string>("plCode"); }
             set { SetRawValueString("plCode", "Code", value); }
         }

    

        #region Rules

        private bool CheckNull_ID()
        {
            return (this.ID != null);
        }

        private bool CheckNull_Description()
        {
            return (this.Description != null);
        }

        private bool CheckNull_AdpoID()
        {
            return (this.AdpoID != null);
        }

        private bool CheckNull_Code()
        {
            return (this.Code != null);
        }

        /// <summary>
        /// Description carries both kinds of rule. A null Description fails only
        /// CheckNull_Description, and a 256-character one fails only this check.
        /// </summary>
        private bool CheckSize_Description()
        {
            return (this.Description == null) || (this.Description.Length <= 255);
        }

        private bool CheckSize_Code()
        {
            return (this.Code == null) || (this.Code.Length <= 20);
        }

        
        /// <summary>
        /// Four null rules come first, then two size rules, after the base class's rules. Code and
        /// Description each appear twice.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
            rules.Add(new SimpleRule("AdpoID", "Administrative points ID cannot be null", CheckNull_AdpoID));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));

            return rules;
        }
        
        #endregion
       
        /// <summary>
        /// Seeds only the ID. Description, AdpoID and Code remain null, so a new points-detail
        /// record fails three of this class's rules until they are filled.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = NewGuid();
        }

        /// <summary>
        /// Same overridable ID source as in the person class. It is called from InitDefaultValues.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }

    /// <summary>
    /// Catalogue header with a code, description, validity start date and comments. It owns a
    /// CatDet collection that is created on first access.
    /// </summary>
    public class plPublicCatDataObject : slDataObject
    {

        /// <summary>
        /// Backing field for CatDet. It is null until first read and then caches the one configured
        /// instance.
        /// </summary>
        private plCatDetCollection _CatDet;

        public plPublicCatDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }



        /// <summary>
        /// // Unique record identification ID assigned to every table row entry: 36 characters
        /// </summary>
         public string ID
         {
             get { return GetRawValue<string>("plID"); }
             set { SetRawValueString("plID", "ID", value); }
         }

        /// <summary>
        /// // Catalogue code: 20 chars
        /// </summary>
         public string Code
         {
             get { return GetRawValue<string>("plCode"); }
             set { SetRawValueString("plCode", "Code", value); }
         }

        /// <summary>
        /// // Description: 255 chars
        /// </summary>
         public string Description
         {
             get { return GetRawValue<string>("plDescription"); }
             set { SetRawValueString("plDescription", "Description", value); }
         }

        /// <summary>
        /// // Known (valid) from date
        /// </summary>
         public DateTime? KnownFrom
         {
             // KnownFrom is the only date property in this file with a null rule, so a catalogue
             // without a KnownFrom date fails validation.
             get { return GetRawValue<DateTime?>("plKnownFrom"); }
             set { SetRawValueNullable<DateTime>("plKnownFrom", "KnownFrom", value); }
         }

        /// <summary>
        /// // Comments: 255 chars
        /// </summary>
         public string Comments
         {
             get { return GetRawValue<string>("plComments"); }
             set { SetRawValueString("plComments", "Comments", value); }
         }

    
        /// <summary>
        /// The attribute records plCatDetDataObject as the type tied to this collection property.
        /// </summary>
        [slTypedCollection(typeof(plCatDetDataObject))]
        public plCatDetCollection CatDet
        {
            get 
            {
                // Same lazy pattern as HistoricData: built and bound on first read, then returned
                // unchanged.
                if (_CatDet == null)
                {
                    _CatDet = new plCatDetCollection();
                    _CatDet.ParentObject = this;
                    // A fixed relation name string. The parent and context are assigned alongside
                    // it, before the collection is first returned.
                    _CatDet.RelationName = "plPublicCatplIDToplCatDetplCadeIDRel";
                    _CatDet.DataObjectContext = base.DataObjectContext;
                }
                return _CatDet; 
            }
        }


    

        #region Rules

        private bool CheckNull_ID()
        {
            return (this.ID != null);
        }

        private bool CheckNull_Code()
        {
            return (this.Code != null);
        }

        private bool CheckNull_KnownFrom()
        {
            // Presence check for KnownFrom. The check is on the nullable DateTime, not on a date
            // range.
            return (this.KnownFrom != null);
        }

        private bool CheckSize_Code()
        {
            return (this.Code == null) || (this.Code.Length <= 20);
        }

        private bool CheckSize_Description()
        {
            // Description is optional here, unlike in the points-detail class. Null passes, and
            // only a length over 255 fails.
            return (this.Description == null) || (this.Description.Length <= 255);
        }

        private bool CheckSize_Comments()
        {
            return (this.Comments == null) || (this.Comments.Length <= 255);
        }

        
        /// <summary>
        /// Three null rules (ID, Code, KnownFrom) then three size rules. Description and Comments
        /// are only length-checked.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("KnownFrom", "KnownFrom cannot be null", CheckNull_KnownFrom));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            rules.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", CheckSize_Comments));

            return rules;
        }
        
        #endregion
       
        /// <summary>
        /// Only the ID is seeded. Code and KnownFrom must still be set before this class's null
        /// rules pass.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = NewGuid();
        }

        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }

    /// <summary>
    /// Region record with a code of up to 15 characters, an optional description of up to 100, and
    /// a required revision number.
    /// </summary>
    public class plRegionKDataObject : slDataObject
    {

        

        public plRegionKDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }



        /// <summary>
        /// // Unique record identification ID assigned to every table row entry: 36 characters
        /// </summary>
         public string ID
         {
             get { return GetRawValue<string>("plID"); }
             set { SetRawValueString("plID", "ID", value); }
         }

        /// <summary>
        /// // Code: 15 chars
        /// </summary>
         public string Code
         {
             get { return GetRawValue<string>("plCode"); }
             set { SetRawValueString("plCode", "Code", value); }
         }

        /// <summary>
        /// // Description: 100 chars
        /// </summary>
         public string Description
         {
             get { return GetRawValue<string>("plDescription"); }
             set { SetRawValueString("plDescription", "Description", value); }
         }

        /// <summary>
        /// // Revision number
        /// </summary>
         public int? RevNum
         {
             // Nullable revision number, as in the person class. Null fails CheckNull_RevNum.
             get { return GetRawValue<int?>("plRevNum"); }
             set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
         }

    

        #region Rules

        private bool CheckNull_ID()
        {
            return (this.ID != null);
        }

        private bool CheckNull_Code()
        {
            return (this.Code != null);
        }

        private bool CheckNull_RevNum()
        {
            return (this.RevNum != null);
        }

        private bool CheckSize_Code()
        {
            // Code is limited to 15 characters here. A 15-character code passes and a 16-character
            // code fails.
            return (this.Code == null) || (this.Code.Length <= 15);
        }

        private bool CheckSize_Description()
        {
            return (this.Description == null) || (this.Description.Length <= 100);
        }

        
        /// <summary>
        /// Three null rules then two size rules. Description has no null rule, so an empty region
        /// description is allowed.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));

            return rules;
        }
        
        #endregion
       
        /// <summary>
        /// Seeds ID and a RevNum of 1 as the person class does. Of this class's rules, only the
        /// Code null rule then fails on a new record.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = NewGuid();
            this.RevNum = 1;
        }

        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
