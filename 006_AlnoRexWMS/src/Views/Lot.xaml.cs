/*
 * A WPF view for browsing lots. Set fills the view, detail-view, report and printer combo boxes,
 * and Search loads lot rows for the chosen view and filter texts into the main grid, restoring a
 * stored layout when the server returns one. Selecting a row or changing the detail view runs that
 * view's stored query, filtered by the row's ID, into the sub-grid. Double-clicking a row opens or
 * re-selects a details tab on the parent window. The print and preview handlers run the chosen
 * report file once for each selected row, and the last view, report and printer used are saved in
 * application settings so Set can select them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Settings;
using DevExpress.Xpf.Core;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.Xpf.Bars;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Windows;
using System.IO;
using MessageBox = DevExpress.Xpf.Core.DXMessageBox;
using DevExpress.Utils;
using CrystalDecisions.Windows.Forms;

namespace AlnoRexWMS.Views
{
    public partial class Lot : UserControl
    {
        /// <summary>
        /// Shared client for every server call made by this view.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Result of the last Search: table 0 holds the lot rows, and an optional table 1 holds a
        /// saved grid layout.
        /// </summary>
        DataSet dsLot;
        /// <summary>
        /// Supplies the current user, the tab collection and the tab control that the handlers
        /// below use.
        /// </summary>
        MainWindow parentWindow;

        /// <summary>
        /// The fields are set before InitializeComponent, and Set runs last because it fills combo
        /// boxes that InitializeComponent creates. Set is async void, so the constructor returns
        /// before any server data arrives.
        /// </summary>
        public Lot(string Code, MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            request = new RestRequests();
            // Empty sets keep these fields non-null until Set's awaited calls replace them.
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();
            InitializeComponent();
            DataContext = this;
            Set();
        }
        DataSet dsPrinters;
        List<string> forms;
        DataSet dsViews;
        DataSet dsViewsDetails;
        /// <summary>
        /// Each await resumes on the UI thread, so the combo boxes can be assigned directly. Any
        /// exception not caught by the inner blocks ends up in the outer catch, which only writes
        /// to the console, so everything after the failing step is skipped.
        /// </summary>
        public async void Set()
        {
            try
            {
                System.Data.DataTable dtGlx = ReadXml.Galaxy;
                DataRow drGlx = dtGlx.Rows[0];            
                // The usernames "poweruser" and "admin" get every active Lot view of the WMS
                // program. Other users get only views linked to them through an active BRWToUser
                // row. Quotes in the name are doubled so they stay inside the SQL literal, e.g.
                // O'Neil becomes O''Neil.
                if(parentWindow.currentUser.Username=="poweruser" || parentWindow.currentUser.Username=="admin")
                dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='Lot' and brm.Program='WMS'");
                else
                dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='Lot' and brm.Program='WMS' and a.active=1 and a.username='" + parentWindow.currentUser.Username.Replace("'", "''") + "'");
               
                // This uses the same split as above for the detail views, but these queries do not
                // filter on the Program column.
                if (parentWindow.currentUser.Username == "poweruser" || parentWindow.currentUser.Username == "admin")
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='LotDetails'");
                else
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='LotDetails' and a.active=1 and a.username='" + parentWindow.currentUser.Username.Replace("'", "''") + "'");

                // The report list is filled only inside this branch, so when the view list is
                // null, cbReports stays empty as well.
                if (dsViews != null)
                {
                    try
                    {
                        forms = new List<string>();
                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";
                        // Every file in the Lots folder under RptPath is offered as a report by
                        // file name. RptPath must end with a separator, because the concatenation
                        // adds none. A missing folder throws here after cbViews is already bound,
                        // and the inner catch leaves cbReports unset.
                        string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + "Lots\\");
                        foreach (var file in filePaths)
                            forms.Add(Path.GetFileName(file));
                        cbReports.ItemsSource = forms;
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
                // Saved selections are applied only after the items sources are bound, so the
                // stored values can match existing items.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastLotBrowserForm))
                    cbReports.EditValue = Properties.Settings.Default.LastLotBrowserForm;
                // Search stores the view ID as text, and it is parsed back to a number here. A
                // non-numeric stored value throws, which skips the whole printer setup below.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastLotBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastLotBrowserView);
                // Only printers whose braid equals the CompanySite of the first Galaxy row are
                // listed.
                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + drGlx["CompanySite"].ToString() + "'");
                // A null printer result throws here, and the outer catch swallows it, leaving
                // cbPrinters empty.
                cbPrinters.ItemsSource = dsPrinters.Tables[0];
                cbPrinters.DisplayMember = "Description";
                cbPrinters.ValueMember = "ID";
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastLotBrowserPrinter))
                    cbPrinters.EditValue = long.Parse(Properties.Settings.Default.LastLotBrowserPrinter);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Called by the search button, the refresh button and Return in the code box. An empty
        /// string is sent when no view is chosen.
        /// </summary>
        public async void Search()
        {
            try
            {
                // The wait cursor covers the server call and the grid setup, but not the
                // null-result message below.
                using (new WaitCursor())
                {
                    dsLot = new DataSet();
                    dsLot = await request.SearchLot(teCode.Text, teAlterCode.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
                    System.Data.DataTable dtGlx = ReadXml.Galaxy;
                    DataRow drGlx = dtGlx.Rows[0];
                    if (dsLot != null)
                    {
                        gcLot.ItemsSource = dsLot.Tables[0];
                        // Any column whose header contains "ID" is hidden, e.g. "ID" or "LotID".
                        // The test is case-sensitive, so a header such as "Id" stays visible.
                        for (int i = 0; i < gcLot.Columns.Count; i++)
                        {
                            if (gcLot.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcLot.Columns[i].Visible = false;
                        }
                        // Columns are best-fitted before a stored layout is applied, so the widths
                        // in the layout take precedence.
                        grvRows.BestFitColumns();
                        // The layout text is written into a memory stream and the stream is
                        // rewound to position 0, because RestoreLayoutFromStream reads from the
                        // current position.
                        if (dsLot.Tables.Count > 1 && dsLot.Tables[1].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLot.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcLot.RestoreLayoutFromStream(stream);
                            // If the restored layout leaves no visible column, this index throws
                            // and the outer catch reports it. Otherwise, focus moves to the first
                            // row and first visible column.
                            GridColumn column = grvRows.VisibleColumns[0];
                            gcLot.View.FocusedRowHandle = 0;
                            grvRows.FocusedColumn = column;
                        }
                        // The view is remembered only after a non-null result, so a failed search
                        // does not overwrite the saved choice.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastLotBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
               
                // This runs after the wait cursor is gone, so the message box is shown with the
                // normal cursor.
                if (dsLot == null)
                {
                    MessageBoxResult result = MessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeLot", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }
        /// <summary>
        /// The tab title, the prefix plus the row's ID, is the key used to find an existing tab.
        /// The LotDetails control is built before that check, so its constructor runs even when an
        /// existing tab is reused.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            Type type;
            var rowView = gcLot.SelectedItem as DataRowView;
            object TabReference = this;
            string ID = "0";
            type = typeof(LotDetails);
            // The activator needs a LotDetails constructor taking a string and a MainWindow, in
            // that order.
            var value = Activator.CreateInstance(type, rowView["ID"].ToString(), parentWindow);
            TabModel newTab = new TabModel("Παρτίδα:" + rowView["ID"].ToString(), DefaultBoolean.True, (UserControl)value, ID);
            bool exists = false;
            // The first tab with a matching title replaces the new one, and only the selection
            // moves to it.
            foreach (TabModel t in parentWindow.Tabs)
            {
                if (t.Title == "Παρτίδα:" + rowView["ID"].ToString())
                {
                    newTab = t;
                    exists = true;
                    break;
                }
            }

            if (exists)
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
        /// <summary>
        /// This clears both filter boxes but does not run a new search.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teAlterCode.Text = "";
        }
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }
        /// <summary>
        /// Opens the grid's print preview, with the parent window as its owner, from which the rows
        /// can be printed or exported.
        /// </summary>
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }
        /// <summary>
        /// The dialog is modal, and the grid is not refreshed after it closes.
        /// </summary>
        private void NewLotClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateLot createLot = new CreateLot();
                createLot.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("NewLotClick", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the drop-down on a click anywhere in the editor, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ComboBoxEdit editor) editor.IsPopupOpen = true;
        }

        /// <summary>
        /// Nothing happens without a chosen report. The printer's system name is looked up again
        /// for each selected row. A null printer choice or a failure on one row throws into the
        /// catch, which stops the loop, so rows handled before it stay printed.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcLot.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();
                        DataSet dsPrinter = await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue.ToString());
                        string printername = dsPrinter.Tables[0].Rows[0][0].ToString();
                        using (new WaitCursor())
                        {
                            System.Data.DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            // The report path is the same Lots folder that Set listed, plus the
                            // chosen file name.
                            cryRpt.Load(Properties.Settings.Default.RptPath + "Lots\\" + cbReports.EditValue.ToString());
                            DataTable dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            // Credentials come from the first row of the MobileConnection table
                            // and are trimmed of surrounding spaces.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            // The lot ID goes to parameter index 0, so each report in the folder
                            // must take the lot ID as its first parameter.
                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = ExportDestinationType.ApplicationWindow;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            }
                            cryRpt.PrintOptions.PrinterName = printername;
                            // Prints one collated copy. Start and end page 0 ask Crystal for all
                            // pages.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            cryRpt.Close();
                            // The printer and report are saved after every printed row, so a later
                            // failure still keeps the last working choice.
                            Properties.Settings.Default.LastLotBrowserPrinter = cbPrinters.EditValue.ToString();
                            Properties.Settings.Default.LastLotBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Uses the same report setup as printing, but each selected row gets its own maximized
        /// WinForms window holding a Crystal viewer.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcLot.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();
                        using (new WaitCursor())
                        {
                            System.Data.DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + "Lots\\" + cbReports.EditValue.ToString());
                            DataTable dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            cryRpt.SetParameterValue(0,ID );
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = ExportDestinationType.ApplicationWindow;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            }
                            // The report data is exported to a PDF stream in memory here.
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
                                // The viewer renders the loaded ReportDocument directly, with the
                                // ID parameter already set.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                // ShowDialog blocks until the window is closed. Only then is the
                                // report closed and the loop moved on to the next selected row.
                                form.ShowDialog();
                            }
                            cryRpt.Close();
                            // Only the report is remembered here, because preview does not use the
                            // printer.
                            Properties.Settings.Default.LastLotBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Needs both a detail view and a selected lot. The ID is taken from the first value of the
        /// row, not from the column named ID, so the lot ID must be the first column of every Lot
        /// view.
        /// </summary>
        private async void gcLot_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcLot.SelectedItem != null)
                {
                    var row = gcLot.SelectedItem as DataRowView;
                    string ID = row.Row.ItemArray[0].ToString();
                    // Fetches the SQL text stored in the Query column of the chosen Brw row.
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        // The stored query is wrapped as a derived table filtered on its ID
                        // column. For example, "select ID, Qty from T" and lot 42 become "(select
                        // ID, Qty from T)a where ID=42". The stored query must therefore expose an
                        // ID column.
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];
                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }
                        // The detail layout is looked up per view and per username. When no row is
                        // returned, the sub-grid keeps the default columns set above.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username.Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);
                            // Focuses the first row and the first visible sub-grid column after
                            // the layout is restored.
                            GridColumn column = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = column;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                SetError.NewError("gcLot_SelectionChanged", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Does the same work as the selection handler, so changing the detail view refreshes the
        /// sub-grid without selecting the lot again.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcLot.SelectedItem != null)
                {
                    var row = gcLot.SelectedItem as DataRowView;
                    string ID = row.Row.ItemArray[0].ToString();
                    // Reads the new detail view's stored query text.
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count >0 && dsBRW.Tables[0].Rows.Count>0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        // Wraps the stored query and filters it on the selected lot's ID.
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];
                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }
                        // Looks up the current user's saved layout for this detail view.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username.Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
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
            catch (System.Exception ex)
            {
                SetError.NewError("cbViewsDetails_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                MessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
