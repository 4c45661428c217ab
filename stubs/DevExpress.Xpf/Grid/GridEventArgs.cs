// Stands in for the DevExpress.Xpf.Grid event arguments and handlers (DevExpress 21.2) that the suite's grid
// handlers take. Row handles are indexes into the rows as shown (NewItemRowHandle for a row being added).
using System;
using System.ComponentModel;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public class GridViewHitInfoBase
    {
        public GridViewHitInfoBase(int rowHandle, ColumnBase column, bool inRow)
        {
            RowHandle = rowHandle;
            Column = column;
            InRow = inRow;
        }

        public int RowHandle { get; }
        public ColumnBase Column { get; }
        internal bool InRow { get; }
        internal bool InColumnHeader { get; set; }
    }

    public class TableViewHitInfo : GridViewHitInfoBase
    {
        public TableViewHitInfo(int rowHandle, ColumnBase column, bool inRow) : base(rowHandle, column, inRow)
        {
        }
    }

    public class TreeListViewHitInfo : GridViewHitInfoBase
    {
        public TreeListViewHitInfo(TreeListNode node, int rowHandle, ColumnBase column) : base(rowHandle, column, node != null)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
        public TreeListViewHitTest HitTest { get; internal set; }
    }

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Every argument class in this file passes a null RoutedEvent to its base and is handed to
        /// plain delegate handlers in this stub, whereas DevExpress raises these as routed events
        /// of the view, with RoutedEvent set to the matching event.
        /// </summary>
        public RowDoubleClickEventArgs(DataViewBase view, GridViewHitInfoBase hitInfo, System.Windows.Input.MouseButton changedButton) : base(null, view)
        {
            HitInfo = hitInfo;
            ChangedButton = changedButton;
        }

        public GridViewHitInfoBase HitInfo { get; }
        public System.Windows.Input.MouseButton ChangedButton { get; }
    }

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public class RowEventArgs : RoutedEventArgs
    {
        public RowEventArgs(DataViewBase view, int rowHandle, object row) : base(null, view)
        {
            RowHandle = rowHandle;
            Row = row;
        }

        public int RowHandle { get; }
        public object Row { get; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class InitNewRowEventArgs : RowEventArgs
    {
        public InitNewRowEventArgs(DataViewBase view, int rowHandle, object row) : base(view, rowHandle, row)
        {
        }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class EditorEventArgs : RoutedEventArgs
    {
        public EditorEventArgs(DataViewBase view, int rowHandle, ColumnBase column, FrameworkElement editor) : base(null, view)
        {
            RowHandle = rowHandle;
            Column = column;
            Editor = editor;
        }

        public int RowHandle { get; }
        public ColumnBase Column { get; }
        public FrameworkElement Editor { get; }
    }

    public delegate void EditorEventHandler(object sender, EditorEventArgs e);

    public class ShowingEditorEventArgs : RoutedEventArgs
    {
        public ShowingEditorEventArgs(DataViewBase view, int rowHandle, ColumnBase column, object value) : base(null, view)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; }
        public ColumnBase Column { get; }
        public object Value { get; }
        public bool Cancel { get; set; }
    }

    public delegate void ShowingEditorEventHandler(object sender, ShowingEditorEventArgs e);

    public class CellValueChangedEventArgs : RowEventArgs
    {
        public CellValueChangedEventArgs(DataViewBase view, int rowHandle, object row, ColumnBase column, object value, object oldValue) : base(view, rowHandle, row)
        {
            Column = column;
            Value = value;
            OldValue = oldValue;
        }

        public ColumnBase Column { get; }
        public object Value { get; }
        public object OldValue { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GridRowValidationEventArgs : RowEventArgs
    {
        public GridRowValidationEventArgs(DataViewBase view, int rowHandle, object row) : base(view, rowHandle, row)
        {
        }

        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; set; }
    }

    public delegate void GridRowValidationEventHandler(object sender, GridRowValidationEventArgs e);

    public class InvalidRowExceptionEventArgs : RowEventArgs
    {
        public InvalidRowExceptionEventArgs(DataViewBase view, int rowHandle, object row, string errorText) : base(view, rowHandle, row)
        {
            ErrorText = errorText;
        }

        public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;
        public string ErrorText { get; set; }
    }

    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);

    public class FocusedRowChangedEventArgs : RoutedEventArgs
    {
        public FocusedRowChangedEventArgs(DataViewBase view, object oldRow, object newRow) : base(null, view)
        {
            OldRow = oldRow;
            NewRow = newRow;
        }

        public object OldRow { get; }
        public object NewRow { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public enum SelectionChangedAction
    {
        Add,
        Remove,
        Replace,
        Clear
    }

    public class GridSelectionChangedEventArgs : RoutedEventArgs
    {
        public GridSelectionChangedEventArgs(DataControlBase source, SelectionChangedAction action, int controllerRow) : base(null, source)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        public SelectionChangedAction Action { get; }
        /// <summary>The handle of the row whose selection changed.</summary>
        public int ControllerRow { get; }
    }

    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    public class SelectedItemChangedEventArgs : RoutedEventArgs
    {
        public SelectedItemChangedEventArgs(DataControlBase source, object oldItem, object newItem) : base(null, source)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }

        public object OldItem { get; }
        public object NewItem { get; }
    }

    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);

    public class DragRecordOverEventArgs : RoutedEventArgs
    {
        public DragRecordOverEventArgs(DataViewBase view, IDataObject data, int targetRowHandle, object targetRecord, DropPosition dropPosition) : base(null, view)
        {
            Data = data;
            TargetRowHandle = targetRowHandle;
            TargetRecord = targetRecord;
            DropPosition = dropPosition;
            Effects = DragDropEffects.Move;
        }

        public IDataObject Data { get; }
        public int TargetRowHandle { get; }
        public object TargetRecord { get; }
        public DropPosition DropPosition { get; set; }
        public DragDropEffects Effects { get; set; }
    }

    public delegate void DragRecordOverEventHandler(object sender, DragRecordOverEventArgs e);

    /// <summary>A row as a cell template sees it.</summary>
    public class RowData
    {
        public RowData(object row, int rowHandle)
        {
            Row = row;
            RowHandle = rowHandle;
        }

        public object Row { get; }
        public int RowHandle { get; }
    }

    /// <summary>A cell as a cell template sees it: its row, column and value.</summary>
    public class GridCellData
    {
        public GridCellData(RowData rowData, ColumnBase column, object value)
        {
            RowData = rowData;
            Column = column;
            Value = value;
        }

        public RowData RowData { get; }
        public object Row => RowData?.Row;
        public ColumnBase Column { get; }
        public object Value { get; set; }
    }

    public class EditGridCellData : GridCellData
    {
        public EditGridCellData(RowData rowData, ColumnBase column, object value) : base(rowData, column, value)
        {
        }
    }

    /// <summary>Asks for the value of an appearance property (Property) of a cell; a handler sets Result and Handled.</summary>
    public class CustomCellAppearanceEventArgs : RoutedEventArgs
    {
        public CustomCellAppearanceEventArgs(DataViewBase view, int rowHandle, ColumnBase column, DependencyProperty property, object originalValue) : base(null, view)
        {
            RowHandle = rowHandle;
            Column = column;
            Property = property;
            OriginalValue = originalValue;
            Result = originalValue;
        }

        public int RowHandle { get; }
        public ColumnBase Column { get; }
        public DependencyProperty Property { get; }
        public object OriginalValue { get; }
        public object Result { get; set; }
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListCellValueChangedEventArgs : CellValueChangedEventArgs
    {
        public TreeListCellValueChangedEventArgs(DataViewBase view, TreeListNode node, ColumnBase column, object value, object oldValue)
            : base(view, node?.RowHandle ?? DataControlBase.InvalidRowHandle, node?.Content, column, value, oldValue)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public delegate void TreeListCellValueChangedEventHandler(object sender, TreeListCellValueChangedEventArgs e);

    public class TreeListCellValidationEventArgs : RoutedEventArgs
    {
        public TreeListCellValidationEventArgs(DataViewBase view, TreeListNode node, ColumnBase column, object value) : base(null, view)
        {
            Node = node;
            Column = column;
            Value = value;
        }

        public TreeListNode Node { get; }
        public object Row => Node?.Content;
        public int RowHandle => Node?.RowHandle ?? DataControlBase.InvalidRowHandle;
        public ColumnBase Column { get; }
        public object Value { get; set; }
        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; set; }
    }

    public delegate void TreeListCellValidationEventHandler(object sender, TreeListCellValidationEventArgs e);

    public class TreeListCustomSummaryEventArgs : EventArgs
    {
        public TreeListCustomSummaryEventArgs(TreeListNode node, TreeListSummaryItem summaryItem, DevExpress.Data.CustomSummaryProcess summaryProcess, object fieldValue, object totalValue)
        {
            Node = node;
            SummaryItem = summaryItem;
            SummaryProcess = summaryProcess;
            FieldValue = fieldValue;
            TotalValue = totalValue;
        }

        public TreeListNode Node { get; }
        public TreeListSummaryItem SummaryItem { get; }
        public DevExpress.Data.CustomSummaryProcess SummaryProcess { get; }
        public object FieldValue { get; }
        public object TotalValue { get; set; }
    }

    public delegate void TreeListCustomSummaryEventHandler(object sender, TreeListCustomSummaryEventArgs e);
}
