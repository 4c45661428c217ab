/*
 * A WPF user control that lists warehouse shelves in a DevExpress grid, lets the user edit and
 * save them, prints or previews a Crystal Reports form for each selected shelf, and shows a detail
 * sub-grid for the selected shelf. Set loads the view lists, report file names and printers
 * through RestRequests and restores the last choices from user settings. Search then fills
 * dsShelves with the chosen view and may restore a stored grid layout. SaveButton_Click checks the
 * rows in dsShelves, sends the whole DataSet back, and on success reloads through Set and Search.
 * A selection change or a detail-view change runs the chosen view's stored query, filtered by the
 * shelf ID, into gcSubGrid. A double-click opens a ShelfDetails tab in the parent window, or
 * selects that tab if it is already open.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageBox = DevExpress.Xpf.Core.DXMessageBox;
using System.ComponentModel;

namespace AlnoRexWMS.Views
{
    using Settings = AlnoRexWMS.Properties.Settings;

    /// <summary>
    /// Interaction logic for Shelves.xaml
    /// </summary>
    public partial class Shelves : UserControl
    {
        /// <summary>
        /// Created in Set before its first await; every data call in this control goes through this
        /// instance.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Holds the shelves shown in gcShelves, which is bound to its first table. Edits made in
        /// the grid therefore land in this DataSet, and SaveButton_Click checks and sends this same
        /// object.
        /// </summary>
        DataSet dsShelves = new DataSet();
        /// <summary>
        /// Printer nicknames for the current company site, bound to cbPrinters.
        /// </summary>
        DataSet dsPrinters;
        /// <summary>
        /// File names found in the Shelves report folder, bound to cbReports.
        /// </summary>
        List<string> forms = new List<string>();
        /// <summary>
        /// Views of the Shelves module that the current user may pick, bound to cbViews.
        /// </summary>
        DataSet dsViews = new DataSet();
        /// <summary>
        /// Views of the ShelfDetails module, bound to cbViewsDetails, which drive the sub-grid
        /// query.
        /// </summary>
        DataSet dsViewsDetails = new DataSet();
        /// <summary>
        /// Host window that supplies the current user, the Tabs collection and the main tab
        /// control.
        /// </summary>
        MainWindow parentWindow;
        DataSet dsWar;
        public Shelves(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            DataContext = this;
            InitializeComponent();
            // Set runs after InitializeComponent because it assigns sources to combo boxes that
            // exist only once the XAML is loaded.
            Set();
        }

        /// <summary>
        /// Set is async void, so callers do not wait for it. Every failure is caught here, logged
        /// and shown instead of being passed on.
        /// </summary>
        public async void Set()
        {
            try
			{
				DataTable dtGlx = ReadXml.Galaxy;
                // The first Galaxy row supplies CompanySite, which is used later to filter
                // printers.
                DataRow drGlx = dtGlx.Rows[0];
                request = new RestRequests();
                dsShelves = new DataSet();

                // The two fixed user names see every active Shelves view. Any other user sees only
                // views linked to that user through an active BRWToUser row. Single quotes in the
                // name are doubled so it stays a valid SQL string literal.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw " +
                                                                    "inner join brm on brm.id=brmid " +
                                                                    "where brw.active=1 and brm.module='Shelves'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw " +
                                                                       "inner join brm on brm.id=brmid " +
                                                                       "inner join BRWToUser a on a.BRWID=brw.id " +
                                                                       "where brw.active=1 and brm.module='Shelves' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");

                // Applies the same visibility rule as above, for the ShelfDetails module.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw " +
                                                                    "inner join brm on brm.id=brmid " +
                                                                    "where brw.active=1 and brm.module='ShelfDetails'");
                else
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw " +
                                                                       "inner join brm on brm.id=brmid " +
                                                                       "inner join BRWToUser a on a.BRWID=brw.id " +
                                                                       "where brw.active=1 and brm.module='ShelfDetails' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                if (dsViews != null)
                {
                    // This inner try means a failure here, such as a missing report folder, is
                    // only written to the console. The detail views and printers below still load.
                    try
                    {
                        forms = new List<string>();
                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";

                        // RptPath is joined directly to "Shelves\", so it must already end with a
                        // separator. For example, "C:\Reports\" gives "C:\Reports\Shelves\".
                        string[] filePaths = Directory.GetFiles(Settings.Default.RptPath + @"Shelves" + @"\");
                        foreach (var file in filePaths)
                            forms.Add(Path.GetFileName(file));

                        cbReports.ItemsSource = forms;
                        // Selects the first report file. If the folder is empty, nothing is
                        // selected and printing is skipped later.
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
                // The saved form and view are applied only after the item sources are set, so the
                // values can match existing items.
                if (!string.IsNullOrEmpty(Settings.Default.LastShelvesBrowserForm))
                    cbReports.EditValue = Settings.Default.LastShelvesBrowserForm;
                // The view is stored as text and parsed to long to match the ID values. A
                // non-numeric setting throws into the outer catch, which also skips loading
                // printers.
                if (!string.IsNullOrEmpty(Settings.Default.LastShelvesBrowserView))
                    cbViews.EditValue = long.Parse(Settings.Default.LastShelvesBrowserView);

                // Printers are limited to those whose braid equals the CompanySite of the first
                // Galaxy row.
                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames " +
                                                              "where braid='" + drGlx["CompanySite"].ToString().Replace("'", "''") +"'");

                cbPrinters.ItemsSource = dsPrinters.Tables[0];
                cbPrinters.DisplayMember = "Description";
                cbPrinters.ValueMember = "ID";
                // Restores the last printer used, with the same long.Parse rule as the view.
                if (!string.IsNullOrEmpty(Settings.Default.LastShelvesBrowserPrinter))
                    cbPrinters.EditValue = long.Parse(Settings.Default.LastShelvesBrowserPrinter);
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeShelves", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Search reloads the shelves for the code and description filters, the selected view (an
        /// empty string if none is selected) and the current user.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    // The old DataSet is dropped first, so a null result leaves nothing stale to
                    // save.
                    dsShelves = new DataSet();
                    dsShelves = await request.SearchShelves(teCode.Text, teDescr.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(),
                    	parentWindow.currentUser.Username);
                    if (dsShelves != null)
                    {
                        gcShelves.ItemsSource = dsShelves.Tables[0];
                        // Hides every column whose header contains "ID", case-sensitive. For
                        // example, "ID" and "WARID" are hidden and "Width" stays visible.
                        for (int i = 0; i < gcShelves.Columns.Count; i++)
                        {
                            if (gcShelves.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcShelves.Columns[i].Visible = false;
                        }

                        /*BestFit Columns*/
                        grvRows.BestFitColumns();

                        // A second table with rows carries a saved layout in its "Layout" column.
                        // The text is written into a MemoryStream, flushed and rewound to position
                        // 0 so RestoreLayoutFromStream reads it from the start and not from the
                        // end.
                        if(dsShelves.Tables.Count > 1 && dsShelves.Tables[1].Rows.Count>0)
                        {
                            var stream = new MemoryStream();
                            var writer = new StreamWriter(stream);
                            writer.Write(dsShelves.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcShelves.RestoreLayoutFromStream(stream);

                            /*Focus…*/
                            GridColumn firstColumn = grvRows.VisibleColumns[0];
                            gcShelves.View.FocusedRowHandle = 0;
                            grvRows.FocusedColumn = firstColumn;
                        }

                        // The view is remembered only after a load that returned data, so a view
                        // that fails to load is not saved as the last choice.
                        if (cbViews.EditValue != null)
                        {
                            Settings.Default.LastShelvesBrowserView = cbViews.EditValue.ToString();
                            Settings.Default.Save();
                        }
                            
                    }
                }
                // A null result from SearchShelves is reported here, after the cursor scope has
                // ended.
                if (dsShelves == null)
                {
                    MessageBoxResult result = MessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchShelves", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Requires CODE and WARID on every row. The loop stops at the first missing value, so the
        /// message holds one sentence. Only a result of exactly 1 counts as success.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            string message = string.Empty;
            using (new WaitCursor())
            {
                try
                {
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // Rows are read through ToString, so a DBNull and an empty string both
                        // count as missing.
                        if (String.IsNullOrEmpty(row["CODE"].ToString()))
                        {
                            message += "Δηλώστε Κωδικό σε όλα τα ράφια!";
                            break;
                        }

                        if (String.IsNullOrEmpty(row["WARID"].ToString()))
                        {
                            message += "Δηλώστε Αποθήκη σε όλα τα ράφια!";
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveShelves(dsShelves);
                        if (result == 1)
                        {
                            MessageBox.Show("Τα ράφια αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        else
                            MessageBox.Show("Τα ράφια δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                        MessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                finally
                {
                    // Reloading happens only on success, replacing the edits with the stored
                    // state. On failure the grid keeps the user's edits so they can be corrected
                    // and saved again. Set and Search are not awaited, so Search may start before
                    // Set has restored cbViews.
                    if (result == 1)
                    {
                        Set();
                        Search();
                    }
                }

            }
        }

	    /// <summary>
	    /// For each selected shelf, this loads the chosen report, logs on, passes the shelf ID and
	    /// prints one copy. A null cbPrinters value throws inside the loop and is reported by the
	    /// catch.
	    /// </summary>
	    private async void PrintButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (cbReports.EditValue != null)
				{
					foreach (DataRowView invoiceRow in gcShelves.SelectedItems)
					{
						string ID = invoiceRow.Row["ID"].ToString();
						// Turns the selected printer nickname ID into the real printer name. The
						// first column of the first row is used, so an unknown ID throws.
						string printername = (await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue.ToString())).Tables[0].Rows[0][0].ToString();
						using (new WaitCursor())
						{
							DataTable dtGlx = ReadXml.Galaxy;
							DataRow drGlx = dtGlx.Rows[0];
							DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
							HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
							ReportDocument cryRpt = new ReportDocument();
							// The report file is loaded from the Shelves folder under RptPath,
							// using the name chosen in cbReports.
							cryRpt.Load(Settings.Default.RptPath + @"\Shelves\" + cbReports.EditValue.ToString());
							/* Open Database Connection */
							DataTable dtConG = new DataTable();
							dtConG = ReadXml.Connection.Tables["MobileConnection"];
							DataRow row = dtConG.Rows[0];
							// Database credentials come from the first row of the MobileConnection
							// table, trimmed of surrounding spaces.
							cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
							// The report's first parameter, index 0, receives the shelf ID.
							cryRpt.SetParameterValue(0, ID);
							/* Set Preview Until Loaded */
							ExportOptions CrExportOptions = cryRpt.ExportOptions;
							CrExportOptions.ExportDestinationType = ExportDestinationType.Disk;
							CrExportOptions.ExportFormatType = ExportFormatType.HTML32;
							CrExportOptions.FormatOptions = CrFormatTypeOptions;
							cryRpt.PrintOptions.PrinterName = printername;
							// Prints one collated copy. Start and end page 0 print every page.
							cryRpt.PrintToPrinter(1, true, 0, 0);
							cryRpt.Close();
							// The printer and form are saved after each print, so Set preselects
							// them next time.
							Settings.Default.LastShelvesBrowserPrinter = cbPrinters.EditValue.ToString();
							Settings.Default.LastShelvesBrowserForm = cbReports.EditValue.ToString();
							Settings.Default.Save();
						}
					}
				}
			}
			catch (Exception ex)
			{
				SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
				MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// Loads and parameterises the report exactly as printing does, but shows it in a maximised
		/// WinForms viewer instead of sending it to a printer.
		/// </summary>
		private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcShelves.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();
                        using (new WaitCursor())
                        {
                            DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            // The report path is built from RptPath, the Shelves folder and the
                            // file chosen in cbReports.
                            cryRpt.Load(Settings.Default.RptPath + @"\Shelves\" + cbReports.EditValue.ToString());
                            /* Open Database Connection */
                            DataTable dtConG = new DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            // Credentials from the first row of MobileConnection, trimmed, as when
                            // printing.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            // The report's first parameter, index 0, receives the shelf ID.
                            cryRpt.SetParameterValue(0, ID);
                            /* Set Preview Until Loaded */
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.Disk;
                            CrExportOptions.ExportFormatType = ExportFormatType.HTML32;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            Stream ms = cryRpt.ExportToStream(ExportFormatType.HTML32);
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
                                // The viewer shows the loaded ReportDocument itself. Refresh runs
                                // once the source is set.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                // ShowDialog blocks until the window closes. With several rows
                                // selected, the previews open one after another, and each report
                                // is closed only after its window closes.
                                form.ShowDialog();
                            }
                            cryRpt.Close();
                            // Only the form is remembered here, because preview uses no printer.
                            Settings.Default.LastShelvesBrowserForm = cbReports.EditValue.ToString();
                            Settings.Default.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the drop-down on any left click, so one click on the editor shows the list.
            DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBoxEdit != null)
                comboBoxEdit.IsPopupOpen = true;
        }
        
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            // Only the text filters are cleared. The selected view stays in use for the new
            // search.
            teCode.Text = "";
            teDescr.Text = "";
            Search();
        }

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in either filter box runs the search without the button.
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
        private void NewShelfClick (object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is modal. Search is not called afterwards, so new shelves appear
                // after the next search.
                CreateShelf newShelf = new CreateShelf();
                newShelf.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("NewShelfClick", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // The selected item is used, not the row from the event arguments. With no
                // selection, Row is null and the indexer throws into the catch.
                DataRowView Row = gcShelves.SelectedItem as DataRowView;
                UserControl currentUC = null;
                string parentPanel = "0";

                // ShelfDetails is built before the check for an open tab, so it is created even
                // when an existing tab is reused.
                currentUC = new ShelfDetails(Row["ID"].ToString(), parentWindow); parentPanel = "0";
                
                // The title "Ράφι:" plus the ID is the key used to find an already open tab for
                // the same shelf.
                TabModel newTab = new TabModel("Ράφι:" + Row["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, currentUC, parentPanel);
                bool found = false;
                foreach (TabModel tabs in parentWindow.Tabs)
                {
                    if (tabs.Title == "Ράφι:" + Row["ID"].ToString())
                    {
                        newTab = tabs;
                        found = true;
                        break;
                    }
                }

                // An existing tab is only selected and made current. A new one is added to Tabs
                // first.
                if (found)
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
                SetError.NewError("ShelfRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// The sub-grid is filled only when both a detail view and a shelf are selected. It uses
        /// the view's stored query, the current user's saved layout for that view, and the first
        /// column of the row as the shelf ID.
        /// </summary>
        private async void gcShelves_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcShelves.SelectedItem != null)
                {
                    DataRowView row = gcShelves.SelectedItem as DataRowView;
                    string ID = row.Row.ItemArray[0].ToString();
                    // Reads the SQL text stored for the chosen detail view in Brw.Query.
                    var dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        // The stored query is wrapped as a derived table named a and filtered by
                        // ID. For example, with ID 15, "(select ...)a where ID=15" keeps only that
                        // shelf's rows.
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];

                        // Hides every sub-grid column whose header contains "ID", by the same rule
                        // as the main grid.
                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }

                        // The layout is looked up for this view and this user together, so each
                        // user keeps their own arrangement.
                        var dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            // The layout text is written into a MemoryStream and rewound to
                            // position 0 before restore, so it is read from the start.
                            var stream = new MemoryStream();
                            var writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);

                            /*Focus…*/
                            GridColumn firstColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = firstColumn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("gcShelves_SelectionChanged", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Repeats the selection handler's steps, so the sub-grid follows a change of detail view
        /// as well as a change of shelf.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcShelves.SelectedItem != null)
                {
                    DataRowView row = gcShelves.SelectedItem as DataRowView;
                    string ID = row.Row.ItemArray[0].ToString();
                    var dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        // Wraps the stored query as derived table a and filters it by the shelf
                        // ID, as in the selection handler.
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];

                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }

                        // Layout is looked up per view and per user, and the user name is quoted
                        // the same way as in Set.
                        var dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            var stream = new MemoryStream();
                            // The layout text is written into a MemoryStream and rewound before
                            // restore.
                            var writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);

                            /*Focus…*/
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
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        private void NewShelvesClick(object sender, RoutedEventArgs e)
		{
            // Opens the CreateShelves dialog modally. Unlike NewShelfClick, it has no error
            // handling of its own.
            CreateShelves newShelf = new CreateShelves();
            newShelf.ShowDialog();
        }
	}
}
