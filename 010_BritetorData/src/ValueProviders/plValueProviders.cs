/*
 * Resolves one field of one record from lookup DataTables that the application context supplies.
 * The abstract base does the whole search, and its nine subclasses only fix a pl table name and
 * the "pl" column prefix. AppContext has to be set before GetValue is called; while it is null,
 * every lookup returns null.
 */
using System;
using System.Data;
using DalreTix.Base.Interfaces;

namespace Britetor.ValueProviders
{
	/// <summary>
	/// Gives the fields of the records of one lookup table, which the application context hands in.
	/// A record is found by its ID column (prefix + "ID"); a field is the column prefix + name
	/// (or the name alone): for "gxCurrency", GetValue(currencyId, "ValueDecs") reads gxValueDecs.
	/// </summary>
	public abstract class plLookupValueProvider : IslValueProvider
	{
		/// <summary>
		/// Subclasses pass the table name that is handed to GetLookupTable and the prefix that is
		/// used to build both the ID column name and the field column names.
		/// </summary>
		protected plLookupValueProvider(string tableName, string columnPrefix)
		{
			TableName = tableName;
			ColumnPrefix = columnPrefix;
		}

		public string TableName { get; }

		public string ColumnPrefix { get; }

		/// <summary>
		/// The constructor leaves this unset, and GetValue reads it again on each call, so it can
		/// be assigned or replaced after construction.
		/// </summary>
		public IslAppContext AppContext { get; set; }

		public object GetValue(object key, string fieldName)
		{
			// A null AppContext yields a null table here, so the guard on the next line returns
			// null instead of throwing.
			DataTable table = AppContext?.GetLookupTable(TableName);
			if (key == null || table == null) return null;
			DataColumn idColumn = table.Columns[ColumnPrefix + "ID"];
			// DataColumnCollection's string indexer returns null for a missing name, so the
			// prefixed column is tried first and the bare name is the fallback. With prefix "pl"
			// and field "Code", plCode is used if it exists, and Code otherwise.
			DataColumn field = table.Columns[ColumnPrefix + fieldName] ?? table.Columns[fieldName];
			if (idColumn == null || field == null) return null;
			// The rows are scanned in their stored order, so if an ID appears more than once, the
			// first live row with that ID supplies the value.
			foreach (DataRow row in table.Rows)
			{
				// Deleted rows are skipped because reading their current values throws. Both sides
				// are compared as strings, so an int key 5 matches an ID stored as the string "5".
				// A DBNull field is returned as null.
				if (row.RowState != DataRowState.Deleted && Convert.ToString(row[idColumn]) == Convert.ToString(key))
					return row[field] is DBNull ? null : row[field];
			}
			// No matching row gives the same null as a missing table, column or key, so a caller
			// cannot tell these cases apart.
			return null;
		}
	}

	public class plPeriodValueProvider : plLookupValueProvider
	{
		public plPeriodValueProvider() : base("plPeriod", "pl") { }
	}

	public class plPayrollTypeValueProvider : plLookupValueProvider
	{
		public plPayrollTypeValueProvider() : base("plPayrollType", "pl") { }
	}

	public class plPayrollSpecialityValueProvider : plLookupValueProvider
	{
		public plPayrollSpecialityValueProvider() : base("plPayrollSpeciality", "pl") { }
	}

	public class plPayrollProcessValueProvider : plLookupValueProvider
	{
		public plPayrollProcessValueProvider() : base("plPayrollProcess", "pl") { }
	}

	public class plPayrollPaymentTermValueProvider : plLookupValueProvider
	{
		public plPayrollPaymentTermValueProvider() : base("plPayrollPaymentTerm", "pl") { }
	}

	public class plPayrollLevelValueProvider : plLookupValueProvider
	{
		public plPayrollLevelValueProvider() : base("plPayrollLevel", "pl") { }
	}

	public class plPayrollPositionValueProvider : plLookupValueProvider
	{
		public plPayrollPositionValueProvider() : base("plPayrollPosition", "pl") { }
	}

	public class plPayrollPaymentKindValueProvider : plLookupValueProvider
	{
		public plPayrollPaymentKindValueProvider() : base("plPayrollPaymentKind", "pl") { }
	}

	public class plEndOfEmploymentResValueProvider : plLookupValueProvider
	{
		public plEndOfEmploymentResValueProvider() : base("plEndOfEmploymentRes", "pl") { }
	}
}
