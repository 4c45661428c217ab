/*
 * Wraps one DataRow describing a kind of benefit, liability or contingency: an ID, a revision, a
 * code, a description and a default amount kind. Properties read and write pl-prefixed columns
 * through the base slDataObject accessors. CreateRules requires all five values to be non-null and
 * limits Code to 15 and Description to 100 characters. InitDefaultValues starts a new object with
 * a string ID from NewGuid, RevNum 1 and Kind AdvPayment, which leaves Code and Description for
 * the caller.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using DalreTix.Base;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Object that represents the information contained in Kinds of benefit, liability and contingencies items
    /// </summary>
    public class plBenefitLiabilityKdDataObject : slDataObject
    {

        #region Constructor(s)
        /// <summary>
        /// Passes the row and context to the base class and sets no property; defaults come from
        /// InitDefaultValues.
        /// </summary>
        public plBenefitLiabilityKdDataObject(DataRow	    row, 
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
                SetRawValueNullable<int>("plRevNum","RevNum", value);
            }
        }//RevNum
		

        // Code
        /// <summary>
        /// Unique code.
        /// </summary>
		public string Code
        {
            get {
                return GetRawValue<string>("plCode"); 
            }
            set{ 
                SetRawValueString("plCode","Code", value);
            }
        }//Code
		

        // Description
        /// <summary>
        /// Description.
        /// </summary>
		public string Description
        {
            get {
                return GetRawValue<string>("plDescription"); 
            }
            set{ 
                SetRawValueString("plDescription","Description", value);
            }
        }//Description
		

        // Kind
        /// <summary>
        /// Default assigned amount kind.
        /// </summary>
		public KindEnum? Kind
        {
            get {
                // Maps the stored integer through typeof(KindEnum): 1 AdvPayment, 2 Loan, 99
                // Other.
                return GetRawValueEnum<KindEnum?>(typeof(KindEnum), "plKind"); 
            }
            set{ 
                SetRawValueNullable<KindEnum>("plKind","Kind", value);
            }
        }//Kind
		
        #endregion

        #region Rule Methods
        private bool CheckNull_ID()
        {
            return (ID != null);
        }

        private bool CheckNull_RevNum()
        {
            return (RevNum != null);
        }

        /// <summary>
        /// Returns true when Code has a value; the "Code cannot be null" rule fails on false.
        /// </summary>
        private bool CheckNull_Code()
        {
            return (Code != null);
        }

        private bool CheckNull_Description()
        {
            return (Description != null);
        }

        private bool CheckNull_Kind()
        {
            return (Kind != null);
        }

        /// <summary>
        /// Null passes here, so a null Code fails only the null rule, not this one as well;
        /// otherwise 15 characters pass and 16 fail.
        /// </summary>
        private bool CheckSize_Code()
        {
            const int maxSize = 15;

            if (Code == null)
            {
                return true;
            }
            else
            {
                return (Code.Length <= maxSize);
            }
        }

        /// <summary>
        /// Same pattern with a 100-character limit for Description, passing on null.
        /// </summary>
        private bool CheckSize_Description()
        {
            const int maxSize = 100;

            if (Description == null)
            {
                return true;
            }
            else
            {
                return (Description.Length <= maxSize);
            }
        }
        #endregion

        #region Protected/Internal Methods
        /// <summary>
        /// Keeps the base rules and appends seven: five null checks, then two length checks, with
        /// Code and Description each named by two rules.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            // Rules creation
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
            rules.Add(new SimpleRule("Kind", "Kind cannot be null", CheckNull_Kind));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            return rules;
        }

        /// <summary>
        /// Initializes default values for properties of a new instance of the type.
        /// </summary>
        public override void InitDefaultValues()
        {
            ID = NewGuid();	//ID
            RevNum = 1;	//RevNum
            // AdvPayment is the starting kind, so the Kind null rule passes until a caller clears
            // it.
            Kind = KindEnum.AdvPayment;	//Kind
        }
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
        #endregion

        #region Enums
        /// <summary>
        /// The values are not contiguous: 1, 2 and then 99 for Other.
        /// </summary>
        public enum KindEnum : int
        {
            AdvPayment = 1,
            Loan = 2,
            Other = 99
        }
        #endregion
    }
}
