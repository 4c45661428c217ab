/*
 * Runs a browser for warehouse areas. Set loads the allowed grid views, detail views, report files
 * and printers through RestRequests, then restores the last chosen report, view and printer from
 * saved settings. Search fetches areas for the typed code, description and chosen view, hides ID
 * columns and applies a stored grid layout when the server returns one. Choosing an area or a
 * detail view runs that detail view's stored query for the area's ID into the sub grid. Print and
 * preview load the chosen report once per selected row, and a double-click opens or refocuses an
 * AreaDetails tab in the parent window.
 */
namespace AlnoRexWMS.Views
{
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using AlnoRexWMS.Functions;
    using AlnoRexWMS.Models;
    using AlnoRexWMS.Properties;
    using AlnoRexWMS.Settings;
    using AlnoRexWMS.Windows;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;


    /// <summary>
    /// Interaction logic for Areas.xaml
    /// </summary>
    public partial class Areas : UserControl
    {
        /// <summary>
        /// Created at the start of Set, before its first await, so it is assigned by the time the
        /// constructor returns unless reading the galaxy table throws first; Search, printing and
        /// both sub-grid loaders use it.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// Holds the result of the last Search: table 0 feeds the main grid, and an optional table
        /// 1 carries a saved layout.
        /// </summary>
        private DataSet dsAreas;
        /// <summary>
        /// Holds the printer nicknames for the site in the galaxy row's CompanySite column; its ID
        /// values are what cbPrinters holds and what the print handler looks up.
        /// </summary>
        private DataSet dsPrinters;

        /// <summary>
        /// Holds the file names found in the Areas report folder; they are shown in cbReports and
        /// later joined to RptPath to load a report.
        /// </summary>
        private List<string> forms;
        /// <summary>
        /// Holds the browser views of module Areas that the user may use; the chosen ID is sent to
        /// SearchAreas.
        /// </summary>
        private DataSet dsViews;
        /// <summary>
        /// Holds the browser views of module AreaDetails; the chosen ID picks which stored query
        /// fills the sub grid.
        /// </summary>
        private DataSet dsViewsDetails;
        private MainWindow parentWindow;

        private DataSet dsWar;
        /// <summary>
        /// DataContext is set to the control itself before InitializeComponent so XAML bindings
        /// resolve against it. Set is not awaited, so the control shows while loading goes on.
        /// </summary>
        public Areas(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            InitializeComponent();
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();
            Set();
        }


        /// <summary>
        /// Runs as async void, so the caller never waits. Exceptions end up in the outer catch,
        /// which logs them under InitializeAreas and shows the message.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Only the first row of the galaxy table is read; its CompanySite value later
                // filters the printers.
                DataTable dtGlx = ReadXml.Galaxy;
                DataRow drGlx = dtGlx.Rows[0];

                request = new RestRequests();

                dsAreas = new DataSet();

                // Two fixed usernames see every active view of module Areas; any other user sees
                // only views linked to them by an active BRWToUser row. Single quotes in the
                // username are doubled before it goes into the filter text, for example ab'c
                // becomes ab''c.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox(
                                    "Brw.ID as ID,Brw.Notes as Description",
                                    "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='Areas'");
                else
                    dsViews = await request.FillMobileCombobox(
                                    "Brw.ID as ID,Brw.Notes as Description",
                                    "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='Areas' and a.active=1 and a.username='" + parentWindow.currentUser.Username.Replace("'", "''") + "'");

                // Applies the same two-way rule as above to the detail views of module
                // AreaDetails.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViewsDetails = await request.FillMobileCombobox(
                                         "Brw.ID as ID,Brw.Notes as Description",
                                         "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='AreaDetails'");
                else
                    dsViewsDetails = await request.FillMobileCombobox(
                                         "Brw.ID as ID,Brw.Notes as Description",
                                         "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='AreaDetails' and a.active=1 and a.username='" + parentWindow.currentUser.Username.Replace("'", "''") + "'");

                // A null result skips binding of both the views and the reports, so the report
                // list also stays empty when the view query returns nothing.
                if (dsViews != null)
                {
                    // Failures here, such as a missing report folder, are only written to the
                    // console, so loading goes on with the detail views and printers.
                    try
                    {
                        forms = new List<string>();

                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";
                        // Appends Areas\ directly to RptPath and keeps only file names, for
                        // example a full path ending in Areas\x.rpt gives x.rpt.
                        string[] filePaths = Directory.GetFiles(Settings.Default.RptPath + @"Areas\");

                        foreach (var file in filePaths)
                            forms.Add(Path.GetFileName(file));

                        cbReports.ItemsSource = forms;
                        // Index 0 selects the first file by default; a saved report name below
                        // replaces it when one exists.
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

                // The saved value is a plain file name, so it matches one of the strings in forms.
                if (!string.IsNullOrEmpty(Settings.Default.LastAreasBrowserForm))
                    cbReports.EditValue = Settings.Default.LastAreasBrowserForm;

                // The saved view is stored as text and parsed back to long to match the ID values
                // in cbViews. Non-numeric text makes long.Parse throw, which jumps to the outer
                // catch and skips loading printers.
                if (!string.IsNullOrEmpty(Settings.Default.LastAreasBrowserView))
                    cbViews.EditValue = long.Parse(Settings.Default.LastAreasBrowserView); 
                
                // Printers are filtered by the site code from the galaxy row, with single quotes
                // doubled as above.
                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + drGlx["CompanySite"].ToString().Replace("'", "''") + "'");

                cbPrinters.ItemsSource = dsPrinters.Tables[0];
                cbPrinters.DisplayMember = "Description";
                cbPrinters.ValueMember = "ID";

                // Runs after the printer list is bound, so the saved ID can match one of its
                // items.
                if (!string.IsNullOrEmpty(Settings.Default.LastAreasBrowserPrinter))
                    cbPrinters.EditValue = long.Parse(Settings.Default.LastAreasBrowserPrinter);


                
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the context name InitializeAreas, then shows
                // only the message to the user.
                SetError.NewError("InitializeAreas", ex?.ToString() ?? "",ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }


        /// <summary>
        /// Called from the search and refresh buttons, from the clear-filter button and on Enter in
        /// either text box; each call replaces the grid contents.
        /// </summary>
        public async void Search()
        {
            try
            {
                // The wait cursor stays through the awaited call and is restored when the using
                // block ends.
                using (new WaitCursor())
                {
                    dsAreas = new DataSet();

                    // A null view selection is sent as an empty string, and the current username
                    // is passed along with the two text filters.
                    dsAreas = await request.SearchAreas(teCode.Text, teDescr.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);

                    if (dsAreas != null)
                    {
                        gcAreas.ItemsSource = dsAreas.Tables[0];
                        // Hides every column whose header contains the capitals ID, for example ID
                        // and AreaID.
                        for (int i = 0; i < gcAreas.Columns.Count; i++)
                        {
                            if (gcAreas.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcAreas.Columns[i].Visible = false;
                        }
                        // Sizes columns to their content first; a saved layout applied next can
                        // override these widths.
                        grvRows.BestFitColumns();

                        // A second table with rows carries a saved layout in its Layout column,
                        // and only its first row is used.
                        if (dsAreas.Tables.Count>1 && dsAreas.Tables[1].Rows.Count > 0)
                        {
                            // Writes the layout text into a memory stream and rewinds it to
                            // position 0 so RestoreLayoutFromStream reads from the start.
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsAreas.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcAreas.RestoreLayoutFromStream(stream);
                            // After the restore, focus moves to row 0 and the first visible
                            // column. If the layout leaves no visible columns, index 0 throws into
                            // the catch.
                            GridColumn FocusedColumn = grvRows.VisibleColumns[0];
                            gcAreas.View.FocusedRowHandle = 0;
                            grvRows.FocusedColumn = FocusedColumn;

                        }

                        // The view is saved only after a non-null result, so a failed search
                        // leaves the remembered view unchanged.
                        if (cbViews.EditValue!=null)
                        {
                            Settings.Default.LastAreasBrowserView = cbViews.EditValue.ToString();
                            Settings.Default.Save();
                        }




                    }

                }
                // Checked after the wait cursor block has ended, so the message appears with the
                // normal cursor.
                if (dsAreas == null)
                {
                    var Result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);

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
        /// Runs the same search as the search button, using the current filters.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Prints one copy of the chosen report for each selected row. Nothing happens when no
        /// report is chosen or no row is selected.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcAreas.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();


                        // Looks up the printer's real name by the nickname ID inside the loop, so
                        // each selected row costs one server call. A null printer choice throws at
                        // ToString and ends the loop in the catch.
                        DataSet dsPrinter= await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue.ToString());

                        // The first column of the first row holds the printer name.
                        var printername = dsPrinter.Tables[0].Rows[0][0].ToString();

                        using (new WaitCursor())
                        {
                            DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];

                            CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();

                            CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                            // The report path is RptPath, then \Areas\, then the file name chosen
                            // in cbReports.
                            cryRpt.Load(Settings.Default.RptPath + @"\Areas\" + cbReports.EditValue.ToString());

                            DataTable dtConG = new DataTable();
                            // Database logon uses the first row of the MobileConnection table,
                            // with surrounding spaces trimmed from the user ID and password.
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            // Fills the report's first parameter by index with the row's ID, so
                            // each report file in the folder must take the area ID as parameter 0.
                            cryRpt.SetParameterValue(0, ID); 

                            CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.Disk;
                            CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;

                            cryRpt.PrintOptions.PrinterName = printername;
                      
                            // Prints one collated copy with pages 0 to 0, which Crystal Reports
                            // treats as all pages. Close then releases the loaded report.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            cryRpt.Close();


                            // Saves the printer and report after each printed row, so Set restores
                            // the last successful choice next time.
                            Settings.Default.LastAreasBrowserPrinter = cbPrinters.EditValue.ToString();
                            Settings.Default.LastAreasBrowserForm = cbReports.EditValue.ToString();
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
        /// Opens a modal viewer for each selected row in turn; the next row's preview appears only
        /// after the previous window is closed.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcAreas.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();

                        using (new WaitCursor())
                        {
                            DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();


                            CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                            // Loads the same path as the print handler, and the ID again fills
                            // parameter 0 below.
                            cryRpt.Load(Settings.Default.RptPath + @"\Areas\" + cbReports.EditValue.ToString());


                            DataTable dtConG = new DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            cryRpt.SetParameterValue(0, ID);

                            CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.Disk;
                            CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;

                            Stream ms = cryRpt.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);

                            // Hosts the Crystal viewer in a Windows Forms form inside this WPF
                            // control; the using block disposes the form after ShowDialog returns.
                            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                            {
                                CrystalDecisions.Windows.Forms.CrystalReportViewer tempViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                // Empty selection formulas stop the viewer from adding a record
                                // filter on top of the report parameter.
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();

                                form.Controls.Add(tempViewer);
                                // The form is maximized and modal, so this handler waits here
                                // until the user closes it.
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }
                            // Closed only after the viewer window is gone, because the viewer
                            // reads from cryRpt while it is open.
                            cryRpt.Close();

                            // Only the report is remembered here; the saved printer is left as it
                            // was.
                            Settings.Default.LastAreasBrowserForm = cbReports.EditValue.ToString();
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
        /// Opening the popup on a left-button press lets a click anywhere in a combo box wired to
        /// this handler show the list.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var comboBox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBox != null)
                comboBox.IsPopupOpen = true;
        }

        /// <summary>
        /// Clears only the two text filters; the chosen view stays, so the new search still uses
        /// it.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";
            Search();
        }

        /// <summary>
        /// Enter starts a search. The event is not marked handled, so the key still reaches the
        /// box.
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
        /// Shows the create dialog modally and does not refresh the grid afterwards; a new area
        /// appears after the next search.
        /// </summary>
        private void NewAreaClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateArea ca = new CreateArea()
                {
                };

                ca.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError(nameof(NewAreaClick), ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the selected area as a tab titled with the fixed prefix and the area ID. If a tab
        /// with that exact title exists, that tab is focused instead; for example, ID 12 reuses an
        /// open tab whose title is the prefix plus 12.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // With no selection dRow is null, and the indexer below throws into the catch.
                DataRowView dRow = gcAreas.SelectedItem as DataRowView;
                object viewobject = this;
                string tabID = "0";
                Type viewType = typeof(AreaDetails);


                // Creates AreaDetails by reflection with the ID as text and the parent window, so
                // it needs a matching public constructor. The view is built even when an existing
                // tab is reused, and is then dropped.
                object o = Activator.CreateInstance(viewType, new object[] { dRow["ID"].ToString(),parentWindow});

                TabModel Tab = new TabModel("Περιοχή:" + dRow["ID"].ToString(), DevExpress.Utils.DefaultBoolean.False, (UserControl)o, tabID);

                bool TabFind = false;
                foreach (TabModel tm in parentWindow.Tabs)
                {
                    if (tm.Title == "Περιοχή:" + dRow["ID"].ToString())
                    {
                        Tab = tm;
                        TabFind = true;
                        break;
                    }
                }

                if (TabFind)
                {
                    parentWindow.tbcMain.SelectedItem = Tab;
                    parentWindow.CurrentTab = Tab;
                }
                else
                {
                    // The new tab is added to Tabs before it is selected, and CurrentTab is kept
                    // in step with the selection.
                    parentWindow.Tabs.Add(Tab);
                    parentWindow.tbcMain.SelectedItem = Tab;
                    parentWindow.CurrentTab = Tab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("AreaRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Reloads the sub grid for the newly selected area with the chosen detail view.
        /// cbViewsDetails_SelectedIndexChanged repeats the same steps, so a change to one belongs
        /// in both.
        /// </summary>
        private async void gcAreas_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1)
                {
                    DataRowView row = gcAreas.SelectedItem as DataRowView;

                    if (row != null)
                    {
                        // Takes the area ID from the first column of the row, so the search result
                        // must list the ID first.
                        string ID = row.Row.ItemArray[0].ToString();
                        // Fetches the detail view's stored query text from Brw by its ID.
                        DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                        if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                        {
                            string Select = dsBRW.Tables[0].Rows[0][0].ToString();
                            DataSet dsSub = new DataSet();
                            // Wraps the stored query as a derived table named a and filters it on
                            // its ID column. For example, query Q and area 7 give (Q)a where ID=7,
                            // so every detail query must return an ID column.
                            dsSub = await request.FillMobileCombobox("*", "(" + Select + ")a where ID=" + ID);
                            gcSubGrid.ItemsSource = dsSub.Tables[0];

                            for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                            {
                                if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                    gcSubGrid.Columns[i].Visible = false;
                            }


                            // Looks up a layout for this detail view and this user. When none
                            // exists, the grid keeps its default columns with the ID columns
                            // hidden.
                            DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username.Replace("'", "''") + "'");
                            if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                            {
                                MemoryStream stream = new MemoryStream();
                                StreamWriter writer = new StreamWriter(stream);
                                writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                                writer.Flush();
                                stream.Position = 0;
                                gcSubGrid.RestoreLayoutFromStream(stream);
                                GridColumn FocusedColumn = grvSubRows.VisibleColumns[0];
                                gcSubGrid.View.FocusedRowHandle = 0;
                                grvSubRows.FocusedColumn = FocusedColumn;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError(nameof(gcAreas_SelectionChanged), ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs when the detail view changes. It needs both a detail view and a selected area, then
        /// repeats the load done on selection change.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcAreas.SelectedItem != null)
                {
                    DataRowView row = gcAreas.SelectedItem as DataRowView;
                    string ID = row.Row.ItemArray[0].ToString();
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string Select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsSub = new DataSet();
                        dsSub = await request.FillMobileCombobox("*", "(" + Select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsSub.Tables[0];

                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }

                        
                        // Layout rows are matched on both the view ID and the current username, so
                        // each user keeps their own sub-grid layout.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username.Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);
                            GridColumn FocusedColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0; 
                            grvSubRows.FocusedColumn = FocusedColumn;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError(nameof(cbViewsDetails_SelectedIndexChanged), ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
