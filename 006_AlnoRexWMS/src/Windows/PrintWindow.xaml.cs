/*
 * Lets the user pick a report file from one subfolder of the configured report path and a printer,
 * fills the report's parameters, and prints or previews it. File names ending in .rpt go through
 * Crystal Reports. Any other file is loaded as a DevExpress XtraReport layout and passed through
 * RestRequests.RenderReport before printing or preview. For any folder except Invoices, selecting
 * a form reads its parameters into listParameters and binds them to the list box, flagging those
 * with a matching PrintParameters row so a button can open ParameterBrowser. A Crystal print saves
 * the printer and form for Invoices, Labels or Shelves, a Crystal preview saves only the form, and
 * Set restores them next time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.ConnectionParameters;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using System.Data.OleDb;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using DevExpress.Xpf.LayoutControl;
using System.Net.Mail;
using AlnoRexWMS.Settings;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Drawing.Printing;
using System.Windows.Controls;
using CrystalDecisions.Windows.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using System.Windows.Controls.Primitives;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace AlnoRexWMS.Windows
{
    public partial class PrintWindow : ThemedWindow
    {
        /// <summary>
        /// Single value given to the report's first parameter when no per-parameter list exists.
        /// This is the case for Invoices, where the form handler builds none.
        /// </summary>
        public string parameter { get; set; }
        /// <summary>
        /// Subfolder name under Settings.RptPath. Paths are built by plain concatenation, RptPath +
        /// folder + "\\" + file, so RptPath must already end with its own separator.
        /// </summary>
        public string folder { get; set; }
        /// <summary>
        /// One row per prompt of the selected form, in the report's own parameter order. The
        /// DevExpress paths depend on that order because they assign by index. It is public, so it
        /// can also be set from outside.
        /// </summary>
        public ObservableCollection<ReportModel> listParameters { get; set; }
        /// <summary>
        /// Bare file names, without the directory, offered in cbForm.
        /// </summary>
        List<String> forms;
        /// <summary>
        /// Used to fetch the PrintParameters rows and to render DevExpress reports.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Result of the PrintParameters query; its first table is searched by CODE in the form
        /// handler and SimpleButton_Click. It stays null until a non-Invoices form has been
        /// selected.
        /// </summary>
        DataSet parameters;
        /// <summary>
        /// The four connection values read by Form1_ConfigureDataConnection.
        /// </summary>
        private string ServerName;
        private string DatabaseName;
        private string UserID;
        private string Password;
        /// <summary>
        /// Bumped on every form selection so a handler run can tell, after its await, whether a
        /// newer selection has replaced it.
        /// </summary>
        private int formSelectionVersion;


        /// <summary>
        /// InitializeComponent has to run before Set, because Set writes to cbPrinter, cbForm and
        /// lgFirst.
        /// </summary>
        public PrintWindow(string folder, string parameter)
        {
            this.parameter = parameter;
            this.folder = folder;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Fills both lists first, so a restored EditValue names an item that exists. It then
        /// replaces the default first-file selection with the printer and form last saved for this
        /// folder. Any exception, such as Directory.GetFiles failing on a missing folder, is only
        /// shown in a message box, and the window stays open with whatever was already filled.
        /// </summary>
        private async void Set()
        {
            try
            {
                DataTable backofficeSettings = ReadXml.Galaxy;

                cbPrinter.ItemsSource = PrinterSettings.InstalledPrinters;
                forms = new List<string>();
                // Every file in the folder is offered, whatever its extension. The print and
                // preview code later routes each file by its .rpt suffix.
                string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + folder + "\\");

                foreach (string file in filePaths)
                    forms.Add(Path.GetFileName(file));

                cbForm.ItemsSource = forms;
                // Defaults to the first file; a saved form name below replaces it.
                cbForm.SelectedIndex = 0;

                // A folder name other than these three gets no restored printer or form.
                switch (folder)
                {
                    case "Invoices":
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInvoicePrinter))
                            cbPrinter.EditValue = Properties.Settings.Default.LastInvoicePrinter;
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInvoiceForm))
                            cbForm.EditValue = Properties.Settings.Default.LastInvoiceForm;
                        // The form handler builds no parameter list for Invoices, so the window is
                        // shrunk to a height of 180 and the first layout group is centred
                        // vertically.
                        Height = 180;
                        lgFirst.VerticalAlignment = VerticalAlignment.Center;

                        break;
                    case "Labels":
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.LastLabelPrinter))
                            cbPrinter.EditValue = Properties.Settings.Default.LastLabelPrinter;
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.LastLabelForm))
                            cbForm.EditValue = Properties.Settings.Default.LastLabelForm;
                        break;
                    case "Shelves":
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.LastShelvesPrinter))
                            cbPrinter.EditValue = Properties.Settings.Default.LastShelvesPrinter;
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.LastShelvesForm))
                            cbForm.EditValue = Properties.Settings.Default.LastShelvesForm;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Opens the combo box's popup as soon as the left button is pressed on it, so one click
        /// shows the list.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cb = sender as ComboBoxEdit;
            if (cb != null) cb.IsPopupOpen = true;
        }

        /// <summary>
        /// Does nothing unless both a form and a printer are chosen. Non-.rpt files are handed to
        /// PrintDevExpress, which closes the window itself. Files ending in .rpt are printed here
        /// with Crystal Reports, then the choice is saved and the window closes. A failure is
        /// logged under PrintError and shown, and the window stays open.
        /// </summary>
        private async void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                    {
                        // EndsWith here is case-sensitive, so only a lower-case .rpt suffix takes
                        // the Crystal branch. A name ending in .RPT would be loaded as a
                        // DevExpress layout.
                        if (!cbForm.EditValue.ToString().EndsWith(".rpt"))
                        {
                            // PrintDevExpress is async void and returns to this handler at its
                            // first await. This handler's wait cursor and catch therefore don't
                            // cover the rendering, so that method carries its own.
                            PrintDevExpress();
                        }
                        else
                        {
                            string printername = cbPrinter.EditValue.ToString();

                            var CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            var CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();

                            DataTable dtConG = new DataTable();

                            // Only the first row of the MobileConnection table is used; its
                            // trimmed UserID and Password become the report's database logon. An
                            // empty table makes Rows[0] throw, which the catch reports.
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            // With no list, or an empty one, the single constructor value goes to
                            // the report's first parameter by position.
                            if (listParameters == null || listParameters.Count == 0)
                                cryRpt.SetParameterValue(0, parameter);
                            else
                            {
                                // Each value is tried against these en-US patterns; a match is
                                // passed as a DateTime and anything else as the raw string. For
                                // example, 12345 matches no pattern and is set as the text 12345.
                                // A month/day/year value with h:mm and AM or PM matches M/d/yyyy
                                // h:mm tt.
                                var formats = new string[] { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss", "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm" };
                                // Values are assigned by each row's parameter name.
                                for (int i = 0; i < listParameters.Count; i++)
                                {
                                    DateTime output;
                                    if (DateTime.TryParseExact(listParameters[i].Value, formats, new CultureInfo("en-US"), DateTimeStyles.None, out output))
                                    {
                                        cryRpt.SetParameterValue(listParameters[i].Name, output);
                                    }
                                    else
                                    {
                                        cryRpt.SetParameterValue(listParameters[i].Name, listParameters[i].Value);
                                    }
                                }
                            }
                            CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            }
                            cryRpt.PrintOptions.PrinterName = printername;
                            // Prints one collated copy; start and end page 0 print the whole
                            // report. The report is closed right after.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            cryRpt.Close();
                            // The printer and form are saved only once printing has returned, so
                            // Set restores them next time. Other folders save nothing.
                            switch (folder)
                            {
                                case "Invoices":
                                    Properties.Settings.Default.LastInvoicePrinter = cbPrinter.EditValue.ToString();
                                    Properties.Settings.Default.LastInvoiceForm = cbForm.EditValue.ToString();
                                    Properties.Settings.Default.Save();
                                    break;
                                case "Labels":
                                    Properties.Settings.Default.LastLabelPrinter = cbPrinter.EditValue.ToString();
                                    Properties.Settings.Default.LastLabelForm = cbForm.EditValue.ToString();
                                    Properties.Settings.Default.Save();
                                    break;
                                case "Shelves":
                                    Properties.Settings.Default.LastShelvesPrinter = cbPrinter.EditValue.ToString();
                                    Properties.Settings.Default.LastShelvesForm = cbForm.EditValue.ToString();
                                    Properties.Settings.Default.Save();
                                    break;
                            }
                            // The window closes only on this success path; an exception skips it.
                            Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the PrintError key before showing the
                // message.
                SetError.NewError("PrintError", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Needs only a form, not a printer. Non-.rpt files go to PreviewDevExpress. Files ending
        /// in .rpt are loaded, logged on and filled exactly as in BtnPrint_Click, then shown in a
        /// Crystal viewer. Unlike printing, the window stays open, and only the form name is saved.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    if (cbForm.EditValue != null)
                    {
                        if (!cbForm.EditValue.ToString().EndsWith(".rpt"))
                        {
                            PreviewDevExpress();
                        }
                        else
                        {
                            var CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            var CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();

                            DataTable dtConG = new DataTable();

                            // Same logon source as printing: the first row of MobileConnection.
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            if (listParameters == null || listParameters.Count == 0)
                                cryRpt.SetParameterValue(0, parameter);
                            else
                            {
                                var formats = new string[] { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss", "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm" };
                                for (int i = 0; i < listParameters.Count; i++)
                                {
                                    DateTime output;
                                    if (DateTime.TryParseExact(listParameters[i].Value, formats, new CultureInfo("en-US"), DateTimeStyles.None, out output))
                                    {
                                        cryRpt.SetParameterValue(listParameters[i].Name, output);
                                    }
                                    else
                                    {
                                        cryRpt.SetParameterValue(listParameters[i].Name, listParameters[i].Value);
                                    }
                                }
                            }

                            CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            }
                            Stream ms = cryRpt.ExportToStream(CrExportOptions.ExportFormatType);

                            // CrystalReportViewer is a Windows Forms control, so it is hosted in a
                            // temporary maximized WinForms Form. ShowDialog blocks until that form
                            // is closed, and only then is the report closed and disposed below.
                            using (var form = new System.Windows.Forms.Form())
                            {
                                var tempViewer = new CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                // Binding the loaded ReportDocument carries over the parameter
                                // values and logon set above.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }
                            cryRpt.Close();
                            cryRpt.Dispose();
                            // Preview stores only the form name, since no printer is involved.
                            switch (folder)
                            {
                                case "Invoices":
                                    Properties.Settings.Default.LastInvoiceForm = cbForm.EditValue.ToString();
                                    Properties.Settings.Default.Save();
                                    break;
                                case "Labels":
                                    Properties.Settings.Default.LastLabelForm = cbForm.EditValue.ToString();
                                    Properties.Settings.Default.Save();
                                    break;
                                case "Shelves":
                                    Properties.Settings.Default.LastShelvesForm = cbForm.EditValue.ToString();
                                    Properties.Settings.Default.Save();
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under PreviewClick, separately from print errors.
                SetError.NewError("PreviewClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Loads the selected file as an XtraReport layout and writes parameter values by position.
        /// It then sends the report to RestRequests.RenderReport and opens the returned report in a
        /// DevExpress print preview owned by this window. Being async void, it handles its own
        /// failures, logging them under PreviewDevExpress, and the window stays open.
        /// </summary>
        private async void PreviewDevExpress()
        {
            using (new WaitCursor())
            {
                try
                {
                    XtraReport report = new XtraReport();

                    report.LoadLayout(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());

                    var formats = new string[] { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss", "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm" };

                    // Same date-or-text assignment as the Crystal path, written
                    // into report.Parameters by index.
                    if (listParameters == null && report.Parameters.Count > 0)
                        report.Parameters[0].Value = parameter;
                    // Entry i of listParameters is written to report.Parameters[i]. This lines up
                    // only because CbForm_SelectedIndexChanged built the list from this same
                    // layout in order. An empty but non-null list assigns nothing here, whereas
                    // the Crystal path falls back to parameter when Count is 0.
                    for (var i = 0; listParameters != null && i < listParameters.Count; i++)
                    {
                        DateTime output;
                        if (DateTime.TryParseExact(listParameters[i].Value, formats, new CultureInfo("en-US"), DateTimeStyles.None, out output))
                        {
                            report.Parameters[i].Value = output;
                        }
                        else
                        {
                            report.Parameters[i].Value = listParameters[i].Value;
                        }
                    }

                    // The preview shows the report that RenderReport returns, not the locally
                    // loaded one.
                    XtraReport resultReport = await request.RenderReport(report);

                    DevExpress.Xpf.Printing.PrintHelper.ShowPrintPreview(this, resultReport);
                }
                catch (Exception ex)
                {
                    SetError.NewError("PreviewDevExpress", ex?.ToString(), ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Loads and fills parameters the same way as PreviewDevExpress, then prints the rendered
        /// report straight to the chosen printer and closes the window. Unlike the Crystal print
        /// branch, it does not save the last printer or form.
        /// </summary>
        private async void PrintDevExpress()
        {
            using (new WaitCursor())
            {
                try
                {
                    // Read before the await, so the printer chosen at click time is used even if
                    // the combo box changes during rendering.
                    string printername = cbPrinter.EditValue.ToString();

                    XtraReport report = new XtraReport();

                    report.LoadLayout(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());

                    var formats = new string[] { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss", "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm" };

                    // A null list puts the constructor value into the first parameter; otherwise
                    // values are assigned by position as in the preview.
                    if (listParameters == null && report.Parameters.Count > 0)
                        report.Parameters[0].Value = parameter;
                    for (var i = 0; listParameters != null && i < listParameters.Count; i++)
                    {
                        DateTime output;
                        if (DateTime.TryParseExact(listParameters[i].Value, formats, new CultureInfo("en-US"), DateTimeStyles.None, out output))
                        {
                            report.Parameters[i].Value = output;
                        }
                        else
                        {
                            report.Parameters[i].Value = listParameters[i].Value;
                        }
                    }

                    // The report sent to the printer is the one RenderReport returns.
                    XtraReport resultReport = await request.RenderReport(report);
                    // Hiding the status dialog lets the print run without an extra progress
                    // window.
                    resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                    resultReport.Print(printername);
                    // Reached only if Print returns without throwing; otherwise the catch shows
                    // the error and the window stays.
                    Close();
                }
                catch (Exception ex)
                {
                    SetError.NewError("PreviewDevExpress", ex?.ToString(), ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Replaces a DevExpress data source's connection with SQL Server authentication built from
        /// the four private connection fields.
        /// </summary>
        void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
        }

        /// <summary>
        /// For every folder except Invoices, rebuilds listParameters for the newly selected form
        /// and binds it to the list box. Both branches load the report and await the
        /// PrintParameters rows. Each parameter then becomes a ReportModel carrying its name, a
        /// caption, an input mask, a text flag and a browser flag.
        /// </summary>
        private async void CbForm_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Each run takes a new version number, and after the await only the latest run may
            // write listParameters. For example, picking form A (version 1) and then B (version 2)
            // before A's query returns makes A's run see 1 != 2 and return, so B's list stands.
            int version = ++formSelectionVersion;
            try
            {
                // A null EditValue makes ToString throw; the catch logs it under
                // Form_SelectedIndexChanged and shows the message.
                if (!cbForm.EditValue.ToString().EndsWith(".rpt"))
                {
                    if (folder != "Invoices")
                    {
                        XtraReport reportDocument = new XtraReport();
                        reportDocument.LoadLayout(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());
                        // The assignment comes before the version check, so parameters is replaced
                        // even by a run that then turns out to be stale.
                        parameters = await request.FillMobileCombobox("*", "PrintParameters where active=1");
                        if (version != formSelectionVersion)
                            return;
                        listParameters = new ObservableCollection<ReportModel>();
                        foreach (var item in ((XtraReport)reportDocument).Parameters)
                        {

                            var test = item.Name;
                            var type = item.Type.Name;
                            bool hasBrowser = false;
                            // A parameter is flagged for a browser button when some
                            // PrintParameters row has a CODE equal to its name, ignoring case.
                            DataRow tempRow = parameters.Tables[0].AsEnumerable().Where(p => p.Field<string>("CODE").Equals(item.Name, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                            if (tempRow != null)
                                hasBrowser = true;
                            // Types map as follows: string gets no mask; DateTime gets DateTime
                            // with yyyy-MM-dd; int, double or decimal get Numeric with n0; any
                            // other type gets no mask. Only DateTime sets isText false. For
                            // example, an int parameter named Qty with no description becomes
                            // Title Qty, MaskType Numeric, Mask n0, isText true.
                            listParameters.Add(new ReportModel()
                            {
                                Name = item.Name,
                                Title = string.IsNullOrEmpty(item.Description) ? item.Name : item.Description,
                                MaskType = (item.Type==typeof(string) ? "None" : item.Type == typeof(DateTime) ? "DateTime" : item.Type == typeof(DateTime) ? "DateTime" : ((item.Type == typeof(int) || item.Type == typeof(double) || item.Type == typeof(decimal)) ? "Numeric" : "None")),
                                Mask = (item.Type == typeof(string) ? "" : item.Type == typeof(DateTime) ? "yyyy-MM-dd" : item.Type == typeof(DateTime) ? "g" : ((item.Type == typeof(int) || item.Type == typeof(double) || item.Type == typeof(decimal)) ? "n0" : "")),
                                Value = "",
                                isText = (item.Type == typeof(DateTime) ? false : true),
                                hasBrowser = hasBrowser
                            });
                        }
                        // Bound only after the loop, so the list box receives the finished
                        // collection.
                        listbox.ItemsSource = listParameters;
                    }
                }
                else
                {
                    if (folder != "Invoices")
                    {
                        // Same steps for Crystal reports, reading ParameterFields instead. The
                        // document is opened only to read its prompts, and it is closed and
                        // disposed on both the stale path and the normal path.
                        ReportDocument reportDocument = new ReportDocument();
                        reportDocument.Load(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());
                        parameters = await request.FillMobileCombobox("*", "PrintParameters where active=1");
                        if (version != formSelectionVersion)
                        {
                            reportDocument.Close();
                            reportDocument.Dispose();
                            return;
                        }
                        listParameters = new ObservableCollection<ReportModel>();
                        for (int i = 0; i < reportDocument.ParameterFields.Count; i++)
                        {
                            var test = reportDocument.ParameterFields[i];
                            // Fields tied to any report other than MainReport, such as subreport
                            // fields, are skipped, so only the main report's prompts are listed.
                            if (!string.IsNullOrEmpty(test.ReportName) && test.ReportName != "MainReport")
                                continue;
                            bool hasBrowser = false;
                            DataRow tempRow = parameters.Tables[0].AsEnumerable().Where(p => p.Field<string>("CODE").Equals(reportDocument.ParameterFields[i].Name, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                            if (tempRow != null)
                                hasBrowser = true;
                            // String, Date, DateTime and Number kinds map to no mask, yyyy-MM-dd,
                            // g and n0. Only Date sets isText false, so DateTime prompts stay text
                            // inputs.
                            listParameters.Add(new ReportModel()
                            {
                                Name = reportDocument.ParameterFields[i].Name,
                                Title = string.IsNullOrEmpty(reportDocument.ParameterFields[i].PromptText) ? reportDocument.ParameterFields[i].Name : reportDocument.ParameterFields[i].PromptText,
                                MaskType = (reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.StringParameter ? "None" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? "DateTime" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateTimeParameter ? "DateTime" : (reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.NumberParameter ? "Numeric" : "None")),
                                Mask = (reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.StringParameter ? "" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? "yyyy-MM-dd" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateTimeParameter ? "g" : (reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.NumberParameter ? "n0" : "")),
                                Value = "",
                                isText = (reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? false : true),
                                hasBrowser = hasBrowser
                            }
                                );
                        }
                        reportDocument.Close();
                        reportDocument.Dispose();
                        listbox.ItemsSource = listParameters;
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Form_SelectedIndexChanged", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Takes the clicked button's Content as a parameter code and matches it, ignoring case,
        /// against the PrintParameters rows. That row's CODE, QUERY and VALUE open a modal
        /// ParameterBrowser owned by this window. With no match, or before any form has loaded
        /// parameters, the resulting null dereference lands in the catch, and only the message is
        /// shown.
        /// </summary>
        private void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as SimpleButton;
                var row = parameters.Tables[0].AsEnumerable().Where(p => p.Field<string>("CODE").Equals(btn.Content.ToString(), StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                var parameterBrowser = new ParameterBrowser(this, row["CODE"].ToString(), row["QUERY"].ToString(), row["VALUE"].ToString());
                parameterBrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Writes a value into the first row whose Name equals code exactly, case included, unlike
        /// the case-insensitive CODE lookups. Setting Value raises PropertyChanged, so a bound
        /// editor shows it. An unknown code throws from First, and a null listParameters throws
        /// from Where; both are shown as a message.
        /// </summary>
        public void PickValue(string value, string code)
        {
            try
            {
                listParameters.Where(x => x.Name == code).First().Value = value;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); 
            }
        }
        /// <summary>
        /// Row bound in the parameter list box. Only Value raises PropertyChanged, so the UI won't
        /// see later changes to the other properties. Writing the public _Value directly also skips
        /// the notification.
        /// </summary>
        public class ReportModel : INotifyPropertyChanged
        {
            public string Name { get; set; }
            public string Title { get; set; }
            public string MaskType { get; set; }
            public string Mask { get; set; }
            public string _Value { get; set; }
            public string Value
            {
                get
                {
                    return _Value;
                }
                set
                {
                    _Value = value;
                    OnPropertyChanged("Value");
                }
            }
            public bool isText { get; set; }
            public bool hasBrowser { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged only when a handler is attached; with none it does nothing.
            /// </summary>
            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
