// Stands in for DevExpress.XtraReports.UI.XtraReport (DevExpress 21.2). The report engine is a renderer, so this is
// a plain stand-in: a layout (name, SQL data source, parameters) saved to and loaded from XML, a document rendered as
// text pages (title and parameter values) once the data source's connection opens, and printing through
// System.Drawing.Printing.
using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport
    {
        private PrintingSystemBase printingSystem;

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public object DataSource { get; set; }
        public string PrinterName { get; set; }
        public ParameterCollection Parameters { get; } = new ParameterCollection();

        public PrintingSystemBase PrintingSystem => printingSystem ?? (printingSystem = new PrintingSystem());

        public void Dispose()
        {
            printingSystem = null;
        }

        /// <summary>Loads a layout saved by SaveLayoutToXml from a file.</summary>
        public void LoadLayout(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
                LoadLayoutFromXml(stream);
        }

        public void LoadLayoutFromXml(Stream stream)
        {
            // This reads only the XML written by SaveLayoutToXml here, so a layout saved by
            // DevExpress does not load.
            var root = XDocument.Load(stream).Root;
            if (root == null || root.Name.LocalName != "XtraReport")
                throw new InvalidDataException("The layout is not a report layout.");
            Name = (string)root.Attribute("Name");
            DisplayName = (string)root.Attribute("DisplayName") ?? Name;
            DataSource = null;
            var source = root.Element("SqlDataSource");
            if (source != null)
            {
                DataConnectionParametersBase connectionParameters = null;
                var connection = source.Element("MsSqlConnection");
                if (connection != null)
                {
                    MsSqlAuthorizationType authorization;
                    Enum.TryParse((string)connection.Attribute("AuthorizationType"), out authorization);
                    connectionParameters = new MsSqlConnectionParameters(
                        (string)connection.Attribute("ServerName"), (string)connection.Attribute("DatabaseName"),
                        (string)connection.Attribute("UserName"), (string)connection.Attribute("Password"), authorization);
                }
                DataSource = new SqlDataSource((string)source.Attribute("ConnectionName"), connectionParameters) { Name = (string)source.Attribute("Name") };
            }
            Parameters.Clear();
            foreach (var element in root.Elements("Parameters").Elements("Parameter"))
            {
                var type = Type.GetType((string)element.Attribute("Type") ?? "System.String", false) ?? typeof(string);
                var text = (string)element.Attribute("Value");
                Parameters.Add(new Parameter
                {
                    Name = (string)element.Attribute("Name"),
                    Description = (string)element.Attribute("Description"),
                    Type = type,
                    Value = text == null ? null : ConvertValue(text, type)
                });
            }
            PrintingSystem.ClearContent();
        }

        /// <summary>Writes the layout (name, data source connection, parameters) as XML.</summary>
        public void SaveLayoutToXml(Stream stream)
        {
            var root = new XElement("XtraReport",
                new XAttribute("Name", Name ?? ""),
                new XAttribute("DisplayName", DisplayName ?? Name ?? ""));
            if (DataSource is SqlDataSource source)
            {
                var element = new XElement("SqlDataSource",
                    new XAttribute("Name", source.Name ?? ""),
                    new XAttribute("ConnectionName", source.ConnectionName ?? source.Connection?.Name ?? ""));
                if (source.Connection?.ConnectionParameters is MsSqlConnectionParameters ms)
                    element.Add(new XElement("MsSqlConnection",
                        new XAttribute("ServerName", ms.ServerName ?? ""),
                        new XAttribute("DatabaseName", ms.DatabaseName ?? ""),
                        new XAttribute("UserName", ms.UserName ?? ""),
                        new XAttribute("AuthorizationType", ms.AuthorizationType)));
                root.Add(element);
            }
            var parameters = new XElement("Parameters");
            foreach (var parameter in Parameters)
            {
                var element = new XElement("Parameter",
                    new XAttribute("Name", parameter.Name ?? ""),
                    new XAttribute("Type", (parameter.Type ?? typeof(string)).FullName));
                if (parameter.Description != null)
                    element.Add(new XAttribute("Description", parameter.Description));
                if (parameter.Value != null)
                    element.Add(new XAttribute("Value", Convert.ToString(parameter.Value, CultureInfo.InvariantCulture)));
                parameters.Add(element);
            }
            root.Add(parameters);
            new XDocument(root).Save(stream);
        }

        public void SaveLayoutToXml(string fileName)
        {
            using (var stream = File.Create(fileName))
                SaveLayoutToXml(stream);
        }

        /// <summary>
        /// Renders the document: the SQL data source raises ConfigureDataConnection and opens its connection,
        /// then one page with the title and the parameter values is written.
        /// </summary>
        public void CreateDocument()
        {
            (DataSource as SqlDataSource)?.Fill();
            PrintingSystem.ClearContent();
            // There is always a single page of title and parameter lines. Rows from the data
            // source are never rendered, as DevExpress would render them.
            var page = new System.Collections.Generic.List<string>();
            page.Add(DisplayName ?? Name ?? "");
            foreach (var parameter in Parameters)
                page.Add((parameter.Description ?? parameter.Name) + ": " + Convert.ToString(parameter.Value, CultureInfo.CurrentCulture));
            PrintingSystem.Pages.Add(page);
        }

        /// <summary>Prints on printerName, or on PrinterName when it is empty; renders the document first if needed.</summary>
        public void Print(string printerName = "")
        {
            if (PrintingSystem.Document_IsEmpty)
                CreateDocument();
            PrintingSystem.Print(string.IsNullOrEmpty(printerName) ? PrinterName : printerName);
        }

        private static object ConvertValue(string text, Type type)
        {
            try
            {
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return text;
            }
        }
    }
}
