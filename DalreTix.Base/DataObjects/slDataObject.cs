using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DalreTix.Base.Interfaces;

namespace DalreTix.Base.DataObjects
{
	/// <summary>
	/// A record: its values live in one DataRow of its table; the properties of the generated
	/// objects read and write them through GetRawValue and SetRawValue*.
	/// </summary>
	public class slDataObject : INotifyPropertyChanged
	{
		private List<slRule> _Rules;

		public slDataObject(DataRow row, slDataObjectContext dataObjectContext)
		{
			Row = row;
			DataObjectContext = dataObjectContext;
		}

		public DataRow Row { get; }

		public slDataObjectContext DataObjectContext { get; }

		/// <summary>The metadata of the collection that made this object, if any.</summary>
		public DataObjectMetaData MetaData { get; internal set; }

		public event PropertyChangedEventHandler PropertyChanged;

		#region Values

		/// <summary>
		/// The stored value; null (default) for DBNull.
		/// </summary>
		protected T GetRawValue<T>(string columnName)
		{
			object value = Row[columnName];
			if (value == null || value is DBNull) return default(T);
			if (value is T) return (T)value;
			Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			return (T)Convert.ChangeType(value, target);
		}

		/// <summary>
		/// The stored number as a member of the enum (T is the enum or its nullable).
		/// </summary>
		protected T GetRawValueEnum<T>(Type enumType, string columnName)
		{
			object value = Row[columnName];
			if (value == null || value is DBNull) return default(T);
			return (T)Enum.ToObject(enumType, value);
		}

		protected void SetRawValueString(string columnName, string propertyName, string value)
		{
			SetColumn(columnName, propertyName, value);
		}

		protected void SetRawValueNullable<T>(string columnName, string propertyName, T? value) where T : struct
		{
			SetColumn(columnName, propertyName, value.HasValue ? (object)value.Value : null);
		}

		protected void SetRawValue<T>(string columnName, string propertyName, T value)
		{
			SetColumn(columnName, propertyName, value);
		}

		private void SetColumn(string columnName, string propertyName, object value)
		{
			DataColumn column = Row.Table.Columns[columnName];
			object stored = value ?? DBNull.Value;
			// Enums are stored as their numbers, in the column's type.
			if (value is Enum || (value is IConvertible && !column.DataType.IsInstanceOfType(value)))
				stored = Convert.ChangeType(value, column.DataType);
			if (Equals(Row[column], stored)) return;
			Row[column] = stored;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// The value rounded to the decimal places that MetaData.DecimalMappings gives for the
		/// property; unchanged when there is no mapping or the places cannot be found.
		/// </summary>
		protected object GetRoundedValue(object value, string propertyName)
		{
			string mapping;
			if (value == null || MetaData == null || !MetaData.DecimalMappings.TryGetValue(propertyName, out mapping)) return value;
			short? decimals = GetDecimals(mapping);
			if (!decimals.HasValue) return value;
			return Convert.ToDecimal(value).slRound(decimals.Value);
		}

		private short? GetDecimals(string mapping)
		{
			string[] parts = mapping.Split(':');
			if (parts[0] == "@" && parts.Length > 1)
				return Convert.ToInt16(parts[1]);
			if (parts[0] == "!" && parts.Length > 4)
			{
				// "!:va:KeyProperty:ValueProvider:Field"
				object key = GetType().GetProperty(parts[2])?.GetValue(this, null);
				IslValueProvider provider = DataObjectContext?.ValueProviders[parts[3]];
				object decimals = key == null || provider == null ? null : provider.GetValue(key, parts[4]);
				return decimals == null ? (short?)null : Convert.ToInt16(decimals);
			}
			int at = Array.IndexOf(parts, "#");
			if (at >= 0 && at + 1 < parts.Length)
			{
				IslAppContext appContext = DataObjectContext?.AppContext;
				return appContext?.GetDecimalPlaces(at > 0 ? parts[0] : null, parts[at + 1]);
			}
			return null;
		}

		#endregion

		#region Defaults and rules

		/// <summary>
		/// Sets the values of a new object; called by the collection's NewItem.
		/// </summary>
		public virtual void InitDefaultValues()
		{
		}

		/// <summary>
		/// The rules of the object; each override adds its own to the base list.
		/// </summary>
		protected virtual List<slRule> CreateRules()
		{
			return new List<slRule>();
		}

		/// <summary>
		/// The rules the object does not meet now (its rules are made once, by CreateRules); empty
		/// when it is valid.
		/// </summary>
		public List<slRule> GetBrokenRules()
		{
			if (_Rules == null) _Rules = CreateRules();
			return _Rules.Where(r => !r.Check()).ToList();
		}

		public bool IsValid
		{
			get { return GetBrokenRules().Count == 0; }
		}

		#endregion
	}
}
