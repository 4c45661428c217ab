/*
 * Runs a browser tab that lists control orders in a grid, shows detail rows for the selected order
 * in a sub grid, and prints or previews a document for each selected order. The constructor calls
 * Set, which loads the view lists for both grids through request.FillMobileCombobox, lists the
 * report files in the Invoices folder under RptPath and the installed printers, and restores the
 * last form, view and printer from application settings. Search fills the main grid through
 * SearchCommandsBrowser. The search button, the refresh button and the Enter key all call it.
 * Print and preview branch on the file extension: ".rpt" files go through Crystal Reports, and any
 * other file goes through a DevExpress XtraReport that request.RenderReport renders. After each
 * successful action, the chosen values are written back to settings so the next Set can restore
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Input;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWorkflows.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Editors;

namespace AlnoRexWorkflows.Views
{
    public partial class ControlOrdersBrowser
    {
        /// <summary>
        /// Shared REST client. Every load, search, detail query and DevExpress render in this class
        /// goes through it.
        /// </summary>
        private readonly RestRequests       request;
        /// <summary>
        /// Result of the last Search. Tables[0] feeds the main grid; an optional Tables[1] carries
        /// a saved grid layout in its "Layout" column.
        /// </summary>
        private          DataSet            dsInvoices;
        public           MainWindow         parentWindow;
        private          DataSet            dsPrinters;
        /// <summary>
        /// File names only, without folder, from the Invoices report folder. The print and preview
        /// handlers join them back onto RptPath.
        /// </summary>
        private          List<string>       forms;
        /// <summary>
        /// Starts as an empty set and is replaced in Set by the ID/Description list of main grid
        /// views the user may pick.
        /// </summary>
        private              DataSet dsViews = new DataSet();
        /// <summary>
        /// Starts as an empty set and is replaced in Set by the views for the detail sub grid. The
        /// selected one decides which stored query fills gcSubGrid.
        /// </summary>
        private              DataSet dsViewsDetails = new DataSet();
        virtual public DataRowView Row { get; set; }
        
        /// <summary>
        /// Server, database and credentials read only by Form1_ConfigureDataConnection when it
        /// builds SQL Server connection parameters.
        /// </summary>
        string ServerName = null;
        string DatabaseName = null;
        string UserID = null;
        string Password = null;
        /// <summary>
        /// parentWindow is stored before Set runs because Set reads parentWindow.currentUser. Set
        /// is async void, so the constructor returns before its loads complete.
        /// </summary>
        public ControlOrdersBrowser(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            request        = new RestRequests();
            InitializeComponent();
            Set();
        }


        public async void Set()
        {
            try
            {
                // The two usernames compared here get every active ControlOrder view of the
                // Workflows program. Any other user gets only views linked to them by an active
                // BRWToUser row. Single quotes in the username are doubled so the name stays one
                // SQL literal, e.g. o'x becomes o''x.
                if(parentWindow.currentUser.Username=="organ"|| parentWindow.currentUser.Username == "admin") dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='ControlOrder' and brm.Program='Workflows'"); else dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='ControlOrder' and a.active=1  and brm.Program='Workflows' and a.username='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                // Same per-user rule as above, but for the InvoiceDetails module whose views drive
                // the detail sub grid.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin") dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.Program='Workflows' and brm.module='InvoiceDetails'"); else dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='InvoiceDetails' and a.active=1 and brm.Program='Workflows' and a.username='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                

                // A null result leaves both the view combo and the report combo empty, because the
                // report file list is filled only inside this branch.
                if (dsViews != null)
                {
                    forms = new List<string>();
                    cbViews.ItemsSource = dsViews.Tables[0];
                    cbViews.ValueMember = "ID";
                    cbViews.DisplayMember = "Description";

                    // RptPath is joined by plain concatenation, so the setting must end with a
                    // path separator. A missing folder throws, the outer catch takes over, and the
                    // printer list and saved selections are then skipped.
                    string[] filePaths = System.IO.Directory.GetFiles(Properties.Settings.Default.RptPath+"Invoices\\");

                    foreach (var file in filePaths)
                        forms.Add(Path.GetFileName(file));

                    cbReports.ItemsSource = forms;
                    cbReports.SelectedIndex = 0;
                }
                if (dsViewsDetails != null)
                {
                    // Inner catch so that a view result without tables only writes to the console
                    // and still lets the printers and saved selections load.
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
                // InstalledPrinters yields printer names as strings, so cbPrinters.EditValue is a
                // name that can be matched against the saved printer setting.
                cbPrinters.ItemsSource = PrinterSettings.InstalledPrinters;

                // The grid stays empty until the user runs a search.
                gcItems.ItemsSource = null;

                if (!String.IsNullOrEmpty(Properties.Settings.Default.LastControlBrowserForm))
                    cbReports.EditValue = Properties.Settings.Default.LastControlBrowserForm;
                if (!String.IsNullOrEmpty(Properties.Settings.Default.LastControlBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastControlBrowserView);
                if (!String.IsNullOrEmpty(Properties.Settings.Default.LastControlBrowserPrinter))
                    cbPrinters.EditValue = Properties.Settings.Default.LastControlBrowserPrinter;

            }

            catch (Exception ex)
            {
                // Logs the full exception text under a fixed tag, then shows the message to the
                // user.
                SetError.NewError("InitializeControlBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Opens the double-clicked order in its own InvoiceDetails tab, or switches to that tab if
        /// it is already open.
        /// </summary>
        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                var ID = row.Row["ID"].ToString();
                Type invoiceDetails = typeof(InvoiceDetails);
                // The constructor is chosen at run time from the argument list ("WDOC", ID,
                // parentWindow, "1", this). If the arguments do not match any InvoiceDetails
                // constructor, the call throws and the catch below reports it.
                var value = Activator.CreateInstance(invoiceDetails, "WDOC", ID, parentWindow, "1", this);
                
                // The tab is built before the duplicate check. When a tab with the same title
                // already exists, that tab replaces newTab and this fresh instance is dropped.
                var newTab = new TabModel("Παραστατικό:" + ID, DefaultBoolean.True, (InvoiceDetails)value,"1");

                var boolean = false;
                foreach (var item in parentWindow.Tabs)
                {
                    // Titles are compared exactly, so each ID gets at most one tab.
                    if (item.Title == "Παραστατικό:" + ID)
                    {                        
                        newTab = item;
                        boolean = true;
                        break;
                    }
                }

                if (boolean)
                {
                    parentWindow.tbcMain.SelectedItem = newTab;
                }
                else
                {
                   parentWindow.Tabs.Add(newTab);
                   parentWindow.tbcMain.SelectedItem = newTab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Same search call as searchClick. A null view selection is passed as an empty string.
            Search(teDateFrom.Text,teDateTo.Text,cbViews.EditValue==null?"":cbViews.EditValue.ToString(),parentWindow.currentUser.Username); 
            
        }



        /// <summary>
        /// Prints every selected grid row, one job per row, on the printer chosen in cbPrinters.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (cbReports.EditValue != null)
                {
                    // EndsWith is case-sensitive, so a file ending in ".RPT" goes to the
                    // DevExpress path. PrintDevExpress loops over the selection itself, so this
                    // handler returns right away.
                    if (!cbReports.EditValue.ToString().EndsWith(".rpt"))
                    {

                        PrintDevExpress();
                        return;
                    }

                    foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                    {
                        var ID = invoiceRow.Row["ID"].ToString();
                        // The printer name is read for each row. With no printer chosen, EditValue
                        // is null and the exception ends the whole loop in the catch below.
                        string printername = cbPrinters.EditValue.ToString();
                    
                        using (new WaitCursor())
                        {
                        
                                DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];
                                var CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                var CrFormatTypeOptions = new HTMLFormatOptions();

                                var cryRpt = new ReportDocument();
                                // Each selected row loads its own ReportDocument from the chosen
                                // file.
                                cryRpt.Load(Properties.Settings.Default.RptPath+"Invoices\\" + cbReports.EditValue.ToString());

                            
                                DataTable dtConG = new DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];
                                // Database logon uses the user and password from the first row of
                                // the MobileConnection table, trimmed of surrounding spaces.
                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                                // Parameter index 0 receives the row ID, so any report used here
                                // must declare the order ID as its first parameter.
                                cryRpt.SetParameterValue(0, ID);
                                var CrExportOptions = cryRpt.ExportOptions;
                                {
                                    CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                    CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                    CrExportOptions.FormatOptions = CrFormatTypeOptions;

                                }

                            cryRpt.PrintOptions.PrinterName = printername;
                            // One copy, collated; start and end page 0 print all pages.
                            cryRpt.PrintToPrinter(1,true, 0, 0);
                            // Closing each document before the next row releases the report loaded
                            // for the previous order.
                            cryRpt.Close();
                            // Settings are saved after every printed row. If a later row fails,
                            // the values from the rows already printed are kept.
                            Properties.Settings.Default.LastControlBrowserPrinter = cbPrinters.EditValue.ToString();
                            Properties.Settings.Default.LastControlBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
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
        /// Previews each selected row in turn. Crystal files open in a modal viewer window, one
        /// after another; other files go to PreviewDevExpress.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {

                    if (!cbReports.EditValue.ToString().EndsWith(".rpt"))
                    {

                        PreviewDevExpress();
                        return;
                    }

                    foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                    {


                        // The DataRowView indexer reads the same ID column as invoiceRow.Row["ID"]
                        // in the print handler.
                        var ID = invoiceRow["ID"].ToString();
                        using (new WaitCursor())
                        {
                                
                                DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];
                                var CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                var CrFormatTypeOptions = new HTMLFormatOptions();

                                var cryRpt = new ReportDocument();
                                // Loading, logon and the ID parameter follow the same steps as
                                // PrintButton_Click, so the viewer shows the same data that
                                // printing would send.
                                cryRpt.Load(Properties.Settings.Default.RptPath+"Invoices\\" + cbReports.EditValue.ToString());


                                DataTable dtConG = new DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];
                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                                cryRpt.SetParameterValue(0, ID);
                                var CrExportOptions = cryRpt.ExportOptions;
                                {
                                    CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                    CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                    CrExportOptions.FormatOptions = CrFormatTypeOptions;

                                }


                                Stream ms = cryRpt.ExportToStream(ExportFormatType.PortableDocFormat);

                                using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                                {

                                    CrystalDecisions.Windows.Forms.CrystalReportViewer tempViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                                    tempViewer.ActiveViewIndex = -1;
                                    tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                    tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                    tempViewer.Name = "tempViewer";
                                    tempViewer.SelectionFormula = "";
                                    tempViewer.TabIndex = 0;
                                    tempViewer.ViewTimeSelectionFormula = "";
                                    // The viewer gets the already loaded ReportDocument, with its
                                    // logon and parameter in place, rather than a file path.
                                    tempViewer.ReportSource = cryRpt;
                                    tempViewer.AutoSize = true;
                                    tempViewer.Refresh();

                                    form.Controls.Add(tempViewer);
                                    form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                    form.AutoSize = true;
                                    // ShowDialog blocks until the user closes the window. So the
                                    // next row's preview appears only after the current one is
                                    // closed, and cryRpt.Close below runs after the viewer is
                                    // gone.
                                    form.ShowDialog();
                                }

                            
                            cryRpt.Close();

                            // Only the form is remembered here; preview does not use the printer,
                            // so that setting is left alone.
                            Properties.Settings.Default.LastControlBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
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
        /// Called without await from BtnPreview_Click, so that handler returns at the first await
        /// in here. Errors are caught and reported inside this method. For each selected row, the
        /// layout file is loaded, parameter 0 gets the row ID, the server renders the report, and a
        /// preview opens over the main window.
        /// </summary>
        private  async void PreviewDevExpress()
        {
            try
            {

                foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                {

                    using (new WaitCursor())
                    {
                    string formpath = Properties.Settings.Default.RptPath+"Invoices\\" + cbReports.EditValue.ToString();
                    var report = new XtraReport();
                    report.LoadLayout(formpath);
                    report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                    // The WaitCursor scope spans this await, so the wait cursor stays up until the
                    // render for this row returns.
                    var resultReport = await request.RenderReport(report);

                    PrintHelper.ShowPrintPreview(parentWindow,resultReport);
                    

                    Properties.Settings.Default.LastControlBrowserForm = cbReports.EditValue.ToString();
                    Properties.Settings.Default.Save();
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
        /// DevExpress counterpart of the Crystal print loop. Each selected row is rendered through
        /// request.RenderReport and sent to the printer named in cbPrinters.
        /// </summary>
        private async void PrintDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                {
                    using (new WaitCursor())
                    {
                        string printername = cbPrinters.EditValue.ToString();

                        string formpath = Properties.Settings.Default.RptPath+"Invoices\\" + cbReports.EditValue.ToString();
                        var report = new XtraReport();
                        report.LoadLayout(formpath);
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                        var resultReport = await request.RenderReport(report);
                        // Turns off the print progress dialog, so several selected rows print
                        // without a dialog for each.
                        resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                        resultReport.Print(printername);

                        Properties.Settings.Default.LastControlBrowserPrinter = cbPrinters.EditValue.ToString();
                        Properties.Settings.Default.LastControlBrowserForm = cbReports.EditValue.ToString();
                        Properties.Settings.Default.Save();
                    }
                }


            }
            catch (Exception ex)
            {

                // Errors here are logged under the same tag as PreviewDevExpress, so log entries
                // with that tag may come from either method.
                SetError.NewError("PreviewDevExpress", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Replaces the connection a DevExpress data source would use with SQL Server
        /// authentication built from the four fields above.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
           // Button path into Search, with the same arguments as the refresh button and the Enter
           // key.
           Search(teDateFrom.Text,teDateTo.Text,cbViews.EditValue==null?"":cbViews.EditValue.ToString(),parentWindow.currentUser.Username); 
        }

        /// <summary>
        /// Loads the main grid for the date range, the document and code filter boxes, the chosen
        /// view, the user and the user's department. It then hides ID columns, formats dates,
        /// applies any saved layout and remembers the view.
        /// </summary>
        public async void Search(string DateFrom,string DateTo,string BRWID,string USERNAME)
        {
            try
            {
                using (new WaitCursor())
                {

                    // The grid is cleared before the await so rows from the previous search are
                    // not shown while the new load runs or after it fails.
                    gcItems.ItemsSource = null;

                    dsInvoices = new DataSet();
                    dsInvoices = await request.SearchCommandsBrowser(DateFrom, DateTo, teWDOCID.Text, teBOCODE.Text,BRWID ,USERNAME, parentWindow.currentUser.department.ID);
                    

                    if (dsInvoices != null)
                    {
                        gcItems.ItemsSource = dsInvoices.Tables[0];
                        int i = 0;
                        for (i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // The check is a case-sensitive substring test on the header caption.
                            // Captions such as "ID" or "WDOCID" are hidden; "Id" stays visible.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                            string FieldType = gcItems.Columns[i].FieldType.ToString();
                            // DateTime columns show day/month/year and 24-hour time, e.g.
                            // 05/03/2024 14:07:09.
                            if (FieldType == "System.DateTime")
                            {

                                gcItems.Columns[i].EditSettings = new TextEditSettings()
                                {
                                    DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"

                                };


                            }
                        }
                        // Best fit runs before any stored layout, so a layout from Tables[1]
                        // overrides these widths.
                        grvRows.BestFitColumns();
                        i = 0;
                        // A second table with at least one row carries a saved layout string. It
                        // is written into a memory stream and rewound to position 0 so
                        // RestoreLayoutFromStream reads it from the start.
                        if (dsInvoices.Tables.Count > 1 && dsInvoices.Tables[1].Rows.Count > 0)
                        {
                            var stream = new MemoryStream();
                            var writer = new StreamWriter(stream);
                            writer.Write(dsInvoices.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcItems.RestoreLayoutFromStream(stream);
                            GridColumn firstColumn = grvRows.VisibleColumns[0];
                            // After a layout restore, focus moves to the first row and the first
                            // column that stays visible.
                            gcItems.View.FocusedRowHandle = 0;
                            grvRows.FocusedColumn = firstColumn;
                        }

                        // The view is saved only after a non-null load, as text that Set later
                        // parses back with long.Parse.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastControlBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
                // A null result from SearchCommandsBrowser is treated as a failed load. The
                // message appears after the wait cursor has been released.
                if (dsInvoices == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Refills the detail sub grid for the newly selected order, but only once a detail view is
        /// chosen. The view's stored query is fetched from Brw, wrapped as a derived table aliased
        /// a, and filtered by the order ID. For example, ID 42 gives "(&lt;query&gt;)a where
        /// ID=42", so every detail query must expose a column named ID.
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
                      string ID =row.Row["ID"].ToString();
                      // Only the Query column is requested, so Rows[0][0] below is that stored
                      // query text.
                      DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                      if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                      {
                          string select = dsBRW.Tables[0].Rows[0][0].ToString();
                          DataSet dsWsto = new DataSet();

                          dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                          gcSubGrid.ItemsSource = dsWsto.Tables[0];
                          int i = 0;
                          for (i = 0; i < gcSubGrid.Columns.Count; i++)
                          {
                              if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSubGrid.Columns[i].Visible = false;
                          }

                          // The saved layout is looked up per detail view and per username, so
                          // each user keeps their own column setup for the sub grid.
                          DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                          if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                          {
                              var stream = new MemoryStream();
                              var writer = new StreamWriter(stream);
                              writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                              writer.Flush();
                              stream.Position = 0;
                              // Same stream restore as in Search: write the layout text, flush,
                              // rewind to 0, then restore and focus the first row and visible
                              // column.
                              gcSubGrid.RestoreLayoutFromStream(stream);
                              GridColumn firstColumn = grvSubRows.VisibleColumns[0];
                              gcSubGrid.View.FocusedRowHandle = 0;
                              grvSubRows.FocusedColumn = firstColumn;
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
        /// Reruns the detail load when the detail view changes while an order is selected, using
        /// the same query, column-hiding and layout steps as GcItems_SelectionChanged.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if(cbViewsDetails.SelectedIndex != -1 && gcItems.SelectedItem!= null)
                {
                    DataRowView row = gcItems.SelectedItem as DataRowView;
                    // Unlike the selection handler, this takes the ID from the first column of the
                    // row rather than the "ID" column, so the two agree only while ID is the first
                    // column of the search result.
                    string ID = row.Row.ItemArray[0].ToString();
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        
                        dsWsto = await request.FillMobileCombobox("*", "("+select+")a where ID="+ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];
                        int i = 0;
                        for(i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSubGrid.Columns[i].Visible = false;
                        }

                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString()+" and Username ='"+parentWindow.currentUser.Username?.Replace("'", "''")+"'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            var stream = new MemoryStream();
                            var writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);
                            GridColumn firstColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = firstColumn;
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
        /// Opens a modal diagram window for the selected order; with no selection it does nothing.
        /// </summary>
        private void BtnShowDiagram_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (gcItems.SelectedItem == null) return;
                DataRowView row = gcItems.SelectedItem as DataRowView;
                var ID = row.Row["ID"].ToString();
                var diagram = new DiagramOrderWindow(parentWindow, this, ID);
                diagram.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Enter in any editor wired to this handler runs the same search as the buttons. Search
        /// reports its own errors, so this catch rarely sees any.
        /// </summary>
        private void te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    Search(teDateFrom.Text, teDateTo.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
                }
            }
            catch(Exception)
            {

            }
        }

    }
}
