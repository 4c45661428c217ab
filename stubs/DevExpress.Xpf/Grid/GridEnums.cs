// Stands in for the DevExpress.Xpf.Grid option kinds (DevExpress 21.2) that the suite's grids set.
namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode
    {
        None,
        AddNew,
        KeepOld,
        RemoveOld
    }

    public enum MultiSelectMode
    {
        None,
        Row,
        MultipleRow,
        Cell
    }

    public enum NewItemRowPosition
    {
        None,
        Top,
        Bottom
    }

    public enum GridViewNavigationStyle
    {
        None,
        Row,
        Cell
    }

    public enum BestFitMode
    {
        Default,
        AllRows,
        VisibleRows,
        Smart,
        DistinctValues
    }

    public enum ShowSearchPanelMode
    {
        Default,
        Always,
        Never,
        HotKey
    }

    public enum CardLayout
    {
        Rows,
        Columns
    }

    public enum ExceptionMode
    {
        DisplayError,
        ThrowException,
        NoAction,
        Ignore
    }

    public enum DropPosition
    {
        Append,
        Before,
        After,
        Inside
    }
}
