// Stands in for DevExpress.Xpf.Printing (DevExpress 21.2): print previews of a grid's rows and of a rendered
// report, shown as a WPF FlowDocument in a window with a Print button (WPF PrintDialog).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Printing
{
    public static class PrintHelper
    {
        /// <summary>Shows the report's rendered pages (rendering it first if needed).</summary>
        public static void ShowPrintPreview(Window owner, XtraReport report)
        {
            if (report.PrintingSystem.Document_IsEmpty)
                report.CreateDocument();
            var document = PrintPreview.NewDocument();
            foreach (var page in report.PrintingSystem.Pages)
            {
                var paragraph = new Paragraph { BreakPageBefore = document.Blocks.Count > 0 };
                foreach (var line in page)
                {
                    paragraph.Inlines.Add(new Run(line));
                    paragraph.Inlines.Add(new LineBreak());
                }
                document.Blocks.Add(paragraph);
            }
            PrintPreview.Show(owner, report.DisplayName ?? report.Name, document);
        }

        /// <summary>
        /// This only forwards to ShowPrintPreview, and Show opens its window with ShowDialog, so
        /// both calls are modal; in DevExpress only ShowPrintPreviewDialog is modal.
        /// </summary>
        public static void ShowPrintPreviewDialog(Window owner, XtraReport report) => ShowPrintPreview(owner, report);
    }

    internal static class PrintPreview
    {
        public static FlowDocument NewDocument() =>
            new FlowDocument { FontFamily = new FontFamily("Segoe UI"), FontSize = 11, PagePadding = new Thickness(40), ColumnWidth = double.PositiveInfinity };

        /// <summary>Shows a table (headers and rows of cell texts) in a preview window.</summary>
        public static void ShowTable(Window owner, string title, IList<string> headers, IList<IList<string>> rows)
        {
            var document = NewDocument();
            var table = new Table { CellSpacing = 0, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0.5) };
            foreach (var header in headers)
                table.Columns.Add(new TableColumn());
            var group = new TableRowGroup();
            var headerRow = new TableRow { FontWeight = FontWeights.Bold, Background = Brushes.LightGray };
            foreach (var header in headers)
                headerRow.Cells.Add(Cell(header));
            group.Rows.Add(headerRow);
            foreach (var row in rows)
            {
                var tableRow = new TableRow();
                foreach (var text in row)
                    tableRow.Cells.Add(Cell(text));
                group.Rows.Add(tableRow);
            }
            table.RowGroups.Add(group);
            document.Blocks.Add(table);
            Show(owner, title, document);
        }

        public static void Show(Window owner, string title, FlowDocument document)
        {
            var reader = new FlowDocumentReader { Document = document, ViewingMode = FlowDocumentReaderViewingMode.Page };
            var print = new Button { Content = "Print", Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2), HorizontalAlignment = HorizontalAlignment.Left };
            print.Click += (s, e) =>
            {
                var dialog = new PrintDialog();
                if (dialog.ShowDialog() == true)
                    dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, title ?? "");
            };
            var panel = new DockPanel();
            DockPanel.SetDock(print, Dock.Top);
            panel.Children.Add(print);
            panel.Children.Add(reader);
            var window = new Window { Title = title ?? "", Content = panel, Width = 900, Height = 700, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            if (owner != null && owner.IsLoaded)
                window.Owner = owner;
            window.ShowDialog();
        }

        private static TableCell Cell(string text) =>
            new TableCell(new Paragraph(new Run(text ?? ""))) { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0.5), Padding = new Thickness(3, 1, 3, 1) };
    }
}
