/*
 * Wraps one DataRow of an absence category as typed properties, each reading or writing a column
 * named after the property with a "pl" prefix. Getters use GetRawValue or GetRawValueEnum; setters
 * use SetRawValueString or SetRawValueNullable and pass both the column name and the property
 * name. Four child collections are created only when first read, and each is tied to this object,
 * a fixed relation name and the shared DataObjectContext. CreateRules adds not-null and
 * maximum-length checks to the base rule list, and InitDefaultValues fills a new record with a
 * fresh ID and default flags and enum values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;



namespace Britetor.Data.DataObjects {
//---------------------------------------------------------------------------------------------------------------
	public class plAbsenceCategoryDataObject : slDataObject {
	
		/// <summary>
		/// Backing field for AbsenceCatNext. It stays null until that getter first runs, then holds
		/// the one cached collection.
		/// </summary>
		private plAbsenceCatNextCollection _AbsenceCatNext;

		/// <summary>
		/// Backing field for HistoricData. It is filled on first read and reused after that.
		/// </summary>
		private plHistoricCollection _HistoricData;

		/// <summary>
		/// Backing field for InBenefits. It follows the same lazy, cached pattern as the other
		/// collection fields.
		/// </summary>
		private plAbsCatInBenefitCollection _InBenefits;

		/// <summary>
		/// Backing field for AbsCatPayable. It is null until first read; after that the same
		/// instance is always returned.
		/// </summary>
		private plAbsCatPayableCollection _AbsCatPayable;
	
		/// <summary>
		/// Hands the row and context to the base class. The collection getters later read
		/// DataObjectContext from there.
		/// </summary>
		public plAbsenceCategoryDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

		
		/// <summary>
		/// Key of the record, stored in plID. InitDefaultValues fills it from NewGuid. Each child
		/// RelationName string below begins with "plAbsenceCategoryplIDTo", so the relations are
		/// named from this column.
		/// </summary>
		public string ID{
			get { return GetRawValue<string>("plID"); }
			// The second argument is the property name, and it matches the name the rules in
			// CreateRules use for this member.
			set { SetRawValueString("plID", "ID", value); }
		}
		
		/// <summary>
		/// Has two rules: it must not be null, and it may hold at most 50 characters.
		/// InitDefaultValues gives it no value.
		/// </summary>
		public string Code{
			get { return GetRawValue<string>("plCode"); }
			set { SetRawValueString("plCode", "Code", value); }
		}
		
		/// <summary>
		/// Must not be null and is limited to 100 characters. InitDefaultValues does not set it.
		/// </summary>
		public string Description{
			get { return GetRawValue<string>("plDescription"); }
			set { SetRawValueString("plDescription", "Description", value); }
		}
		
		/// <summary>
		/// No not-null rule applies, so null is accepted. Its length is capped at 100 characters.
		/// </summary>
		public string AnalyticDescr{
			get { return GetRawValue<string>("plAnalyticDescr"); }
			set { SetRawValueString("plAnalyticDescr", "AnalyticDescr", value); }
		}
		
		/// <summary>
		/// Getter passes the enum type to GetRawValueEnum and returns a nullable AbsenceTypeEnum;
		/// setter stores the nullable value. This member has a not-null rule but no default.
		/// </summary>
		public AbsenceTypeEnum? AbsenceType{
			get { return GetRawValueEnum<AbsenceTypeEnum?>(typeof(AbsenceTypeEnum), "plAbsenceType"); }
			set { SetRawValueNullable<AbsenceTypeEnum>("plAbsenceType", "AbsenceType", value); }
		}
		
		/// <summary>
		/// Flag held as a nullable short. InitDefaultValues sets it to 1, and the not-null rule
		/// rejects null.
		/// </summary>
		public short? Payable{
			get { return GetRawValue<short?>("plPayable"); }
			set { SetRawValueNullable<short>("plPayable", "Payable", value); }
		}
		
		public string AbgrID{
			get { return GetRawValue<string>("plAbgrID"); }
			set { SetRawValueString("plAbgrID", "AbgrID", value); }
		}
		
		/// <summary>
		/// Nullable UsageDurationEnum. It is required by a rule but gets no default, so a caller
		/// must set it.
		/// </summary>
		public UsageDurationEnum? UsageDuration{
			get { return GetRawValueEnum<UsageDurationEnum?>(typeof(UsageDurationEnum), "plUsageDuration"); }
			set { SetRawValueNullable<UsageDurationEnum>("plUsageDuration", "UsageDuration", value); }
		}
		
		/// <summary>
		/// Defaults to EligibleEmplEnum.All, which is 3. Men is 1 and Women is 2.
		/// </summary>
		public EligibleEmplEnum? EligibleEmpl{
			get { return GetRawValueEnum<EligibleEmplEnum?>(typeof(EligibleEmplEnum), "plEligibleEmpl"); }
			set { SetRawValueNullable<EligibleEmplEnum>("plEligibleEmpl", "EligibleEmpl", value); }
		}
		
		/// <summary>
		/// Short flag with default 0 and a not-null rule.
		/// </summary>
		public short? ForDependingPerson{
			get { return GetRawValue<short?>("plForDependingPerson"); }
			set { SetRawValueNullable<short>("plForDependingPerson", "ForDependingPerson", value); }
		}
		
		/// <summary>
		/// Only decimal column here. It defaults to 0 and must not be null.
		/// </summary>
		public decimal? Limit{
			get { return GetRawValue<decimal?>("plLimit"); }
			set { SetRawValueNullable<decimal>("plLimit", "Limit", value); }
		}
		
		/// <summary>
		/// Required unit enum with no default. Its members run from Hours, which is 1, to Years,
		/// which is 6.
		/// </summary>
		public AbsenceUnitEnum? AbsenceUnit{
			get { return GetRawValueEnum<AbsenceUnitEnum?>(typeof(AbsenceUnitEnum), "plAbsenceUnit"); }
			set { SetRawValueNullable<AbsenceUnitEnum>("plAbsenceUnit", "AbsenceUnit", value); }
		}
		
		/// <summary>
		/// Defaults to 1, like CalculateException and AllowSuspendedDays. The other short flags
		/// default to 0.
		/// </summary>
		public short? AutoPost{
			get { return GetRawValue<short?>("plAutoPost"); }
			set { SetRawValueNullable<short>("plAutoPost", "AutoPost", value); }
		}
		
		public short? CalculateException{
			get { return GetRawValue<short?>("plCalculateException"); }
			set { SetRawValueNullable<short>("plCalculateException", "CalculateException", value); }
		}
		
		public short? CarryForward{
			get { return GetRawValue<short?>("plCarryForward"); }
			set { SetRawValueNullable<short>("plCarryForward", "CarryForward", value); }
		}
		
		/// <summary>
		/// String column with no rule and no default. It may stay null.
		/// </summary>
		public string ContIDBal{
			get { return GetRawValue<string>("plContIDBal"); }
			set { SetRawValueString("plContIDBal", "ContIDBal", value); }
		}
		
		/// <summary>
		/// Same as ContIDBal: an optional string with no length check.
		/// </summary>
		public string ContIDStore{
			get { return GetRawValue<string>("plContIDStore"); }
			set { SetRawValueString("plContIDStore", "ContIDStore", value); }
		}
		
		/// <summary>
		/// Required short flag with default 0.
		/// </summary>
		public short? StoreBalance{
			get { return GetRawValue<short?>("plStoreBalance"); }
			set { SetRawValueNullable<short>("plStoreBalance", "StoreBalance", value); }
		}
		
		/// <summary>
		/// Defaults to ShowWarn, which is 2. BalCarriedForward, NextToWeekend and NextToOtherLeave
		/// use the same three-member scale.
		/// </summary>
		public ReqLeaveGreaterBalEnum? ReqLeaveGreaterBal{
			get { return GetRawValueEnum<ReqLeaveGreaterBalEnum?>(typeof(ReqLeaveGreaterBalEnum), "plReqLeaveGreaterBal"); }
			set { SetRawValueNullable<ReqLeaveGreaterBalEnum>("plReqLeaveGreaterBal", "ReqLeaveGreaterBal", value); }
		}
		
		public BalCarriedForwardEnum? BalCarriedForward{
			get { return GetRawValueEnum<BalCarriedForwardEnum?>(typeof(BalCarriedForwardEnum), "plBalCarriedForward"); }
			set { SetRawValueNullable<BalCarriedForwardEnum>("plBalCarriedForward", "BalCarriedForward", value); }
		}
		
		public short? PermitOverlap{
			get { return GetRawValue<short?>("plPermitOverlap"); }
			set { SetRawValueNullable<short>("plPermitOverlap", "PermitOverlap", value); }
		}
		
		/// <summary>
		/// Defaults to Approved, which is 2, not Request, which is 1.
		/// </summary>
		public InitialPhaseEnum? InitialPhase{
			get { return GetRawValueEnum<InitialPhaseEnum?>(typeof(InitialPhaseEnum), "plInitialPhase"); }
			set { SetRawValueNullable<InitialPhaseEnum>("plInitialPhase", "InitialPhase", value); }
		}
		
		/// <summary>
		/// Defaults to WorkingDays, which is 1. The only other member is Days, which is 2.
		/// </summary>
		public AnalysisReprEnum? AnalysisRepr{
			get { return GetRawValueEnum<AnalysisReprEnum?>(typeof(AnalysisReprEnum), "plAnalysisRepr"); }
			set { SetRawValueNullable<AnalysisReprEnum>("plAnalysisRepr", "AnalysisRepr", value); }
		}
		
		public short? AnnualCompensation{
			get { return GetRawValue<short?>("plAnnualCompensation"); }
			set { SetRawValueNullable<short>("plAnnualCompensation", "AnnualCompensation", value); }
		}
		
		/// <summary>
		/// Defaults to NoCheck, which is 1. NextToOtherLeave gets the same default.
		/// </summary>
		public NextToWeekendEnum? NextToWeekend{
			get { return GetRawValueEnum<NextToWeekendEnum?>(typeof(NextToWeekendEnum), "plNextToWeekend"); }
			set { SetRawValueNullable<NextToWeekendEnum>("plNextToWeekend", "NextToWeekend", value); }
		}
		
		public NextToOtherLeaveEnum? NextToOtherLeave{
			get { return GetRawValueEnum<NextToOtherLeaveEnum?>(typeof(NextToOtherLeaveEnum), "plNextToOtherLeave"); }
			set { SetRawValueNullable<NextToOtherLeaveEnum>("plNextToOtherLeave", "NextToOtherLeave", value); }
		}
		
		public short? AttachDocs{
			get { return GetRawValue<short?>("plAttachDocs"); }
			set { SetRawValueNullable<short>("plAttachDocs", "AttachDocs", value); }
		}
		
		/// <summary>
		/// Optional free text. CheckSize_Comment caps it at 255 characters; null passes.
		/// </summary>
		public string Comment{
			get { return GetRawValue<string>("plComment"); }
			set { SetRawValueString("plComment", "Comment", value); }
		}
		
		/// <summary>
		/// Declared as an int, unlike the short flags. It defaults to 1 and must not be null.
		/// </summary>
		public int? RevNum{
			get { return GetRawValue<int?>("plRevNum"); }
			set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
		}
		
		/// <summary>
		/// This group of FideID columns are optional strings with no rules and no defaults.
		/// </summary>
		public string FideIDCarryFrwd{
			get { return GetRawValue<string>("plFideIDCarryFrwd"); }
			set { SetRawValueString("plFideIDCarryFrwd", "FideIDCarryFrwd", value); }
		}
		
		public string FideIDDaysOrHours{
			get { return GetRawValue<string>("plFideIDDaysOrHours"); }
			set { SetRawValueString("plFideIDDaysOrHours", "FideIDDaysOrHours", value); }
		}
		
		public string FideIDWage{
			get { return GetRawValue<string>("plFideIDWage"); }
			set { SetRawValueString("plFideIDWage", "FideIDWage", value); }
		}
		
		public string FideIDDaysOrHourWP{
			get { return GetRawValue<string>("plFideIDDaysOrHourWP"); }
			set { SetRawValueString("plFideIDDaysOrHourWP", "FideIDDaysOrHourWP", value); }
		}
		
		public string FideIDWageWP{
			get { return GetRawValue<string>("plFideIDWageWP"); }
			set { SetRawValueString("plFideIDWageWP", "FideIDWageWP", value); }
		}
		
		public string FideIDDaysOrHourSP{
			get { return GetRawValue<string>("plFideIDDaysOrHourSP"); }
			set { SetRawValueString("plFideIDDaysOrHourSP", "FideIDDaysOrHourSP", value); }
		}
		
		public string FideIDWageSP{
			get { return GetRawValue<string>("plFideIDWageSP"); }
			set { SetRawValueString("plFideIDWageSP", "FideIDWageSP", value); }
		}
		
		public string FideIDDaysOrHourNP{
			get { return GetRawValue<string>("plFideIDDaysOrHourNP"); }
			set { SetRawValueString("plFideIDDaysOrHourNP", "FideIDDaysOrHourNP", value); }
		}
		
		public string FideIDWageNP{
			get { return GetRawValue<string>("plFideIDWageNP"); }
			set { SetRawValueString("plFideIDWageNP", "FideIDWageNP", value); }
		}
		
		public string FideIDSocialInstWP{
			get { return GetRawValue<string>("plFideIDSocialInstWP"); }
			set { SetRawValueString("plFideIDSocialInstWP", "FideIDSocialInstWP", value); }
		}
		
		public string FideIDEmployerWP{
			get { return GetRawValue<string>("plFideIDEmployerWP"); }
			set { SetRawValueString("plFideIDEmployerWP", "FideIDEmployerWP", value); }
		}
		
		/// <summary>
		/// Required short with default 0.
		/// </summary>
		public short? Reserved{
			get { return GetRawValue<short?>("plReserved"); }
			set { SetRawValueNullable<short>("plReserved", "Reserved", value); }
		}
		
		/// <summary>
		/// MinDuration, MaxDuration and MaxDurForwardBal are nullable shorts with no rule and no
		/// default.
		/// </summary>
		public short? MinDuration{
			get { return GetRawValue<short?>("plMinDuration"); }
			set { SetRawValueNullable<short>("plMinDuration", "MinDuration", value); }
		}
		
		public short? MaxDuration{
			get { return GetRawValue<short?>("plMaxDuration"); }
			set { SetRawValueNullable<short>("plMaxDuration", "MaxDuration", value); }
		}
		
		public short? MaxDurForwardBal{
			get { return GetRawValue<short?>("plMaxDurForwardBal"); }
			set { SetRawValueNullable<short>("plMaxDurForwardBal", "MaxDurForwardBal", value); }
		}
		
		public short? AllowSuspendedDays{
			get { return GetRawValue<short?>("plAllowSuspendedDays"); }
			set { SetRawValueNullable<short>("plAllowSuspendedDays", "AllowSuspendedDays", value); }
		}
		
		/// <summary>
		/// Required flag with default 0, paired with ActionOnInterDate, whose default is Calc.
		/// </summary>
		public short? UseInterDate{
			get { return GetRawValue<short?>("plUseInterDate"); }
			set { SetRawValueNullable<short>("plUseInterDate", "UseInterDate", value); }
		}
		
		public ActionOnInterDateEnum? ActionOnInterDate{
			get { return GetRawValueEnum<ActionOnInterDateEnum?>(typeof(ActionOnInterDateEnum), "plActionOnInterDate"); }
			set { SetRawValueNullable<ActionOnInterDateEnum>("plActionOnInterDate", "ActionOnInterDate", value); }
		}
		
		/// <summary>
		/// FirstSectionDur and SecondSectionDur are optional shorts that nothing in this class
		/// checks or sets.
		/// </summary>
		public short? FirstSectionDur{
			get { return GetRawValue<short?>("plFirstSectionDur"); }
			set { SetRawValueNullable<short>("plFirstSectionDur", "FirstSectionDur", value); }
		}
		
		public short? SecondSectionDur{
			get { return GetRawValue<short?>("plSecondSectionDur"); }
			set { SetRawValueNullable<short>("plSecondSectionDur", "SecondSectionDur", value); }
		}
		
		public string FideIDHours{
			get { return GetRawValue<string>("plFideIDHours"); }
			set { SetRawValueString("plFideIDHours", "FideIDHours", value); }
		}
		
		public string FideIDHoursWP{
			get { return GetRawValue<string>("plFideIDHoursWP"); }
			set { SetRawValueString("plFideIDHoursWP", "FideIDHoursWP", value); }
		}
		
		public string FideIDHourSP{
			get { return GetRawValue<string>("plFideIDHourSP"); }
			set { SetRawValueString("plFideIDHourSP", "FideIDHourSP", value); }
		}
		
		public string FideIDHoursNP{
			get { return GetRawValue<string>("plFideIDHoursNP"); }
			set { SetRawValueString("plFideIDHoursNP", "FideIDHoursNP", value); }
		}
		
		/// <summary>
		/// Stored as a string, not a number. It has no rule.
		/// </summary>
		public string CarriedForwardBalance{
			get { return GetRawValue<string>("plCarriedForwardBalance"); }
			set { SetRawValueString("plCarriedForwardBalance", "CarriedForwardBalance", value); }
		}

		/// <summary>
		/// Marks the element type of the collection as plAbsenceCatNextDataObject. The same
		/// attribute pattern is repeated on each collection property.
		/// </summary>
		[slTypedCollection(typeof(plAbsenceCatNextDataObject))]
		public plAbsenceCatNextCollection AbsenceCatNext{
			// The first read builds the collection and sets its parent, relation name and context.
			// Later reads return the same instance. The context is copied only at that first read.
			get {
				if (_AbsenceCatNext == null) {
					_AbsenceCatNext = new plAbsenceCatNextCollection();
					_AbsenceCatNext.ParentObject = this;
					// Which relation loads the child rows depends on this name string. Changing it
					// changes which related rows the collection represents.
					_AbsenceCatNext.RelationName = "plAbsenceCategoryplIDToplAbsenceCatNextplAbscIDRel";
					_AbsenceCatNext.DataObjectContext = DataObjectContext;
				}
				return _AbsenceCatNext;
			}
		}

		[slTypedCollection(typeof(plHistoricDataObject))]
		public plHistoricCollection HistoricData{
			// Lazily built the same way as AbsenceCatNext, but the relation name ends in
			// plEntityID rather than plAbscID.
			get {
				if (_HistoricData == null) {
					_HistoricData = new plHistoricCollection();
					_HistoricData.ParentObject = this;
					_HistoricData.RelationName = "plAbsenceCategoryplIDToplHistoricplEntityIDRel";
					_HistoricData.DataObjectContext = DataObjectContext;
				}
				return _HistoricData;
			}
		}

		[slTypedCollection(typeof(plAbsCatInBenefitDataObject))]
		public plAbsCatInBenefitCollection InBenefits{
			// Created and cached on first access, and linked through the relation named on the
			// next lines.
			get {
				if (_InBenefits == null) {
					_InBenefits = new plAbsCatInBenefitCollection();
					_InBenefits.ParentObject = this;
					_InBenefits.RelationName = "plAbsenceCategoryplIDToplAbsCatInBenefitplAbscIDRel";
					_InBenefits.DataObjectContext = DataObjectContext;
				}
				return _InBenefits;
			}
		}

		[slTypedCollection(typeof(plAbsCatPayableDataObject))]
		public plAbsCatPayableCollection AbsCatPayable{
			// Same lazy setup: created once, bound to this object and the shared context, then
			// cached.
			get {
				if (_AbsCatPayable == null) {
					_AbsCatPayable = new plAbsCatPayableCollection();
					_AbsCatPayable.ParentObject = this;
					_AbsCatPayable.RelationName = "plAbsenceCategoryplIDToplAbsCatPayableplAbscIDRel";
					_AbsCatPayable.DataObjectContext = DataObjectContext;
				}
				return _AbsCatPayable;
			}
		}

		/// <summary>
		/// Not-null predicates like this one return true when the value is set. They are never
		/// called directly here; CreateRules wraps each one in a SimpleRuleDelegate.
		/// </summary>
		private bool CheckNull_ID(){
			return ID != null;
		}

		private bool CheckNull_Code(){
			return Code != null;
		}

		private bool CheckNull_Description(){
			return Description != null;
		}

		/// <summary>
		/// For enum properties the comparison is against the nullable enum, so any set value
		/// passes, including numbers outside the enum's members.
		/// </summary>
		private bool CheckNull_AbsenceType(){
			return AbsenceType != null;
		}

		private bool CheckNull_Payable(){
			return Payable != null;
		}

		private bool CheckNull_UsageDuration(){
			return UsageDuration != null;
		}

		private bool CheckNull_EligibleEmpl(){
			return EligibleEmpl != null;
		}

		private bool CheckNull_ForDependingPerson(){
			return ForDependingPerson != null;
		}

		private bool CheckNull_Limit(){
			return Limit != null;
		}

		private bool CheckNull_AbsenceUnit(){
			return AbsenceUnit != null;
		}

		private bool CheckNull_AutoPost(){
			return AutoPost != null;
		}

		private bool CheckNull_CalculateException(){
			return CalculateException != null;
		}

		private bool CheckNull_CarryForward(){
			return CarryForward != null;
		}

		private bool CheckNull_StoreBalance(){
			return StoreBalance != null;
		}

		private bool CheckNull_ReqLeaveGreaterBal(){
			return ReqLeaveGreaterBal != null;
		}

		private bool CheckNull_BalCarriedForward(){
			return BalCarriedForward != null;
		}

		private bool CheckNull_PermitOverlap(){
			return PermitOverlap != null;
		}

		private bool CheckNull_InitialPhase(){
			return InitialPhase != null;
		}

		private bool CheckNull_AnalysisRepr(){
			return AnalysisRepr != null;
		}

		private bool CheckNull_AnnualCompensation(){
			return AnnualCompensation != null;
		}

		private bool CheckNull_NextToWeekend(){
			return NextToWeekend != null;
		}

		private bool CheckNull_NextToOtherLeave(){
			return NextToOtherLeave != null;
		}

		private bool CheckNull_AttachDocs(){
			return AttachDocs != null;
		}

		private bool CheckNull_RevNum(){
			return RevNum != null;
		}

		private bool CheckNull_Reserved(){
			return Reserved != null;
		}

		private bool CheckNull_AllowSuspendedDays(){
			return AllowSuspendedDays != null;
		}

		private bool CheckNull_UseInterDate(){
			return UseInterDate != null;
		}

		private bool CheckNull_ActionOnInterDate(){
			return ActionOnInterDate != null;
		}

		/// <summary>
		/// Null passes, because the null case belongs to the not-null rule. A Code of 50 characters
		/// passes; one of 51 fails.
		/// </summary>
		private bool CheckSize_Code(){
			return Code == null || Code.Length <= 50;
		}

		/// <summary>
		/// Allows up to 100 characters. Together with CheckNull_Description, a value must be
		/// non-null and at most 100 long.
		/// </summary>
		private bool CheckSize_Description(){
			return Description == null || Description.Length <= 100;
		}

		/// <summary>
		/// AnalyticDescr has no not-null rule, so this length check is its only constraint.
		/// </summary>
		private bool CheckSize_AnalyticDescr(){
			return AnalyticDescr == null || AnalyticDescr.Length <= 100;
		}

		/// <summary>
		/// Comment has the largest limit, 255 characters. Null is accepted.
		/// </summary>
		private bool CheckSize_Comment(){
			return Comment == null || Comment.Length <= 255;
		}
		
		/// <summary>
		/// Starts from the base rule list and appends to it. The not-null rules come first, then
		/// the length rules, so Code and Description each end up with two entries. The returned
		/// list is the one the base class supplied, now extended.
		/// </summary>
		protected override List<slRule> CreateRules() {
			var rules = base.CreateRules();
			
			// Each SimpleRule takes the property name, the message shown when the check fails, and
			// the predicate. Some messages use a different label from the property, such as "Type"
			// for AbsenceType.
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
			rules.Add(new SimpleRule("Description", "Description cannot be null", new SimpleRuleDelegate(CheckNull_Description)));
			rules.Add(new SimpleRule("AbsenceType", "Type cannot be null", new SimpleRuleDelegate(CheckNull_AbsenceType)));
			rules.Add(new SimpleRule("Payable", "Payable cannot be null", new SimpleRuleDelegate(CheckNull_Payable)));
			rules.Add(new SimpleRule("UsageDuration", "Usage duration cannot be null", new SimpleRuleDelegate(CheckNull_UsageDuration)));
			rules.Add(new SimpleRule("EligibleEmpl", "Eligible employees cannot be null", new SimpleRuleDelegate(CheckNull_EligibleEmpl)));
			rules.Add(new SimpleRule("ForDependingPerson", "Is for depending person cannot be null", new SimpleRuleDelegate(CheckNull_ForDependingPerson)));
			rules.Add(new SimpleRule("Limit", "Limit cannot be null", new SimpleRuleDelegate(CheckNull_Limit)));
			rules.Add(new SimpleRule("AbsenceUnit", "Unit cannot be null", new SimpleRuleDelegate(CheckNull_AbsenceUnit)));
			rules.Add(new SimpleRule("AutoPost", "Automatic post to payroll cannot be null", new SimpleRuleDelegate(CheckNull_AutoPost)));
			rules.Add(new SimpleRule("CalculateException", "Calculate for non 6-day employee(if not given in scale) cannot be null", new SimpleRuleDelegate(CheckNull_CalculateException)));
			rules.Add(new SimpleRule("CarryForward", "Carry forward to next year cannot be null", new SimpleRuleDelegate(CheckNull_CarryForward)));
			rules.Add(new SimpleRule("StoreBalance", "Store balance cannot be null", new SimpleRuleDelegate(CheckNull_StoreBalance)));
			rules.Add(new SimpleRule("ReqLeaveGreaterBal", "Requested leave is more than balance cannot be null", new SimpleRuleDelegate(CheckNull_ReqLeaveGreaterBal)));
			rules.Add(new SimpleRule("BalCarriedForward", "Balance carried forward cannot be null", new SimpleRuleDelegate(CheckNull_BalCarriedForward)));
			rules.Add(new SimpleRule("PermitOverlap", "Overlap permitted cannot be null", new SimpleRuleDelegate(CheckNull_PermitOverlap)));
			rules.Add(new SimpleRule("InitialPhase", "Initial phase cannot be null", new SimpleRuleDelegate(CheckNull_InitialPhase)));
			rules.Add(new SimpleRule("AnalysisRepr", "Analysis represents cannot be null", new SimpleRuleDelegate(CheckNull_AnalysisRepr)));
			rules.Add(new SimpleRule("AnnualCompensation", "Compensation for normal annual leave cannot be null", new SimpleRuleDelegate(CheckNull_AnnualCompensation)));
			rules.Add(new SimpleRule("NextToWeekend", "Next to weekend cannot be null", new SimpleRuleDelegate(CheckNull_NextToWeekend)));
			rules.Add(new SimpleRule("NextToOtherLeave", "Next to other leave cannot be null", new SimpleRuleDelegate(CheckNull_NextToOtherLeave)));
			rules.Add(new SimpleRule("AttachDocs", "Should attach documents cannot be null", new SimpleRuleDelegate(CheckNull_AttachDocs)));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
			rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", new SimpleRuleDelegate(CheckNull_Reserved)));
			rules.Add(new SimpleRule("AllowSuspendedDays", "Allow suspended days cannot be null", new SimpleRuleDelegate(CheckNull_AllowSuspendedDays)));
			rules.Add(new SimpleRule("UseInterDate", "Use intermediate date cannot be null", new SimpleRuleDelegate(CheckNull_UseInterDate)));
			rules.Add(new SimpleRule("ActionOnInterDate", "Action on intermediate date cannot be null", new SimpleRuleDelegate(CheckNull_ActionOnInterDate)));
			// Length rules follow the not-null rules. They cover the four string columns that have
			// a size limit.
			rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
			rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
			rules.Add(new SimpleRule("AnalyticDescr", "AnalyticDescr exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AnalyticDescr)));
			rules.Add(new SimpleRule("Comment", "Comment exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comment)));
			
			return rules;
		}
		
		/// <summary>
		/// Seeds a new record. It sets ID, RevNum and every short flag and enum that has a not-null
		/// rule, except AbsenceType, UsageDuration and AbsenceUnit. Code and Description are also
		/// left unset.
		/// </summary>
		public override void InitDefaultValues() {
			// NewGuid is virtual, so a derived class changes how IDs are produced here.
			ID = NewGuid();
			RevNum = 1;
			AutoPost = 1;
			CalculateException = 1;
			CarryForward = 0;
			StoreBalance = 0;
			PermitOverlap = 0;
			AnnualCompensation = 0;
			AttachDocs = 0;
			// Enum defaults are given by member name. The stored value follows the member:
			// ShowWarn is 2 and Approved is 2.
			ReqLeaveGreaterBal = ReqLeaveGreaterBalEnum.ShowWarn;
			BalCarriedForward = BalCarriedForwardEnum.ShowWarn;
			InitialPhase = InitialPhaseEnum.Approved;
			AnalysisRepr = AnalysisReprEnum.WorkingDays;
			NextToWeekend = NextToWeekendEnum.NoCheck;
			NextToOtherLeave = NextToOtherLeaveEnum.NoCheck;
			Payable = 1;
			EligibleEmpl = EligibleEmplEnum.All;
			ForDependingPerson = 0;
			// A decimal literal of 0 is assigned through the implicit int to decimal conversion.
			Limit = 0;
			Reserved = 0;
			AllowSuspendedDays = 1;
			UseInterDate = 0;
			ActionOnInterDate = ActionOnInterDateEnum.Calc;
		}
		
		/// <summary>
		/// Converts slSys.NewGuid() to its string form for the string ID column.
		/// </summary>
		public virtual string NewGuid() {
			return slSys.NewGuid().ToString();
		}
		/// <summary>
		/// Values start at 1, as in every enum below, so 0 is not a member of any of them.
		/// </summary>
		public enum AbsenceTypeEnum {

			Leave = 1,

			Sickness = 2,

			Absence = 3,

		}
		/// <summary>
		/// Six units, numbered 1 to 6. AbsenceUnit has a not-null rule but no default.
		/// </summary>
		public enum AbsenceUnitEnum {

			Hours = 1,

			Days = 2,

			WorkDays = 3,

			Weeks = 4,

			Months = 5,

			Years = 6,

		}
		/// <summary>
		/// Calc is 1 and is the default; Check is 2.
		/// </summary>
		public enum ActionOnInterDateEnum {

			Calc = 1,

			Check = 2,

		}
		public enum AnalysisReprEnum {

			WorkingDays = 1,

			Days = 2,

		}
		/// <summary>
		/// The three-level scale used for balance checks: NoCheck is 1, ShowWarn is 2, ShowErr is
		/// 3.
		/// </summary>
		public enum BalCarriedForwardEnum {

			NoCheck = 1,

			ShowWarn = 2,

			ShowErr = 3,

		}
		/// <summary>
		/// All is 3 and is the default in InitDefaultValues.
		/// </summary>
		public enum EligibleEmplEnum {

			Men = 1,

			Women = 2,

			All = 3,

		}
		/// <summary>
		/// Four members from Request, which is 1, to Cancelation, which is 4. The default is
		/// Approved.
		/// </summary>
		public enum InitialPhaseEnum {

			Request = 1,

			Approved = 2,

			Reject = 3,

			Cancelation = 4,

		}
		/// <summary>
		/// Same members and values as NextToWeekendEnum, but a separate type, so the two cannot be
		/// assigned to each other without a cast.
		/// </summary>
		public enum NextToOtherLeaveEnum {

			NoCheck = 1,

			ShowWarn = 2,

			ShowErr = 3,

		}
		public enum NextToWeekendEnum {

			NoCheck = 1,

			ShowWarn = 2,

			ShowErr = 3,

		}
		/// <summary>
		/// Same three-level scale. The default here is ShowWarn.
		/// </summary>
		public enum ReqLeaveGreaterBalEnum {

			NoCheck = 1,

			ShowWarn = 2,

			ShowErr = 3,

		}
		/// <summary>
		/// Six members from PerAnnum, which is 1, to PerContract, which is 6. UsageDuration has no
		/// default.
		/// </summary>
		public enum UsageDurationEnum {

			PerAnnum = 1,

			PerMonth = 2,

			PerAllDuration = 3,

			DependingOnEvent = 4,

			PerWorkYear = 5,

			PerContract = 6,

		}

	} // End of plAbsenceCategoryDataObject class
//---------------------------------------------------------------------------------------------------------------
	
} // End of namespace
