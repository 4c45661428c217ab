// Stand-in for CrystalDecisions.CrystalReports.Engine.ReportDocument (Crystal Reports runtime, not served by NuGet).
// A plain renderer: it loads a report file by path, keeps the logon and the parameter values it is given, and renders
// a text page (report, file, parameters) to PDF or HTML, or prints that page to the named printer. It does not read
// the .rpt layout itself, so the parameter fields are the ones the caller sets.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class PrintOptions
    {
        public string PrinterName { get; set; }
    }

    public class SummaryInfo
    {
        public string ReportTitle { get; set; }
        public string ReportSubject { get; set; }
        public string ReportComments { get; set; }
    }

    public class ReportDocument : IDisposable
    {
        private string logonUser;

        public string FileName { get; private set; }
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public PrintOptions PrintOptions { get; } = new PrintOptions();
        public SummaryInfo SummaryInfo { get; } = new SummaryInfo();
        public ParameterFields ParameterFields { get; } = new ParameterFields();

        public void Load(string filename)
        {
            // A missing or empty path throws FileNotFoundException in this stub, where Crystal
            // Reports throws its own LoadSaveReportException.
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
                throw new FileNotFoundException("Invalid report file path.", filename);
            FileName = filename;
            ParameterFields.Clear();
            SummaryInfo.ReportTitle = Path.GetFileNameWithoutExtension(filename);
        }

        /// <summary>
        /// The password argument is dropped and no database is reached here, while Crystal Reports
        /// applies the user and password to the report's table connections; only the user name is
        /// kept, and it appears on the rendered page.
        /// </summary>
        public void SetDatabaseLogon(string user, string password)
        {
            CheckLoaded();
            logonUser = user;
        }

        public void SetParameterValue(int index, object value)
        {
            CheckLoaded();
            if (index < 0)
                throw new ArgumentOutOfRangeException(nameof(index));
            while (ParameterFields.Count <= index)
                ParameterFields.Add(new ParameterField { Name = "Parameter" + ParameterFields.Count, ReportName = "" });
            SetValue(ParameterFields[index], value);
        }

        public void SetParameterValue(string name, object value)
        {
            CheckLoaded();
            ParameterField field = null;
            for (int i = 0; i < ParameterFields.Count && field == null; i++)
                if (ParameterFields[i].Name == name)
                    field = ParameterFields[i];
            if (field == null)
                ParameterFields.Add(field = new ParameterField { Name = name, ReportName = "" });
            SetValue(field, value);
        }

        private static void SetValue(ParameterField field, object value)
        {
            field.CurrentValue = value;
            field.ParameterValueType = value is DateTime ? ParameterValueKind.DateTimeParameter
                : value is int || value is long || value is decimal || value is double || value is float ? ParameterValueKind.NumberParameter
                : ParameterValueKind.StringParameter;
        }

        public Stream ExportToStream(ExportFormatType formatType)
        {
            CheckLoaded();
            // Every format other than PortableDocFormat, HTML32 and HTML40 included, gives the
            // same one HTML page here, while Crystal Reports renders each export format in its own
            // way.
            byte[] bytes = formatType == ExportFormatType.PortableDocFormat ? RenderPdf(RenderLines()) : RenderHtml(RenderLines());
            return new MemoryStream(bytes);
        }

        /// <summary>
        /// startPageN and endPageN are ignored, so exactly one page is printed, unlike Crystal
        /// Reports, which prints the requested page range and treats 0 and 0 as all pages.
        /// </summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            CheckLoaded();
            List<string> lines = RenderLines();
            using (PrintDocument document = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(PrintOptions.PrinterName))
                    document.PrinterSettings.PrinterName = PrintOptions.PrinterName;
                document.PrinterSettings.Copies = (short)Math.Max(1, nCopies);
                document.PrinterSettings.Collate = collated;
                document.DocumentName = SummaryInfo.ReportTitle;
                document.PrintPage += (sender, e) =>
                {
                    using (Font font = new Font(FontFamily.GenericSansSerif, 10))
                    {
                        float y = e.MarginBounds.Top;
                        foreach (string line in lines)
                        {
                            e.Graphics.DrawString(line, font, Brushes.Black, e.MarginBounds.Left, y);
                            y += font.GetHeight(e.Graphics);
                        }
                    }
                    e.HasMorePages = false;
                };
                document.Print();
            }
        }

        public void Close()
        {
            FileName = null;
            logonUser = null;
            ParameterFields.Clear();
        }

        public void Dispose() => Close();

        /// <summary>The page this renderer draws: title, report file, logon and the parameter values.</summary>
        internal List<string> RenderLines()
        {
            List<string> lines = new List<string> { SummaryInfo.ReportTitle ?? "", "Report: " + FileName };
            if (!string.IsNullOrEmpty(logonUser))
                lines.Add("Database user: " + logonUser);
            for (int i = 0; i < ParameterFields.Count; i++)
                lines.Add(ParameterFields[i].Name + " = " + Convert.ToString(ParameterFields[i].CurrentValue, CultureInfo.InvariantCulture));
            return lines;
        }

        private void CheckLoaded()
        {
            if (FileName == null)
                throw new InvalidOperationException("Load report failed.");
        }

        private static byte[] RenderHtml(List<string> lines)
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(lines[0])).Append("</title></head><body>");
            foreach (string line in lines)
                html.Append("<p>").Append(WebUtility.HtmlEncode(line)).Append("</p>");
            html.Append("</body></html>");
            return Encoding.UTF8.GetBytes(html.ToString());
        }

        private static byte[] RenderPdf(List<string> lines)
        {
            StringBuilder content = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
            foreach (string line in lines)
            {
                StringBuilder text = new StringBuilder();
                foreach (char c in line)
                    text.Append(c == '(' || c == ')' || c == '\\' ? "\\" + c : c > 126 || c < 32 ? "?" : c.ToString());
                content.Append('(').Append(text).Append(") Tj T*\n");
            }
            content.Append("ET");

            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
