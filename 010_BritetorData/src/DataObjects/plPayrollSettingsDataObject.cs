namespace Britetor.Data.DataObjects
{
	#region Using directives

	using System.Collections.Generic;

	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	#endregion

	/// <summary>
	/// Generated class representing data object for the plPayrollSettings table.
	/// </summary>

	public class plPayrollSettingsDataObject : slDataObject
	{

		#region Static members

		/// <summary>
		/// Stored in plDefaultActivation as 0, 1 or 2; InitDefaultValues picks Employment (2) for
		/// new settings rows.
		/// </summary>
		public enum DefaultActivationEnum
		{
			/// <summary>
			/// 1.) plDefaultActivation is set to value 0 (Profile)
			/// </summary>
			Profile = 0,
			/// <summary>
			/// 2.) plDefaultActivation is set to value 1 (All)
			/// </summary>
			All = 1,
			/// <summary>
			/// 3.) plDefaultActivation is set to value 2 (Employment)
			/// </summary>
			Employment = 2,
		} // DefaultActivationEnum


		/// <summary>
		/// Stored in plAgrCreationType as 0 or 1; this column is required, and new rows start at
		/// CreateContract (0).
		/// </summary>
		public enum AgrCreationTypeEnum
		{
			/// <summary>
			/// 1.) plAgrCreationType is set to value 0 (CreateContract)
			/// </summary>
			CreateContract = 0,
			/// <summary>
			/// 2.) plAgrCreationType is set to value 1 (CreateSofr)
			/// </summary>
			CreateSofr = 1,
		} // AgrCreationTypeEnum


		/// <summary>
		/// Values start at 1, not 0, so a raw 0 in plCalcLogType is not a member of this enum; new
		/// rows use OnlyErrors (2).
		/// </summary>
		public enum CalcLogTypeEnum
		{
			/// <summary>
			/// 1.) plCalcLogType is set to value 1 (NoLog)
			/// </summary>
			NoLog = 1,
			/// <summary>
			/// 2.) plCalcLogType is set to value 2 (OnlyErrors)
			/// </summary>
			OnlyErrors = 2,
			/// <summary>
			/// 3.) plCalcLogType is set to value 3 (Full)
			/// </summary>
			Full = 3,
		} // CalcLogTypeEnum


		/// <summary>
		/// Values start at 1; a raw 0 in plDefHisValidDate is not a member. New rows use Current
		/// (1), and the column has no null rule.
		/// </summary>
		public enum DefHisValidDateEnum
		{
			/// <summary>
			/// 1.) plDefHisValidDate is set to value 1 (Current date)
			/// </summary>
			Current = 1,
			/// <summary>
			/// 2.) plDefHisValidDate is set to value 2 (No)
			/// </summary>
			None = 2,
		} // DefHisValidDateEnum

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the plPayrollSettingsDataObject class. 
		/// </summary>

		public plPayrollSettingsDataObject(System.Data.DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the ID value, using the underlying plID column in the plPayrollSettings table.
		/// </summary>
		///

		public string ID
		{
			get { return this.GetRawValue<string>("plID"); }
			set { this.SetRawValueString("plID", "ID", value); }
		}

		/// <summary>
		/// Gets or sets the RevNum value, using the underlying plRevNum column in the plPayrollSettings table.
		/// </summary>
		///

		public int? RevNum
		{
			get { return this.GetRawValue<int?>("plRevNum"); }
			set { this.SetRawValueNullable<int>("plRevNum", "RevNum", value); }
		}

		/// <summary>
		/// Gets or sets the DaysDecs value, using the underlying plDaysDecs column in the plPayrollSettings table.
		/// </summary>
		///

		public short? DaysDecs
		{
			get { return this.GetRawValue<short?>("plDaysDecs"); }
			set { this.SetRawValueNullable<short>("plDaysDecs", "DaysDecs", value); }
		}

		/// <summary>
		/// Gets or sets the HoursDecs value, using the underlying plHoursDecs column in the plPayrollSettings table.
		/// </summary>
		///

		public short? HoursDecs
		{
			get { return this.GetRawValue<short?>("plHoursDecs"); }
			set { this.SetRawValueNullable<short>("plHoursDecs", "HoursDecs", value); }
		}

		/// <summary>
		/// Gets or sets the FactorDecs value, using the underlying plFactorDecs column in the plPayrollSettings table.
		/// </summary>
		///

		public short? FactorDecs
		{
			get { return this.GetRawValue<short?>("plFactorDecs"); }
			set { this.SetRawValueNullable<short>("plFactorDecs", "FactorDecs", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDRule value, using the underlying plCmskIDRule column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDRule
		{
			get { return this.GetRawValue<string>("plCmskIDRule"); }
			set { this.SetRawValueString("plCmskIDRule", "CmskIDRule", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDCont value, using the underlying plCmskIDCont column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDCont
		{
			get { return this.GetRawValue<string>("plCmskIDCont"); }
			set { this.SetRawValueString("plCmskIDCont", "CmskIDCont", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDFide value, using the underlying plCmskIDFide column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDFide
		{
			get { return this.GetRawValue<string>("plCmskIDFide"); }
			set { this.SetRawValueString("plCmskIDFide", "CmskIDFide", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDRude value, using the underlying plCmskIDRude column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDRude
		{
			get { return this.GetRawValue<string>("plCmskIDRude"); }
			set { this.SetRawValueString("plCmskIDRude", "CmskIDRude", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDSofr value, using the underlying plCmskIDSofr column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDSofr
		{
			get { return this.GetRawValue<string>("plCmskIDSofr"); }
			set { this.SetRawValueString("plCmskIDSofr", "CmskIDSofr", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDScde value, using the underlying plCmskIDScde column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDScde
		{
			get { return this.GetRawValue<string>("plCmskIDScde"); }
			set { this.SetRawValueString("plCmskIDScde", "CmskIDScde", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDPers value, using the underlying plCmskIDPers column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDPers
		{
			get { return this.GetRawValue<string>("plCmskIDPers"); }
			set { this.SetRawValueString("plCmskIDPers", "CmskIDPers", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDEmpl value, using the underlying plCmskIDEmpl column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDEmpl
		{
			get { return this.GetRawValue<string>("plCmskIDEmpl"); }
			set { this.SetRawValueString("plCmskIDEmpl", "CmskIDEmpl", value); }
		}

		/// <summary>
		/// Gets or sets the ExrtIDCalc value, using the underlying plExrtIDCalc column in the plPayrollSettings table.
		/// </summary>
		///

		public string ExrtIDCalc
		{
			get { return this.GetRawValue<string>("plExrtIDCalc"); }
			set { this.SetRawValueString("plExrtIDCalc", "ExrtIDCalc", value); }
		}

		/// <summary>
		/// Gets or sets the CalcLogType value, using the underlying plCalcLogType column in the plPayrollSettings table.
		/// </summary>
		///

		public CalcLogTypeEnum? CalcLogType
		{
			get { return this.GetRawValueEnum<CalcLogTypeEnum?>(typeof(CalcLogTypeEnum), "plCalcLogType"); }
			set { this.SetRawValueNullable<CalcLogTypeEnum>("plCalcLogType", "CalcLogType", value); }
		}

		/// <summary>
		/// Gets or sets the SLConfigVersion value, using the underlying plSLConfigVersion column in the plPayrollSettings table.
		/// </summary>
		///

		public int? SLConfigVersion
		{
			get { return this.GetRawValue<int?>("plSLConfigVersion"); }
			set { this.SetRawValueNullable<int>("plSLConfigVersion", "SLConfigVersion", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDPaev value, using the underlying plCmskIDPaev column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDPaev
		{
			get { return this.GetRawValue<string>("plCmskIDPaev"); }
			set { this.SetRawValueString("plCmskIDPaev", "CmskIDPaev", value); }
		}

		/// <summary>
		/// Gets or sets the SyncEmplWithErpMed value, using the underlying plSyncEmplWithErpMed column in the plPayrollSettings table.
		/// </summary>
		///

		public short? SyncEmplWithErpMed
		{
			get { return this.GetRawValue<short?>("plSyncEmplWithErpMed"); }
			set { this.SetRawValueNullable<short>("plSyncEmplWithErpMed", "SyncEmplWithErpMed", value); }
		}

		/// <summary>
		/// Gets or sets the DefaultActivation value, using the underlying plDefaultActivation column in the plPayrollSettings table.
		/// </summary>
		///

		public DefaultActivationEnum? DefaultActivation
		{
			get { return this.GetRawValueEnum<DefaultActivationEnum?>(typeof(DefaultActivationEnum), "plDefaultActivation"); }
			set { this.SetRawValueNullable<DefaultActivationEnum>("plDefaultActivation", "DefaultActivation", value); }
		}

		/// <summary>
		/// Gets or sets the DefPartyRole value, using the underlying plDefPartyRole column in the plPayrollSettings table.
		/// </summary>
		///

		public string DefPartyRole
		{
			get { return this.GetRawValue<string>("plDefPartyRole"); }
			set { this.SetRawValueString("plDefPartyRole", "DefPartyRole", value); }
		}

		/// <summary>
		/// Gets or sets the AttemptNum value, using the underlying plAttemptNum column in the plPayrollSettings table.
		/// </summary>
		///

		public short? AttemptNum
		{
			get { return this.GetRawValue<short?>("plAttemptNum"); }
			set { this.SetRawValueNullable<short>("plAttemptNum", "AttemptNum", value); }
		}

		/// <summary>
		/// Gets or sets the Precision value, using the underlying plPrecision column in the plPayrollSettings table.
		/// </summary>
		///

		public decimal? Precision
		{
			get { return this.GetRawValue<decimal?>("plPrecision"); }
			set { this.SetRawValueNullable<decimal>("plPrecision", "Precision", value); }
		}

		/// <summary>
		/// Gets or sets the FideIDHist value, using the underlying plFideIDHist column in the plPayrollSettings table.
		/// </summary>
		///

		public string FideIDHist
		{
			get { return this.GetRawValue<string>("plFideIDHist"); }
			set { this.SetRawValueString("plFideIDHist", "FideIDHist", value); }
		}

		/// <summary>
		/// Gets or sets the FideIDPer value, using the underlying plFideIDPer column in the plPayrollSettings table.
		/// </summary>
		///

		public string FideIDPer
		{
			get { return this.GetRawValue<string>("plFideIDPer"); }
			set { this.SetRawValueString("plFideIDPer", "FideIDPer", value); }
		}

		/// <summary>
		/// Gets or sets the MsCtIDAccCat value, using the underlying plMsCtIDAccCat column in the plPayrollSettings table.
		/// </summary>
		///

		public string MsCtIDAccCat
		{
			get { return this.GetRawValue<string>("plMsCtIDAccCat"); }
			set { this.SetRawValueString("plMsCtIDAccCat", "MsCtIDAccCat", value); }
		}

		/// <summary>
		/// Gets or sets the AgrCreationType value, using the underlying plAgrCreationType column in the plPayrollSettings table.
		/// </summary>
		///

		public AgrCreationTypeEnum? AgrCreationType
		{
			get { return this.GetRawValueEnum<AgrCreationTypeEnum?>(typeof(AgrCreationTypeEnum), "plAgrCreationType"); }
			set { this.SetRawValueNullable<AgrCreationTypeEnum>("plAgrCreationType", "AgrCreationType", value); }
		}

		/// <summary>
		/// Gets or sets the PacnIDCalc value, using the underlying plPacnIDCalc column in the plPayrollSettings table.
		/// </summary>
		///

		public string PacnIDCalc
		{
			get { return this.GetRawValue<string>("plPacnIDCalc"); }
			set { this.SetRawValueString("plPacnIDCalc", "PacnIDCalc", value); }
		}

		/// <summary>
		/// Gets or sets the MonthlyContID value, using the underlying plMonthlyContID column in the plPayrollSettings table.
		/// </summary>
		///

		public string MonthlyContID
		{
			get { return this.GetRawValue<string>("plMonthlyContID"); }
			set { this.SetRawValueString("plMonthlyContID", "MonthlyContID", value); }
		}

		/// <summary>
		/// Gets or sets the MonthlySofr value, using the underlying plMonthlySofr column in the plPayrollSettings table.
		/// </summary>
		///

		public short? MonthlySofr
		{
			get { return this.GetRawValue<short?>("plMonthlySofr"); }
			set { this.SetRawValueNullable<short>("plMonthlySofr", "MonthlySofr", value); }
		}

		/// <summary>
		/// Gets or sets the DailyContID value, using the underlying plDailyContID column in the plPayrollSettings table.
		/// </summary>
		///

		public string DailyContID
		{
			get { return this.GetRawValue<string>("plDailyContID"); }
			set { this.SetRawValueString("plDailyContID", "DailyContID", value); }
		}

		/// <summary>
		/// Gets or sets the DailySofr value, using the underlying plDailySofr column in the plPayrollSettings table.
		/// </summary>
		///

		public short? DailySofr
		{
			get { return this.GetRawValue<short?>("plDailySofr"); }
			set { this.SetRawValueNullable<short>("plDailySofr", "DailySofr", value); }
		}

		/// <summary>
		/// Gets or sets the HourlyContID value, using the underlying plHourlyContID column in the plPayrollSettings table.
		/// </summary>
		///

		public string HourlyContID
		{
			get { return this.GetRawValue<string>("plHourlyContID"); }
			set { this.SetRawValueString("plHourlyContID", "HourlyContID", value); }
		}

		/// <summary>
		/// Gets or sets the HourlySofr value, using the underlying plHourlySofr column in the plPayrollSettings table.
		/// </summary>
		///

		public short? HourlySofr
		{
			get { return this.GetRawValue<short?>("plHourlySofr"); }
			set { this.SetRawValueNullable<short>("plHourlySofr", "HourlySofr", value); }
		}

		/// <summary>
		/// Gets or sets the SSEUrlAdr value, using the underlying plSSEUrlAdr column in the plPayrollSettings table.
		/// </summary>
		///

		public string SSEUrlAdr
		{
			get { return this.GetRawValue<string>("plSSEUrlAdr"); }
			set { this.SetRawValueString("plSSEUrlAdr", "SSEUrlAdr", value); }
		}

		/// <summary>
		/// Gets or sets the CmskIDEmpr value, using the underlying plCmskIDEmpr column in the plPayrollSettings table.
		/// </summary>
		///

		public string CmskIDEmpr
		{
			get { return this.GetRawValue<string>("plCmskIDEmpr"); }
			set { this.SetRawValueString("plCmskIDEmpr", "CmskIDEmpr", value); }
		}

		/// <summary>
		/// Gets or sets the ConfirmHisValues value, using the underlying plConfirmHisValues column in the plPayrollSettings table.
		/// </summary>
		///

		public short? ConfirmHisValues
		{
			get { return this.GetRawValue<short?>("plConfirmHisValues"); }
			set { this.SetRawValueNullable<short>("plConfirmHisValues", "ConfirmHisValues", value); }
		}

		/// <summary>
		/// Gets or sets the DefHisValidDate value, using the underlying plDefHisValidDate column in the plPayrollSettings table.
		/// </summary>
		///

		public DefHisValidDateEnum? DefHisValidDate
		{
			get { return this.GetRawValueEnum<DefHisValidDateEnum?>(typeof(DefHisValidDateEnum), "plDefHisValidDate"); }
			set { this.SetRawValueNullable<DefHisValidDateEnum>("plDefHisValidDate", "DefHisValidDate", value); }
		}

		/// <summary>
		/// Gets or sets the AutoSyncInitData value, using the underlying plAutoSyncInitData column in the plPayrollSettings table.
		/// </summary>
		///

		public short? AutoSyncInitData
		{
			get { return this.GetRawValue<short?>("plAutoSyncInitData"); }
			set { this.SetRawValueNullable<short>("plAutoSyncInitData", "AutoSyncInitData", value); }
		}

		/// <summary>
		/// Gets or sets the FideIDHistNet value, using the underlying plFideIDHistNet column in the plPayrollSettings table.
		/// </summary>
		///

		public string FideIDHistNet
		{
			get { return this.GetRawValue<string>("plFideIDHistNet"); }
			set { this.SetRawValueString("plFideIDHistNet", "FideIDHistNet", value); }
		}

		/// <summary>
		/// Gets or sets the PayrollConditions value, using the underlying plPayrollConditions column in the plPayrollSettings table.
		/// </summary>
		///

		public short? PayrollConditions
		{
			get { return this.GetRawValue<short?>("plPayrollConditions"); }
			set { this.SetRawValueNullable<short>("plPayrollConditions", "PayrollConditions", value); }
		}

		#endregion

		#region Rules

		/// <summary>
		/// String fields count as present when not null, so an empty string passes this check.
		/// </summary>
		private bool CheckNull_ID()
		{
			return this.ID != null;
		} // CheckNull_ID


		private bool CheckNull_RevNum()
		{
			return this.RevNum.HasValue;
		} // CheckNull_RevNum


		private bool CheckNull_DaysDecs()
		{
			return this.DaysDecs.HasValue;
		} // CheckNull_DaysDecs


		private bool CheckNull_HoursDecs()
		{
			return this.HoursDecs.HasValue;
		} // CheckNull_HoursDecs


		private bool CheckNull_FactorDecs()
		{
			return this.FactorDecs.HasValue;
		} // CheckNull_FactorDecs


		private bool CheckNull_CmskIDRule()
		{
			return this.CmskIDRule != null;
		} // CheckNull_CmskIDRule


		private bool CheckNull_CmskIDCont()
		{
			return this.CmskIDCont != null;
		} // CheckNull_CmskIDCont


		private bool CheckNull_CmskIDFide()
		{
			return this.CmskIDFide != null;
		} // CheckNull_CmskIDFide


		private bool CheckNull_CmskIDRude()
		{
			return this.CmskIDRude != null;
		} // CheckNull_CmskIDRude


		private bool CheckNull_CmskIDSofr()
		{
			return this.CmskIDSofr != null;
		} // CheckNull_CmskIDSofr


		private bool CheckNull_CmskIDScde()
		{
			return this.CmskIDScde != null;
		} // CheckNull_CmskIDScde


		private bool CheckNull_ExrtIDCalc()
		{
			return this.ExrtIDCalc != null;
		} // CheckNull_ExrtIDCalc


		private bool CheckNull_CalcLogType()
		{
			return this.CalcLogType.HasValue;
		} // CheckNull_CalcLogType


		private bool CheckNull_SLConfigVersion()
		{
			return this.SLConfigVersion.HasValue;
		} // CheckNull_SLConfigVersion


		private bool CheckNull_SyncEmplWithErpMed()
		{
			return this.SyncEmplWithErpMed.HasValue;
		} // CheckNull_SyncEmplWithErpMed


		private bool CheckNull_AttemptNum()
		{
			return this.AttemptNum.HasValue;
		} // CheckNull_AttemptNum


		private bool CheckNull_Precision()
		{
			return this.Precision.HasValue;
		} // CheckNull_Precision


		private bool CheckNull_AgrCreationType()
		{
			return this.AgrCreationType.HasValue;
		} // CheckNull_AgrCreationType


		private bool CheckNull_AutoSyncInitData()
		{
			return this.AutoSyncInitData.HasValue;
		} // CheckNull_AutoSyncInitData


		/// <summary>
		/// A null address passes; only a value longer than 255 characters fails, so 255 is the
		/// column limit.
		/// </summary>
		private bool CheckSize_SSEUrlAdr()
		{
			return this.SSEUrlAdr == null || this.SSEUrlAdr.Length <= 255;
		} // CheckSize_SSEUrlAdr

		/// <summary>
		/// Creates validation rules for this data object.
		/// </summary>

		protected override List<slRule> CreateRules()
		{
			// Starts from the base rules and appends to them, so base checks stay in place. Each
			// rule names the property it reports against and carries the message shown when its
			// check returns false.
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", this.CheckNull_ID));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", this.CheckNull_RevNum));
			rules.Add(new SimpleRule("DaysDecs", "Days decimals cannot be null", this.CheckNull_DaysDecs));
			rules.Add(new SimpleRule("HoursDecs", "Hours decimals cannot be null", this.CheckNull_HoursDecs));
			rules.Add(new SimpleRule("FactorDecs", "Factor decimals cannot be null", this.CheckNull_FactorDecs));
			rules.Add(new SimpleRule("CmskIDRule", "Rule code mask cannot be null", this.CheckNull_CmskIDRule));
			rules.Add(new SimpleRule("CmskIDCont", "Contract code mask cannot be null", this.CheckNull_CmskIDCont));
			rules.Add(new SimpleRule("CmskIDFide", "Field definition code mask cannot be null", this.CheckNull_CmskIDFide));
			rules.Add(new SimpleRule("CmskIDRude", "Rule definition code mask cannot be null", this.CheckNull_CmskIDRude));
			rules.Add(new SimpleRule("CmskIDSofr", "Set of rules code mask cannot be null", this.CheckNull_CmskIDSofr));
			rules.Add(new SimpleRule("CmskIDScde", "Scale definition code mask cannot be null", this.CheckNull_CmskIDScde));
			rules.Add(new SimpleRule("ExrtIDCalc", "Calculation exchange rate type cannot be null", this.CheckNull_ExrtIDCalc));
			rules.Add(new SimpleRule("CalcLogType", "CalcLogType cannot be null", this.CheckNull_CalcLogType));
			rules.Add(new SimpleRule("SLConfigVersion", "MeldeTor configuration version cannot be null", this.CheckNull_SLConfigVersion));
			rules.Add(new SimpleRule("SyncEmplWithErpMed", "Synchronize employment with ERP mediator cannot be null", this.CheckNull_SyncEmplWithErpMed));
			rules.Add(new SimpleRule("AttemptNum", "Attempt number cannot be null", this.CheckNull_AttemptNum));
			rules.Add(new SimpleRule("Precision", "Precision cannot be null", this.CheckNull_Precision));
			rules.Add(new SimpleRule("AgrCreationType", "Aggrements import type cannot be null", this.CheckNull_AgrCreationType));
			rules.Add(new SimpleRule("AutoSyncInitData", "Automatic synchronization of initial data cannot be null", this.CheckNull_AutoSyncInitData));
			// SSEUrlAdr is optional, and this rule only limits its length.
			rules.Add(new SimpleRule("SSEUrlAdr", "SSEUrlAdr exceeds the maximum length assigned", this.CheckSize_SSEUrlAdr));
			return rules;
		} // CreateRules

		#endregion

		#region Default values

		/// <summary>
		/// Seeds every required non-string column so a new row passes the null rules for those
		/// fields. Required string columns such as the CmskID masks and ExrtIDCalc are not seeded
		/// here, so they must be set before the rules pass. DefaultActivation, ConfirmHisValues and
		/// DefHisValidDate are seeded although no rule requires them.
		/// </summary>
		public override void InitDefaultValues()
		{
			// A new settings row gets a fresh identifier string from NewGuid, which satisfies the
			// ID null rule.
			this.ID = this.NewGuid();
			// New rows start at revision 1.
			this.RevNum = 1;
			// Days use 0 decimal places, hours 2 and factors 6, so a factor keeps six digits after
			// the point, as in 1.250000.
			this.DaysDecs = 0;
			this.HoursDecs = 2;
			this.FactorDecs = 6;
			// OnlyErrors is stored as 2 in plCalcLogType.
			this.CalcLogType = CalcLogTypeEnum.OnlyErrors;
			this.SLConfigVersion = 0;
			this.SyncEmplWithErpMed = 1;
			// Employment is stored as 2 in plDefaultActivation.
			this.DefaultActivation = DefaultActivationEnum.Employment;
			this.AttemptNum = 0;
			// Set to zero rather than left null because CheckNull_Precision rejects a missing
			// value.
			this.Precision = 0M;
			// CreateContract is stored as 0, so this column holds 0 rather than null on a new row.
			this.AgrCreationType = AgrCreationTypeEnum.CreateContract;
			this.ConfirmHisValues = 0;
			// Current is stored as 1 in plDefHisValidDate.
			this.DefHisValidDate = DefHisValidDateEnum.Current;
			this.AutoSyncInitData = 1;
		} // InitDefaultValues


		/// <summary>
		/// Virtual so a subclass can supply identifiers of its own; InitDefaultValues always takes
		/// the ID through this method.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		} // NewGuid

		#endregion
	} // plPayrollSettingsDataObject

} // Britetor.Data.DataObjects
