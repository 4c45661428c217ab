/*
 * Lists department orders for the current user in one of two modes chosen by the Type string: "TO"
 * uses the OrderDepartment browser module and its own saved settings, and any other value uses the
 * OrderFromDepartment equivalents. Set fills the view, details-view, report-file and printer
 * pickers and restores the last choices. Search loads the main grid through the shared REST client
 * and applies a stored column layout. Selecting a row, or changing the details view, runs that
 * view's stored query to fill the sub-grid. Double-click opens the document in a tab of the parent
 * window, and the print and preview buttons render each selected row with a Crystal .rpt file or a
 * DevExpress layout, saving the last form, printer and view to application settings.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Properties;
using AlnoRexWMS.Settings;
using AlnoRexWorkflows.Views;
using AlnoRexWorkflows.Windows;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWorkflows.Views
{
    public partial class OrdersDepartmentBrowser : UserControl
    {
        /// <summary>
        /// Shared REST client behind every view lookup, search, sub-grid query and DevExpress
        /// report render in this control.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Result of the last Search. Table 0 holds the rows bound to gcItems, and an optional
        /// table 1 carries a saved grid layout in its first row.
        /// </summary>
        private DataSet dsInvoices { get; set; }
        public virtual DataRowView Row { get; set; }
        /// <summary>
        /// Supplies the current user (name and department), the tab collection and the tab control
        /// used when a document is opened.
        /// </summary>
        public MainWindow parentWindow;
        private DataSet dsPrinters { get; set; }
        /// <summary>
        /// File names found in the Invoices folder under the report path and bound to cbReports.
        /// Print and preview join them back onto that folder.
        /// </summary>
        List<string> forms;
        /// <summary>
        /// Browser views for the main grid. The selected ID is passed to Search as BRWID and is
        /// remembered per mode.
        /// </summary>
        private DataSet dsViews { get; set; }
        /// <summary>
        /// Views whose stored query drives the sub-grid. The ID of the selected view is also the
        /// key for the per-user sub-grid layout.
        /// </summary>
        private DataSet dsViewsDetails { get; set; }
        /// <summary>
        /// "TO" selects the OrderDepartment module, SearchOrderDepartmentBrowser and the
        /// LastOrderDepartment* settings. Every other value selects the OrderFromDepartment
        /// counterparts.
        /// </summary>
        private string Type;
        /// <summary>
        /// Connection values handed to the DevExpress data connection in
        /// Form1_ConfigureDataConnection.
        /// </summary>
        private string ServerName, DatabaseName, UserID, Password;
        /// <summary>
        /// The data sets are created before InitializeComponent, and Set runs after it so the combo
        /// boxes exist. Because Set is async void, the constructor returns before its requests
        /// finish.
        /// </summary>
        public OrdersDepartmentBrowser(MainWindow parentWindow, string Type)
        {
            this.Type = Type;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. Null comes back as null. Here it is applied only to the user
        /// name.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Loads the view lists for the current mode, lists report files and printers, then
        /// restores the choices saved by earlier print, preview and search runs. Any exception
        /// outside the details-view binding ends the method, so later steps such as loading
        /// printers and restoring choices are skipped.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The two branches differ only in the module name used for the main views.
                if (Type == "TO")
                {
                    // The users "sysowner" and "admin" get every active view of the module. Every
                    // other user gets only views linked to them by an active BRWToUser row.
                    if (parentWindow.currentUser.Username == "sysowner" || parentWindow.currentUser.Username == "admin")
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                            @"brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='OrderDepartment' and brm.Program='Workflows'");
                    else
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                            @"brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='OrderDepartment' and a.active=1  and brm.Program='Workflows' and a.username='" + EscapeSql(parentWindow.currentUser.Username) + "'");

                    // Details views come from the InvoiceDetails module in both modes, with the
                    // same admin and per-user split.
                    if (parentWindow.currentUser.Username == "sysowner" || parentWindow.currentUser.Username == "admin")
                        dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                            @"brw inner join brm on brm.id=brmid where brw.active=1 and brm.Program='Workflows' and brm.module='InvoiceDetails'");
                    else
                        dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                            @"brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='InvoiceDetails' and a.active=1 and brm.Program='Workflows' and a.username='" + EscapeSql(parentWindow.currentUser.Username) + "'");
                }
                else
                {
                    if (parentWindow.currentUser.Username == "sysowner" || parentWindow.currentUser.Username == "admin")
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                            @"brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='OrderFromDepartment' and brm.Program='Workflows'");
                    else
                        dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                            @"brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='OrderFromDepartment' and a.active=1  and brm.Program='Workflows' and a.username='" + EscapeSql(parentWindow.currentUser.Username) + "'");

                    if (parentWindow.currentUser.Username == "sysowner" || parentWindow.currentUser.Username == "admin")
                        dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                            @"brw inner join brm on brm.id=brmid where brw.active=1 and brm.Program='Workflows' and brm.module='InvoiceDetails'");
                    else
                        dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                            @"brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='InvoiceDetails' and a.active=1 and brm.Program='Workflows' and a.username='" + EscapeSql(parentWindow.currentUser.Username) + "'");
                }

                // When no data set comes back for the views, the view and report pickers stay
                // unbound.
                if (dsViews != null)
                {
                    forms = new List<string>();
                    cbViews.ItemsSource = dsViews.Tables[0];
                    cbViews.ValueMember = "ID";
                    cbViews.DisplayMember = "Description";

                    // RptPath is concatenated directly, so it must end with a path separator. A
                    // missing Invoices folder throws, and the outer catch then skips printers and
                    // the restored choices.
                    string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + "Invoices\\");
                    foreach (string file in filePaths)
                        forms.Add(System.IO.Path.GetFileName(file));

                    cbReports.ItemsSource = forms;
                    // Preselects the first report file; a saved form name restored below overrides
                    // it.
                    cbReports.SelectedIndex = 0;
                }

                if (dsViewsDetails != null)
                {
                    // This has its own catch so a failure binding the details views is only
                    // written to the console and does not stop printers and saved choices from
                    // loading.
                    try
                    {
                        cbViewsDetails.ItemsSource = dsViewsDetails.Tables[0];
                        cbViewsDetails.ValueMember = "ID";
                        cbViewsDetails.DisplayMember = "Description";
                    }
                    catch(Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
                // InstalledPrinters yields printer names as strings, which is the form the print
                // paths read back with ToString and save.
                cbPrinters.ItemsSource = PrinterSettings.InstalledPrinters;

                // The grid stays empty until a Search fills it.
                gcItems.ItemsSource = null;
                // Restores the saved form, view and printer for the current mode. The view was
                // saved with ToString in Search, so it is parsed back to Int64. A non-numeric
                // saved value throws FormatException, which the outer catch reports.
                if (Type == "TO")
                {
                    if (!String.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserForm))
                        cbReports.EditValue = AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserForm;
                    if (!String.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserView))
                        cbViews.EditValue = Int64.Parse(AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserView);
                    if (!String.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserPrinter))
                        cbPrinters.EditValue = AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserPrinter;
                }
                else
                {
                    if (!String.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserForm))
                        cbReports.EditValue = AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserForm;
                    if (!String.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserView))
                        cbViews.EditValue = Int64.Parse(AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserView);
                    if (!String.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserPrinter))
                        cbPrinters.EditValue = AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserPrinter;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under a context name and then shown to the user. The same
                // pattern is used by every handler below.
                SetError.NewError("InitializeControlBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the selected document in a tab of the parent window, or switches to its tab if one
        /// with the same title is already open.
        /// </summary>
        private async void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // Reads the grid's selected item rather than the clicked row. With no selection,
                // row is null and the resulting exception is reported by the catch.
                System.Data.DataRowView row = gcItems.SelectedItem as DataRowView;

                string ID = row.Row["ID"].ToString();
                // Asks the server for the first type of the WDOC row through GetFirstWDotType.
                // When no data set comes back, the type stays "01".
                DataSet ds = await request.FillMobileCombobox(@"[dbo].[GetFirstWDotType](" + ID + ")", @"WDOC where ID=" + ID);
                string Type = "01";
                if (ds != null)
                {
                    // A data set with no rows throws here and is reported by the catch.
                    Type = ds.Tables[0].Rows[0][0].ToString();
                }

                System.Type TabType;

                // Types "06" and "07" open ReceiptDetails, and every other type opens
                // InvoiceDetails; for example, "07" gives ReceiptDetails and "01" gives
                // InvoiceDetails.
                if (Type == "06" || Type == "07")
                    TabType = typeof(ReceiptDetails);
                else
                    TabType = typeof(InvoiceDetails);


                // Activator needs a constructor on the chosen type that accepts (string, string,
                // MainWindow, string, this control). Without one it throws, and the catch reports
                // the error.
                var instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", this);

                // The tab title is the only key used to detect an already open document.
                TabModel tab = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");

                // If a tab with the same title exists, it is selected, and the control created
                // above is never added.
                bool found = false;
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Παραστατικό:" + ID)
                    {
                        tab = tabmodel;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs the same search as the search button and the Enter key. A null view is sent as an
        /// empty string.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search(teDateFrom.Text, teDateTo.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }
        /// <summary>
        /// Prints every selected row to the chosen printer. File names ending in ".rpt"
        /// (case-sensitive) go through Crystal Reports, and any other file goes through
        /// PrintDevExpress.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    if (cbReports.EditValue.ToString().EndsWith(".rpt"))
                    {
                        foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                        {
                            string ID = invoiceRow.Row["ID"].ToString();
                            // With no printer chosen, EditValue is null and the first row fails.
                            // The catch then reports the error and ends the loop.
                            string printername = cbPrinters.EditValue.ToString();
                            using (new WaitCursor())
                            {
                                DataTable dtGlx = ReadXml.Galaxy;
                                // The Galaxy table must have at least one row, or Rows[0] throws.
                                DataRow drGlx = dtGlx.Rows[0];
                                CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                                CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                                CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                                // The report is loaded from the same Invoices folder that Set
                                // listed.
                                cryRpt.Load(Properties.Settings.Default.RptPath + "Invoices\\" + cbReports.EditValue.ToString());
                                DataTable dtConG = new DataTable();
                                // Database logon comes from the first row of the MobileConnection
                                // table, with both values trimmed.
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];

                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                                // The report's first parameter must be the document ID, since it
                                // is set by index 0.
                                cryRpt.SetParameterValue(0, ID);
                                CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;

                                cryRpt.PrintOptions.PrinterName = printername;
                                // Prints one collated copy; a start and end page of 0 prints all
                                // pages.
                                cryRpt.PrintToPrinter(1, true, 0, 0);
                                cryRpt.Close();
                                // The printer and form are saved after each printed row, so the
                                // next Set restores them for this mode.
                                if (Type == "TO")
                                {
                                    AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserPrinter = cbPrinters.EditValue.ToString();
                                    AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserForm = cbReports.EditValue.ToString();
                                }
                                else
                                {
                                    AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserPrinter = cbPrinters.EditValue.ToString();
                                    AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserForm = cbReports.EditValue.ToString();
                                }
                                // Persists the user settings to disk so they survive a restart.
                                AlnoRexWorkflows.Properties.Settings.Default.Save();
                            }
                        }
                    }
                    else
                    {
                        PrintDevExpress();
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Previews each selected row. Rows using a ".rpt" file open one modal Crystal viewer
        /// window after another, and any other file goes to PreviewDevExpress.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    if (cbReports.EditValue.ToString().EndsWith(".rpt"))
                    {
                        foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                        {
                            string ID = invoiceRow.Row["ID"].ToString();
                            using (new WaitCursor())
                            {
                                DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];
                                CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                                CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                                CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                                // The load path, logon and parameter steps match the print path,
                                // so one report file serves both buttons.
                                cryRpt.Load(Properties.Settings.Default.RptPath + "Invoices\\" + cbReports.EditValue.ToString());

                                DataTable dtConG = new DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];

                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                                cryRpt.SetParameterValue(0, ID);
                                CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                                Stream ms = cryRpt.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);

                                // CrystalReportViewer is a Windows Forms control, so it is hosted
                                // in a Form. ShowDialog blocks until the window closes, and the
                                // using block then disposes the form.
                                using (var form = new System.Windows.Forms.Form())
                                {
                                    CrystalDecisions.Windows.Forms.CrystalReportViewer tempViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                                    tempViewer.ActiveViewIndex = -1;
                                    tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                    tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                    tempViewer.Name = "tempViewer";
                                    tempViewer.SelectionFormula = "";
                                    tempViewer.TabIndex = 0;
                                    tempViewer.ViewTimeSelectionFormula = "";
                                    // The viewer shows the loaded document with the logon and
                                    // parameter already applied; Refresh makes it run the report.
                                    tempViewer.ReportSource = cryRpt;
                                    tempViewer.AutoSize = true;
                                    tempViewer.Refresh();
                                    form.Controls.Add(tempViewer);
                                    form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                    form.AutoSize = true;
                                    form.ShowDialog();
                                }
                                // The report is closed only after the viewer window is dismissed.
                                cryRpt.Close();
                                // Preview stores only the form, not the printer.
                                if (Type == "TO")
                                {
                                    AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserForm = cbReports.EditValue.ToString();
                                }
                                else
                                {
                                    AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserForm = cbReports.EditValue.ToString();
                                }
                                AlnoRexWorkflows.Properties.Settings.Default.Save();
                            }
                        }
                    }
                    else
                    {
                        PreviewDevExpress();
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// For each selected row, loads the DevExpress layout file and sets its first parameter to
        /// the row ID. It then has the REST client render the report and opens a print preview
        /// owned by the parent window. It is async void with its own catch, so the calling button
        /// handler does not wait for it, and its errors are reported here.
        /// </summary>
        private async void PreviewDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                {
                    using (new WaitCursor())
                    {
                        string formpath = Properties.Settings.Default.RptPath + "Invoices\\" + cbReports.EditValue.ToString();
                        XtraReport report = new XtraReport();
                        // The layout must be a DevExpress report layout file, because any file not
                        // ending in ".rpt" comes here.
                        report.LoadLayout(formpath);
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                        // The render is awaited inside the wait-cursor block, so the cursor stays
                        // busy until the preview opens.
                        XtraReport resultReport = await request.RenderReport(report);
                        PrintHelper.ShowPrintPreview(parentWindow, resultReport);

                        if (Type == "TO")
                        {
                            AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserForm = cbReports.EditValue.ToString();
                        }
                        else
                        {
                            AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserForm = cbReports.EditValue.ToString();
                        }
                        AlnoRexWorkflows.Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Does the same as PreviewDevExpress but sends each rendered report straight to the chosen
        /// printer. It saves both the printer and the form afterwards.
        /// </summary>
        private async void PrintDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                {
                    using (new WaitCursor())
                    {
                        // With no printer chosen, this throws on the first row, and nothing is
                        // printed.
                        string printername = cbPrinters.EditValue.ToString();
                        string formpath = Properties.Settings.Default.RptPath + "Invoices\\" + cbReports.EditValue.ToString();
                        XtraReport report = new XtraReport();
                        report.LoadLayout(formpath);
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                        XtraReport resultReport = await request.RenderReport(report);

                        // Turns off the print progress dialog so a multi-row print does not show
                        // one dialog per document.
                        resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                        resultReport.Print(printername);

                        if (Type == "TO")
                        {
                            AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserPrinter = cbPrinters.EditValue.ToString();
                            AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserForm = cbReports.EditValue.ToString();
                        }
                        else
                        {
                            AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserPrinter = cbPrinters.EditValue.ToString();
                            AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserForm = cbReports.EditValue.ToString();
                        }
                        AlnoRexWorkflows.Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Supplies SQL Server connection parameters with SQL Server authentication, built from the
        /// four connection fields, whenever a DevExpress data source asks for its connection.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters(
                ServerName, DatabaseName, UserID, Password,
                DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType.SqlServer);
        }
        /// <summary>
        /// Search button handler; it passes the same arguments as RefreshButton_Click.
        /// </summary>
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search(teDateFrom.Text, teDateTo.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }
        /// <summary>
        /// Fills the main grid for the current mode. It sends the date texts as typed, the document
        /// ID and BO code text boxes, the view ID, the user name and the user's department ID. On
        /// success it hides ID columns, formats dates and applies the stored layout, then remembers
        /// the view.
        /// </summary>
        public async void Search(string DateFrom, string DateTo, string BRWID, string USERNAME)
        {
            try
            {
                using (new WaitCursor())
                {
                    // Clears the grid first, so old rows are not shown while the request is
                    // running or after it fails.
                    gcItems.ItemsSource = null;

                    dsInvoices = new DataSet();
                    if (Type == "TO")
                        dsInvoices = await request.SearchOrderDepartmentBrowser(DateFrom, DateTo, teWDOCID.Text, teBOCODE.Text, BRWID, USERNAME, parentWindow.currentUser.department.ID);
                    else
                        dsInvoices = await request.SearchOrderFromDepartmentBrowser(DateFrom, DateTo, teWDOCID.Text, teBOCODE.Text, BRWID, USERNAME, parentWindow.currentUser.department.ID);

                    if (dsInvoices != null)
                    {
                        gcItems.ItemsSource = dsInvoices.Tables[0];
                        // Hides every column whose header contains "ID" (case-sensitive). For
                        // example, "DocID" is hidden, but "Valid" stays visible.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;

                            string FieldType = gcItems.Columns[i].FieldType.ToString();
                            // DateTime columns show day/month/year and 24-hour time, for example
                            // 05/03/2024 14:07:00.
                            if (FieldType == "System.DateTime")
                            {
                                gcItems.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
                                {
                                    DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                };
                            }
                        }
                        // Columns are fitted before the stored layout is applied, so a layout from
                        // table 1 can override these widths.
                        grvRows.BestFitColumns();


                        int index1 = 0;

                        if (dsInvoices.Tables.Count > 1)
                        {
                            if (dsInvoices.Tables[1].Rows.Count > 0)
                            {
                                // The layout text is written to a memory stream, and Position is
                                // reset to 0 so RestoreLayoutFromStream reads it from the start.
                                MemoryStream stream = new MemoryStream();
                                StreamWriter writer = new StreamWriter(stream);
                                writer.Write(dsInvoices.Tables[1].Rows[0]["Layout"].ToString());
                                writer.Flush();
                                stream.Position = 0;
                                gcItems.RestoreLayoutFromStream(stream);

                                // Focuses the first row and the first visible column after the
                                // layout is restored. If the layout leaves no visible column,
                                // indexing throws, and the catch reports it.
                                GridColumn column1 = grvRows.VisibleColumns[index1];
                                gcItems.View.FocusedRowHandle = 0;
                                grvRows.FocusedColumn = column1;
                            }
                        }
                        // The view is saved only after a successful search, so Set restores the
                        // view that was last actually searched.
                        if (cbViews.EditValue != null)
                        {
                            if (Type == "TO")
                            {
                                AlnoRexWorkflows.Properties.Settings.Default.LastOrderDepartmentBrowserView = cbViews.EditValue.ToString();
                            }
                            else
                            {
                                AlnoRexWorkflows.Properties.Settings.Default.LastOrderFromDepartmentBrowserView = cbViews.EditValue.ToString();

                            }
                            AlnoRexWorkflows.Properties.Settings.Default.Save();
                        }
                    }
                }
                // Checked after the wait cursor is released, so the failure message appears with
                // the normal cursor.
                if (dsInvoices == null)
                {
                    MessageBoxResult Result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Refills the sub-grid for the newly selected row, as long as a details view is selected.
        /// First it reads that view's stored query from the Query column of Brw. It then wraps the
        /// query as a derived table aliased "a" and filters it by the row ID; for example, ID 42
        /// gives "(&lt;query&gt;)a where ID=42".
        /// </summary>
        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1)
                {
                    DataRowView row = gcItems.SelectedItem as DataRowView;
                    if (row != null)
                    {
                        string ID = row.Row["ID"].ToString();
                        DataSet dsBRW = await request.FillMobileCombobox("Query", @"Brw where id=" + cbViewsDetails.EditValue.ToString());
                        // If the details view has no stored query row, the sub-grid keeps its
                        // previous content.
                        if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                        {
                            string select = dsBRW.Tables[0].Rows[0][0].ToString();
                            DataSet dsWsto = new DataSet();
                            dsWsto = await request.FillMobileCombobox("*", @"(" + select + ")a where ID=" + ID);

                            // If no data set comes back for the query, this line throws, and the
                            // catch reports the error.
                            gcSubGrid.ItemsSource = dsWsto.Tables[0];
                            for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                            {
                                // Uses the same case-sensitive rule for hiding ID columns as the
                                // main grid.
                                if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                    gcSubGrid.Columns[i].Visible = false;
                            }

                            // The sub-grid layout is stored per details view and per user in
                            // BRWLAYOUT, unlike the main grid's layout, which comes back with the
                            // search result.
                            DataSet dsLayout = await request.FillMobileCombobox("*", @"BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + EscapeSql(parentWindow.currentUser.Username) + "'");
                            if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                            {
                                MemoryStream stream = new MemoryStream();
                                StreamWriter writer = new StreamWriter(stream);
                                writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                                writer.Flush();
                                stream.Position = 0;
                                gcSubGrid.RestoreLayoutFromStream(stream);

                                int index = 0;
                                // Focuses the first row and first visible column, as the main grid
                                // does after its layout is restored.
                                GridColumn column = grvSubRows.VisibleColumns[index];
                                gcSubGrid.View.FocusedRowHandle = 0;
                                grvSubRows.FocusedColumn = column;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("gcItems_SelectionChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Reloads the sub-grid when the details view changes, as long as a main row is selected.
        /// It repeats the query, column-hiding and layout steps of GcItems_SelectionChanged.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcItems.SelectedItem != null)
                {
                    DataRowView row = gcItems.SelectedItem as DataRowView;

                    // The ID is taken from the first column of the row, not from the column named
                    // "ID". This path therefore needs the document ID to be the first column of
                    // the search result.
                    string ID = row.Row.ItemArray[0].ToString();
                    DataSet dsBRW = await request.FillMobileCombobox("Query", @"Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        dsWsto = await request.FillMobileCombobox("*", @"(" + select + ")a where ID=" + ID);


                        gcSubGrid.ItemsSource = dsWsto.Tables[0];
                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }

                        DataSet dsLayout = await request.FillMobileCombobox("*", @"BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + EscapeSql(parentWindow.currentUser.Username) + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);

                            int index = 0;
                            GridColumn column = grvSubRows.VisibleColumns[index];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = column;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("cbViewsDetails_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the order diagram for the selected row as a modal window and returns quietly when
        /// nothing is selected.
        /// </summary>
        private void BtnShowDiagram_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcItems.SelectedItem == null)
                    return;
                DataRowView row = gcItems.SelectedItem as DataRowView;

                string ID = row.Row["ID"].ToString();
                DiagramOrderWindow orderWindow = new DiagramOrderWindow(parentWindow, this, ID);
                orderWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Pressing Enter in a filter box runs the same search as the search button. Search reports
        /// its own errors, so the empty catch here only swallows failures raised before Search
        /// starts its work.
        /// </summary>
        private void te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    Search(teDateFrom.Text, teDateTo.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
