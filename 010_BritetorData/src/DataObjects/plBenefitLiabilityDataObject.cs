/*
 * Wraps one DataRow holding a benefit, liability or contingency item as a typed object whose
 * properties read and write pl-prefixed columns through the base slDataObject accessors. Amount is
 * the one property whose setter changes its input: it rounds the value through GetRoundedValue
 * before storing it. After the base rules, CreateRules appends null checks for the ID, the
 * revision, the four linked IDs, RequestDate and Phase, plus 100-character limits on Name and
 * Surname. InitDefaultValues gives a new object a string ID from NewGuid, RevNum 1 and Phase
 * Request.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using DalreTix.Base;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Object that represents the information contained in Benefit, liability and contingencies items
    /// </summary>
    public class plBenefitLiabilityDataObject : slDataObject
    {

        #region Constructor(s)
        /// <summary>
        /// Passes the row and context to the base class and sets nothing itself; defaults come from
        /// InitDefaultValues.
        /// </summary>
        public plBenefitLiabilityDataObject(DataRow	    row, 
                                            slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
        {
        }
        #endregion
        #region Public Properties

        // ID
        /// <summary>
        /// Item ID.
        /// </summary>
		public string ID
        {
            get {
                // Reads the pl-prefixed column; the setter below also passes the property name
                // "ID", which matches the name the ID rule uses.
                return GetRawValue<string>("plID"); 
            }
            set{ 
                SetRawValueString("plID","ID", value);
            }
        }//ID
		

        // RevNum
        /// <summary>
        /// Revision number.
        /// </summary>
		public int? RevNum
        {
            get {
                return GetRawValue<int?>("plRevNum"); 
            }
            set{ 
                // Nullable in type, but CheckNull_RevNum rejects null; InitDefaultValues starts it
                // at 1.
                SetRawValueNullable<int>("plRevNum","RevNum", value);
            }
        }//RevNum
		

        // BlkdID
        /// <summary>
        /// Kind.
        /// </summary>
		public string BlkdID
        {
            get {
                // BlkdID, BltpID, EmplID and PersID each carry a null rule, so a valid item
                // references all four.
                return GetRawValue<string>("plBlkdID"); 
            }
            set{ 
                SetRawValueString("plBlkdID","BlkdID", value);
            }
        }//BlkdID
		

        // BltpID
        /// <summary>
        /// Benefit liability type.
        /// </summary>
		public string BltpID
        {
            get {
                return GetRawValue<string>("plBltpID"); 
            }
            set{ 
                SetRawValueString("plBltpID","BltpID", value);
            }
        }//BltpID
		

        // EmplID
        /// <summary>
        /// Employment.
        /// </summary>
		public string EmplID
        {
            get {
                return GetRawValue<string>("plEmplID"); 
            }
            set{ 
                SetRawValueString("plEmplID","EmplID", value);
            }
        }//EmplID
		

        // PersID
        /// <summary>
        /// Person.
        /// </summary>
		public string PersID
        {
            get {
                return GetRawValue<string>("plPersID"); 
            }
            set{ 
                SetRawValueString("plPersID","PersID", value);
            }
        }//PersID
		

        // CurrID
        /// <summary>
        /// Currency.
        /// </summary>
		public string CurrID
        {
            get {
                // CurrID has no rule, so it may be null even when Amount is set.
                return GetRawValue<string>("plCurrID"); 
            }
            set{ 
                SetRawValueString("plCurrID","CurrID", value);
            }
        }//CurrID
		

        // RequestDate
        /// <summary>
        /// Request date.
        /// </summary>
		public DateTime? RequestDate
        {
            get {
                // RequestDate is required by CheckNull_RequestDate and is not given a default, so
                // the caller must set it.
                return GetRawValue<DateTime?>("plRequestDate"); 
            }
            set{ 
                SetRawValueNullable<DateTime>("plRequestDate","RequestDate", value);
            }
        }//RequestDate
		

        // Amount
        /// <summary>
        /// Amount.
        /// </summary>
		public decimal? Amount
        {
            get {
                return GetRawValue<decimal?>("plAmount"); 
            }
            set{ 
                // Rounds before storing, keyed by the property name "Amount", so later reads
                // return the rounded figure rather than the caller's raw decimal.
                value = (decimal?) GetRoundedValue(value, "Amount");
                SetRawValueNullable<decimal>("plAmount","Amount", value);
            }
        }//Amount
		

        // Phase
        /// <summary>
        /// Phase.
        /// </summary>
		public PhaseEnum? Phase
        {
            get {
                // Maps the stored integer through typeof(PhaseEnum): 1 Request, 2 Approved, 3
                // Reject, 4 Cancelation.
                return GetRawValueEnum<PhaseEnum?>(typeof(PhaseEnum), "plPhase"); 
            }
            set{ 
                SetRawValueNullable<PhaseEnum>("plPhase","Phase", value);
            }
        }//Phase
		

        // EffectiveDate
        /// <summary>
        /// Effective date of updates.
        /// </summary>
		public DateTime? EffectiveDate
        {
            get {
                // EffectiveDate and ApprovalDate have no rules, so either may stay null whatever
                // the Phase is.
                return GetRawValue<DateTime?>("plEffectiveDate"); 
            }
            set{ 
                SetRawValueNullable<DateTime>("plEffectiveDate","EffectiveDate", value);
            }
        }//EffectiveDate
		

        // ApprovalDate
        /// <summary>
        /// Phase approval date.
        /// </summary>
		public DateTime? ApprovalDate
        {
            get {
                return GetRawValue<DateTime?>("plApprovalDate"); 
            }
            set{ 
                SetRawValueNullable<DateTime>("plApprovalDate","ApprovalDate", value);
            }
        }//ApprovalDate
		

        // Name
        /// <summary>
        /// First name.
        /// </summary>
		public string Name
        {
            get {
                return GetRawValue<string>("plName"); 
            }
            set{ 
                SetRawValueString("plName","Name", value);
            }
        }//Name
		

        // Surname
        /// <summary>
        /// Last names.
        /// </summary>
		public string Surname
        {
            get {
                return GetRawValue<string>("plSurname"); 
            }
            set{ 
                SetRawValueString("plSurname","Surname", value);
            }
        }//Surname
		
        #endregion

        #region Rule Methods
        /// <summary>
        /// Each CheckNull_ predicate returns true when the value is present; a false result raises
        /// the matching "cannot be null" message.
        /// </summary>
        private bool CheckNull_ID()
        {
            return (ID != null);
        }

        private bool CheckNull_RevNum()
        {
            return (RevNum != null);
        }

        private bool CheckNull_BlkdID()
        {
            return (BlkdID != null);
        }

        private bool CheckNull_BltpID()
        {
            return (BltpID != null);
        }

        private bool CheckNull_EmplID()
        {
            return (EmplID != null);
        }

        private bool CheckNull_PersID()
        {
            return (PersID != null);
        }

        private bool CheckNull_RequestDate()
        {
            return (RequestDate != null);
        }

        private bool CheckNull_Phase()
        {
            return (Phase != null);
        }

        /// <summary>
        /// Null passes, so Name is optional; otherwise 100 characters pass and 101 fail.
        /// </summary>
        private bool CheckSize_Name()
        {
            const int maxSize = 100;

            if (Name == null)
            {
                return true;
            }
            else
            {
                return (Name.Length <= maxSize);
            }
        }

        /// <summary>
        /// Same 100-character limit for Surname, again passing on null.
        /// </summary>
        private bool CheckSize_Surname()
        {
            const int maxSize = 100;

            if (Surname == null)
            {
                return true;
            }
            else
            {
                return (Surname.Length <= maxSize);
            }
        }
        #endregion

        #region Protected/Internal Methods
        /// <summary>
        /// Keeps the base rules, then appends ten rules: eight null checks followed by the two
        /// length checks.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            // Rules creation
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("BlkdID", "Kind cannot be null", CheckNull_BlkdID));
            rules.Add(new SimpleRule("BltpID", "Benefit liability type cannot be null", CheckNull_BltpID));
            rules.Add(new SimpleRule("EmplID", "Employment cannot be null", CheckNull_EmplID));
            rules.Add(new SimpleRule("PersID", "Person cannot be null", CheckNull_PersID));
            rules.Add(new SimpleRule("RequestDate", "Request date cannot be null", CheckNull_RequestDate));
            rules.Add(new SimpleRule("Phase", "Phase cannot be null", CheckNull_Phase));
            rules.Add(new SimpleRule("Name", "Name exceeds the maximum length assigned", CheckSize_Name));
            rules.Add(new SimpleRule("Surname", "Surname exceeds the maximum length assigned", CheckSize_Surname));
            return rules;
        }

        /// <summary>
        /// Initializes default values for properties of a new instance of the type.
        /// </summary>
        public override void InitDefaultValues()
        {
            ID = NewGuid();	//ID
            RevNum = 1;	//RevNum
            // A new item starts in the Request phase, so the Phase null rule passes without the
            // caller setting it.
            Phase = PhaseEnum.Request;	//Phase
        }
        /// <summary>
        /// Returns slSys.NewGuid() as a string; a subclass can override it to change the ID
        /// assigned by InitDefaultValues.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
        #endregion

        #region Enums
        /// <summary>
        /// Numbered 1 to 4, so a stored 0 names no member.
        /// </summary>
        public enum PhaseEnum : int
        {
            Request = 1,
            Approved = 2,
            Reject = 3,
            Cancelation = 4
        }
        #endregion
    }
}
