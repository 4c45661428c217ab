/*
 * Wraps one DataRow describing a calc object: an ID, code, description, comments, revision and an
 * Active flag. Properties read and write pl-prefixed columns through the base slDataObject
 * accessors. HistoricData adds a child collection of plHistoricDataObject items, created on first
 * access and bound to this object, a named relation and this object's context. CreateRules
 * requires ID, Code, RevNum and Active to be non-null and caps Code, Description and Comments at
 * 50, 100 and 255 characters. InitDefaultValues sets a string ID from NewGuid, RevNum 1 and Active
 * 1.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using DalreTix.Base;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Object that represents the information contained in Calc objects items
    /// </summary>
    public class plCalcModelsDataObject : slDataObject
    {

        #region Constructor(s)
        /// <summary>
        /// Passes the row and context to the base class and sets nothing itself.
        /// </summary>
        public plCalcModelsDataObject(DataRow	    row, 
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
		

        // Code
        /// <summary>
        /// Calc object code.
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
            // Description has only a length rule, so it may be null.
            get {
                return GetRawValue<string>("plDescription"); 
            }
            set{ 
                SetRawValueString("plDescription","Description", value);
            }
        }//Description
		

        // Comments
        /// <summary>
        /// Comments.
        /// </summary>
		public string Comments
        {
            get {
                return GetRawValue<string>("plComments"); 
            }
            set{ 
                SetRawValueString("plComments","Comments", value);
            }
        }//Comments
		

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
		

        // Active
        /// <summary>
        /// Active.
        /// </summary>
		public short? Active
        {
            // A short flag rather than a bool; InitDefaultValues sets 1, and the null rule
            // requires some value.
            get {
                return GetRawValue<Int16?>("plActive"); 
            }
            set{ 
                SetRawValueNullable<Int16>("plActive","Active", value);
            }
        }//Active
		
        /// <summary>
        /// Backing field for HistoricData; it stays null until the getter first runs.
        /// </summary>
        private plHistoricCollection _HistoricData;
        /// <summary>
        /// Declares plHistoricDataObject as the item type of the collection.
        /// </summary>
        [slTypedCollection(typeof(plHistoricDataObject))]
        public plHistoricCollection HistoricData
        {
            get {
                // Built on first access and reused afterwards; parent, relation name and context
                // are all set before the getter returns it, so this getter never hands out an
                // unbound collection.
                if (_HistoricData == null)
                {
                    _HistoricData = new plHistoricCollection();
                    _HistoricData.ParentObject = this;
                    _HistoricData.RelationName = "plCalcModelsplIDToplHistoricplEntityIDRel";
                    // Receives the context this object holds at the moment of first access.
                    _HistoricData.DataObjectContext = base.DataObjectContext;
                }
                return _HistoricData;
            }
        }
		
        #endregion

        #region Rule Methods
        private bool CheckNull_ID()
        {
            return (ID != null);
        }

        /// <summary>
        /// Returns true when Code has a value; a false result raises "Code cannot be null".
        /// </summary>
        private bool CheckNull_Code()
        {
            return (Code != null);
        }

        private bool CheckNull_RevNum()
        {
            return (RevNum != null);
        }

        private bool CheckNull_Active()
        {
            return (Active != null);
        }

        /// <summary>
        /// Null passes, so a missing Code fails only the null rule; otherwise 50 characters pass
        /// and 51 fail.
        /// </summary>
        private bool CheckSize_Code()
        {
            const int maxSize = 50;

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

        /// <summary>
        /// Same pattern with a 255-character limit for Comments, which has no null rule.
        /// </summary>
        private bool CheckSize_Comments()
        {
            const int maxSize = 255;

            if (Comments == null)
            {
                return true;
            }
            else
            {
                return (Comments.Length <= maxSize);
            }
        }
        #endregion

        #region Protected/Internal Methods
        /// <summary>
        /// Keeps the base rules and appends seven: four null checks, then three length checks; Code
        /// is named by two of them.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            // Rules creation
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Active", "Active cannot be null", CheckNull_Active));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            rules.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", CheckSize_Comments));
            return rules;
        }

        /// <summary>
        /// Initializes default values for properties of a new instance of the type.
        /// </summary>
        public override void InitDefaultValues()
        {
            ID = NewGuid();	//ID
            RevNum = 1;	//RevNum
            // New calc objects start active, with Active set to 1.
            Active = 1;	//Active
        }
        /// <summary>
        /// Returns slSys.NewGuid() as a string; a subclass can override it to change the assigned
        /// ID.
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
