// Stands in for the DevExpress.Xpf.Grid columns and summary items (DevExpress 21.2). A column names a field of the
// rows, how it is shown (header, width, visibility, order) and edited (EditSettings, CellTemplate).
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public abstract class BaseColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(
            nameof(Visible), typeof(bool), typeof(BaseColumn), new PropertyMetadata(true, (d, e) => ((BaseColumn)d).OnVisibleChanged()));

        public bool Visible
        {
            get => (bool)GetValue(VisibleProperty);
            set => SetValue(VisibleProperty, value);
        }

        internal virtual void OnVisibleChanged()
        {
        }
    }

    public abstract class ColumnBase : BaseColumn
    {
        public static readonly DependencyProperty FieldNameProperty = Register(nameof(FieldName), typeof(string), null);
        public static readonly DependencyProperty HeaderProperty = Register(nameof(Header), typeof(object), null);
        public static readonly DependencyProperty VisibleIndexProperty = Register(nameof(VisibleIndex), typeof(int), -1);
        public static readonly DependencyProperty WidthProperty = Register(nameof(Width), typeof(double), double.NaN);
        public static readonly DependencyProperty ReadOnlyProperty = Register(nameof(ReadOnly), typeof(bool), false);
        public static readonly DependencyProperty AllowEditingProperty = Register(nameof(AllowEditing), typeof(DefaultBoolean), DefaultBoolean.Default);
        public static readonly DependencyProperty AllowSortingProperty = Register(nameof(AllowSorting), typeof(DefaultBoolean), DefaultBoolean.Default);
        public static readonly DependencyProperty FixedWidthProperty = Register(nameof(FixedWidth), typeof(bool), false);
        public static readonly DependencyProperty EditSettingsProperty = Register(nameof(EditSettings), typeof(BaseEditSettings), null);
        public static readonly DependencyProperty CellTemplateProperty = Register(nameof(CellTemplate), typeof(DataTemplate), null);
        public static readonly DependencyProperty HorizontalHeaderContentAlignmentProperty = Register(nameof(HorizontalHeaderContentAlignment), typeof(HorizontalAlignment), HorizontalAlignment.Left);

        private static DependencyProperty Register(string name, Type type, object defaultValue) =>
            DependencyProperty.Register(name, type, typeof(ColumnBase), new PropertyMetadata(defaultValue, (d, e) => ((ColumnBase)d).OnColumnChanged(e.Property)));

        public string FieldName
        {
            get => (string)GetValue(FieldNameProperty);
            set => SetValue(FieldNameProperty, value);
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        /// <summary>The header text shown (the Header, or the field name when there is none).</summary>
        public object HeaderCaption => Header ?? FieldName;

        public int VisibleIndex
        {
            get => (int)GetValue(VisibleIndexProperty);
            set => SetValue(VisibleIndexProperty, value);
        }

        public double Width
        {
            get => (double)GetValue(WidthProperty);
            set => SetValue(WidthProperty, value);
        }

        public double ActualWidth => Owner?.GetActualWidth(this) ?? Width;

        public bool ReadOnly
        {
            get => (bool)GetValue(ReadOnlyProperty);
            set => SetValue(ReadOnlyProperty, value);
        }

        public DefaultBoolean AllowEditing
        {
            get => (DefaultBoolean)GetValue(AllowEditingProperty);
            set => SetValue(AllowEditingProperty, value);
        }

        public DefaultBoolean AllowSorting
        {
            get => (DefaultBoolean)GetValue(AllowSortingProperty);
            set => SetValue(AllowSortingProperty, value);
        }

        public bool FixedWidth
        {
            get => (bool)GetValue(FixedWidthProperty);
            set => SetValue(FixedWidthProperty, value);
        }

        public BaseEditSettings EditSettings
        {
            get => (BaseEditSettings)GetValue(EditSettingsProperty);
            set => SetValue(EditSettingsProperty, value);
        }

        /// <summary>The settings the column edits with: its EditSettings, or plain text settings.</summary>
        public BaseEditSettings ActualEditSettings => EditSettings ?? new TextEditSettings();

        public DataTemplate CellTemplate
        {
            get => (DataTemplate)GetValue(CellTemplateProperty);
            set => SetValue(CellTemplateProperty, value);
        }

        public HorizontalAlignment HorizontalHeaderContentAlignment
        {
            get => (HorizontalAlignment)GetValue(HorizontalHeaderContentAlignmentProperty);
            set => SetValue(HorizontalHeaderContentAlignmentProperty, value);
        }

        public bool ShowInColumnChooser { get; set; } = true;

        public UnboundColumnType UnboundType { get; set; } = UnboundColumnType.Bound;

        /// <summary>The type of the field's values, when the rows tell it.</summary>
        public Type FieldType { get; internal set; } = typeof(object);

        /// <summary>
        /// Internal here and set only through the control's SortBy and ClearSorting, unlike
        /// DevExpress, where SortOrder is a public dependency property and setting it sorts the
        /// grid.
        /// </summary>
        internal ColumnSortOrder SortOrder { get; set; }

        /// <summary>Whether cells of this column can be edited.</summary>
        internal bool IsEditable(bool viewAllowsEditing) =>
            !ReadOnly && (AllowEditing == DefaultBoolean.True || (AllowEditing == DefaultBoolean.Default && viewAllowsEditing));

        internal IColumnOwner Owner { get; set; }

        private void OnColumnChanged(DependencyProperty property) => Owner?.OnColumnChanged(this, property);

        internal override void OnVisibleChanged() => OnColumnChanged(VisibleProperty);

        public override string ToString() => Convert.ToString(HeaderCaption);
    }

    internal interface IColumnOwner
    {
        void OnColumnChanged(ColumnBase column, DependencyProperty property);
        double GetActualWidth(ColumnBase column);
    }

    public class GridColumn : ColumnBase
    {
    }

    public class TreeListColumn : ColumnBase
    {
    }

    public class ColumnCollectionBase<T> : ObservableCollection<T> where T : ColumnBase
    {
        /// <summary>The column of that field name (or x:Name), or null.</summary>
        public T this[string fieldName] =>
            this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.Ordinal))
            ?? this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
            ?? this.FirstOrDefault(c => string.Equals(c.Name, fieldName, StringComparison.Ordinal));
    }

    public class GridColumnCollection : ColumnCollectionBase<GridColumn>
    {
    }

    public class TreeListColumnCollection : ColumnCollectionBase<TreeListColumn>
    {
    }

    public abstract class SummaryItemBase : FrameworkContentElement
    {
        /// <summary>
        /// These are plain properties here, unlike DevExpress, where summary items expose them as
        /// dependency properties that can be bound.
        /// </summary>
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.Sum;
        public string DisplayFormat { get; set; }
    }

    public class GridSummaryItem : SummaryItemBase
    {
    }

    public class TreeListSummaryItem : SummaryItemBase
    {
    }

    public class GridSummaryItemCollection : ObservableCollection<GridSummaryItem>
    {
    }

    public class TreeListSummaryItemCollection : ObservableCollection<TreeListSummaryItem>
    {
    }
}
