/*
 * Shows invoices in a grid, lets the user filter, open, create, delete, cancel, print and preview
 * them, and fills a second grid with detail rows for the focused invoice. All server work goes
 * through one Functions.RestRequests instance. Set runs once from the constructor: it loads the
 * view lists, the report files under RptPath\Invoices, the filter lookups and the printer list,
 * then restores the last printer, form and view saved in user settings. Every search path ends in
 * Search, which stores the filter values in the public properties so that refresh, delete and
 * cancel can run the same query again. Printing and previewing branch on the form's file
 * extension: .rpt files go through Crystal Reports, and other files are loaded as XtraReport
 * layouts and rendered by RestRequests.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using CrystalDecisions.Shared;
using Functions = AlnoRexWMS.Functions;
using Models = AlnoRexWMS.Models;
using Settings = AlnoRexWMS.Settings;
using Windows = AlnoRexWMS.Windows;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;
using System.Drawing.Printing;
using DevExpress.Xpf.Core;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.Xpf.Editors.Settings;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for Invoices.xaml
    /// </summary>
    public partial class Invoices : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared client for every server call in this control, created once in the constructor.
        /// </summary>
        Functions.RestRequests request;
        /// <summary>
        /// Result of the last Search: table 0 feeds the main grid, and an optional table 1 carries
        /// a saved grid layout.
        /// </summary>
        DataSet dsInvoices;
        /// <summary>
        /// Host window: its currentUser decides permissions and which views are listed, and its
        /// Tabs and tbcMain receive the detail tabs opened from here.
        /// </summary>
        public MainWindow parentWindow;
        private string Code;
        private string Type;
        private DataSet dsPrinters;

        /// <summary>
        /// File names only, without folder, listed in cbReports; print and preview join them back
        /// onto RptPath + "Invoices\\".
        /// </summary>
        List<string> forms;
        /// <summary>
        /// Views of module 'Invoices' visible to the user; the selected ID is sent to Search as
        /// BRWID.
        /// </summary>
        private DataSet dsViews;
        /// <summary>
        /// Views of module 'InvoiceDetails'; the selected ID picks the Brw row whose Query column
        /// fills the sub grid.
        /// </summary>
        private DataSet dsViewsDetails;

        public virtual DataRowView Row { get; set; }
        /// <summary>
        /// Filter values of the last search, overwritten together by Search. List filters such as
        /// this one hold comma-separated IDs, for example "3,7". The constructor sets them all to
        /// empty strings, so a refresh before any search sends thirteen empty filters rather than
        /// nulls.
        /// </summary>
        public string DotIDs { get; set; }
        public string CusName { get; set; }
        public string CusCode { get; set; }
        public string CusAFM { get; set; }
        public string SupName { get; set; }
        public string SupCode { get; set; }
        public string SupAFM { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        /// <summary>
        /// IDs chosen in cbWars; War2IDs holds those chosen in cbWars2, and both combos list rows
        /// from the same war table.
        /// </summary>
        public string WarIDs { get; set; }
        public string War2IDs { get; set; }
        public string WDOCID { get; set; }
        public string BOCODE { get; set; }

        /// <summary>
        /// Lookup tables behind the filter combos; the first column of each row is the ID that the
        /// filter lists are built from.
        /// </summary>
        private DataSet dsDots;
        private DataSet dsWars;

        /// <summary>
        /// Read only by Form1_ConfigureDataConnection when it builds SQL Server connection
        /// parameters.
        /// </summary>
        private string ServerName;
        private string DatabaseName;
        private string UserID;
        private string Password;

        /// <summary>
        /// Stores the arguments, empties every filter property, builds the XAML controls and starts
        /// Set. Set is async void, so the constructor returns before any server data arrives, and
        /// the combos fill in later.
        /// </summary>
        public Invoices(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new Functions.RestRequests();
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();
            DotIDs = string.Empty;
            CusName = string.Empty;
            CusAFM = string.Empty;
            CusCode = string.Empty;
            SupName = string.Empty;
            SupCode = string.Empty;
            SupAFM = string.Empty;
            DateFrom = string.Empty;
            DateTo = string.Empty;
            WarIDs = string.Empty;
            War2IDs = string.Empty;
            WDOCID = string.Empty;
            BOCODE = string.Empty;
            // Must run before Set, because Set writes to named controls such as btnCancel and
            // cbViews, which exist only after the XAML is loaded.
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Loads every lookup in a fixed order and restores the saved choices at the end. Any
        /// exception aborts the remaining steps and is logged and shown. For example, a missing
        /// report folder leaves the dot, war and printer combos unfilled.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Cancel is enabled by default. Users whose type description is exactly "User"
                // lose both cancel and assign. Nothing here re-enables assign for other users, so
                // it keeps its XAML state.
                btnCancel.IsEnabled = true;
                if (parentWindow.currentUser.usertype.Description == "User")
                {
                    btnAssignToUsers.IsEnabled = false;
                    btnCancel.IsEnabled = false;
                }
                // The usernames "vendor" and "admin" get every active WMS view of module
                // 'Invoices'; others get only views linked to them by an active BRWToUser row.
                // Single quotes in the name are doubled so that it stays one SQL literal, for
                // example ab'c becomes ab''c.
                if (parentWindow.currentUser.Username == "vendor" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='Invoices' and brm.Program='WMS'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='Invoices' and a.active=1  and brm.Program='WMS' and a.username='" +
                        (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                // The same split between the two usernames and everyone else, applied to module
                // 'InvoiceDetails'.
                if (parentWindow.currentUser.Username == "vendor" || parentWindow.currentUser.Username == "admin")
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid where brw.active=1 and brm.Program='WMS' and brm.module='InvoiceDetails'");
                else
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description",
                        "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='InvoiceDetails' and a.active=1 and brm.Program='WMS' and a.username='" +
                        (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                // cbReports is filled only inside this branch, so when the view list fails to load
                // there are no report forms to pick.
                if (dsViews != null)
                {
                    forms = new List<string>();
                    cbViews.ItemsSource = dsViews.Tables[0];
                    cbViews.ValueMember = "ID";
                    cbViews.DisplayMember = "Description";
                    // The path is built by concatenation, so RptPath must end with a separator.
                    // GetFiles throws when the folder is missing, which sends control to the outer
                    // catch.
                    string[] filePaths = System.IO.Directory.GetFiles(Properties.Settings.Default.RptPath + "Invoices\\");
                    foreach (string file in filePaths)
                        forms.Add(System.IO.Path.GetFileName(file));
                    cbReports.ItemsSource = forms;
                    cbReports.SelectedIndex = 0;
                }
                if (dsViewsDetails != null)
                {
                    // The inner catch only writes to the console, so a failure binding the detail
                    // views does not stop the remaining lookups.
                    try
                    {
                        cbViewsDetails.ItemsSource = dsViewsDetails.Tables[0];
                        cbViewsDetails.ValueMember = "ID";
                        cbViewsDetails.DisplayMember = "Description";
                        // The first detail view is picked only when one exists. Otherwise
                        // SelectedIndex stays -1, and both sub-grid handlers return early.
                        if (dsViewsDetails.Tables[0].Rows.Count > 0)
                            cbViewsDetails.SelectedIndex = 0;
                    }
                    catch (Exception ex)
                    { Console.WriteLine(ex); }
                }
                // No null check here: a null result raises an exception that the outer catch
                // reports.
                dsDots = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION", "wdot where active=1 order by CODE");
                cbFilterDots.ItemsSource = dsDots.Tables[0];
                cbFilterDots.ValueMember = "ID";
                cbFilterDots.DisplayMember = "DESCRIPTION";

                // Both warehouse combos below bind to this same DataTable.
                dsWars = await request.FillMobileCombobox("ID,CODE + ' - ' + NOTES AS DESCRIPTION", "war where active=1 order by code");
                cbWars.ItemsSource = dsWars.Tables[0];
                cbWars.ValueMember = "ID";
                cbWars.DisplayMember = "DESCRIPTION";

                cbWars2.ItemsSource = dsWars.Tables[0];
                cbWars2.ValueMember = "ID";
                cbWars2.DisplayMember = "DESCRIPTION";

                // Rows[0] throws when the Galaxy table has no rows, which aborts the rest of Set
                // through the catch.
                var dtGlx = Settings.ReadXml.Galaxy;
                DataRow drGlx = dtGlx.Rows[0];
                // Lists the names of the printers installed on this machine. The print methods
                // later read the chosen name from EditValue.
                cbPrinters.ItemsSource = PrinterSettings.InstalledPrinters;

                // The saved values are restored only after the ItemsSource assignments above, so
                // they can match existing items.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInvoicesBrowserPrinter))
                    cbPrinters.EditValue = Properties.Settings.Default.LastInvoicesBrowserPrinter;
                gcItems.ItemsSource = null;

                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInvoicesBrowserForm))
                    cbReports.EditValue = Properties.Settings.Default.LastInvoicesBrowserForm;
                // The saved view ID is parsed as long to match the ID values in the view table; a
                // non-numeric saved value throws FormatException and ends up in the catch.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInvoicesBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastInvoicesBrowserView);
            }
            catch (Exception ex)
            {
                // Every handler logs with its own tag, the full exception text and the message,
                // then shows the message to the user.
                Functions.SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Opens a print preview of the main grid view, owned by the host window.
        /// </summary>
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Opens the selected invoice in a detail tab, and the tab title acts as its key. Because
        /// it reads gcItems.SelectedItem rather than the event row, an empty selection throws and
        /// is reported by the catch.
        /// </summary>
        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView currentItem = gcItems.SelectedItem as DataRowView;
                string ID = currentItem.Row["ID"].ToString();
                // The InvoiceDetails control is built before the duplicate check, so its
                // constructor runs even when an existing tab is reused.
                Models.TabModel tabPage = new Models.TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.True, new InvoiceDetails("DOD_FROM_DOC", ID, parentWindow, "1", this), "1");
                bool duplicate = false;
                // A tab with the same title means the invoice is already open; that tab is focused
                // instead of adding a second one.
                foreach (Models.TabModel item1 in (parentWindow.Tabs))
                {
                    if (item1.Title == "Παραστατικό:" + ID)
                    {
                        tabPage = item1; duplicate = true; break;
                    }
                }
                if (duplicate)
                {
                    parentWindow.tbcMain.SelectedItem = tabPage;
                }
                else
                {
                    parentWindow.Tabs.Add(tabPage);
                    parentWindow.tbcMain.SelectedItem = tabPage;
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs the stored filters again with the current view, or "" when no view is picked.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search(DotIDs, CusName, CusCode, CusAFM, SupName, SupCode, SupAFM, DateFrom, DateTo, WarIDs, War2IDs, WDOCID, BOCODE, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }

        /// <summary>
        /// Opens an empty InvoiceDetails tab. The title carries the current time as text, so the
        /// duplicate check only matches a tab opened at the same displayed second, for example two
        /// clicks within one second.
        /// </summary>
        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string title = "Νέο παραστατικό: " + DateTime.Now.ToLongTimeString();
                Models.TabModel tabPage = new Models.TabModel(title, DevExpress.Utils.DefaultBoolean.True, new InvoiceDetails(parentWindow, this), "1");
                bool duplicate = false;
                foreach (Models.TabModel item1 in (parentWindow.Tabs))
                {
                    if (item1.Title == title)
                    {
                        tabPage = item1; duplicate = true; break;
                    }
                }
                if (duplicate)
                {
                    parentWindow.tbcMain.SelectedItem = tabPage;
                }
                else
                {
                    parentWindow.Tabs.Add(tabPage);
                    parentWindow.tbcMain.SelectedItem = tabPage;
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Deletes only the single selected row, even when several are selected. The server check
        /// runs first. "OK" allows the delete, any other non-empty text is shown as the reason, and
        /// an empty or null reply ends the handler silently. The delete call must return exactly 1;
        /// after that the grid is reloaded with the stored filters.
        /// </summary>
        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result2 =
            DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να διαγράψετε το παραστατικό;", "Διαγραφή παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result2 == MessageBoxResult.Yes)
                {
                    var row = gcItems.SelectedItem as System.Data.DataRowView;
                    var ID = row.Row["ID"].ToString();
                    string message = await request.CheckForDeleteWMSInvoice(ID);
                    if (!string.IsNullOrEmpty(message))
                    {
                        if (message == "OK")
                        {
                            int result = await request.DeleteWMSInvoice(ID, parentWindow.currentUser.FullName);
                            if (result == 1)
                            {
                                DXMessageBox.Show("Το παραστατικό διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                Search(DotIDs, CusName, CusCode, CusAFM, SupName, SupCode, SupAFM, DateFrom, DateTo, WarIDs, War2IDs, WDOCID, BOCODE, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
                            }
                            else
                                DXMessageBox.Show("Το παραστατικό δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                            DXMessageBox.Show(message, "Αδύνατη η διαγραφή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("DeleteInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// After the user confirms, shows AuthenticateWindow modally and hands it this control. The
        /// cancellation itself is in CancelWMNInvoice, which this handler does not call directly.
        /// </summary>
        private async void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result2 =
            DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να ακυρώσετε το παραστατικό;", "Ακύρωση παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result2 == MessageBoxResult.Yes)
                {
                    Windows.AuthenticateWindow authenticateWindow = new Windows.AuthenticateWindow(this);
                    authenticateWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("CancelInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Cancels the selected invoice using the same check-then-act pattern as deletion: "OK"
        /// from the check, then exactly 1 from CancelWMSInvoice, then a fresh search. Unlike the
        /// other handlers, its catch only logs and shows nothing to the user.
        /// </summary>
        public async void CancelWMNInvoice()
        {
            try
            {
                var row = gcItems.SelectedItem as System.Data.DataRowView;
                var ID = row.Row["ID"].ToString();
                string message = await request.CheckForCancelWMSInvoice(ID);
                if (!string.IsNullOrEmpty(message))
                {
                    if (message == "OK")
                    {
                        int result = await request.CancelWMSInvoice(ID, parentWindow.currentUser.FullName);
                        if (result == 1)
                        {
                            DXMessageBox.Show("Το παραστατικό ακυρώθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            Search(DotIDs, CusName, CusCode, CusAFM, SupName, SupCode, SupAFM, DateFrom, DateTo, WarIDs, War2IDs, WDOCID, BOCODE, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
                        }
                        else
                            DXMessageBox.Show("Το παραστατικό δεν ακυρώθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Αδύνατη η ακυρώση!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("CancelInvoice", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Prints every selected invoice with the chosen form and printer. A null form does
        /// nothing. Forms whose name does not end in ".rpt" go to PrintDevExpress, and this handler
        /// returns without waiting for it.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    // EndsWith is case-sensitive here, so "Invoice.RPT" takes the DevExpress path.
                    if (!cbReports.EditValue.ToString().EndsWith(".rpt"))
                    {
                        PrintDevExpress();
                        return;
                    }

                    // Each invoice gets its own report instance. An exception stops the loop
                    // through the outer catch, but invoices already sent to the printer stay
                    // printed.
                    foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                    {
                        var ID = invoiceRow.Row["ID"].ToString();
                        using (new Models.WaitCursor())
                        {
                            // A null printer selection throws here, and the catch reports it.
                            var printername = cbPrinters.EditValue.ToString();

                            var dtGlx = Settings.ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];

                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();

                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + "Invoices\\" + cbReports.EditValue.ToString());

                            DataTable dtConG = new DataTable();
                            dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            // The user ID and password come from the MobileConnection table of the
                            // connection settings, trimmed, and apply to the report's database
                            // tables.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            // Parameter 0 of the report receives the invoice ID, so every .rpt
                            // form in the folder must take the invoice ID as its first parameter.
                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            }
                            cryRpt.PrintOptions.PrinterName = printername;
                            // One copy, collated; start and end page 0 print all pages.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            // Close releases the loaded report before the next invoice is loaded.
                            cryRpt.Close();
                            // The printer and form are saved after each successful print, so the
                            // next Set restores them.
                            Properties.Settings.Default.LastInvoicesBrowserPrinter = cbPrinters.EditValue.ToString();
                            Properties.Settings.Default.LastInvoicesBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Previews every selected invoice. Non-.rpt forms go to PreviewDevExpress. For .rpt forms,
        /// each invoice opens its own maximized modal window, and the next one appears only after
        /// the previous window is closed.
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
                        var ID = invoiceRow.Row["ID"].ToString();
                        using (new Models.WaitCursor())
                        {
                            var dtGlx = Settings.ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];

                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();

                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + "Invoices\\" + cbReports.EditValue.ToString());

                            DataTable dtConG = new DataTable();
                            dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            {
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            }
                            Stream ms = cryRpt.ExportToStream(ExportFormatType.PortableDocFormat);
                            // The using block disposes the form once ShowDialog returns.
                            using (Form form = new Form())
                            {
                                CrystalReportViewer tempViewer = new CrystalReportViewer();
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = BorderStyle.FixedSingle;
                                tempViewer.Dock = DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                // The viewer renders the loaded ReportDocument directly. That is
                                // why cryRpt.Close comes after the dialog rather than before it.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }
                            cryRpt.Close();

                            // Preview saves only the form choice; the printer setting is left as
                            // it was.
                            Properties.Settings.Default.LastInvoicesBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Loads the chosen file as an XtraReport layout for each selected invoice. It sets the
        /// first parameter to the invoice ID as a string, has the server render it through
        /// RenderReport, and shows the result in a preview owned by the host window. Awaiting
        /// inside the loop renders one invoice at a time. As an async void method, its exceptions
        /// are caught here and not by the caller.
        /// </summary>
        private async void PreviewDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                {
                    using (new Models.WaitCursor())
                    {
                        var formpath = Properties.Settings.Default.RptPath + "Invoices\\" + cbReports.EditValue.ToString();
                        XtraReport report = new XtraReport();
                        report.LoadLayout(formpath);
                        // Parameters[0] assumes the layout declares the invoice ID as its first
                        // parameter; a layout with no parameters throws here.
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                        XtraReport resultReport = await request.RenderReport(report);
                        PrintHelper.ShowPrintPreview(this.parentWindow, resultReport);

                        Properties.Settings.Default.LastInvoicesBrowserForm = cbReports.EditValue.ToString();
                        Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PreviewDevExpress", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Same load, parameter and render steps as PreviewDevExpress, but each rendered report is
        /// sent straight to the chosen printer. The printer and form are saved after every invoice.
        /// </summary>
        private async void PrintDevExpress()
        {
            try
            {
                foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                {
                    using (new Models.WaitCursor())
                    {
                        var printername = cbPrinters.EditValue.ToString();
                        var formpath = Properties.Settings.Default.RptPath + "Invoices\\" + cbReports.EditValue.ToString();
                        XtraReport report = new XtraReport();
                        report.LoadLayout(formpath);
                        DataTable dtConG = new DataTable();
                        dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];
                        DataRow row = dtConG.Rows[0];
                        report.Parameters[0].Value = invoiceRow.Row["ID"].ToString();
                        XtraReport resultReport = await request.RenderReport(report);
                        // Turns off the print progress dialog, so printing several invoices does
                        // not pop one up for each.
                        resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                        resultReport.Print(printername);
                        Properties.Settings.Default.LastInvoicesBrowserPrinter = cbPrinters.EditValue.ToString();
                        Properties.Settings.Default.LastInvoicesBrowserForm = cbReports.EditValue.ToString();
                        Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PreviewDevExpress", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Replaces the connection of a DevExpress data source with SQL Server authentication built
        /// from the four connection fields.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType.SqlServer);
        }

        /// <summary>
        /// Unlike the other search paths, this one takes DateFrom from teDateFrom and every other
        /// filter from the stored properties.
        /// </summary>
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search(DotIDs, CusName, CusCode, CusAFM, SupName, SupCode, SupAFM, teDateFrom.Text, DateTo, WarIDs, War2IDs, WDOCID, BOCODE, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }

        /// <summary>
        /// Opens the filter window modally and passes it this control.
        /// </summary>
        private void filterClick(object sender, RoutedEventArgs e)
        {
            Windows.InvoicesFilter invoicesFilter = new Windows.InvoicesFilter(this);
            invoicesFilter.ShowDialog();
        }

        /// <summary>
        /// Runs Search with all thirteen filters empty, which also resets the stored properties.
        /// The filter panel controls keep their text; ClearFilters_Click is the method that clears
        /// those.
        /// </summary>
        private void ClearFilter_Click(object sender, RoutedEventArgs e)
        {
            Search("", "", "", "", "", "", "", "", "", "", "", "", "", cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }

        /// <summary>
        /// Loads invoices for the given filters, view and user. The grid is emptied first so old
        /// rows do not remain while the call is pending. Then the columns are adjusted, a saved
        /// layout from table 1 is restored when present, and the view is remembered. BRWID and
        /// USERNAME are not stored, so later refreshes read them again from cbViews and
        /// currentUser.
        /// </summary>
        public async void Search(string DotIDs, string CusName, string CusCode, string CusAFM, string SupName, string SupCode, string SupAFM, string DateFrom, string DateTo, string WarIDs, string War2IDs, string WDOCID, string BOCODE, string BRWID, string USERNAME)
        {
            try
            {
                using (new Models.WaitCursor())
                {
                    gcItems.ItemsSource = null;
                    dsInvoices = new System.Data.DataSet();
                    // The filters are stored before the server call, so a failed search still
                    // makes these values the ones that refresh reruns.
                    this.DotIDs = DotIDs; this.CusName = CusName; this.CusCode = CusCode; this.SupName = SupName;
                    this.SupCode = SupCode; this.DateFrom = DateFrom; this.DateTo = DateTo; this.WarIDs = WarIDs;
                    this.War2IDs = War2IDs; this.CusAFM = CusAFM; this.SupAFM = SupAFM; this.WDOCID = WDOCID; this.BOCODE = BOCODE;
                    dsInvoices =
                        await request.SearchInvoices(DotIDs, CusName, CusCode, CusAFM, SupName, SupCode, SupAFM, DateFrom, DateTo, WarIDs, War2IDs, WDOCID, BOCODE, BRWID,
                        USERNAME);
                    if (dsInvoices != null)
                    {
                        gcItems.ItemsSource = dsInvoices.Tables[0];
                        // Any column whose header contains "ID" (case-sensitive) is hidden, for
                        // example "ID" or "CUSTID" but not "Id".
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                            string FieldType = ((DevExpress.Xpf.Grid.ColumnBase)gcItems.Columns[i]).FieldType.ToString();
                            if (FieldType == "System.DateTime")
                            {
                                // DateTime columns show day/month/year with 24-hour time and
                                // seconds instead of the default format.
                                gcItems.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings {
                                    DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                            }
                        }

                        // Columns are fitted before the saved layout is restored, so the layout's
                        // own widths take priority.
                        grvRows.BestFitColumns();

                        // Table 1, when it exists and has rows, carries the grid layout text in
                        // the Layout column of its first row.
                        if (dsInvoices.Tables.Count > 1 && dsInvoices.Tables[1].Rows.Count > 0)
                        {
                            System.IO.MemoryStream stream = new System.IO.MemoryStream();
                            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
                            writer.Write(dsInvoices.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            // The writer leaves the stream at its end; rewinding to 0 lets
                            // RestoreLayoutFromStream read the text it just wrote.
                            stream.Position = 0;
                            gcItems.RestoreLayoutFromStream(stream);
                            // VisibleColumns[0] throws if the restored layout hides every column;
                            // the catch then reports it.
                            GridColumn firstVisibleColumn = grvRows.VisibleColumns[0];
                            gcItems.View.FocusedRowHandle = 0;
                            grvRows.FocusedColumn = firstVisibleColumn;
                        }

                        // The view is saved only after a successful load, so a failed search does
                        // not replace the last working view.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastInvoicesBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
                // This check sits outside the WaitCursor block, so the busy cursor is gone before
                // the message box opens.
                if (dsInvoices == null)
                {
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Pressing Enter in a filter field runs the same search as ApplyFilters_Click, using the
        /// current panel values.
        /// </summary>
        private void Te_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                string dots = "";
                foreach (DataRowView item in (cbFilterDots.SelectedItems))
                {
                    // item[0] is the first column of the lookup row, which is ID. Selecting IDs 4
                    // and 9 builds "4,9,", and the trailing comma is removed to give "4,9"; no
                    // selection leaves "".
                    dots = dots + item[0] + ",";
                }
                if (!string.IsNullOrEmpty(dots))
                    dots = dots.Remove(dots.Length - 1);

                string wars = "";
                foreach (DataRowView item in (cbWars.SelectedItems))
                {
                    wars = wars + item[0] + ",";
                }
                if (!string.IsNullOrEmpty(wars))
                    wars = wars.Remove(wars.Length - 1);

                string wars2 = "";
                foreach (DataRowView item in (cbWars2.SelectedItems))
                {
                    wars2 = wars2 + item[0] + ",";
                }
                if (!string.IsNullOrEmpty(wars2))
                    wars2 = wars2.Remove(wars2.Length - 1);

                Search(dots, teCusName.Text, teCusCode.Text, teCusAFM.Text, teSupName.Text, teSupCode.Text, teSupAFM.Text, teFilterDateFrom.Text, teFilterDateTo.Text, wars, wars2, teWDOCID.Text, teBOCODE.Text, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
            }
        }

        /// <summary>
        /// Opens the drop-down on any left mouse press inside the combobox, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var comboBox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBox != null)
                comboBox.IsPopupOpen = true;
        }

        /// <summary>
        /// Fills the sub grid for the focused invoice row, using the detail view picked in
        /// cbViewsDetails. It returns at once when no detail view is picked. The text of the view's
        /// stored query is fetched first and then run as a subquery filtered by the invoice ID.
        /// </summary>
        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex == -1)
                    return;

                DataRowView currentItem = gcItems.GetFocusedRow() as DataRowView;
                if (currentItem != null)
                {
                    string ID = currentItem.Row["ID"].ToString();
                    // Reads the Query column of the chosen Brw row; its first cell is the SQL text
                    // used below.
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue.ToString());
                    if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                    {
                        string select = dsBRW.Tables[0].Rows[0][0].ToString();
                        DataSet dsWsto = new DataSet();
                        // The stored query must expose a column named ID. For example, with ID 15
                        // the source becomes "(" + query + ")a where ID=15".
                        dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                        // A null result throws here, and the catch reports it.
                        gcSubGrid.ItemsSource = dsWsto.Tables[0];
                        for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                        {
                            if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSubGrid.Columns[i].Visible = false;
                        }
                        // Looks for a layout saved for this detail view and the current user; when
                        // none exists, the default columns with hidden IDs remain.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            System.IO.MemoryStream stream = new System.IO.MemoryStream();
                            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            // Rewound so that the restore reads the layout text from its start.
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);
                            GridColumn firstVisibleColumn = grvSubRows.VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = firstVisibleColumn;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("gcItems_SelectionChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Reloads the sub grid when another detail view is picked, using the same steps as
        /// GcItems_SelectionChanged. One difference: it takes the invoice ID from the first column
        /// of gcItems.SelectedItem, not from the "ID" column of the focused row. The main table's
        /// first column must therefore be the invoice ID.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex == -1 || gcItems.SelectedItem == null)
                    return;

                DataRowView currentItem = gcItems.SelectedItem as DataRowView;
                string ID = currentItem.Row.ItemArray[0].ToString();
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
                    DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue.ToString() + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                    if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                    {
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
                        writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                        writer.Flush();
                        stream.Position = 0;
                        gcSubGrid.RestoreLayoutFromStream(stream);
                        GridColumn firstVisibleColumn = grvSubRows.VisibleColumns[0];
                        gcSubGrid.View.FocusedRowHandle = 0;
                        grvSubRows.FocusedColumn = firstVisibleColumn;

                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("cbViewsDetails_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
        private void ToggleDrawer_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Joins the IDs selected in the three list combos into comma-separated strings and
        /// searches with the panel values. Search catches its own errors because it is async void,
        /// so this catch covers only the list building and control reads.
        /// </summary>
        private void ApplyFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string dots = "";
                foreach (DataRowView item in (cbFilterDots.SelectedItems))
                {
                    dots = dots + item[0] + ",";
                }
                if (!string.IsNullOrEmpty(dots))
                    dots = dots.Remove(dots.Length - 1);

                string wars = "";
                foreach (DataRowView item in (cbWars.SelectedItems))
                {
                    wars = wars + item[0] + ",";
                }
                if (!string.IsNullOrEmpty(wars))
                    wars = wars.Remove(wars.Length - 1);

                string wars2 = "";
                foreach (DataRowView item in (cbWars2.SelectedItems))
                {
                    wars2 = wars2 + item[0] + ",";
                }
                if (!string.IsNullOrEmpty(wars2))
                    wars2 = wars2.Remove(wars2.Length - 1);

                Search(
                    dots,
                    teCusName.Text,
                    teCusCode.Text,
                    teCusAFM.Text,
                    teSupName.Text,
                    teSupCode.Text,
                    teSupAFM.Text,
                    teFilterDateFrom.Text,
                    teFilterDateTo.Text,
                    wars,
                    wars2,
                    teWDOCID.Text,
                    teBOCODE.Text,
                    cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(),
                    parentWindow.currentUser.Username
                );
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ApplyFilters_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Empties every filter control in the panel without running a search. The grid and the
        /// stored filter properties keep the last search until the next one.
        /// </summary>
        private void ClearFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                teCusName.Text = "";
                teCusCode.Text = "";
                teCusAFM.Text = "";
                teSupName.Text = "";
                teSupCode.Text = "";
                teSupAFM.Text = "";
                teFilterDateFrom.Text = "";
                teFilterDateTo.Text = "";
                cbWars.UnselectAllItems();
                cbWars2.UnselectAllItems();
                cbFilterDots.UnselectAllItems();
                teWDOCID.Text = "";
                teBOCODE.Text = "";
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ClearFilters_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens or closes the filter panel, setting Closed and AutoHidden together. The button
        /// shows "&lt;" while the panel is open and "&gt;" while it is closed; exceptions are
        /// ignored.
        /// </summary>
        private void BtnToggleFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dpFilters.Closed)
                {
                    dpFilters.Closed = false;
                    dpFilters.AutoHidden = false;
                    btnToggleFilters.Content = "<";
                }
                else
                {
                    dpFilters.Closed = true;
                    dpFilters.AutoHidden = true;
                    btnToggleFilters.Content = ">";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Joins the IDs of all selected invoices, for example "12,15", and opens the assignment
        /// window only when at least one is selected. Exceptions are swallowed without logging.
        /// </summary>
        private void AssignToUserClick(object sender, RoutedEventArgs e)
        {
            try
            {
                string invoiceIDs = "";
                foreach (DataRowView item in (gcItems.SelectedItems))
                {
                    DataRowView currentItem = item;
                    var invoiceID = currentItem.Row["ID"].ToString();
                    invoiceIDs = invoiceIDs + invoiceID + ",";
                }
                if (!string.IsNullOrEmpty(invoiceIDs))
                {
                    invoiceIDs = invoiceIDs.Remove(invoiceIDs.Length - 1);
                    Windows.AssignInvoicesToUser assignInvoicesToUser = new Windows.AssignInvoicesToUser(invoiceIDs);
                    assignInvoicesToUser.ShowDialog();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Opens DiagramOrderWindow modally for the selected invoice, passing the host window and
        /// this control.
        /// </summary>
        private void BtnShowDiagram_Click(object sender, RoutedEventArgs e)
        {
            // If no row is selected, just return
            try
            {
                if (gcItems.SelectedItem == null) return;

                // Get the selected invoice row
                DataRowView currentItem = gcItems.SelectedItem as DataRowView;
                string invoiceID = currentItem.Row["ID"].ToString();

                // Instantiate and show the DiagramOrderWindow for the selected invoice
                Windows.DiagramOrderWindow diagram = new Windows.DiagramOrderWindow(parentWindow, this, invoiceID);
                diagram.ShowDialog();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("BtnShowDiagram_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
    }
}
