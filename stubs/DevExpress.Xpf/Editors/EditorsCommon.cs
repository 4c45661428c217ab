// Stands in for the shared parts of the DevExpress.Xpf.Editors editors (DevExpress 21.2): the EditValueChanged
// event, mask kinds, filter conditions and the member-path lookup the editors use for DisplayMember/ValueMember.
using System;
using System.ComponentModel;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public enum MaskType
    {
        None,
        Simple,
        Regular,
        RegEx,
        Numeric,
        DateTime,
        DateTimeAdvancingCaret,
        TimeSpan,
        DateOnly,
        TimeOnly
    }

    public enum FilterCondition
    {
        Default,
        StartsWith,
        Contains,
        Like,
        Equals
    }

    public enum GlyphKind
    {
        None,
        User,
        Custom,
        Apply,
        Cancel,
        Clear,
        DropDown,
        Edit,
        Left,
        Minus,
        Next,
        Plus,
        Prev,
        Redo,
        Refresh,
        Regular,
        Right,
        Search,
        Undo,
        Up,
        Down,
        First,
        Last
    }

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    /// <summary>The editors' shared EditValue property (each editor adds itself as an owner).</summary>
    public static class BaseEdit
    {
        /// <summary>
        /// BaseEdit is only a static holder of this property here, unlike DevExpress, where
        /// BaseEdit is the editors' base control class that declares EditValue for each editor.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    }

    internal static class MemberPath
    {
        /// <summary>The value of member (a property or a DataRowView column) of item; the item itself when member is empty.</summary>
        public static object GetValue(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member))
                return item;
            if (item is System.Data.DataRowView rowView)
                return rowView.Row.Table.Columns.Contains(member) ? rowView[member] : null;
            if (item is System.Data.DataRow row)
                return row.Table.Columns.Contains(member) ? row[member] : null;
            var property = TypeDescriptor.GetProperties(item).Find(member, true);
            return property?.GetValue(item);
        }

        public static void SetValue(object item, string member, object value)
        {
            if (item == null || string.IsNullOrEmpty(member))
                return;
            if (item is System.Data.DataRowView rowView)
            {
                rowView[member] = value ?? DBNull.Value;
                return;
            }
            var property = TypeDescriptor.GetProperties(item).Find(member, true);
            if (property == null || property.IsReadOnly)
                return;
            if (value != null && value != DBNull.Value && !property.PropertyType.IsInstanceOfType(value))
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                value = Convert.ChangeType(value, type, System.Globalization.CultureInfo.CurrentCulture);
            }
            property.SetValue(item, value == DBNull.Value ? null : value);
        }

        /// <summary>Equality of two edit values, also when one is the other's text (e.g. 5 and "5").</summary>
        public static bool ValuesEqual(object a, object b)
        {
            if (a == DBNull.Value) a = null;
            if (b == DBNull.Value) b = null;
            if (Equals(a, b))
                return true;
            if (a == null || b == null)
                return false;
            return string.Equals(Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture),
                Convert.ToString(b, System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal);
        }
    }
}
