// Stands in for DevExpress.Data (DevExpress 21.2): the data-layer kinds the grids use (sort order, unbound column
// types, summary kinds) and the custom summary event.
using System;

namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    public enum UnboundColumnType
    {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }

    public enum SummaryItemType
    {
        Sum,
        Min,
        Max,
        Count,
        Average,
        Custom,
        None
    }

    public enum CustomSummaryProcess
    {
        Start,
        Calculate,
        Finalize
    }

    /// <summary>One step of a custom summary: Start, then Calculate for each row, then Finalize.</summary>
    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryEventArgs(CustomSummaryProcess summaryProcess, object item, object row, int rowHandle, object fieldValue, object totalValue)
        {
            SummaryProcess = summaryProcess;
            Item = item;
            Row = row;
            RowHandle = rowHandle;
            FieldValue = fieldValue;
            TotalValue = totalValue;
        }

        public CustomSummaryProcess SummaryProcess { get; }
        /// <summary>The summary item being calculated.</summary>
        public object Item { get; }
        public object Row { get; }
        public int RowHandle { get; }
        public object FieldValue { get; }
        public object TotalValue { get; set; }
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}
