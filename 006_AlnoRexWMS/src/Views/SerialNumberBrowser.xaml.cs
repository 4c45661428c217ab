/*
 * A WPF control for serial numbers: the user searches them through a REST request helper, browses
 * the results in a DevExpress grid, opens a detail tab for a row, and sees a detail sub-grid for
 * the selected row. It also prints or previews Crystal Reports for the selected rows. The
 * constructor starts Set, which fills the view, detail-view, report and printer combo boxes and
 * restores the last choices from application settings. Search, the row handlers and the print and
 * preview handlers all read those combo boxes. Chosen view, report and printer are written back to
 * Properties.Settings, so the next instance starts with them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Interop;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;


using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Bars;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;

using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using AlnoRexWMS.Windows;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for SerialNumberBrowser.xaml
    /// </summary>
    public partial class SerialNumberBrowser : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Request helper used for every server query in this control; created once in the
        /// constructor and shared by all handlers.
        /// </summary>
        private Functions.RestRequests request;
        /// <summary>
        /// Result of the last Search: table 0 feeds the main grid, and an optional table 1 carries
        /// a saved grid layout in its Layout column.
        /// </summary>
        private DataSet dsSerialNumbers;
        /// <summary>
        /// Owning window; supplies the current user, the tab collection and the tab control used
        /// when opening detail tabs.
        /// </summary>
        private MainWindow parentWindow;

        /// <summary>
        /// Printer nicknames for the current site, loaded by Set with ID and Description columns
        /// bound to cbPrinters.
        /// </summary>
        DataSet dsPrinters;
        /// <summary>
        /// File names found in the SerialNumbers report folder, bound to cbReports and used to
        /// build the report path when printing or previewing.
        /// </summary>
        List<string> forms;
        /// <summary>
        /// Views (Brw rows of module SN, program WMS) offered in cbViews; the selected ID is passed
        /// to SearchSerialNumbers.
        /// </summary>
        DataSet dsViews;
        /// <summary>
        /// Detail views (Brw rows of module SNDetails) offered in cbViewsDetails; the selected one
        /// supplies the query behind the sub-grid.
        /// </summary>
        DataSet dsViewsDetails;
        

        /// <summary>
        /// Stores the window and creates the request helper and empty view sets before
        /// InitializeComponent. Set is then started without being awaited, so the combo boxes fill
        /// after the constructor has returned.
        /// </summary>
        public SerialNumberBrowser(string Code, MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.request = new Functions.RestRequests();
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();
            InitializeComponent();
            // Makes XAML bindings resolve against this control's own members.
            DataContext = this;
            Set();
        }

        /// <summary>
        /// Being async void, its exceptions cannot reach a caller, so the whole body is wrapped and
        /// errors are only written to the console. Order: views, detail views, report files,
        /// restored selections, printers.
        /// </summary>
        public async void Set()
        {
            try
            {

                // Only the first row of the Galaxy settings table is read; its CompanySite value
                // filters the printer list further down.
                DataTable dtGlx = Settings.ReadXml.Galaxy;
                DataRow drGlx = dtGlx.Rows[0];
                // Users matching either hard-coded name see every active SN view; all others see
                // only views linked to them through active BRWToUser rows. Single quotes in the
                // username are doubled so it stays one SQL string literal, e.g. ab'c becomes
                // ab''c.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='SN' and brm.Program='WMS'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='SN' and brm.Program='WMS' and a.active=1 and a.username='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");


                // Same split for detail views; unlike the main-view query above, the SNDetails
                // filter has no Program condition.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='SNDetails'");
                else
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='SNDetails' and a.active=1 and a.username='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");


                // A null result leaves the combo box unbound. An exception inside is caught here,
                // so detail views and printers still load.
                if (dsViews != null)
                {
                    try
                    {
                        // The report list is rebuilt from scratch every time Set runs.
                        forms = new List<string>();

                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";

                        // RptPath is concatenated directly, so the setting must end with a path
                        // separator. A missing folder throws, and this block's catch then leaves
                        // cbReports unfilled.
                        string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath+ @"SerialNumbers\");
                        foreach (var file in filePaths)
                            forms.Add(System.IO.Path.GetFileName(file));

                        cbReports.ItemsSource = forms;
                        // Preselects the first report file so printing works without a manual
                        // choice; the last-used form restored below may replace it.
                        cbReports.SelectedIndex = 0;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }


                // Bound in its own try block, so a failure here does not stop the restore and
                // printer steps that follow.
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


                // Restored only after the ItemsSource has been set, so the stored file name can
                // match one of the bound items.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastSNBrowserForm))
                    cbReports.EditValue = Properties.Settings.Default.LastSNBrowserForm;

                // The ID is stored as text and parsed back to long before assignment. A
                // non-numeric stored value makes long.Parse throw, and the outer catch then skips
                // loading the printers.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastSNBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastSNBrowserView);
                
                // Printers are filtered by the site from the first Galaxy row. There is no null
                // check, so a failed request throws on Tables and is caught by the outer catch.
                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='"+ drGlx["CompanySite"].ToString() + "'");


                cbPrinters.ItemsSource = dsPrinters.Tables[0];
                cbPrinters.DisplayMember = "Description";
                cbPrinters.ValueMember = "ID";

                // Same restore as the view: parsed to long, and it throws on a non-numeric stored
                // value.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastSNBrowserPrinter))
                    cbPrinters.EditValue = long.Parse(Properties.Settings.Default.LastSNBrowserPrinter);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Public entry point used by the search button, the Enter key and refresh. It sends both
        /// text filters, the selected view ID (empty string when none) and the username, then binds
        /// the result, hides ID columns, applies any stored layout and remembers the view.
        /// </summary>
        public async void Search()
        {
            try
            {

                
                // A busy cursor covers the whole request and grid rebuild, scoped by the using
                // block.
                using (new WaitCursor())
                {
                    dsSerialNumbers = new DataSet();
                    dsSerialNumbers = await request.SearchSerialNumbers(teCode.Text, teAlterCode.Text,cbViews.EditValue==null?"" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);

                    DataTable dtGlx = Settings.ReadXml.Galaxy;
                    DataRow drGlx = dtGlx.Rows[0];
                    if (dsSerialNumbers != null)
                    {
                        // Binding table 0 regenerates the columns, so the hiding loop must run
                        // after this assignment.
                        gcSN.ItemsSource = dsSerialNumbers.Tables[0];
                        for (int i = 0; i < gcSN.Columns.Count; i++)
                        {
                            // Any column whose header contains "ID" anywhere, e.g. "ID" or
                            // "BrwID", is hidden. Contains is case-sensitive, so a header "Id"
                            // stays visible.
                            if (gcSN.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSN.Columns[i].Visible = false;
                        }

                        // Widths are fitted before any layout restore; a restored layout may then
                        // override them.
                        grvRows.BestFitColumns();


                        // The layout text is written into a memory stream, flushed and rewound to
                        // position 0 so RestoreLayoutFromStream reads it from the start.
                        if (dsSerialNumbers.Tables.Count > 1 && dsSerialNumbers.Tables[1].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsSerialNumbers.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;

                            gcSN.RestoreLayoutFromStream(stream);

                            // After the restore, focus goes to row 0 and the first visible column.
                            // If the layout leaves no visible column, indexing throws and the
                            // catch below reports it.
                            GridColumn focusedColumn = grvRows.VisibleColumns[0];
                            gcSN.View.FocusedRowHandle = 0;
                            grvRows.FocusedColumn = focusedColumn;
                        }

                        // The view is remembered only after a non-null result has been bound.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastSNBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }


                // A null result means the request failed; the message is shown after the using
                // block has ended.
                if (dsSerialNumbers == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                // The error is logged through SetError under the name "InitializeSN", then its
                // message is shown to the user.
                Functions.SetError.NewError("InitializeSN", (ex?.ToString()??""), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
        }




        
        
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Opens, or focuses, a SerialNumberDetails tab for the double-clicked row. Activator needs
        /// a constructor taking (string, MainWindow). Tabs are identified only by the title "Serial
        /// Number:" plus the row's ID.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            Type tabType = typeof(SerialNumberDetails);
            // The detail control is built before the duplicate check; when a tab with that title
            // already exists, that tab is used instead and this instance is never added.
            var tabObject = Activator.CreateInstance(tabType, new object[] { (gcSN.SelectedItem as DataRowView)["ID"].ToString(),parentWindow });
            TabModel t = new TabModel("Serial Number:" + (gcSN.SelectedItem as DataRowView)["ID"].ToString(), DefaultBoolean.True, (System.Windows.Controls.UserControl)tabObject, "0");

            bool alreadyopen = false;
            // Linear search through the window's tabs by exact title.
            foreach (TabModel tabItem in parentWindow.Tabs)
            {
                if (tabItem.Title == "Serial Number:" + (gcSN.SelectedItem as DataRowView)["ID"].ToString())
                {
                    t = tabItem;
                    alreadyopen = true;
                    break;
                }
            }



            // Both branches set tbcMain.SelectedItem and CurrentTab together, so the window's
            // current tab matches the visible one.
            if (alreadyopen)
            {
                parentWindow.tbcMain.SelectedItem = t;
                parentWindow.CurrentTab = t;
            }
            else
            {
                parentWindow.Tabs.Add(t);
                parentWindow.tbcMain.SelectedItem = t;
                parentWindow.CurrentTab = t;
            }
        }


        /// <summary>
        /// Clears only the two text filters; the view selection and the grid contents stay as they
        /// are.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teAlterCode.Text = "";
        }

        /// <summary>
        /// Enter in the code box runs the same Search as the button.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Shows the DevExpress print preview of the main grid, owned by the parent window; errors
        /// are logged and shown.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(this.parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Opens the single-number creation dialog modally; the grid is not reloaded afterwards, so
        /// new rows appear only after Search runs again.
        /// </summary>
        private void NewSNClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var CreateSerial = new CreateSerialNumber();
                CreateSerial.ShowDialog();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("NewSNClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the multi-number creation dialog with the parent window; its errors are logged
        /// under the same name as NewSNClick.
        /// </summary>
        private void NewSNClick2(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateSerialNumbers csn = new CreateSerialNumbers(parentWindow);
                csn.ShowDialog();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("NewSNClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the drop-down on any left click on a ComboBoxEdit this handler is wired to, not
        /// just on its arrow.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ComboBoxEdit cb = sender as ComboBoxEdit;
            if (cb != null) cb.IsPopupOpen = true;
        }

        /// <summary>
        /// Runs once per selected row: looks up the printer's system name, loads the chosen report
        /// file, logs on with the MobileConnection credentials, passes the row ID and prints.
        /// Nothing happens when no report is selected. A null printer selection throws, and the
        /// error is logged and shown.
        /// </summary>
        private async void PrintButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if(cbReports.EditValue!=null)
                {
                    foreach (var invoiceRow in gcSN.SelectedItems)
                    {
                        string ID = ((DataRowView)invoiceRow).Row["ID"].ToString();
                        // The printer's system name is read from the first column of the first
                        // returned row, with one request per selected row.
                        string printername = (await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue.ToString())).Tables[0].Rows[0][0].ToString();

                        using (new WaitCursor())
                        {
                            DataTable dtGlx = Settings.ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];

                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            
                            // Report path is RptPath + SerialNumbers\ + the selected file name,
                            // the same folder Set listed.
                            cryRpt.Load(Properties.Settings.Default.RptPath + @"SerialNumbers\" + cbReports.EditValue.ToString());

                            DataTable dtConG = new DataTable();
                            dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            // Credentials come from the first row of the MobileConnection settings
                            // table, with surrounding spaces trimmed.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            // The report's first parameter (index 0) receives the row ID as a
                            // string.
                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;

                            cryRpt.PrintOptions.PrinterName = printername;
                            // Prints one collated copy; start and end page 0 tell Crystal to print
                            // all pages.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            // Closing the report releases it before the next selected row loads
                            // its own copy.
                            cryRpt.Close();
                            // Settings are saved after each printed row, so choices are kept even
                            // if a later row fails.
                            Properties.Settings.Default.LastSNBrowserPrinter = cbPrinters.EditValue.ToString();
                            Properties.Settings.Default.LastSNBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same per-row report loading as printing, but each row opens its own maximized modal
        /// WinForms window hosting a CrystalReportViewer. Each window must be closed before the
        /// next row is shown.
        /// </summary>
        private async void BtnPreview_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (var invoiceRow in gcSN.SelectedItems)
                    {
                        string ID = ((DataRowView)invoiceRow).Row["ID"].ToString();

                        using (new WaitCursor())
                        {
                            DataTable dtGlx = Settings.ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];

                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();

                            cryRpt.Load(Properties.Settings.Default.RptPath + @"SerialNumbers\" + cbReports.EditValue.ToString());

                            DataTable dtConG = new DataTable();
                            dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;



                            Stream ms = cryRpt.ExportToStream(CrExportOptions.ExportFormatType);



                            // The WinForms form is disposed when ShowDialog returns and the using
                            // block ends.
                            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                            {
                                CrystalReportViewer tempViewer = new CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = BorderStyle.FixedSingle;
                                tempViewer.Dock = DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";

                                // The viewer renders the loaded ReportDocument directly, with the
                                // parameter and logon set above.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();

                                form.Controls.Add(tempViewer);
                                form.WindowState = FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }



                            // Runs only after the user closes the preview window.
                            cryRpt.Close();

                            // Only the report form is remembered here; preview never uses the
                            // printer selection.
                            Properties.Settings.Default.LastSNBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Loads the detail sub-grid for the selected row using the chosen detail view. It needs
        /// both a detail view and a selected row. The row ID is taken from the first column of the
        /// row (ItemArray[0]), so the main view must list its ID column first.
        /// </summary>
        private async void gcSN_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcSN.SelectedItem != null)
                {
                    DataRowView row = gcSN.SelectedItem as DataRowView;
                    string ID = row.Row.ItemArray[0].ToString();

                    // The Query column of the Brw row holds SQL select text. It is wrapped as a
                    // derived table, e.g. select text S and ID 42 give FillMobileCombobox("*",
                    // "(S)a where ID=42"), so the select must expose an ID column.
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();

                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];
                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            // Same rule as the main grid: headers containing "ID" are hidden.
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }




                        // The layout is stored per detail view and per user in BRWLAYOUT, with the
                        // username quoted the same way as in Set.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;

                            // Restored from the rewound stream, then focus moves to row 0 and the
                            // first visible column of the sub-grid.
                            gcSubGrid.RestoreLayoutFromStream(stream);
                            GridColumn focusedColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = focusedColumn;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("gcSN_SelectionChanged", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same steps as gcSN_SelectionChanged, so picking another detail view reloads the sub-grid
        /// for the current row. Changes to one handler must be mirrored in the other; only the
        /// logged error name differs.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcSN.SelectedItem != null)
                {
                    DataRowView row = gcSN.SelectedItem as DataRowView;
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
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }




                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + parentWindow.currentUser.Username?.Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;

                            gcSubGrid.RestoreLayoutFromStream(stream);
                            GridColumn focusedColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = focusedColumn;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("cbViewsDetails_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
