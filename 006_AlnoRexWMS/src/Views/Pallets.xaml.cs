/*
 * Shows pallets, or containers when the PalletModule setting is not "Pallet", in a DevExpress
 * grid, with a sub grid for the selected row and report printing. Set fills the view, detail view,
 * report file and printer combos and restores the last choices from Settings. Search loads rows
 * for the typed code and chosen view through RestRequests. Selecting a row or a detail view runs
 * that view's stored query for the row's ID into the sub grid. Print and preview send .rpt files
 * to Crystal Reports and other files to DevExpress XtraReport, once per selected row, and save the
 * printer and form used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using AlnoRexWMS.Windows;
using DialogResult = System.Windows.Forms.DialogResult;

namespace AlnoRexWMS.Views
{
    using Settings = AlnoRexWMS.Properties.Settings;
    using ReadXml = AlnoRexWMS.Settings.ReadXml;

    public partial class Pallets : System.Windows.Controls.UserControl
    {

        # region Variables

        /// <summary>
        /// Gateway for every server call here: view lists, pallet search, detail queries, layouts
        /// and DevExpress report rendering.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Result of the last Search: table 0 holds the pallet rows bound to gcPallet, and an
        /// optional table 1 holds a saved grid layout in its "Layout" column.
        /// </summary>
        DataSet dsPallet;
        /// <summary>
        /// Host window, used for the current user's name, the tab collection opened by double
        /// click, and as owner of print previews.
        /// </summary>
        public MainWindow parentWindow;
        DataSet dsPrinters;

        /// <summary>
        /// File names, without folder, found in RptPath\Pallets\; they fill cbReports, and each is
        /// loaded again from that folder when printing.
        /// </summary>
        List<String> forms;

        /// <summary>
        /// Views for the main grid as ID/Description rows; the ID chosen in cbViews is passed to
        /// SearchPallets.
        /// </summary>
        DataSet dsViews;
        /// <summary>
        /// Views for the sub grid; the chosen ID selects a Brw row whose Query column gives the
        /// detail select and a per-user layout.
        /// </summary>
        DataSet dsViewsDetails;
        
        /// <summary>
        /// SQL Server login parts read by Form1_ConfigureDataConnection.
        /// </summary>
        string ServerName;
        string DatabaseName;
        string UserID;
        string Password;
        #endregion

        /// <summary>
        /// The named code argument is not read; the control is set up only from the window and
        /// stored settings.
        /// </summary>
        public Pallets(string Code, MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            request = new RestRequests();
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();

            // Named controls such as cbViews and gcPallet exist only after InitializeComponent, so
            // Set must run after it.
            InitializeComponent();

            DataContext = this;

            // Set is async void and is not awaited, so the constructor returns after its first
            // await and the combos fill in later.
            Set();
        }

        /// <summary>
        /// Fills every combo for the current user and then restores the last view, form and printer
        /// from Settings; each failure is only written to the console.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Label and tooltip switch wording between pallet and container, depending on
                // whether PalletModule is exactly "Pallet".
                liCode.Label = Settings.Default.PalletModule == "Pallet" ? "Κωδικός Παλέτας" : "Κωδικός Περιέκτη";
                btnInsert.ToolTip = Settings.Default.PalletModule == "Pallet" ? "Νέα Παλέτα" : "Νέος Περιέκτης";

                var dtGlx = ReadXml.Galaxy;
                var drGlx = dtGlx.Rows[0];

                // The users "organ" and "admin" see every active WMS view of module Pallets; any
                // other user sees only views linked to them through an active BRWToUser row.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                       "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='Pallets' and brm.Program='WMS'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='Pallets' and brm.Program='WMS' and a.active=1 and a.username='" + EscapeSqlLiteral(parentWindow.currentUser.Username) + "'");

                // Same user split for the detail views, but here only the module PalletDetails is
                // checked, without the Program condition used above.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='PalletDetails'");
                else
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='PalletDetails' and a.active=1 and a.username='" + EscapeSqlLiteral(parentWindow.currentUser.Username) + "'");

                // A null result leaves the combo unbound; the inner try keeps a missing table or
                // an unreadable report folder from skipping the detail view setup below.
                if (dsViews != null)
                {
                    try
                    {
                        forms = new List<string>();

                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";

                        // RptPath must end with a folder separator, since the subfolder name is
                        // appended directly to it.
                        string[] filePaths = Directory.GetFiles(Settings.Default.RptPath + @"Pallets\");

                        foreach (var file in filePaths)
                            forms.Add(Path.GetFileName(file));

                        cbReports.ItemsSource = forms;
                        // Preselects the first report file; a stored last form below overrides
                        // this choice.
                        cbReports.SelectedIndex = 0;
                    }
                    catch (Exception e)
                    {
                        Exception ex = e;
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
                    catch (Exception e)
                    {
                        Exception ex = e;
                        Console.WriteLine(ex);
                    }
                }

                // A stored name that is no longer in the folder is still set as the edit value.
                if (!String.IsNullOrEmpty(Settings.Default.LastPalletBrowserForm))
                    cbReports.EditValue = Settings.Default.LastPalletBrowserForm;

                // The stored ID is a string but is parsed to long for the edit value; a
                // non-numeric value throws, and the outer catch then skips the printer setup
                // below.
                if (!String.IsNullOrEmpty(Settings.Default.LastPalletBrowserView))
                    cbViews.EditValue = long.Parse(Settings.Default.LastPalletBrowserView);

                // The printer list comes from the local Windows printer names, not from the
                // server.
                cbPrinters.ItemsSource = PrinterSettings.InstalledPrinters;

                if (!String.IsNullOrEmpty(Settings.Default.LastPalletBrowserPrinter))
                    cbPrinters.EditValue = Settings.Default.LastPalletBrowserPrinter;

            }
            catch (Exception e)
            {
                Exception ex = e;
                Console.WriteLine(ex);
            }
            
        }

        /// <summary>
        /// Loads pallets for the code in teCode and the selected view, binds them, applies any
        /// saved layout and remembers the view; a null result shows a load error message.
        /// </summary>
        public async void Search()
        {
            try
            {
                // The wait cursor stays on across the await until binding and layout are done.
                using (new WaitCursor())
                {
                    dsPallet = new DataSet();

                    // A null view is sent as an empty string, so the search runs without a view
                    // ID.
                    dsPallet = await request.SearchPallets(teCode.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);

                    var dtGlx = ReadXml.Galaxy;
                    var drGlx = dtGlx.Rows[0];

                    if (dsPallet != null)
                    {
                        // Only table 0 is bound; other tables are read only for the layout.
                        gcPallet.ItemsSource = dsPallet.Tables[0];
                        // Hides every column whose caption contains "ID" in upper case, such as
                        // "PalletID"; the check is case sensitive, so a caption "Id" stays
                        // visible.
                        for (int i = 0; i < gcPallet.Columns.Count; i++)
                        {
                            if (gcPallet.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcPallet.Columns[i].Visible = false;
                        }

                        // Fits column widths to the data before any saved layout is restored, so a
                        // saved layout's widths are applied last.
                        grvRows.BestFitColumns();

                        // Table 1 is optional; its first row's "Layout" text is the serialized
                        // grid layout.
                        if (dsPallet.Tables.Count > 1 && dsPallet.Tables[1].Rows.Count > 0)
                        {
                            // The layout text is written to a memory stream because
                            // RestoreLayoutFromStream reads a stream; the position is reset to 0
                            // so reading starts at the beginning, not at the end where writing
                            // stopped.
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsPallet.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcPallet.RestoreLayoutFromStream(stream);

                            // Focuses row 0 and the first visible column; if the layout leaves no
                            // visible column, indexing throws and the outer catch reports it.
                            GridColumn selectedColumn = grvRows.VisibleColumns[0];
                            gcPallet.View.FocusedRowHandle = 0;
                            grvRows.FocusedColumn = selectedColumn;
                        }

                        // The view is saved only after a non-null result, so a failed search does
                        // not overwrite the remembered view.
                        if (cbViews.EditValue != null)
                        {
                            Settings.Default.LastPalletBrowserView = cbViews.EditValue.ToString();
                            Settings.Default.Save();
                        }
                    }
                }

                // Checked after the wait cursor is disposed, so the error box shows with a normal
                // cursor.
                if (dsPallet == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                // Logs the full exception text under the tag "InitializePallet" and shows the
                // message to the user; the same log-then-show pattern is used by every handler
                // below.
                SetError.NewError("InitializePallet", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: a'b becomes
        /// a''b; null is returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region Clicks

        /// <summary>
        /// Search button, Enter in the code box and RefreshButton_Click all run the same Search.
        /// </summary>
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Opens a details tab for the selected pallet, or switches to the existing tab with the
        /// same title.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // Uses the grid's selected row, not the row under the mouse; with no selection the
                // cast yields null and the indexer throws into the catch.
                DataRowView invoiceRow = gcPallet.SelectedItem as DataRowView;
                PalletDetails palletDetails = new PalletDetails(invoiceRow["ID"].ToString(), parentWindow);

                // The title is the prefix plus the ID, for example "Παλέτα:42"; this title is also
                // the key used to find an open tab.
                TabModel tabModel = new TabModel((Settings.Default.PalletModule == "Pallet" ? "Παλέτα:" : "Περιέκτης:") + invoiceRow["ID"].ToString(), 
                    DevExpress.Utils.DefaultBoolean.True, palletDetails, "0");

                // The details control built above is discarded when a matching tab is found, and
                // the found tab is selected instead.
                bool alreadyThere = false;
                foreach (TabModel model in parentWindow.Tabs)
                {
                    if (model.Title == (Settings.Default.PalletModule == "Pallet" ? "Παλέτα:" : "Περιέκτης:") + invoiceRow["ID"].ToString())
                    {
                        tabModel = model;
                        alreadyThere = true;
                        break;
                    }
                }

                if (alreadyThere == true)
                {
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    parentWindow.CurrentTab = tabModel;
                }
                else
                {
                    parentWindow.Tabs.Add(tabModel);
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    parentWindow.CurrentTab = tabModel;
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("GrvRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Enter in the code box searches at once, without the button.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens DevExpress's print preview of the grid itself, from which the user can
                // print or export the rows as shown.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Both dialogs receive this control, so they can use it after closing, for example to call
        /// Search.
        /// </summary>
        private void NewPalletClick(object sender, RoutedEventArgs e)
        {
            try
            {
                AddPalletWindow addPallet = new AddPalletWindow(this);
                addPallet.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("NewPalletClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void NewPalletsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                AddPalletsWindow addPallets = new AddPalletsWindow(this);
                addPallets.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("NewPalletClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Click on the editor opens the dropdown
            var comboBoxEdit = sender as ComboBoxEdit;
            // The as-cast gives null for other senders, so the handler then does nothing.
            if (comboBoxEdit != null) comboBoxEdit.IsPopupOpen = true;
        }

        /// <summary>
        /// For each selected pallet, prints the chosen report file to the chosen printer; files not
        /// ending in ".rpt" go to PrintDevExpress instead.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no form chosen, nothing happens and no message is shown.
                if (cbReports.EditValue != null)
                {
                    // The check is case sensitive, so a file ending ".RPT" is treated as a
                    // DevExpress layout.
                    if (!cbReports.EditValue.ToString().EndsWith(".rpt"))
                    {
                        PrintDevExpress();
                        return;
                    }

                    // Each selected row gets its own report load, logon and print, so three
                    // selected pallets give three print jobs.
                    foreach (DataRowView invoiceRow in gcPallet.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();
                        // A null printer choice throws here and the catch shows the error, before
                        // anything is printed.
                        string printername = cbPrinters.EditValue.ToString();

                        using (new WaitCursor())
                        {
                            var dtGlx = ReadXml.Galaxy;
                            var drGlx = dtGlx.Rows[0];

                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();

                            // The report file is opened fresh for every row from RptPath\Pallets\
                            // plus the chosen name.
                            cryRpt.Load(Settings.Default.RptPath + @"Pallets\" + cbReports.EditValue.ToString());

                            DataTable dtConG = new DataTable();
                            // Database logon uses the first row of the MobileConnection table from
                            // the connection XML, trimmed of spaces.
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            // The pallet ID fills the report's first parameter by position, so the
                            // report's first parameter must be the ID.
                            cryRpt.SetParameterValue(0, ID);

                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;

                            cryRpt.PrintOptions.PrinterName = printername;
                            // One copy, collated, with start and end page 0, which Crystal Reports
                            // takes as all pages.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            cryRpt.Close();

                            // Printer and form are saved after each successful print, so an error
                            // on a later row still keeps the choices of the earlier ones.
                            Settings.Default.LastPalletBrowserPrinter = cbPrinters.EditValue.ToString();
                            Settings.Default.LastPalletBrowserForm = cbReports.EditValue.ToString();
                            Settings.Default.Save();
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
        /// Previews the chosen report for each selected pallet in a maximized Crystal Reports
        /// viewer window; non-.rpt files go to PreviewDevExpress.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    // Same case-sensitive ".rpt" check as in printing.
                    if (!cbReports.EditValue.ToString().EndsWith(".rpt"))
                    {
                        PreviewDevExpress();
                        return;
                    }

                    // Each selected row opens its own modal viewer, so the next preview appears
                    // only after the previous window is closed.
                    foreach (DataRowView invoiceRow in gcPallet.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();

                        using (new WaitCursor())
                        {
                            var dtGlx = ReadXml.Galaxy;
                            var drGlx = dtGlx.Rows[0];

                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();

                            cryRpt.Load(Settings.Default.RptPath + @"Pallets\" + cbReports.EditValue.ToString());

                            DataTable dtConG = new DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            cryRpt.SetParameterValue(0, ID);

                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;

                            Stream ms = cryRpt.ExportToStream(ExportFormatType.PortableDocFormat);

                            // A WinForms Form hosts the Crystal viewer control; the using disposes
                            // the form after ShowDialog returns.
                            using (Form form = new Form())
                            {
                                CrystalDecisions.Windows.Forms.CrystalReportViewer tempViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                // The viewer renders the loaded ReportDocument directly, with the
                                // logon and ID parameter set above.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();

                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }

                            // The report is closed only after the dialog returns, since the viewer
                            // reads it while open.
                            cryRpt.Close();

                            // Only the form is remembered here; preview does not save the printer.
                            Settings.Default.LastPalletBrowserForm = cbReports.EditValue.ToString();
                            Settings.Default.Save();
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
        /// Loads the chosen XtraReport layout for each selected pallet, renders it through the
        /// server and opens a print preview owned by the host window.
        /// </summary>
        private async void PreviewDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcPallet.SelectedItems)
                {
                    using (new WaitCursor())
                    {
                        // Same path rule as the Crystal branch: RptPath plus Pallets\ plus the
                        // chosen file name.
                        string formpath = Settings.Default.RptPath + @"Pallets\" + cbReports.EditValue.ToString();
                        var report = new DevExpress.XtraReports.UI.XtraReport();
                       report.LoadLayout(formpath);

                        // The ID is set as a string on the layout's first parameter, by position.
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                        
                        // Rendering is awaited per row, so rows are rendered and shown one after
                        // another, not in parallel.
                        DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);

                        // Shows the rendered report in DevExpress's preview with parentWindow as
                        // owner.
                        DevExpress.Xpf.Printing.PrintHelper.ShowPrintPreview(parentWindow, resultReport);

                        Settings.Default.LastPalletBrowserForm = cbReports.EditValue.ToString();
                        Settings.Default.Save();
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
        /// Like PreviewDevExpress, but prints each rendered report to the printer chosen in
        /// cbPrinters.
        /// </summary>
        private async void PrintDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcPallet.SelectedItems)
                {
                    using (new WaitCursor())
                    {
                        // A null printer choice throws here inside the loop and is shown by the
                        // catch.
                        string printername = cbPrinters.EditValue.ToString();

                        string formpath = Settings.Default.RptPath + @"Pallets\" + cbReports.EditValue.ToString();
                        var report = new DevExpress.XtraReports.UI.XtraReport();
                        report.LoadLayout(formpath);

                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();

                        DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);
                        // Turns off the progress dialog, so several selected rows print without a
                        // status window for each.
                        resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                        // Prints to the printer named by its Windows name, as listed by
                        // InstalledPrinters.
                        resultReport.Print(printername);

                        Settings.Default.LastPalletBrowserPrinter = cbPrinters.EditValue.ToString();
                        Settings.Default.LastPalletBrowserForm = cbReports.EditValue.ToString();
                        Settings.Default.Save();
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
        /// four login fields, when a DevExpress data source asks for its connection.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
        }

        /// <summary>
        /// When the selected pallet changes and a detail view is chosen, fills the sub grid with
        /// that view's rows for the pallet and applies the user's saved layout for the view.
        /// </summary>
        private async void gcPallet_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                // Both a detail view and a pallet row are required; otherwise the sub grid keeps
                // its previous rows.
                if (cbViewsDetails.SelectedIndex != -1 && gcPallet.SelectedItem != null)
                {
                    DataRowView row = gcPallet.SelectedItem as DataRowView;

                    // The pallet ID is read from the first column of the row, not from the column
                    // named "ID", so the search result must list the ID first.
                    string ID = row.Row.ItemArray[0].ToString();

                    // Reads the Query column of the chosen view's Brw row; its first cell is the
                    // select used for the sub grid.
                    var dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue);

                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();

                        DataSet dsWsto = new DataSet();
                        // The stored select is wrapped as a derived table aliased a and filtered
                        // by the pallet ID, for example "(select ...)a where ID=42", so the query
                        // must return a column named ID.
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);

                        // A null result makes this line throw, and the catch reports it.
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];

                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }

                        // The layout is looked up per detail view and per user; with no row, the
                        // sub grid keeps its default columns.
                        var dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue + " and Username ='" + EscapeSqlLiteral(parentWindow.currentUser.Username) + "'");

                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);

                            // Focuses row 0 and the first visible sub grid column once the layout
                            // is applied.
                            GridColumn selectedColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = selectedColumn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("gcPallet_SelectionChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs the same steps as gcPallet_SelectionChanged when the detail view changes, so the
        /// sub grid follows either the selected pallet or the chosen view.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same guard: a detail view and a selected pallet are both required before any
                // query runs.
                if (cbViewsDetails.SelectedIndex != -1 && gcPallet.SelectedItem != null)
                {
                    DataRowView row = gcPallet.SelectedItem as DataRowView;

                    string ID = row.Row.ItemArray[0].ToString();

                    var dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue);

                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();

                        DataSet dsWsto = new DataSet();
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);

                        gcSubGrid.ItemsSource = dsWsto.Tables[0];

                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }

                        var dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue + " and Username ='" + EscapeSqlLiteral(parentWindow.currentUser.Username) + "'");

                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);

                            GridColumn selectedColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = selectedColumn;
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
        #endregion

    }
}
