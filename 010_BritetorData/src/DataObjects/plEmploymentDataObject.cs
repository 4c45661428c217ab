/*
 * Wraps one DataRow as an employment record, with typed properties over dates, flags, a salary and
 * many reference keys. Four child collections hang off it, each created on first read and bound to
 * this object through a named relation and the same DataObjectContext. CreateRules extends the
 * base list with eight not-null checks and three length checks. InitDefaultValues seeds the ID,
 * revision and flag columns, while CompID, CmpsID, PersID and Code are left for the caller to fill
 * before the rules pass.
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
    /// Column values live in the DataRow given to the base constructor; the only state the class
    /// keeps itself is the four cached collections.
    /// </summary>
    public class plEmploymentDataObject : slDataObject
    {
        /// <summary>
        /// The four collection fields stay null until their property is first read and are reused
        /// from then on.
        /// </summary>
        private plEmploymentCatCollection _EmploymentCategories;
        private plHistoricCollection _HistoricData;
        private plPeriodicDetCollection _PeriodicData;
        private plPeriodicChargeWageCollection _PeriodicCharges;

        #region Constructors

        public plEmploymentDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext){}
        
        #endregion
        
        #region Public Properties

        /// <summary>
        /// Every property reads the "pl"-prefixed key and writes with that key plus the bare
        /// property name as the second argument.
        /// </summary>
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
        
        public string Code
        {
            get { return GetRawValue<string>("plCode"); }
            set { SetRawValueString("plCode", "Code", value); }
        }
        
        public string Description
        {
            get { return GetRawValue<string>("plDescription"); }
            set { SetRawValueString("plDescription", "Description", value); }
        }
        
        public DateTime? HireDate
        {
            get { return GetRawValue<DateTime?>("plHireDate"); }
            set { SetRawValueNullable<DateTime>("plHireDate", "HireDate", value); }
        }
        
        public DateTime? EmplEndDate
        {
            get { return GetRawValue<DateTime?>("plEmplEndDate"); }
            set { SetRawValueNullable<DateTime>("plEmplEndDate", "EmplEndDate", value); }
        }
        
        public string EoerID
        {
            get { return GetRawValue<string>("plEoerID"); }
            set { SetRawValueString("plEoerID", "EoerID", value); }
        }
        
        /// <summary>
        /// Active, ParallelEmpl, AutoCreatePlanning and ChangePlanning are short flags rather than
        /// bools. InitDefaultValues sets Active to 1 and the others to 0.
        /// </summary>
        public short? Active
        {
            get { return GetRawValue<short?>("plActive"); }
            set { SetRawValueNullable<short>("plActive", "Active", value); }
        }
        
        public string CompID
        {
            get { return GetRawValue<string>("plCompID"); }
            set { SetRawValueString("plCompID", "CompID", value); }
        }
        
        public string CmpsID
        {
            get { return GetRawValue<string>("plCmpsID"); }
            set { SetRawValueString("plCmpsID", "CmpsID", value); }
        }
        
        public string PersID
        {
            get { return GetRawValue<string>("plPersID"); }
            set { SetRawValueString("plPersID", "PersID", value); }
        }
        
        public short? ParallelEmpl
        {
            get { return GetRawValue<short?>("plParallelEmpl"); }
            set { SetRawValueNullable<short>("plParallelEmpl", "ParallelEmpl", value); }
        }
        
        public string PapoID
        {
            get { return GetRawValue<string>("plPapoID"); }
            set { SetRawValueString("plPapoID", "PapoID", value); }
        }
        
        public string PaspID
        {
            get { return GetRawValue<string>("plPaspID"); }
            set { SetRawValueString("plPaspID", "PaspID", value); }
        }
        
        /// <summary>
        /// The incoming value is first passed through GetRoundedValue with the name "Salary" and
        /// cast back to decimal? before it is stored. A value read back may therefore differ from
        /// the one assigned.
        /// </summary>
        public decimal? Salary
        {
            get { return GetRawValue<decimal?>("plSalary"); }
            // The cast is needed because the result of GetRoundedValue is not typed as decimal?
            // here.
            set { SetRawValueNullable<decimal>("plSalary", "Salary", (decimal?)GetRoundedValue(value, "Salary")); }
        }
        
        public string ContID
        {
            get { return GetRawValue<string>("plContID"); }
            set { SetRawValueString("plContID", "ContID", value); }
        }
        
        public string EmmoID
        {
            get { return GetRawValue<string>("plEmmoID"); }
            set { SetRawValueString("plEmmoID", "EmmoID", value); }
        }
        
        public string CurrID
        {
            get { return GetRawValue<string>("plCurrID"); }
            set { SetRawValueString("plCurrID", "CurrID", value); }
        }
        
        public string PatmID
        {
            get { return GetRawValue<string>("plPatmID"); }
            set { SetRawValueString("plPatmID", "PatmID", value); }
        }
        
        public string BankID
        {
            get { return GetRawValue<string>("plBankID"); }
            set { SetRawValueString("plBankID", "BankID", value); }
        }
        
        public DateTime? EmplStartDate
        {
            get { return GetRawValue<DateTime?>("plEmplStartDate"); }
            set { SetRawValueNullable<DateTime>("plEmplStartDate", "EmplStartDate", value); }
        }
        
        public string FdtnID
        {
            get { return GetRawValue<string>("plFdtnID"); }
            set { SetRawValueString("plFdtnID", "FdtnID", value); }
        }
        
        public string Comments
        {
            get { return GetRawValue<string>("plComments"); }
            set { SetRawValueString("plComments", "Comments", value); }
        }
        
        /// <summary>
        /// File, ForeignFile, YoungFile, E5File and E9File are plain string columns, with no null
        /// or length rules attached.
        /// </summary>
        public string File
        {
            get { return GetRawValue<string>("plFile"); }
            set { SetRawValueString("plFile", "File", value); }
        }
        
        public string ForeignFile
        {
            get { return GetRawValue<string>("plForeignFile"); }
            set { SetRawValueString("plForeignFile", "ForeignFile", value); }
        }
        
        public string YoungFile
        {
            get { return GetRawValue<string>("plYoungFile"); }
            set { SetRawValueString("plYoungFile", "YoungFile", value); }
        }
        
        public string E5File
        {
            get { return GetRawValue<string>("plE5File"); }
            set { SetRawValueString("plE5File", "E5File", value); }
        }
        
        public string E9File
        {
            get { return GetRawValue<string>("plE9File"); }
            set { SetRawValueString("plE9File", "E9File", value); }
        }
        
        /// <summary>
        /// Another string key like EmplID on the child records; no rule checks it.
        /// </summary>
        public string FromEmplID
        {
            get { return GetRawValue<string>("plFromEmplID"); }
            set { SetRawValueString("plFromEmplID", "FromEmplID", value); }
        }
        
        public string ModelID
        {
            get { return GetRawValue<string>("plModelID"); }
            set { SetRawValueString("plModelID", "ModelID", value); }
        }
        
        public short? AutoCreatePlanning
        {
            get { return GetRawValue<short?>("plAutoCreatePlanning"); }
            set { SetRawValueNullable<short>("plAutoCreatePlanning", "AutoCreatePlanning", value); }
        }
        
        public short? ChangePlanning
        {
            get { return GetRawValue<short?>("plChangePlanning"); }
            set { SetRawValueNullable<short>("plChangePlanning", "ChangePlanning", value); }
        }
 
        /// <summary>
        /// The attribute names the element type, and the getter builds the collection on first
        /// read.
        /// </summary>
        [slTypedCollection(typeof(plEmploymentCatDataObject))]
        public plEmploymentCatCollection EmploymentCategories
        {
            get		
            {
                if (_EmploymentCategories==null)
                {
                    _EmploymentCategories = new plEmploymentCatCollection();
                    _EmploymentCategories.ParentObject = this;
                    // Pairs this object's plID with the child's plEmplID, which is the EmplID
                    // property of plEmploymentCatDataObject.
                    _EmploymentCategories.RelationName = "plEmploymentplIDToplEmploymentCatplEmplIDRel";
                    _EmploymentCategories.DataObjectContext = this.DataObjectContext;
                }
                return _EmploymentCategories;            
            }
        }
 
        [slTypedCollection(typeof(plHistoricDataObject))]
        public plHistoricCollection HistoricData
        {
            get		
            {
                if (_HistoricData==null)
                {
                    _HistoricData = new plHistoricCollection();
                    _HistoricData.ParentObject = this;
                    // HistoricData and PeriodicData both link through the child's plEntityID
                    // rather than plEmplID.
                    _HistoricData.RelationName = "plEmploymentplIDToplHistoricplEntityIDRel";
                    _HistoricData.DataObjectContext = this.DataObjectContext;
                }
                return _HistoricData;            
            }
        }
 
        [slTypedCollection(typeof(plPeriodicDetDataObject))]
        public plPeriodicDetCollection PeriodicData
        {
            get		
            {
                if (_PeriodicData==null)
                {
                    _PeriodicData = new plPeriodicDetCollection();
                    _PeriodicData.ParentObject = this;
                    _PeriodicData.RelationName = "plEmploymentplIDToplPeriodicDetplEntityIDRel";
                    _PeriodicData.DataObjectContext = this.DataObjectContext;
                }
                return _PeriodicData;            
            }
        }
 
        [slTypedCollection(typeof(plPeriodicChargeWageDataObject))]
        public plPeriodicChargeWageCollection PeriodicCharges
        {
            get		
            {
                if (_PeriodicCharges==null)
                {
                    _PeriodicCharges = new plPeriodicChargeWageCollection();
                    _PeriodicCharges.ParentObject = this;
                    // PeriodicCharges links through the child's plEmplID key.
                    _PeriodicCharges.RelationName = "plEmploymentplIDToplPeriodicChargeWageplEmplIDRel";
                    _PeriodicCharges.DataObjectContext = this.DataObjectContext;
                }
                return _PeriodicCharges;            
            }
        }
        #endregion
        
        #region CheckNull Methods

        /// <summary>
        /// Each not-null check returns true when the property has a value; a false result makes its
        /// rule fail.
        /// </summary>
        private bool CheckNull_ID()
        {
            return ID != null;
        }
        
        private bool CheckNull_RevNum()
        {
            return RevNum != null;
        }
        
        private bool CheckNull_Code()
        {
            return Code != null;
        }
        
        private bool CheckNull_Active()
        {
            return Active != null;
        }
        
        private bool CheckNull_CompID()
        {
            return CompID != null;
        }
        
        private bool CheckNull_CmpsID()
        {
            return CmpsID != null;
        }
        
        private bool CheckNull_PersID()
        {
            return PersID != null;
        }
        
        private bool CheckNull_ParallelEmpl()
        {
            return ParallelEmpl != null;
        }
        #endregion
        
        #region CheckSize Methods

        /// <summary>
        /// A null Code passes here, but the separate not-null rule still rejects it. Otherwise at
        /// most 50 characters are allowed, so 50 passes and 51 fails.
        /// </summary>
        private bool CheckSize_Code()
        {
            if (Code==null)
                return true;
            return !(Code.Length > 50);
        }
        
        private bool CheckSize_Description()
        {
            if (Description==null)
                return true;
            // The limit is 100 characters; a null Description passes, since nothing requires it.
            return !(Description.Length > 100);
        }
        
        private bool CheckSize_Comments()
        {
            if (Comments==null)
                return true;
            // The limit is 1000 characters; a 1001-character comment fails.
            return !(Comments.Length > 1000);
        }
        #endregion
             
        #region Rules      
        
        /// <summary>
        /// Base rules come first. Code then gets two rules under the same property name, one for
        /// null and one for length, so an over-long or missing Code is reported by different rules.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("Active", "Active cannot be null", CheckNull_Active));
            rules.Add(new SimpleRule("CompID", "Company cannot be null", CheckNull_CompID));
            rules.Add(new SimpleRule("CmpsID", "Site cannot be null", CheckNull_CmpsID));
            rules.Add(new SimpleRule("PersID", "Person cannot be null", CheckNull_PersID));
            rules.Add(new SimpleRule("ParallelEmpl", "Parallel employment cannot be null", CheckNull_ParallelEmpl));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            rules.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", CheckSize_Comments));        
            return rules;
        }
        #endregion
        
        #region Default values
        
        /// <summary>
        /// ID and RevNum satisfy their own not-null rules, and Active and ParallelEmpl get values
        /// that satisfy theirs. AutoCreatePlanning and ChangePlanning have no rule but still start
        /// at 0.
        /// </summary>
        public override void InitDefaultValues()
        {
            ID = NewGuid();
            RevNum = 1;
            Active = 1;
            ParallelEmpl = 0;
            AutoCreatePlanning = 0;
            ChangePlanning = 0;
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
