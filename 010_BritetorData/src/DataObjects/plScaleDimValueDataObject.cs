using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	///<summary>
	///Базовый класс для объектов данных типа ХарактеристикаИзмеренияШкалы
	///</summary>
	public class plScaleDimValueDataObject : slDataObject
	{

		/// <summary>
		/// A value on a dimension: either a numeric range from FromValue to ToValue, or a text
		/// value in StringValue.
		/// </summary>
		public plScaleDimValueDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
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
		/// Получить / задать значение FromValue
		/// </summary>
		public Decimal? FromValue
		{
			get
			{
				return GetRawValue<Decimal?>("plFromValue");
			}
			set
			{
				SetRawValueNullable<Decimal>("plFromValue", "FromValue", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение ToValue
		/// </summary>
		public Decimal? ToValue
		{
			get
			{
				return GetRawValue<Decimal?>("plToValue");
			}
			set
			{
				SetRawValueNullable<Decimal>("plToValue", "ToValue", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение StringValue
		/// </summary>
		public string StringValue
		{
			get
			{
				return GetRawValue<string>("plStringValue");
			}
			set
			{
				SetRawValueString("plStringValue", "StringValue", value);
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
		/// Проверка на отсутствие значения для поля ScdiID
		/// </summary>
		private bool CheckNull_ScdiID()
		{
			return ScdiID != null;
		}
		
		/// <summary>
		/// Если значение <see cref="StringValue"/> отлично от нуля, проверяет его длину на совместимость с определением в хранилище
		/// </summary>
		private bool CheckSize_StringValue()
		{
			if (StringValue == null)
			{
				return true;
			}
			// StringValue may have up to 255 characters; 256 fails.
			return StringValue.Length <= 255;
		}

		/// <summary>
		/// Only ID and ScdiID are required; FromValue, ToValue and StringValue may all be null, and
		/// nothing checks FromValue against ToValue.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("ScdiID", "Scale dimension cannot be null", CheckNull_ScdiID));
			rules.Add(new SimpleRule("StringValue", "StringValue exceeds the maximum length assigned", CheckSize_StringValue));
			return rules;
		}

		/// <summary>
		/// Only the identifier is set; the link to the parent dimension must be assigned
		/// separately.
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
