// Stands in for DevExpress.Xpf.Reports.UserDesigner.ReportDesigner (DevExpress 21.2). The report designer is an
// engine's editor, so this is a plain stand-in over the report stand-in's layout: each open document (a tab) edits a
// report's name, MS SQL connection and parameters, and opens/saves the layout file (XtraReport.LoadLayout /
// SaveLayoutToXml). Closing a document raises DocumentClosing, which may cancel it.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Core.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner
{
    public class ReportDesignerDocumentClosingEventArgs : CancelEventArgs
    {
        public ReportDesignerDocumentClosingEventArgs(ReportDesignerDocument document)
        {
            Document = document;
        }

        public ReportDesignerDocument Document { get; }
    }

    public delegate void ReportDesignerDocumentClosingEventHandler(object sender, ReportDesignerDocumentClosingEventArgs e);

    /// <summary>A parameter row being edited.</summary>
    public class ReportDesignerParameter
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; } = typeof(string).FullName;
        public string Value { get; set; }
    }

    public class ReportDesignerDocument
    {
        private readonly ReportDesigner designer;
        private readonly TextBox name = new TextBox();
        private readonly TextBox server = new TextBox();
        private readonly TextBox database = new TextBox();
        private readonly TextBox user = new TextBox();
        private readonly ObservableCollection<ReportDesignerParameter> parameters = new ObservableCollection<ReportDesignerParameter>();

        internal ReportDesignerDocument(ReportDesigner designer, XtraReport report, string filePath)
        {
            this.designer = designer;
            FilePath = filePath;
            Report = report ?? new XtraReport();
            name.Text = Report.DisplayName ?? Report.Name ?? "";
            if ((Report.DataSource as SqlDataSource)?.Connection?.ConnectionParameters is MsSqlConnectionParameters ms)
            {
                server.Text = ms.ServerName;
                database.Text = ms.DatabaseName;
                user.Text = ms.UserName;
            }
            foreach (var parameter in Report.Parameters)
                parameters.Add(new ReportDesignerParameter
                {
                    Name = parameter.Name,
                    Description = parameter.Description,
                    Type = (parameter.Type ?? typeof(string)).FullName,
                    Value = Convert.ToString(parameter.Value)
                });
            var form = new System.Windows.Controls.Grid();
            form.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            form.ColumnDefinitions.Add(new ColumnDefinition());
            AddRow(form, "Name", name);
            AddRow(form, "SQL Server", server);
            AddRow(form, "Database", database);
            AddRow(form, "User", user);
            var grid = new DataGrid { ItemsSource = parameters, AutoGenerateColumns = true, CanUserAddRows = true, Margin = new Thickness(4) };
            var panel = new DockPanel();
            DockPanel.SetDock(form, Dock.Top);
            panel.Children.Add(form);
            panel.Children.Add(new GroupBox { Header = "Parameters", Content = grid });
            Tab = new TabItem { Header = Title, Content = panel, Tag = this };
        }

        public XtraReport Report { get; }
        public string FilePath { get; private set; }
        public string Title => string.IsNullOrEmpty(FilePath) ? (string.IsNullOrEmpty(name.Text) ? "Report" : name.Text) : System.IO.Path.GetFileName(FilePath);

        internal TabItem Tab { get; }

        /// <summary>Closes the document (after DocumentClosing, unless canceled); with save, it is saved first.</summary>
        public bool Close(bool save = true)
        {
            if (save && !string.IsNullOrEmpty(FilePath))
                Save(FilePath);
            return designer.CloseDocument(this);
        }

        public void Save(string filePath)
        {
            Report.Name = name.Text;
            Report.DisplayName = name.Text;
            var connection = new MsSqlConnectionParameters(server.Text, database.Text, user.Text, null, MsSqlAuthorizationType.SqlServer);
            if (Report.DataSource is SqlDataSource source)
                source.Connection = new SqlDataConnection(source.ConnectionName, connection);
            else if (!string.IsNullOrEmpty(server.Text))
                Report.DataSource = new SqlDataSource("Connection", connection);
            Report.Parameters.Clear();
            foreach (var row in parameters.Where(p => !string.IsNullOrEmpty(p.Name)))
            {
                var type = System.Type.GetType(row.Type ?? "", false) ?? typeof(string);
                Report.Parameters.Add(new Parameter { Name = row.Name, Description = row.Description, Type = type, Value = row.Value });
            }
            Report.SaveLayoutToXml(filePath);
            FilePath = filePath;
            Tab.Header = Title;
        }

        private static void AddRow(System.Windows.Controls.Grid form, string label, TextBox box)
        {
            int row = form.RowDefinitions.Count;
            form.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var text = new TextBlock { Text = label, Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            System.Windows.Controls.Grid.SetRow(text, row);
            box.Margin = new Thickness(4);
            System.Windows.Controls.Grid.SetRow(box, row);
            System.Windows.Controls.Grid.SetColumn(box, 1);
            form.Children.Add(text);
            form.Children.Add(box);
        }
    }

    public class ReportDesigner : HostControl
    {
        private readonly TabControl tabs = new TabControl();
        private readonly ObservableCollection<ReportDesignerDocument> documents = new ObservableCollection<ReportDesignerDocument>();

        public ReportDesigner()
        {
            var bar = new ToolBar();
            bar.Items.Add(Command("New", () => OpenDocument(new XtraReport())));
            bar.Items.Add(Command("Open...", OpenFile));
            bar.Items.Add(Command("Save...", SaveFile));
            bar.Items.Add(Command("Close", () => ActiveDocument?.Close(false)));
            var panel = new DockPanel();
            DockPanel.SetDock(bar, Dock.Top);
            panel.Children.Add(bar);
            panel.Children.Add(tabs);
            HostedChild = panel;
            Documents = new ReadOnlyObservableCollection<ReportDesignerDocument>(documents);
            OpenDocument(new XtraReport());
        }

        public ReadOnlyObservableCollection<ReportDesignerDocument> Documents { get; }

        private ReportDesignerDocument ActiveDocument => (tabs.SelectedItem as TabItem)?.Tag as ReportDesignerDocument;

        public event ReportDesignerDocumentClosingEventHandler DocumentClosing;

        private ReportDesignerDocument OpenDocument(XtraReport report) => Add(new ReportDesignerDocument(this, report, null));

        private ReportDesignerDocument OpenDocument(string filePath)
        {
            var report = new XtraReport();
            report.LoadLayout(filePath);
            return Add(new ReportDesignerDocument(this, report, filePath));
        }

        internal bool CloseDocument(ReportDesignerDocument document)
        {
            var args = new ReportDesignerDocumentClosingEventArgs(document);
            DocumentClosing?.Invoke(this, args);
            if (args.Cancel)
                return false;
            tabs.Items.Remove(document.Tab);
            documents.Remove(document);
            return true;
        }

        private ReportDesignerDocument Add(ReportDesignerDocument document)
        {
            documents.Add(document);
            tabs.Items.Add(document.Tab);
            tabs.SelectedItem = document.Tab;
            return document;
        }

        private void OpenFile()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Report layouts (*.repx)|*.repx|All files (*.*)|*.*" };
            if (dialog.ShowDialog(Window.GetWindow(this)) == true)
                OpenDocument(dialog.FileName);
        }

        private void SaveFile()
        {
            var document = ActiveDocument;
            if (document == null)
                return;
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "Report layouts (*.repx)|*.repx", FileName = document.Title };
            if (dialog.ShowDialog(Window.GetWindow(this)) == true)
                document.Save(dialog.FileName);
        }

        private static Button Command(string text, Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(2) };
            button.Click += (s, e) => action();
            return button;
        }
    }
}
