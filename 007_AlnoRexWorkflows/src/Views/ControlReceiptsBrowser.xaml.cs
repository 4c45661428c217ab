/*
 * A WPF user control that lists receipt documents, filtered by date range, document ID, code and a
 * saved view chosen by the user, and lets the user open, preview, print or show a diagram for the
 * selected rows. Set loads the view lists from the server, the report file names from the Invoices
 * folder and the installed printers, then restores the last choices from application settings.
 * Search fills the main grid gcItems, and selecting a row or a detail view fills gcSubGrid from
 * the query stored for that view. Printing and preview choose the engine by file extension: .rpt
 * files go through Crystal Reports and any other file through DevExpress XtraReport layouts. These
 * actions write the last view, report and printer back to Properties.Settings.Default so that the
 * next Set call can restore them.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Properties;
using AlnoRexWMS.Settings;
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
    /// <summary>
    /// Interaction logic for ControlReceiptsBrowser.xaml
    /// </summary>
    public partial class ControlReceiptsBrowser : UserControl
    {
        /// <summary>
        /// One RestRequests instance is shared by every server call in this control.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Holds the result of the latest Search: Tables[0] feeds gcItems, and an optional
        /// Tables[1] carries a saved grid layout.
        /// </summary>
        DataSet dsInvoices;
        /// <summary>
        /// Host window that supplies currentUser, the Tabs collection and the tbcMain tab control.
        /// </summary>
        public MainWindow parentWindow;
        private DataSet dsPrinters;
        virtual public DataRowView Row { get; set; }
        /// <summary>
        /// File names found in the Invoices report folder, bound to cbReports.
        /// </summary>
        List<string> forms;
        /// <summary>
        /// Rows with ID and Description columns for the main view combo cbViews.
        /// </summary>
        DataSet dsViews;
        /// <summary>
        /// Rows with ID and Description columns for cbViewsDetails, whose selected ID picks the
        /// query behind gcSubGrid.
        /// </summary>
        DataSet dsViewsDetails;
        /// <summary>
        /// Read by Form1_ConfigureDataConnection to build SQL Server connection parameters.
        /// </summary>
        string ServerName, DatabaseName, UserID, Password;

        public ControlReceiptsBrowser(MainWindow parentWindow)
        {
            // parentWindow is stored before Set runs because Set reads
            // parentWindow.currentUser.Username straight away.
            this.parentWindow = parentWindow;
            request = new RestRequests();
            // Empty DataSets are created so the fields are not null while the asynchronous loads
            // in Set are still running.
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();
            InitializeComponent();
            // Set is async void, so the constructor returns before the server calls finish and the
            // combos fill in later.
            Set();
        }

        /// <summary>
        /// Loads all selection sources, then restores the saved selections; any exception is logged
        /// through SetError.NewError and shown in a message box instead of escaping the async void
        /// method.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The users "organ" and "admin" get every active ControlReceipts view of the
                // Workflows program; all other users only get views linked to them by an active
                // BRWToUser row. Single quotes in the username are doubled so that a quote cannot
                // end the SQL string literal.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='ControlReceipts' and brm.Program='Workflows'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='ControlReceipts' and a.active=1  and brm.Program='Workflows' and a.username='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");

                // The same user split is applied to the InvoiceDetails module, which supplies the
                // detail views used for gcSubGrid.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.Program='Workflows' and brm.module='InvoiceDetails'");
                else
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='InvoiceDetails' and a.active=1 and brm.Program='Workflows' and a.username='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");

                // FillMobileCombobox can return null; in that case the view combo and the report
                // list both stay unbound.
                if (dsViews != null)
                {
                    forms = new List<string>();
                    cbViews.ItemsSource = dsViews.Tables[0];
                    cbViews.ValueMember = "ID";
                    cbViews.DisplayMember = "Description";

                    // RptPath is joined to "Invoices\" by plain concatenation, so it must end with
                    // a separator. Example: "C:\Reports\" gives "C:\Reports\Invoices\". A missing
                    // folder throws, and the outer catch handles it.
                    string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + @"Invoices\");
                    // Every file is listed whatever its extension, because the extension is only
                    // checked later, when the print or preview engine is chosen.
                    foreach (string file in filePaths)
                        forms.Add(Path.GetFileName(file));
                    cbReports.ItemsSource = forms;
                    cbReports.SelectedIndex = 0;
                }

                if (dsViewsDetails != null)
                {
                    // This inner try means a failure while binding the detail views is only
                    // written to the console, and the printer list and saved settings below are
                    // still applied.
                    try
                    {
                        cbViewsDetails.ItemsSource = dsViewsDetails.Tables[0];
                        cbViewsDetails.ValueMember = "ID";
                        cbViewsDetails.DisplayMember = "Description";
                    }
                    catch (Exception e)
                    {
                        Exception ex = e;
                        Console.WriteLine(ex);
                    }
                }

                // InstalledPrinters yields printer names as strings, so cbPrinters.EditValue is
                // later read as a printer name.
                cbPrinters.ItemsSource = PrinterSettings.InstalledPrinters;

                // The main grid stays empty until the first Search.
                gcItems.ItemsSource = null;

                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastControlReceiptsBrowserForm))
                    cbReports.EditValue = Properties.Settings.Default.LastControlReceiptsBrowserForm;

                // The saved view ID is stored as a string and parsed to long before it is
                // assigned. A value that is not numeric throws here, and the printer restore below
                // is then skipped.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastControlReceiptsBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastControlReceiptsBrowserView);

                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastControlReceiptsBrowserPrinter))
                    cbPrinters.EditValue = Properties.Settings.Default.LastControlReceiptsBrowserPrinter;

            }
            catch (Exception x)
            {
                Exception ex = x;
                SetError.NewError("InitializeControlBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Opens a ReceiptDetails tab for the selected document, or switches to an open tab that
        /// already has the same title. The title is the only key used to find a duplicate.
        /// </summary>
        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // The row is taken from gcItems.SelectedItem, not from the event arguments; if no
                // row is selected, the access on the next line throws and the catch below reports
                // it.
                DataRowView row = gcItems.SelectedItem as DataRowView;
                string ID = row.Row["ID"].ToString();
                // The new tab and its ReceiptDetails are built before the search, and they are not
                // added when a matching tab already exists.
                TabModel newTab = new TabModel("Παραστατικό:" + ID, DefaultBoolean.False, new ReceiptDetails("WDOC", ID, parentWindow, "1", this), "1");
                bool tab = false;
                TabModel fillTab = newTab;
                // Stops at the first tab whose title matches. Example: ID 1540 gives the title
                // "Παραστατικό:1540".
                foreach (TabModel Tab in parentWindow.Tabs)
                {
                    if (Tab.Title == "Παραστατικό:" + ID)
                    {
                        fillTab = Tab;
                        tab = true;
                        break;
                    }
                }
                if (tab)
                {
                    parentWindow.tbcMain.SelectedItem = fillTab;
                }
                else
                {
                    parentWindow.Tabs.Add(fillTab);
                    parentWindow.tbcMain.SelectedItem = fillTab;
                }
            }
            catch (Exception x)
            {
                SetError.NewError("OpenDetailsBrowser", x?.ToString() ?? "", x.Message);
                DXMessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Runs the same search as searchClick and the Enter key; an empty string is passed
            // when no view is chosen.
            Search(teDateFrom.Text, teDateTo.Text, cbViews.EditValue != null ? cbViews.EditValue.ToString() : "", parentWindow.currentUser.Username);
        }

        /// <summary>
        /// Prints one job per selected grid row. A report file whose name does not end in ".rpt"
        /// goes to PrintDevExpress; .rpt files are printed through Crystal Reports here.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    // The check is case-sensitive, so a file ending in ".RPT" takes the DevExpress
                    // path.
                    if (cbReports.EditValue.ToString().EndsWith(".rpt") == false)
                    {
                        PrintDevExpress();
                    }
                    else
                    {
                        
                        foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                        {
                            string ID = invoiceRow.Row["ID"].ToString();
                            // If no printer is chosen, EditValue is null and ToString throws; the
                            // catch below shows that error.
                            string printername = cbPrinters.EditValue.ToString();

                            using (new WaitCursor())
                            {
                                DataTable dtGlx = ReadXml.Galaxy;
                                // Rows[0] needs at least one row in the Galaxy table; otherwise
                                // the exception goes to the catch below.
                                DataRow drGlx = dtGlx.Rows[0];
                                CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                                CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                                CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                                // The report is loaded again for each row, because each copy gets
                                // its own ID parameter and is closed after printing.
                                cryRpt.Load(Properties.Settings.Default.RptPath + @"Invoices\" + cbReports.EditValue.ToString());

                                #region CONNECT
                                DataTable dtConG = new DataTable();
                                // Logon credentials come from the first row of the
                                // MobileConnection table, trimmed of surrounding spaces.
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];

                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                                // Parameter index 0 receives the document ID, so each .rpt form
                                // must have the ID as its first parameter.
                                cryRpt.SetParameterValue(0, ID);
                                #endregion

                                CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;

                                cryRpt.PrintOptions.PrinterName = printername;
                                // Prints one collated copy; start and end page 0 mean that all
                                // pages are printed.
                                cryRpt.PrintToPrinter(1, true, 0, 0);
                                // Closing the document releases it before the next row loads a
                                // fresh copy.
                                cryRpt.Close();

                                // The settings are saved after each printed row, so rows that were
                                // already printed keep their saved printer and form even if a
                                // later row fails.
                                Properties.Settings.Default.LastControlReceiptsBrowserPrinter = cbPrinters.EditValue.ToString();
                                Properties.Settings.Default.LastControlReceiptsBrowserForm = cbReports.EditValue.ToString();
                                Properties.Settings.Default.Save();
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Exception ex = x;
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Previews each selected row. Non-.rpt files go to PreviewDevExpress; .rpt files open in a
        /// maximised modal WinForms window that hosts a CrystalReportViewer.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    if (cbReports.EditValue.ToString().EndsWith(".rpt") == false)
                    {
                        // PreviewDevExpress is async void and is not awaited, so its errors are
                        // caught by its own handler and not by the catch here.
                        PreviewDevExpress();
                    }
                    else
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

                                cryRpt.Load(Properties.Settings.Default.RptPath + @"Invoices\" + cbReports.EditValue.ToString());

                                #region CONNECT
                                DataTable dtConG = new DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];

                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                                cryRpt.SetParameterValue(0, ID);
                                #endregion

                                CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;

                                var ms = cryRpt.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);

                                using (var form = new System.Windows.Forms.Form())
                                {
                                    var tempViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                                    tempViewer.ActiveViewIndex = -1;
                                    tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                    tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                    tempViewer.Name = "tempViewer";
                                    tempViewer.SelectionFormula = "";
                                    tempViewer.TabIndex = 0;
                                    tempViewer.ViewTimeSelectionFormula = "";
                                    // The viewer is given the ReportDocument itself, so it renders
                                    // the loaded report with the logon and parameter set above.
                                    tempViewer.ReportSource = cryRpt;
                                    tempViewer.AutoSize = true;
                                    tempViewer.Refresh();
                                    form.Controls.Add(tempViewer);
                                    form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                    form.AutoSize = true;
                                    // ShowDialog blocks, so with several rows selected each
                                    // preview must be closed before the next one opens.
                                    form.ShowDialog();

                                }

                                // The report is closed only after the window closes, because the
                                // viewer uses it while it is open.
                                cryRpt.Close();

                                // Preview saves only the form choice; the printer setting is left
                                // unchanged.
                                Properties.Settings.Default.LastControlReceiptsBrowserForm = cbReports.EditValue.ToString();
                                Properties.Settings.Default.Save();
                            }
                               
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Exception ex = x;
                SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// For each selected row, loads the XtraReport layout file, sets its first parameter to the
        /// row ID, waits for request.RenderReport to return the rendered report and shows it in a
        /// print preview owned by parentWindow.
        /// </summary>
        private async void PreviewDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                {
                    // The wait cursor spans the await, so it stays on until rendering for that row
                    // has finished and the preview has been shown.
                    using (new WaitCursor())
                    {
                        string formpath = Properties.Settings.Default.RptPath + @"Invoices\" + cbReports.EditValue.ToString();
                        var report = new DevExpress.XtraReports.UI.XtraReport();
                        report.LoadLayout(formpath);
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                        DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);
                        PrintHelper.ShowPrintPreview(parentWindow, resultReport);
                        Properties.Settings.Default.LastControlReceiptsBrowserForm = cbReports.EditValue.ToString();
                        Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception x)
            {
                Exception ex = x;
                SetError.NewError("PreviewDevExpress", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Works like PreviewDevExpress but sends each rendered report straight to the chosen
        /// printer, and saves both the printer and the form after each row.
        /// </summary>
        private async void PrintDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                {
                    using (new WaitCursor())
                    {
                        // A null printer selection throws here before any layout is loaded, and
                        // the catch below reports it.
                        string printername = cbPrinters.EditValue.ToString();
                        string formpath = Properties.Settings.Default.RptPath + @"Invoices\" + cbReports.EditValue.ToString();
                        var report = new DevExpress.XtraReports.UI.XtraReport();
                        report.LoadLayout(formpath);
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                        DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);
                        // Hides the print status dialog so that printing several rows in a row
                        // shows no extra window for each job.
                        resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                        resultReport.Print(printername);
                        Properties.Settings.Default.LastControlReceiptsBrowserPrinter = cbPrinters.EditValue.ToString();
                        Properties.Settings.Default.LastControlReceiptsBrowserForm = cbReports.EditValue.ToString();
                        Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception x)
            {
                Exception ex = x;
                SetError.NewError("PreviewDevExpress", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e)
        {
            // Provides SQL Server authentication parameters built from the four credential fields
            // whenever a DevExpress data source asks for its connection.
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search(teDateFrom.Text, teDateTo.Text, cbViews.EditValue != null ? cbViews.EditValue.ToString() : "", parentWindow.currentUser.Username);
        }
        /// <summary>
        /// Clears the grid, fetches the matching documents for the dates, the ID and code boxes,
        /// the view, the user and the user's department, then binds the first table, formats its
        /// columns and applies any saved layout.
        /// </summary>
        public async void Search(string DateFrom, string DateTo, string BRWID, string USERNAME)
        {
            try
            {
                using (new WaitCursor())
                {
                    gcItems.ItemsSource = null;
                    dsInvoices = new DataSet();
                    dsInvoices = await request.SearchReceiptsBrowser(DateFrom, DateTo, teWDOCID.Text, teBOCODE.Text, BRWID, USERNAME, parentWindow.currentUser.department.ID);
                    // A null result leaves the grid empty, and the message after the using block
                    // is shown.
                    if (dsInvoices != null)
                    {
                        gcItems.ItemsSource = dsInvoices.Tables[0];


                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // The match is case-sensitive on "ID". Example: "CustomerID" is
                            // hidden, but "Valid" stays visible.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                            string FieldType = (gcItems.Columns[i]).FieldType.ToString();
                            // DateTime columns are shown as day/month/year with a 24-hour time.
                            if (FieldType == "System.DateTime")
                            {
                                gcItems.Columns[i].EditSettings = new TextEditSettings
                                {
                                    DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                                };
                            }
                        }
                        grvRows.BestFitColumns();

                        // A second table with at least one row carries the saved layout text in
                        // its Layout column, and this is applied after the column loop above.
                        if (dsInvoices.Tables.Count > 1)
                        {
                            if (dsInvoices.Tables[1].Rows.Count > 0)
                            {
                                var stream = new MemoryStream();
                                var writer = new StreamWriter(stream);
                                writer.Write(dsInvoices.Tables[1].Rows[0]["Layout"].ToString());
                                // Flush pushes the written text into the MemoryStream, and
                                // Position 0 rewinds it; without both, RestoreLayoutFromStream
                                // would read nothing.
                                writer.Flush();
                                stream.Position = 0;
                                gcItems.RestoreLayoutFromStream(stream);
                                // VisibleColumns[0] throws if the restored layout hides every
                                // column, and the catch below reports it.
                                GridColumn column = grvRows.VisibleColumns[0];
                                gcItems.View.FocusedRowHandle = 0;
                                grvRows.FocusedColumn = column;
                            }
                        }
                        // The view is saved only after a search returns data, so a failed search
                        // keeps the previous saved view.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastControlReceiptsBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }

                }
                // Checked outside the using block, so the error message appears after the wait
                // cursor has been removed.
                if (dsInvoices == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception x)
            {
                Exception ex = x;
                SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Fills gcSubGrid for the newly selected document from the SQL text stored in the Query
        /// column of the chosen detail view, then applies that user's saved layout for the view.
        /// Nothing happens until a detail view is chosen.
        /// </summary>
        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex == -1) return;
                DataRowView row = gcItems.SelectedItem as DataRowView;
                if (row != null)
                {
                    string ID = row.Row["ID"].ToString();
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        // The stored query becomes a subquery aliased "a" and is filtered by the
                        // row ID, which is inserted without quotes. Example: Query "select ID,
                        // Item from X" and ID 1540 give "(select ID, Item from X)a where ID=1540".
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];

                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            // Uses the same case-sensitive "ID" rule as the main grid to hide
                            // columns.
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSubGrid.Columns[i].Visible = false;
                        }

                        // Layouts are stored for each view and user; the username's quotes are
                        // doubled as in Set.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                        // When no layout row exists, the sub-grid keeps the default columns bound
                        // just above.
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            var stream = new MemoryStream();
                            var writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);

                            GridColumn column = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = column;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Exception ex = x;
                SetError.NewError("gcItems_SelectionChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads the sub-grid when the detail view changes, using the same query and layout steps
        /// as GcItems_SelectionChanged. It runs only when both a detail view and a main row are
        /// selected.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcItems.SelectedItem != null)
                {
                    DataRowView row = gcItems.SelectedItem as DataRowView;
                    // The ID is read from the first column of the row, not from the "ID" column,
                    // so this path relies on ID being the first column of the search result.
                    string ID = row.Row.ItemArray[0].ToString();
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                            gcSubGrid.ItemsSource = dsWsto.Tables[0];

                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSubGrid.Columns[i].Visible = false;
                        }

                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            var stream = new MemoryStream();
                            var writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);

                            GridColumn column = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = column;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Exception ex = x;
                SetError.NewError("cbViewsDetails_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens a modal DiagramOrderWindow for the selected document ID; nothing happens when no
        /// row is selected.
        /// </summary>
        private void BtnShowDiagram_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcItems.SelectedItem == null) return;
                DataRowView row = gcItems.SelectedItem as DataRowView;
                string ID = row.Row["ID"].ToString();
                DiagramOrderWindow diagram = new DiagramOrderWindow(parentWindow, this, ID);
                diagram.ShowDialog();
            }
            catch (Exception x)
            {
                SetError.NewError("BtnShowDiagram_Click", x?.ToString() ?? "", x.Message);
                DXMessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Pressing Enter in a bound text box runs the same search as the search button.
        /// </summary>
        private void te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    // Search catches its own errors; any exception thrown at this level, such as
                    // while reading currentUser, is dropped without a message.
                    Search(teDateFrom.Text, teDateTo.Text, cbViews.EditValue != null ? cbViews.EditValue.ToString() : "", parentWindow.currentUser.Username);
                }
            }
            catch (Exception)
            { }
        }
    }
}
