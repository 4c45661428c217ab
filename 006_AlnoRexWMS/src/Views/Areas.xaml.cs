/*
 * Drives an area browser screen. On load it fills combo boxes with the user's browse views, the
 * detail views, the report files from the Areas report folder and the installed printers. A search
 * over code, description and the chosen view then fills the main grid. Selecting a row, or
 * changing the detail view, runs that view's stored query filtered by the row's first column,
 * shows the result in the sub grid and restores the user's saved layout for it. Printing and
 * previewing run once per selected row, through Crystal Reports for files ending in .rpt and
 * through DevExpress layouts otherwise. Set assigns the shared request client before its first
 * await, so the handlers can use it once the constructor has returned.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    public partial class Areas : UserControl
    {
        /// <summary>
        /// Shared client for every query and report render on this screen; it is created in Set and
        /// reused by all handlers.
        /// </summary>
        RestRequests request;

        /// <summary>
        /// Result of the last search: table 0 holds the grid rows, and an optional table 1 carries
        /// a saved grid layout in its "Layout" column.
        /// </summary>
        System.Data.DataSet dsAreas;
        System.Data.DataSet dsPrinters;
        /// <summary>
        /// Bare file names, without folder, found in the Areas report folder; these are bound to
        /// cbReports.
        /// </summary>
        System.Collections.Generic.List<string> forms;
        /// <summary>
        /// Table 0 feeds cbViews through its ID and Description columns.
        /// </summary>
        System.Data.DataSet dsViews;
        System.Data.DataSet dsViewsDetails;

        /// <summary>
        /// Supplies the current user, the Tabs collection, the tab control and the current tab used
        /// by the double-click handler.
        /// </summary>
        private MainWindow parentWindow;
        System.Data.DataSet dsWar;
        string ServerName;
        string DatabaseName;
        string UserID;
        string Password;

        /// <summary>
        /// DataContext is set before InitializeComponent, so XAML bindings resolve against this
        /// control. The two view sets start as empty DataSets so they are non-null until Set's
        /// queries finish. Set is not awaited, so the combo boxes fill only after its calls
        /// complete.
        /// </summary>
        public Areas(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            InitializeComponent();
            dsViews = new System.Data.DataSet();
            dsViewsDetails = new System.Data.DataSet();
            Set();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example ab'c becomes ab''c.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Loads the browse and detail view lists, the report file list and the printer list, then
        /// reapplies the last view, report and printer saved in settings. Any exception outside the
        /// inner try blocks is logged and shown in a message box.
        /// </summary>
        public async void Set()
        {
            try
            {
                System.Data.DataTable dtGlx = Settings.ReadXml.Galaxy;
                System.Data.DataRow drGlx = dtGlx.Rows[0];
                request = new RestRequests();
                dsAreas = new System.Data.DataSet();

                // The two listed usernames get every active view of the Areas module; all other
                // users get only views linked to them through an active BRWToUser row. The first
                // string is the select list and the second carries the FROM and WHERE text.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin") dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='Areas'");
                else dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='Areas' and a.active=1 and a.username='" + SqlText(parentWindow.currentUser.Username) + "'");

                // The same split applies to the AreaDetails module, whose views drive the sub
                // grid.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin") dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='AreaDetails'");
                else dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='AreaDetails' and a.active=1 and a.username='" + SqlText(parentWindow.currentUser.Username) + "'");

                // A null result leaves cbViews and cbReports unbound. Errors inside, such as a
                // missing report folder, are only written to the console, so the detail-view setup
                // below still runs.
                if (dsViews != null)
                {
                    try
                    {
                        forms = new List<string>();

                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";
                        // RptPath is concatenated directly, so it must end with a separator for
                        // this path to point inside its Areas subfolder.
                        string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + @"Areas\");
                        foreach (var file in filePaths)
                            forms.Add(Path.GetFileName(file));
                        cbReports.ItemsSource = forms;
                        // The first file is preselected, so Print and Preview have a value even
                        // when no saved report choice exists.
                        cbReports.SelectedIndex = 0;

                    }
                    catch (Exception ex)
                    {

                        Console.WriteLine(ex);
                    }



                }
                if (dsViewsDetails != null)
                {
                    try
                    {

                        cbViewsDetails.ItemsSource = dsViewsDetails.Tables[0];
                        cbViewsDetails.ValueMember = "ID";
                        cbViewsDetails.DisplayMember = "Description";

                    }
                    catch (Exception ex)
                    {

                        Console.WriteLine(ex);
                    }
                }
                // Saved choices are applied after the item sources are bound so the values can
                // match items. A saved view that is not numeric text makes long.Parse throw, which
                // the outer catch logs and reports.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastAreasBrowserForm)) cbReports.EditValue = Properties.Settings.Default.LastAreasBrowserForm;
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastAreasBrowserView)) cbViews.EditValue = long.Parse(Properties.Settings.Default.LastAreasBrowserView);


                // InstalledPrinters yields printer names as strings, so EditValue can take the
                // saved name directly.
                cbPrinters.ItemsSource = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastAreasBrowserPrinter)) cbPrinters.EditValue = Properties.Settings.Default.LastAreasBrowserPrinter;

            }
            catch (Exception ex)
            {
                // Errors are logged with a context name, the full exception text and the message,
                // then shown to the user.
                SetError.NewError("InitializeAreas", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Sends the code text, the description text, the view ID (empty when no view is chosen)
        /// and the username to SearchAreas. It binds table 0 to the grid, hides ID columns and
        /// applies a saved layout when the result has one. The view choice is saved only after a
        /// non-null result.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsAreas = new System.Data.DataSet();


                    dsAreas = await request.SearchAreas(teCode.Text, teDescr.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);

                    if (dsAreas != null)
                    {
                        gcAreas.ItemsSource = dsAreas.Tables[0];
                        // Hides every column whose header contains "ID" anywhere, so "ID" and
                        // "BRWID" are both hidden. The match is case-sensitive, so a header such
                        // as "Id" stays visible.
                        for (int i = 0; i < gcAreas.Columns.Count; i++)
                        {
                            if (gcAreas.Columns[i].HeaderCaption.ToString().Contains("ID")) gcAreas.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                        // The layout table is optional; without it the grid keeps the columns
                        // generated from table 0.
                        if (dsAreas.Tables.Count > 1 && dsAreas.Tables[1].Rows.Count > 0)
                        {
                            System.IO.MemoryStream stream = new System.IO.MemoryStream();

                            // Create a writer and write the string contents to it
                            StreamWriter writer = new System.IO.StreamWriter(stream);
                            // The layout text goes through a StreamWriter because
                            // RestoreLayoutFromStream reads a stream. Flush pushes the buffered
                            // text into the stream, and the position is reset to 0 because writing
                            // leaves it at the end, where a restore would read nothing.
                            writer.Write(dsAreas.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            // Restore the previously saved layout.
                            gcAreas.RestoreLayoutFromStream(stream);

                            // After the restore, focus moves to the first row and the first
                            // visible column. If the layout hides every column, VisibleColumns[0]
                            // throws and the catch below reports it.
                            GridColumn fColumn = grvRows.VisibleColumns[0];
                            gcAreas.View.FocusedRowHandle = 0;

                            grvRows.FocusedColumn = fColumn;
                        }
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastAreasBrowserView = (cbViews.EditValue).ToString();
                            Properties.Settings.Default.Save();
                        }

                    }



                }
                // This check runs after the wait cursor has been released, so a null result is
                // reported under a normal cursor.
                if (dsAreas == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }



            }

            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchAreas", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }
        /// <summary>
        /// Refresh reruns the search with the current filter fields and view.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// The report type is chosen by the file name: names not ending in ".rpt" go to
        /// PrintDevExpress, which loops over the selection itself. For .rpt files, each selected
        /// row loads a fresh report, logs on with the MobileConnection credentials, passes the row
        /// ID as the first parameter and prints one copy to the chosen printer.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (cbReports.EditValue != null)
                {

                    // EndsWith here is case-sensitive, so a file ending in ".RPT" takes the
                    // DevExpress path.
                    if (!(cbReports.EditValue).ToString().EndsWith(".rpt"))
                    {
                        PrintDevExpress();
                        return;
                    }

                    // With no selected rows nothing prints, and the printer and report choices are
                    // not saved.
                    foreach (System.Data.DataRowView invoiceRow in gcAreas.SelectedItems)
                    {



                        string ID = invoiceRow.Row["ID"].ToString();




                        // The printer is read per row. An empty printer selection throws on the
                        // first row, and the catch below reports it.
                        string printername = cbPrinters.EditValue.ToString();


                        using (new WaitCursor())
                        {
                            System.Data.DataTable dtGlx = Settings.ReadXml.Galaxy;
                            System.Data.DataRow drGlx = dtGlx.Rows[0];



                            CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                            CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                            // The report is loaded inside the loop, so each row gets its own
                            // document, which is closed at the end of that iteration.
                            cryRpt.Load(Properties.Settings.Default.RptPath + @"\Areas\" + (cbReports.EditValue).ToString());

                            System.Data.DataTable dtConG = new System.Data.DataTable();
                            dtConG = AlnoRexWMS.Settings.ReadXml.Connection.Tables["MobileConnection"];
                            var row = dtConG.Rows[0];

                            // Logon uses the trimmed UserID and Password from the first row of the
                            // MobileConnection table.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            // Index 0 targets the report's first parameter, which receives the row
                            // ID as a string.
                            cryRpt.SetParameterValue(0, ID);

                            CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;

                            }
                            cryRpt.PrintOptions.PrinterName = printername;
                            // Arguments: one copy, collated, and start and end page 0, which
                            // prints all pages.
                            cryRpt.PrintToPrinter(1, true, 0, 0);

                            cryRpt.Close();

                            // Settings are saved inside the loop, so they are written once per
                            // printed row with the same values each time.
                            Properties.Settings.Default.LastAreasBrowserPrinter = (cbPrinters.EditValue).ToString();
                            Properties.Settings.Default.LastAreasBrowserForm = (cbReports.EditValue).ToString();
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
        /// Uses the same file-name dispatch as printing, with PreviewDevExpress for non-.rpt files.
        /// For .rpt files, each selected row's report opens in a maximized modal WinForms window
        /// that hosts a CrystalReportViewer. ShowDialog blocks, so the next row's preview appears
        /// only after the previous window is closed.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {

                    if (!(cbReports.EditValue).ToString().EndsWith(".rpt"))
                    {
                        PreviewDevExpress();
                        return;
                    }

                    foreach (System.Data.DataRowView invoiceRow in gcAreas.SelectedItems)
                    {



                        string ID = invoiceRow.Row["ID"].ToString();



                        using (new WaitCursor())
                        {

                            System.Data.DataTable dtGlx = Settings.ReadXml.Galaxy;
                            System.Data.DataRow drGlx = dtGlx.Rows[0];



                            CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                            CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                            // The report is reloaded for every selected row, so each preview shows
                            // only that row's ID.
                            cryRpt.Load(Properties.Settings.Default.RptPath + @"\Areas\" + (cbReports.EditValue).ToString());

                            System.Data.DataTable dtConG = new System.Data.DataTable();
                            dtConG = AlnoRexWMS.Settings.ReadXml.Connection.Tables["MobileConnection"];
                            var row = dtConG.Rows[0];
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            cryRpt.SetParameterValue(0, ID);

                            CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;

                            }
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
                                // The viewer is given the report object itself, with its logon and
                                // parameter already applied.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                // The using block disposes the form after the dialog closes, and
                                // the report is then closed below.
                                form.ShowDialog();
                            }
                            cryRpt.Close();

                            Properties.Settings.Default.LastAreasBrowserForm = (cbReports.EditValue).ToString();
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
        /// For each selected row it loads the layout file, sets the first parameter to the row ID,
        /// awaits RenderReport on the shared client and opens a print preview owned by the main
        /// window. Rows are handled one after another, each waiting for its render before the next
        /// layout loads.
        /// </summary>
        private async void PreviewDevExpress()
        {
            try
            {
                foreach (System.Data.DataRowView invoiceRow in gcAreas.SelectedItems)
                {
                    using (new WaitCursor())
                    {
                        // This path has no leading separator, so RptPath must end with one.
                        string formpath = Properties.Settings.Default.RptPath + @"Areas\" + (cbReports.EditValue).ToString();
                        XtraReport report = new XtraReport();

                        report.LoadLayout(formpath);

                        // The layout must define at least one parameter. Otherwise this index
                        // throws, and the catch below logs and shows the error.
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();

                        var resultReport = await request.RenderReport(report);

                        DevExpress.Xpf.Printing.PrintHelper.ShowPrintPreview(parentWindow, resultReport);
                        Properties.Settings.Default.LastAreasBrowserForm = (cbReports.EditValue).ToString();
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
        /// Mirrors PreviewDevExpress, but sends each rendered report straight to the selected
        /// printer and saves both the printer and report choices.
        /// </summary>
        private async void PrintDevExpress()
        {
            try
            {
                foreach (System.Data.DataRowView invoiceRow in gcAreas.SelectedItems)
                {
                    using (new WaitCursor())
                    {
                        string printername = cbPrinters.EditValue.ToString();
                        string formpath = Properties.Settings.Default.RptPath + @"Areas\" + (cbReports.EditValue).ToString();

                        XtraReport report = new XtraReport();

                        report.LoadLayout(formpath);
                        System.Data.DataTable dtConG = new System.Data.DataTable();
                        dtConG = AlnoRexWMS.Settings.ReadXml.Connection.Tables["MobileConnection"];
                        var row = dtConG.Rows[0];
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();

                        var resultReport = await request.RenderReport(report);
                        // The print status dialog is turned off, so printing many rows does not
                        // open a progress window for each one.
                        resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                        // Send the report to the printer.
                        resultReport.Print(printername);
                        Properties.Settings.Default.LastAreasBrowserPrinter = (cbPrinters.EditValue).ToString();
                        Properties.Settings.Default.LastAreasBrowserForm = (cbReports.EditValue).ToString();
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
        /// Gives a DevExpress SQL data source SQL Server parameters with SQL authentication, built
        /// from the ServerName, DatabaseName, UserID and Password fields. These replace the
        /// connection stored in the report.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            // Here, you can pass any connection parameters to the report.  
            e.ConnectionParameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters(
                ServerName, DatabaseName, UserID, Password,
                DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType.SqlServer);
        }

        /// <summary>
        /// A left press anywhere on a combo editor opens its drop-down list, not only a press on
        /// the button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ComboBoxEdit ce)
            {
                ce.IsPopupOpen = true;
            }
        }

        /// <summary>
        /// Clears both text filters but keeps the selected view, then searches again.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";

            Search();
        }

        /// <summary>
        /// Enter in the code box runs the search; the description box below does the same.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        private void TeDescr_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// The create dialog is modal. The grid is not reloaded afterwards, so a new area shows up
        /// only after the next search.
        /// </summary>
        private void NewAreaClick(object sender, RoutedEventArgs e)
        {
            try
            {

                var win = new AlnoRexWMS.Windows.CreateArea();
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("NewAreaClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Opens a tab for the double-clicked area, or switches to the existing one. Tabs are
        /// matched by the title prefix plus the row ID. The AreaDetails control is built before the
        /// lookup and is discarded when a matching tab already exists.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {

                // With no selected row, dataRow is null and the indexer below throws; the catch
                // reports it.
                System.Data.DataRowView dataRow = gcAreas.SelectedItem as System.Data.DataRowView;


                TabModel newTab = new TabModel("Περιοχή:" + dataRow["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, new AlnoRexWMS.Views.AreaDetails(dataRow["ID"].ToString(), parentWindow), "0");

                bool alreadyGenerated = false;
                foreach (TabModel item in parentWindow.Tabs)
                {
                    // Titles are compared exactly, so a tab for ID 12 does not match one for ID
                    // 120.
                    if (item.Title == "Περιοχή:" + dataRow["ID"].ToString())
                    {
                        newTab = item;
                        alreadyGenerated = true;
                        break;
                    }
                }

                // Both branches set the tab control's selection and CurrentTab together, so the
                // two stay in step.
                if (alreadyGenerated)
                {
                    parentWindow.tbcMain.SelectedItem = newTab;
                    parentWindow.CurrentTab = newTab;
                }
                else
                {
                    parentWindow.Tabs.Add(newTab);
                    parentWindow.tbcMain.SelectedItem = newTab;
                    parentWindow.CurrentTab = newTab;
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("AreaRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
        /// <summary>
        /// Runs only when a detail view is chosen and a grid row is selected. It reads that view's
        /// stored Query text from Brw, wraps it as derived table a, filters it by ID and binds the
        /// result to the sub grid. It then applies the user's saved layout for that view from
        /// BRWLAYOUT.
        /// </summary>
        private async void gcAreas_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex == -1) return;
                System.Data.DataRowView row = gcAreas.SelectedItem as System.Data.DataRowView;
                if (row == null) return;
                // The ID is taken from the row's first column by position, not from a column named
                // ID, so it depends on the column order of the search result.
                string ID = row.Row.ItemArray[0].ToString();
                System.Data.DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + (cbViewsDetails.EditValue).ToString());
                if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                {
                    // Column 0 is the Query column, the only one selected.
                    string select = dsBRW.Tables[0].Rows[0][0].ToString();
                    System.Data.DataSet dsSub = new System.Data.DataSet();
                    // For example, a stored query "SELECT ID, Code FROM X" and row ID 7 give
                    // "(SELECT ID, Code FROM X)a where ID=7". The stored query must expose an ID
                    // column, and because the ID is inserted without quotes this form works for
                    // numeric IDs.
                    dsSub = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);

                    // A null result throws at this line, and the catch block reports it.
                    gcSubGrid.ItemsSource = dsSub.Tables[0];
                    for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                    {
                        if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSubGrid.Columns[i].Visible = false;
                    }
                    // Layouts are stored per view and per user, and only the first matching row is
                    // applied.
                    System.Data.DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + (cbViewsDetails.EditValue).ToString() + " and Username ='" + SqlText(parentWindow.currentUser.Username) + "'");
                    if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                    {
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();

                        // Create a writer and write the string contents to it
                        StreamWriter writer = new System.IO.StreamWriter(stream);
                        writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                        writer.Flush();
                        stream.Position = 0;
                        // Restore the previously saved layout.
                        gcSubGrid.RestoreLayoutFromStream(stream);

                        // A layout that hides every sub grid column makes this index throw; the
                        // catch reports it.
                        GridColumn fColumn = grvSubRows.VisibleColumns[0];
                        gcSubGrid.View.FocusedRowHandle = 0;

                        grvSubRows.FocusedColumn = fColumn;
                    }
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("gcAreas_SelectionChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Repeats the selection handler's steps when the detail view changes. The two handlers
        /// hold the same query and layout logic, so a change to one must be made in both.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Returns early with no view or no selected row, leaving the sub grid showing
                // whatever it held before.
                if (cbViewsDetails.SelectedIndex == -1 || gcAreas.SelectedItem == null) return;
                System.Data.DataRowView row = gcAreas.SelectedItem as System.Data.DataRowView;

                string ID = row.Row.ItemArray[0].ToString();
                System.Data.DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + (cbViewsDetails.EditValue).ToString());
                if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                {
                    string select = dsBRW.Tables[0].Rows[0][0].ToString();
                    System.Data.DataSet dsSub = new System.Data.DataSet();
                    dsSub = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);

                    gcSubGrid.ItemsSource = dsSub.Tables[0];
                    for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                    {
                        if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSubGrid.Columns[i].Visible = false;
                    }
                    System.Data.DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + (cbViewsDetails.EditValue).ToString() + " and Username ='" + SqlText(parentWindow.currentUser.Username) + "'");
                    if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                    {
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();

                        // Create a writer and write the string contents to it
                        StreamWriter writer = new System.IO.StreamWriter(stream);
                        writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                        writer.Flush();
                        stream.Position = 0;
                        // Restore the previously saved layout.
                        gcSubGrid.RestoreLayoutFromStream(stream);

                        GridColumn fColumn = grvSubRows.VisibleColumns[0];
                        gcSubGrid.View.FocusedRowHandle = 0;

                        grvSubRows.FocusedColumn = fColumn;
                    }
                }


            }
            catch (Exception ex)
            {
                SetError.NewError("cbViewsDetails_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
    }
}
