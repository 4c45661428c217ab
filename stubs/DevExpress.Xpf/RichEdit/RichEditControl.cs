// Stands in for DevExpress.Xpf.RichEdit.RichEditControl (DevExpress 21.2): a WPF RichTextBox. LoadDocument reads
// RTF, XAML and plain text through the RichTextBox, and the paragraphs' text of a .docx (Office Open XML) file.
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.RichEdit
{
    public class RichEditControl : HostControl
    {
        private readonly RichTextBox box = new RichTextBox { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

        public RichEditControl()
        {
            HostedChild = box;
        }

        public bool ReadOnly
        {
            get => box.IsReadOnly;
            set => box.IsReadOnly = value;
        }

        public FlowDocument Document => box.Document;

        public void LoadDocument(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            if (extension == ".docx")
            {
                box.Document = ReadDocx(fileName);
                return;
            }
            var document = new FlowDocument();
            var range = new TextRange(document.ContentStart, document.ContentEnd);
            using (var stream = File.OpenRead(fileName))
                range.Load(stream, extension == ".rtf" ? DataFormats.Rtf : extension == ".xaml" ? DataFormats.Xaml : DataFormats.Text);
            box.Document = document;
        }

        /// <summary>The paragraphs of word/document.xml, as text.</summary>
        private static FlowDocument ReadDocx(string fileName)
        {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            var document = new FlowDocument();
            using (var package = Package.Open(fileName, FileMode.Open, FileAccess.Read))
            {
                var part = package.GetPart(new System.Uri("/word/document.xml", System.UriKind.Relative));
                XDocument xml;
                using (var stream = part.GetStream())
                    xml = XDocument.Load(stream);
                foreach (var paragraph in xml.Descendants(w + "p"))
                {
                    string text = string.Concat(paragraph.Descendants().Where(e => e.Name == w + "t" || e.Name == w + "tab")
                        .Select(e => e.Name == w + "tab" ? "\t" : e.Value));
                    bool bold = paragraph.Descendants(w + "b").Any();
                    document.Blocks.Add(new Paragraph(new Run(text)) { FontWeight = bold ? FontWeights.Bold : FontWeights.Normal });
                }
            }
            return document;
        }
    }
}
