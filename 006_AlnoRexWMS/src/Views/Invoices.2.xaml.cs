/*
 * Shows invoices in a grid, lets the user filter them and open, create, delete, cancel, print or
 * preview them, and shows the selected invoice's detail rows in a second grid. The constructor
 * stores its arguments and empties the filter properties, and Set then fills the view,
 * detail-view, report-file and printer combo boxes and restores the user's last choices from
 * settings. Search saves its filter arguments in the public properties before it queries, so
 * Refresh, Delete and Cancel run the last filter again. InvoicesFilter and AuthenticateWindow are
 * both given this control, and Search and CancelWMNInvoice are public. A row selection loads
 * detail rows with the query stored for the chosen detail view.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using AlnoRexWMS.Properties;
using AlnoRexWMS.Windows;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for Invoices.xaml
    /// </summary>
    public partial class Invoices : UserControl
    {

        /// <summary>
        /// The single RestRequests instance that every server call in this control goes through.
        /// </summary>
        private RestRequests request = null;
        public virtual DataRowView Row { get; set; }
        /// <summary>
        /// Result of the last Search: table 0 is bound to the main grid, and an optional table 1
        /// holds a saved grid layout in its first row.
        /// </summary>
        private DataSet dsInvoices = null;
        public MainWindow parentWindow = null;
        private string Code, Type;
        /// <summary>
        /// Printer nick names for the current company site, bound to cbPrinters by ID.
        /// </summary>
        private DataSet dsPrinters = null;
        /// <summary>
        /// The last filter values given to Search. They start as empty strings and are sent
        /// unchanged whenever a refresh, delete or cancel runs the search again.
        /// </summary>
        public string DotIDs { get; set; }
        public string CusName { get; set; }
        public string CusCode { get; set; }
        public string SupName { get; set; }
        public string SupCode { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string WarIDs { get; set; }
        public string War2IDs { get; set; }
        /// <summary>
        /// File names, without folder, of the report files found in the Invoices report folder.
        /// </summary>
        private List<string> forms;
        /// <summary>
        /// View list for the main grid; its ID is sent to SearchInvoices as BRWID.
        /// </summary>
        private DataSet dsViews;
        /// <summary>
        /// View list for the detail grid; its ID selects the Brw query and the BRWLAYOUT row.
        /// </summary>
        private DataSet dsViewsDetails;


        /// <summary>
        /// The filter properties are set to empty strings before Set runs, so a refresh before any
        /// filter sends empty strings and not nulls.
        /// </summary>
        public Invoices(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            dsViews = new DataSet();
            dsViewsDetails = new DataSet();
            DotIDs = String.Empty;
            CusName = String.Empty;
            CusCode = String.Empty;
            SupName = String.Empty;
            SupCode = String.Empty;
            DateFrom = String.Empty;
            DateTo = String.Empty;
            WarIDs = String.Empty;
            War2IDs = String.Empty;
            // Set must come after InitializeComponent because it writes to the combo boxes and
            // grids that InitializeComponent creates. Set is async void, so the constructor
            // returns before any data has arrived.
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Loads all combo box sources in order and then restores the last saved report, view and
        /// printer. Any exception in the outer block ends the loading at that point, and the steps
        /// after it are skipped.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The two usernames tested here get every active view of the module. Every other
                // user gets only the views linked to their username through active BRWToUser rows,
                // with single quotes in the name doubled.
                if (parentWindow.currentUser.Username == "sysowner" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='Invoices' and brm.Program='WMS'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='Invoices' and a.active=1  and brm.Program='WMS' and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
               
                // Same split as above, but for the detail-grid views of the InvoiceDetails module.
                if (parentWindow.currentUser.Username == "sysowner" || parentWindow.currentUser.Username == "admin")
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.Program='WMS' and brm.module='InvoiceDetails'");
                else
                    dsViewsDetails = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='InvoiceDetails' and a.active=1 and brm.Program='WMS' and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");

                // If the view query returns null, the report list is not filled either, because it
                // is loaded inside this block.
                if (dsViews != null)
                {
                    forms = new List<string>();
                    cbViews.ItemsSource = dsViews.Tables[0];
                    cbViews.ValueMember = "ID";
                    cbViews.DisplayMember = "Description";

                    // Directory.GetFiles throws if the folder does not exist. That jumps to the
                    // outer catch, so the printers and saved choices are not loaded.
                    string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + @"Invoices\");
                    foreach (string file in filePaths)
                        forms.Add(System.IO.Path.GetFileName(file));

                    
                    cbReports.ItemsSource = forms;
                    // Selects the first report file as a default. A saved last form further down
                    // replaces it.
                    cbReports.SelectedIndex = 0;
                }
                if (dsViewsDetails != null)
                {
                    // Errors here only go to the console, so a bad detail-view result does not
                    // stop the printers from loading.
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
                // The printers are limited to the CompanySite value in the first row of the Galaxy
                // settings table. An empty table would throw here.
                DataTable dtGlx = ReadXml.Galaxy;
                DataRow drGlx = dtGlx.Rows[0];
                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + drGlx["CompanySite"].ToString() + "'");
                cbPrinters.ItemsSource = dsPrinters.Tables[0];
                cbPrinters.DisplayMember = "Description";
                cbPrinters.ValueMember = "ID";
                // Leaves the invoice grid empty until a search runs.
                gcItems.ItemsSource = null;
                // Saved choices are applied only after the item sources are set, so the saved
                // values can match items. View and printer values are parsed to long, so a
                // non-numeric saved value throws and ends up in the catch.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInvoicesBrowserForm))
                    cbReports.EditValue = Properties.Settings.Default.LastInvoicesBrowserForm;
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInvoicesBrowserView))
                    cbViews.EditValue = long.Parse(Properties.Settings.Default.LastInvoicesBrowserView);
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInvoicesBrowserPrinter))
                    cbPrinters.EditValue = long.Parse(Properties.Settings.Default.LastInvoicesBrowserPrinter);

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the DevExpress print preview of the main grid view, owned by the main window, from
        /// which the user can print or export.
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
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the double-clicked invoice in an InvoiceDetails tab. The tab title, built from the
        /// prefix and the ID, is the key used to find a tab that is already open.
        /// </summary>
        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // With no selected row, dr is null and the next line throws, which lands in the
                // catch.
                DataRowView dr = gcItems.SelectedItem as DataRowView;
                string ID = dr.Row["ID"].ToString();
                // The details control is built before the search for an existing tab. If such a
                // tab is found, this new instance is simply not used.
                object o = new InvoiceDetails("DOD_FROM_DOC", ID, parentWindow, "1",this);
                TabModel tabModel = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.False, o as UserControl, "1");
                bool exist = false;
                foreach (TabModel tl in parentWindow.Tabs)
                {
                    // For example, with ID 42, a tab whose title is the prefix followed by 42 is
                    // reused and selected instead of adding a second one.
                    if (tl.Title == "Παραστατικό:" + ID)
                    {
                        tabModel = tl;
                        exist = true;
                        break;
                    }
                }
                if (exist)
                {
                    parentWindow.tbcMain.SelectedItem = tabModel;
                }
                else
                {
                    parentWindow.Tabs.Add(tabModel);
                    parentWindow.tbcMain.SelectedItem = tabModel;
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
            Search(DotIDs, CusName, CusCode, SupName, SupCode, DateFrom, DateTo, WarIDs, War2IDs, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }
        /// <summary>
        /// Opens an empty InvoiceDetails in a new tab. The title holds the current long time
        /// string, so two clicks in the same second match the same title and reselect that tab.
        /// </summary>
        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                object o = new InvoiceDetails(parentWindow,this);
                string name= "Νέο παραστατικό: "+DateTime.Now.ToLongTimeString();
                TabModel tabModel = new TabModel(name, DevExpress.Utils.DefaultBoolean.False, o as UserControl, "1");
                bool exist = false;
                foreach (TabModel tl in parentWindow.Tabs)
                {
                    if (tl.Title == name)
                    {
                        tabModel = tl;
                        exist = true;
                        break;
                    }
                }
                if (exist)
                {
                    parentWindow.tbcMain.SelectedItem = tabModel;
                }
                else
                {
                    parentWindow.Tabs.Add(tabModel);
                    parentWindow.tbcMain.SelectedItem = tabModel;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Deletes the selected invoice after the user confirms. The server check must return
        /// exactly "OK" before the delete call runs.
        /// </summary>
        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να διαγράψετε το παραστατικό;", "Διαγραφή παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    // Only the focused SelectedItem is deleted, even when several rows are
                    // selected.
                    DataRowView row = gcItems.SelectedItem as DataRowView;
                    string ID = row.Row["ID"].ToString();
                    string message = await request.CheckForDeleteWMSInvoice(ID);
                    // A null or empty check result does nothing. Any other text apart from "OK" is
                    // shown to the user as the reason the delete cannot be done.
                    if (!string.IsNullOrEmpty(message))
                    {
                        if (message == "OK")
                        {
                            int count = await request.DeleteWMSInvoice(ID, parentWindow.currentUser.FullName);
                            // A count of exactly 1 counts as success. The grid is then reloaded
                            // with the stored filter so the deleted row disappears.
                            if (count == 1)
                            {
                                DXMessageBox.Show("Το παραστατικό διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                Search(DotIDs, CusName, CusCode, SupName, SupCode, DateFrom, DateTo, WarIDs, War2IDs, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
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
                SetError.NewError("DeleteInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Asks for confirmation and then opens AuthenticateWindow as a modal dialog, passing this
        /// control. The cancellation itself happens in CancelWMNInvoice.
        /// </summary>
        private async void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να ακυρώσετε το παραστατικό;", "Ακύρωση παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    AuthenticateWindow window = new AuthenticateWindow(this);
                    window.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CancelInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Cancels the selected invoice with the same check-then-act flow as delete: "OK" from
        /// CancelWMSInvoice's check allows the cancel, and other non-empty text is shown as the
        /// reason.
        /// </summary>
        public async void CancelWMNInvoice()
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                string ID = row.Row["ID"].ToString();
                // As with delete, a null or empty message leaves the invoice untouched and shows
                // nothing.
                string message = await request.CheckForCancelWMSInvoice(ID);
                if (!string.IsNullOrEmpty(message))
                {
                    if (message == "OK")
                    {
                        int count = await request.CancelWMSInvoice(ID, parentWindow.currentUser.FullName);
                        if (count == 1)
                        {
                            DXMessageBox.Show("Το παραστατικό ακυρώθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            Search(DotIDs, CusName, CusCode, SupName, SupCode, DateFrom, DateTo, WarIDs, War2IDs, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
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
                // Unlike the other handlers, errors here are only logged, not shown in a message
                // box.
                SetError.NewError("CancelInvoice", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Prints each selected invoice, one at a time, with the chosen report file on the chosen
        /// printer. An exception on any row stops the rows after it.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();
                        // The real printer name is looked up again for every row from the
                        // nick-name ID. If no printer is selected, EditValue is null and ToString
                        // throws into the catch.
                        DataSet dsPrinter = await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue.ToString());
                        string printername = dsPrinter.Tables[0].Rows[0][0].ToString();
                        using (new WaitCursor())
                        {
                            DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                            // A new ReportDocument is loaded from the report folder for each
                            // invoice and closed after printing, so no report is kept open between
                            // rows.
                            cryRpt.Load(Properties.Settings.Default.RptPath + @"Invoices\" + cbReports.EditValue.ToString());
                            DataTable dtConG = new DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];
                            // Uses the user ID and password from the first row of the
                            // MobileConnection table, trimmed.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            // Parameter index 0 of the report receives the invoice ID, so each
                            // report file is expected to take the invoice ID as its first
                            // parameter.
                            cryRpt.SetParameterValue(0, ID);
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            cryRpt.PrintOptions.PrinterName = printername;
                            // One copy, collated. Start and end page 0 print all pages.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            cryRpt.Close();
                            // The printer and form are saved after every successful print, so the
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
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Previews each selected invoice in a maximized modal WinForms window that hosts a
        /// CrystalReportViewer. With several rows selected, each preview opens only after the
        /// previous one is closed.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView invoiceRow in gcItems.SelectedItems)
                    {
                        string ID = invoiceRow.Row["ID"].ToString();
                        using (new WaitCursor())
                        {
                            DataTable dtGlx = ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                            // The report is loaded, logged on and given its parameter in the same
                            // way as in PrintButton_Click.
                            cryRpt.Load(Properties.Settings.Default.RptPath + @"Invoices\" + cbReports.EditValue.ToString());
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
                                // The viewer shows cryRpt directly. The report is closed only
                                // after the dialog closes, because the viewer needs it open while
                                // it is visible.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }
                            cryRpt.Close();
                            // Only the form is saved here. Preview does not use or save the
                            // printer.
                            Properties.Settings.Default.LastInvoicesBrowserForm = cbReports.EditValue.ToString();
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
        /// Searches with the text of teDateFrom instead of the stored DateFrom. All other filter
        /// values are the stored ones.
        /// </summary>
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search(DotIDs, CusName, CusCode, SupName, SupCode, teDateFrom.Text, DateTo, WarIDs, War2IDs, cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }

        /// <summary>
        /// Opens the filter dialog modally, passing this control.
        /// </summary>
        private void filterClick(object sender, RoutedEventArgs e)
        {
            InvoicesFilter window = new InvoicesFilter(this);
            window.ShowDialog();
        }

        /// <summary>
        /// Searches with every filter empty. Search stores these empty values, so later refreshes
        /// stay unfiltered.
        /// </summary>
        private void ClearFilter_Click(object sender, RoutedEventArgs e)
        {
            Search("", "", "", "", "", "", "", "", "", cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }

        /// <summary>
        /// Stores the filter, queries SearchInvoices, binds table 0, hides ID columns, formats
        /// dates and applies any saved layout. The main view ID is saved only when the query
        /// returns data.
        /// </summary>
        public async void Search(string DotIDs, string CusName, string CusCode, string SupName, string SupCode, string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME)
        {
            try
            {
                using (new WaitCursor())
                {
                    // Clears the grid before the await, so the old rows are not shown while the
                    // new query runs.
                    gcItems.ItemsSource = null;
                    dsInvoices = new DataSet();
                    // The filter is stored before the query, so the values are kept even if the
                    // query fails or returns null.
                    this.DotIDs = DotIDs;
                    this.CusName = CusName;
                    this.CusCode = CusCode;
                    this.SupName = SupName;
                    this.SupCode = SupCode;
                    this.DateFrom = DateFrom;
                    this.DateTo = DateTo;
                    this.WarIDs = WarIDs;
                    this.War2IDs = War2IDs;
                    dsInvoices = await request.SearchInvoices(DotIDs, CusName, CusCode, SupName, SupCode, DateFrom, DateTo, WarIDs, War2IDs, BRWID, USERNAME);

                    if (dsInvoices != null)
                    {
                        gcItems.ItemsSource = dsInvoices.Tables[0];
                        
                        // Any column whose caption contains uppercase "ID" is hidden, for example
                        // both "ID" and "PDOCID".
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                            string FieldType =gcItems.Columns[i].FieldType.ToString();
                            if(FieldType== "System.DateTime")
                            {
                                // DateTime columns are shown as day/month/year with a 24-hour
                                // time, for example 05/03/2024 14:07:09.
                                gcItems.Columns[i].EditSettings =new DevExpress.Xpf.Editors.Settings.TextEditSettings() { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                            }
                        }
                        // Column widths are fitted before any saved layout is restored, and a
                        // restored layout can then override them.
                        grvRows.BestFitColumns();

                        //-----LAYOUT------------- 
                        if (dsInvoices.Tables.Count > 1 && dsInvoices.Tables[1].Rows.Count > 0)
                        {
                            // The layout text is written into a memory stream, and the position is
                            // reset to 0 so RestoreLayoutFromStream reads from the start.
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsInvoices.Tables[1].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcItems.RestoreLayoutFromStream(stream);
                            // Focuses the first row and the first visible column. A layout that
                            // hides every column would make VisibleColumns[0] throw.
                            GridColumn gridColumn = (grvRows as GridViewBase).VisibleColumns[0];
                            gcItems.View.FocusedRowHandle = 0;
                            grvRows.FocusedColumn = gridColumn;
                        }
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastInvoicesBrowserView =cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
                // Checked outside the using block so the wait cursor is restored before the error
                // box is shown.
                if (dsInvoices == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the combo box popup on left mouse down, so a single click anywhere on the editor
        /// shows the list.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var c = sender as ComboBoxEdit;
            if (c != null)
                c.IsPopupOpen = true;
        }
        /// <summary>
        /// Two separate try blocks. The first enables the cancel button only when the selected row
        /// has a non-empty PDOCID, and the second loads the detail grid for the chosen detail view.
        /// </summary>
        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                DataRowView dr = gcItems.SelectedItem as DataRowView;
                string PDOCID = dr.Row["PDOCID"].ToString();
                if (!string.IsNullOrEmpty(PDOCID))
                    btnCancel.IsEnabled = true;
                else
                    btnCancel.IsEnabled = false;
            }
            catch (Exception ex)
            {
                // With no selection or no PDOCID column, the error only goes to the console, so
                // the detail loading below still runs.
                Console.WriteLine(ex.Message +"-"+ ex?.ToString() ?? "");
            }
            try
            {
                
                if (cbViewsDetails.SelectedIndex != -1)
                {
                    DataRowView row = gcItems.SelectedItem as DataRowView;
                    if (row != null)
                    {
                        string ID = row.Row["ID"].ToString();
                        // Reads the stored Query text of the chosen detail view from Brw.
                        DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue);
                        if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                        {
                            string select = dsBRW.Tables[0].Rows[0][0].ToString();
                            DataSet dsWsto = new DataSet();
                            // The stored query is wrapped as a subquery aliased a and filtered by
                            // the invoice ID. For example, with ID 42 the from-clause becomes "("
                            // plus the query plus ")a where ID=42".
                            dsWsto = await request.FillMobileCombobox("*", "(" + select + ")a where ID=" + ID);
                            gcSubGrid.ItemsSource = dsWsto.Tables[0];
                            for (int i = 0; i < gcSubGrid.Columns.Count; i++)
                            {
                                if (gcSubGrid.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                    gcSubGrid.Columns[i].Visible = false;
                            }
                            // The layout is looked up per detail view and per username, with
                            // single quotes in the name doubled. If no row is found, the sub grid
                            // keeps its default columns.
                            DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                            if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                            {
                                // Same stream handling as in Search: write, flush and rewind
                                // before restoring.
                                MemoryStream stream = new MemoryStream();
                                StreamWriter writer = new StreamWriter(stream);
                                writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                                writer.Flush();
                                stream.Position = 0;
                                gcSubGrid.RestoreLayoutFromStream(stream);
                                GridColumn gridColumn = (grvSubRows as GridViewBase).VisibleColumns[0];
                                gcSubGrid.View.FocusedRowHandle = 0;
                                grvSubRows.FocusedColumn = gridColumn;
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
        /// Reloads the detail grid when another detail view is chosen. Unlike the selection
        /// handler, it takes the invoice ID from the row's first column, so it depends on ID being
        /// the first column of the result.
        /// </summary>
        private async void cbViewsDetails_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbViewsDetails.SelectedIndex != -1 && gcItems.SelectedItem != null)
                {
                    DataRowView row = gcItems.SelectedItem as DataRowView;
                    string ID = row.Row.ItemArray[0].ToString();
                    DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViewsDetails.EditValue);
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
                        // Same per-view, per-user layout lookup as in GcItems_SelectionChanged.
                        DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViewsDetails.EditValue + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                        if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter writer = new StreamWriter(stream);
                            writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                            writer.Flush();
                            stream.Position = 0;
                            gcSubGrid.RestoreLayoutFromStream(stream);
                            GridColumn gridColumn = (grvSubRows as GridViewBase).VisibleColumns[0];
                            gcSubGrid.View.FocusedRowHandle = 0;
                            grvSubRows.FocusedColumn = gridColumn;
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
    }
}
