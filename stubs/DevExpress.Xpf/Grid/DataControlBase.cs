// Stands in for DevExpress.Xpf.Grid.DataControlBase and GridControl (DevExpress 21.2). The control holds the rows
// (ItemsSource), the columns, the selection and the filter; its View (TableView on a WPF DataGrid, or CardView)
// shows them. Row handles are indexes into the rows as shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataControlBase : HostControl, IColumnOwner
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = -2147483647;
        public const int AutoFilterRowHandle = -2147483646;

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(object), typeof(DataControlBase), new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnItemsSourceChanged()));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).OnSelectedItemChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty CurrentColumnProperty = DependencyProperty.Register(
            nameof(CurrentColumn), typeof(ColumnBase), typeof(DataControlBase), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            nameof(SelectionMode), typeof(MultiSelectMode), typeof(DataControlBase), new PropertyMetadata(MultiSelectMode.None, (d, e) => ((DataControlBase)d).ViewCore?.OnOptionsChanged()));

        public static readonly DependencyProperty AutoGenerateColumnsProperty = DependencyProperty.Register(
            nameof(AutoGenerateColumns), typeof(AutoGenerateColumnsMode), typeof(DataControlBase), new PropertyMetadata(AutoGenerateColumnsMode.None));

        public static readonly DependencyProperty FilterStringProperty = DependencyProperty.Register(
            nameof(FilterString), typeof(string), typeof(DataControlBase), new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnFilterStringChanged()));

        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private bool syncingSelection;

        protected DataControlBase()
        {
            selectedItems.CollectionChanged += (s, e) =>
            {
                if (!syncingSelection)
                    ViewCore?.SelectItems(selectedItems);
            };
        }

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>The selected rows (one, or several when SelectionMode allows it).</summary>
        public IList SelectedItems
        {
            get => selectedItems;
            set
            {
                var items = value?.Cast<object>().ToList() ?? new List<object>();
                syncingSelection = true;
                selectedItems.Clear();
                foreach (var item in items)
                    selectedItems.Add(item);
                syncingSelection = false;
                ViewCore?.SelectItems(selectedItems);
            }
        }

        public ColumnBase CurrentColumn
        {
            get => (ColumnBase)GetValue(CurrentColumnProperty);
            set => SetValue(CurrentColumnProperty, value);
        }

        public MultiSelectMode SelectionMode
        {
            get => (MultiSelectMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public AutoGenerateColumnsMode AutoGenerateColumns
        {
            get => (AutoGenerateColumnsMode)GetValue(AutoGenerateColumnsProperty);
            set => SetValue(AutoGenerateColumnsProperty, value);
        }

        /// <summary>
        /// Only stored; GenerateColumns does not read it, unlike DevExpress, where it makes
        /// generated columns pick their editors and settings from the data annotations of the item
        /// type.
        /// </summary>
        public bool EnableSmartColumnsGeneration { get; set; }

        /// <summary>A filter such as "([Balance] &lt;&gt; 0)", in the [Field] criteria syntax.</summary>
        public string FilterString
        {
            get => (string)GetValue(FilterStringProperty);
            set => SetValue(FilterStringProperty, value);
        }

        public CriteriaOperator FilterCriteria
        {
            get => CriteriaOperator.Parse(FilterString);
            set => FilterString = ReferenceEquals(value, null) ? null : value.ToString();
        }

        /// <summary>The rows as the view shows them (sorted and filtered).</summary>
        public IEnumerable VisibleItems => ViewCore?.ShownItems.Cast<object>().ToList() ?? new List<object>();

        public int VisibleRowCount => ViewCore?.ShownItems.Count ?? 0;

        public event GridSelectionChangedEventHandler SelectionChanged;
        public event SelectedItemChangedEventHandler SelectedItemChanged;
        public event RoutedEventHandler FilterChanged;
        public event CustomSummaryEventHandler CustomSummary;

        internal abstract IList<ColumnBase> ColumnsCore { get; }

        internal abstract DataViewBase ViewCore { get; }

        /// <summary>The list the view binds to: a private DataView for tables, the source itself otherwise.</summary>
        internal IEnumerable DataSource { get; private set; }

        public void RefreshData()
        {
            if (dataUpdateLevel > 0)
                return;
            if (DataSource is DataView view)
                ApplyFilter();
            ViewCore?.RefreshRows();
        }

        private int dataUpdateLevel;

        /// <summary>Starts a batch of data changes; the rows are refreshed once, at the matching EndDataUpdate.</summary>
        public void BeginDataUpdate() => dataUpdateLevel++;

        public void EndDataUpdate()
        {
            if (dataUpdateLevel > 0 && --dataUpdateLevel == 0)
                RefreshData();
        }

        public object GetFocusedRow() => ViewCore?.FocusedRow;

        public object GetRow(int rowHandle) => ViewCore?.GetRow(rowHandle);

        /// <summary>
        /// Row handles are positions in the shown rows here, so a handle equals its visible index
        /// and changes whenever sorting or filtering moves the row, unlike DevExpress, where a
        /// handle identifies the data row and group rows get negative handles.
        /// </summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex) =>
            visibleIndex >= 0 && visibleIndex < VisibleRowCount ? visibleIndex : InvalidRowHandle;

        public int[] GetSelectedRowHandles() =>
            selectedItems.Select(i => ViewCore?.ShownItems.IndexOf(i) ?? -1).Where(h => h >= 0).ToArray();

        public object GetCellValue(int rowHandle, string fieldName) => MemberPath.GetValue(GetRow(rowHandle), fieldName);

        public void SetCellValue(int rowHandle, string fieldName, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null)
                return;
            MemberPath.SetValue(row, fieldName, value);
            ViewCore?.OnCellValueSet(row);
        }

        public void UnselectAll() => SelectedItems = null;

        internal void SelectItem(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row != null && !selectedItems.Contains(row))
                selectedItems.Add(row);
        }

        public void GroupBy(string fieldName) => GroupBy(fieldName, true);

        /// <summary>
        /// Grouping here is only a group description on the view's collection view, so no column
        /// records that it is grouped, unlike DevExpress, where GroupBy sets the column's
        /// GroupIndex.
        /// </summary>
        public void GroupBy(string fieldName, bool expand)
        {
            var view = ViewCore?.CollectionView;
            if (view == null || !view.CanGroup)
                return;
            if (!view.GroupDescriptions.OfType<PropertyGroupDescription>().Any(g => g.PropertyName == fieldName))
                view.GroupDescriptions.Add(new PropertyGroupDescription(fieldName));
            ViewCore.OnGroupingChanged(expand);
        }

        internal void ClearGrouping() => ViewCore?.CollectionView?.GroupDescriptions.Clear();

        public void ExpandAllGroups() => ViewCore?.OnGroupingChanged(true);

        public void SortBy(ColumnBase column, ColumnSortOrder sortOrder) => SortBy(column?.FieldName, sortOrder);

        internal void SortBy(string fieldName, ColumnSortOrder sortOrder)
        {
            var view = ViewCore?.CollectionView;
            if (view == null || !view.CanSort || string.IsNullOrEmpty(fieldName))
                return;
            var existing = view.SortDescriptions.Where(s => s.PropertyName == fieldName).ToList();
            foreach (var s in existing)
                view.SortDescriptions.Remove(s);
            if (sortOrder != ColumnSortOrder.None)
                view.SortDescriptions.Add(new SortDescription(fieldName, sortOrder == ColumnSortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending));
            var column = ColumnsCore.FirstOrDefault(c => c.FieldName == fieldName);
            if (column != null)
                column.SortOrder = sortOrder;
        }

        public void ClearSorting()
        {
            ViewCore?.CollectionView?.SortDescriptions.Clear();
            foreach (var column in ColumnsCore)
                column.SortOrder = ColumnSortOrder.None;
        }

        /// <summary>Writes the columns' layout (order, width, visibility, sorting) and the filter as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            // The element names written here are this stub's own, so layouts saved by this stub
            // and by DevExpress, which writes its own serializer XML, can't be read by each other.
            var root = new XElement("GridLayout");
            foreach (var column in ColumnsCore)
                root.Add(new XElement("Column",
                    new XAttribute("FieldName", column.FieldName ?? ""),
                    new XAttribute("Name", column.Name ?? ""),
                    new XAttribute("Visible", column.Visible),
                    new XAttribute("VisibleIndex", ViewCore?.GetVisibleIndex(column) ?? column.VisibleIndex),
                    new XAttribute("Width", double.IsNaN(column.ActualWidth) ? "" : column.ActualWidth.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("SortOrder", column.SortOrder)));
            if (!string.IsNullOrEmpty(FilterString))
                root.Add(new XElement("Filter", FilterString));
            var group = ViewCore?.CollectionView?.GroupDescriptions.OfType<PropertyGroupDescription>().Select(g => g.PropertyName).ToList();
            if (group != null)
                foreach (var field in group)
                    root.Add(new XElement("GroupBy", field));
            new XDocument(root).Save(stream);
        }

        public void SaveLayoutToXml(string path)
        {
            using (var stream = File.Create(path))
                SaveLayoutToStream(stream);
        }

        /// <summary>Applies a layout written by SaveLayoutToStream; a stream in another format changes nothing.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            XElement root;
            try
            {
                root = XDocument.Load(stream).Root;
            }
            catch (System.Xml.XmlException)
            {
                return;
            }
            if (root == null || root.Name.LocalName != "GridLayout")
                return;
            var order = new List<Tuple<ColumnBase, int>>();
            foreach (var element in root.Elements("Column"))
            {
                string field = (string)element.Attribute("FieldName");
                var column = ColumnsCore.FirstOrDefault(c => c.FieldName == field);
                if (column == null)
                    continue;
                column.Visible = (bool?)element.Attribute("Visible") ?? true;
                if (double.TryParse((string)element.Attribute("Width"), NumberStyles.Float, CultureInfo.InvariantCulture, out double width))
                    column.Width = width;
                order.Add(Tuple.Create(column, (int?)element.Attribute("VisibleIndex") ?? -1));
                if (Enum.TryParse((string)element.Attribute("SortOrder"), out ColumnSortOrder sortOrder) && sortOrder != ColumnSortOrder.None)
                    SortBy(column, sortOrder);
            }
            foreach (var pair in order.Where(p => p.Item2 >= 0).OrderBy(p => p.Item2))
                pair.Item1.VisibleIndex = pair.Item2;
            FilterString = (string)root.Element("Filter");
            ClearGrouping();
            foreach (var group in root.Elements("GroupBy"))
                GroupBy(group.Value);
            ViewCore?.RebuildColumns();
        }

        internal void RaiseCustomSummary(CustomSummaryEventArgs e) => CustomSummary?.Invoke(this, e);

        internal bool HasCustomSummaryHandler => CustomSummary != null;

        /// <summary>Called by the view when its selection changed.</summary>
        internal void OnViewSelectionChanged(IList viewSelectedItems, object viewSelectedItem, SelectionChangedAction action, int controllerRow)
        {
            syncingSelection = true;
            selectedItems.Clear();
            foreach (var item in viewSelectedItems)
                selectedItems.Add(item);
            syncingSelection = false;
            SelectedItem = viewSelectedItem;
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs(this, action, controllerRow));
        }

        internal void OnViewCurrentItemChanged(object item, ColumnBase column) => CurrentColumn = column;

        private System.Windows.Controls.DockPanel hostPanel;

        /// <summary>The panel shown: the view, with a detail control docked under it when there is one.</summary>
        internal System.Windows.Controls.DockPanel HostPanel
        {
            get
            {
                if (hostPanel == null)
                {
                    hostPanel = new System.Windows.Controls.DockPanel();
                    HostedChild = hostPanel;
                }
                return hostPanel;
            }
        }

        protected void AttachView(DataViewBase oldView, DataViewBase newView)
        {
            oldView?.Detach();
            if (oldView != null)
                HostPanel.Children.Remove(oldView);
            if (newView != null)
                HostPanel.Children.Add(newView);
            newView?.Attach(this);
        }

        protected void AdoptColumns(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (ColumnBase column in e.OldItems)
                {
                    column.Owner = null;
                    RemoveLogicalChild(column);
                }
            if (e.NewItems != null)
                foreach (ColumnBase column in e.NewItems)
                {
                    column.Owner = this;
                    AddLogicalChild(column);
                }
            ViewCore?.RebuildColumns();
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                var inner = base.LogicalChildren;
                while (inner != null && inner.MoveNext())
                    children.Add(inner.Current);
                children.AddRange(ColumnsCore);
                return children.GetEnumerator();
            }
        }

        void IColumnOwner.OnColumnChanged(ColumnBase column, DependencyProperty property) => ViewCore?.OnColumnChanged(column, property);

        double IColumnOwner.GetActualWidth(ColumnBase column) => ViewCore?.GetActualWidth(column) ?? column.Width;

        internal abstract ColumnBase CreateColumn();

        private void OnItemsSourceChanged()
        {
            object source = ItemsSource;
            if (source is DataSet set)
                source = set.Tables.Count > 0 ? set.Tables[0] : null;
            if (source is DataTable table)
                DataSource = new DataView(table);
            else if (source is DataView view)
                DataSource = new DataView(view.Table, view.RowFilter, view.Sort, view.RowStateFilter);
            else
                DataSource = source as IEnumerable;
            GenerateColumns();
            ApplyFilter();
            ViewCore?.OnDataSourceChanged();
        }

        private void OnFilterStringChanged()
        {
            ApplyFilter();
            ViewCore?.RefreshSummary();
            FilterChanged?.Invoke(this, new RoutedEventArgs(null, this));
        }

        /// <summary>Adds a column for each field of the rows that no column shows yet (unless AutoGenerateColumns is None).</summary>
        private void GenerateColumns()
        {
            if (DataSource == null)
                return;
            PropertyDescriptorCollection properties = ItemProperties(DataSource);
            foreach (var column in ColumnsCore)
            {
                var property = properties?.Find(column.FieldName ?? "", true);
                if (property != null)
                    column.FieldType = property.PropertyType;
            }
            if (AutoGenerateColumns == AutoGenerateColumnsMode.None || properties == null)
                return;
            if (AutoGenerateColumns == AutoGenerateColumnsMode.RemoveOld)
                for (int i = ColumnsCore.Count - 1; i >= 0; i--)
                    ColumnsCore.RemoveAt(i);
            foreach (PropertyDescriptor property in properties)
            {
                if (ColumnsCore.Any(c => string.Equals(c.FieldName, property.Name, StringComparison.Ordinal)))
                    continue;
                var column = CreateColumn();
                column.FieldName = property.Name;
                column.FieldType = property.PropertyType;
                column.ReadOnly = property.IsReadOnly && !(DataSource is DataView);
                ColumnsCore.Add(column);
            }
        }

        /// <summary>The fields of the rows: a table's columns, or the properties of the item type.</summary>
        private static PropertyDescriptorCollection ItemProperties(IEnumerable source)
        {
            if (source is ITypedList typed)
                return typed.GetItemProperties(null);
            var itemType = source.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0]).FirstOrDefault(t => t != typeof(object));
            if (itemType != null)
                return TypeDescriptor.GetProperties(itemType);
            var first = source.Cast<object>().FirstOrDefault();
            return first == null ? null : TypeDescriptor.GetProperties(first);
        }

        /// <summary>Shows only the rows the FilterString selects (a DataView filter for table rows).</summary>
        private void ApplyFilter()
        {
            if (DataSource is DataView view)
            {
                string filter = CriteriaOperator.ToDataViewFilter(FilterString);
                try
                {
                    view.RowFilter = filter ?? "";
                }
                catch (Exception ex) when (ex is EvaluateException || ex is SyntaxErrorException)
                {
                    view.RowFilter = "";
                }
            }
        }

        private void OnSelectedItemChanged(object oldValue, object newValue)
        {
            if (!syncingSelection)
                ViewCore?.SelectItem(newValue);
            var detail = (this as GridControl)?.DetailDescriptor;
            if (detail?.DataControl != null)
                detail.DataControl.ItemsSource = newValue == null ? null : MemberPath.GetValue(newValue, detail.ItemsSourcePath);
            SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(this, oldValue, newValue));
        }
    }

    [ContentProperty("Columns")]
    public class GridControl : DataControlBase
    {
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            nameof(View), typeof(DataViewBase), typeof(GridControl), new PropertyMetadata(null, (d, e) => ((GridControl)d).AttachView((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));

        public GridControl()
        {
            Columns.CollectionChanged += (s, e) => AdoptColumns(e);
            TotalSummary.CollectionChanged += (s, e) => ViewCore?.RefreshSummary();
            View = new TableView();
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public GridSummaryItemCollection TotalSummary { get; } = new GridSummaryItemCollection();

        public DataViewBase View
        {
            get => (DataViewBase)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        /// <summary>A child grid shown under this one for the selected row.</summary>
        public DataControlDetailDescriptor DetailDescriptor
        {
            get => detailDescriptor;
            // One detail grid is docked under the master here and OnSelectedItemChanged refills
            // its ItemsSource from the selected row, unlike DevExpress master-detail, where each
            // master row expands its own detail inside the grid.
            set
            {
                if (detailDescriptor?.DataControl != null)
                    HostPanel.Children.Remove(detailDescriptor.DataControl);
                detailDescriptor = value;
                if (value?.DataControl != null)
                {
                    System.Windows.Controls.DockPanel.SetDock(value.DataControl, System.Windows.Controls.Dock.Bottom);
                    HostPanel.Children.Insert(0, value.DataControl);
                }
            }
        }

        private DataControlDetailDescriptor detailDescriptor;

        internal override IList<ColumnBase> ColumnsCore => new ColumnListAdapter<GridColumn>(Columns);

        internal override DataViewBase ViewCore => View;

        internal override ColumnBase CreateColumn() => new GridColumn();
    }

    /// <summary>Shows a child grid for the focused row, bound to the row's ItemsSourcePath list.</summary>
    [ContentProperty("DataControl")]
    public class DataControlDetailDescriptor : DependencyObject
    {
        public string ItemsSourcePath { get; set; }
        public DataControlBase DataControl { get; set; }
    }

    /// <summary>A typed column collection seen as a list of ColumnBase.</summary>
    internal sealed class ColumnListAdapter<T> : IList<ColumnBase> where T : ColumnBase
    {
        private readonly IList<T> inner;

        public ColumnListAdapter(IList<T> inner)
        {
            this.inner = inner;
        }

        public ColumnBase this[int index] { get => inner[index]; set => inner[index] = (T)value; }
        public int Count => inner.Count;
        public bool IsReadOnly => false;
        public void Add(ColumnBase item) => inner.Add((T)item);
        public void Clear() => inner.Clear();
        public bool Contains(ColumnBase item) => item is T t && inner.Contains(t);
        public void CopyTo(ColumnBase[] array, int arrayIndex) { foreach (var c in inner) array[arrayIndex++] = c; }
        public IEnumerator<ColumnBase> GetEnumerator() => inner.Cast<ColumnBase>().GetEnumerator();
        public int IndexOf(ColumnBase item) => item is T t ? inner.IndexOf(t) : -1;
        public void Insert(int index, ColumnBase item) => inner.Insert(index, (T)item);
        public bool Remove(ColumnBase item) => item is T t && inner.Remove(t);
        public void RemoveAt(int index) => inner.RemoveAt(index);
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
