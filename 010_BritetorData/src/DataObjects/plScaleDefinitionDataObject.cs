using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	///<summary>
	///Базовый класс для объектов данных типа Шкала
	///</summary>
	public class plScaleDefinitionDataObject : slDataObject
	{
		/// <summary>
		/// These values are stored in plRealFieldDefDecs; they start at 1, so 0 matches no member.
		/// </summary>
		public enum RealFieldDefDecsEnum
		{
			///<summary>
			///Days
			///</summary>
			Days = 1,
			///<summary>
			///Hours
			///</summary>
			Hours = 2,
			///<summary>
			///Factor
			///</summary>
			Factor = 3
		}
		
		/// <summary>
		/// The numbers are the values stored in plResultType, and 9 is not used, so existing
		/// numbers must not be renumbered.
		/// </summary>
		public enum ResultTypeEnum
		{
			///<summary>
			///Integer
			///</summary>
			Integer = 0,
			///<summary>
			///Real
			///</summary>
			Real = 1,
			///<summary>
			///Money
			///</summary>
			Money = 2,
			///<summary>
			///Boolean
			///</summary>
			Boolean = 3,
			///<summary>
			///Enum
			///</summary>
			Enum = 4,
			///<summary>
			///Date
			///</summary>
			Date = 5,
			///<summary>
			///Time
			///</summary>
			Time = 6,
			///<summary>
			///String
			///</summary>
			String = 7,
			///<summary>
			///Duration
			///</summary>
			Duration = 8,
			///<summary>
			///Lookup
			///</summary>
			Lookup = 10
		}
		
		private plScaleDimensionCollection _Dimension = null;

		public plScaleDefinitionDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}
		
		/// <summary>
		/// Получить / задать значение ID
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
		/// Получить / задать значение RevNum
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
		
		/// <summary>
		/// Получить / задать значение Code
		/// </summary>
		public string Code
		{
			get
			{
				return GetRawValue<string>("plCode");
			}
			set
			{
				SetRawValueString("plCode", "Code", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение Description
		/// </summary>
		public string Description
		{
			get
			{
				return GetRawValue<string>("plDescription");
			}
			set
			{
				SetRawValueString("plDescription", "Description", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение ResultType
		/// </summary>
		public ResultTypeEnum? ResultType
		{
			get
			{
				// Reading goes through GetRawValueEnum with the enum type, so the stored number is
				// turned into a ResultTypeEnum.
				return GetRawValueEnum<ResultTypeEnum?>(typeof(ResultTypeEnum), "plResultType");
			}
			set
			{
				// Stores the enum as its underlying value; null leaves the field empty, which
				// CheckNull_ResultType rejects.
				SetRawValueNullable<ResultTypeEnum>("plResultType", "ResultType", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение Reserved
		/// </summary>
		public Int16? Reserved
		{
			get
			{
				return GetRawValue<Int16?>("plReserved");
			}
			set
			{
				SetRawValueNullable<Int16>("plReserved", "Reserved", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение InsUserID
		/// </summary>
		public string InsUserID
		{
			get
			{
				return GetRawValue<string>("plInsUserID");
			}
			set
			{
				SetRawValueString("plInsUserID", "InsUserID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение InsWrpsID
		/// </summary>
		public string InsWrpsID
		{
			get
			{
				return GetRawValue<string>("plInsWrpsID");
			}
			set
			{
				SetRawValueString("plInsWrpsID", "InsWrpsID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение InsDate
		/// </summary>
		public DateTime? InsDate
		{
			get
			{
				return GetRawValue<DateTime?>("plInsDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plInsDate", "InsDate", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение UpdUserID
		/// </summary>
		public string UpdUserID
		{
			get
			{
				return GetRawValue<string>("plUpdUserID");
			}
			set
			{
				SetRawValueString("plUpdUserID", "UpdUserID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение UpdWrpsID
		/// </summary>
		public string UpdWrpsID
		{
			get
			{
				return GetRawValue<string>("plUpdWrpsID");
			}
			set
			{
				SetRawValueString("plUpdWrpsID", "UpdWrpsID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение UpdDate
		/// </summary>
		public DateTime? UpdDate
		{
			get
			{
				return GetRawValue<DateTime?>("plUpdDate");
			}
			set
			{
				SetRawValueNullable<DateTime>("plUpdDate", "UpdDate", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение RealFieldDefDecs
		/// </summary>
		public RealFieldDefDecsEnum? RealFieldDefDecs
		{
			get
			{
				// Read like ResultType but against RealFieldDefDecsEnum; this field has no
				// required rule, so it may stay null.
				return GetRawValueEnum<RealFieldDefDecsEnum?>(typeof(RealFieldDefDecsEnum), "plRealFieldDefDecs");
			}
			set
			{
				SetRawValueNullable<RealFieldDefDecsEnum>("plRealFieldDefDecs", "RealFieldDefDecs", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение SSECode
		/// </summary>
		public string SSECode
		{
			get
			{
				return GetRawValue<string>("plSSECode");
			}
			set
			{
				SetRawValueString("plSSECode", "SSECode", value);
			}		
		}
		
		/// <summary>
		/// Dimensions of this definition, joined through their plScdeID column.
		/// </summary>
		[slTypedCollection(typeof(plScaleDimensionDataObject))]
		public plScaleDimensionCollection Dimension
		{
			get
			{
				if (_Dimension == null)
				{
					// Created on first access and then reused, so every caller shares one
					// collection tied to this record's context.
					_Dimension = new plScaleDimensionCollection();
					_Dimension.ParentObject = this;
					_Dimension.RelationName = "plScaleDefinitionplIDToplScaleDimensionplScdeIDRel";
					_Dimension.DataObjectContext = this.DataObjectContext;
				}
				return _Dimension;
			}
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля ID
		/// </summary>
		private bool CheckNull_ID()
		{
			return ID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля RevNum
		/// </summary>
		private bool CheckNull_RevNum()
		{
			return RevNum.HasValue; 
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля Code
		/// </summary>
		private bool CheckNull_Code()
		{
			return Code != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля ResultType
		/// </summary>
		private bool CheckNull_ResultType()
		{
			return ResultType.HasValue; 
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля Reserved
		/// </summary>
		private bool CheckNull_Reserved()
		{
			// Reserved set to 0 counts as present, because only null fails.
			return ((int?)Reserved) != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля InsUserID
		/// </summary>
		private bool CheckNull_InsUserID()
		{
			return InsUserID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля InsWrpsID
		/// </summary>
		private bool CheckNull_InsWrpsID()
		{
			return InsWrpsID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля InsDate
		/// </summary>
		private bool CheckNull_InsDate()
		{
			return InsDate.HasValue; 
		}
		
		/// <summary>
		/// Если значение <see cref="Code"/> отлично от нуля, проверяет его длину на совместимость с определением в хранилище
		/// </summary>
		private bool CheckSize_Code()
		{
			// Code being null is reported by CheckNull_Code, so the length check lets it through
			// and does not report it twice.
			if (Code == null)
			{
				return true;
			}
			// Code may have at most 50 characters, so 51 fails.
			return Code.Length <= 50;
		}
		
		/// <summary>
		/// Если значение <see cref="Description"/> отлично от нуля, проверяет его длину на совместимость с определением в хранилище
		/// </summary>
		private bool CheckSize_Description()
		{
			if (Description == null)
			{
				return true;
			}
			return Description.Length <= 100;
		}
		
		/// <summary>
		/// Если значение <see cref="SSECode"/> отлично от нуля, проверяет его длину на совместимость с определением в хранилище
		/// </summary>
		private bool CheckSize_SSECode()
		{
			if (SSECode == null)
			{
				return true;
			}
			// SSECode is optional, but if set it may have at most 100 characters.
			return SSECode.Length <= 100;
		}

		/// <summary>
		/// Code carries two rules, one for null and one for length, so a failing Code can report
		/// two messages for the same property.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID"                       , "ID cannot be null"                          , CheckNull_ID       ));
			rules.Add(new SimpleRule("RevNum"                   , "Revision number cannot be null"             , CheckNull_RevNum   ));
			rules.Add(new SimpleRule("Code"                     , "Code cannot be null"                        , CheckNull_Code     ));
			rules.Add(new SimpleRule("ResultType"               , "Result type cannot be null"                 , CheckNull_ResultType));
			rules.Add(new SimpleRule("Reserved"                 , "Reserved cannot be null"                    , CheckNull_Reserved ));
			// The insertion user, workpost and date are required; the Upd fields have no rules and
			// may stay null.
			rules.Add(new SimpleRule("InsUserID"                , "User of insertion cannot be null"           , CheckNull_InsUserID));
			rules.Add(new SimpleRule("InsWrpsID"                , "Workpost of insertion cannot be null"       , CheckNull_InsWrpsID));
			rules.Add(new SimpleRule("InsDate"                  , "Date of insertion cannot be null"           , CheckNull_InsDate  ));
			rules.Add(new SimpleRule("Code"                     , "Code exceeds the maximum length assigned"   , CheckSize_Code     ));
			rules.Add(new SimpleRule("Description"              , "Description exceeds the maximum length assigned", CheckSize_Description));
			rules.Add(new SimpleRule("SSECode"                  , "SSECode exceeds the maximum length assigned", CheckSize_SSECode  ));
			return rules;
		}

		/// <summary>
		/// ResultType, Code and the Ins fields are not defaulted; a freshly created definition
		/// fails validation until they are set.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RevNum = 1;
			Reserved = 0;
		}

		public virtual string NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}
	}
}
