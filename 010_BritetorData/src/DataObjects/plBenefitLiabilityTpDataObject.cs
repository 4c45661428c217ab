/*
 * Wraps one DataRow describing a type of benefit, liability or contingency: an ID, a revision, a
 * code, a description and a FideID reference. Properties read and write pl-prefixed columns
 * through the base slDataObject accessors. CreateRules requires all five to be non-null and limits
 * Code to 15 and Description to 100 characters. InitDefaultValues sets only a string ID from
 * NewGuid and RevNum 1. Code, Description and FideID are left for the caller to set before the
 * null rules can pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using DalreTix.Base;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Object that represents the information contained in Types of benefit, liability and contingencies items
    /// </summary>
    public class plBenefitLiabilityTpDataObject : slDataObject
    {

        #region Constructor(s)
        /// <summary>
        /// Passes the row and context to the base class and sets nothing itself.
        /// </summary>
        public plBenefitLiabilityTpDataObject(DataRow	    row, 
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
                // Nullable in type, but CheckNull_RevNum rejects null; InitDefaultValues starts it
                // at 1.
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
		

        // FideID
        /// <summary>
        /// Field definition.
        /// </summary>
		public string FideID
        {
            get {
                // Required by CheckNull_FideID, and it has no length rule.
                return GetRawValue<string>("plFideID"); 
            }
            set{ 
                SetRawValueString("plFideID","FideID", value);
            }
        }//FideID
		
        #endregion

        #region Rule Methods
        /// <summary>
        /// Each CheckNull_ predicate returns true when its value is present; a false result raises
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

        private bool CheckNull_Code()
        {
            return (Code != null);
        }

        private bool CheckNull_Description()
        {
            return (Description != null);
        }

        private bool CheckNull_FideID()
        {
            return (FideID != null);
        }

        /// <summary>
        /// Null passes, so a missing Code is reported only by the null rule; otherwise 15
        /// characters pass and 16 fail.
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
        /// Same pattern with a 100-character limit for Description.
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
        /// Keeps the base rules and appends seven: five null checks, then the two length checks.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            // Rules creation
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
            rules.Add(new SimpleRule("FideID", "Field definition cannot be null", CheckNull_FideID));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            return rules;
        }

        /// <summary>
        /// Initializes default values for properties of a new instance of the type.
        /// </summary>
        public override void InitDefaultValues()
        {
            // Only ID and RevNum get starting values here; Code, Description and FideID are not
            // touched.
            ID = NewGuid();	//ID
            RevNum = 1;	//RevNum
        }
        /// <summary>
        /// Returns slSys.NewGuid() as a string; overriding it changes the ID assigned above.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
        #endregion

        #region Enums

        #endregion
    }
}
