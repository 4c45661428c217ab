// Stands in for DevExpress conditional formatting (DevExpress 21.2): a FormatCondition compares a field of each row
// with Value1/Value2 (or evaluates an Expression such as "[Qty] < 0") and, when it holds, paints the cell or the
// whole row with its Format or a predefined format.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Core.ConditionalFormatting;

namespace DevExpress.Xpf.Core.ConditionalFormatting
{
    public enum ConditionRule
    {
        None,
        Equal,
        NotEqual,
        Between,
        NotBetween,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual,
        Expression
    }

    public class Format : Freezable
    {
        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
        public FontWeight? FontWeight { get; set; }
        public double? FontSize { get; set; }
        public TextDecorationCollection TextDecorations { get; set; }
        public ImageSource Icon { get; set; }

        protected override Freezable CreateInstanceCore() => new Format();
    }
}

namespace DevExpress.Xpf.Grid
{
    public abstract class FormatConditionBase : DependencyObject
    {
        public string FieldName { get; set; }
        public bool ApplyToRow { get; set; }
        public string PredefinedFormatName { get; set; }
        public Format Format { get; set; }
        public string Expression { get; set; }

        /// <summary>Whether the condition holds for this row.</summary>
        public abstract bool Matches(object row);

        /// <summary>The format to paint with: Format, else the one the predefined name describes.</summary>
        internal Format ActualFormat => Format ?? PredefinedFormats.Get(PredefinedFormatName);
    }

    public class FormatCondition : FormatConditionBase
    {
        public ConditionRule ValueRule { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }

        public override bool Matches(object row)
        {
            if (ValueRule == ConditionRule.Expression || (ValueRule == ConditionRule.None && !string.IsNullOrEmpty(Expression)))
                return ExpressionMatches(row, Expression);
            object value = DevExpress.Xpf.Editors.MemberPath.GetValue(row, FieldName);
            switch (ValueRule)
            {
                case ConditionRule.Equal: return Compare(value, Value1) == 0;
                case ConditionRule.NotEqual: return Compare(value, Value1) != 0;
                case ConditionRule.Greater: return Compare(value, Value1) > 0;
                case ConditionRule.Less: return Compare(value, Value1) < 0;
                case ConditionRule.GreaterOrEqual: return Compare(value, Value1) >= 0;
                case ConditionRule.LessOrEqual: return Compare(value, Value1) <= 0;
                case ConditionRule.Between: return Compare(value, Value1) >= 0 && Compare(value, Value2) <= 0;
                case ConditionRule.NotBetween: return Compare(value, Value1) < 0 || Compare(value, Value2) > 0;
                default: return false;
            }
        }

        /// <summary>Compares a cell value with a rule value, as numbers, booleans or dates when both read as such.</summary>
        internal static int Compare(object value, object ruleValue)
        {
            if (value == DBNull.Value) value = null;
            if (value == null || ruleValue == null)
                return value == null && ruleValue == null ? 0 : (value == null ? -1 : 1);
            var culture = CultureInfo.InvariantCulture;
            string a = Convert.ToString(value, culture), b = Convert.ToString(ruleValue, culture);
            if (decimal.TryParse(a, NumberStyles.Any, culture, out decimal da) && decimal.TryParse(b, NumberStyles.Any, culture, out decimal db))
                return da.CompareTo(db);
            if (bool.TryParse(a, out bool ba) && bool.TryParse(b, out bool bb))
                return ba.CompareTo(bb);
            if (value is DateTime dt && DateTime.TryParse(b, culture, DateTimeStyles.None, out DateTime dtb))
                return dt.CompareTo(dtb);
            return string.Compare(a, b, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Evaluates an expression such as "[PQuantity] &lt; 0" against a data row, with the DataColumn expression
        /// engine (its syntax takes [Field] names and the usual comparisons).
        /// </summary>
        internal static bool ExpressionMatches(object row, string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
                return false;
            // A row that is neither a DataRowView nor a DataRow never matches an expression in
            // this stub, unlike DevExpress, which evaluates expression conditions against the rows
            // of any data source.
            DataRow dataRow = (row as DataRowView)?.Row ?? row as DataRow;
            if (dataRow == null)
                return false;
            try
            {
                // Expressions are parsed with the DataColumn expression syntax here, while
                // DevExpress reads them in its own criteria language, so functions and operators
                // that differ between the two give other results than in the grid they imitate.
                var view = new DataView(dataRow.Table, expression, null, DataViewRowState.CurrentRows);
                foreach (DataRowView candidate in view)
                    if (candidate.Row == dataRow)
                        return true;
            }
            catch (EvaluateException)
            {
            }
            catch (SyntaxErrorException)
            {
            }
            return false;
        }
    }

    public class FormatConditionCollection : ObservableCollection<FormatConditionBase>
    {
    }

    internal static class PredefinedFormats
    {
        /// <summary>The format a predefined name describes ("LightRedFillWithDarkRedText", "BoldText"...).</summary>
        public static Format Get(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            var format = new Format();
            switch (name)
            {
                case "LightRedFillWithDarkRedText":
                    format.Background = Brush(0xFF, 0xC7, 0xCE);
                    format.Foreground = Brush(0x9C, 0x00, 0x06);
                    break;
                case "GreenFillWithDarkGreenText":
                    format.Background = Brush(0xC6, 0xEF, 0xCE);
                    format.Foreground = Brush(0x00, 0x61, 0x00);
                    break;
                case "YellowFillWithDarkYellowText":
                    format.Background = Brush(0xFF, 0xEB, 0x9C);
                    format.Foreground = Brush(0x9C, 0x65, 0x00);
                    break;
                case "LightRedFill":
                    format.Background = Brush(0xFF, 0xC7, 0xCE);
                    break;
                case "LightGreenFill":
                    format.Background = Brush(0xC6, 0xEF, 0xCE);
                    break;
                case "RedText":
                    format.Foreground = Brushes.Red;
                    break;
                case "GreenText":
                    format.Foreground = Brushes.Green;
                    break;
                case "BoldText":
                    format.FontWeight = FontWeights.Bold;
                    break;
                case "StrikethroughText":
                    format.TextDecorations = TextDecorations.Strikethrough;
                    break;
                default:
                    return null;
            }
            return format;
        }

        private static Brush Brush(byte r, byte g, byte b)
        {
            var brush = new SolidColorBrush(Color.FromRgb(r, g, b));
            brush.Freeze();
            return brush;
        }
    }
}
