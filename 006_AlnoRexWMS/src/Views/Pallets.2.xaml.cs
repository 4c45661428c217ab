/*
 * Pallet browser screen. On construction, Set fills the view, detail-view, report-file and printer
 * combo boxes through RestRequests queries, then restores the user's last choices from application
 * settings. Search loads the pallets for the typed code and chosen view into the main grid and may
 * apply a stored grid layout. Selecting a pallet, or changing the detail view, runs that view's
 * stored query for the selected pallet's ID and shows the result in the sub-grid. Print and
 * preview load the chosen Crystal Reports file once per selected row and remember the choices for
 * the next session.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using AlnoRexWMS.Settings;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using System.Windows.Forms;
using DevExpress.Xpf.Grid;

namespace AlnoRexWMS.Views
{
    public partial class Pallets : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared REST client that every query in this control goes through, including the combo
        /// fills, pallet search, detail queries and layout lookups.
        /// </summary>
        readonly RestRequests request;
        /// <summary>
        /// Result of the last Search; table 0 holds the pallet rows and an optional table 1 holds a
        /// saved grid layout.
        /// </summary>
        DataSet dsPallet;
        /// <summary>
        /// Owning window; its currentUser decides which views are offered and is passed to searches
        /// and layout lookups.
        /// </summary>
        public MainWindow parentWindow;
        DataSet dsPrinters;
        /// <summary>
        /// File names, without folder, of the report files found in the Pallets report folder;
        /// bound to cbReports.
        /// </summary>
        List<string> forms;
        /// <summary>
        /// Pallet views (ID and Description) offered in cbViews; the selected ID is sent to
        /// SearchPallets.
        /// </summary>
        DataSet dsViews;
        /// <summary>
        /// Detail views offered in cbViewsDetails; the selected ID picks the Brw query that feeds
        /// the sub-grid.
        /// </summary>
        DataSet dsViewsDetails;
        /// <summary>
        /// The two DataSets are created before InitializeComponent, so they are non-null even
        /// before Set replaces them.
        /// </summary>
        public Pallets(string Code, MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            request = new RestRequests();
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();
            InitializeComponent();
            DataContext = this;
            // Set is async void and is not awaited, so the constructor returns while the combo
            // queries are still running.
            Set();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null stays null.
        /// </summary>
        static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Fills every combo box in a fixed order: views, detail views, report files, then
        /// printers. Saved selections are applied only after their lists exist. A failure at any
        /// step is written to the console and ends the rest of the method.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The label and tooltip switch between two wordings depending on whether the
                // PalletModule setting equals "Pallet".
                liCode.Label = Properties.Settings.Default.PalletModule == "Pallet" ? "Κωδικός Παλέτας" : "Κωδικός Περίεκτη";
                btnInsert.ToolTip = Properties.Settings.Default.PalletModule == "Pallet" ? "Νέα Παλέτα" : "Νέος Περίεκτης";
                // First row of the Galaxy table; its CompanySite value filters the printer list
                // further down.
                DataTable dtGlx = ReadXml.Galaxy;
                var drGlx = dtGlx.Rows[0];
                // Users named "organ" or "admin" get every active WMS pallet view. Everyone else
                // gets only the views linked to them by an active BRWToUser row.
                if (parentWindow.currentUser.Username == "organ"|| parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox(
                        "Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid " +
                        "where brw.active=1 and brm.module='Pallet' and brm.Program='WMS'");
                else
                    dsViews = await request.FillMobileCombobox(
                        "Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id " +
                        "where brw.active=1 and brm.module='Pallet' and brm.Program='WMS' and a.active=1 and a.username='" + SqlText(parentWindow.currentUser.Username) + "'");
            // Same split for detail views, except that this query does not filter on brm.Program.
            if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                dsViewsDetails = await request.FillMobileCombobox(
                        "Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid " +
                        "where brw.active=1 and brm.module='PalletDetails'");
            else
                dsViewsDetails = await request.FillMobileCombobox(
                        "Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id " +
                        "where brw.active=1 and brm.module='PalletDetails' and a.active=1 and a.username='" + SqlText(parentWindow.currentUser.Username) + "'");
                if (dsViews != null)
                {
                    // The inner try keeps a missing report folder from stopping the detail-view
                    // and printer setup, though cbViews is already bound by then.
                    try
                    {
                        forms = new List<string>();
                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";
                        // Report files are taken from the RptPath setting plus a Pallets
                        // subfolder. RptPath must already end with a separator for this
                        // concatenation to form a valid folder path.
                        string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + "Pallets\\");
                        foreach (var file in filePaths)
                            forms.Add(Path.GetFileName(file));
                        cbReports.ItemsSource = forms;
                        // Index 0 selects the first report file; the saved form, if any, replaces
                        // it below.
                        cbReports.SelectedIndex = 0;
                    }
                    catch (Exception error)
                    {
                        Exception ex = error;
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
                    catch (Exception error)
                    {
                        Exception ex = error;
                        Console.WriteLine(ex);
                    }
                }
                // Restoring the last form only takes effect if that file name is still among the
                // listed items.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPalletBrowserForm))
                    cbReports.EditValue = Properties.Settings.Default.LastPalletBrowserForm;
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPalletBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastPalletBrowserView);
                // Only printers whose braid equals the site's CompanySite are listed.
                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + SqlText(drGlx["CompanySite"].ToString()) + "'");
                cbPrinters.ItemsSource = dsPrinters.Tables[0];
                cbPrinters.DisplayMember = "Description";
                cbPrinters.ValueMember = "ID";
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPalletBrowserPrinter))
                    cbPrinters.EditValue = long.Parse(Properties.Settings.Default.LastPalletBrowserPrinter);
            }
            catch (Exception error)
            {
                Exception ex = error;
                Console.WriteLine(ex);
            }

        }

        /// <summary>
        /// Runs the pallet search under a wait cursor and binds the result to gcPallet. A null
        /// result shows an error box once the cursor is released, and any exception is logged
        /// through SetError and shown to the user.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsPallet = new DataSet();
                    // An empty view selection is sent as an empty string rather than null.
                    dsPallet = await request.SearchPallets(teCode.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
                    DataTable dtGlx = ReadXml.Galaxy;
                    var drGlx = dtGlx.Rows[0];
                    if (dsPallet != null)
                    {
                        gcPallet.ItemsSource = dsPallet.Tables[0];
                        // Hides every column whose header contains uppercase "ID"
                        // (case-sensitive), e.g. "ID" or "BRWID", but not "Width".
                        for (int i = 0; i < gcPallet.Columns.Count; i++)
                        {
        
                            if (gcPallet.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcPallet.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                        // A second result table, when present, carries a saved layout string in
                        // its Layout column, which is restored over the grid.
                        if (dsPallet.Tables.Count > 1)
                        {
                            if (dsPallet.Tables[1].Rows.Count > 0)
                            {
                                MemoryStream stream = new MemoryStream();
                                StreamWriter writer = new StreamWriter(stream);
                                writer.Write(dsPallet.Tables[1].Rows[0]["Layout"].ToString());
                                writer.Flush();
                                // The position must go back to 0 after writing, or
                                // RestoreLayoutFromStream would start reading at the end of the
                                // stream.
                                stream.Position = 0;
                                gcPallet.RestoreLayoutFromStream(stream);
                                // VisibleColumns[0] throws if the restored layout hides every
                                // column; the outer catch reports that.
                                GridColumn FirstVisibleColumn = grvRows.VisibleColumns[0];
                                gcPallet.View.FocusedRowHandle = 0;
                                grvRows.FocusedColumn = FirstVisibleColumn;
                            }
                        }
                        // The view is remembered only after a search that returned data, so the
                        // next Set can preselect it.
                        if(cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastPalletBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
                // This check runs after the using block, so the wait cursor is gone before the
                // message box appears.
                if (dsPallet == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializePallet", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Search button, Enter in teCode and Refresh all lead to the same Search.
        /// </summary>
        void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
        }

        /// <summary>
        /// Only the Return key starts a search; other keys pass through untouched.
        /// </summary>
        void TeCode_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Opens the grid view's print preview, owned by the parent window, with its own export
        /// options.
        /// </summary>
        void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// AddPalletWindow receives this control and is shown modally, so the browser waits until
        /// it closes.
        /// </summary>
        void NewPalletClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var newPallet = new AddPalletWindow(this);
                newPallet.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("NewPalletClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the combo's drop-down on any left click in the editor, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit comboBox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBox != null) comboBox.IsPopupOpen = true;
        }

        /// <summary>
        /// Prints the chosen report once for each selected grid row, passing that row's ID as the
        /// report's first parameter. Nothing happens when no report file is chosen.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcPallet.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();
                        // The printer's system name is looked up by the nickname ID in cbPrinters
                        // for each row. The first column of the first returned row is used.
                        string printername = (await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue)).Tables[0].Rows[0][0]
                            .ToString();
                        using (new WaitCursor())
                        {
                            DataTable dtGlx = ReadXml.Galaxy;
                            var drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + "Pallets\\" + cbReports.EditValue);
                            DataTable dtConG = new DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            var row = dtConG.Rows[0];
                            // Logs the report's database connection on with the UserID and
                            // Password from the first MobileConnection row.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.Disk;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            cryRpt.PrintOptions.PrinterName = printername;
                            // One copy, collated, with start and end page both passed as 0.
                            cryRpt.PrintToPrinter(1, true,0,0);
                            cryRpt.Close();
                            // Printer and form are saved after each row that prints, so the next
                            // Set preselects them.
                            Properties.Settings.Default.LastPalletBrowserPrinter = cbPrinters.EditValue.ToString();
                            Properties.Settings.Default.LastPalletBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows the chosen report for each selected row in a maximized, modal WinForms window
        /// hosting a CrystalReportViewer. Rows are shown one after another, and each window must be
        /// closed before the next row's report loads.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcPallet.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();

                        using (new WaitCursor())
                        {
                            DataTable dtGlx = ReadXml.Galaxy;
                            var drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + "Pallets\\" + cbReports.EditValue);
                            DataTable dtConG = new DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            var row = dtConG.Rows[0];
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.Disk;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            Stream ms = cryRpt.ExportToStream(ExportFormatType.PortableDocFormat);
                            using (var form = new System.Windows.Forms.Form())
                            {
                                CrystalReportViewer tempViewer = new CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                // The viewer is given the loaded ReportDocument directly, with the
                                // ID parameter already set, so it renders without prompting.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }
                            // Each report is closed only after its preview window is dismissed.
                            cryRpt.Close();
                            // Preview remembers the form but, unlike printing, not the printer.
                            Properties.Settings.Default.LastPalletBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Refreshes the sub-grid for the newly selected pallet. It does the same work as
        /// cbViewsDetails_SelectedIndexChanged, so either a selection change or a detail-view
        /// change reloads the details.
        /// </summary>
        private async void gcPallet_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcPallet.SelectedItem != null)
                {
                    DataRowView row = gcPallet.SelectedItem as DataRowView;
                    // The pallet ID is read from the row's first column, not from a column named
                    // ID.
                    string ID = row.Row.ItemArray[0].ToString();
                    DataSet dsBRW =
                        await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue);
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        // The detail view's SQL text comes from Brw.Query and is wrapped as a
                        // derived table. For example, a query "select ID, Item from X" with ID 42
                        // becomes "(select ID, Item from X)a where ID=42", selected with "*".
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        dsWsto = await request.FillMobileCombobox("*",
                            "(" + select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];
                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {

                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }
                        // The sub-grid layout comes from BRWLAYOUT for this detail view and the
                        // current user, unlike the main grid, whose layout comes with the search
                        // result.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue + " and Username ='" + SqlText(parentWindow.currentUser.Username) + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);
                            // Same focus handling as in Search; it throws if the restored layout
                            // leaves no visible column.
                            GridColumn FirstVisibleColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = FirstVisibleColumn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("gcPallet_SelectionChanged", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
       
            /// <summary>
            /// Runs when the detail view changes while a pallet is selected. It loads the chosen
            /// view's query for that pallet and restores the user's saved sub-grid layout, as
            /// gcPallet_SelectionChanged does.
            /// </summary>
            private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcPallet.SelectedItem!=null)
                {
                    DataRowView row = gcPallet.SelectedItem as DataRowView;
                    // Reads the ID from the first column, the same assumption as in
                    // gcPallet_SelectionChanged.
                    string ID = row.Row.ItemArray[0].ToString();
                    DataSet dsBRW =
                        await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue);
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        dsWsto = await request.FillMobileCombobox("*",
                            "(" + select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];
                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {

                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }
                        // With no saved BRWLAYOUT row, the sub-grid keeps its default layout with
                        // the ID columns hidden.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue + " and Username ='" + SqlText(parentWindow.currentUser.Username) + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);
                            GridColumn FirstVisibleColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = FirstVisibleColumn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("cbViewsDetails_SelectedIndexChanged", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }
}
