/*
 * Picks a grid cell's template from the VerticalRowData behind its row, and falls back to the base
 * selector when that row has no CellTemplate.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.VGrid
{
    public class DefaultCellTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(Object item, DependencyObject container)
        {
            // Expects the item to be an EditGridCellData whose row object is a VerticalRowData.
            VerticalRowData rowData = (item as EditGridCellData).RowData.Row as VerticalRowData;
            if(rowData.CellTemplate == null)
                return base.SelectTemplate(item, container);
            return rowData.CellTemplate;
        }
    }
}
