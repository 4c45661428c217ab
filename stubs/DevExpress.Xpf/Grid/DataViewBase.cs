// Stands in for the DevExpress.Xpf.Grid views (DevExpress 21.2): DataViewBase and GridViewBase show a data
// control's rows in a WPF Selector (a DataGrid for TableView, a ListBox of cards for CardView) and map its
// selection, focus, row handles, summaries and menus onto the data control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Attach creates the row presenter once, adds it to a dock panel below the header and above
    /// the summary strip, then rebuilds columns and binds the data control's data source. Detach
    /// only clears the presenter's items source. Selection and current-item changes in the
    /// presenter are passed back to the data control through OnViewSelectionChanged and
    /// OnViewCurrentItemChanged. Apart from the new-item handle, a row handle is simply an index
    /// into the presenter's shown items. Total summaries are recomputed from the shown rows when
    /// rows are refreshed, a cell value is set, the data source changes or ShowTotalSummary
    /// changes.
    /// </summary>
    public abstract class DataViewBase : HostControl
    {
        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register(
            nameof(AllowEditing), typeof(bool), typeof(DataViewBase), new PropertyMetadata(true, (d, e) => ((DataViewBase)d).OnOptionsChanged()));

        public static readonly DependencyProperty ShowTotalSummaryProperty = DependencyProperty.Register(
            nameof(ShowTotalSummary), typeof(bool), typeof(DataViewBase), new PropertyMetadata(false, (d, e) => ((DataViewBase)d).RefreshSummary()));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(DataViewBase), new PropertyMetadata(null, (d, e) => ((DataViewBase)d).header.Content = e.NewValue));

        private readonly DockPanel root = new DockPanel();
        private readonly ContentControl header = new ContentControl { Focusable = false, Margin = new Thickness(2) };
        private readonly WrapPanel summaryPanel = new WrapPanel { Margin = new Thickness(2) };

        protected DataViewBase()
        {
            DockPanel.SetDock(header, Dock.Top);
            root.Children.Add(header);
            DockPanel.SetDock(summaryPanel, Dock.Bottom);
            root.Children.Add(summaryPanel);
            HostedChild = root;
            FormatConditions.CollectionChanged += (s, e) =>
            {
                RebuildColumns();
                RefreshRows();
            };
            RowCellMenuCustomizations.CollectionChanged += (s, e) => UpdateContextMenu();
        }

        internal DataControlBase DataControl { get; private set; }

        /// <summary>A caption shown above the rows.</summary>
        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public bool AllowEditing
        {
            get => (bool)GetValue(AllowEditingProperty);
            set => SetValue(AllowEditingProperty, value);
        }

        public bool ShowTotalSummary
        {
            get => (bool)GetValue(ShowTotalSummaryProperty);
            set => SetValue(ShowTotalSummaryProperty, value);
        }

        public FormatConditionCollection FormatConditions { get; } = new FormatConditionCollection();

        public BarItemCollection RowCellMenuCustomizations { get; } = new BarItemCollection();

        public BarItemCollection ColumnMenuCustomizations { get; } = new BarItemCollection();

        public object FocusedRow
        {
            get => ItemToRow(Presenter?.Items.CurrentItem ?? Presenter?.SelectedItem);
            set
            {
                if (Presenter == null)
                    return;
                var item = RowToItem(value);
                Presenter.SelectedItem = item;
                Presenter.Items.MoveCurrentTo(item);
            }
        }

        public int FocusedRowHandle
        {
            get
            {
                var row = FocusedRow;
                return row == null ? DataControlBase.InvalidRowHandle : ShownItems.IndexOf(row);
            }
            set => FocusedRow = GetRow(value);
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        /// <summary>The WPF selector that shows the rows.</summary>
        protected Selector Presenter { get; private set; }

        /// <summary>The rows as shown (row handle = index).</summary>
        internal virtual IList ShownItems => (IList)Presenter?.Items ?? new object[0];

        /// <summary>The data row a presenter item stands for (the item itself, or a tree node's content).</summary>
        internal virtual object ItemToRow(object item) => item == System.Windows.Data.CollectionView.NewItemPlaceholder ? null : item;

        internal virtual object RowToItem(object row) => row;

        /// <summary>The binding path of a field from a presenter item.</summary>
        internal virtual string FieldPath(string fieldName) => PlainPath(fieldName);

        /// <summary>A field name as a binding path: as it is when it is a plain name, else as an indexer (table columns).</summary>
        internal static string PlainPath(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
                return ".";
            foreach (char c in fieldName)
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
                    return "[" + fieldName + "]";
            return fieldName;
        }

        internal ICollectionView CollectionView => Presenter?.Items;

        internal IList<ColumnBase> Columns => DataControl?.ColumnsCore ?? new List<ColumnBase>();

        /// <summary>Builds the selector that shows the rows.</summary>
        protected abstract Selector CreatePresenter();

        public object GetRow(int rowHandle)
        {
            if (rowHandle == DataControlBase.NewItemRowHandle)
                return NewItem;
            var items = ShownItems;
            return rowHandle >= 0 && rowHandle < items.Count && items[rowHandle] != System.Windows.Data.CollectionView.NewItemPlaceholder ? items[rowHandle] : null;
        }

        internal int GetRowHandle(object row) => row == null ? DataControlBase.InvalidRowHandle : ShownItems.IndexOf(row);

        public bool IsRowSelected(int rowHandle)
        {
            var row = GetRow(rowHandle);
            return row != null && DataControl != null && DataControl.SelectedItems.Contains(row);
        }

        public void SelectRow(int rowHandle) => DataControl?.SelectItem(rowHandle);

        public void ClearSelection() => DataControl?.UnselectAll();

        public void BeginSelection()
        {
        }

        public void EndSelection()
        {
        }

        /// <summary>The row being added (between InitNewRow and its commit).</summary>
        internal object NewItem { get; set; }

        internal void Attach(DataControlBase control)
        {
            DataControl = control;
            if (Presenter == null)
            {
                Presenter = CreatePresenter();
                root.Children.Add(Presenter);
                Presenter.SelectionChanged += OnPresenterSelectionChanged;
                Presenter.Items.CurrentChanged += (s, e) => OnCurrentChanged();
            }
            OnOptionsChanged();
            RebuildColumns();
            OnDataSourceChanged();
        }

        internal void Detach()
        {
            DataControl = null;
            if (Presenter != null)
                Presenter.ItemsSource = null;
        }

        internal virtual void OnDataSourceChanged()
        {
            if (Presenter == null)
                return;
            Presenter.ItemsSource = DataControl?.DataSource;
            RefreshSummary();
            UpdateContextMenu();
        }

        internal virtual void OnOptionsChanged()
        {
        }

        internal abstract void RebuildColumns();

        internal virtual void OnColumnChanged(ColumnBase column, DependencyProperty property) => RebuildColumns();

        internal virtual double GetActualWidth(ColumnBase column) => column.Width;

        internal virtual int GetVisibleIndex(ColumnBase column) => VisibleColumnsCore.IndexOf(column);

        internal virtual void OnGroupingChanged(bool expand)
        {
        }

        internal IList<ColumnBase> VisibleColumnsCore =>
            Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList();

        internal virtual void RefreshRows()
        {
            if (Presenter == null)
                return;
            Presenter.Items.Refresh();
            RefreshSummary();
        }

        internal void OnCellValueSet(object row)
        {
            RefreshSummary();
        }

        internal virtual void SelectItems(IList items)
        {
            if (Presenter is MultiSelector multi)
            {
                if (!multi.SelectedItems.Cast<object>().SequenceEqual(items.Cast<object>()))
                {
                    multi.SelectedItems.Clear();
                    foreach (var row in items)
                        if (ShownItems.Contains(row))
                            multi.SelectedItems.Add(RowToItem(row));
                }
            }
            else if (Presenter is ListBox list && list.SelectionMode != SelectionMode.Single)
            {
                list.SelectedItems.Clear();
                foreach (var row in items)
                    list.SelectedItems.Add(RowToItem(row));
            }
            else if (Presenter != null)
                Presenter.SelectedItem = items.Count > 0 ? RowToItem(items[0]) : null;
        }

        internal void SelectItem(object row)
        {
            var item = RowToItem(row);
            if (Presenter != null && !Equals(Presenter.SelectedItem, item))
            {
                Presenter.SelectedItem = item;
                if (item != null)
                    Presenter.Items.MoveCurrentTo(item);
            }
        }

        /// <summary>Shows the total summary line (ShowTotalSummary) computed from the shown rows.</summary>
        internal void RefreshSummary()
        {
            summaryPanel.Children.Clear();
            if (!ShowTotalSummary || DataControl == null || Presenter == null)
                return;
            foreach (SummaryItemBase item in SummaryItems)
            {
                object total = CalculateSummary(item);
                string text;
                try
                {
                    text = string.Format(CultureInfo.CurrentCulture, string.IsNullOrEmpty(item.DisplayFormat) ? (item.FieldName + ": {0}") : item.DisplayFormat, total);
                }
                catch (FormatException)
                {
                    text = Convert.ToString(total, CultureInfo.CurrentCulture);
                }
                summaryPanel.Children.Add(new TextBlock { Text = text, Margin = new Thickness(4, 0, 12, 0) });
            }
        }

        internal virtual IEnumerable<SummaryItemBase> SummaryItems =>
            (DataControl as GridControl)?.TotalSummary ?? Enumerable.Empty<SummaryItemBase>();

        /// <summary>Sum/Count/Min/Max/Average over the shown rows, or the handler's result for a Custom summary.</summary>
        protected virtual object CalculateSummary(SummaryItemBase item)
        {
            var rows = ShownItems.Cast<object>().Where(r => r != null && r != System.Windows.Data.CollectionView.NewItemPlaceholder).ToList();
            if (item.SummaryType == SummaryItemType.Custom)
            {
                object total = null;
                var start = new CustomSummaryEventArgs(CustomSummaryProcess.Start, item, null, DataControlBase.InvalidRowHandle, null, total);
                DataControl.RaiseCustomSummary(start);
                total = start.TotalValue;
                for (int i = 0; i < rows.Count; i++)
                {
                    var calculate = new CustomSummaryEventArgs(CustomSummaryProcess.Calculate, item, rows[i], i, MemberPath.GetValue(rows[i], item.FieldName), total);
                    DataControl.RaiseCustomSummary(calculate);
                    total = calculate.TotalValue;
                }
                var finalize = new CustomSummaryEventArgs(CustomSummaryProcess.Finalize, item, null, DataControlBase.InvalidRowHandle, null, total);
                DataControl.RaiseCustomSummary(finalize);
                return finalize.TotalValue;
            }
            var values = rows.Select(r => MemberPath.GetValue(r, item.FieldName)).Where(v => v != null && v != DBNull.Value).ToList();
            if (item.SummaryType == SummaryItemType.Count)
                return rows.Count;
            var numbers = values.Select(v => decimal.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal d) ? (decimal?)d : null)
                .Where(d => d.HasValue).Select(d => d.Value).ToList();
            switch (item.SummaryType)
            {
                case SummaryItemType.Sum: return numbers.Sum();
                case SummaryItemType.Min: return numbers.Count == 0 ? (object)null : numbers.Min();
                case SummaryItemType.Max: return numbers.Count == 0 ? (object)null : numbers.Max();
                case SummaryItemType.Average: return numbers.Count == 0 ? (object)null : numbers.Average();
                default: return null;
            }
        }

        /// <summary>The rows' context menu from RowCellMenuCustomizations.</summary>
        protected virtual void UpdateContextMenu()
        {
            if (Presenter != null)
                Presenter.ContextMenu = BarItemHost.CreateContextMenu(RowCellMenuCustomizations);
        }

        /// <summary>The row under a visual element (e.g. the source of a mouse event).</summary>
        protected object RowFromElement(DependencyObject element)
        {
            if (Presenter == null || element == null)
                return null;
            var container = ItemsControl.ContainerFromElement(Presenter, element);
            if (container == null)
                return null;
            var item = Presenter.ItemContainerGenerator.ItemFromContainer(container);
            return item == DependencyProperty.UnsetValue ? null : ItemToRow(item);
        }

        protected virtual void OnPresenterSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != Presenter || DataControl == null)
                return;
            IList selected = Presenter is MultiSelector multi ? multi.SelectedItems
                : Presenter is ListBox list ? list.SelectedItems
                : (IList)(Presenter.SelectedItem == null ? new object[0] : new[] { Presenter.SelectedItem });
            var action = e.AddedItems.Count > 0 && e.RemovedItems.Count > 0 ? SelectionChangedAction.Replace
                : e.AddedItems.Count > 0 ? SelectionChangedAction.Add
                : selected.Count == 0 ? SelectionChangedAction.Clear : SelectionChangedAction.Remove;
            object changed = e.AddedItems.Count > 0 ? e.AddedItems[0] : e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null;
            DataControl.OnViewSelectionChanged(selected.Cast<object>().Select(ItemToRow).Where(i => i != null).ToList(),
                ItemToRow(Presenter.SelectedItem), action, GetRowHandle(ItemToRow(changed)));
        }

        private object lastFocusedRow;

        protected void OnCurrentChanged()
        {
            var row = FocusedRow;
            if (Equals(row, lastFocusedRow))
                return;
            var old = lastFocusedRow;
            lastFocusedRow = row;
            DataControl?.OnViewCurrentItemChanged(row, CurrentColumnCore);
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(this, old, row));
        }

        protected virtual ColumnBase CurrentColumnCore => null;

        /// <summary>The text a cell shows: the value formatted by the column's display format or mask.</summary>
        internal static string CellText(ColumnBase column, object row) => ValueText(column, MemberPath.GetValue(row, column.FieldName));

        /// <summary>A cell value formatted by the column's display format or mask (combo-box values by their display member).</summary>
        internal static string ValueText(ColumnBase column, object value)
        {
            if (string.IsNullOrEmpty(column.FieldName))
                return "";
            if (value == null || value == DBNull.Value)
                return "";
            var settings = column.EditSettings;
            if (settings is Editors.Settings.ComboBoxEditSettings combo)
                value = LookupConverter.Lookup(combo, value);
            string format = settings?.DisplayFormat;
            if (string.IsNullOrEmpty(format) && settings is Editors.Settings.TextEditSettings text && text.MaskUseAsDisplayFormat && !string.IsNullOrEmpty(text.Mask))
                format = "{0:" + text.Mask + "}";
            try
            {
                return string.IsNullOrEmpty(format) ? Convert.ToString(value, CultureInfo.CurrentCulture) : string.Format(CultureInfo.CurrentCulture, format, value);
            }
            catch (FormatException)
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>Shows the display member of the combo-box item whose value member equals the cell value.</summary>
    internal sealed class LookupConverter : IValueConverter
    {
        private readonly Editors.Settings.ComboBoxEditSettings settings;

        public LookupConverter(Editors.Settings.ComboBoxEditSettings settings)
        {
            this.settings = settings;
        }

        public static object Lookup(Editors.Settings.ComboBoxEditSettings settings, object value)
        {
            if (settings.ItemsSource is IEnumerable items)
            {
                if (items is System.Data.DataTable table)
                    items = table.DefaultView;
                foreach (var item in items)
                    if (MemberPath.ValuesEqual(MemberPath.GetValue(item, settings.ValueMember), value))
                        return MemberPath.GetValue(item, settings.DisplayMember);
            }
            return value;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Lookup(settings, value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    public abstract class GridViewBase : DataViewBase
    {
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register(
            nameof(ShowGroupPanel), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));

        public GridControl Grid => DataControl as GridControl;

        public bool ShowGroupPanel
        {
            get => (bool)GetValue(ShowGroupPanelProperty);
            set => SetValue(ShowGroupPanelProperty, value);
        }

        public event RowDoubleClickEventHandler RowDoubleClick;

        protected void RaiseRowDoubleClick(object row, ColumnBase column, MouseButton button)
        {
            int handle = GetRowHandle(row);
            RowDoubleClick?.Invoke(this, new RowDoubleClickEventArgs(this, new TableViewHitInfo(handle, column, row != null), button));
        }

        /// <summary>Shows the shown rows and visible columns in a print preview window.</summary>
        public void ShowPrintPreviewDialog(Window owner)
        {
            var columns = VisibleColumnsCore;
            var rows = ShownItems.Cast<object>().Where(r => r != System.Windows.Data.CollectionView.NewItemPlaceholder)
                .Select(r => (IList<string>)columns.Select(c => CellText(c, r)).ToList()).ToList();
            Printing.PrintPreview.ShowTable(owner, Convert.ToString(owner?.Title), columns.Select(c => Convert.ToString(c.HeaderCaption)).ToList(), rows);
        }

        /// <summary>
        /// In this stub ShowPrintPreview does the same as ShowPrintPreviewDialog. In DevExpress,
        /// ShowPrintPreview opens a non-modal preview, and ShowPrintPreviewDialog opens a modal
        /// one.
        /// </summary>
        public void ShowPrintPreview(Window owner) => ShowPrintPreviewDialog(owner);
    }
}
