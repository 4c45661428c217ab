/*
 * Extracts a PDF's text with PdfPig into one string, each page's text followed by a line break.
 */
using System.Text;
using UglyToad.PdfPig;

namespace AlnoRexWMS.Entities
{
    public static class PdfReaderService
{
        public static string ReadPdf(string path)
        {
            var stringBuiler = new StringBuilder();

            using (PdfDocument document = PdfDocument.Open(path))
            {
                for (int i = 0; i < document.NumberOfPages; i++)
                {
                    // PdfPig numbers pages from 1, so the zero-based loop index is shifted; a file
                    // with no pages yields an empty string.
                    int pageIndex = i + 1;
                    stringBuiler.AppendLine(document.GetPage(pageIndex).Text);
                }
            }

            return stringBuiler.ToString(); // exporting pdf text..
        }
    }
}
