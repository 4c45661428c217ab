/*
 * Holds one absence row behind typed properties, each mapped to a "pl"-prefixed column through the
 * base-class read and write helpers. The two subsidy setters round their value through
 * GetRoundedValue before storing it. CreateRules layers fifteen non-null checks and two
 * maximum-length checks on top of the inherited rules. InitDefaultValues seeds the ID, revision
 * number, phase and zeroed counters, so a new record starts from known values. Analysis lines hang
 * off the record through a lazily created child collection tied to this object and its context.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using System.Data;

namespace Britetor.Data.DataObjects
{
    public class plAbsenceDataObject : slDataObject
    {
        /// <summary>
        /// Hands the backing row and the shared context to the base class without touching any
        /// column.
        /// </summary>
        public plAbsenceDataObject(DataRow row, slDataObjectContext dataObjectContext)
          : base(row, dataObjectContext) { }
        
        /// <summary>
        /// Required. InitDefaultValues fills it with a new GUID string from NewGuid.
        /// </summary>
        public string ID
        {
          get
          {
            return GetRawValue<string>("plID");
          }
          set
          {
            SetRawValueString("plID", "ID", value);
          }
        }
        
        /// <summary>
        /// InitDefaultValues sets this to 1, and a non-null rule requires it.
        /// </summary>
        public Int32? RevNum
        {
          get
          {
            return GetRawValue<Int32?>("plRevNum");
          }
          set
          {
            SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
          }
        }
        
        public string EmplID
        {
          get
          {
            return GetRawValue<string>("plEmplID");
          }
          set
          {
            SetRawValueString("plEmplID", "EmplID", value);
          }
        }
        
        public string PersID
        {
          get
          {
            return GetRawValue<string>("plPersID");
          }
          set
          {
            SetRawValueString("plPersID", "PersID", value);
          }
        }
        
        public string AbscID
        {
          get
          {
            return GetRawValue<string>("plAbscID");
          }
          set
          {
            SetRawValueString("plAbscID", "AbscID", value);
          }
        }
        
        /// <summary>
        /// StartDate and EndDate are required by rules, while StartTime, EndTime and
        /// IntermediateDate have no rules and may stay null.
        /// </summary>
        public DateTime? StartDate
        {
          get
          {
            return GetRawValue<DateTime?>("plStartDate");
          }
          set
          {
            SetRawValueNullable<DateTime>("plStartDate", "StartDate", value);
          }
        }
        
        public DateTime? EndDate
        {
          get
          {
            return GetRawValue<DateTime?>("plEndDate");
          }
          set
          {
            SetRawValueNullable<DateTime>("plEndDate", "EndDate", value);
          }
        }
        
        /// <summary>
        /// Required. InitDefaultValues sets it to 0, so the rule passes on a new object even before
        /// a real value is given.
        /// </summary>
        public decimal? Duration
        {
          get
          {
            return GetRawValue<decimal?>("plDuration");
          }
          set
          {
            SetRawValueNullable<decimal>("plDuration", "Duration", value);
          }
        }
        
        /// <summary>
        /// Values run from 1 to 6. Unit gets no default in InitDefaultValues, so its non-null rule
        /// holds only once a caller or the row provides one.
        /// </summary>
        public enum UnitEnum
        {
          Hours = 1,
          Days = 2,
          WorkDays = 3,
          Weeks = 4,
          Months = 5,
          Years = 6
        }
        
        public UnitEnum? Unit
        {
          get
          {
            return GetRawValueEnum<UnitEnum?>(typeof(UnitEnum), "plUnit");
          }
          set
          {
            SetRawValueNullable<UnitEnum>("plUnit", "Unit", value);
          }
        }
        
        public DateTime? StartTime
        {
          get
          {
            return GetRawValue<DateTime?>("plStartTime");
          }
          set
          {
            SetRawValueNullable<DateTime>("plStartTime", "StartTime", value);
          }
        }
        
        public DateTime? EndTime
        {
          get
          {
            return GetRawValue<DateTime?>("plEndTime");
          }
          set
          {
            SetRawValueNullable<DateTime>("plEndTime", "EndTime", value);
          }
        }
        
        public DateTime? IntermediateDate
        {
          get
          {
            return GetRawValue<DateTime?>("plIntermediateDate");
          }
          set
          {
            SetRawValueNullable<DateTime>("plIntermediateDate", "IntermediateDate", value);
          }
        }
        
        /// <summary>
        /// Required by a rule but given no default.
        /// </summary>
        public DateTime? RequestDate
        {
          get
          {
            return GetRawValue<DateTime?>("plRequestDate");
          }
          set
          {
            SetRawValueNullable<DateTime>("plRequestDate", "RequestDate", value);
          }
        }
        
        /// <summary>
        /// Values run from 1 to 4, and InitDefaultValues starts a new object at Request.
        /// </summary>
        public enum PhaseEnum
        {
          Request = 1,
          Approved = 2,
          Reject = 3,
          Cancellation = 4
        }
        
        public PhaseEnum? Phase
        {
          get
          {
            return GetRawValueEnum<PhaseEnum?>(typeof(PhaseEnum), "plPhase");
          }
          set
          {
            SetRawValueNullable<PhaseEnum>("plPhase", "Phase", value);
          }
        }
        
        /// <summary>
        /// Stored as Int16 and defaulted to 0. The non-null rule rejects null but places no limit
        /// on the number.
        /// </summary>
        public Int16? AttachedDocs
        {
          get
          {
            return GetRawValue<Int16?>("plAttachedDocs");
          }
          set
          {
            SetRawValueNullable<Int16>("plAttachedDocs", "AttachedDocs", value);
          }
        }
        
        public string Comment
        {
          get
          {
            return GetRawValue<string>("plComment");
          }
          set
          {
            SetRawValueString("plComment", "Comment", value);
          }
        }
        
        /// <summary>
        /// The setter rounds before storing, keyed by the property name, so the stored value can
        /// differ from the value assigned. This also applies when InitDefaultValues sets 0.
        /// </summary>
        public decimal? OfficeSubsidy
        {
          get
          {
            return GetRawValue<decimal?>("plOfficeSubsidy");
          }
          set
          {
            // GetRoundedValue receives the property name alongside the value, and its result is
            // cast back to decimal? before it reaches the column.
            value = (decimal?)GetRoundedValue(value, "OfficeSubsidy");
            SetRawValueNullable<decimal>("plOfficeSubsidy", "OfficeSubsidy", value);
          }
        }
        
        public decimal? EmployerSubsidy
        {
          get
          {
            return GetRawValue<decimal?>("plEmployerSubsidy");
          }
          set
          {
            // Rounded the same way as OfficeSubsidy, under its own property name, before it is
            // written.
            value = (decimal?)GetRoundedValue(value, "EmployerSubsidy");
            SetRawValueNullable<decimal>("plEmployerSubsidy", "EmployerSubsidy", value);
          }
        }
        
        /// <summary>
        /// Required, with no default.
        /// </summary>
        public string CurrIDBook
        {
          get
          {
            return GetRawValue<string>("plCurrIDBook");
          }
          set
          {
            SetRawValueString("plCurrIDBook", "CurrIDBook", value);
          }
        }
        
        /// <summary>
        /// Eligible through Balance and the matching Group values have no rules. InitDefaultValues
        /// zeroes each of them, and nothing here computes one from another.
        /// </summary>
        public decimal? Eligible
        {
          get
          {
            return GetRawValue<decimal?>("plEligible");
          }
          set
          {
            SetRawValueNullable<decimal>("plEligible", "Eligible", value);
          }
        }
        
        public decimal? PrevYear
        {
          get
          {
            return GetRawValue<decimal?>("plPrevYear");
          }
          set
          {
            SetRawValueNullable<decimal>("plPrevYear", "PrevYear", value);
          }
        }
        
        public decimal? Used
        {
          get
          {
            return GetRawValue<decimal?>("plUsed");
          }
          set
          {
            SetRawValueNullable<decimal>("plUsed", "Used", value);
          }
        }
        
        public decimal? Requested
        {
          get
          {
            return GetRawValue<decimal?>("plRequested");
          }
          set
          {
            SetRawValueNullable<decimal>("plRequested", "Requested", value);
          }
        }
        
        public decimal? Balance
        {
          get
          {
            return GetRawValue<decimal?>("plBalance");
          }
          set
          {
            SetRawValueNullable<decimal>("plBalance", "Balance", value);
          }
        }
        
        public decimal? GroupEligible
        {
          get
          {
            return GetRawValue<decimal?>("plGroupEligible");
          }
          set
          {
            SetRawValueNullable<decimal>("plGroupEligible", "GroupEligible", value);
          }
        }
        
        public decimal? GroupPrevYear
        {
          get
          {
            return GetRawValue<decimal?>("plGroupPrevYear");
          }
          set
          {
            SetRawValueNullable<decimal>("plGroupPrevYear", "GroupPrevYear", value);
          }
        }
        
        public decimal? GroupUsed
        {
          get
          {
            return GetRawValue<decimal?>("plGroupUsed");
          }
          set
          {
            SetRawValueNullable<decimal>("plGroupUsed", "GroupUsed", value);
          }
        }
        
        public decimal? GroupRequested
        {
          get
          {
            return GetRawValue<decimal?>("plGroupRequested");
          }
          set
          {
            SetRawValueNullable<decimal>("plGroupRequested", "GroupRequested", value);
          }
        }
        
        public decimal? GroupBalance
        {
          get
          {
            return GetRawValue<decimal?>("plGroupBalance");
          }
          set
          {
            SetRawValueNullable<decimal>("plGroupBalance", "GroupBalance", value);
          }
        }
        
        /// <summary>
        /// Free text checked only for length: at most 150 characters, with null allowed.
        /// </summary>
        public string AbsenceUnit
        {
          get
          {
            return GetRawValue<string>("plAbsenceUnit");
          }
          set
          {
            SetRawValueString("plAbsenceUnit", "AbsenceUnit", value);
          }
        }
        
        /// <summary>
        /// AbsenceToCancel has neither a rule nor a default.
        /// </summary>
        public string AbsenceToCancel
        {
          get
          {
            return GetRawValue<string>("plAbsenceToCancel");
          }
          set
          {
            SetRawValueString("plAbsenceToCancel", "AbsenceToCancel", value);
          }
        }
        
        /// <summary>
        /// Defaulted to 0, whereas CopiedFromReq below gets no default and may stay null; neither
        /// has a rule.
        /// </summary>
        public Int16? HasAnLineToDelete
        {
          get
          {
            return GetRawValue<Int16?>("plHasAnLineToDelete");
          }
          set
          {
            SetRawValueNullable<Int16>("plHasAnLineToDelete", "HasAnLineToDelete", value);
          }
        }
        
        public Int16? CopiedFromReq
        {
          get
          {
            return GetRawValue<Int16?>("plCopiedFromReq");
          }
          set
          {
            SetRawValueNullable<Int16>("plCopiedFromReq", "CopiedFromReq", value);
          }
        }
        
        /// <summary>
        /// Defaulted to 0 and not validated.
        /// </summary>
        public Int32? InternalFlags
        {
          get
          {
            return GetRawValue<Int32?>("plInternalFlags");
          }
          set
          {
            SetRawValueNullable<Int32>("plInternalFlags", "InternalFlags", value);
          }
        }
        
        /// <summary>
        /// Each CheckNull_ method reads its property through the getter and returns true when a
        /// value is present, which lets the matching rule pass.
        /// </summary>
        private bool CheckNull_ID()
        {
          return ID != null;
        }
        
        private bool CheckNull_RevNum()
        {
          return RevNum != null;
        }
        
        private bool CheckNull_EmplID()
        {
          return EmplID != null;
        }
        
        private bool CheckNull_PersID()
        {
          return PersID != null;
        }
        
        private bool CheckNull_AbscID()
        {
          return AbscID != null;
        }
        
        private bool CheckNull_StartDate()
        {
          return StartDate != null;
        }
        
        private bool CheckNull_EndDate()
        {
          return EndDate != null;
        }
        
        private bool CheckNull_Duration()
        {
          return Duration != null;
        }
        
        private bool CheckNull_Unit()
        {
          return Unit != null;
        }
        
        private bool CheckNull_RequestDate()
        {
          return RequestDate != null;
        }
        
        private bool CheckNull_Phase()
        {
          return Phase != null;
        }
        
        private bool CheckNull_AttachedDocs()
        {
          return AttachedDocs != null;
        }
        
        private bool CheckNull_OfficeSubsidy()
        {
          return OfficeSubsidy != null;
        }
        
        private bool CheckNull_EmployerSubsidy()
        {
          return EmployerSubsidy != null;
        }
        
        private bool CheckNull_CurrIDBook()
        {
          return CurrIDBook != null;
        }
        
        /// <summary>
        /// Null counts as valid; otherwise a 255-character comment passes and a 256-character one
        /// fails.
        /// </summary>
        private bool CheckSize_Comment()
        {
          return Comment == null || Comment.Length <= 255;
        }
        
        /// <summary>
        /// Same pattern as CheckSize_Comment with a limit of 150: a null or 150-character value
        /// passes, and 151 characters fail.
        /// </summary>
        private bool CheckSize_AbsenceUnit()
        {
          return AbsenceUnit == null || AbsenceUnit.Length <= 150;
        }
        
        /// <summary>
        /// Returns the inherited rules followed by seventeen added ones: fifteen non-null checks
        /// and two length checks. The order follows the Add calls, so the base rules come first.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
          List<slRule> list = base.CreateRules();
          list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
          list.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
          list.Add(new SimpleRule("EmplID", "Employment cannot be null", new SimpleRuleDelegate(CheckNull_EmplID)));
          list.Add(new SimpleRule("PersID", "Person cannot be null", new SimpleRuleDelegate(CheckNull_PersID)));
          list.Add(new SimpleRule("AbscID", "Absence category cannot be null", new SimpleRuleDelegate(CheckNull_AbscID)));
          list.Add(new SimpleRule("StartDate", "Start date cannot be null", new SimpleRuleDelegate(CheckNull_StartDate)));
          list.Add(new SimpleRule("EndDate", "End date cannot be null", new SimpleRuleDelegate(CheckNull_EndDate)));
          list.Add(new SimpleRule("Duration", "Duration cannot be null", new SimpleRuleDelegate(CheckNull_Duration)));
          list.Add(new SimpleRule("Unit", "Unit cannot be null", new SimpleRuleDelegate(CheckNull_Unit)));
          list.Add(new SimpleRule("RequestDate", "Request date cannot be null", new SimpleRuleDelegate(CheckNull_RequestDate)));
          list.Add(new SimpleRule("Phase", "Phase cannot be null", new SimpleRuleDelegate(CheckNull_Phase)));
          list.Add(new SimpleRule("AttachedDocs", "Documents attached cannot be null", new SimpleRuleDelegate(CheckNull_AttachedDocs)));
          list.Add(new SimpleRule("OfficeSubsidy", "Social institution subsidy cannot be null", new SimpleRuleDelegate(CheckNull_OfficeSubsidy)));
          list.Add(new SimpleRule("EmployerSubsidy", "Employee subsidy cannot be null", new SimpleRuleDelegate(CheckNull_EmployerSubsidy)));
          list.Add(new SimpleRule("CurrIDBook", "Book currency cannot be null", new SimpleRuleDelegate(CheckNull_CurrIDBook)));
          // The size rules come after the non-null ones. Comment and AbsenceUnit have no null
          // rule, so either may stay null.
          list.Add(new SimpleRule("Comment", "Comment exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comment)));
          list.Add(new SimpleRule("AbsenceUnit", "AbsenceUnit exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AbsenceUnit)));
          return list;
        }
        
        /// <summary>
        /// Seeds a new record with a fresh GUID, revision 1, phase Request, and zero for every
        /// counter, subsidy and flag listed. EmplID, PersID, AbscID, StartDate, EndDate, Unit,
        /// RequestDate and CurrIDBook are required by rules but not set here, so unless the row
        /// already holds them, the record fails validation until they are supplied.
        /// </summary>
        public override void InitDefaultValues()
        {
          ID = NewGuid(); ;
          RevNum = 1;
          AttachedDocs = 0;
          Eligible = 0;
          PrevYear = 0;
          Used = 0;
          Requested = 0;
          Balance = 0;
          GroupEligible = 0;
          GroupPrevYear = 0;
          GroupUsed = 0;
          GroupRequested = 0;
          GroupBalance = 0;
          Duration = 0;
          Phase = PhaseEnum.Request;
          // Both subsidy assignments go through the rounding setters, so the 0 is stored after
          // GetRoundedValue runs.
          OfficeSubsidy = 0;
          EmployerSubsidy = 0;
          HasAnLineToDelete = 0;
          InternalFlags = 0;
        }
        
        /// <summary>
        /// Being virtual, a derived type can supply another ID. By default it returns the string
        /// form of the GUID from slSys.NewGuid.
        /// </summary>
        public virtual string NewGuid()
        {
          return DalreTix.Base.slSys.NewGuid().ToString();
        }
        
#region Collections
        /// <summary>
        /// Backing field for AbsenceAnalysis. It stays null until the getter is first read.
        /// </summary>
        private plAbsenceAnalysisCollection _AbsenceAnalysis;
        
        /// <summary>
        /// The attribute names plAbsenceAnalysisDataObject as the element type of this collection.
        /// </summary>
        [slTypedCollection(typeof(plAbsenceAnalysisDataObject))]
        public plAbsenceAnalysisCollection AbsenceAnalysis
        {
          get
          {
            // Builds the collection on first access only, so later reads return the same instance
            // with its parent, relation name and context already set.
            if (_AbsenceAnalysis == null)
            {
              _AbsenceAnalysis = new plAbsenceAnalysisCollection();
              // Links the collection back to this record as its parent.
              _AbsenceAnalysis.ParentObject = this;
              // The relation name is a fixed string, so a renamed relation is not caught at
              // compile time.
              _AbsenceAnalysis.RelationName = "plAbsenceplIDToplAbsenceAnalysisplAbseIDRel";
              // The context is taken once, at first access, since later reads skip this block.
              _AbsenceAnalysis.DataObjectContext = DataObjectContext;
            }
            return _AbsenceAnalysis;
          }
        }
        
#endregion
            
    }
}
