// Stands in for DevExpress.Xpf.Grid.TreeListControl, TreeListView and TreeListNode (DevExpress 21.2). The rows are
// arranged as a tree by KeyFieldName/ParentFieldName and shown as a table whose first column carries the
// indentation, the expand button, the node check box and image; a row can be dragged onto another to re-parent it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Xpf.Grid
{
    public enum TreeListViewHitTest
    {
        None,
        DataArea,
        Row,
        RowCell,
        ColumnHeader,
        ExpandButton,
        CheckBox
    }

    public class TreeListNodeCollection : ObservableCollection<TreeListNode>
    {
    }

    public class TreeListNode : System.ComponentModel.INotifyPropertyChanged
    {
        private bool isExpanded;
        private bool? isChecked = false;

        public TreeListNode()
        {
        }

        public TreeListNode(object content)
        {
            Content = content;
        }

        public object Content { get; set; }
        internal TreeListNode ParentNode { get; set; }
        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();
        public bool HasChildren => Nodes.Count > 0;
        public int ActualLevel => ParentNode == null ? 0 : ParentNode.ActualLevel + 1;
        public int Level => ActualLevel;
        public int RowHandle { get; internal set; } = DataControlBase.InvalidRowHandle;

        /// <summary>The node's index among the shown nodes (-1 when it is inside a collapsed node).</summary>
        public int VisibleIndex => RowHandle < 0 ? -1 : RowHandle;

        /// <summary>The parent node (null for a root).</summary>
        public TreeListNode VisibleParent => ParentNode;
        public ImageSource Image { get; set; }

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                if (isExpanded == value)
                    return;
                isExpanded = value;
                Changed(nameof(IsExpanded));
                ExpandedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool? IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                Changed(nameof(IsChecked));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        internal event EventHandler ExpandedChanged;

        internal void ExpandAll()
        {
            IsExpanded = true;
            foreach (var node in Nodes)
                node.ExpandAll();
        }

        internal void CollapseAll()
        {
            IsExpanded = false;
            foreach (var node in Nodes)
                node.CollapseAll();
        }

        private void Changed(string name) => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
    }

    [ContentProperty("Columns")]
    public class TreeListControl : DataControlBase
    {
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            nameof(View), typeof(TreeListView), typeof(TreeListControl), new PropertyMetadata(null, (d, e) => ((TreeListControl)d).AttachView((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));

        public TreeListControl()
        {
            Columns.CollectionChanged += (s, e) => AdoptColumns(e);
            TotalSummary.CollectionChanged += (s, e) => ViewCore?.RefreshSummary();
            View = new TreeListView();
        }

        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();

        public TreeListSummaryItemCollection TotalSummary { get; } = new TreeListSummaryItemCollection();

        public TreeListView View
        {
            get => (TreeListView)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        /// <summary>The nodes of the selected rows.</summary>
        public TreeListNode[] GetSelectedNodes() =>
            SelectedItems.Cast<object>().Select(r => View?.GetNodeByContent(r)).Where(n => n != null).ToArray();

        internal override IList<ColumnBase> ColumnsCore => new ColumnListAdapter<TreeListColumn>(Columns);

        internal override DataViewBase ViewCore => View;

        internal override ColumnBase CreateColumn() => new TreeListColumn();
    }

    public class TreeListView : TableView
    {
        public static readonly DependencyProperty KeyFieldNameProperty = TreeOption(nameof(KeyFieldName), typeof(string), null);
        public static readonly DependencyProperty ParentFieldNameProperty = TreeOption(nameof(ParentFieldName), typeof(string), null);
        public static readonly DependencyProperty ShowCheckboxesProperty = TreeOption(nameof(ShowCheckboxes), typeof(bool), false);
        public static readonly DependencyProperty ShowNodeImagesProperty = TreeOption(nameof(ShowNodeImages), typeof(bool), false);
        public static readonly DependencyProperty ImageFieldNameProperty = TreeOption(nameof(ImageFieldName), typeof(string), null);
        public static readonly DependencyProperty NodeImageSizeProperty = TreeOption(nameof(NodeImageSize), typeof(Size), new Size(16, 16));

        private static DependencyProperty TreeOption(string name, Type type, object defaultValue) =>
            DependencyProperty.Register(name, type, typeof(TreeListView), new PropertyMetadata(defaultValue, (d, e) => ((TreeListView)d).OnDataSourceChanged()));

        private readonly ObservableCollection<TreeListNode> shownNodes = new ObservableCollection<TreeListNode>();
        private readonly List<TreeListNode> allNodes = new List<TreeListNode>();
        private Point dragStart;
        private TreeListNode dragNode;

        public TreeListView()
        {
            AllowEditing = true;
        }

        public string KeyFieldName
        {
            get => (string)GetValue(KeyFieldNameProperty);
            set => SetValue(KeyFieldNameProperty, value);
        }

        public string ParentFieldName
        {
            get => (string)GetValue(ParentFieldNameProperty);
            set => SetValue(ParentFieldNameProperty, value);
        }

        public bool ShowCheckboxes
        {
            get => (bool)GetValue(ShowCheckboxesProperty);
            set => SetValue(ShowCheckboxesProperty, value);
        }

        public bool ShowNodeImages
        {
            get => (bool)GetValue(ShowNodeImagesProperty);
            set => SetValue(ShowNodeImagesProperty, value);
        }

        public string ImageFieldName
        {
            get => (string)GetValue(ImageFieldNameProperty);
            set => SetValue(ImageFieldNameProperty, value);
        }

        public Size NodeImageSize
        {
            get => (Size)GetValue(NodeImageSizeProperty);
            set => SetValue(NodeImageSizeProperty, value);
        }

        public bool AllowDragDrop { get; set; }

        /// <summary>The root nodes.</summary>
        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();

        internal TreeListControl DataControlTree => DataControl as TreeListControl;

        public new event TreeListCellValueChangedEventHandler CellValueChanged;
        public event TreeListCellValidationEventHandler ValidateCell;
        public event TreeListCustomSummaryEventHandler CustomSummary;
        public event DragRecordOverEventHandler DragRecordOver;

        public TreeListNode GetNodeByRowHandle(int rowHandle) =>
            rowHandle >= 0 && rowHandle < shownNodes.Count ? shownNodes[rowHandle] : null;

        public int GetNodeVisibleIndex(TreeListNode node) => node == null ? -1 : shownNodes.IndexOf(node);

        internal TreeListNode GetNodeByContent(object content) => allNodes.FirstOrDefault(n => Equals(n.Content, content));

        public void ExpandNode(int rowHandle)
        {
            var node = GetNodeByRowHandle(rowHandle);
            if (node != null)
                node.IsExpanded = true;
        }

        public void ExpandAllNodes()
        {
            foreach (var node in Nodes)
                node.ExpandAll();
        }

        public void CollapseAllNodes()
        {
            foreach (var node in Nodes)
                node.CollapseAll();
        }

        public new TreeListViewHitInfo CalcHitInfo(DependencyObject element)
        {
            var row = RowFromElement(element);
            var node = GetNodeByContent(row);
            var cell = FindAncestor<DataGridCell>(element);
            var baseInfo = base.CalcHitInfo(element);
            var info = new TreeListViewHitInfo(node, GetNodeVisibleIndex(node), baseInfo.Column);
            // The ExpandButton and CheckBox values are never returned here, so a click on the
            // expand button or the node check box is reported as RowCell, unlike DevExpress, which
            // reports those parts of a row by their own hit-test values.
            info.HitTest = baseInfo.InColumnHeader ? TreeListViewHitTest.ColumnHeader
                : node == null ? (element == null ? TreeListViewHitTest.None : TreeListViewHitTest.DataArea)
                : cell != null ? TreeListViewHitTest.RowCell : TreeListViewHitTest.Row;
            return info;
        }

        internal override IList ShownItems => shownNodes.Select(n => n.Content).ToList();

        internal override object ItemToRow(object item) => (item as TreeListNode)?.Content;

        internal override object RowToItem(object row) => GetNodeByContent(row);

        internal override string FieldPath(string fieldName) => "Content." + PlainPath(fieldName);

        internal override IEnumerable<SummaryItemBase> SummaryItems =>
            DataControlTree?.TotalSummary ?? Enumerable.Empty<SummaryItemBase>();

        protected override Selector CreatePresenter()
        {
            var presenter = (DataGrid)base.CreatePresenter();
            // Column headers never sort in this stub, unlike DevExpress, where clicking a header
            // sorts the nodes within each level by that column.
            presenter.CanUserSortColumns = false;
            presenter.PreviewMouseLeftButtonDown += (s, e) =>
            {
                dragStart = e.GetPosition(presenter);
                dragNode = AllowDragDrop ? GetNodeByContent(RowFromElement(e.OriginalSource as DependencyObject)) : null;
            };
            presenter.PreviewMouseMove += OnDragMouseMove;
            presenter.DragOver += OnDragOver;
            presenter.Drop += OnDrop;
            presenter.AllowDrop = true;
            return presenter;
        }

        internal override void OnDataSourceChanged()
        {
            if (Presenter == null)
                return;
            BuildNodes();
            Presenter.ItemsSource = shownNodes;
            RefreshSummary();
            UpdateContextMenu();
        }

        internal override void RefreshRows()
        {
            var expanded = new HashSet<object>(allNodes.Where(n => n.IsExpanded).Select(n => n.Content));
            var checkedRows = new HashSet<object>(allNodes.Where(n => n.IsChecked == true).Select(n => n.Content));
            BuildNodes();
            foreach (var node in allNodes)
            {
                if (expanded.Contains(node.Content))
                    node.IsExpanded = true;
                if (checkedRows.Contains(node.Content))
                    node.IsChecked = true;
            }
            UpdateShownNodes();
            RefreshSummary();
        }

        internal override bool ValidateCellValue(object row, ColumnBase column, object value, out string error)
        {
            error = null;
            var args = new TreeListCellValidationEventArgs(this, GetNodeByContent(row), column, value);
            ValidateCell?.Invoke(this, args);
            if (!args.IsValid)
                error = Convert.ToString(args.ErrorContent, CultureInfo.CurrentCulture);
            return args.IsValid;
        }

        internal override void RaiseCellValueChanged(int rowHandle, object row, ColumnBase column, object value, object oldValue)
        {
            CellValueChanged?.Invoke(this, new TreeListCellValueChangedEventArgs(this, GetNodeByContent(row), column, value, oldValue));
        }

        protected override object CalculateSummary(SummaryItemBase item)
        {
            if (item.SummaryType != SummaryItemType.Custom || !(item is TreeListSummaryItem treeItem))
                return base.CalculateSummary(item);
            var start = new TreeListCustomSummaryEventArgs(null, treeItem, CustomSummaryProcess.Start, null, null);
            CustomSummary?.Invoke(this, start);
            object total = start.TotalValue;
            foreach (var node in allNodes)
            {
                var calculate = new TreeListCustomSummaryEventArgs(node, treeItem, CustomSummaryProcess.Calculate, MemberPath.GetValue(node.Content, item.FieldName), total);
                CustomSummary?.Invoke(this, calculate);
                total = calculate.TotalValue;
            }
            var finalize = new TreeListCustomSummaryEventArgs(null, treeItem, CustomSummaryProcess.Finalize, null, total);
            CustomSummary?.Invoke(this, finalize);
            return finalize.TotalValue;
        }

        internal override void RebuildColumns()
        {
            base.RebuildColumns();
            var first = Presenter is DataGrid grid ? grid.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.SortMemberPath != null) : null;
            if (first != null)
                first.CellTemplate = TreeCellTemplate(first.CellTemplate);
        }

        /// <summary>Arranges the rows into nodes by KeyFieldName/ParentFieldName (roots: no parent among the rows).</summary>
        private void BuildNodes()
        {
            foreach (var node in allNodes)
                node.ExpandedChanged -= OnNodeExpandedChanged;
            allNodes.Clear();
            Nodes.Clear();
            var rows = DataControl?.DataSource?.Cast<object>().ToList() ?? new List<object>();
            var byKey = new Dictionary<string, TreeListNode>();
            foreach (var row in rows)
            {
                var node = new TreeListNode(row);
                if (ShowNodeImages && !string.IsNullOrEmpty(ImageFieldName))
                    node.Image = ToImage(MemberPath.GetValue(row, ImageFieldName));
                node.ExpandedChanged += OnNodeExpandedChanged;
                allNodes.Add(node);
                string key = KeyText(MemberPath.GetValue(row, KeyFieldName));
                if (key != null && !byKey.ContainsKey(key))
                    byKey[key] = node;
            }
            foreach (var node in allNodes)
            {
                string parentKey = KeyText(MemberPath.GetValue(node.Content, ParentFieldName));
                if (!string.IsNullOrEmpty(ParentFieldName) && parentKey != null && byKey.TryGetValue(parentKey, out TreeListNode parent) && parent != node)
                {
                    node.ParentNode = parent;
                    parent.Nodes.Add(node);
                }
                else
                    Nodes.Add(node);
            }
            UpdateShownNodes();
        }

        private static string KeyText(object value) =>
            value == null || value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture);

        private static ImageSource ToImage(object value)
        {
            if (value is ImageSource source)
                return source;
            if (value is byte[] bytes && bytes.Length > 0)
            {
                var bitmap = new System.Windows.Media.Imaging.BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmap.StreamSource = new System.IO.MemoryStream(bytes);
                bitmap.EndInit();
                return bitmap;
            }
            if (value is string path && !string.IsNullOrEmpty(path))
            {
                try
                {
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
                }
                catch (Exception ex) when (ex is UriFormatException || ex is System.IO.IOException || ex is NotSupportedException)
                {
                    return null;
                }
            }
            return null;
        }

        private void OnNodeExpandedChanged(object sender, EventArgs e) => UpdateShownNodes();

        /// <summary>The nodes shown: the roots, and the children of expanded nodes, depth first.</summary>
        private void UpdateShownNodes()
        {
            var selected = DataControl?.SelectedItem;
            var list = new List<TreeListNode>();
            void Add(TreeListNode node)
            {
                node.RowHandle = list.Count;
                list.Add(node);
                if (node.IsExpanded)
                    foreach (var child in node.Nodes)
                        Add(child);
            }
            foreach (var node in Nodes)
                Add(node);
            foreach (var node in allNodes.Except(list))
                node.RowHandle = DataControlBase.InvalidRowHandle;
            shownNodes.Clear();
            foreach (var node in list)
                shownNodes.Add(node);
            if (selected != null)
                SelectItem(selected);
        }

        private DataTemplate TreeCellTemplate(DataTemplate inner)
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var indent = new FrameworkElementFactory(typeof(FrameworkElement));
            indent.SetBinding(WidthProperty, new Binding(nameof(TreeListNode.ActualLevel)) { Converter = new IndentConverter() });
            panel.AppendChild(indent);
            var expander = new FrameworkElementFactory(typeof(ToggleButton));
            expander.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(TreeListNode.IsExpanded)) { Mode = BindingMode.TwoWay });
            expander.SetBinding(VisibilityProperty, new Binding(nameof(TreeListNode.HasChildren)) { Converter = new BooleanToVisibilityConverter() });
            // The button always shows the same "+" text whether the node is expanded or not,
            // unlike DevExpress, whose expand button glyph changes with the node's state.
            expander.SetValue(ContentControl.ContentProperty, "+");
            expander.SetValue(WidthProperty, 16.0);
            expander.SetValue(FocusableProperty, false);
            panel.AppendChild(expander);
            if (ShowCheckboxes)
            {
                var check = new FrameworkElementFactory(typeof(CheckBox));
                check.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(TreeListNode.IsChecked)) { Mode = BindingMode.TwoWay });
                check.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
                check.SetValue(MarginProperty, new Thickness(2, 0, 2, 0));
                panel.AppendChild(check);
            }
            if (ShowNodeImages)
            {
                var image = new FrameworkElementFactory(typeof(Image));
                image.SetBinding(Image.SourceProperty, new Binding(nameof(TreeListNode.Image)));
                image.SetValue(WidthProperty, NodeImageSize.Width);
                image.SetValue(HeightProperty, NodeImageSize.Height);
                panel.AppendChild(image);
            }
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            content.SetValue(ContentPresenter.ContentTemplateProperty, inner);
            panel.AppendChild(content);
            return new DataTemplate { VisualTree = panel };
        }

        private void OnDragMouseMove(object sender, MouseEventArgs e)
        {
            if (dragNode == null || e.LeftButton != MouseButtonState.Pressed || !(sender is DataGrid grid))
                return;
            var delta = e.GetPosition(grid) - dragStart;
            if (Math.Abs(delta.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(delta.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            var node = dragNode;
            dragNode = null;
            DragDrop.DoDragDrop(grid, new DataObject(typeof(TreeListNode), node), DragDropEffects.Move);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            var dragged = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            if (dragged == null)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }
            var target = GetNodeByContent(RowFromElement(e.OriginalSource as DependencyObject));
            // The drop position is always Inside in this stub, unlike DevExpress, which also
            // reports Before or After when the pointer is near a row's edge.
            var args = new DragRecordOverEventArgs(this, e.Data, GetNodeVisibleIndex(target), target?.Content, DropPosition.Inside);
            DragRecordOver?.Invoke(this, args);
            e.Effects = IsDescendant(target, dragged) ? DragDropEffects.None : args.Effects;
            e.Handled = true;
        }

        /// <summary>Re-parents the dragged row under the row it is dropped on (or makes it a root).</summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            var dragged = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            if (dragged == null)
                return;
            OnDragOver(sender, e);
            if (e.Effects == DragDropEffects.None || string.IsNullOrEmpty(ParentFieldName))
                return;
            var target = GetNodeByContent(RowFromElement(e.OriginalSource as DependencyObject));
            object parentKey = target == null ? null : MemberPath.GetValue(target.Content, KeyFieldName);
            MemberPath.SetValue(dragged.Content, ParentFieldName, parentKey);
            if (target != null)
                target.IsExpanded = true;
            RefreshRows();
        }

        /// <summary>The indentation of a node's level.</summary>
        private sealed class IndentConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (value is int level ? level : 0) * 16.0;

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
        }

        private static bool IsDescendant(TreeListNode node, TreeListNode ancestor)
        {
            for (var n = node; n != null; n = n.ParentNode)
                if (n == ancestor)
                    return true;
            return false;
        }
    }
}
