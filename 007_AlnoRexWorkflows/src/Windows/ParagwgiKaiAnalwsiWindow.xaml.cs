using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevExpress.Xpf.Editors;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Properties;
using AlnoRexWMS.Settings;
using AlnoRexWorkflows.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Drawing.Printing;
using System.IO;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;

namespace AlnoRexWorkflows.Windows
{
    public partial class ParagwgiKaiAnalwsiWindow : ThemedWindow
    {
        /// <summary>
        /// ID of the parent document; it is concatenated into the WDOC query run before saving and
        /// is set as FirstInvoiceID on both new documents.
        /// </summary>
        private string DOCID;
        //Web API
        private RestRequests request;

        /// <summary>
        /// Document types linked to the current user's department, with their stock-effect columns;
        /// Set fills it.
        /// </summary>
        private DataSet dsInvoiceTypes;
        /// <summary>
        /// MBDevGenSettings rows (Name, Value1, Notes); Set reads the ParagwgiID and AnalwsiID
        /// document types from it by Name.
        /// </summary>
        private DataSet dsSettings;
        //parent form refs
        private InvoiceDetails invoiceDetails;
        /// <summary>
        /// Exactly one of invoiceDetails and receiptDetails is set, by whichever constructor ran;
        /// every branch that needs the parent tests invoiceDetails first and falls back to
        /// receiptDetails.
        /// </summary>
        private ReceiptDetails receiptDetails;
        /// <summary>
        /// Shelves of the parent's delivery warehouse, or of its own warehouse when no delivery
        /// warehouse is set; bound to all three shelf combos and used to preselect the shelf of new
        /// Paragwgi rows when it holds exactly one entry.
        /// </summary>
        public ObservableCollection<Model> Shelves { get; set; }
        /// <summary>
        /// Created empty by both constructors and not filled anywhere in this class.
        /// </summary>
        public ObservableCollection<Model> Departments;
        private MainWindow parentWindow;
        /// <summary>
        /// Document type IDs for the two new documents, read from settings in Set; null when the
        /// setting is missing or empty, which SaveParagwgi then reports as an error.
        /// </summary>
        private string ParagwgiID;
        private string AnalwsiID;
        /// <summary>
        /// 0 when opened from an invoice, 1 from a receipt; passed unchanged to
        /// SaveParagwgiAndAnalwsi. AddItem has a parameter of the same name that hides this field
        /// inside that method.
        /// </summary>
        private int mode;

        /// <summary>
        /// Rows of the Analwsi grid. A row counts as consumed once PQuantity reaches Quantity, and
        /// its ToWDODID then holds the ID of the Paragwgi row that consumed it.
        /// </summary>
        private ObservableCollection<Item> selectedItems;
        /// <summary>
        /// Copies of the parent's lines taken by the constructor, holding only lines with Quantity
        /// - PQuantity &gt; 0; Set expands them into selectedItems.
        /// </summary>
        private ObservableCollection<Item> selectedItemsFromPrevious;

        /// <summary>
        /// Rows of the Paragwgi grid. The mode string on each row records how it was made: "1" from
        /// AddItem's split branch, "2" from its merge branch, "3" from newMoveClick, and unset from
        /// AddItem's other branch.
        /// </summary>
        private ObservableCollection<Item> paragwgiItems;

        /// <summary>
        /// File names found in the label folder, bound to cbForm.
        /// </summary>
        private List<string> forms;
        /// <summary>
        /// Connection values read by Form1_ConfigureDataConnection.
        /// </summary>
        private string ServerName, DatabaseName, UserID, Password;

        /// <summary>
        /// Set just before Close after a successful save so the Closing handler skips its
        /// confirmation.
        /// </summary>
        private bool _closedFromCode = false;
        /// <summary>
        /// Subfolder of the configured report path that holds the label layouts used by
        /// PreparePrinting and both print methods.
        /// </summary>
        private string folder = "LabelsWithSN";
        /// <summary>
        /// Opens the window for an invoice parent with mode 0. Set is async void and not awaited,
        /// so the constructor returns at Set's first await while the grids are still unbound;
        /// PreparePrinting then runs synchronously.
        /// </summary>
        public ParagwgiKaiAnalwsiWindow(MainWindow parentWindow, InvoiceDetails invoiceDetails, string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            // Only lines with quantity still open are kept, each as a copy. Example: Quantity 5
            // with PQuantity 5 is dropped; Quantity 5 with PQuantity 2 is kept with both values
            // unchanged.
            selectedItemsFromPrevious = new ObservableCollection<Item>(selectedItems.Where(x => x.Quantity - x.PQuantity > 0).Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            request = new RestRequests();
            mode = 0;
            Departments = new ObservableCollection<Model>();
            // InitializeComponent has to run before Set and PreparePrinting, since both write to
            // the XAML controls.
            InitializeComponent();
            this.Closing += ParagwgiKaiAnalwsiWindow_Closing;
            Set();
            PreparePrinting();
        }
        /// <summary>
        /// Same as the invoice constructor, but stores the receipt parent and sets mode to 1.
        /// </summary>
        public ParagwgiKaiAnalwsiWindow(MainWindow parentWindow, ReceiptDetails receiptDetails, string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            selectedItemsFromPrevious = new ObservableCollection<Item>(selectedItems.Where(x => x.Quantity - x.PQuantity > 0).Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.receiptDetails = receiptDetails;
            mode = 1;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            InitializeComponent();
            this.Closing += ParagwgiKaiAnalwsiWindow_Closing;
            Set();
            PreparePrinting();
        }
        /// <summary>
        /// Loads everything the window needs and binds it, in order: types and settings, the shelf
        /// list, expansion of the carried-over lines into selectedItems, the setting lookups and
        /// finally the grid bindings, so the grids stay unbound until every query has returned. Any
        /// failure is logged under InvoiceTypePicker and shown.
        /// </summary>
        public async void Set()
        {
            try
            {
                teCopies.Text = "1";

                // The department ID is concatenated into the filter, so only the active type links
                // of the current user's department are returned.
                dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1" +
                    ",TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING",
                    "WFLinkWDOTDeparments a inner join wdot on wdot.id=wdotid " +
                    "inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID " +
                    "where WFDepartmentID=" + parentWindow.currentUser.department.ID + " and a.ACTIVE=1");
                // Settings are loaded once here; the type lookups further down read Value1 of
                // these rows by Name.
                dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                // Shelves come from the parent's delivery warehouse when it has one, otherwise
                // from its own warehouse; SaveParagwgi applies the same rule when choosing the
                // warehouse of the new documents.
                string WARIDForShelves = "";
                if (invoiceDetails != null)
                {
                    teNotesAnalwsi.Text = invoiceDetails.invoice.Notes;
                    teNotesParagwgi.Text = invoiceDetails.invoice.Notes;
                    if (!string.IsNullOrEmpty(invoiceDetails.invoice.DeliveryWarehouseID))
                        WARIDForShelves = invoiceDetails.invoice.DeliveryWarehouseID;
                    else
                        WARIDForShelves = invoiceDetails.invoice.WarehouseID;

                }
                else if (receiptDetails != null)
                {
                    teNotesAnalwsi.Text = receiptDetails.invoice.Notes;
                    teNotesParagwgi.Text = receiptDetails.invoice.Notes;
                    if (!string.IsNullOrEmpty(receiptDetails.invoice.DeliveryWarehouseID))
                        WARIDForShelves = receiptDetails.invoice.DeliveryWarehouseID;
                    else
                        WARIDForShelves = receiptDetails.invoice.WarehouseID;
                }


                Shelves = new ObservableCollection<Model>();
                Shelves.Clear();
                // A null result leaves Shelves empty, so no shelf is preselected on new rows and
                // each Paragwgi row needs a shelf picked by hand before saving.
                DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where " +
                    "Warid='"+ WARIDForShelves + "'");
                if (dsShelves != null)
                {
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // IDs are stored lowercased; the display text is the shelf code followed
                        // by the warehouse notes in parentheses, e.g. A1 and Main give A1(Main).
                        Shelves.Add(new Model() { ID = row["ID"].ToString().ToLower(), Description = row["Code"].ToString() +
                            "(" + row["notes"].ToString() + ")" });
                    }
                }

                selectedItems = new ObservableCollection<Item>();

                foreach (Item item in selectedItemsFromPrevious)
                {
                    if (invoiceDetails != null)
                    {
                        // For an invoice parent, serial-tracked lines are split into one row per
                        // unit so each row can carry its own serial number. Example: Quantity 5
                        // and PQuantity 2 give three rows of Quantity 1 and PQuantity 0.
                        if (item.isSNTracking)
                        {
                            float RemainedQ = item.Quantity - item.PQuantity;
                            for (int i = 0; i < RemainedQ; i++)
                            {

                                Item itemtoadd = item.Copy();
                                itemtoadd.Quantity = 1;
                                itemtoadd.PQuantity = 0;
                                selectedItems.Add(itemtoadd);
                            }
                        }
                        else
                        {

                            Item itemtoadd = item.Copy();
                            // Other invoice lines stay as one row holding only the open quantity,
                            // with PQuantity reset to 0.
                            itemtoadd.Quantity = item.Quantity - item.PQuantity;
                            itemtoadd.PQuantity = 0;
                            selectedItems.Add(itemtoadd);
                        }
                    }
                    else
                    {

                       // For a receipt parent the lines keep their quantities; when the line has
                       // no second shelf a copy is added, otherwise the carried-over instance
                       // itself.
                       if (string.IsNullOrEmpty(item.myShelf2.ID))
                       {
                            Item itemtoadd = item.Copy();
                            item.myShelf2.ID = item.myShelf.ID;
                            selectedItems.Add(itemtoadd);
                       }
                       else
                            selectedItems.Add(item);
                    }
                }


                // Makes every row start with PQuantity 0 and records the open quantity in
                // PreviousQuantity, which SaveParagwgi uses as the upper bound. Example: a receipt
                // row with Quantity 5 and PQuantity 2 becomes PreviousQuantity 3, Quantity 3,
                // PQuantity 0; invoice rows already have PQuantity 0 and only get PreviousQuantity
                // = Quantity.
                foreach (Item item in selectedItems)
                {
                    item.PreviousQuantity = item.Quantity - item.PQuantity;
                    item.Quantity = item.Quantity - item.PQuantity;
                    item.PQuantity = 0;
                }

                if (invoiceDetails != null)
                {
                    // Takes Value1 of the first settings row named WorkflowsParagwgiWDot, and on
                    // the next line of the one named WorkflowsAnalwsiWDot, storing null when no
                    // row matches or Value1 is empty.
                    ParagwgiID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsParagwgiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsParagwgiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    AnalwsiID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsAnalwsiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsAnalwsiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                }
                else
                {
                    // Receipt parents read the separate WorkflowsReceipts settings, so documents
                    // made from receipts can get types different from those made from invoices.
                    ParagwgiID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsReceiptsParagwgiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsReceiptsParagwgiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    AnalwsiID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsReceiptsAnalwsiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsReceiptsAnalwsiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                }

                // paragwgiItems starts empty; rows appear only through AddItem and newMoveClick.
                paragwgiItems = new ObservableCollection<Item>();
                gcParagwgi.ItemsSource = paragwgiItems;
                // gcAnalwsi is bound to selectedItems itself, so edits made in the grid change the
                // very rows SaveParagwgi checks.
                gcAnalwsi.ItemsSource = selectedItems;
                cbShelf.ItemsSource = Shelves;
                cbShelf.ValueMember = "ID";
                cbShelf.DisplayMember = "Description";

                cbShelf2.ItemsSource = Shelves;
                cbShelf2.ValueMember = "ID";
                cbShelf2.DisplayMember = "Description";

                cbShelfChoose.ItemsSource = Shelves;
                cbShelfChoose.ValueMember = "ID";
                cbShelfChoose.DisplayMember = "Description";

                // Strikes through every Analwsi row whose remaining quantity is zero, that is,
                // rows already consumed by a merge or a move.
                DevExpress.Xpf.Grid.FormatCondition formatCondition2 = new FormatCondition();
                formatCondition2.Expression = "[Quantity] - [PQuantity] = 0";
                formatCondition2.ApplyToRow = true;
                formatCondition2.Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format()
                {
                    TextDecorations = TextDecorations.Strikethrough
                };
                grvAnalwsi.FormatConditions.Add(formatCondition2);


            }
            catch (Exception ex)
            {
                // The error is logged under the name InvoiceTypePicker and shown; bindings after
                // the failing step are not made.
                AlnoRexWorkflows.Functions.SetError.NewError("InvoiceTypePicker", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Save handler. SaveParagwgi is async void and not awaited, so failures after its first
        /// await are caught by its own catch, not by this one.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveParagwgi();
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Validates and saves both documents. Errors collected in message block saving; lines in
        /// WarningMessage can be overridden by the user. Nothing is sent to the server unless there
        /// are no errors and the user confirms each prompt; on success the parent is refreshed and
        /// the window closes.
        /// </summary>
        private async void SaveParagwgi()
        {
            try
            {
                // The using block spans every await below, so the WaitCursor object is disposed
                // only after the save and all its dialogs have finished.
                using (new WaitCursor())
                {
                    // Re-reads the parent's open flag first; an OPENFLAG above 1 shows OPENMESSAGE
                    // and stops before anything is built. An empty flag, or 0 or 1, lets the save
                    // go on.
                    DataSet ds = await request.FillMobileCombobox("OPENFLAG,OPENMESSAGE", "WDOC where ID=" + DOCID);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // OPENFLAG is parsed with int.Parse; a non-numeric value throws into the
                        // catch at the end of this method.
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()) && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 1)
                        {
                            DXMessageBox.Show(ds.Tables[0].Rows[0][1].ToString(), "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }

                    // message gathers blocking errors, one per line; any text in it stops the save
                    // and is shown at the end.
                    string message = "";

                    if(string.IsNullOrEmpty(ParagwgiID))
                    {
                        message += "Δεν έχει δηλωθεί προκαθορισμένος τύπος Παραγωγής στις ρυθμίσεις!" + Environment.NewLine;
                    }

                    if (string.IsNullOrEmpty(AnalwsiID))
                    {
                        message += "Δεν έχει δηλωθεί προκαθορισμένος τύπος Ανάλωσης στις ρυθμίσεις!" + Environment.NewLine;
                    }

                    ObservableCollection<Item> analwsiItems = new ObservableCollection<Item>();

                    // Both new documents start from Copy() of the parent's invoice so they take
                    // its header fields; only the fields set below are changed.
                    WMSInvoice invoiceParagwgi;
                    if (invoiceDetails != null)
                    {
                        invoiceParagwgi = invoiceDetails.invoice.Copy();
                    }
                    else
                    {
                        invoiceParagwgi = receiptDetails.invoice.Copy();
                    }
                    // Links the Paragwgi document to the parent, gives it a new GUID, clears Date
                    // and Time, and sets Status "0", Source 9, the Paragwgi type from settings,
                    // the notes box and the current user's name.
                    invoiceParagwgi.FirstInvoiceID = DOCID;
                    invoiceParagwgi.ID = Guid.NewGuid().ToString();
                    invoiceParagwgi.Date = null;
                    invoiceParagwgi.Status = "0";
                    invoiceParagwgi.Source = 9;
                    invoiceParagwgi.Time = null;
                    invoiceParagwgi.Type = ParagwgiID;
                    invoiceParagwgi.Notes = teNotesParagwgi.Text;
                    invoiceParagwgi.CreatedUsername = parentWindow.currentUser.FullName;

                    WMSInvoice invoiceAnalwsi;
                    if (invoiceDetails != null)
                    {
                        invoiceAnalwsi = invoiceDetails.invoice.Copy();
                    }
                    else
                    {
                        invoiceAnalwsi = receiptDetails.invoice.Copy();
                    }
                    invoiceAnalwsi.FirstInvoiceID = DOCID;
                    invoiceAnalwsi.ID = Guid.NewGuid().ToString();
                    invoiceAnalwsi.Date = null;
                    invoiceAnalwsi.Time = null;
                    // The Analwsi document differs from the Paragwgi one by Source 10, the Analwsi
                    // type and its own notes box.
                    invoiceAnalwsi.Source = 10;
                    invoiceAnalwsi.Status = "0";
                    invoiceAnalwsi.Type = AnalwsiID;
                    invoiceAnalwsi.Notes = teNotesAnalwsi.Text;
                    // When the parent has a delivery warehouse, the Analwsi document is booked
                    // there with the delivery department; the Paragwgi document gets the same
                    // switch only once validation has passed.
                    if (!string.IsNullOrEmpty(invoiceAnalwsi.DeliveryWarehouseID))
                    {
                        invoiceAnalwsi.WarehouseID = invoiceAnalwsi.DeliveryWarehouseID;
                        invoiceAnalwsi.DepartmentID = invoiceAnalwsi.DeliveryDepartmentID;
                    }
                    // Lines points at analwsiItems while it is still empty; the rows added to that
                    // same collection later in the save become the document's lines, which the
                    // loop over invoiceAnalwsi.Lines relies on.
                    invoiceAnalwsi.Lines = analwsiItems;
                    invoiceAnalwsi.CreatedUsername = parentWindow.currentUser.FullName;
                    string WarningMessage = "";

                    // Each Analwsi row is checked against the open quantity recorded by Set.
                    // Example: PreviousQuantity 3 with Quantity 4 is an error; Quantity 3 with
                    // PQuantity 1 is only a warning, since two units were not consumed.
                    foreach (Item item in selectedItems)
                    {
                        if (item.PreviousQuantity < item.Quantity)
                            message += "Μεγαλύτερη ποσότητα από την ζητούμενη για το είδος " + item.Code + "!" + Environment.NewLine;

                        if (item.Quantity - item.PQuantity > 0)
                            WarningMessage += "Δεν αναλώσατε το είδος " + item.Code + "!" + Environment.NewLine;
                    }

                    // At least one Paragwgi row is required, and each one needs a shelf with an
                    // ID.
                    if (paragwgiItems.Count == 0)
                        message += "Παρακαλώ επιλέξτε είδη που θα παραχθούν!" + Environment.NewLine;
                    else
                    {
                        foreach (Item paragwgiItem in paragwgiItems)
                        {
                            if (paragwgiItem.myShelf == null || string.IsNullOrEmpty(paragwgiItem.myShelf.ID))
                                message += "Παρακαλώ επιλέξτε ράφι στο είδος " + paragwgiItem.Code + "!" + Environment.NewLine;

                            // Only mode "2" serial-tracked rows without a serial produce a
                            // warning; rows of the other modes are not checked for serials.
                            if (paragwgiItem.isSNTracking && string.IsNullOrEmpty(paragwgiItem.SNID) && paragwgiItem.mode=="2")
                                WarningMessage += "Δεν έχετε επιλέξει Serial Number στο είδος " + paragwgiItem.Code + "!" + Environment.NewLine;
                        }
                    }

                    // The first confirmation is shown only when there are no errors; Yes sets
                    // continuetosave, and the second prompt listing the warnings can still set it
                    // back to false.
                    bool continuetosave = false;
                    if (string.IsNullOrEmpty(message))
                    {
                        MessageBoxResult messageresult2 = DXMessageBox.Show("Έχετε τελειώσει με τις όποιες αποσυνθέσεις και συνθέσεις;" + Environment.NewLine+"Συνέχεια σε αποθήκευση;", "Αποθήκευση Παραστατικών", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (messageresult2 == MessageBoxResult.Yes)
                        {
                            continuetosave = true;
                        }


                    }

                    if(continuetosave)
                    {
                        // Warnings are asked about only after the first Yes; No here ends the save
                        // without a further message.
                        if (!string.IsNullOrEmpty(WarningMessage))
                        {
                            MessageBoxResult messageresult2 = DXMessageBox.Show(WarningMessage + Environment.NewLine + "Είστε σίγουροι; Συνέχεια σε αποθήκευση;", "Αποθήκευση Παραστατικών", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                            if (messageresult2 == MessageBoxResult.No)
                            {
                                continuetosave = false;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(message) & continuetosave)
                    {
                        // The price change below works on copies, so the grid rows keep their own
                        // prices if the save fails and is tried again.
                        ObservableCollection<Item> paragwgiLines = new ObservableCollection<Item>(paragwgiItems.Select(x => x.Copy()));
                        foreach (Item paragwgiItem in paragwgiLines)
                        {
                            // A mode "2" row was priced with the net total of the rows it
                            // consumed; dividing by its Quantity turns that into a unit price.
                            // Example: Price 30 with Quantity 3 is sent as 10, while rows with
                            // Quantity 1 keep their price.
                            if (paragwgiItem.Quantity > 1 && paragwgiItem.mode=="2")
                                paragwgiItem.Price = paragwgiItem.Price / paragwgiItem.Quantity;
                        }
                        // Only Analwsi rows with PQuantity above 0, i.e. those consumed by a merge
                        // or a move, become Analwsi lines; each is sent as a copy with
                        // PreviousQuantity 0.
                        foreach (Item item in selectedItems)
                        {
                            if (item.PQuantity > 0)
                            {
                                Item newItem = item.Copy();
                                newItem.PreviousQuantity = 0f;
                                analwsiItems.Add(newItem);
                            }
                        }

                        // Same delivery-warehouse switch as the one made for the Analwsi document.
                        if (!string.IsNullOrEmpty(invoiceParagwgi.DeliveryWarehouseID))
                        {
                            invoiceParagwgi.WarehouseID = invoiceParagwgi.DeliveryWarehouseID;
                            invoiceParagwgi.DepartmentID = invoiceParagwgi.DeliveryDepartmentID;
                        }
                        invoiceParagwgi.Lines = paragwgiLines;

                        // Each Analwsi line is booked on its second shelf, and its SystemNotes
                        // takes the Description of the Paragwgi line whose ID equals its ToWDODID.
                        // First needs such a line; if none exists it throws and the outer catch
                        // reports the error before anything is sent.
                        foreach (Item item in invoiceAnalwsi.Lines)
                        {
                            item.myShelf = item.myShelf2;
                            item.myShelf2 = null;
                            item.SystemNotes = invoiceParagwgi.Lines.Where(x => x.ID == item.ToWDODID).First().Description;
                        }

                        // Both documents go in one call together with the mode of the parent. A
                        // result above 0 counts as success and is the ID later passed to
                        // OpenAnotherInvoice; 0 or less shows a failure message and keeps the
                        // window open with its rows.
                        int result = await request.SaveParagwgiAndAnalwsi(invoiceParagwgi,invoiceAnalwsi,mode);

                        if (result > 0)
                        {
                            DXMessageBox.Show("Τα παραστατικά αποθηκεύτηκαν!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                            if (invoiceDetails != null)
                                invoiceDetails.SetWDOC();
                            else if (receiptDetails != null)
                                receiptDetails.SetWDOC();

                            // Yes passes the returned ID to the parent's OpenAnotherInvoice;
                            // either answer then closes this window.
                            MessageBoxResult messageresult = DXMessageBox.Show("Άνοιγμα παραστατικού παραγωγής;", "Άνοιγμα παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                            if (messageresult == MessageBoxResult.Yes)
                            {
                                if (invoiceDetails != null)
                                    invoiceDetails.OpenAnotherInvoice(result.ToString());
                                else if (receiptDetails != null)
                                    receiptDetails.OpenAnotherInvoice(result.ToString());

                            }

                            // Setting the flag before Close keeps the Closing handler from asking
                            // for confirmation.
                            _closedFromCode = true;
                            this.Close();
                        }
                        else
                        {
                            DXMessageBox.Show("Τα παραστατικά δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else if (!string.IsNullOrEmpty(message))
                    {
                        DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Starts a merge. Every selected Analwsi row must still have open quantity, otherwise the
        /// merge is refused naming the first full row; then the item search dialog opens with 2,
        /// the value AddItem's merge branch handles.
        /// </summary>
        private void newMergeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcAnalwsi.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμές για σύνθεση!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                foreach(Item item in gcAnalwsi.SelectedItems)
                {
                    // A row with PQuantity equal to Quantity is already fully consumed.
                    if(item.PQuantity==item.Quantity)
                    {
                        DXMessageBox.Show("Δεν επαρκεί η ποσότητα στο είδος"+item.Code+" !", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }

                SearchItems searchItem = new SearchItems(this, "", "", 2);
                searchItem.ShowDialog();
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("newItemClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Starts a split: exactly one Analwsi row may be selected, because AddItem's mode 1 branch
        /// reads only SelectedItems[0]. Unlike the merge, the open quantity of the row is not
        /// checked here; the search dialog opens with 1.
        /// </summary>
        private void newSplitClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcAnalwsi.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμή για αποσύνθεση!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                if (gcAnalwsi.SelectedItems.Count > 1)
                {
                    DXMessageBox.Show("Επιλέξτε μόνο μία γραμμή για αποσύνθεση!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                SearchItems searchItem = new SearchItems(this, "", "", 1);
                searchItem.ShowDialog();
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("newItemClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Adds rows chosen in the item search to the Paragwgi grid. Mode 1 adds rows linked to the
        /// one selected Analwsi row, mode 2 adds one row that consumes all selected Analwsi rows,
        /// and any other value adds plain rows read by column position. The catalog lookup is
        /// awaited per row; in modes 1 and 2 a lookup with no result throws on Rows[0] and is
        /// reported by the outer catch.
        /// </summary>
        public async void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            try
            {
                // Index of the first row this call adds, used at the end to focus it for serial
                // entry.
                int firstNewListIndex = paragwgiItems.Count;

                if (mode == 1)
                {
                    // One GUID is shared by all rows added in this call.
                    string ID = System.Guid.NewGuid().ToString();
                    foreach (DataRowView row in rows)
                    {
                        // Mode 1 accepts only items that are active and not deleted; the code is
                        // quote-escaped before being concatenated.
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");
                        MyShelf myShelf = new MyShelf() ;
                        // With exactly one shelf available it is preselected; otherwise the row
                        // starts with an empty shelf that must be chosen before saving.
                        if(Shelves.Count==1)
                        {
                            myShelf.ID = Shelves[0].ID;
                            myShelf.Code = Shelves[0].Description;
                        }
                        // Each new row has Quantity 1 and the catalog price and discount, points
                        // back through PickingWDODID to the selected Analwsi row and copies that
                        // row's description and serial code into SystemNotes. The source row's
                        // PQuantity is not changed, so it stays open and still counts in the
                        // save-time warning.
                        paragwgiItems.Add(new Item()
                        {

                            ID = ID,
                            myItem = new MyItem()
                            {
                                ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" :
                              dsItem.Tables[0].Rows[0]["ID"].ToString(),
                            },
                            Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 :
                             float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                            Code = string.IsNullOrEmpty(row.Row["Κωδικός"].ToString()) ? "" :
                          row.Row["Κωδικός"].ToString(),
                            Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" :
                        dsItem.Tables[0].Rows[0]["Description"].ToString(),
                            Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0f :
                               float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString()),
                            myShelf = myShelf,
                            myShelf2 = new MyShelf(),
                            DiscountA = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 :
                           float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                            Quantity = 1,
                            QuantityB = 0,
                            PQuantity = 0,
                            PQuantityB = 0,
                            PreviousQuantity = 0,
                            PreviousQuantityB = 0,
                            Company = "",
                            CompanyItem = "",
                            Active = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()) == false) ? false : true,
                            Date = DateTime.Now.ToString("yyyy-MM-dd"),
                            Time = DateTime.Now.ToString("HH:mm:ss"),
                            isLotTracking = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) == false) ? false : true,
                            PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" :
                               dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                            isSNTracking = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) == false) ? false : true,
                            ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" :
                             dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                            PickingWDODID = (gcAnalwsi.SelectedItems[0] as Item).ID,
                            SystemNotes = (gcAnalwsi.SelectedItems[0] as Item).Description + " " + (gcAnalwsi.SelectedItems[0] as Item).SNCode,
                            mode = "1"
                        });

                    }

                    gcAnalwsi.UnselectAll();
                    gcAnalwsi.RefreshData();
                }
                else if (mode == 2)
                {
                    string ID = System.Guid.NewGuid().ToString();
                    foreach (DataRowView row in rows)
                    {
                        // Unlike mode 1, this lookup does not filter on active or deleted items.
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' ");

                        MyShelf myShelf = new MyShelf();
                        if (Shelves.Count == 1)
                        {
                            myShelf.ID = Shelves[0].ID;
                            myShelf.Code = Shelves[0].Description;
                        }

                        // finalPrice is the net value of all selected Analwsi rows, and each of
                        // them is marked fully consumed and linked to this call's ID. Example:
                        // rows 2 × 10 at 10% and 1 × 5 at 0% give 18 + 5 = 23. The sum starts
                        // again from 0 for each search row.
                        float finalPrice = 0;
                        foreach(Item item in gcAnalwsi.SelectedItems)
                        {
                            finalPrice += item.Quantity * item.Price - item.Quantity * item.Price * item.Discount/100f;
                            // Linking by ToWDODID lets RemoveButton_Click release these rows and
                            // lets the save give each Analwsi line the Description of this new
                            // row.
                            item.ToWDODID = ID;
                            item.PQuantity = item.Quantity;
                        }


                        // The merged row gets Quantity 1, the summed net value as Price and no
                        // discount; its SystemNotes lists each consumed row's description and
                        // serial code, separated by commas.
                        paragwgiItems.Add(new Item()
                        {

                            ID = ID,
                            myItem = new MyItem()
                            {
                                ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" :
                              dsItem.Tables[0].Rows[0]["ID"].ToString(),
                            },
                            Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 :
                             float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                            Code = string.IsNullOrEmpty(row.Row["Κωδικός"].ToString()) ? "" :
                          row.Row["Κωδικός"].ToString(),
                            Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" :
                        dsItem.Tables[0].Rows[0]["Description"].ToString(),
                            Price = finalPrice,
                            myShelf = myShelf,
                            myShelf2 = new MyShelf(),
                            DiscountA = 0,
                            Quantity = 1,
                            QuantityB = 0,
                            PQuantity = 0,
                            PQuantityB = 0,
                            PreviousQuantity = 0,
                            PreviousQuantityB = 0,
                            Company = "",
                            CompanyItem = "",
                            Active = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()) == false) ? false : true,
                            Date = DateTime.Now.ToString("yyyy-MM-dd"),
                            Time = DateTime.Now.ToString("HH:mm:ss"),
                            isLotTracking = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) == false) ? false : true,
                            PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" :
                               dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                            isSNTracking = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) == false) ? false : true,
                            ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" :
                             dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                            SystemNotes = String.Join(", ", gcAnalwsi.SelectedItems.OfType<Item>().Select(x => x.Description + " " + x.SNCode)),
                            mode = "2"

                        });
                    }
                    // Refreshing the Analwsi grid applies the strike-through to the rows just
                    // marked consumed.
                    gcAnalwsi.UnselectAll();
                    gcAnalwsi.RefreshData();
                }
                else
                {
                    // Any other mode reads columns by position: 0 is the item code, 1 the quantity
                    // and, when the table has more than two columns, 2 an optional shelf code.
                    foreach (DataRowView row in rows)
                    {
                        DataSet dsShelf = new DataSet();
                        MyShelf myshelf = new MyShelf();
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row[0].ToString().Replace("'", "''") + "'");
                       
                        if (row.Row.Table.Columns.Count > 2)
                        {
                            if (!string.IsNullOrEmpty(row.Row[2].ToString()))
                            {
                                string shelfcode = row.Row[2].ToString();
                                // Carriage returns are removed from the shelf code before the
                                // lookup; when no shelf matches, the row keeps an empty shelf.
                                dsShelf = await request.FillMobileCombobox("ID,Code", "shelf where code='" + shelfcode.Replace("\r", "").Replace("'", "''") + "'");
                                if (dsShelf != null && dsShelf.Tables.Count > 0 && dsShelf.Tables[0].Rows.Count > 0)
                                {
                                    myshelf.ID = dsShelf.Tables[0].Rows[0][0].ToString();
                                    myshelf.Code = dsShelf.Tables[0].Rows[0][1].ToString();
                                }
                            }
                        }
                        
                        
                        // Unlike the other branches, an unknown code is reported and skipped here,
                        // so the remaining search rows are still added.
                        if (dsItem == null || dsItem.Tables[0].Rows.Count == 0)
                        {
                            DXMessageBox.Show("Προσοχή" + Environment.NewLine + "Το είδος:" + row.Row[0].ToString() + " δεν βρέθηκε.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            continue;
                        }

                        float Price = 0;

                        Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0f : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString());
                        

                        // These rows get a null ID and no mode, take their quantity from column 1
                        // and are not linked to any Analwsi row. float.Parse throws on a
                        // non-numeric quantity, which ends the loop through the outer catch while
                        // rows already added stay.
                        paragwgiItems.Add(new Item()
                        {
                            ID = null,
                            myItem = new MyItem()
                            {
                                ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" :
                            dsItem.Tables[0].Rows[0]["ID"].ToString(),
                            },
                            Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 :
                           float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                            Code = string.IsNullOrEmpty(row.Row[0].ToString()) ? "" :
                        row.Row[0].ToString(),
                            Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" :
                      dsItem.Tables[0].Rows[0]["Description"].ToString(),
                            Price = Price,
                            myShelf = myshelf,
                            myShelf2 = new MyShelf(),
                            DiscountA = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 :
                         float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                            Quantity = float.Parse(row.Row[1].ToString()),
                            QuantityB = 0,
                            PQuantity = 0,
                            PQuantityB = 0,
                            PreviousQuantity = 0,
                            PreviousQuantityB = 0,
                            Company = "",
                            CompanyItem = "",
                            Active = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()) == false) ? false : true,
                            Date = DateTime.Now.ToString("yyyy-MM-dd"),
                            Time = DateTime.Now.ToString("HH:mm:ss"),
                            isLotTracking = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) == false) ? false : true,
                            PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" :
                         dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                            isSNTracking = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) == false) ? false : true,
                            ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" :
                       dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),

                        });

                    }
                }

                // Focus handling has its own try, so a grid error here is only written to the
                // console and does not affect the rows already added.
                try
                {
                    // Focuses the first row added by this call and opens its SNCode editor, so a
                    // scanned serial lands on it. Example: with 4 rows before the call, visible
                    // index 4 is the first new row.
                    var nextRowHandle = gcParagwgi.GetRowHandleByVisibleIndex(firstNewListIndex);
                    if (nextRowHandle < gcParagwgi.VisibleRowCount)
                    {
                        grvParagwgi.FocusedRowHandle = nextRowHandle;
                        var snColumn = gcParagwgi.Columns["SNCode"];
                        if (snColumn != null)
                        {
                            grvParagwgi.FocusedColumn = snColumn;
                            gcParagwgi.Focus();
                            grvParagwgi.ShowEditor();
                        }
                    }
                    else
                    {
                        grvParagwgi.FocusedRow = null;
                        gcParagwgi.RefreshData();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }

            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("AddItem", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the serial search for the selected Analwsi row, only when the item is
        /// serial-tracked and has a catalog ID; the dialog is prefilled with the current code and
        /// searched before it is shown. It is opened with 1, while the Paragwgi side uses 2.
        /// </summary>
        private void SelectSNAnalwsiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcAnalwsi.SelectedItem as Item;
                if (item.isSNTracking && !string.IsNullOrEmpty(item.myItem.ID))
                {
                    SearchSerialNumber searchsn = new SearchSerialNumber(this, item.myItem.ID, item.Code, item.Description, 1);
                    searchsn.teCode.Text = item.SNCode;
                    searchsn.Search();
                    searchsn.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("SelectSNClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Serial picked for the selected Analwsi row: the first returned row's ID and its Κωδικός
        /// column become SNID and SNCode. No duplicate check is made here, unlike in
        /// SelectSNParagwgi.
        /// </summary>
        public void SelectSNAnalwsi(ObservableCollection<DataRowView> rows)
        {
            try
            {

                Item item = gcAnalwsi.SelectedItem as Item;
                item.SNID = rows[0]["ID"].ToString();
                item.SNCode = rows[0]["Κωδικός"].ToString();

            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("SelectSN", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            try
            {
                // The grid is refreshed in a separate try, so a display error is only written to
                // the console and does not hide a successful assignment.
                grvAnalwsi.FocusedRow = null;
                gcAnalwsi.RefreshData();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Clears the serial of the selected Analwsi row, but only when that row's ID is empty.
        /// </summary>
        private void RemoveSNAnalwsiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcAnalwsi.SelectedItem as Item;
                if (string.IsNullOrEmpty(item.ID))
                {
                    item.SNID = "";
                    item.SNCode = "";
                }

            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("RemoveLotClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            try
            {
                grvAnalwsi.FocusedRow = null;
                gcAnalwsi.RefreshData();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Opens the serial search for the focused Paragwgi row when the item is serial-tracked and
        /// has a catalog ID, prefilled with the typed code but, unlike the Analwsi side, without
        /// running the search first.
        /// </summary>
        private void SelectSNParagwgiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Works on the focused row, while the Analwsi side uses the selected one.
                Item item = gcParagwgi.GetFocusedRow() as Item;
                if (item.isSNTracking && !string.IsNullOrEmpty(item.myItem.ID))
                {
                    SearchSerialNumber searchsn = new SearchSerialNumber(this, item.myItem.ID, item.Code, item.Description, 2);
                    searchsn.teCode.Text = item.SNCode;
                    searchsn.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("SelectSNClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Assigns a serial to the focused Paragwgi row, optionally prints its label, then moves
        /// focus to the next row's SNCode editor so serials can be scanned one after another.
        /// grvParagwgi_PreviewKeyDown calls it on a single match and SelectSN calls it after
        /// auto-creation.
        /// </summary>
        public void SelectSNParagwgi(ObservableCollection<DataRowView> rows)
        {
            try
            {
                // A serial may appear on only one Paragwgi row. Any row already holding this SNID,
                // the focused one included, makes the focused row's serial be cleared and the
                // selection refused.
                if (paragwgiItems.Where(x => x.SNID == rows[0]["ID"].ToString()).Count() > 0)
                {
                    Item item0 = gcParagwgi.GetFocusedRow() as Item;
                    item0.SNID = "";
                    item0.SNCode = "";
                    DXMessageBox.Show("Το συγκεκριμένο S/N το επιλέξατε ήδη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                Item item = gcParagwgi.GetFocusedRow() as Item;
                item.SNID = rows[0]["ID"].ToString();
                item.SNCode = rows[0]["Κωδικός"].ToString();

                // Auto-print copies the form, printer, item ID, serial and copy count into locals
                // first, so the background task uses only these values and never reads the WPF
                // controls.
                if (ceAutoPrint.IsChecked == true)
                {
                    string formName = cbForm.EditValue?.ToString();
                    string printerName = cbPrinter.EditValue?.ToString();
                    string itemId = item.myItem.ID;
                    string snCode = item.SNCode;
                    int Copies = 1;
                    // Empty or non-positive input falls back to 1 copy, e.g. "" or "0" give 1 and
                    // "3" gives 3; a non-numeric entry makes int.Parse throw and the label is not
                    // printed.
                    if (string.IsNullOrEmpty(teCopies.Text) || !(int.Parse(teCopies.Text) > 0))
                    {
                        Copies = 1;
                    }
                    else
                    {
                        Copies = int.Parse(teCopies.Text);
                    }
                    // Εκκίνηση του background task μόνο αν οι παράμετροι είναι έγκυρες
                    if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                    {
                        // The print runs on the thread pool and is not awaited; its errors are
                        // reported by PrintRowBackground itself.
                        Task.Run(() => PrintRowBackground(itemId, snCode, formName, printerName,Copies));
                    }
                }

            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("SelectSN", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            try
            {
                // Moves to the next row handle when one exists. Example: with 5 visible rows and
                // row 2 focused, row 3 gets focus and its SNCode editor opens; on row 4 the grid
                // is only refreshed.
                int currentRowHandle = grvParagwgi.FocusedRowHandle;
                int nextRowHandle = currentRowHandle + 1;
                if (nextRowHandle < gcParagwgi.VisibleRowCount)
                {
                    
                    grvParagwgi.FocusedRowHandle = nextRowHandle;
                    var snColumn = gcParagwgi.Columns["SNCode"];
                    if (snColumn != null)
                    {
                        grvParagwgi.FocusedColumn = snColumn;
                        grvParagwgi.ShowEditor();
                    }
                }
                else
                {


                    gcParagwgi.RefreshData();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Clears the focused Paragwgi row's serial with no further condition, then refreshes the
        /// grid in a separate try.
        /// </summary>
        private void RemoveSNParagwgiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcParagwgi.GetFocusedRow() as Item;
                item.SNID = "";
                item.SNCode = "";

            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("RemoveLotClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            try
            {
                grvParagwgi.FocusedRow = null;
                gcParagwgi.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Key handling for the Paragwgi grid, mainly for serial scanning. e.Handled is set only
        /// before the first await, because WPF has finished routing the key by the time an await
        /// resumes.
        /// </summary>
        private async void grvParagwgi_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Item itemfocused = gcParagwgi.GetFocusedRow() as Item;
                TableView view = sender as TableView;

                // Rows without a catalog item accept keys only in the Code and Description
                // columns.
                if (itemfocused.myItem == null && view.FocusedColumn.FieldName != "Code" && view.FocusedColumn.FieldName != "Description")
                {
                   e.Handled = true;
                }

                // Once a row has a serial, every key is swallowed so the serial cannot be
                // overtyped; Return still moves to the next row's SNCode editor, as in
                // SelectSNParagwgi.
                if (!string.IsNullOrEmpty(itemfocused.SNID))
                {
                    e.Handled = true;
                    if (e.Key == Key.Return)
                    {
                        int currentRowHandle = grvParagwgi.FocusedRowHandle;
                        int nextRowHandle = currentRowHandle + 1;
                        if (nextRowHandle < gcParagwgi.VisibleRowCount)
                        {

                            grvParagwgi.FocusedRowHandle = nextRowHandle;
                            var snColumn = gcParagwgi.Columns["SNCode"];
                            if (snColumn != null)
                            {
                                grvParagwgi.FocusedColumn = snColumn;
                                grvParagwgi.ShowEditor();
                            }
                        }
                        else
                        {


                            gcParagwgi.RefreshData();
                        }
                    }
                    return;
                }

                    if (e.Key == Key.Return)
                {
                    // Return on a serial-tracked row with a catalog ID looks up this item's
                    // serials whose code contains the typed text, quote-escaped and wrapped in %
                    // wildcards; other rows ignore Return.
                    if (itemfocused.isSNTracking == true && !string.IsNullOrEmpty(itemfocused.myItem.ID))
                    {
                        DataSet ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where stoid=" + itemfocused.myItem.ID + " and sn.code like '%" + (itemfocused.SNCode ?? "").Replace("'", "''") + "%'");
                        if (ds != null)
                        {
                            // The number of matches picks the action: one is assigned directly,
                            // several open the prefilled and searched dialog, none leads to
                            // creating a serial.
                            if (ds.Tables[0].Rows.Count == 1)
                            {
                                ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                                var drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                                rows.Add(drv);
                                SelectSNParagwgi(rows);
                            }
                            else if (ds.Tables[0].Rows.Count > 1)
                            {
                                // SNCode is cleared after it has been copied into the dialog, so
                                // the row does not keep the partial text.
                                SearchSerialNumber searchsn = new SearchSerialNumber(this, itemfocused.myItem.ID, itemfocused.Code, itemfocused.Description, 2);
                                searchsn.teCode.Text = itemfocused.SNCode;
                                searchsn.Search();
                                itemfocused.SNCode = "";
                                searchsn.ShowDialog();
                            }
                            else
                            {
                                // Without auto-create, the creation dialog opens prefilled with
                                // the typed code and the item, whose code and description fields
                                // are locked.
                                if (ceAutoCreate.IsChecked == false)
                                {
                                    CreateSerialNumber create = new CreateSerialNumber(this);
                                    create.StoID = itemfocused.myItem.ID;
                                    create.teCode.Text = itemfocused.SNCode;
                                    create.teItemCode.Text = itemfocused.Code;
                                    create.teItemDescr.Text = itemfocused.Description;
                                    create.teItemCode.IsEnabled = false;
                                    create.teItemDescr.IsEnabled = false;
                                    itemfocused.SNCode = "";
                                    create.ShowDialog();
                                }
                                else
                                {
                                    // With auto-create the typed code is sent as both code and
                                    // alternative code. The reply is split on '#': status "2"
                                    // means created, and the second part is the new serial's ID
                                    // passed to SelectSN; any other status shows the second part
                                    // as the reason and clears the typed code. A reply without '#'
                                    // throws on resultsplit[1] and is reported by the catch.
                                    string result = await request.PostCreateSerialNumber(itemfocused.SNCode, itemfocused.SNCode, itemfocused.myItem.ID, "", "", "");
                                    string[] resultsplit = result.Split('#');
                                    if(resultsplit[0]=="2")
                                    {
                                        ToastNotificationManager.Show("Επιτυχία",
                                          "To Serial Number "+itemfocused.SNCode+" δημιουργήθηκε!",
                                              3500, 400, 80);
                                        SelectSN(resultsplit[1]);
                                    }
                                    else
                                    {
                                        ToastNotificationManager.Show("Αποτυχία",
                                          "To Serial Number " + itemfocused.SNCode + " δεν δημιουργήθηκε!"+Environment.NewLine+resultsplit[1],
                                              3500, 400, 80);
                                        itemfocused.SNCode = "";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When the lookup returns no DataSet, the search dialog opens instead,
                            // without a prior search.
                            SearchSerialNumber searchsn = new SearchSerialNumber(this, itemfocused.myItem.ID, itemfocused.Code, itemfocused.Description, 2);
                            searchsn.teCode.Text = itemfocused.SNCode;
                            searchsn.ShowDialog();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("grvParagwgi_PreviewKeyDown", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Loads one serial by ID, wraps its row in a DataRowView collection and hands it to
        /// SelectSNParagwgi, so the duplicate check, auto-print and focus move apply as for a
        /// serial picked in the dialog. A missing row throws on Rows[0] and is logged under
        /// SelectSN.
        /// </summary>
        public async void SelectSN(string ID)
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where SN.ID="+ID);
                ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                var drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                rows.Add(drv);
                SelectSNParagwgi(rows);
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("SelectSN", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the focused Paragwgi row after confirmation and reopens every Analwsi row linked
        /// to it: rows whose ToWDODID equals its ID lose the link and get PQuantity 0, which also
        /// drops their strike-through. Because a merge links all its consumed rows to one ID, they
        /// are released together. Errors only reach the console.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult messageresult = DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Γραμμής Παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (messageresult == MessageBoxResult.Yes)
                {
                    Item item = gcParagwgi.GetFocusedRow() as Item;
                    foreach(Item selecteditem in selectedItems)
                    {
                        if(selecteditem.ToWDODID==item.ID)
                        {
                            selecteditem.ToWDODID = "";
                            selecteditem.PQuantity = 0;
                        }
                            
                    }
                    paragwgiItems.Remove(item);
                    gcAnalwsi.RefreshData();
                    gcParagwgi.RefreshData();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Splits one unit off the focused Analwsi row when it has Quantity above 1 and some
        /// quantity open. Example: Quantity 3 becomes 2, and a Copy() with Quantity 1 is inserted
        /// right below it; only Quantity is changed on the copy.
        /// </summary>
        private void SplitButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcAnalwsi.GetFocusedRow() as Item;
                // Rows with Quantity 1, or with nothing left open, stay as they are, but both
                // grids are still refreshed.
                if (item.Quantity > 1 && (item.Quantity - item.PQuantity) > 0)
                {

                    // A row not found in the list is treated as index 0, so the copy goes to
                    // position 1.
                    int index = selectedItems.IndexOf(item);
                    if (index == -1)
                        index = 0;

                    item.Quantity = item.Quantity - 1;

                    {
                        Item newitem = item.Copy();
                        newitem.Quantity = 1;
                        selectedItems.Insert(index + 1, newitem);
                    }
                }
                gcAnalwsi.RefreshData();
                gcParagwgi.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Adds another unit for a mode "1" Paragwgi row: a copy inserted right below, with
        /// Quantity 1, no serial and a fresh shelf, preselected when only one exists; the original
        /// row is left unchanged. Rows of other modes are ignored.
        /// </summary>
        private void SplitButton_Click_Paragwgi(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcParagwgi.GetFocusedRow() as Item;
                if (item.mode=="1")
                {

                    int index = paragwgiItems.IndexOf(item);
                    if (index == -1)
                        index = 0;

                    {
                        Item newitem = item.Copy();
                        newitem.myShelf = new MyShelf();
                        if (Shelves.Count == 1)
                        {
                            newitem.myShelf.ID = Shelves[0].ID;
                            newitem.myShelf.Code = Shelves[0].Description;
                        }
                        newitem.SNCode = "";
                        newitem.SNID = "";
                        newitem.Quantity = 1;
                        paragwgiItems.Insert(index + 1, newitem);
                    }
                }
                gcAnalwsi.RefreshData();
                gcParagwgi.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Sets the shelf of every Paragwgi row to the one chosen in cbShelfChoose after
        /// confirmation; only the shelf ID is filled in, not its code. Nothing happens without a
        /// chosen shelf, and the grid is refreshed even when the user answers No.
        /// </summary>
        private void btShelfChoose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbShelfChoose.EditValue == null)
                    return;
                MessageBoxResult messageresult = DXMessageBox.Show("Αλλαγή Ραφιού σε όλες τις γραμμές παραγωγής;", "Αλλαγή Ραφιού", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (messageresult == MessageBoxResult.Yes)
                {
                    foreach (Item item in paragwgiItems)
                    {
                        // A new MyShelf is created per row, so the rows do not share one shelf
                        // object.
                        item.myShelf = new MyShelf() { ID = cbShelfChoose.EditValue.ToString() }; 
                    }
                }
                try
                {
                    grvParagwgi.FocusedRow = null;
                    gcParagwgi.RefreshData();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("btShelfChoose_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Moves the selected Analwsi rows as they are into the Paragwgi grid: same checks as a
        /// merge, then one new mode "3" row per selected row, each with its own GUID.
        /// </summary>
        private async void newMoveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcAnalwsi.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμές για μετακίνηση!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                foreach (Item item in gcAnalwsi.SelectedItems)
                {
                    // Same rule as the merge: one fully consumed selected row stops the whole move
                    // before any row is added.
                    if (item.PQuantity == item.Quantity)
                    {
                        DXMessageBox.Show("Δεν επαρκεί η ποσότητα στο είδος" + item.Code + " !", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }

                int firstNewListIndex = paragwgiItems.Count;

                foreach (Item item in gcAnalwsi.SelectedItems)
                {
                    string ID = System.Guid.NewGuid().ToString();
                    // The catalog lookup supplies ID, balance, description and flags, while price,
                    // discounts, serial and SystemNotes come from the Analwsi row itself. The
                    // lookup has no active filter, and an unknown code throws on Rows[0].
                    DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + (item.Code ?? "").Replace("'", "''") + "' ");


                    MyShelf myShelf = new MyShelf();
                    if (Shelves.Count == 1)
                    {
                        myShelf.ID = Shelves[0].ID;
                        myShelf.Code = Shelves[0].Description;
                    }

                    // The new row takes the open quantity, and the source row is then marked
                    // consumed. Example: Quantity 4 with PQuantity 1 gives a new row of 3, and the
                    // source gets PQuantity 4 and is struck through.
                    paragwgiItems.Add(new Item()
                    {
                        ID = ID,
                        myItem = new MyItem()
                        {
                            ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" :
                          dsItem.Tables[0].Rows[0]["ID"].ToString(),
                        },
                        Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 :
                         float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                        Code = item.Code,
                        Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" :
                    dsItem.Tables[0].Rows[0]["Description"].ToString(),
                        Price = item.Price,
                        myShelf = myShelf,
                        myShelf2 = new MyShelf(),
                        DiscountA = item.DiscountA,
                        Discount = item.Discount,
                        Quantity = item.Quantity - item.PQuantity,
                        QuantityB = 0,
                        PQuantity = 0,
                        PQuantityB = 0,
                        PreviousQuantity = 0,
                        PreviousQuantityB = 0,
                        Company = "",
                        CompanyItem = "",
                        SNID = item.SNID,
                        SNCode = item.SNCode,
                        Active = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()) == false) ? false : true,
                        Date = DateTime.Now.ToString("yyyy-MM-dd"),
                        Time = DateTime.Now.ToString("HH:mm:ss"),
                        isLotTracking = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) == false) ? false : true,
                        PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" :
                           dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                        isSNTracking = (string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) || bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) == false) ? false : true,
                        ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" :
                         dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                        SystemNotes = item.SystemNotes,
                        mode = "3"
                    });
                    // The link set here lets RemoveButton_Click reopen the source row and the save
                    // look up this row's Description.
                    item.ToWDODID = ID;
                    item.PQuantity = item.Quantity;
                }
                gcAnalwsi.UnselectAll();
                gcAnalwsi.RefreshData();
                // Focuses the first moved row's SNCode editor as AddItem does, with errors only
                // written to the console.
                try
                {
                    var nextRowHandle = gcParagwgi.GetRowHandleByVisibleIndex(firstNewListIndex);
                    if (nextRowHandle < gcParagwgi.VisibleRowCount)
                    {
                        grvParagwgi.FocusedRowHandle = nextRowHandle;
                        var snColumn = gcParagwgi.Columns["SNCode"];
                        if (snColumn != null)
                        {
                            grvParagwgi.FocusedColumn = snColumn;
                            gcParagwgi.Focus();
                            grvParagwgi.ShowEditor();
                        }
                    }
                    else
                    {
                        grvParagwgi.FocusedRow = null;
                        gcParagwgi.RefreshData();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("newItemClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Fills the printer combo with the installed printers and the form combo with every file
        /// name in the label folder. Any error, such as a missing folder, is only logged, with no
        /// message box, leaving the combos unfilled.
        /// </summary>
        public void PreparePrinting()
        {
            try
            {
               
                // cbPrinter lists the installed printer names; the chosen name is passed to both
                // print methods.
                cbPrinter.ItemsSource = PrinterSettings.InstalledPrinters;

                forms = new List<string>();

                // RptPath and folder are joined by plain concatenation, so a RptPath ending in a
                // backslash gives RptPath + LabelsWithSN\.
                string[] files = Directory.GetFiles(AlnoRexWorkflows.Properties.Settings.Default.RptPath + folder + @"\");
                foreach (string file in files) forms.Add(Path.GetFileName(file));

                cbForm.ItemsSource = forms;
                // The first form found is preselected, so auto-print needs only a printer to be
                // chosen.
                cbForm.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("PreparePrinting", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Prints a label for the focused Paragwgi row with the chosen form, printer and copies,
        /// with the same rules as auto-print; the row is printed with whatever SNCode it has.
        /// </summary>
        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcParagwgi.GetFocusedRow() as Item;

                if (item == null)
                {
                    DXMessageBox.Show("Επιλέξτε γραμμή παραγωγής για εκτύπωση!!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                {
                    string formName = cbForm.EditValue?.ToString();
                    string printerName = cbPrinter.EditValue?.ToString();
                    string itemId = item.myItem.ID;
                    string snCode = item.SNCode;
                    int Copies = 1;
                    // Same copies rule as auto-print: empty or not above 0 gives 1.
                    if (string.IsNullOrEmpty(teCopies.Text) || !(int.Parse(teCopies.Text) > 0))
                    {
                        Copies = 1;
                    }
                    else
                    {
                        Copies = int.Parse(teCopies.Text);
                    }
                    // Εκκίνηση του background task μόνο αν οι παράμετροι είναι έγκυρες
                    if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                    {
                        Task.Run(() => PrintRowBackground(itemId, snCode, formName, printerName, Copies));
                    }
                }
                else
                {
                    DXMessageBox.Show("Επιλέξτε φόρμα εκτύπωσης και εκτυπωτή!!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);

                }
            }
            catch(Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        // Background method για printing που δεν μπλοκάρει το UI
        private void PrintRowBackground(string itemId, string snCode, string formName,string printerName,int Copies)
        {
            // Runs on a thread-pool thread. Files not ending in .rpt are handed to the DevExpress
            // path; .rpt files are printed through Crystal Reports with the logon read from the
            // first MobileConnection row.
            try
            {
                // The .rpt test is case-sensitive, so any other spelling of the extension goes to
                // the DevExpress renderer.
                if(!formName.EndsWith(".rpt"))
                {
                    PrintDevExpressRowBackground(itemId, snCode, formName, printerName, Copies);
                    return;
                }
                DataTable dtConn = ReadXml.Connection.Tables["MobileConnection"];
                DataRow conn = dtConn.Rows[0];

                using (ReportDocument doc = new ReportDocument())
                {
                    string formPath = AlnoRexWorkflows.Properties.Settings.Default.RptPath + folder + @"\" + formName;

                    // The ReportDocument is disposed at the end of the using block, after
                    // PrintToPrinter has returned.
                    doc.Load(formPath);
                    // UserID and Password are trimmed before the logon is set.
                    doc.SetDatabaseLogon(conn["UserID"].ToString().Trim(), conn["Password"].ToString().Trim());

                    // Η σειρά είναι σημαντική: Item ID είναι πρώτη παράμετρος, S/N δεύτερη
                    doc.SetParameterValue(0, itemId);
                    doc.SetParameterValue(1, snCode);

                    // Εκτύπωση στο background
                    doc.PrintOptions.PrinterName = printerName;
                    // Prints collated copies; start and end page 0 print all pages.
                    doc.PrintToPrinter(Copies, true, 0, 0);
                }
            }
            catch (Exception ex)
            {
                // Εμφάνιση error στο main thread
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Logging and the message box go through the dispatcher, because WPF windows
                    // can only be shown from the UI thread.
                    AlnoRexWorkflows.Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
        }

        /// <summary>
        /// Loads a DevExpress layout file, sets parameter 0 to the item ID and parameter 1 to the
        /// serial code, renders it through RestRequests.RenderReport and prints the result. It is
        /// async void, so PrintRowBackground returns as soon as the first await here is reached.
        /// </summary>
        private async void PrintDevExpressRowBackground(string itemId, string snCode, string formName, string printerName, int Copies)
        {
            try
            {
                string formpath = AlnoRexWorkflows.Properties.Settings.Default.RptPath + folder + @"\"+ formName;
                XtraReport report = new XtraReport();
                report.LoadLayout(formpath);
                report.Parameters[0].Value = itemId;
                report.Parameters[1].Value = snCode;

                // Only the report returned by RenderReport is printed, not the one loaded from the
                // file.
                XtraReport resultReport = await request.RenderReport(report);
                // The print status dialog is turned off, and the StartPrint handler sets the copy
                // count on the print document, cast to short.
                resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                resultReport.PrinterName = printerName;
                resultReport.PrintingSystem.StartPrint += (s, e) => { e.PrintDocument.PrinterSettings.Copies = (short)Copies; };
                resultReport.Print("");
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AlnoRexWorkflows.Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
        }
        /// <summary>
        /// Handler that replaces a DevExpress data connection with SQL Server authentication built
        /// from ServerName, DatabaseName, UserID and Password.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType.SqlServer);
        }

        /// <summary>
        /// Asks for confirmation when the user closes the window; No cancels the close.
        /// </summary>
        private void ParagwgiKaiAnalwsiWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // _closedFromCode is set only by SaveParagwgi after a successful save, so only that
            // close skips the question.
            if (!_closedFromCode)
            {
                MessageBoxResult messageresult = DXMessageBox.Show("Θέλετε σίγουρα να κλείσετε το παράθυρο;", "Κλείσιμο", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if(messageresult == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
