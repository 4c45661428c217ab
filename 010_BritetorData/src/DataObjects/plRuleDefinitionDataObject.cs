/*
 * Wraps one data row describing a rule definition: scalar properties over "pl"-prefixed columns, a
 * Method property mapped to MethodEnum, and two lazily built child collections, GroupDef and
 * RuleDefCore, each bound to this object through a named relation. CreateRules adds presence rules
 * for ID, RevNum, Code, Method and Reserved and length caps on Code and Description.
 * InitDefaultValues gives a new object a GUID identifier, revision 1 and zero for SetRecurrence
 * and Reserved, leaving Code and Method to the caller. Collections are created on first read and
 * cached, so the context they copy is the one present at that moment.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
    public class plRuleDefinitionDataObject : slDataObject 
	{
		public plRuleDefinitionDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }
        
		/// <summary>
		/// Stored by numeric value, running 1 to 55 without gaps; renumbering or reordering members
		/// would change how existing rows map, e.g. a stored 17 reads as GetFromModel.
		/// </summary>
		public enum MethodEnum {
			Sum = 1,
			Multiplication = 2,
			SumPeriodic = 3,
			SetHistValueOnDate = 4,
			SetDateOnString = 5,
			CalcDateOnDate = 6,
			TempCalcResults = 7,
			SetPeriodicValueConditionally = 8,
			FindValidDaysOfHistFieldInSpecCal = 9,
			SumHistFieldForCalendarInt = 10,
			ChangeCheckOfHistValueOnCalcPer = 11,
			HistFieldAtGivenDate = 12,
			ProductProducedAccHistFactDuringPer = 13,
			SetHistChainInPeriod = 14,
			DateComparison = 15,
			InitCalc = 16,
			GetFromModel = 17,
			SetHistChainInPeriodFromDates = 18,
			WagesWithSurchargedHourlyWage = 19,
			GetInsuranceClassRight = 20,
			GetMaxRefDateToFromExistingCalcDim = 21,
			GetMonthsForDismissal = 22,
			GetEntitledDaysForGifts = 23,
			DateSubtaction = 24,
			ChargesPerWage = 25,
			CalcVacationBenefit = 26,
			SumHistFieldBetweenCalendarInt = 27,
			GetDaysEligForVacation = 28,
			GetPayrollTax = 29,
			GetSpecialContrSolid = 30,
			GetTaxIndemnityDismissal = 31,
			CalcIrregularWagePerPeriod = 32,
			PreviousPeriodWages = 33,
			SumIrregularWages = 34,
			CalcChargesRates = 35,
			CalcSSEWages = 36,
			CalcFiveYears = 37,
			DaysByAbsCat = 38,
			SetHisChainFromEmplModel = 39,
			ProcSSEWages = 40,
			CalcEmplProgrammes = 41,
			DaysByPayShift = 42,
			CalcEmplProgWithType = 43,
			HolAndSundays = 44,
			GetEmplModelDays = 45,
			HoursByEmplModel = 46,
			GetPayrollTaxAL = 47,
			GetDaysBy21 = 48,
			GetDaysEligForVacationAL = 49,
			CalcTimeAtt = 50,
			HourlyCalc = 51,
			PublicCat = 52,
			CalcTimeAttEL = 53,
			HourlyCalcEL = 54,
			PublicAbs = 55,
		}
        
		/// <summary>
		/// Backing field for GroupDef, null until the getter first runs.
		/// </summary>
		private plRuleGroupDefCollection _GroupDef;
		/// <summary>
		/// Backing field for RuleDefCore, built and cached the same way as GroupDef.
		/// </summary>
		private plRuleParamDefCoreCollection _RuleDefCore;
     			
		public string ID {
			get {
				
				return GetRawValue<string>("plID");
				
			}
			
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
			     			
		public int? RevNum {
			get {
				
				return GetRawValue<int?>("plRevNum");
				
			}
			
			set {
				SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
			}
		}
			     			
		public string Code {
			get {
				
				return GetRawValue<string>("plCode");
				
			}
			
			set {
				SetRawValueString("plCode", "Code", value);
			}
		}
			     			
		public string Description {
			get {
				
				return GetRawValue<string>("plDescription");
				
			}
			
			set {
				SetRawValueString("plDescription", "Description", value);
			}
		}
			     			
		/// <summary>
		/// Defaulted to 0 by InitDefaultValues but has no null rule, so null is accepted if set
		/// later.
		/// </summary>
		public Int16? SetRecurrence {
			get {
				
				return GetRawValue<Int16?>("plSetRecurrence");
				
			}
			
			set {
				SetRawValueNullable<Int16>("plSetRecurrence", "SetRecurrence", value);
			}
		}
			/// <summary>
			/// Enumereted version of the property Method
			/// </summary>
			public MethodEnum? Method {
				get {
					// The enum type is passed explicitly so the raw column value can be converted
					// to MethodEnum; an unset column gives null, which the Method null rule
					// rejects.
					return GetRawValueEnum<MethodEnum?>(typeof(MethodEnum), "plMethod");
				}
				set {
					// Assigning null clears the stored method, which then fails CheckNull_Method.
					SetRawValueNullable<MethodEnum>("plMethod", "Method", value);
				}
			}
			     			
		/// <summary>
		/// ParamDefinition and CalculationProcess have no null or length rule, so any string or
		/// null passes validation.
		/// </summary>
		public string ParamDefinition {
			get {
				
				return GetRawValue<string>("plParamDefinition");
				
			}
			
			set {
				SetRawValueString("plParamDefinition", "ParamDefinition", value);
			}
		}
			     			
		public string CalculationProcess {
			get {
				
				return GetRawValue<string>("plCalculationProcess");
				
			}
			
			set {
				SetRawValueString("plCalculationProcess", "CalculationProcess", value);
			}
		}
			     			
		public Int16? Reserved {
			get {
				
				return GetRawValue<Int16?>("plReserved");
				
			}
			
			set {
				SetRawValueNullable<Int16>("plReserved", "Reserved", value);
			}
		}
		
        			
		[slTypedCollection(typeof(plRuleGroupDefDataObject))]
		public plRuleGroupDefCollection GroupDef {
			get {
				// Built once; the parent, relation name and context below are fixed from first
				// access, and later reads return the same instance.
				if (_GroupDef == null) {
					_GroupDef = new plRuleGroupDefCollection();
					_GroupDef.ParentObject = this;
					// Selects the child group rows of this definition by relation name; the name
					// must match a relation of exactly this spelling.
					_GroupDef.RelationName = "plRuleDefinitionplIDToplRuleGroupDefplRudeIDRel";
					_GroupDef.DataObjectContext = DataObjectContext;
				}
				return _GroupDef;
			}
		}
        			
		[slTypedCollection(typeof(plRuleParamDefCoreDataObject))]
		public plRuleParamDefCoreCollection RuleDefCore {
			get {
				// Same lazy pattern as GroupDef but a separate relation, so the two collections
				// hold different child rows.
				if (_RuleDefCore == null) {
					_RuleDefCore = new plRuleParamDefCoreCollection();
					_RuleDefCore.ParentObject = this;
					_RuleDefCore.RelationName = "plRuleDefinitionplIDToplRuleParamDefCoreplRudeIDRel";
					_RuleDefCore.DataObjectContext = DataObjectContext;
				}
				return _RuleDefCore;
			}
		}
        
		// Rules
		
		private bool CheckNull_ID() {
			return ID != null;
		}
		
		private bool CheckNull_RevNum() {
			return RevNum != null;
		}
		
		private bool CheckNull_Code() {
			return Code != null;
		}
		
		
		private bool CheckNull_Method() {
			return Method != null;
		}
		
		
		private bool CheckNull_Reserved() {
			return Reserved != null;
		}
		
		private bool CheckSize_Code() {
			
			// Null passes so only CheckNull_Code reports a missing Code; a 51-character Code
			// fails, 50 passes.
			return Code == null || Code.Length <= 50;

		}
		
		private bool CheckSize_Description() {
			
			return Description == null || Description.Length <= 100;

		}
		
		protected override List<slRule> CreateRules() {
			
			// Inherited rules are kept; Code gets two entries so presence and length failures show
			// different messages.
			List<slRule> r = base.CreateRules();
			
			r.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			r.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			r.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			r.Add(new SimpleRule("Method", "Method cannot be null", CheckNull_Method));
			r.Add(new SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
			r.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			r.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			
			return r;
		}
		
		/// <summary>
		/// Method has no default here, so a new definition fails its null rule until a MethodEnum
		/// value is assigned.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
			RevNum = 1;
			SetRecurrence = 0;
			Reserved = 0;
		}
		
		/// <summary>
		/// Generates a Guid as string
		/// </summary>
		public virtual string NewGuid() {
			return slSys.NewGuid().ToString();
		}

	}
}
