/*
 * Wraps one DataRow as a five-column record: an ID, a revision number, and three reference keys
 * named PediID, EmplID and PaedID. CreateRules requires all five to be non-null. InitDefaultValues
 * supplies only ID and RevNum, so the three keys have to be set by the caller before the rules
 * pass.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Values live in the DataRow handed to the base constructor; the class has no fields of its
    /// own.
    /// </summary>
    public class plEmployeePayrollSetDataObject : slDataObject
    {
        #region Constructors

        public plEmployeePayrollSetDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext){}
        
        #endregion
        
        #region Public Properties

        public string ID
        {
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }
        
        /// <summary>
        /// Stored as a nullable int so that an unset row reads back as null, which the RevNum rule
        /// rejects.
        /// </summary>
        public int? RevNum
        {
            get { return GetRawValue<int?>("plRevNum"); }
            set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
        }
        
        public string PediID
        {
            get { return GetRawValue<string>("plPediID"); }
            set { SetRawValueString("plPediID", "PediID", value); }
        }
        
        public string EmplID
        {
            get { return GetRawValue<string>("plEmplID"); }
            set { SetRawValueString("plEmplID", "EmplID", value); }
        }
        
        public string PaedID
        {
            get { return GetRawValue<string>("plPaedID"); }
            set { SetRawValueString("plPaedID", "PaedID", value); }
        }
        #endregion
        
        #region CheckNull Methods

        private bool CheckNull_ID()
        {
            return ID != null;
        }
        
        private bool CheckNull_RevNum()
        {
            return RevNum != null;
        }
        
        private bool CheckNull_PediID()
        {
            return PediID != null;
        }
        
        private bool CheckNull_EmplID()
        {
            return EmplID != null;
        }
        
        private bool CheckNull_PaedID()
        {
            return PaedID != null;
        }
        #endregion
        
      
        #region Rules      
        
        /// <summary>
        /// Base rules are kept first, and one not-null rule is appended for every property of this
        /// class.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("PediID", "Periodic cannot be null", CheckNull_PediID));
            rules.Add(new SimpleRule("EmplID", "Employment cannot be null", CheckNull_EmplID));
            rules.Add(new SimpleRule("PaedID", "Payroll event detail cannot be null", CheckNull_PaedID));
            return rules;
        }
        #endregion
        
        #region Default values
        
        /// <summary>
        /// A new record starts at revision 1 with a fresh ID string.
        /// </summary>
        public override void InitDefaultValues()
        {
            ID = NewGuid();
            RevNum = 1;
        }
        
        /// <summary>
        /// Virtual, so a subclass can supply IDs another way; the slSys.NewGuid() result is
        /// converted to a string.
        /// </summary>
        public virtual  string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
        #endregion
        
    }
}
