/*
 * Wraps one DataRow of application entity layout definition data as a typed object, with each
 * property reading and writing a pl-prefixed column through the base slDataObject accessors.
 * Validation is built in CreateRules, which takes the base rules and appends one SimpleRule per
 * check. Each rule binds a property name and a message to a private predicate that returns true
 * when the value is acceptable. InitDefaultValues gives a new object a string ID from NewGuid, a
 * revision number of 1 and a Mandatory value of 0. The other fields covered by null rules are left
 * for the caller to fill in.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using DalreTix.Base;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Object that represents the information contained in Application entity layout definition items
    /// </summary>
    public class plAppEntLDefDataObject : slDataObject
    {

        #region Constructor(s)
        /// <summary>
        /// Hands the row and context straight to the base class and sets no property itself, so
        /// defaults come only from InitDefaultValues.
        /// </summary>
        public plAppEntLDefDataObject(DataRow	    row, 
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
                // Reads the column named after the property with a pl prefix; every property in
                // this class follows that naming pattern.
                return GetRawValue<string>("plID"); 
            }
            set{ 
                // The setter passes both the column name and the property name; the property name
                // matches the one the ID rule in CreateRules is registered under.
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
                // The type allows null, but CheckNull_RevNum rejects it, so a valid record carries
                // a number; InitDefaultValues starts it at 1.
                SetRawValueNullable<int>("plRevNum","RevNum", value);
            }
        }//RevNum
		

        // ApenID
        /// <summary>
        /// Application entity to which the layout belongs.
        /// </summary>
		public string ApenID
        {
            get {
                return GetRawValue<string>("plApenID"); 
            }
            set{ 
                SetRawValueString("plApenID","ApenID", value);
            }
        }//ApenID
		

        // FildID
        /// <summary>
        /// Field layout definition.
        /// </summary>
		public string FildID
        {
            get {
                return GetRawValue<string>("plFildID"); 
            }
            set{ 
                SetRawValueString("plFildID","FildID", value);
            }
        }//FildID
		

        // PgrpID
        /// <summary>
        /// Group to which field belongs.
        /// </summary>
		public string PgrpID
        {
            get {
                return GetRawValue<string>("plPgrpID"); 
            }
            set{ 
                SetRawValueString("plPgrpID","PgrpID", value);
            }
        }//PgrpID
		

        // SubPgrpID
        /// <summary>
        /// Subgroup name.
        /// </summary>
		public string SubPgrpID
        {
            get {
                // Unlike the other ID columns, SubPgrpID has no null rule, only the 100-character
                // limit in CheckSize_SubPgrpID, so it may be left null.
                return GetRawValue<string>("plSubPgrpID"); 
            }
            set{ 
                SetRawValueString("plSubPgrpID","SubPgrpID", value);
            }
        }//SubPgrpID
		

        // Mandatory
        /// <summary>
        /// Indicates whether the field is mandatory or not.
        /// </summary>
		public short? Mandatory
        {
            get {
                // Stored as a short rather than a bool; InitDefaultValues sets 0, and the null
                // rule requires some value.
                return GetRawValue<Int16?>("plMandatory"); 
            }
            set{ 
                SetRawValueNullable<Int16>("plMandatory","Mandatory", value);
            }
        }//Mandatory
		

        // SubPgrpColumn
        /// <summary>
        /// Subgroup column number to which the field belongs (zero or negative to display the subgroup spanning the whole group).
        /// </summary>
		public short? SubPgrpColumn
        {
            get {
                return GetRawValue<Int16?>("plSubPgrpColumn"); 
            }
            set{ 
                SetRawValueNullable<Int16>("plSubPgrpColumn","SubPgrpColumn", value);
            }
        }//SubPgrpColumn
		

        // FieldColumn
        /// <summary>
        /// Column number to which the field belongs.
        /// </summary>
		public short? FieldColumn
        {
            get {
                return GetRawValue<Int16?>("plFieldColumn"); 
            }
            set{ 
                SetRawValueNullable<Int16>("plFieldColumn","FieldColumn", value);
            }
        }//FieldColumn
		

        // GroupOrder
        /// <summary>
        /// Group order.
        /// </summary>
		public short? GroupOrder
        {
            get {
                // GroupOrder, SubGroupOrder and FieldOrder are each required to be non-null by
                // CreateRules; nothing in this class checks their range or whether two items share
                // an order.
                return GetRawValue<Int16?>("plGroupOrder"); 
            }
            set{ 
                SetRawValueNullable<Int16>("plGroupOrder","GroupOrder", value);
            }
        }//GroupOrder
		

        // SubGroupOrder
        /// <summary>
        /// Subgroup order.
        /// </summary>
		public short? SubGroupOrder
        {
            get {
                return GetRawValue<Int16?>("plSubGroupOrder"); 
            }
            set{ 
                SetRawValueNullable<Int16>("plSubGroupOrder","SubGroupOrder", value);
            }
        }//SubGroupOrder
		

        // FieldOrder
        /// <summary>
        /// Field order.
        /// </summary>
		public short? FieldOrder
        {
            get {
                return GetRawValue<Int16?>("plFieldOrder"); 
            }
            set{ 
                SetRawValueNullable<Int16>("plFieldOrder","FieldOrder", value);
            }
        }//FieldOrder
		

        // ScreenID
        /// <summary>
        /// Screen id.
        /// </summary>
		public string ScreenID
        {
            get {
                // ScreenID has no rule in CreateRules, so null and any length pass validation
                // here.
                return GetRawValue<string>("plScreenID"); 
            }
            set{ 
                SetRawValueString("plScreenID","ScreenID", value);
            }
        }//ScreenID
		

        // ErrorType
        /// <summary>
        /// Error type if editor.
        /// </summary>
        public ErrorTypeEnum? ErrorType
        {
            get {
                // Read through the enum accessor with typeof(ErrorTypeEnum), so a stored 1, 2 or 3
                // comes back as Error, Warning or Info; ErrorType has no rule and may be null.
                return GetRawValueEnum<ErrorTypeEnum?>(typeof(ErrorTypeEnum), "plErrorType"); 
            }
            set{ 
                // Written as the nullable enum, whose int base type carries the stored number.
                SetRawValueNullable<ErrorTypeEnum>("plErrorType","ErrorType", value);
            }
        }//ErrorType
		

        // EditorDescr
        /// <summary>
        /// Graphical editor description.
        /// </summary>
		public string EditorDescr
        {
            get {
                return GetRawValue<string>("plEditorDescr"); 
            }
            set{ 
                SetRawValueString("plEditorDescr","EditorDescr", value);
            }
        }//EditorDescr
		

        // EditorInfo
        /// <summary>
        /// Additional graphical editor information.
        /// </summary>
		public string EditorInfo
        {
            get {
                return GetRawValue<string>("plEditorInfo"); 
            }
            set{ 
                SetRawValueString("plEditorInfo","EditorInfo", value);
            }
        }//EditorInfo
		
        #endregion

        #region Rule Methods
        /// <summary>
        /// Each CheckNull_ predicate returns true when its property has a value; CreateRules pairs
        /// a false result with the matching "cannot be null" message.
        /// </summary>
        private bool CheckNull_ID()
        {
            return (ID != null);
        }

        private bool CheckNull_RevNum()
        {
            return (RevNum != null);
        }

        private bool CheckNull_ApenID()
        {
            return (ApenID != null);
        }

        private bool CheckNull_FildID()
        {
            return (FildID != null);
        }

        private bool CheckNull_PgrpID()
        {
            return (PgrpID != null);
        }

        private bool CheckNull_Mandatory()
        {
            return (Mandatory != null);
        }

        private bool CheckNull_SubPgrpColumn()
        {
            return (SubPgrpColumn != null);
        }

        private bool CheckNull_FieldColumn()
        {
            return (FieldColumn != null);
        }

        private bool CheckNull_GroupOrder()
        {
            return (GroupOrder != null);
        }

        private bool CheckNull_SubGroupOrder()
        {
            return (SubGroupOrder != null);
        }

        private bool CheckNull_FieldOrder()
        {
            return (FieldOrder != null);
        }

        /// <summary>
        /// A null value passes, so this check only limits length and never forces a value;
        /// otherwise Length counts UTF-16 characters, so 100 characters pass and 101 fail.
        /// </summary>
        private bool CheckSize_SubPgrpID()
        {
            const int maxSize = 100;

            if (SubPgrpID == null)
            {
                return true;
            }
            else
            {
                return (SubPgrpID.Length <= maxSize);
            }
        }

        /// <summary>
        /// Same pattern with a 50-character limit: a 50-character description passes and a
        /// 51-character one fails.
        /// </summary>
        private bool CheckSize_EditorDescr()
        {
            const int maxSize = 50;

            if (EditorDescr == null)
            {
                return true;
            }
            else
            {
                return (EditorDescr.Length <= maxSize);
            }
        }

        /// <summary>
        /// Same pattern with a 255-character limit, passing on null.
        /// </summary>
        private bool CheckSize_EditorInfo()
        {
            const int maxSize = 255;

            if (EditorInfo == null)
            {
                return true;
            }
            else
            {
                return (EditorInfo.Length <= maxSize);
            }
        }
        #endregion

        #region Protected/Internal Methods
        /// <summary>
        /// Starts from the base rules so any inherited checks stay in place, then appends this
        /// class's fourteen rules in order; the first argument of each SimpleRule is the property
        /// name its failure is reported against.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();

            // Rules creation
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("ApenID", "Application entity cannot be null", CheckNull_ApenID));
            rules.Add(new SimpleRule("FildID", "Field layout definition cannot be null", CheckNull_FildID));
            rules.Add(new SimpleRule("PgrpID", "Group cannot be null", CheckNull_PgrpID));
            rules.Add(new SimpleRule("Mandatory", "Mandatory cannot be null", CheckNull_Mandatory));
            rules.Add(new SimpleRule("SubPgrpColumn", "Subgroup column cannot be null", CheckNull_SubPgrpColumn));
            rules.Add(new SimpleRule("FieldColumn", "Field column cannot be null", CheckNull_FieldColumn));
            rules.Add(new SimpleRule("GroupOrder", "Group order cannot be null", CheckNull_GroupOrder));
            rules.Add(new SimpleRule("SubGroupOrder", "Subgroup order cannot be null", CheckNull_SubGroupOrder));
            rules.Add(new SimpleRule("FieldOrder", "Field order cannot be null", CheckNull_FieldOrder));
            // The last three rules are length checks only, and they pass on null, so SubPgrpID,
            // EditorDescr and EditorInfo are optional.
            rules.Add(new SimpleRule("SubPgrpID", "SubPgrpID exceeds the maximum length assigned", CheckSize_SubPgrpID));
            rules.Add(new SimpleRule("EditorDescr", "EditorDescr exceeds the maximum length assigned", CheckSize_EditorDescr));
            rules.Add(new SimpleRule("EditorInfo", "EditorInfo exceeds the maximum length assigned", CheckSize_EditorInfo));
            return rules;
        }

        /// <summary>
        /// Initializes default values for properties of a new instance of the type.
        /// </summary>
        public override void InitDefaultValues()
        {
            // ID comes through the virtual NewGuid, so a subclass can supply a different ID
            // string; RevNum and Mandatory get fixed starting values.
            ID = NewGuid();	//ID
            RevNum = 1;	//RevNum
            Mandatory = 0;	//Mandatory
        }
        /// <summary>
        /// Converts slSys.NewGuid() to a string; overriding this changes the ID that
        /// InitDefaultValues assigns.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
        #endregion

        #region Enums

        #endregion
        #region Options
        /// <summary>
        /// Values are numbered from 1, so a stored 0 names no member.
        /// </summary>
        public enum ErrorTypeEnum: int
        {
            Error = 1,
            Warning = 2,
            Info = 3
        }
        #endregion
    }
}
