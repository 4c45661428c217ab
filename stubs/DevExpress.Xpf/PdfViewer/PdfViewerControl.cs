// Stands in for DevExpress.Xpf.PdfViewer.PdfViewerControl (DevExpress 21.2). A PDF renderer is an engine, so this is
// a plain stand-in: the document (a file path, Uri, stream or bytes) is shown by the system's browser control.
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.PdfViewer
{
    public class PdfViewerControl : HostControl
    {
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register(
            nameof(DocumentSource), typeof(object), typeof(PdfViewerControl), new PropertyMetadata(null, (d, e) => ((PdfViewerControl)d).Show(e.NewValue)));

        private readonly WebBrowser browser = new WebBrowser();

        public PdfViewerControl()
        {
            HostedChild = browser;
        }

        public object DocumentSource
        {
            get => GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        /// <summary>
        /// The stub does not render the PDF itself, unlike DevExpress; it navigates the system
        /// WebBrowser control to the file, so what appears depends on the machine's PDF handler.
        /// </summary>
        private void Show(object source)
        {
            switch (source)
            {
                case null:
                    browser.Navigate("about:blank");
                    break;
                case Uri uri:
                    browser.Navigate(uri);
                    break;
                case string path:
                    browser.Navigate(new Uri(Path.GetFullPath(path)));
                    break;
                case byte[] bytes:
                    browser.Navigate(new Uri(WriteTemp(bytes)));
                    break;
                case Stream stream:
                    using (var memory = new MemoryStream())
                    {
                        stream.CopyTo(memory);
                        browser.Navigate(new Uri(WriteTemp(memory.ToArray())));
                    }
                    break;
                default:
                    throw new ArgumentException("The document source must be a path, Uri, stream or bytes.", nameof(source));
            }
        }

        private static string WriteTemp(byte[] bytes)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, bytes);
            return path;
        }
    }
}
