/*
 * Wraps one DataRow as an employee record whose typed properties each read and write a column
 * keyed by the property name with a "pl" prefix. Validation is built in CreateRules, which extends
 * the base rule list with not-null checks on four properties and maximum-length checks on seven
 * string properties. The private CheckNull_ and CheckSize_ methods are referenced only from those
 * rules. InitDefaultValues fills ID and IsModifiedByUser for a new record, and InsuranceData
 * lazily builds a child collection tied to this object and its context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Each instance sits over the DataRow passed to the base constructor; apart from the cached
    /// InsuranceData collection, the class keeps no column data of its own.
    /// </summary>
    public class plEmployeeDataAPDDataObject : slDataObject
    {
        /// <summary>
        /// Stays null until InsuranceData is first read; after that the same collection instance is
        /// returned on every read.
        /// </summary>
        private plInsuranceDataAPDCollection _InsuranceData;

        #region Constructors

        public plEmployeeDataAPDDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext){}
        
        #endregion
        
        #region Public Properties

        /// <summary>
        /// Every property follows this pattern: the getter reads the "pl"-prefixed key, and the
        /// setter passes that key together with the bare property name.
        /// </summary>
        public string ID
        {
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }
        
        public string HAPD
        {
            get { return GetRawValue<string>("plHAPD"); }
            set { SetRawValueString("plHAPD", "HAPD", value); }
        }
        
        public string EmplID
        {
            get { return GetRawValue<string>("plEmplID"); }
            set { SetRawValueString("plEmplID", "EmplID", value); }
        }
        
        public string AMA
        {
            get { return GetRawValue<string>("plAMA"); }
            set { SetRawValueString("plAMA", "AMA", value); }
        }
        
        public string AMKA
        {
            get { return GetRawValue<string>("plAMKA"); }
            set { SetRawValueString("plAMKA", "AMKA", value); }
        }
        
        public string Surname
        {
            get { return GetRawValue<string>("plSurname"); }
            set { SetRawValueString("plSurname", "Surname", value); }
        }
        
        public string Name
        {
            get { return GetRawValue<string>("plName"); }
            set { SetRawValueString("plName", "Name", value); }
        }
        
        public string FatherName
        {
            get { return GetRawValue<string>("plFatherName"); }
            set { SetRawValueString("plFatherName", "FatherName", value); }
        }
        
        public string MotherName
        {
            get { return GetRawValue<string>("plMotherName"); }
            set { SetRawValueString("plMotherName", "MotherName", value); }
        }
        
        /// <summary>
        /// Dates and numbers go through SetRawValueNullable with the underlying value type, so the
        /// setter accepts null as well as a value.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get { return GetRawValue<DateTime?>("plDateOfBirth"); }
            set { SetRawValueNullable<DateTime>("plDateOfBirth", "DateOfBirth", value); }
        }
        
        public string TIN
        {
            get { return GetRawValue<string>("plTIN"); }
            set { SetRawValueString("plTIN", "TIN", value); }
        }
        
        /// <summary>
        /// Held as a short rather than a bool; InitDefaultValues sets it to 0, and that is what
        /// satisfies its not-null rule on a new record.
        /// </summary>
        public short? IsModifiedByUser
        {
            get { return GetRawValue<short?>("plIsModifiedByUser"); }
            set { SetRawValueNullable<short>("plIsModifiedByUser", "IsModifiedByUser", value); }
        }
        
        public MaritalStatusEnum? MaritalStatus
        {
            // The enum type is passed in explicitly so the base class can convert the stored value
            // into a MaritalStatusEnum; the setter stores it through the same nullable path as
            // dates and numbers.
            get { return GetRawValueEnum<MaritalStatusEnum?>(typeof(MaritalStatusEnum), "plMaritalStatus"); }            
            set { SetRawValueNullable<MaritalStatusEnum>("plMaritalStatus", "MaritalStatus", value); }
        }
        
        public string PersID
        {
            get { return GetRawValue<string>("plPersID"); }
            set { SetRawValueString("plPersID", "PersID", value); }
        }
 
        /// <summary>
        /// The attribute names plInsuranceDataAPDDataObject as the element type of the collection
        /// returned below.
        /// </summary>
        [slTypedCollection(typeof(plInsuranceDataAPDDataObject))]
        public plInsuranceDataAPDCollection InsuranceData
        {
            get		
            {
                // On first access the collection is created and given this object as parent, the
                // relation name and this object's DataObjectContext as it stands at that moment.
                if (_InsuranceData==null)
                {
                    _InsuranceData = new plInsuranceDataAPDCollection();
                    _InsuranceData.ParentObject = this;
                    // The relation name is passed verbatim; it pairs this object's plID with the
                    // child's plEAPDID key.
                    _InsuranceData.RelationName = "plEmployeeDataAPDplIDToplInsuranceDataAPDplEAPDIDRel";
                    _InsuranceData.DataObjectContext = this.DataObjectContext;
                }
                return _InsuranceData;            
            }
        }
        #endregion
        
        #region CheckNull Methods

        /// <summary>
        /// Each not-null check returns true when the property has a value; a false result makes the
        /// matching rule in CreateRules fail.
        /// </summary>
        private bool CheckNull_ID()
        {
            return ID != null;
        }
        
        private bool CheckNull_HAPD()
        {
            return HAPD != null;
        }
        
        private bool CheckNull_EmplID()
        {
            return EmplID != null;
        }
        
        private bool CheckNull_IsModifiedByUser()
        {
            return IsModifiedByUser != null;
        }
        #endregion
        
        #region CheckSize Methods

        /// <summary>
        /// A null value passes; otherwise the length may be at most 9, so a 9-character AMA passes
        /// and a 10-character one fails. The other size checks work the same way with their own
        /// limits.
        /// </summary>
        private bool CheckSize_AMA()
        {
            if (AMA==null)
                return true;
            // An empty string has length 0 and passes.
            return !(AMA.Length > 9);
        }
        
        private bool CheckSize_AMKA()
        {
            if (AMKA==null)
                return true;
            return !(AMKA.Length > 11);
        }
        
        private bool CheckSize_Surname()
        {
            if (Surname==null)
                return true;
            return !(Surname.Length > 50);
        }
        
        private bool CheckSize_Name()
        {
            if (Name==null)
                return true;
            return !(Name.Length > 30);
        }
        
        private bool CheckSize_FatherName()
        {
            if (FatherName==null)
                return true;
            return !(FatherName.Length > 30);
        }
        
        private bool CheckSize_MotherName()
        {
            if (MotherName==null)
                return true;
            return !(MotherName.Length > 30);
        }
        
        private bool CheckSize_TIN()
        {
            if (TIN==null)
                return true;
            return !(TIN.Length > 9);
        }
        #endregion
             
        #region Rules      
        
        /// <summary>
        /// Starts from the base class list so inherited rules come first, then appends one rule per
        /// check. Each SimpleRule carries the property it concerns, the message to report and the
        /// check delegate.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("HAPD", "Header APD cannot be null", CheckNull_HAPD));
            rules.Add(new SimpleRule("EmplID", "Employment cannot be null", CheckNull_EmplID));
            rules.Add(new SimpleRule("IsModifiedByUser", "IsModifiedByUser cannot be null", CheckNull_IsModifiedByUser));
            rules.Add(new SimpleRule("AMA", "AMA exceeds the maximum length assigned", CheckSize_AMA));
            rules.Add(new SimpleRule("AMKA", "AMKA exceeds the maximum length assigned", CheckSize_AMKA));
            rules.Add(new SimpleRule("Surname", "Surname exceeds the maximum length assigned", CheckSize_Surname));
            rules.Add(new SimpleRule("Name", "Name exceeds the maximum length assigned", CheckSize_Name));
            rules.Add(new SimpleRule("FatherName", "FatherName exceeds the maximum length assigned", CheckSize_FatherName));
            rules.Add(new SimpleRule("MotherName", "MotherName exceeds the maximum length assigned", CheckSize_MotherName));
            rules.Add(new SimpleRule("TIN", "TIN exceeds the maximum length assigned", CheckSize_TIN));        
            return rules;
        }
        #endregion
        
        #region Default values
        
        /// <summary>
        /// Only ID and IsModifiedByUser get values here, so on a new record the HAPD and EmplID
        /// rules keep failing until a caller sets them.
        /// </summary>
        public override void InitDefaultValues()
        {
            ID = NewGuid();
            IsModifiedByUser = 0;
        }
        
        /// <summary>
        /// Virtual, so a subclass can supply IDs another way; here the result of slSys.NewGuid() is
        /// turned into a string.
        /// </summary>
        public virtual  string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
        #endregion
        
        /// <summary>
        /// Numbering starts at 1, so 0, which is the default of the enum type, matches no named
        /// member.
        /// </summary>
        public enum MaritalStatusEnum
        {
            Single = 1,
            Married = 2,
            Divorced = 3,
            Widowed = 4,
            Other = 5
        }
    }
}
