// Stands in for DevExpress.Xpf.Grid.TableView, CardView, RowControl and CellEditor (DevExpress 21.2). TableView
// shows the rows in a WPF DataGrid: one column per visible GridColumn, cells edited with the stand-in editors
// (TextEdit, ComboBoxEdit, CheckEdit...), and the DataGrid's edit, selection and mouse events raised as the
// grid events the suite handles. CardView shows each row as a card in a WPF ListBox.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    /// <summary>The row of a table view (the target type of TableView.RowStyle).</summary>
    public class RowControl : Control
    {
    }

    /// <summary>A cell of a table view (the target type of TableView.CellStyle).</summary>
    public class CellEditor : Control
    {
    }

    public class TableView : GridViewBase
    {
        public static readonly DependencyProperty AutoWidthProperty = Option(nameof(AutoWidth), typeof(bool), false);
        public static readonly DependencyProperty NewItemRowPositionProperty = Option(nameof(NewItemRowPosition), typeof(NewItemRowPosition), NewItemRowPosition.None);
        public static readonly DependencyProperty NavigationStyleProperty = Option(nameof(NavigationStyle), typeof(GridViewNavigationStyle), GridViewNavigationStyle.Cell);
        public static readonly DependencyProperty ShowCheckBoxSelectorColumnProperty = Option(nameof(ShowCheckBoxSelectorColumn), typeof(bool), false);
        public static readonly DependencyProperty ShowHorizontalLinesProperty = Option(nameof(ShowHorizontalLines), typeof(bool), true);
        public static readonly DependencyProperty ShowVerticalLinesProperty = Option(nameof(ShowVerticalLines), typeof(bool), true);
        public static readonly DependencyProperty RowStyleProperty = Option(nameof(RowStyle), typeof(Style), null);
        public static readonly DependencyProperty CellStyleProperty = Option(nameof(CellStyle), typeof(Style), null);

        private static DependencyProperty Option(string name, Type type, object defaultValue) =>
            DependencyProperty.Register(name, type, typeof(TableView), new PropertyMetadata(defaultValue, (d, e) => ((TableView)d).OnOptionsChanged()));

        private readonly Dictionary<ColumnBase, DataGridColumn> shownColumns = new Dictionary<ColumnBase, DataGridColumn>();
        private readonly WrapPanel toolbar = new WrapPanel();
        private DataGrid dataGrid;
        private bool rebuilding;
        private object editOldValue;
        private Style rowStyle;

        public TableView()
        {
            ToolbarItems.CollectionChanged += (s, e) =>
            {
                toolbar.Children.Clear();
                foreach (var item in ToolbarItems)
                    toolbar.Children.Add(BarItemHost.CreateBarElement(item));
            };
        }

        public bool AutoWidth
        {
            get => (bool)GetValue(AutoWidthProperty);
            set => SetValue(AutoWidthProperty, value);
        }

        public NewItemRowPosition NewItemRowPosition
        {
            get => (NewItemRowPosition)GetValue(NewItemRowPositionProperty);
            set => SetValue(NewItemRowPositionProperty, value);
        }

        public GridViewNavigationStyle NavigationStyle
        {
            get => (GridViewNavigationStyle)GetValue(NavigationStyleProperty);
            set => SetValue(NavigationStyleProperty, value);
        }

        public bool ShowCheckBoxSelectorColumn
        {
            get => (bool)GetValue(ShowCheckBoxSelectorColumnProperty);
            set => SetValue(ShowCheckBoxSelectorColumnProperty, value);
        }

        public bool ShowHorizontalLines
        {
            get => (bool)GetValue(ShowHorizontalLinesProperty);
            set => SetValue(ShowHorizontalLinesProperty, value);
        }

        public bool ShowVerticalLines
        {
            get => (bool)GetValue(ShowVerticalLinesProperty);
            set => SetValue(ShowVerticalLinesProperty, value);
        }

        /// <summary>A style for RowControl whose setters apply to each row.</summary>
        public Style RowStyle
        {
            get => (Style)GetValue(RowStyleProperty);
            set => SetValue(RowStyleProperty, value);
        }

        /// <summary>A style for CellEditor whose setters apply to each cell.</summary>
        public Style CellStyle
        {
            get => (Style)GetValue(CellStyleProperty);
            set => SetValue(CellStyleProperty, value);
        }

        /// <summary>
        /// ShowAutoFilterRow, AllowBestFit, AllowPerPixelScrolling, FadeSelectionOnLostFocus and
        /// ShowSearchPanelMode are only stored in this stub; no auto filter row or search panel
        /// appears, unlike DevExpress, which shows a filter row and a search panel when these
        /// options ask for them.
        /// </summary>
        public bool ShowAutoFilterRow { get; set; }
        public bool AllowBestFit { get; set; } = true;
        public BestFitMode BestFitMode { get; set; }
        public bool AllowPerPixelScrolling { get; set; }
        public bool FadeSelectionOnLostFocus { get; set; }
        public ShowSearchPanelMode ShowSearchPanelMode { get; set; }

        public BarItemCollection ToolbarItems { get; } = new BarItemCollection();

        /// <summary>The visible columns in the order shown.</summary>
        public IList<GridColumn> VisibleColumns => VisibleColumnsCore.OfType<GridColumn>().ToList();

        public GridColumn FocusedColumn
        {
            get => CurrentColumnCore as GridColumn;
            set
            {
                // Setting FocusedColumn does nothing here before the DataGrid exists, for a column
                // that is not shown, or when there is no row to put the current cell in; the
                // getter reads only the DataGrid's current column, whereas in DevExpress
                // FocusedColumn is a dependency property that keeps its value.
                if (dataGrid != null && value != null && shownColumns.TryGetValue(value, out DataGridColumn column))
                {
                    var row = FocusedRow ?? GetRow(0);
                    if (row != null)
                        dataGrid.CurrentCell = new DataGridCellInfo(row, column);
                }
            }
        }

        /// <summary>The editor of the cell being edited, or null.</summary>
        public FrameworkElement ActiveEditor { get; private set; }

        public event InitNewRowEventHandler InitNewRow;
        public event EditorEventHandler ShownEditor;
        public event ShowingEditorEventHandler ShowingEditor;
        public event CellValueChangedEventHandler CellValueChanged;
        public event GridRowValidationEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event RowEventHandler RowUpdated;
        /// <summary>Asks the handlers for a cell's appearance value (see CustomCellAppearanceEventArgs).</summary>
        public event System.EventHandler<CustomCellAppearanceEventArgs> CustomCellAppearance;

        public void BestFitColumns()
        {
            // Best fit in this stub only sets each column to DataGridLength.Auto, so the DataGrid
            // sizes it to what it has measured; BestFitMode and AllowBestFit are not read, unlike
            // DevExpress, which measures the cells the chosen BestFitMode names.
            if (dataGrid == null || AutoWidth)
                return;
            foreach (var column in dataGrid.Columns)
                column.Width = DataGridLength.Auto;
        }

        public void BestFitColumn(GridColumn column)
        {
            if (dataGrid != null && column != null && shownColumns.TryGetValue(column, out DataGridColumn shown))
                shown.Width = DataGridLength.Auto;
        }

        public void ShowEditor() => dataGrid?.BeginEdit();

        internal bool CommitEditing() => dataGrid == null || dataGrid.CommitEdit(DataGridEditingUnit.Row, true);

        public void CancelRowChanges() => dataGrid?.CancelEdit(DataGridEditingUnit.Row);

        /// <summary>Removes the row from the rows (a table row is deleted).</summary>
        public void DeleteRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null)
                return;
            if (row is DataRowView rowView)
                rowView.Delete();
            else if (CollectionView is IEditableCollectionView editable && editable.CanRemove)
                editable.Remove(row);
            else if (DataControl?.DataSource is IList list && !list.IsReadOnly && !list.IsFixedSize)
                list.Remove(row);
            RefreshSummary();
        }

        public TableViewHitInfo CalcHitInfo(DependencyObject element)
        {
            var row = RowFromElement(element);
            var cell = FindAncestor<DataGridCell>(element);
            ColumnBase column = cell == null ? null : shownColumns.FirstOrDefault(p => p.Value == cell.Column).Key;
            return new TableViewHitInfo(GetRowHandle(row), column, row != null) { InColumnHeader = FindAncestor<DataGridColumnHeader>(element) != null };
        }

        protected override ColumnBase CurrentColumnCore =>
            dataGrid?.CurrentColumn == null ? null : shownColumns.FirstOrDefault(p => p.Value == dataGrid.CurrentColumn).Key;

        protected override Selector CreatePresenter()
        {
            dataGrid = new DataGrid
            {
                AutoGenerateColumns = false,
                CanUserDeleteRows = false,
                HeadersVisibility = DataGridHeadersVisibility.Column,
                EnableRowVirtualization = true
            };
            DockPanel.SetDock(toolbar, Dock.Top);
            ((DockPanel)HostedChild).Children.Insert(0, toolbar);
            dataGrid.MouseDoubleClick += OnMouseDoubleClick;
            // A button in a cell (a CellTemplate) acts on its row, so pressing it first selects that row.
            dataGrid.PreviewMouseLeftButtonDown += (s, e) =>
            {
                var element = e.OriginalSource as DependencyObject;
                if (Keyboard.Modifiers != ModifierKeys.None || FindAncestor<ButtonBase>(element) == null)
                    return;
                var row = RowFromElement(element);
                if (row != null && !Equals(DataControl?.SelectedItem, row))
                    SelectItem(row);
            };
            dataGrid.InitializingNewItem += (s, e) =>
            {
                NewItem = e.NewItem;
                InitNewRow?.Invoke(this, new InitNewRowEventArgs(this, DataControlBase.NewItemRowHandle, e.NewItem));
            };
            dataGrid.BeginningEdit += OnBeginningEdit;
            dataGrid.PreparingCellForEdit += OnPreparingCellForEdit;
            dataGrid.CellEditEnding += OnCellEditEnding;
            dataGrid.RowEditEnding += OnRowEditEnding;
            dataGrid.CurrentCellChanged += (s, e) => OnCurrentChanged();
            dataGrid.LoadingRow += (s, e) => e.Row.Style = rowStyle ?? (rowStyle = BuildRowStyle());
            dataGrid.GroupStyle.Add(GroupStyle.Default);
            return dataGrid;
        }

        internal override void OnOptionsChanged()
        {
            if (dataGrid == null)
                return;
            bool readOnly = !AllowEditing || NavigationStyle != GridViewNavigationStyle.Cell;
            dataGrid.IsReadOnly = readOnly;
            // Top and Bottom both just turn on CanUserAddRows here, and the DataGrid always puts
            // its new-item row last, unlike DevExpress, which shows the new item row above the
            // data rows for Top.
            dataGrid.CanUserAddRows = !readOnly && NewItemRowPosition != NewItemRowPosition.None;
            var mode = DataControl?.SelectionMode ?? MultiSelectMode.None;
            dataGrid.SelectionMode = mode == MultiSelectMode.None && !ShowCheckBoxSelectorColumn ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended;
            dataGrid.SelectionUnit = mode == MultiSelectMode.Cell ? DataGridSelectionUnit.Cell : DataGridSelectionUnit.FullRow;
            dataGrid.GridLinesVisibility = ShowHorizontalLines && ShowVerticalLines ? DataGridGridLinesVisibility.All
                : ShowHorizontalLines ? DataGridGridLinesVisibility.Horizontal
                : ShowVerticalLines ? DataGridGridLinesVisibility.Vertical : DataGridGridLinesVisibility.None;
            dataGrid.CellStyle = ConvertStyle(CellStyle, typeof(DataGridCell));
            RebuildColumns();
        }

        internal override void RebuildColumns()
        {
            if (dataGrid == null || rebuilding)
                return;
            rebuilding = true;
            rowStyle = null;
            try
            {
                dataGrid.Columns.Clear();
                shownColumns.Clear();
                if (ShowCheckBoxSelectorColumn)
                    dataGrid.Columns.Add(CreateSelectorColumn());
                foreach (var column in VisibleColumnsCore)
                {
                    var shown = CreateColumn(column);
                    shownColumns[column] = shown;
                    dataGrid.Columns.Add(shown);
                }
            }
            finally
            {
                rebuilding = false;
            }
        }

        internal override void OnColumnChanged(ColumnBase column, DependencyProperty property)
        {
            if (property == ColumnBase.VisibleIndexProperty && dataGrid != null && shownColumns.TryGetValue(column, out DataGridColumn shown)
                && column.VisibleIndex >= 0 && column.VisibleIndex < dataGrid.Columns.Count)
            {
                shown.DisplayIndex = column.VisibleIndex + (ShowCheckBoxSelectorColumn ? 1 : 0);
                return;
            }
            if (property == ColumnBase.HeaderProperty && shownColumns.TryGetValue(column, out shown))
            {
                shown.Header = column.HeaderCaption;
                return;
            }
            if (property == ColumnBase.WidthProperty && shownColumns.TryGetValue(column, out shown))
            {
                shown.Width = ColumnWidth(column);
                return;
            }
            RebuildColumns();
        }

        internal override double GetActualWidth(ColumnBase column) =>
            shownColumns.TryGetValue(column, out DataGridColumn shown) ? shown.ActualWidth : column.Width;

        internal override int GetVisibleIndex(ColumnBase column) =>
            shownColumns.TryGetValue(column, out DataGridColumn shown) ? shown.DisplayIndex - (ShowCheckBoxSelectorColumn ? 1 : 0) : -1;

        internal override void RefreshRows()
        {
            if (dataGrid != null && (dataGrid.IsReadOnly || CommitEditing()))
                base.RefreshRows();
        }

        private DataGridLength ColumnWidth(ColumnBase column) =>
            AutoWidth ? new DataGridLength(double.IsNaN(column.Width) ? 1 : column.Width, DataGridLengthUnitType.Star)
            : double.IsNaN(column.Width) ? DataGridLength.Auto : new DataGridLength(column.Width);

        private DataGridColumn CreateSelectorColumn()
        {
            var check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            check.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(DataGridRow.IsSelected))
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1),
                Mode = BindingMode.TwoWay
            });
            return new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = check }, Width = DataGridLength.Auto, CanUserResize = false, IsReadOnly = true };
        }

        private DataGridColumn CreateColumn(ColumnBase column)
        {
            var shown = new DataGridTemplateColumn
            {
                Header = column.HeaderCaption,
                Width = ColumnWidth(column),
                IsReadOnly = !column.IsEditable(AllowEditing),
                CanUserResize = !column.FixedWidth,
                CanUserSort = column.AllowSorting != DevExpress.Utils.DefaultBoolean.False && !string.IsNullOrEmpty(column.FieldName),
                SortMemberPath = column.FieldName,
                CellTemplate = column.CellTemplate != null ? CellTemplates.Custom(this, column) : CellTemplates.Display(this, column),
                CellEditingTemplate = column.CellTemplate == null ? CellTemplates.Editing(this, column) : null
            };
            shown.HeaderStyle = new Style(typeof(DataGridColumnHeader));
            shown.HeaderStyle.Setters.Add(new Setter(HorizontalContentAlignmentProperty, column.HorizontalHeaderContentAlignment));
            return shown;
        }

        private Style BuildRowStyle()
        {
            var style = ConvertStyle(RowStyle, typeof(DataGridRow)) ?? new Style(typeof(DataGridRow));
            if (FormatConditions.Count > 0)
            {
                style.Setters.Add(new Setter(BackgroundProperty, new Binding { Converter = new FormatConverter(this, null, nameof(Format.Background)) }));
                style.Setters.Add(new Setter(ForegroundProperty, new Binding { Converter = new FormatConverter(this, null, nameof(Format.Foreground)) }));
                style.Setters.Add(new Setter(FontWeightProperty, new Binding { Converter = new FormatConverter(this, null, nameof(Format.FontWeight)) }));
            }
            return style;
        }

        /// <summary>The setters of a RowControl/CellEditor style, applied to the DataGrid's own row or cell type.</summary>
        private static Style ConvertStyle(Style style, Type targetType)
        {
            if (style == null)
                return null;
            // Only plain Setters are copied, and only those whose property's OwnerType is a base
            // of the target type or is FrameworkElement, Control or UIElement; triggers, event
            // setters and resources of the style are dropped in this stub, whereas DevExpress
            // applies the whole RowStyle or CellStyle to its own row and cell elements.
            var converted = new Style(targetType);
            for (var s = style; s != null; s = s.BasedOn)
                foreach (var setter in s.Setters.OfType<Setter>())
                    if (setter.Property.OwnerType.IsAssignableFrom(targetType) || setter.Property.OwnerType == typeof(FrameworkElement) || setter.Property.OwnerType == typeof(Control) || setter.Property.OwnerType == typeof(UIElement))
                        converted.Setters.Add(new Setter(setter.Property, setter.Value));
            return converted;
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as DependencyObject;
            if (FindAncestor<DataGridColumnHeader>(element) != null)
                return;
            var row = RowFromElement(element);
            if (row == null || row == System.Windows.Data.CollectionView.NewItemPlaceholder)
                return;
            var cell = FindAncestor<DataGridCell>(element);
            ColumnBase column = cell == null ? null : shownColumns.FirstOrDefault(p => p.Value == cell.Column).Key;
            RaiseRowDoubleClick(row, column, e.ChangedButton);
        }

        private void OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var column = shownColumns.FirstOrDefault(p => p.Value == e.Column).Key;
            if (column == null)
                return;
            var row = e.Row.Item == System.Windows.Data.CollectionView.NewItemPlaceholder ? NewItem : ItemToRow(e.Row.Item);
            int handle = row == NewItem && NewItem != null ? DataControlBase.NewItemRowHandle : GetRowHandle(row);
            var args = new ShowingEditorEventArgs(this, handle, column, MemberPath.GetValue(row, column.FieldName));
            ShowingEditor?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private void OnPreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            var column = shownColumns.FirstOrDefault(p => p.Value == e.Column).Key;
            ActiveEditor = FindEditor(e.EditingElement) ?? e.EditingElement as FrameworkElement;
            ActiveEditor?.Focus();
            var row = ItemToRow(e.Row.Item);
            editOldValue = column == null ? null : MemberPath.GetValue(row, column.FieldName);
            int handle = row == NewItem && NewItem != null ? DataControlBase.NewItemRowHandle : GetRowHandle(row);
            ShownEditor?.Invoke(this, new EditorEventArgs(this, handle, column, ActiveEditor));
        }

        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var editor = ActiveEditor ?? FindEditor(e.EditingElement);
            ActiveEditor = null;
            if (e.EditAction != DataGridEditAction.Commit)
                return;
            var column = shownColumns.FirstOrDefault(p => p.Value == e.Column).Key;
            var row = ItemToRow(e.Row.Item);
            object oldValue = editOldValue;
            if (column == null || row == null)
                return;
            var expression = EditValueBinding(editor);
            if (expression != null)
            {
                object proposed = ((DependencyObject)expression.Target).GetValue(expression.TargetProperty);
                if (!ValidateCellValue(row, column, ConvertToField(row, column.FieldName, proposed), out string error))
                {
                    e.Cancel = true;
                    ActiveEditor = editor;
                    // A failed cell check is reported in a message box in this stub, while
                    // DevExpress shows the error as an icon with a tooltip in the cell; in both,
                    // the editor stays open.
                    if (!string.IsNullOrEmpty(error))
                        MessageBox.Show(Window.GetWindow(this), error);
                    return;
                }
                expression.UpdateSource();
            }
            Dispatcher.BeginInvoke(new Action(() =>
            {
                object value = MemberPath.GetValue(row, column.FieldName);
                if (MemberPath.ValuesEqual(value, oldValue))
                    return;
                int handle = row == NewItem && NewItem != null ? DataControlBase.NewItemRowHandle : GetRowHandle(row);
                RaiseCellValueChanged(handle, row, column, value, oldValue);
                RefreshSummary();
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>Checks a proposed cell value before it is written (the tree list raises ValidateCell here).</summary>
        internal virtual bool ValidateCellValue(object row, ColumnBase column, object value, out string error)
        {
            error = null;
            return true;
        }

        internal virtual void RaiseCellValueChanged(int rowHandle, object row, ColumnBase column, object value, object oldValue) =>
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(this, rowHandle, row, column, value, oldValue));

        /// <summary>An edited value in the type of the row's field (e.g. the text "5" as a float), when it converts.</summary>
        private static object ConvertToField(object row, string fieldName, object value)
        {
            Type type = (row as DataRowView)?.Row.Table.Columns[fieldName]?.DataType
                ?? (string.IsNullOrEmpty(fieldName) || row == null ? null : TypeDescriptor.GetProperties(row).Find(fieldName, true)?.PropertyType);
            if (type == null || value == null || type.IsInstanceOfType(value))
                return value;
            type = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return value;
            }
        }

        private static BindingExpression EditValueBinding(FrameworkElement editor)
        {
            switch (editor)
            {
                case TextEdit text: return BindingOperations.GetBindingExpression(text, TextEdit.EditValueProperty);
                case ComboBoxEdit combo: return BindingOperations.GetBindingExpression(combo, ComboBoxEdit.EditValueProperty);
                case CheckEdit check: return BindingOperations.GetBindingExpression(check, CheckEdit.EditValueProperty);
                case DateEdit date: return BindingOperations.GetBindingExpression(date, DateEdit.EditValueProperty);
                case ImageEdit image: return BindingOperations.GetBindingExpression(image, ImageEdit.EditValueProperty);
                default: return null;
            }
        }

        private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction != DataGridEditAction.Commit)
            {
                if (ItemToRow(e.Row.Item) == NewItem)
                    NewItem = null;
                return;
            }
            var row = ItemToRow(e.Row.Item);
            int handle = row == NewItem && NewItem != null ? DataControlBase.NewItemRowHandle : GetRowHandle(row);
            var validation = new GridRowValidationEventArgs(this, handle, row);
            ValidateRow?.Invoke(this, validation);
            if (!validation.IsValid)
            {
                e.Cancel = true;
                var invalid = new InvalidRowExceptionEventArgs(this, handle, row, Convert.ToString(validation.ErrorContent, CultureInfo.CurrentCulture));
                InvalidRowException?.Invoke(this, invalid);
                // Ignore is handled here like NoAction: the row stays in edit with the values
                // typed, and nothing is shown; DevExpress, for Ignore, discards the row's changes
                // instead.
                if (invalid.ExceptionMode == ExceptionMode.DisplayError)
                    MessageBox.Show(Window.GetWindow(this), invalid.ErrorText ?? "");
                else if (invalid.ExceptionMode == ExceptionMode.ThrowException)
                    throw new InvalidOperationException(invalid.ErrorText);
                return;
            }
            if (row == NewItem)
                NewItem = null;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                RowUpdated?.Invoke(this, new RowEventArgs(this, GetRowHandle(row), row));
                RefreshSummary();
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private static FrameworkElement FindEditor(DependencyObject element)
        {
            if (element == null)
                return null;
            if (element is TextEdit || element is ComboBoxEdit || element is CheckEdit || element is DateEdit || element is PasswordBoxEdit || element is ImageEdit)
                return (FrameworkElement)element;
            if (element is ContentPresenter presenter && VisualTreeHelper.GetChildrenCount(presenter) == 0)
                presenter.ApplyTemplate();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var found = FindEditor(VisualTreeHelper.GetChild(element, i));
                if (found != null)
                    return found;
            }
            return null;
        }

        internal static T FindAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
                element = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            return element as T;
        }
    }

    /// <summary>The format value (background, foreground, weight, decorations) the matching conditions give a row or cell.</summary>
    internal sealed class FormatConverter : IValueConverter
    {
        private readonly DataViewBase view;
        private readonly ColumnBase column;
        private readonly string property;

        public FormatConverter(DataViewBase view, ColumnBase column, string property)
        {
            this.view = view;
            this.column = column;
            this.property = property;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            value = view.ItemToRow(value);
            foreach (var condition in view.FormatConditions)
            {
                // A condition whose format has TextDecorations reaches the cells of every column
                // here, even when it names another field, so it strikes out or underlines the
                // whole row; in DevExpress a condition that does not apply to the row formats only
                // its own column.
                bool applies = column == null ? condition.ApplyToRow : (!condition.ApplyToRow && condition.FieldName == column.FieldName) || property == nameof(Format.TextDecorations);
                if (!applies || !condition.Matches(value))
                    continue;
                var format = condition.ActualFormat;
                object result = null;
                // FontSize of a condition's format is never read in this stub, so it changes no
                // cell or row, unlike DevExpress, which applies it; row conditions also paint only
                // Background, Foreground and FontWeight through the row style.
                switch (property)
                {
                    case nameof(Format.Background): result = format?.Background; break;
                    case nameof(Format.Foreground): result = format?.Foreground; break;
                    case nameof(Format.FontWeight): result = format?.FontWeight; break;
                    case nameof(Format.TextDecorations): result = format?.TextDecorations; break;
                    case nameof(Format.Icon): result = format?.Icon; break;
                }
                if (result != null)
                    return result;
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>The cell templates of the table view's columns: the shown text, and the stand-in editor for editing.</summary>
    internal static class CellTemplates
    {
        public static DataTemplate Display(DataViewBase view, ColumnBase column)
        {
            var settings = column.EditSettings;
            if (settings is CheckEditSettings)
            {
                var check = new FrameworkElementFactory(typeof(CheckBox));
                check.SetBinding(ToggleButton.IsCheckedProperty, new Binding(view.FieldPath(column.FieldName)) { Mode = BindingMode.OneWay, Converter = new BoolConverter() });
                check.SetValue(UIElement.IsHitTestVisibleProperty, false);
                check.SetValue(FrameworkElement.HorizontalAlignmentProperty, settings.HorizontalContentAlignment == EditSettingsHorizontalAlignment.Left ? HorizontalAlignment.Left
                    : settings.HorizontalContentAlignment == EditSettingsHorizontalAlignment.Right ? HorizontalAlignment.Right : HorizontalAlignment.Center);
                return new DataTemplate { VisualTree = check };
            }
            if (settings is ImageEditSettings imageSettings)
                return Template(EditorFor(view, column, true));
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding(view.FieldPath(column.FieldName)) { Converter = new CellTextConverter(column) });
            text.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 2, 0));
            if (settings != null && settings.HorizontalContentAlignment != EditSettingsHorizontalAlignment.Default)
                text.SetValue(TextBlock.TextAlignmentProperty, settings.HorizontalContentAlignment == EditSettingsHorizontalAlignment.Center ? TextAlignment.Center
                    : settings.HorizontalContentAlignment == EditSettingsHorizontalAlignment.Right ? TextAlignment.Right : TextAlignment.Left);
            text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            if (view.FormatConditions.Count > 0)
            {
                text.SetBinding(TextBlock.BackgroundProperty, new Binding { Converter = new FormatConverter(view, column, nameof(Format.Background)) });
                text.SetBinding(TextBlock.ForegroundProperty, new Binding { Converter = new FormatConverter(view, column, nameof(Format.Foreground)) });
                text.SetBinding(TextBlock.FontWeightProperty, new Binding { Converter = new FormatConverter(view, column, nameof(Format.FontWeight)) });
                text.SetBinding(TextBlock.TextDecorationsProperty, new Binding { Converter = new FormatConverter(view, column, nameof(Format.TextDecorations)) });
            }
            if (settings is ButtonEditSettings && !(settings is ComboBoxEditSettings))
                return Template(EditorFor(view, column, true));
            if (view.FormatConditions.Any(c => c.ActualFormat?.Icon != null))
            {
                var panel = new FrameworkElementFactory(typeof(StackPanel));
                panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
                var icon = new FrameworkElementFactory(typeof(Image));
                icon.SetBinding(Image.SourceProperty, new Binding { Converter = new FormatConverter(view, column, nameof(Format.Icon)) });
                icon.SetValue(FrameworkElement.MaxHeightProperty, 16.0);
                icon.SetValue(FrameworkElement.MaxWidthProperty, 16.0);
                panel.AppendChild(icon);
                panel.AppendChild(text);
                return new DataTemplate { VisualTree = panel };
            }
            return new DataTemplate { VisualTree = text };
        }

        /// <summary>The column's own CellTemplate, shown with the cell's data (row, column, value) as its data context.</summary>
        public static DataTemplate Custom(DataViewBase view, ColumnBase column)
        {
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding { Converter = new CellDataConverter(view, column) });
            presenter.SetValue(ContentPresenter.ContentTemplateProperty, column.CellTemplate);
            return new DataTemplate { VisualTree = presenter };
        }

        public static DataTemplate Editing(DataViewBase view, ColumnBase column) => Template(EditorFor(view, column, false));

        private static DataTemplate Template(FrameworkElementFactory factory) => new DataTemplate { VisualTree = factory };

        /// <summary>The stand-in editor for the column's settings, its EditValue bound to the field.</summary>
        private static FrameworkElementFactory EditorFor(DataViewBase view, ColumnBase column, bool displayOnly)
        {
            var settings = column.EditSettings;
            // Edits are written back when the cell edit is committed (see TableView.OnCellEditEnding).
            var valueBinding = new Binding(view.FieldPath(column.FieldName)) { Mode = displayOnly ? BindingMode.OneWay : BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.Explicit };
            FrameworkElementFactory editor;
            switch (settings)
            {
                case ComboBoxEditSettings combo:
                    editor = new FrameworkElementFactory(typeof(ComboBoxEdit));
                    editor.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ComboBoxEditSettings.ItemsSource)) { Source = combo, Converter = new ItemsConverter() });
                    editor.SetValue(ComboBoxEdit.DisplayMemberProperty, combo.DisplayMember);
                    editor.SetValue(ComboBoxEdit.ValueMemberProperty, combo.ValueMember);
                    editor.SetValue(ComboBoxEdit.IsTextEditableProperty, combo.IsTextEditable);
                    if (combo.StyleSettings != null)
                        editor.SetValue(ComboBoxEdit.StyleSettingsProperty, combo.StyleSettings);
                    editor.SetBinding(ComboBoxEdit.EditValueProperty, valueBinding);
                    break;
                case CheckEditSettings _:
                    editor = new FrameworkElementFactory(typeof(CheckEdit));
                    editor.SetBinding(CheckEdit.EditValueProperty, valueBinding);
                    editor.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                    break;
                case ImageEditSettings image:
                    editor = new FrameworkElementFactory(typeof(ImageEdit));
                    editor.SetBinding(ImageEdit.EditValueProperty, valueBinding);
                    editor.SetValue(ImageEdit.StretchProperty, image.Stretch);
                    editor.SetValue(FrameworkElement.MaxWidthProperty, image.MaxWidth);
                    editor.SetValue(FrameworkElement.MaxHeightProperty, image.MaxHeight);
                    break;
                case ButtonEditSettings buttons:
                    editor = new FrameworkElementFactory(typeof(DockPanel));
                    if (buttons.AllowDefaultButton)
                        editor.AppendChild(Button("...", (s, e) => buttons.RaiseDefaultButtonClick(s)));
                    foreach (var info in buttons.Buttons)
                    {
                        var shownInfo = info;
                        // Glyphs are shown as the plain text x, ? or ... in this stub, whereas
                        // DevExpress draws a glyph image for each GlyphKind.
                        editor.AppendChild(Button(info.Content ?? (info.GlyphKind == GlyphKind.Cancel ? "x" : info.GlyphKind == GlyphKind.Search ? "?" : "..."), (s, e) => shownInfo.RaiseClick(s)));
                    }
                    var text = new FrameworkElementFactory(typeof(TextEdit));
                    text.SetBinding(TextEdit.EditValueProperty, valueBinding);
                    text.SetValue(TextBoxBase.IsReadOnlyProperty, displayOnly || !buttons.IsTextEditable);
                    editor.AppendChild(text);
                    break;
                default:
                    editor = new FrameworkElementFactory(typeof(TextEdit));
                    if (settings is TextEditSettings textSettings)
                    {
                        editor.SetValue(TextEdit.MaskTypeProperty, textSettings.MaskType);
                        editor.SetValue(TextEdit.MaskProperty, textSettings.Mask);
                        editor.SetValue(TextEdit.MaskUseAsDisplayFormatProperty, textSettings.MaskUseAsDisplayFormat);
                    }
                    editor.SetBinding(TextEdit.EditValueProperty, valueBinding);
                    break;
            }
            return editor;
        }

        private static FrameworkElementFactory Button(object content, RoutedEventHandler click)
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentControl.ContentProperty, content);
            button.SetValue(DockPanel.DockProperty, Dock.Right);
            button.SetValue(Control.PaddingProperty, new Thickness(4, 0, 4, 0));
            button.AddHandler(ButtonBase.ClickEvent, click);
            return button;
        }

        private sealed class CellTextConverter : IValueConverter
        {
            private readonly ColumnBase column;

            public CellTextConverter(ColumnBase column)
            {
                this.column = column;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => DataViewBase.ValueText(column, value);

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
        }

        private sealed class CellDataConverter : IValueConverter
        {
            private readonly DataViewBase view;
            private readonly ColumnBase column;

            public CellDataConverter(DataViewBase view, ColumnBase column)
            {
                this.view = view;
                this.column = column;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var row = view.ItemToRow(value);
                return new EditGridCellData(new RowData(row, view.GetRowHandle(row)), column, MemberPath.GetValue(row, column.FieldName));
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
        }

        private sealed class BoolConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
                value == null || value == DBNull.Value ? (bool?)null : System.Convert.ToBoolean(value, culture);

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
        }

        /// <summary>Tables are shown through their default view.</summary>
        private sealed class ItemsConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
                value is DataTable table ? table.DefaultView : value;

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
        }
    }

    /// <summary>Shows each row as a card (header: value lines) in a WPF ListBox.</summary>
    public class CardView : GridViewBase
    {
        private ListBox listBox;

        public CardLayout CardLayout { get; set; } = CardLayout.Rows;

        protected override Selector CreatePresenter()
        {
            listBox = new ListBox();
            listBox.MouseDoubleClick += (s, e) =>
            {
                var row = RowFromElement(e.OriginalSource as DependencyObject);
                if (row != null)
                    RaiseRowDoubleClick(row, null, e.ChangedButton);
            };
            var panel = new FrameworkElementFactory(typeof(WrapPanel));
            // CardLayout is read once, when the ListBox is made, so changing it later has no
            // effect in this stub, unlike DevExpress, where CardLayout is a dependency property
            // and the cards rearrange.
            panel.SetValue(WrapPanel.OrientationProperty, CardLayout == CardLayout.Rows ? Orientation.Horizontal : Orientation.Vertical);
            listBox.ItemsPanel = new ItemsPanelTemplate(panel);
            ScrollViewer.SetHorizontalScrollBarVisibility(listBox, ScrollBarVisibility.Disabled);
            return listBox;
        }

        internal override void OnOptionsChanged()
        {
            if (listBox != null)
                listBox.SelectionMode = (DataControl?.SelectionMode ?? MultiSelectMode.None) == MultiSelectMode.None ? SelectionMode.Single : SelectionMode.Extended;
        }

        internal override void RebuildColumns()
        {
            if (listBox == null)
                return;
            var card = new FrameworkElementFactory(typeof(StackPanel));
            card.SetValue(MarginProperty, new Thickness(4));
            card.SetValue(MinWidthProperty, 150.0);
            foreach (var column in VisibleColumnsCore)
            {
                // Each field is a read-only text line of caption and value in this stub, so cards
                // cannot be edited; DevExpress cards show each column with its editor and allow
                // editing.
                var line = new FrameworkElementFactory(typeof(TextBlock));
                var shownColumn = column;
                line.SetBinding(TextBlock.TextProperty, new Binding { Converter = new CardLineConverter(shownColumn) });
                card.AppendChild(line);
            }
            listBox.ItemTemplate = new DataTemplate { VisualTree = card };
        }

        private sealed class CardLineConverter : IValueConverter
        {
            private readonly ColumnBase column;

            public CardLineConverter(ColumnBase column)
            {
                this.column = column;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
                column.HeaderCaption + ": " + CellText(column, value);

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
        }
    }
}
