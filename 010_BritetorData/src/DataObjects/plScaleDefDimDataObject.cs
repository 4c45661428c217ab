using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	///<summary>
	///Базовый класс для объектов данных типа ОбозначениеВасштабаПоOсиXY
	///</summary>
	public class plScaleDefDimDataObject : slDataObject
	{

		/// <summary>
		/// Joins a scale to one of its dimensions, with an order for that dimension.
		/// </summary>
		public plScaleDefDimDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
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
		/// Получить / задать значение ScalID
		/// </summary>
		public string ScalID
		{
			get
			{
				return GetRawValue<string>("plScalID");
			}
			set
			{
				SetRawValueString("plScalID", "ScalID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение ScdiID
		/// </summary>
		public string ScdiID
		{
			get
			{
				return GetRawValue<string>("plScdiID");
			}
			set
			{
				SetRawValueString("plScdiID", "ScdiID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение DimOrder
		/// </summary>
		public Int16? DimOrder
		{
			get
			{
				return GetRawValue<Int16?>("plDimOrder");
			}
			set
			{
				SetRawValueNullable<Int16>("plDimOrder", "DimOrder", value);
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
		/// Проверка на отсутствие значения для поля ID
		/// </summary>
		private bool CheckNull_ID()
		{
			return ID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля ScalID
		/// </summary>
		private bool CheckNull_ScalID()
		{
			return ScalID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля ScdiID
		/// </summary>
		private bool CheckNull_ScdiID()
		{
			return ScdiID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля DimOrder
		/// </summary>
		private bool CheckNull_DimOrder()
		{
			// Widening to int? keeps a DimOrder of 0 as a present value.
			return ((int?)DimOrder) != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля InsDate
		/// </summary>
		private bool CheckNull_InsDate()
		{
			return InsDate.HasValue; 
		}

		/// <summary>
		/// All five fields are required, but InitDefaultValues sets only ID, so ScalID, ScdiID,
		/// DimOrder and InsDate must come from the caller before saving.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("ScalID", "Scale cannot be null", CheckNull_ScalID));
			rules.Add(new SimpleRule("ScdiID", "Dimension cannot be null", CheckNull_ScdiID));
			rules.Add(new SimpleRule("DimOrder", "Dimension order cannot be null", CheckNull_DimOrder));
			rules.Add(new SimpleRule("InsDate", "Date cannot be null", CheckNull_InsDate));
			return rules;
		}

		/// <summary>
		/// Only the identifier is defaulted here.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}

		public virtual string NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}
	}
}
