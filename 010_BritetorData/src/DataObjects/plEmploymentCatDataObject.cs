/*
 * Wraps one DataRow as a category entry for an employment. It holds an ID, a revision number, the
 * root and leaf keys MsCtIDRoot and MsCtIDLeaf, and the owning EmplID. CreateRules requires all
 * five to be non-null. InitDefaultValues fills ID and RevNum, leaving the root, leaf and EmplID
 * keys to be set before validation passes.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.DataObjects;
using DalreTix.Base;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Instances of this class are the element type of the EmploymentCategories collection on
    /// plEmploymentDataObject.
    /// </summary>
    public class plEmploymentCatDataObject : slDataObject
    {
        #region Constructors

        public plEmploymentCatDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext){}
        
        #endregion
        
        #region Public Properties

        public string ID
        {
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }
        
        public int? RevNum
        {
            get { return GetRawValue<int?>("plRevNum"); }
            set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
        }
        
        public string MsCtIDRoot
        {
            get { return GetRawValue<string>("plMsCtIDRoot"); }
            set { SetRawValueString("plMsCtIDRoot", "MsCtIDRoot", value); }
        }
        
        /// <summary>
        /// Root and leaf are stored as two separate keys, and each has its own not-null rule.
        /// </summary>
        public string MsCtIDLeaf
        {
            get { return GetRawValue<string>("plMsCtIDLeaf"); }
            set { SetRawValueString("plMsCtIDLeaf", "MsCtIDLeaf", value); }
        }
        
        /// <summary>
        /// The key held here is the child side of the relation that EmploymentCategories uses.
        /// </summary>
        public string EmplID
        {
            get { return GetRawValue<string>("plEmplID"); }
            set { SetRawValueString("plEmplID", "EmplID", value); }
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
        
        private bool CheckNull_MsCtIDRoot()
        {
            return MsCtIDRoot != null;
        }
        
        private bool CheckNull_MsCtIDLeaf()
        {
            return MsCtIDLeaf != null;
        }
        
        private bool CheckNull_EmplID()
        {
            return EmplID != null;
        }
        #endregion
        
      
        #region Rules      
        
        /// <summary>
        /// Appends five not-null rules after the base rules; this class has no length checks.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("MsCtIDRoot", "Master category' root cannot be null", CheckNull_MsCtIDRoot));
            rules.Add(new SimpleRule("MsCtIDLeaf", "Master catagory' leaf cannot be null", CheckNull_MsCtIDLeaf));
            rules.Add(new SimpleRule("EmplID", "Employment cannot be null", CheckNull_EmplID));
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
