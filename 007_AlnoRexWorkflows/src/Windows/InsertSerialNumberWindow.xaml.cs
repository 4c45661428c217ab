/*
 * Splits the chosen document lines that still have unpicked quantity into rows of quantity one.
 * The user attaches a serial number to each row, and the result is posted back as an
 * inserted-lines set plus a removed-lines set. The constructor fills the fields and calls Set,
 * which loads settings and shelves asynchronously, builds insertItems from removeItems and binds
 * both grids. Serial numbers reach a row by pressing Enter in the grid, through the public
 * SelectSNInsert and SelectSN, or by CSV import, and an assignment may print a label on a
 * background task. SaveInsertSN rechecks the document's open flag, adds rows for the
 * already-picked quantity, sends both sets and refreshes the parent details object. Most handlers
 * act on gcInsert's focused row, so focus decides which row a chosen serial number lands on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using Microsoft.Win32;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Properties;
using AlnoRexWMS.Settings;
using AlnoRexWorkflows.Views;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for InsertSerialNumberWindow.xaml
    /// </summary>
    public partial class InsertSerialNumberWindow : ThemedWindow
    {
        /// <summary>
        /// Filled at the end of Set from the MBDevGenSettings entry of the same name, falling back
        /// to ";" when that entry is missing or blank. The CSV import splits on its first character
        /// only.
        /// </summary>
        public string WMSCSVSplitChar { get; set; }

        /// <summary>
        /// Concatenated unquoted into the WDOC where clause in SaveInsertSN.
        /// </summary>
        private string DOCID;
        /// <summary>
        /// One RestRequests instance serves every query, save, create and render call made by this
        /// window.
        /// </summary>
        private RestRequests request;
        DataSet dsInvoiceTypes;
        DataSet dsSettings;
        /// <summary>
        /// Exactly one of invoiceDetails and receiptDetails is set, depending on the constructor
        /// used. Every branch tests invoiceDetails for null and otherwise uses receiptDetails.
        /// </summary>
        InvoiceDetails invoiceDetails;
        ReceiptDetails receiptDetails;
        public ObservableCollection<Model> Departments;
        /// <summary>
        /// One list is shared as the ItemsSource of all four shelf combo boxes.
        /// </summary>
        public ObservableCollection<Model> Shelves { get; set; }
        MainWindow parentWindow;
        string ParagwgiID;
        string AnalwsiID;
        /// <summary>
        /// Holds the results of Item.Copy() for the selected lines that still have quantity left.
        /// Sent as the removed lines on save.
        /// </summary>
        ObservableCollection<Item> removeItems;
        /// <summary>
        /// Quantity-one rows built from removeItems in Set; each row is one unit awaiting a serial
        /// number.
        /// </summary>
        ObservableCollection<Item> insertItems;
        private List<string> forms;
        /// <summary>
        /// Subfolder under Settings.Default.RptPath that holds the label layouts; it is listed in
        /// PreparePrinting and used to build report paths.
        /// </summary>
        private string folder = "LabelsWithSN";
        /// <summary>
        /// These four values are passed into the SQL Server connection parameters built in
        /// Form1_ConfigureDataConnection.
        /// </summary>
        private string ServerName, DatabaseName, UserID, Password;
        /// <summary>
        /// Invoice variant. It keeps only lines with Quantity - PQuantity &gt; 0: Quantity 5 with
        /// PQuantity 2 stays, 3 with 3 is dropped. The fields are set before Set runs because Set
        /// reads invoiceDetails and removeItems. Set is async void, so the constructor returns
        /// before shelves and rows are loaded.
        /// </summary>
        public InsertSerialNumberWindow(MainWindow parentWindow, InvoiceDetails invoiceDetails, string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            this.removeItems = new ObservableCollection<Item>(selectedItems.Where(x => x.Quantity - x.PQuantity > 0).Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            InitializeComponent();
            Set();
            PreparePrinting();
        }

        /// <summary>
        /// Receipt variant, identical to the invoice constructor except that receiptDetails is
        /// stored and invoiceDetails stays null.
        /// </summary>
        public InsertSerialNumberWindow(MainWindow parentWindow,ReceiptDetails receiptDetails, string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            this.removeItems = new ObservableCollection<Item>(selectedItems.Where(x => x.Quantity - x.PQuantity > 0).Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.receiptDetails = receiptDetails;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            InitializeComponent();
            Set();
            PreparePrinting();
        }

        /// <summary>
        /// Loads data and binds the grids. Any exception is logged and shown, and the steps after
        /// the failing one do not run.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The print copies box starts at one.
                this.teCopies.Text = "1";
                this.Shelves = new ObservableCollection<Model>();
                this.Shelves.Clear();

                // The settings are kept in dsSettings and read at the end of this method for the
                // CSV split character.
                dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");
                var WARIDForShelves = "";
                // Shelves come from the delivery warehouse when one is set, otherwise from the
                // document's own warehouse. For example, DeliveryWarehouseID "B" with WarehouseID
                // "A" lists B's shelves.
                if (invoiceDetails != null)
                    WARIDForShelves = !String.IsNullOrEmpty(invoiceDetails.invoice.DeliveryWarehouseID) ? invoiceDetails.invoice.DeliveryWarehouseID : invoiceDetails.invoice.WarehouseID;
                else
                    WARIDForShelves = !String.IsNullOrEmpty(receiptDetails.invoice.DeliveryWarehouseID) ? receiptDetails.invoice.DeliveryWarehouseID : receiptDetails.invoice.WarehouseID;
                // Shelf rows are joined to war to get the warehouse notes used in each combo
                // description.
                DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where Warid='" + WARIDForShelves + "'");
                if (dsShelves != null)
                {
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // IDs are lowercased, and the text reads Code(notes).
                        this.Shelves.Add(new Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")"
                        });
                    }
                }

                insertItems = new ObservableCollection<Item>();

                // Each source line gets a new GUID in ToWDODID, and all of its split rows use that
                // GUID as their ID, which links them to the removed line. For Quantity 5 and
                // PQuantity 2, three rows of Quantity 1 and PQuantity 0 are added.
                foreach (var item in removeItems)
                {
                    var id = Guid.NewGuid().ToString();
                    item.ToWDODID = id;
                    var UnRemovedQ = (item.Quantity - item.PQuantity);

                    for (var i = 0; i < UnRemovedQ; i++)
                    {
                        var itemtoadd = item.Copy();
                        itemtoadd.ID = id;
                        itemtoadd.Quantity = 1;
                        itemtoadd.Price = item.Price;
                        itemtoadd.PQuantity = 0;
                        // Each generated row records the source line's current serial code in
                        // SNCodeFrom.
                        itemtoadd.SNCodeFrom = item.SNCode;
                        // PickingWDODID points at the source line's parent when it has one,
                        // otherwise at the source line's own ID.
                        itemtoadd.PickingWDODID = itemtoadd.PARENTDODID;
                        if (String.IsNullOrEmpty(itemtoadd.PARENTDODID))
                            itemtoadd.PickingWDODID = item.ID;
                        // The copy inherits the GUID written to the source line two steps above,
                        // so it is cleared on the new row.
                        itemtoadd.ToWDODID = null;
                        insertItems.Add(itemtoadd);
                    }
                }

                // When the delivery warehouse is set and differs from the warehouse, both grids
                // show the myShelf2 column instead of myShelf. Otherwise myShelf is shown.
                if (invoiceDetails != null && !String.IsNullOrEmpty(invoiceDetails.invoice.DeliveryWarehouseID) && invoiceDetails.invoice.DeliveryWarehouseID != invoiceDetails.invoice.WarehouseID)
                {
                    gcRemove.Columns["myShelf.ID"].Visible = false;
                    gcRemove.Columns["myShelf2.ID"].Visible = true;
                    gcInsert.Columns["myShelf.ID"].Visible = false;
                    gcInsert.Columns["myShelf2.ID"].Visible = true;
                }
                else if (receiptDetails != null && !String.IsNullOrEmpty(receiptDetails.invoice.DeliveryWarehouseID) && receiptDetails.invoice.DeliveryWarehouseID != receiptDetails.invoice.WarehouseID)
                {
                    gcRemove.Columns["myShelf.ID"].Visible = false;
                    gcRemove.Columns["myShelf2.ID"].Visible = true;
                    gcInsert.Columns["myShelf.ID"].Visible = false;
                    gcInsert.Columns["myShelf2.ID"].Visible = true;
                }
                else
                {
                    gcRemove.Columns["myShelf.ID"].Visible = true;
                    gcRemove.Columns["myShelf2.ID"].Visible = false;
                    gcInsert.Columns["myShelf.ID"].Visible = true;
                    gcInsert.Columns["myShelf2.ID"].Visible = false;
                }

                // Both grids bind to the live collections, so later edits to the items show in the
                // grids.
                gcInsert.ItemsSource = insertItems;
                gcRemove.ItemsSource = removeItems;
               
                cbShelf.ItemsSource = Shelves;
                cbShelf.ValueMember = "ID";
                cbShelf.DisplayMember = "Description";

                cbShelf2.ItemsSource = Shelves;
                cbShelf2.ValueMember = "ID";
                cbShelf2.DisplayMember = "Description";

                cbShelf3.ItemsSource = Shelves;
                cbShelf3.ValueMember = "ID";
                cbShelf3.DisplayMember = "Description";

                cbShelf4.ItemsSource = Shelves;
                cbShelf4.ValueMember = "ID";
                cbShelf4.DisplayMember = "Description";

                // Looks up the row whose Name is WMSCSVSplitChar and takes its Value1. A null or
                // empty result gives ";".
                WMSCSVSplitChar = String.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? ";" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault();
            }
            catch (Exception ex)
            {
                SetError.NewError("InvoiceTypePicker", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// SaveInsertSN is async void, so this catch only sees exceptions thrown before its first
        /// await. Later failures are handled inside SaveInsertSN.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveInsertSN();
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Validates, asks for confirmation and posts the insert/remove line sets. Each rejection
        /// ends with a message box and no save.
        /// </summary>
        private async void SaveInsertSN()
        {
            try
            {
                // The using block spans the awaits, so the wait cursor remains until the method
                // finishes.
                using (new WaitCursor())
                {
                    string message = "";
                    // Reads the document's OPENFLAG and OPENMESSAGE. A flag above 1 shows the
                    // message and aborts. A flag of 0 or 1, an empty flag or no row lets the save
                    // go on.
                    var ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + DOCID);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        if (!String.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                        {
                            DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    // Both copies keep the document header; their line lists are emptied so that
                    // only the sets built below are sent.
                    var RemovedLines = invoiceDetails != null ? invoiceDetails.invoice.Copy() : receiptDetails.invoice.Copy();
                    var invoice = invoiceDetails != null ? invoiceDetails.invoice.Copy() : receiptDetails.invoice.Copy();
                    invoice.Lines.Clear();
                    RemovedLines.Lines.Clear();
                    var count = 0;
                    // Counts serial-tracked rows with no SNID. Each such row only triggers a
                    // Yes/No prompt and never blocks the save on its own.
                    foreach (var item in insertItems)
                    {
                        if (item.isSNTracking && String.IsNullOrEmpty(item.SNID))
                            count++;
                    }
                
                    bool continueA = true;
                    if (count > 0)
                    {
                        message = message + "Δεν δηλώσατε Serial Number σε " + count + " είδη." + Environment.NewLine + "Συνέχεια;";
                        var messageresult = DXMessageBox.Show(message, "Συνέχεια;", MessageBoxButton.YesNo, MessageBoxImage.Information);
                        if (messageresult == MessageBoxResult.No)
                        {
                            continueA = false;
                        }
                    }
                    if (continueA)
                    {
                        // The removed set is removeItems itself, so it carries the ToWDODID GUIDs
                        // assigned in Set.
                        RemovedLines.Lines = removeItems;
                        invoice.Lines = new ObservableCollection<Item>(insertItems);

                        // For the quantity already picked, rows with Quantity 1 and PQuantity 1
                        // are added, grouped under a new GUID that is set on a copy and not on the
                        // removeItems entry. For Quantity 5 and PQuantity 2, the insert set ends
                        // with the three rows from Set plus two rows here.
                        foreach (var item in removeItems)
                        {
                            if (item.PQuantity > 0)
                            {
                                var newItem = item.Copy();
                                var id = Guid.NewGuid().ToString();
                                newItem.ToWDODID = id;

                                for (var i = 0; i < newItem.PQuantity; i++)
                                {
                                    var itemtoadd = newItem.Copy();
                                    itemtoadd.ID = id;
                                    itemtoadd.Quantity = 1;
                                    itemtoadd.Price = newItem.Price;
                                    itemtoadd.PQuantity = 1;
                                    itemtoadd.SNCodeFrom = newItem.SNCode;
                                    itemtoadd.PickingWDODID = itemtoadd.PARENTDODID;
                                    if (String.IsNullOrEmpty(itemtoadd.PARENTDODID))
                                        itemtoadd.PickingWDODID = newItem.ID;
                                    itemtoadd.ToWDODID = null;
                                    invoice.Lines.Add(itemtoadd);
                                }
                            }
                        }

                        // A result above zero counts as success: the parent details reload through
                        // SetWDOC and the window closes. Zero or below shows an error and leaves
                        // the window open.
                        var result = await request.SaveInsertSNToWdod(invoice, RemovedLines);
                        if (result > 0)
                        {
                            DXMessageBox.Show("Το/Τα Serial Number ανατέθηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            if (invoiceDetails != null)
                                invoiceDetails.SetWDOC();
                            else
                                receiptDetails.SetWDOC();
                            this.Close();
                        }
                        else
                        {
                            DXMessageBox.Show("Το/Τα Serial Number δεν ανατέθηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the serial-number search for the focused row, passing 2 as the last argument, but
        /// only if the row is serial-tracked and its item has an ID. With no focused row, the null
        /// item throws and the error is shown.
        /// </summary>
        private void SelectSNInsertClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcInsert.GetFocusedRow() as Item;
                if (item.isSNTracking && !String.IsNullOrEmpty(item.myItem.ID))
                {
                    var searchSN = new SearchSerialNumber(this, item.myItem.ID, item.Code, item.Description, 2);
                    searchSN.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSNClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Assigns the serial in rows[0], whose "ID" and "Κωδικός" columns come from the
        /// SerialNumber query, to the focused insert row. Callers must keep focus on the row the
        /// serial was chosen for.
        /// </summary>
        public async void SelectSNInsert(ObservableCollection<DataRowView> rows, int mode = 0)
        {
            try
            {
                // If any insert row already holds this SNID, the focused row's serial is cleared
                // and the method returns before any further checks.
                if (insertItems.Where(x => x.SNID == (rows[0]["ID"].ToString())).Count() > 0)
                {
                    var item = gcInsert.GetFocusedRow() as Item;
                    item.SNID = "";
                    item.SNCode = "";
                    DXMessageBox.Show("Το συγκεκριμένο S/N το επιλέξατε ήδη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Counts lines that reference this serial in non-deleted, non-rejected documents
                // whose WMS type code is '02', and sums their PITEMS.
                var ds = await request.FillMobileCombobox("count(*),SUM(isnull(PITEMS,0))", "WDOD INNER JOIN WDOC ON WDOC.ID=WDOCID INNER JOIN WDOT ON WDOT.ID=WDOTID INNER JOIN WMSDOTTYPE ON WMSDOTTYPE.ID=WDOT.WMSTYPE WHERE WMSDOTTYPE.CODE='02' AND WDOD.DELETED=0 AND WDOC.DELETED=0 and isrejected=0 AND SNID=" + rows[0]["ID"].ToString());
                if (ds != null && ds.Tables.Count > 0 && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 0)
                {
                    bool forbit = false;
                    // When those lines carry picked items, the serial's stock balance (IDEBIT
                    // minus ICREDIT) decides the outcome. A positive balance leads to a
                    // confirmation prompt; zero or below blocks the serial. When the lines have no
                    // picked items, only the confirmation is asked.
                    if (decimal.Parse(ds.Tables[0].Rows[0][1].ToString()) > 0)
                    {
                        var ds2 = await request.FillMobileCombobox("SUM(IDEBIT)-SUM(ICREDIT) as BALANCE", "WST WHERE SNID=" + rows[0]["ID"].ToString());
                        if (decimal.Parse(ds2.Tables[0].Rows[0][0].ToString()) > 0)
                            forbit = false;
                        else
                            forbit = true;
                    }
                    if (forbit == true)
                    {
                        DXMessageBox.Show("Το συγκεκριμένο S/N υπάρχει σε άλλο παραστατικό και έχει μετασχηματιστεί!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    else
                    {
                        var result = DXMessageBox.Show("Το συγκεκριμένο S/N υπάρχει σε άλλο παραστατικό! Αν προχωρήσετε θα αντικατασταθεί με το κενό. Συνέχεια;", "ΠΡΟΣΟΧΗ", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.No)
                        {
                            return;
                        }
                    }

                }
                // Reached when no other line uses the serial, or after the user confirms.
                var itemI = gcInsert.GetFocusedRow() as Item;
                itemI.SNID = rows[0]["ID"].ToString();
                itemI.SNCode = rows[0]["Κωδικός"].ToString();
     
                // Auto-print reads the form, printer, item and copies on the UI thread before
                // handing them to the background task. Empty or non-positive copies become 1.
                // Non-numeric text throws, and that error appears after the serial has already
                // been assigned.
                if (ceAutoPrint.IsChecked ?? false) {
                    string formName = cbForm.EditValue?.ToString();
                    string printerName = cbPrinter.EditValue?.ToString();
                    string itemId = itemI.myItem.ID;
                    string snCode = itemI.SNCode;
                    int Copies = 1;
                    if (string.IsNullOrEmpty(teCopies.Text) || int.Parse(teCopies.Text) <= 0)
                    {
                        Copies = 1;
                    }
                    else
                    {
                        Copies = int.Parse(teCopies.Text);
                    }

                    if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                    {
                        // The task is not awaited; print errors are reported from inside
                        // PrintRowBackground.
                        Task.Run(() => PrintRowBackground(itemId, snCode, formName, printerName, Copies));
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
            // Προχωράμε στην επόμενη γραμμή και εμφανίζουμε τον κελιά editor του S/N
            try {
                // Runs after a successful assignment or after a caught error. The early returns
                // above skip it, so focus stays on a rejected row. Otherwise it moves to the next
                // row's SNCode cell and opens its editor, or refreshes the grid on the last row.
                int currentRowHandle = grvInsert.FocusedRowHandle;
                int nextRowHandle = currentRowHandle + 1;
                if (nextRowHandle < gcInsert.VisibleRowCount)
                {
                    grvInsert.FocusedRowHandle = nextRowHandle;
                    var snColumn = gcInsert.Columns["SNCode"];
                    if (snColumn != null)
                    {
                        // Μετακίνηση στο κελί S/N
                        grvInsert.FocusedColumn = snColumn;
                        // Άμεσο άνοιγμα editor για το κελί αυτό
                        grvInsert.ShowEditor();
                    }
                }
                else
                {
                    gcInsert.RefreshData();
                }
            }
            catch (Exception ex) {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Clears the focused row's serial. Unfocusing and refreshing sit in a separate try, so a
        /// failure there is only written to the console.
        /// </summary>
        private void RemoveSNInsertClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcInsert.GetFocusedRow() as Item;
                item.SNID = "";
                item.SNCode = "";
            }
            catch (Exception ex)
            {
                SetError.NewError("RemoveLotClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            try
            {
                grvInsert.FocusedRow = null;
                // The refresh updates the serial summaries, which are computed in
                // grvInsert_CustomSummary.
                gcInsert.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
          
        }

        /// <summary>
        /// Drives keyboard entry of serials: typed text plus Enter resolves to an existing serial,
        /// a search dialog or a newly created one.
        /// </summary>
        private async void grvInsert_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                var item = gcInsert.GetFocusedRow() as Item;
                var view = (TableView)sender;
                // On rows without an item, keys are swallowed except in the Code and Description
                // columns. The handler still continues to the checks below.
                if (item.myItem == null && view.FocusedColumn.FieldName != "Code" && view.FocusedColumn.FieldName != "Description") { 
                    e.Handled = true;
                }
                // A row that already has a serial ignores every key, so its code cannot be edited.
                // Enter only moves to the next row's SNCode editor, or refreshes on the last row.
                if (!String.IsNullOrEmpty(item.SNID))
                {
                    e.Handled = true;
                    if (e.Key == Key.Return)
                    {
                        // Υπολογισμός του επόμενου RowHandle
                        int currentRowHandle = grvInsert.FocusedRowHandle;
                        // The next handle is the current one plus one and is checked against
                        // VisibleRowCount before focus moves.
                        int nextRowHandle = currentRowHandle + 1;

                        // Έλεγχος αν υπάρχει επόμενη γραμμή
                        if (nextRowHandle < gcInsert.VisibleRowCount)
                        {
                            // Ορισμός της επόμενης γραμμής ως ενεργή
                            grvInsert.FocusedRowHandle = nextRowHandle;

                            // Εύρεση της στήλης S/N
                            var snColumn = gcInsert.Columns["SNCode"];
                            // The editor opens only if the grid has a column named SNCode.
                            if (snColumn != null)
                            {
                                // Μετακίνηση στο κελί S/N
                                grvInsert.FocusedColumn = snColumn;
                                // Άμεσο άνοιγμα editor για το κελί αυτό
                                grvInsert.ShowEditor();
                            }
                        } else {
                            gcInsert.RefreshData();
                        }
                    }
                    return;
                }
                // Enter on a serial-tracked row looks up the item's serials whose code contains
                // the typed text, with quotes doubled. Exactly one match is assigned directly,
                // several open the search dialog, and none lead to creation.
                if (e.Key == Key.Return)
                {
                    if (item.isSNTracking && !String.IsNullOrEmpty(item.myItem.ID))
                    {
                        var ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where stoid="+ item.myItem.ID + " and sn.code like '%"+ (item.SNCode ?? "").Replace("'", "''") +"%'");
                        if (ds != null)
                        {
                            if (ds.Tables[0].Rows.Count == 1)
                            {
                                ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                                DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                                rows.Add(drv);
                                SelectSNInsert(rows, 0);
                            }
                            else if (ds.Tables[0].Rows.Count > 1)
                            {
                                var searchSN = new SearchSerialNumber(this, item.myItem.ID, item.Code, item.Description, 2);
                                searchSN.teCode.Text = item.SNCode;
                                searchSN.Search();
                                // The typed text moves into the dialog's search box, and the row's
                                // code is cleared so the row stays empty until a selection is
                                // assigned.
                                item.SNCode = "";
                                searchSN.ShowDialog();
                            }
                            else
                            {
                                // With auto-create off, the create dialog opens prefilled with the
                                // typed code and the locked item code and description.
                                if (!(ceAutoCreate.IsChecked ?? false))
                                {
                                    CreateSerialNumber createSerial = new CreateSerialNumber(this);
                                    createSerial.StoID = item.myItem.ID;
                                    createSerial.teCode.Text = item.SNCode;
                                    createSerial.teItemCode.Text = item.Code;
                                    createSerial.teItemDescr.Text = item.Description;
                                    createSerial.teItemCode.IsEnabled = false;
                                    createSerial.teItemDescr.IsEnabled = false;
                                    item.SNCode = "";
                                    createSerial.ShowDialog();
                                }
                                else {
                                    // With auto-create on, the typed text is used as both code
                                    // fields. The reply is split on '#': the code treats a leading
                                    // "2" as success and passes the second part as the new serial
                                    // ID to SelectSN, and any other leading part shows the second
                                    // part as the failure message.
                                    var result = await request.PostCreateSerialNumber(item.SNCode, item.SNCode, item.myItem.ID,"","","");
                                    var resultsplit = result.Split('#');
                                    if (resultsplit[0] == "2")
                                    {
                                        ToastNotificationManager.Show("Επιτυχία", "To Serial Number " + item.SNCode + " δημιουργήθηκε!", 3500, 400, 80);
                                        SelectSN(resultsplit[1]);
                                    }
                                    else {
                                        ToastNotificationManager.Show("Αποτυχία", "To Serial Number " + item.SNCode + " δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], 3500, 400, 80);
                                        item.SNCode = "";
                                    }
                                }
                            }
                        }
                        else
                        {
                            var searchSN = new SearchSerialNumber(this, item.myItem.ID, item.Code, item.Description, 2);
                            searchSN.teCode.Text = item.SNCode;
                            searchSN.Search();
                            searchSN.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("grvParagwgi_PreviewKeyDown", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        /// <summary>
        /// Reloads one serial by ID with the same column aliases as the Enter lookup, so
        /// SelectSNInsert can read "ID" and "Κωδικός". An unknown ID throws on Rows[0], and the
        /// error is shown.
        /// </summary>
        public async void SelectSN(string ID)
        {
            try
            {
                var ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where SN.ID=" + ID);
                ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                rows.Add(drv);
                SelectSNInsert(rows, 0);
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Lists installed printers and the file names in the label folder, selecting the first
        /// form. RptPath is concatenated directly, so it must end with a path separator. Failures
        /// are only logged, with no message box.
        /// </summary>
        public void PreparePrinting()
        {
            try
            {
                this.cbPrinter.ItemsSource = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
                forms = new List<string>();
                var dirs = Directory.GetFiles(Properties.Settings.Default.RptPath + folder + "\\");
                foreach (var dir in dirs)
                    forms.Add(Path.GetFileName(dir));
                this.cbForm.ItemsSource = forms;
                this.cbForm.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                SetError.NewError("PreparePrinting", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Prints a label for the focused row using whatever SNCode it holds, which may be empty.
        /// It needs a form and a printer to be chosen.
        /// </summary>
        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcInsert.GetFocusedRow() as Item;
                if (item == null)
                {
                    DXMessageBox.Show("Επιλέξτε γραμμή παραγωγής για εκτύπωση!!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                {
                    // Εξαγωγή τιμών στο νήμα UI
                    string formName = cbForm.EditValue?.ToString();
                    string printerName = cbPrinter.EditValue?.ToString();
                    string itemId = item.myItem.ID;
                    string snCode = item.SNCode;
                    int Copies = 1;
                    // Copies follow the same rule as auto-print: empty or non-positive gives 1,
                    // and non-numeric text throws into the catch below.
                    if (string.IsNullOrEmpty(teCopies.Text)  || int.Parse(teCopies.Text) <= 0)
                    {
                        Copies = 1;
                    }
                    else
                    {
                        Copies = int.Parse(teCopies.Text);
                    }

                    if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                    {
                        Task.Run(() => PrintRowBackground(itemId, snCode, formName, printerName,Copies));
                    }

                }
                else
                {
                    DXMessageBox.Show("Επιλέξτε φόρμα εκτύπωσης και εκτυπωτή!!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // Αυτή η μέθοδος τρέχει στο background thread και δεν ενημερώνει άμεσα το UI
        private void PrintRowBackground(string itemId, string snCode, string formName, string printerName, int Copies)
        {
            // The extension check is case-sensitive, so any name not ending in lowercase ".rpt"
            // goes to the DevExpress path. Crystal Reports layouts log on with the UserID and
            // Password from the first MobileConnection row and take item ID and serial code as
            // parameters 0 and 1.
            try
            {
                if (!formName.EndsWith(".rpt")) // If report is Devexpress report
                {
                    PrintDevExpressRowBackground(itemId, snCode, formName, printerName,Copies);
                }
                else
                {
                    // Διαβάζουμε παραμέτρους σύνδεσης από το config
                    DataTable dtConnections = ReadXml.Connection.Tables["MobileConnection"];
                    // Throws if the MobileConnection table has no rows. The error is caught below
                    // and shown through the dispatcher.
                    DataRow rowConnections = dtConnections.Rows[0];

                    // Δημιουργία νέου αντικειμένου για εκτύπωση
                    using (var rep = new CrystalDecisions.CrystalReports.Engine.ReportDocument())
                    {
                        string select = AlnoRexWorkflows.Properties.Settings.Default.RptPath + folder + "\\" + formName;
                        // Φόρτωση του report
                        rep.Load(select);
                        // Ορισμός Logon στη βάση
                        rep.SetDatabaseLogon(rowConnections["UserID"].ToString().Trim(), rowConnections["Password"].ToString().Trim());
                        // Θέτουμε παραμέτρους
                        rep.SetParameterValue(0, itemId);
                        rep.SetParameterValue(1, snCode);

                        // Καθορίζουμε εκτυπωτή και εκτυπώνουμε αθόρυβα
                        rep.PrintOptions.PrinterName = printerName;
                        // Sends the given number of collated copies to the chosen printer.
                        rep.PrintToPrinter(Copies, true, 0, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Ενημερώνουμε το UI για το σφάλμα
                Application.Current.Dispatcher.Invoke(() =>
                {
                    SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
        }

        /// <summary>
        /// Loads a DevExpress layout, sets its first two parameters to item ID and serial code, and
        /// renders it through the server. It then prints with the status dialog hidden, to the
        /// chosen printer. The layout must define at least two parameters.
        /// </summary>
        private async void PrintDevExpressRowBackground(string itemId, string snCode, string formName, string printerName, int Copies)
        {
            try
            {
                var formpath = Properties.Settings.Default.RptPath + folder + "\\" + formName;
                XtraReport report = new XtraReport();
                report.LoadLayout(formpath);
                report.Parameters[0].Value = itemId;
                report.Parameters[1].Value = snCode;
                var resultReport = await request.RenderReport(report);
                resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                resultReport.PrinterName = printerName;
                resultReport.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler((s, e) =>
                {
                    // Copies are applied when printing starts, narrowed to short.
                    e.PrintDocument.PrinterSettings.Copies = (short)Copies;
                });
                resultReport.Print("");
            }
            catch (Exception ex)
            {
                // Errors are marshalled to the UI thread because this may run on a background
                // thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
        }

        // Χειρισμός του Event ConfigureDataConnection για την DataAccess
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            // Ορισμός των παραμέτρων για τη σύνδεση στη βάση δεδομένων
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
        }

        /// <summary>
        /// Reads a CSV file whose first line is a header, and fills empty serial-tracked rows in
        /// grid order with the values of its first column. It looks up, or creates, each value's
        /// serial directly. It does not call SelectSNInsert, so the other-document checks and
        /// auto-print are not applied.
        /// </summary>
        private async void BtImportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "CSV files (*.csv)|*.csv";
                openFileDialog.InitialDirectory = System.Environment.GetFolderPath(
          Environment.SpecialFolder.Personal);
                if (openFileDialog.ShowDialog() == true)
                {
                    DataTable dtCsv = new DataTable();
                    string FileSaveWithPath = openFileDialog.FileName;
                    using (StreamReader sr = new StreamReader(FileSaveWithPath, Encoding.Default))
                    {
                        // ReadToEnd consumes the whole stream, so this loop body runs once.
                        while (!sr.EndOfStream)
                        {
                            string Fulltext = sr.ReadToEnd().ToString();//read full file text
                            string[] rows = Fulltext.Split('\n');
                            // Splitting on '\n' keeps any '\r', which the Trim on the first column
                            // removes. A blank last element is skipped. For example,
                            // "SN\nA1\nA2\n" gives a header plus two data rows.
                            for (int i = 0; i < rows.Count() - (string.IsNullOrWhiteSpace(rows[rows.Count() - 1]) ? 1 : 0); i++)
                            {
                                // Each data row must have no more values than the header has
                                // columns, because values are stored by position.
                                string[] rowValues = rows[i].Split(WMSCSVSplitChar[0]);
                                if (i == 0)
                                {
                                    for (int j = 0; j < rowValues.Count(); j++)
                                    {
                                        dtCsv.Columns.Add(rowValues[j]);
                                    }
                                }
                                else
                                {
                                    DataRow dr = dtCsv.NewRow();
                                    for (int k = 0; k < rowValues.Count(); k++)
                                    {
                                        dr[k] = rowValues[k].ToString();
                                    }
                                    dtCsv.Rows.Add(dr);
                                }
                            }
                        }
                    }
                    ObservableCollection<DataRowView> datarows = new ObservableCollection<DataRowView>();
                    foreach (DataRow row in dtCsv.Rows)
                    {
                        datarows.Add(dtCsv.DefaultView[dtCsv.Rows.IndexOf(row)]);
                    }
                    foreach (var dr in datarows)
                    {
                        // Values already present as an SNCode on any insert row are skipped.
                        if (insertItems.Where(x => x.SNCode == (dr[0].ToString().Trim())).Count() > 0)
                        {
                            continue;
                        }

                        foreach (var item in insertItems)
                        {
                            // Only the first row that is serial-tracked, has an item, and has no
                            // SNID or SNCode takes the value. The break after it means each CSV
                            // value fills at most one row.
                            if (item.isSNTracking && !String.IsNullOrEmpty(item.myItem.ID) && (String.IsNullOrEmpty(item.SNID)) && (String.IsNullOrEmpty(item.SNCode)))
                            {
                                item.SNCode = dr[0].ToString().Trim();

                                // Matches the code exactly, unlike the partial match used on
                                // Enter.
                                var ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where stoid=" + item.myItem.ID + " and sn.code = '" + (item.SNCode ?? "").Replace("'", "''") + "'");
                                if (ds != null)
                                {
                                    if (ds.Tables[0].Rows.Count == 1)
                                    {
                                        item.SNID = ds.Tables[0].Rows[0][0].ToString();
                                        item.SNCode = ds.Tables[0].Rows[0][1].ToString();
                                        gcInsert.RefreshData();
                                    }
                                    else if (ds.Tables[0].Rows.Count > 1)
                                    {
                                        // With several matches, the row keeps the code text but no
                                        // SNID.
                                        ToastNotificationManager.Show("Αποτυχία", "To Serial Number " + item.SNCode + " δεν μπόρεσε να επιλεχτεί!" + Environment.NewLine, 3500, 400, 80);
                                    }
                                    else
                                    {
                                        // With no match, the serial is created and the reply is
                                        // read as in the Enter handler. On failure, the row's code
                                        // and ID are cleared.
                                        var result = await request.PostCreateSerialNumber(item.SNCode, item.SNCode, item.myItem.ID, "", "", "");
                                        var resultsplit = result.Split('#');
                                        if (resultsplit[0] == "2")
                                        {
                                            ToastNotificationManager.Show("Επιτυχία", "To Serial Number " + item.SNCode + " δημιουργήθηκε!", 3500, 400, 80);
                                            item.SNID = resultsplit[1];
                                            gcInsert.RefreshData();
                                        }
                                        else
                                        {
                                            ToastNotificationManager.Show("Αποτυχία", "To Serial Number " + item.SNCode + " δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], 3500, 400, 80);
                                            item.SNCode = "";
                                            item.SNID = "";
                                            gcInsert.RefreshData();
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Import Csv Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        
        }
        /// <summary>
        /// Running tallies for the custom summaries of the insert grid, reset at the start of each
        /// summary pass.
        /// </summary>
        private int _snCodeFilledCount;
        private int _snCodeEmptyCount;
        /// <summary>
        /// Counts blank and non-blank serial codes for each summary, then returns the count that
        /// matches the summary's DisplayFormat prefix. With 5 rows of which 2 have codes, "Με S/N"
        /// shows 2 and "Χωρίς S/N" shows 3.
        /// </summary>
        private void grvInsert_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            try
            {
                if (e.SummaryProcess == CustomSummaryProcess.Start)
                {
                    _snCodeFilledCount = 0;
                    _snCodeEmptyCount = 0;
                }

                if (e.SummaryProcess == CustomSummaryProcess.Calculate)
                {
                    // Έλεγχος αν το SNCode είναι κενό ή όχι
                    var value = e.FieldValue as string;
                    if (string.IsNullOrWhiteSpace(value))
                        _snCodeEmptyCount++;
                    else
                        _snCodeFilledCount++;
                }

                if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                {
                    // Υπολογίζουμε την τελική τιμή
                    var item = (GridSummaryItem)e.Item; // Αυτό το object περιέχει πληροφορίες για το κάθε summary item
                    // Έλεγχος με βάση το DisplayFormat
                    if (item.DisplayFormat.StartsWith("Με S/N"))
                        e.TotalValue = _snCodeFilledCount;
                    // A DisplayFormat matching neither prefix leaves TotalValue unset.
                    if (item.DisplayFormat.StartsWith("Χωρίς S/N"))
                    e.TotalValue = _snCodeEmptyCount;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }

}
