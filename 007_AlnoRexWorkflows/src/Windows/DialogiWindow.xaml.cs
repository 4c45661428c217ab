/*
 * Turns the remaining quantities of a received document into two new linked documents: an Analwsi
 * document built from the passed-in rows, and a Paragwgi document built from rows the user adds.
 * Set loads settings, shelves and the two document type IDs, then binds selectedItems to gcAnalwsi
 * and paragwgiItems to gcParagwgi. newMoveClick, AddItem and the CSV import fill paragwgiItems;
 * newMoveClick links each new row back to its source through ToWDODID and PQuantity, and
 * RemoveButton_Click undoes that link. Serial numbers are chosen through search or create dialogs,
 * or typed and resolved with Enter, and can start label printing on a background task.
 * SaveParagwgi validates both lists, sends both documents in one SaveDialogiAndAnalwsi call, and
 * closes the window with _closedFromCode set so the closing prompt is skipped.
 */
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;
using AlnoRexWorkflows.Entities;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Properties;
using AlnoRexWMS.Settings;
using AlnoRexWorkflows.Views;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using AlnoRexWorkflows.Functions;
using DevExpress.Mvvm;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for DialogiWindow.xaml
    /// </summary>
    public partial class DialogiWindow : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Set to true by SaveParagwgi just before it calls Close, so the Closing handler lets the
        /// window close without asking for confirmation.
        /// </summary>
        bool _closedFromCode = false;
        /// <summary>
        /// ID of the source document. It is written into FirstInvoiceID of both new documents in
        /// SaveParagwgi.
        /// </summary>
        string DOCID;
        RestRequests request;
        /// <summary>
        /// Filled in Set with the active document types linked to the current user's department,
        /// each with its debit/credit columns and tracking flags.
        /// </summary>
        DataSet dsInvoiceTypes;
        /// <summary>
        /// Rows of Name, Value1 and Notes read in Set; the two document type IDs and the CSV
        /// separator are looked up here by Name.
        /// </summary>
        DataSet dsSettings;
        ReceiptDetails receiptDetails;
        /// <summary>
        /// One shelf list for the delivery or main warehouse, shared as the item source of cbShelf,
        /// cbShelf2 and cbShelfChoose. When it holds exactly one entry, new Paragwgi rows get that
        /// shelf automatically.
        /// </summary>
        public ObservableCollection<Model> Shelves { get; set; }
        public ObservableCollection<Model> Departments;
        MainWindow parentWindow;
        /// <summary>
        /// Document type for the Paragwgi document, read from the WorkflowsDialogiParagwgiWDot
        /// setting. If it is empty, SaveParagwgi refuses to save.
        /// </summary>
        string ParagwgiID;
        /// <summary>
        /// Document type for the Analwsi document, read from the WorkflowsDialogiAnalwsiWDot
        /// setting, with the same empty check in SaveParagwgi.
        /// </summary>
        string AnalwsiID;
        /// <summary>
        /// Separator used by the CSV import; only its first character is used. It stays ";" unless
        /// the WMSCSVSplitChar setting holds a non-empty value.
        /// </summary>
        public string WMSCSVSplitChar { get; set; } = null;

        /// <summary>
        /// Rows shown in gcAnalwsi, which become the Analwsi lines on save. Their PQuantity and
        /// ToWDODID track how much has been moved into Paragwgi rows.
        /// </summary>
        ObservableCollection<Item> selectedItems;
        /// <summary>
        /// Copies of the caller's rows that still have quantity left, taken in the constructor so
        /// edits here do not change the caller's rows.
        /// </summary>
        ObservableCollection<Item> selectedItemsFromPrevious;
        /// <summary>
        /// Rows shown in gcParagwgi. This same collection is assigned as the Lines of the Paragwgi
        /// document on save.
        /// </summary>
        ObservableCollection<Item> paragwgiItems;

        /// <summary>
        /// File names found in the label folder, offered in cbForm. The extension decides which
        /// report engine prints them.
        /// </summary>
        List<string> forms;
        string ServerName;
        string DatabaseName;
        string UserID;
        string Password;
        /// <summary>
        /// Subfolder under the RptPath setting that holds the label layouts used by the printing
        /// methods.
        /// </summary>
        string folder = "LabelsWithSN";

        /// <summary>
        /// The caller's rows are filtered and copied before any control exists. The window then
        /// registers its Closing confirmation, loads data in Set and fills the printing combos in
        /// PreparePrinting.
        /// </summary>
        public DialogiWindow(MainWindow parentWindow, ReceiptDetails receiptDetails, string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            // Keeps only rows with quantity left: Quantity 5 with PQuantity 2 is kept as a copy,
            // while Quantity 5 with PQuantity 5 is dropped.
            this.selectedItemsFromPrevious = new ObservableCollection<Item>(selectedItems.Where(x => x.Quantity - x.PQuantity > 0).Select(i => i.Copy()));
            this.parentWindow =parentWindow;
            this.receiptDetails = receiptDetails;
            request = new RestRequests();
            this.Departments = new ObservableCollection<Model>();

            // Must run before Set and PreparePrinting, because both assign to controls declared in
            // the XAML.
            InitializeComponent();
            this.Closing += ParagwgiKaiAnalwsiWindow_Closing;
            // Set is async void, so the constructor returns after its first await. The grids get
            // their item sources only when Set reaches its end, and any failure is reported inside
            // Set.
            Set();
            PreparePrinting();
        }





        /// <summary>
        /// Loads everything the window needs through FillMobileCombobox and prepares the rows. Each
        /// row's quantity is reset to what remains, ParagwgiID, AnalwsiID and the CSV separator are
        /// read from the settings, the grids and shelf combos are bound, and a strikethrough rule
        /// is added for fully moved rows. An exception at any step is logged and shown, and the
        /// steps after it are skipped.
        /// </summary>
        public async void Set()
        {
            try
            {
                teCopies.Text = "1";
                // Default separator, so an import works even before the settings have been read or
                // when they lack WMSCSVSplitChar.
                WMSCSVSplitChar = ";";
                // The department ID is passed through SqlLiteral, which quotes it and doubles any
                // embedded single quotes before it is concatenated into the filter.
                dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING", "WFLinkWDOTDeparments a inner join wdot on wdot.id=wdotid inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID where WFDepartmentID=" + SqlLiteral(parentWindow.currentUser.department.ID) + " and a.ACTIVE=1");
                dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");
                // Both notes boxes start with the source document's notes; each box is later saved
                // into its own document.
                teNotesAnalwsi.Text = receiptDetails.invoice.Notes;
                teNotesParagwgi.Text = receiptDetails.invoice.Notes;
                Shelves = new ObservableCollection<Model>();
                Shelves.Clear();
                // Shelves come from the delivery warehouse when one is set, otherwise from the
                // document's own warehouse.
                string WARIDForShelves = !string.IsNullOrEmpty(receiptDetails.invoice.DeliveryWarehouseID) ? receiptDetails.invoice.DeliveryWarehouseID : receiptDetails.invoice.WarehouseID;
                DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where Warid=" + SqlLiteral(WARIDForShelves));

                // When the query returns null, Shelves stays empty, no shelf is preselected on new
                // rows, and the shelf combos have nothing to offer.
                if (dsShelves != null)
                {
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // IDs are lower-cased, and the text shows code and warehouse notes
                        // together: code A01 with notes Main becomes "A01(Main)".
                        Shelves.Add(new Model
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")"
                        });
                    }
                }



                // selectedItems holds the same objects as selectedItemsFromPrevious, so the
                // changes below and the later grid edits affect both collections.
                selectedItems = new ObservableCollection<Item>();
                foreach (Item item in selectedItemsFromPrevious)
                {
                    selectedItems.Add(item);
                }
                // Each row restarts from its remaining quantity. Quantity 5 with PQuantity 2
                // becomes PreviousQuantity 3, Quantity 3 and PQuantity 0, and PreviousQuantity is
                // later the upper bound SaveParagwgi checks.
                foreach (Item item in selectedItems)
                {
                    item.PreviousQuantity = item.Quantity - item.PQuantity;
                    item.Quantity = item.Quantity - item.PQuantity;
                    item.PQuantity = 0;
                    // Only for WMS type code "10" is the current shelf copied into myShelf2.
                    // SaveParagwgi moves myShelf2 back into myShelf on the Analwsi lines, so for
                    // this type they keep the shelf they arrived with.
                    if (receiptDetails != null && receiptDetails.WMSTypeCode != null && receiptDetails.WMSTypeCode == "10")
                    {
                        item.myShelf2 = item.myShelf;
                    }
                }

                // FirstOrDefault gives null when no setting row has this Name, and SaveParagwgi
                // turns that into a blocking message.
                ParagwgiID = dsSettings.Tables[0].AsEnumerable()
                    .Where(r => r.Field<string>("Name") == "WorkflowsDialogiParagwgiWDot")
                    .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                AnalwsiID = dsSettings.Tables[0].AsEnumerable()
                    .Where(r => r.Field<string>("Name") == "WorkflowsDialogiAnalwsiWDot")
                    .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // The same lookup runs twice; when the setting is missing or empty the separator
                // falls back to ";".
                WMSCSVSplitChar = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                    .Where(r => r.Field<string>("Name") == "WMSCSVSplitChar")
                    .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? ";" : dsSettings.Tables[0].AsEnumerable()
                    .Where(r => r.Field<string>("Name") == "WMSCSVSplitChar")
                    .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // A new empty collection, so the Paragwgi grid always starts empty when the window
                // opens.
                paragwgiItems = new ObservableCollection<Item>();
                gcParagwgi.ItemsSource = paragwgiItems;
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


                // Rows whose Quantity minus PQuantity is 0 are struck through. newMoveClick sets
                // PQuantity equal to Quantity, so fully moved rows show this way until
                // RemoveButton_Click sets PQuantity back to 0.
                FormatCondition gec = new FormatCondition()
                {
                    Expression = "[Quantity] - [PQuantity] = 0",
                    ApplyToRow = true,
                    Format = new DevExpress.Xpf.Core.ConditionalFormatting.Format() { TextDecorations = TextDecorations.Strikethrough },
                };
                grvAnalwsi.FormatConditions.Add(gec);




            }
            catch (Exception ex)
            {
                SetError.NewError("InvoiceTypePicker", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Save button handler. SaveParagwgi is async void, so an exception thrown inside it is
        /// never passed back to this catch; SaveParagwgi logs and shows its own errors.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveParagwgi();
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }





        /// <summary>
        /// Builds and saves both documents. A mismatch between the quantity totals only asks for
        /// confirmation, while missing type settings, over-quantities, an empty Paragwgi list and
        /// missing shelves are collected into one message and block the save. On success the user
        /// may open the new document, and the window closes without the closing prompt.
        /// </summary>
        private async void SaveParagwgi()
        {
            try
            {
                // The wait cursor stays for the whole method, including the awaited save call and
                // the message boxes inside the using block.
                using (new WaitCursor())
                {
                    string message = "";
                    string warningmessage = "";
                    // message collects blocking errors; if it is still empty after all checks, the
                    // save goes ahead.
                    if (string.IsNullOrEmpty(ParagwgiID))
                    {
                        message += "Δεν έχει δηλωθεί προκαθορισμένος τύπος Παραγωγής στις ρυθμίσεις!" + Environment.NewLine;
                    }
                    if (string.IsNullOrEmpty(AnalwsiID))
                    {
                        message += "Δεν έχει δηλωθεί προκαθορισμένος τύπος Ανάλωσης στις ρυθμίσεις!" + Environment.NewLine;
                    }

                    // Compares plain totals over all rows. Analwsi rows totalling 5 against
                    // Paragwgi rows totalling 4 raise the Yes/No prompt, and No ends the method
                    // before any other check runs.
                    double totalAnalwsiQuantity = (double)selectedItems.Sum(x => x.Quantity);
                    double totalParagwgiQuantity = (double)paragwgiItems.Sum(x => x.Quantity);

                    if (totalAnalwsiQuantity != totalParagwgiQuantity)
                    {
                        warningmessage += "Η συνολική ποσότητα της ανάλωσης δεν είναι ίση με την συνολική ποσότητα της παραγωγής!" + Environment.NewLine;
                        MessageBoxResult messageresult = DXMessageBox.Show(warningmessage + Environment.NewLine + "Είστε σίγουροι; Συνέχεια σε αποθήκευση;", "Αποθήκευση Παραστατικών", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (messageresult == MessageBoxResult.No)
                        {
                            return;
                        }
                    }
                    // Empty at this point, but already assigned as invoiceAnalwsi.Lines below, so
                    // the rows added once validation passes end up in that document.
                    ObservableCollection<Item> analwsiItems = new ObservableCollection<Item>();

                    // Each new document starts as a Copy of the source document header, then gets
                    // a fresh GUID, a link back to DOCID, cleared date and time, status "0" and
                    // its own Source value (9 here, 10 for Analwsi).
                    WMSInvoice invoiceParagwgi = receiptDetails.invoice.Copy();
                    invoiceParagwgi.FirstInvoiceID = DOCID;
                    invoiceParagwgi.ID = Guid.NewGuid().ToString();
                    invoiceParagwgi.Date = null;
                    invoiceParagwgi.Status = "0";
                    invoiceParagwgi.Source = 9;
                    invoiceParagwgi.Time = null;
                    invoiceParagwgi.Type = ParagwgiID;
                    invoiceParagwgi.Notes = teNotesParagwgi.Text;
                    invoiceParagwgi.CreatedUsername = parentWindow.currentUser.FullName;

                    // The Analwsi header follows the same pattern as the Paragwgi header, with the
                    // AnalwsiID type and the Analwsi notes box.
                    WMSInvoice invoiceAnalwsi = receiptDetails.invoice.Copy();
                    invoiceAnalwsi.FirstInvoiceID = DOCID;
                    invoiceAnalwsi.ID = Guid.NewGuid().ToString();
                    invoiceAnalwsi.Date = null;
                    invoiceAnalwsi.Time = null;
                    invoiceAnalwsi.Source = 10;
                    invoiceAnalwsi.Status = "0";
                    invoiceAnalwsi.Type = AnalwsiID;
                    invoiceAnalwsi.Notes = teNotesAnalwsi.Text;
                    // For every type except "10", consumption is booked to the delivery warehouse
                    // and department when one is set. Production follows the same rule below.
                    if (receiptDetails.WMSTypeCode != "10")
                    {
                        invoiceAnalwsi.WarehouseID = !string.IsNullOrEmpty(invoiceAnalwsi.DeliveryWarehouseID) ? invoiceAnalwsi.DeliveryWarehouseID : invoiceAnalwsi.WarehouseID;
                        invoiceAnalwsi.DepartmentID = !string.IsNullOrEmpty(invoiceAnalwsi.DeliveryDepartmentID) ? invoiceAnalwsi.DeliveryDepartmentID : invoiceAnalwsi.DepartmentID;
                    }
                    invoiceAnalwsi.Lines = analwsiItems;
                    invoiceAnalwsi.CreatedUsername = parentWindow.currentUser.FullName;


                    // PreviousQuantity is the remaining quantity set in Set: a row that started
                    // with 3 and was edited up to 4 is reported here by its code.
                    foreach (Item item in selectedItems)
                    {
                        if (item.PreviousQuantity < item.Quantity) message += "Μεγαλύτερη ποσότητα από την ζητούμενη για το είδος " + item.Code + "!" + Environment.NewLine;
                    }

                    // Shelf checks apply only to Paragwgi rows; a null shelf or an empty shelf ID
                    // both block the save.
                    if (paragwgiItems.Count == 0) message += "Παρακαλώ επιλέξτε είδη που θα παραχθούν!" + Environment.NewLine;
                    else
                    {
                        foreach (Item paragwgiItem in paragwgiItems)
                        {
                            if (paragwgiItem.myShelf == null || string.IsNullOrEmpty(paragwgiItem.myShelf.ID)) message += "Παρακαλώ επιλέξτε ράφι στο είδος " + paragwgiItem.Code + "!" + Environment.NewLine;
                        }
                    }

                    // From here on every validation has passed, and the method either saves or
                    // shows the server failure.
                    if (string.IsNullOrEmpty(message))
                    {
                        foreach (Item item in selectedItems)
                        {

                            // Lines are built from Copy() of each Analwsi row, with
                            // PreviousQuantity set to 0, so the shelf swap below works on these
                            // objects and not on the grid rows themselves.
                            Item newItem = item.Copy();
                            newItem.PreviousQuantity = 0;
                            analwsiItems.Add(newItem);
                        }
                        // The Paragwgi header gets the same delivery warehouse and department rule
                        // as the Analwsi header, and only after validation has passed.
                        if (receiptDetails.WMSTypeCode != "10")
                        {
                            invoiceParagwgi.WarehouseID = !string.IsNullOrEmpty(invoiceParagwgi.DeliveryWarehouseID) ? invoiceParagwgi.DeliveryWarehouseID : invoiceParagwgi.WarehouseID;
                            invoiceParagwgi.DepartmentID = !string.IsNullOrEmpty(invoiceParagwgi.DeliveryDepartmentID) ? invoiceParagwgi.DeliveryDepartmentID : invoiceParagwgi.DepartmentID;
                        }
                        // The live grid collection is sent as-is, with whatever shelves, serials
                        // and quantities the user entered.
                        invoiceParagwgi.Lines = paragwgiItems;
                        // Each Analwsi line takes myShelf2 as its shelf, and myShelf2 is then
                        // cleared. For type "10" that is the original shelf copied in Set.
                        foreach (Item item in invoiceAnalwsi.Lines)
                        {
                            item.myShelf = item.myShelf2;
                            item.myShelf2 = null;
                        }
                        // One call saves both documents. A positive result counts as success and
                        // is passed on as the document to open; zero or less leaves the window
                        // open with an error.
                        int result = await request.SaveDialogiAndAnalwsi(invoiceParagwgi, invoiceAnalwsi);
                        if (result > 0)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Τα παραστατικά αποθηκεύτηκαν!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            // SetWDOC on the shared ReceiptDetails runs before the optional
                            // OpenAnotherInvoice and before this window closes.
                            receiptDetails.SetWDOC();
                            MessageBoxResult messageresult = DXMessageBox.Show("Άνοιγμα παραστατικού παραγωγής;", "Άνοιγμα παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                            if (messageresult == MessageBoxResult.Yes)
                            {                               
                                receiptDetails.OpenAnotherInvoice(result.ToString());
                            }
                            // Must be set before Close, otherwise ParagwgiKaiAnalwsiWindow_Closing
                            // would ask for confirmation again.
                            _closedFromCode = true;
                            this.Close();
                        }
                        else
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Τα παραστατικά δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }


        #region ΧΕΙΡΙΣΜΟΣ ΑΝΑΛΩΣΗΣ


        /// <summary>
        /// Moves the selected Analwsi rows into Paragwgi rows. Each new row has the remaining
        /// quantity and the item data looked up by code, the source row is linked to it through
        /// ToWDODID, and PQuantity is set equal to Quantity so the row counts as fully moved. Focus
        /// then goes to the SN column of the first new row.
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
                // All selected rows are checked before anything is added, so one fully moved row
                // cancels the whole move.
                foreach (Item item in gcAnalwsi.SelectedItems)
                {
                    if (item.PQuantity == item.Quantity)
                    {
                        DXMessageBox.Show("Δεν επαρκεί η ποσότητα στο είδος" + item.Code + " !", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                }
                // The count before the additions is the visible index of the first new row, used
                // below to put focus on it.
                int firstNewListIndex = paragwgiItems.Count;
                foreach (Item item in gcAnalwsi.SelectedItems)
                {
                    string ID = Guid.NewGuid().ToString();

                    // The code is quoted with doubled single quotes. If no item matches, Rows[0]
                    // below throws, the outer catch reports it, and rows added in earlier passes
                    // stay in the grid.
                    DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + item.Code?.Replace("'", "''") + "' ");
                    MyShelf myShelf = new MyShelf();
                    // A shelf is preselected only when the warehouse has exactly one; otherwise
                    // the user must pick one, because SaveParagwgi rejects rows without a shelf
                    // ID.
                    if (Shelves.Count == 1)
                    {
                        myShelf.ID = Shelves[0].ID;
                        myShelf.Code = Shelves[0].Description;
                    }
                    // Each numeric column falls back to 0 and each text column to "" when empty.
                    // Boolean columns are true only when non-empty and parsed as true, and
                    // Quantity is the source row's remaining amount.
                    paragwgiItems.Add(new Item()
                    {
                        ID = ID,

                        myItem = new MyItem()
                        {
                            ID = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString()
                        },
                        Balance = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                        Code = item.Code,
                        Description = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                        Price = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString()),
                        myShelf =  myShelf,
                        myShelf2 =  new MyShelf(),
                        DiscountA = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                        Quantity = item.Quantity-item.PQuantity,
                        
                        QuantityB = 0,
                        PQuantity = 0,
                        PQuantityB = 0,
                        PreviousQuantity  = 0,
                        PreviousQuantityB = 0,
                        Company = "",
                        CompanyItem = "",
                        Active = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()),
                        Date = DateTime.Now.ToString("yyyy-MM-dd"),
                        Time = DateTime.Now.ToString("HH:mm:ss"),
                        isLotTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()),
                        PPEHID = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                        isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                        ItemNature = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                        SystemNotes = string.Join(", ", gcAnalwsi.SelectedItems.OfType<Item>().Select(x => x.Description + " " + x.SNCode)),

                    });


                    // Links the source row to the new row's ID; RemoveButton_Click follows this
                    // link to undo the move.
                    item.ToWDODID = ID;
                    // Marks the source row as fully moved, which both triggers the strikethrough
                    // rule and makes a second move of the same row fail the check above.
                    item.PQuantity = item.Quantity;


                }
                gcAnalwsi.UnselectAll();
                gcAnalwsi.RefreshData();
                try
                {
                    // The handle for the first new row is compared with VisibleRowCount; when it
                    // is inside the grid, focus goes to SNCode with its editor open so a serial
                    // can be scanned at once. Errors here are only written to the console.
                    int nextRowHandle = gcParagwgi.GetRowHandleByVisibleIndex(firstNewListIndex);
                    if (nextRowHandle < gcParagwgi.VisibleRowCount)
                    {
                        grvParagwgi.FocusedRowHandle = nextRowHandle;
                        GridColumn snColumn = gcParagwgi.Columns["SNCode"];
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
                SetError.NewError("newItemClick", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }

        /// <summary>
        /// Opens the item search dialog. The row data it returns reaches this window through the
        /// public AddItem method.
        /// </summary>
        private void newSearchClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SearchItems searchItems = new SearchItems(this, "", "", 1);
                searchItems.ShowDialog();

            }
            catch (Exception ex)
            {
                SetError.NewError("newItemClick", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }

        /// <summary>
        /// Adds Paragwgi rows from externally supplied rows. Modes 1 and 2 read the code from a
        /// Κωδικός column and start each row with quantity 1, and mode 2 also requires the item to
        /// be active and not deleted. Any other mode reads code and quantity from columns 0 and 1
        /// and skips unknown codes with a warning. New rows are then focused like in newMoveClick.
        /// </summary>
        public async void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {

            try
            {
                // Index of the first row added in this call, used for focusing after the branch
                // that runs.
                int firstNewListIndex = paragwgiItems.Count;
                // mode is stored on each row as "1" or "2"; SplitButton_Click_Paragwgi only splits
                // rows marked "1", which includes rows from the CSV branch.
                if (mode == 1)
                {
                    foreach (DataRowView row in rows)
                    {
                        string ID = Guid.NewGuid().ToString();
                        // As in newMoveClick, a code with no match makes Rows[0] throw. The catch
                        // then ends the whole call, leaving rows added so far in place.
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' ");
                        MyShelf myShelf = new MyShelf();
                        if (Shelves.Count == 1)
                        {
                            myShelf.ID = Shelves[0].ID;
                            myShelf.Code = Shelves[0].Description;
                        }
                        paragwgiItems.Add(new Item()
                        {
                            ID = ID,

                            myItem = new MyItem()
                            {
                                ID = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString()
                            },
                            Balance = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                            Code = string.IsNullOrEmpty(row.Row["Κωδικός"].ToString()) ? "" : row.Row["Κωδικός"].ToString(),
                            Description = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                            Price = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString()),
                            myShelf = myShelf,
                            myShelf2 = new MyShelf(),
                            DiscountA = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                            Quantity = 1,
                            QuantityB = 0,
                            PQuantity = 0,
                            PQuantityB = 0,
                            PreviousQuantity = 0,
                            PreviousQuantityB = 0,
                            Company = "",
                            CompanyItem = "",
                            Active = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()),
                            Date = DateTime.Now.ToString("yyyy-MM-dd"),
                            Time = DateTime.Now.ToString("HH:mm:ss"),
                            isLotTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()),
                            PPEHID = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                            isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                            ItemNature = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                            mode = "1",

                        });
                    }
                    gcAnalwsi.UnselectAll();
                    gcAnalwsi.RefreshData();
                }
                else if (mode == 2)
                {
                    foreach (DataRowView row in rows)
                    {
                        string ID = Guid.NewGuid().ToString();
                        // Differs from mode 1 only by the Active=1 and deleted=0 filter and by
                        // tagging rows with mode "2".
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");
                        MyShelf myShelf = new MyShelf();
                        if (Shelves.Count == 1)
                        {
                            myShelf.ID = Shelves[0].ID;
                            myShelf.Code = Shelves[0].Description;
                        }
                        paragwgiItems.Add(new Item()
                        {
                            ID = ID,

                            myItem = new MyItem()
                            {
                                ID = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString()
                            },
                            Balance = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                            Code = string.IsNullOrEmpty(row.Row["Κωδικός"].ToString()) ? "" : row.Row["Κωδικός"].ToString(),
                            Description = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                            Price = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString()),
                            myShelf = myShelf,
                            myShelf2 = new MyShelf(),
                            DiscountA = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                            Quantity = 1,
                            QuantityB = 0,
                            PQuantity = 0,
                            PQuantityB = 0,
                            PreviousQuantity = 0,
                            PreviousQuantityB = 0,
                            Company = "",
                            CompanyItem = "",
                            Active = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()),
                            Date = DateTime.Now.ToString("yyyy-MM-dd"),
                            Time = DateTime.Now.ToString("HH:mm:ss"),
                            isLotTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()),
                            PPEHID = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                            isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                            ItemNature = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                            mode = "2",

                        });
                    }
                    gcAnalwsi.UnselectAll();
                    gcAnalwsi.RefreshData();
                }
                else
                {
                    // Branch used by the CSV import, whose rows carry the code at position 0 and
                    // the quantity at position 1.
                    foreach (DataRowView row in rows)
                    {
                        bool found = false;
                        string ID = Guid.NewGuid().ToString();
                        MyShelf myShelf = new MyShelf();
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row[0].ToString().Replace("'", "''") + "'");
                        if (Shelves.Count == 1)
                        {
                            myShelf.ID = Shelves[0].ID;
                            myShelf.Code = Shelves[0].Description;
                        }

                        // A null result or a missing code only shows a warning for that code, and
                        // the loop goes on with the next row.
                        if (dsItem == null || dsItem.Tables[0].Rows.Count == 0)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Προσοχή" + Environment.NewLine + "Το είδος:" + row.Row[0].ToString() + " δεν βρέθηκε.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        else
                        {
                            if (!found)
                            {
                                float Price = 0;
                                Price = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString());

                                // Quantity comes from column 1 through float.Parse with the
                                // current culture, so a value that does not parse ends the whole
                                // import in the catch.
                                paragwgiItems.Add(new Item()
                                {
                                    ID = ID,

                                    myItem = new MyItem()
                                    {
                                        ID = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString()
                                    },
                                    Balance = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                                    Code = string.IsNullOrEmpty(row.Row[0].ToString()) ? "" : row.Row[0].ToString(),
                                    Description = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                                    Price = Price,
                                    myShelf = myShelf,
                                    myShelf2 = new MyShelf(),
                                    DiscountA = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                                    Quantity = float.Parse(row.Row[1].ToString()),
                                    QuantityB = 0,
                                    PQuantity = 0,
                                    PQuantityB = 0,
                                    PreviousQuantity = 0,
                                    PreviousQuantityB = 0,
                                    Company = "",
                                    CompanyItem = "",
                                    Active = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Active"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["Active"].ToString()),
                                    Date = DateTime.Now.ToString("yyyy-MM-dd"),
                                    Time = DateTime.Now.ToString("HH:mm:ss"),
                                    isLotTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isLotTracking"].ToString()),
                                    PPEHID = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                                    isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                                    ItemNature = String.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                                    mode = "1",

                                });
                            }
                        }
                    }
                }
                // The same focus step as in newMoveClick; it runs for all three modes.
                try
                {
                    int nextRowHandle = gcParagwgi.GetRowHandleByVisibleIndex(firstNewListIndex);
                    if (nextRowHandle < gcParagwgi.VisibleRowCount)
                    {
                        grvParagwgi.FocusedRowHandle = nextRowHandle;
                        GridColumn snColumn = gcParagwgi.Columns["SNCode"];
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
                SetError.NewError("AddItem", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion


        #region ANALWSI SN

        /// <summary>
        /// Opens the serial search for the selected Analwsi row in mode 1, with the row's current
        /// SNCode filled in and searched before the dialog shows. Nothing happens for rows without
        /// SN tracking or without an item ID.
        /// </summary>
        private void SelectSNAnalwsiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item focusrow = gcAnalwsi.SelectedItem as Item;
                if (focusrow.isSNTracking && !String.IsNullOrEmpty(focusrow.myItem.ID))
                {
                    SearchSerialNumber searchSerialNumber = new SearchSerialNumber(this, focusrow.myItem.ID, focusrow.Code, focusrow.Description, 1);
                    searchSerialNumber.teCode.Text = focusrow.SNCode;
                    searchSerialNumber.Search();
                    searchSerialNumber.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSNClick", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }
        /// <summary>
        /// Applies the first of the given rows, its ID and Κωδικός columns, as the serial of the
        /// selected Analwsi row. Only rows[0] is used, and an empty collection or no selected row
        /// ends in the catch. Focus is then cleared and the grid refreshed.
        /// </summary>
        public void SelectSNAnalwsi(ObservableCollection<System.Data.DataRowView> rows)
        {
            try
            {
                Item focusrow = gcAnalwsi.SelectedItem as Item;                
                focusrow.SNID = rows[0]["ID"].ToString();
                focusrow.SNCode = rows[0]["Κωδικός"].ToString();

            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", ex.ToString() ?? "", ex.Message);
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
        /// Clears the serial fields of the selected Analwsi row, then clears focus and refreshes
        /// the grid.
        /// </summary>
        private void RemoveSNAnalwsiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item focusrow = gcAnalwsi.SelectedItem as Item;         
                if (String.IsNullOrEmpty(focusrow.ID))
                {
                    focusrow.SNID = "";
                    focusrow.SNCode = "";
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RemoveLotClick", ex.ToString() ?? "", ex.Message);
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

        #endregion

        #region PARAGWGI SN 
        /// <summary>
        /// Opens the serial search for the focused Paragwgi row in mode 2 with the row's SNCode
        /// filled in. Unlike the Analwsi version, Search is not run before the dialog shows.
        /// </summary>
        private void SelectSNParagwgiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item focusrow = gcParagwgi.GetFocusedRow() as Item;
                if (focusrow.isSNTracking && !String.IsNullOrEmpty(focusrow.myItem.ID))
                {
                    SearchSerialNumber searchSerialNumber = new SearchSerialNumber(this, focusrow.myItem.ID, focusrow.Code, focusrow.Description, 2);
                    searchSerialNumber.teCode.Text = focusrow.SNCode;
                    searchSerialNumber.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSNClick", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
        /// <summary>
        /// Sets the serial of the focused Paragwgi row from rows[0]. A serial already used on any
        /// Paragwgi row is refused, and the focused row's serial is cleared instead. When
        /// auto-print is checked, a label prints in the background, and focus moves to the next
        /// row's SN cell so serials can be entered one after another.
        /// </summary>
        public void SelectSNParagwgi(ObservableCollection<System.Data.DataRowView> rows)
        {
            try
            {
                // The check covers every Paragwgi row, including the focused one, so choosing
                // again the serial the focused row already has also clears it.
                if (paragwgiItems.Where(x => x.SNID == rows[0]["ID"].ToString()).Count() > 0)
                {
                    Item focusrow1 = gcParagwgi.GetFocusedRow() as Item;
                    focusrow1.SNID = "";
                    focusrow1.SNCode = "";
                    DXMessageBox.Show("Το συγκεκριμένο S/N το επιλέξατε ήδη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                Item focusrow = gcParagwgi.GetFocusedRow() as Item;
                focusrow.SNID = rows[0]["ID"].ToString();
                focusrow.SNCode = rows[0]["Κωδικός"].ToString();

                // Printer, form and copies are read here on the UI thread and passed as plain
                // values, because the background task cannot read WPF controls.
                if (ceAutoPrint.IsChecked == true)
                {
                    string formName = cbForm.EditValue?.ToString();
                    string printerName = cbPrinter.EditValue?.ToString();
                    string itemId = focusrow.myItem.ID;
                    string snCode = focusrow.SNCode; 
                    int Copies = 1;
                    // An empty box or a value of 0 or less gives one copy. Text that is not a
                    // number makes int.Parse throw, and the catch skips printing and moving to the
                    // next row.
                    if (string.IsNullOrEmpty(teCopies.Text) || int.Parse(teCopies.Text) <= 0) { Copies = 1; }
                    else { Copies = (int.Parse(teCopies.Text)); }
                    if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                    {
                        // Fire-and-forget: the result is discarded, and PrintRowBackground reports
                        // its own errors through the dispatcher.
                        _ = Task.Run(() => PrintRowBackground(itemId, snCode, formName, printerName, Copies));
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

            try
            {
              // Treats the focused handle plus one as the next row. With 3 visible rows, focus on
              // handle 1 moves to handle 2 and opens the SN editor, while focus on handle 2 only
              // refreshes the grid.
              int currentRowHandle = grvParagwgi.FocusedRowHandle;
              int nextRowHandle = currentRowHandle + 1;
              if (nextRowHandle < gcParagwgi.VisibleRowCount)
              {
                  grvParagwgi.FocusedRowHandle = nextRowHandle;
                  GridColumn snColumn = gcParagwgi.Columns["SNCode"];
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
        /// Clears the serial of the focused Paragwgi row whatever its other fields hold, then
        /// clears focus and refreshes.
        /// </summary>
        private void RemoveSNParagwgiClick(object sender, RoutedEventArgs e)
        {

            try
            {
                Item focusrow = gcParagwgi.GetFocusedRow() as Item;
                
                focusrow.SNID = "";
                focusrow.SNCode = "";
            }
            catch (Exception ex)
            {
                SetError.NewError("RemoveLotClick", ex.ToString() ?? "", ex.Message);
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
        /// Key handling for the Paragwgi grid. Rows without item data accept keys only in the Code
        /// and Description columns. Rows that already have a serial ignore all keys, with Enter
        /// moving to the next row. On other SN-tracked rows, Enter looks up the typed SNCode and
        /// selects the match, opens a search, or creates the serial.
        /// </summary>
        private async void grvParagwgi_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                Item item = gcParagwgi.GetFocusedRow() as Item;
                TableView view = (TableView)sender;
                // e.Handled set here does not stop the method, so the checks below still run for
                // the same key.
                if (item.myItem == null)
                {
                    if (view.FocusedColumn.FieldName != "Code" && view.FocusedColumn.FieldName != "Description") e.Handled = true;
                }
                // Once SNID is set, typing is swallowed for every column; RemoveSNParagwgiClick is
                // the way to clear the serial first.
                if (!string.IsNullOrEmpty(item.SNID))
                {
                    e.Handled = true;
                    if (e.Key == System.Windows.Input.Key.Return)
                    {
                        int currentRowHandle = grvParagwgi.FocusedRowHandle;
                        int nextRowHandle = currentRowHandle + 1;
                        if (nextRowHandle < gcParagwgi.VisibleRowCount)
                        {
                            grvParagwgi.FocusedRowHandle = nextRowHandle;
                            GridColumn snColumn = gcParagwgi.Columns["SNCode"];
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
                // Enter is not marked handled on this path, so the grid also processes the key
                // after the lookup has started.
                if (e.Key == System.Windows.Input.Key.Return)
                {
                    if (item.isSNTracking && !String.IsNullOrEmpty(item.myItem.ID))
                    {
                        // Matches serials of this item whose code contains the typed text, with
                        // single quotes doubled. Typing "12" matches "A12" and "120", and that
                        // would lead to the search dialog below.
                        DataSet ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where stoid=" + SqlLiteral(item.myItem.ID) + " and sn.code like '%" + (item.SNCode ?? "").Replace("'", "''") + "%'");
                        if (ds != null)
                        {
                            // Exactly one match is applied directly through SelectSNParagwgi,
                            // which also runs the duplicate check and auto-print.
                            if (ds.Tables[0].Rows.Count == 1)
                            {

                                ObservableCollection<System.Data.DataRowView> rows = new ObservableCollection<System.Data.DataRowView>();
                                System.Data.DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                                rows.Add(drv);
                                SelectSNParagwgi(rows);
                            }
                         
                            else if (ds.Tables[0].Rows.Count > 1)
                            {
                                // Several matches open the search dialog filtered by the typed
                                // text. SNCode is cleared before the dialog shows, so the row
                                // keeps no partial text.
                                SearchSerialNumber searchSN = new SearchSerialNumber(this, item.myItem.ID, item.Code, item.Description, 2);
                                searchSN.teCode.Text = item.SNCode;
                                searchSN.Search();
                                item.SNCode = "";
                                searchSN.ShowDialog();
                            }
                            else
                            {
                                // With auto-create off, the typed code is handed to the
                                // CreateSerialNumber dialog with the item fields locked; with it
                                // on, the serial is created directly using the typed text as both
                                // code and alternate code.
                                if (ceAutoCreate.IsChecked != true)
                                {
                                    CreateSerialNumber createSN = new CreateSerialNumber(this);
                                    createSN.StoID = item.myItem.ID;
                                    createSN.teCode.Text = item.SNCode;
                                    createSN.teItemCode.Text = item.Code;
                                    createSN.teItemDescr.Text = item.Description;
                                    createSN.teItemCode.IsEnabled = false;
                                    createSN.teItemDescr.IsEnabled = false;
                                    item.SNCode = "";
                                    createSN.ShowDialog();
                                }
                                else
                                {
                                    string result = await request.PostCreateSerialNumber(item.SNCode, item.SNCode, item.myItem.ID, "", "", "");
                                    // The reply is split on '#': a first field of "2" is the
                                    // success branch and the second field is the new serial's ID,
                                    // so "2#X" calls SelectSN("X"). On any other first field the
                                    // second field is shown in the failure toast, and a reply
                                    // without '#' makes resultsplit[1] throw into the catch.
                                    string[] resultsplit = result.Split('#');
                                    if (resultsplit[0] == "2")
                                    {
                                        ToastNotificationManager.Show("Επιτυχία", "To Serial Number " + item.SNCode + " δημιουργήθηκε!", 3500, 400, 80);
                                        SelectSN(resultsplit[1]);
                                    }
                                    else
                                    {
                                        ToastNotificationManager.Show("Αποτυχία", "To Serial Number " + item.SNCode + " δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], 3500, 400, 80);
                                        item.SNCode = "";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A null result from the lookup falls back to the search dialog,
                            // without running the search first.
                            SearchSerialNumber searchSN = new SearchSerialNumber(this, item.myItem.ID, item.Code, item.Description, 2);
                            searchSN.teCode.Text = item.SNCode;
                            searchSN.ShowDialog();
                        }

                    }
                }




            }
            catch (Exception ex)
            {
                SetError.NewError("grvParagwgi_PreviewKeyDown", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Loads one serial by ID and applies it through SelectSNParagwgi, so created serials go
        /// through the same duplicate check, auto-print and focus move. If no row comes back,
        /// Rows[0] throws and the catch reports it.
        /// </summary>
        public async void SelectSN(string ID)
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where SN.ID=" + SqlLiteral(ID));
                ObservableCollection<System.Data.DataRowView> rows = new ObservableCollection<System.Data.DataRowView>();
                System.Data.DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                rows.Add(drv);
                SelectSNParagwgi(rows);
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region ΨΕΛΙΔΑ ΑΝΑΛΩΣΗΣ ΚΑΙ ΠΑΡΑΓΩΓΗΣ

        /// <summary>
        /// After a Yes, removes the focused Paragwgi row and undoes its link. Every Analwsi row
        /// whose ToWDODID points to it gets PQuantity 0 back, which removes the strikethrough and
        /// allows it to be moved again.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult messageresult = DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Γραμμής Παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (messageresult == MessageBoxResult.Yes)
                {
                    Item item = gcParagwgi.GetFocusedRow() as Item;
                    // Rows added from search or CSV have no source rows, so for them this loop
                    // changes nothing.
                    foreach (Item item2 in selectedItems)
                    {
                        if (item2.ToWDODID == item.ID)
                        {
                            item2.ToWDODID = "";
                            item2.PQuantity = 0;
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
        /// Splits one unit off the focused Analwsi row. Quantity 3 becomes 2, and a copy with
        /// Quantity 1 is inserted right after it, so the total compared in SaveParagwgi stays the
        /// same. Rows with Quantity 1 or nothing left are not split.
        /// </summary>
        private void SplitButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcAnalwsi.GetFocusedRow() as Item;
                if (item.Quantity > 1 && item.Quantity - item.PQuantity > 0)
                {
                    var index = selectedItems.IndexOf(item);
                    if (index == -1)
                        index = 0;
                    // The copy is taken after the decrement, so it carries the reduced row's other
                    // fields, such as PreviousQuantity and PQuantity.
                    item.Quantity = item.Quantity - 1;
                    Item newItem = item.Copy();
                    newItem.Quantity = 1;
                    selectedItems.Insert(index + 1, newItem);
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
        /// Applies the shelf chosen in cbShelfChoose to every Paragwgi row after a Yes. Only the ID
        /// is set, which is what SaveParagwgi checks. The grid is refreshed whether or not the user
        /// agreed.
        /// </summary>
        private void btShelfChoose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbShelfChoose.EditValue == null) return;
                MessageBoxResult messageresult = DXMessageBox.Show("Αλλαγή Ραφιού σε όλες τις γραμμές παραγωγής;", "Αλλαγή Ραφιού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (messageresult == MessageBoxResult.Yes)
                {
                    foreach (Item row in paragwgiItems)
                    {
                       // Each row gets its own new MyShelf object, so later edits to one row's
                       // shelf do not affect the others.
                       row.myShelf = new MyShelf() { ID = cbShelfChoose.EditValue.ToString() };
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
                SetError.NewError("btShelfChoose_Click", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Adds one more unit line after the focused Paragwgi row, for rows tagged mode "1" only.
        /// The copy gets Quantity 1, no serial and a fresh shelf, preselected only when there is a
        /// single shelf. The original row keeps its quantity, so the Paragwgi total grows by 1.
        /// </summary>
        private void SplitButton_Click_Paragwgi(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcParagwgi.GetFocusedRow() as Item;
                if (item.mode == "1")
                {
               
                    var index = paragwgiItems.IndexOf(item);
                    if (index == -1)
                        index = 0;
                    Item newItem = item.Copy();
                    newItem.myShelf = new MyShelf();
                    if (Shelves.Count == 1)
                    {
                        newItem.myShelf.ID = Shelves[0].ID;
                        newItem.myShelf.Code = Shelves[0].Description;
                    }
                    newItem.Quantity = 1;
                    newItem.SNID = "";
                    newItem.SNCode = "";
                    paragwgiItems.Insert(index + 1, newItem);


                }
                gcAnalwsi.RefreshData();
                gcParagwgi.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        #endregion
        #region IMPORT CSVSN

        /// <summary>
        /// Imports Paragwgi rows from a CSV file and passes them to AddItem in mode 3. The first
        /// line gives the column names and each later line becomes a row whose fields are split on
        /// the first character of WMSCSVSplitChar. A file with header "Code;Qty" and line "A1;2"
        /// adds item A1 with quantity 2.
        /// </summary>
        private void BtImportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "CSV files (*.csv)|*.csv";
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                if (openFileDialog.ShowDialog() == true)
                {

                    DataTable dt = new DataTable();
                    string fileContents;
                    string filepath = openFileDialog.FileName;
                    // Encoding.Default reads the file with the system's default code page;
                    // ReadToEnd consumes everything, so the while loop body runs once.
                    using (StreamReader reader = new StreamReader(filepath, Encoding.Default))
                        while (!reader.EndOfStream)
                        {

                            fileContents = reader.ReadToEnd().ToString();
                            string[] rows = fileContents.Split('\n');
                            // The last element after splitting on '\n' is skipped when it is
                            // empty, as it is after a trailing newline.
                            for (int i = 0; i < rows.Count(); i++)
                            {
                                if (i == rows.Count() - 1 && string.IsNullOrWhiteSpace(rows[i])) continue;
                                // With CRLF line endings the last field of each line keeps its
                                // '\r'. float.Parse accepts trailing white space, so a quantity in
                                // the last column still parses.
                                string[] colums = rows[i].Split(WMSCSVSplitChar[0]);
                                if (i == 0)
                                {
                                    for (int j = 0; j < colums.Count(); j++)
                                    {
                                        dt.Columns.Add(colums[j]);
                                    }

                                }
                                else
                                {
                                    DataRow dr = dt.NewRow();
                                    for (int k = 0; k < colums.Count(); k++)
                                    {
                                        // Fields are stored by position; a line with more fields
                                        // than the header throws, and the catch stops the whole
                                        // import before AddItem runs.
                                        dr[k] = colums[k].ToString();
                                    }
                                    dt.Rows.Add(dr);
                                }
                            }
                        }
                    // Each DataRowView is taken from DefaultView at the row's index, matching the
                    // DataRowView collections that the search dialogs pass to AddItem.
                    ObservableCollection<DataRowView> rows2 = new ObservableCollection<DataRowView>();

                    foreach (DataRow row in dt.Rows)
                    {
                        rows2.Add(dt.DefaultView[dt.Rows.IndexOf(row)]);
                    }

                    AddItem(rows2, 3);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("Import Csv Click", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }


            
        }
        #endregion

        #region SN PRINTING
        /// <summary>
        /// Fills the printer combo with the installed printers and the form combo with the file
        /// names in the label folder, selecting the first form. A missing folder is only logged,
        /// with no message to the user.
        /// </summary>
        public void PreparePrinting()
        {
            try
            {
                cbPrinter.ItemsSource = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
                forms = new List<string>();
                string[] files = Directory.GetFiles(AlnoRexWorkflows.Properties.Settings.Default.RptPath+ folder + "\\");
                foreach (var i in files) forms.Add(System.IO.Path.GetFileName(i));
                cbForm.ItemsSource = forms;
                cbForm.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                SetError.NewError("PreparePrinting", ex.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Prints a label for the focused Paragwgi row with its item ID and SNCode. Values are read
        /// on the UI thread, with the same copy rule as auto-print, before printing moves to a
        /// background task.
        /// </summary>
        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcParagwgi.GetFocusedRow() as Item;
                if (item == null)
                {
                    DXMessageBox.Show("Επιλέξτε γραμμή παραγωγής για εκτύπωση!!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                {
                    string formName = cbForm.EditValue.ToString();
                    string printerName = cbPrinter.EditValue.ToString();
                    string itemId = item.myItem.ID;
                    string snCode = item.SNCode;
                    int Copies = 1;
                    if (string.IsNullOrEmpty(teCopies.Text) || int.Parse(teCopies.Text) <= 0) { Copies = 1; }
                    else { Copies = (int.Parse(teCopies.Text)); }
                    _ = Task.Run(() => PrintRowBackground(itemId, snCode, formName, printerName, Copies));
                }
                else
                {
                    DXMessageBox.Show("Επιλέξτε φόρμα εκτύπωσης και εκτυπωτή!!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex.ToString() ?? "", ex.Message);

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Forms ending in ".rpt" print through Crystal Reports with
        /// database logon from the first MobileConnection row; any other file goes to
        /// PrintDevExpressRowBackground. Both pass item ID and serial code as parameters 0 and 1.
        /// </summary>
        private void PrintRowBackground(string itemId, string snCode, string formName, string printerName, int Copies)
        {
            try
            {
                // The check is case-sensitive, so a file named "LABEL.RPT" goes to the DevExpress
                // path.
                if (!formName.EndsWith(".rpt"))
                {
                    PrintDevExpressRowBackground(itemId, snCode, formName, printerName, Copies);
                    return;
                }

                // Logon values come from the first row of the MobileConnection table; an empty
                // table makes Rows[0] throw, and the error is reported through the dispatcher.
                DataTable appSettings = ReadXml.Connection.Tables["MobileConnection"];
                DataRow settings = appSettings.Rows[0];

                using (ReportDocument reportDocument = new ReportDocument())
                {
                    string path = Properties.Settings.Default.RptPath+ folder + "\\" + formName;
                    reportDocument.Load(path);
                    reportDocument.SetDatabaseLogon(settings["UserID"].ToString().Trim(), settings["Password"].ToString().Trim());

                    // Parameters are set by position, so every layout in the folder must declare
                    // the item ID first and the serial code second.
                    reportDocument.SetParameterValue(0, itemId);
                    reportDocument.SetParameterValue(1, snCode);



                    reportDocument.PrintOptions.PrinterName = printerName;

                    // Prints Copies collated copies; a start and end page of 0 print every page.
                    reportDocument.PrintToPrinter(Copies, true, 0, 0);
                }
            }
            catch (Exception ex)
            {
                // Error reporting is marshalled to the UI thread with Dispatcher.Invoke, because
                // message boxes cannot be shown from the background thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    SetError.NewError("PrintError", ex.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
        }


        /// <summary>
        /// Loads a DevExpress layout, sets its first two parameters to item ID and serial code, has
        /// request.RenderReport produce the report, and prints it to the chosen printer without a
        /// status dialog. It is async void, so its own catch is the only place its errors are
        /// handled.
        /// </summary>
        private async void PrintDevExpressRowBackground(string itemId, string snCode, string formName, string printerName, int Copies)
        {
            try
            {
                string formPath = AlnoRexWorkflows.Properties.Settings.Default.RptPath + folder + "\\" + formName;

                XtraReport report = new XtraReport();
                report.LoadLayout(formPath);
                report.Parameters[0].Value = itemId;
                report.Parameters[1].Value = snCode;
                XtraReport resultReport = await request.RenderReport(report);
                resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                resultReport.PrinterName = printerName;
                // The copy count is applied in the StartPrint handler on the PrintDocument's
                // printer settings, cast to short.
                resultReport.PrintingSystem.StartPrint += new PrintDocumentEventHandler((s, e) => e.PrintDocument.PrinterSettings.Copies = (short)Copies);
                resultReport.Print("");
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    SetError.NewError("PrintError", ex.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
        }

        /// <summary>
        /// Handler for DevExpress ConfigureDataConnection that supplies SQL Server connection
        /// parameters from the ServerName, DatabaseName, UserID and Password fields, using SQL
        /// Server authentication.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new MsSqlConnectionParameters(
                ServerName,
                DatabaseName,
                UserID,
                Password,

                MsSqlAuthorizationType.SqlServer);
        }
        #endregion
        /// <summary>
        /// Makes a quoted SQL string literal for concatenated filters: AB'C becomes 'AB''C'. Null
        /// becomes '' because Convert.ToString returns an empty string for null.
        /// </summary>
        private static string SqlLiteral(object value)
        {
            return "'" + (Convert.ToString(value) ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Closing handler added in the constructor. Unless SaveParagwgi has set _closedFromCode,
        /// the user is asked to confirm, and No cancels the close.
        /// </summary>
        private void ParagwgiKaiAnalwsiWindow_Closing(object sender, CancelEventArgs e)
        {
            if (!_closedFromCode)
            {
                MessageBoxResult result = DXMessageBox.Show("Θέλετε σίγουρα να κλείσετε το παράθυρο;", "Κλείσιμο", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.No)
                {
                    e.Cancel = true; // Prevent window from closing
                }
            }
        }
    }
}
