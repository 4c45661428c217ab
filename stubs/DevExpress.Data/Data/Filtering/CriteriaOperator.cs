// Stands in for DevExpress.Data.Filtering (DevExpress 21.2): filter criteria in the [Field] text syntax, as the
// grids' FilterString/FilterCriteria carry them, and their translation to a DataView row filter.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public class CriteriaOperator
    {
        private readonly string text;

        protected CriteriaOperator(string text)
        {
            this.text = text;
        }

        /// <summary>The criteria of that text, or null for an empty text.</summary>
        public static CriteriaOperator Parse(string criteria) =>
            string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaOperator(criteria.Trim());

        public override string ToString() => text;

        /// <summary>
        /// The DataView RowFilter for a criteria text: the [Field] comparisons pass as they are, and the
        /// Contains/StartsWith/EndsWith functions become LIKE patterns.
        /// </summary>
        internal static string ToDataViewFilter(string criteria)
        {
            if (string.IsNullOrWhiteSpace(criteria))
                return null;
            string result = Regex.Replace(criteria, @"(?i)\b(Contains|StartsWith|EndsWith)\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", m =>
            {
                string value = m.Groups[3].Value.Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
                switch (m.Groups[1].Value.ToLowerInvariant())
                {
                    case "contains": return m.Groups[2].Value + " LIKE '%" + value + "%'";
                    case "startswith": return m.Groups[2].Value + " LIKE '" + value + "%'";
                    default: return m.Groups[2].Value + " LIKE '%" + value + "'";
                }
            });
            return result;
        }

        internal static string FormatValue(object value)
        {
            switch (value)
            {
                case null: return "NULL";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "True" : "False";
                case DateTime d: return "#" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return "'" + value.ToString().Replace("'", "''") + "'";
            }
        }
    }

    /// <summary>An equality of a field with a value, e.g. [Active] = True.</summary>
    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value)
            : base("[" + propertyName + "] = " + FormatValue(value))
        {
        }
    }
}
