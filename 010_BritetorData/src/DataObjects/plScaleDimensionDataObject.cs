using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	///<summary>
	///Базовый класс для объектов данных типа ИзмерениеШкалы
	///</summary>
	public class plScaleDimensionDataObject : slDataObject
	{
		/// <summary>
		/// Filled on first access to DimValue.
		/// </summary>
		private plScaleDimValueCollection _DimValue = null;

		public plScaleDimensionDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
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
		/// Получить / задать значение ScdeID
		/// </summary>
		public string ScdeID
		{
			get
			{
				return GetRawValue<string>("plScdeID");
			}
			set
			{
				SetRawValueString("plScdeID", "ScdeID", value);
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
		/// Получить / задать значение FideID
		/// </summary>
		public string FideID
		{
			get
			{
				return GetRawValue<string>("plFideID");
			}
			set
			{
				SetRawValueString("plFideID", "FideID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение KnownFrom
		/// </summary>
		public DateTime? KnownFrom
		{
			get
			{
				return GetRawValue<DateTime?>("plKnownFrom");
			}
			set
			{
				SetRawValueNullable<DateTime>("plKnownFrom", "KnownFrom", value);
			}		
		}
		
		/// <summary>
		/// Values of this dimension, joined through their plScdiID column.
		/// </summary>
		[slTypedCollection(typeof(plScaleDimValueDataObject))]
		public plScaleDimValueCollection DimValue
		{
			get
			{
				// Built once and cached; the relation name must match the context's definition for
				// child rows to be found.
				if (_DimValue == null)
				{
					_DimValue = new plScaleDimValueCollection();
					_DimValue.ParentObject = this;
					_DimValue.RelationName = "plScaleDimensionplIDToplScaleDimValueplScdiIDRel";
					_DimValue.DataObjectContext = this.DataObjectContext;
				}
				return _DimValue;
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
		/// Проверка на отсутствие значения для поля ScdeID
		/// </summary>
		private bool CheckNull_ScdeID()
		{
			return ScdeID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля DimOrder
		/// </summary>
		private bool CheckNull_DimOrder()
		{
			// Casting to int? keeps a DimOrder of 0 as set; only null fails.
			return ((int?)DimOrder) != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля FideID
		/// </summary>
		private bool CheckNull_FideID()
		{
			return FideID != null;
		}

		/// <summary>
		/// ScdeID, DimOrder and FideID are required; KnownFrom is optional.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("ScdeID", "Scale definition cannot be null", CheckNull_ScdeID));
			rules.Add(new SimpleRule("DimOrder", "Dimension order cannot be null", CheckNull_DimOrder));
			rules.Add(new SimpleRule("FideID", "Field definition cannot be null", CheckNull_FideID));
			return rules;
		}

		/// <summary>
		/// Only ID is defaulted, so DimOrder has no starting value, unlike RevNum in the scale
		/// records.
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
