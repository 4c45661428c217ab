// Stands in for DevExpress.XtraPrinting (DevExpress 21.2): the printing system that holds a report's rendered
// document, loads/saves it and raises StartPrint before it goes to the printer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Xml.Linq;

namespace DevExpress.XtraPrinting
{
    public class PrintDocumentEventArgs : EventArgs
    {
        public PrintDocumentEventArgs(PrintDocument printDocument)
        {
            PrintDocument = printDocument;
        }

        public PrintDocument PrintDocument { get; }
    }

    public delegate void PrintDocumentEventHandler(object sender, PrintDocumentEventArgs e);

    public class PrintingSystemBase
    {
        /// <summary>The rendered document: one list of text lines per page.</summary>
        internal List<List<string>> Pages { get; } = new List<List<string>>();

        public bool ShowPrintStatusDialog { get; set; } = true;

        public event PrintDocumentEventHandler StartPrint;

        internal bool Document_IsEmpty => Pages.Count == 0;

        internal void ClearContent() => Pages.Clear();

        /// <summary>Loads a document written by SaveDocument.</summary>
        public void LoadDocument(Stream stream)
        {
            // This reads only the Document/Page/Line XML that SaveDocument here writes, not
            // DevExpress's PRNX format.
            var root = XDocument.Load(stream).Root;
            if (root == null || root.Name.LocalName != "Document")
                throw new InvalidDataException("The stream holds no report document.");
            Pages.Clear();
            foreach (var page in root.Elements("Page"))
            {
                var lines = new List<string>();
                foreach (var line in page.Elements("Line"))
                    lines.Add(line.Value);
                Pages.Add(lines);
            }
        }

        public void SaveDocument(Stream stream)
        {
            var root = new XElement("Document");
            foreach (var page in Pages)
            {
                var element = new XElement("Page");
                foreach (var line in page)
                    element.Add(new XElement("Line", line));
                root.Add(element);
            }
            new XDocument(root).Save(stream);
        }

        /// <summary>Sends the document's pages to the printer (the default printer when printerName is empty).</summary>
        internal void Print(string printerName)
        {
            using (var document = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName))
                    document.PrinterSettings.PrinterName = printerName;
                // No status dialog is shown whatever ShowPrintStatusDialog says. DevExpress shows
                // one when it is true.
                document.PrintController = new StandardPrintController();
                StartPrint?.Invoke(this, new PrintDocumentEventArgs(document));
                int pageIndex = 0;
                document.PrintPage += (s, e) =>
                {
                    using (var font = new Font(FontFamily.GenericMonospace, 10))
                    {
                        float y = e.MarginBounds.Top;
                        if (pageIndex < Pages.Count)
                            foreach (var line in Pages[pageIndex])
                            {
                                e.Graphics.DrawString(line, font, Brushes.Black, e.MarginBounds.Left, y);
                                y += font.GetHeight(e.Graphics);
                            }
                    }
                    pageIndex++;
                    e.HasMorePages = pageIndex < Pages.Count;
                };
                document.Print();
            }
        }
    }

    public class PrintingSystem : PrintingSystemBase
    {
    }
}
