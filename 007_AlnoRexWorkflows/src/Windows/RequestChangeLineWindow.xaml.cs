/*
 * Builds two linked documents from one source document: a "change" document for the lines that
 * still have quantity left, and an "order" document for the replacement items the user adds. The
 * constructor snapshots those lines, and the async Set then loads settings, departments, document
 * types and shelves from the server and binds them to the grids and combo boxes. Replacement rows
 * reach the order grid through AddItem, which has three modes, and RemoveButton_Click can undo the
 * links that mode 2 creates. Save checks the user's choices, builds both WMSInvoice objects as
 * copies of the source invoice, and sends them together through SaveReplaceLines.
 */
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWorkflows.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using static System.Net.Mime.MediaTypeNames;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for RequestChangeLineWindow.xaml
    /// </summary>
    public partial class RequestChangeLineWindow : ThemedWindow
    {
        /// <summary>
        /// ID of the source document; Save writes it into FirstInvoiceID on both new documents.
        /// </summary>
        string DOCID;
        RestRequests request;
        DataSet dsInvoiceTypes, dsSettings;
        /// <summary>
        /// WDOT IDs read from the settings table in Set; each is null when its setting is missing
        /// or empty.
        /// </summary>
        string EntoliMetakinisisID,KatastrofiID;
        InvoiceDetails invoiceDetails;
        /// <summary>
        /// Shelves of the delivery warehouse, or of the warehouse when there is none; both shelf
        /// combos share this one list.
        /// </summary>
        public ObservableCollection<Model> Shelves { get; set; }
        /// <summary>
        /// Active departments: Number1 holds the department's WARID and Bool1 its ISFINALDEST flag.
        /// Save reads Number1 to set a warehouse from the chosen department.
        /// </summary>
        public ObservableCollection<Model> Departments = new ObservableCollection<Model>();
        /// <summary>
        /// Owner window; its currentUser supplies the department used to filter document types and
        /// the name written as CreatedUsername.
        /// </summary>
        MainWindow parentWindow;
        /// <summary>
        /// Lines of the change document, bound to gcChange; built in Set with only the remaining
        /// quantity on each line.
        /// </summary>
        ObservableCollection<Item> selectedItems;
        /// <summary>
        /// Snapshot, taken in the constructor, of the incoming lines that still have quantity left
        /// (Quantity - PQuantity &gt; 0).
        /// </summary>
        ObservableCollection<Item> selectedItemsFromPrevious;
        /// <summary>
        /// Replacement lines of the order document, bound to gcOrder and filled by AddItem.
        /// </summary>
        ObservableCollection<Item> paragwgiItems;
        /// <summary>
        /// Set is started here but not awaited, so the constructor returns before any data is
        /// loaded. selectedItems and paragwgiItems exist only once Set has reached the point where
        /// it creates them.
        /// </summary>
        public RequestChangeLineWindow(MainWindow parentWindow, InvoiceDetails invoiceDetails,string DOCID,ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            // Lines that are fully processed are left out. For example, Quantity 5 with PQuantity
            // 5 is dropped, while Quantity 5 with PQuantity 2 is kept.
            this.selectedItemsFromPrevious = new ObservableCollection<Item>(selectedItems.Where(x => x.Quantity-x.PQuantity>0).Select(i => i.Copy()));
            this.parentWindow=parentWindow;
            this.invoiceDetails=invoiceDetails;
            request = new RestRequests();
            InitializeComponent();
            Set(); 
        }
        /// <summary>
        /// Runs as async void, so callers cannot await it. Any exception, including a failed server
        /// call or a bad value, is logged and shown here, and the remaining bindings are skipped.
        /// </summary>
        public async void Set()
        {
            try
            {
                dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");
                // bool.Parse on ISFINALDEST accepts only "True" or "False" text. Any other value,
                // such as an empty DBNull, throws and ends Set through the catch.
                DataSet dsDp = await request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID", "WFDepartment where active=1 order by Description");
                foreach (DataRow row in dsDp.Tables[0].Rows)
                {
                    Departments.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString(), Bool1 = bool.Parse(row["ISFINALDEST"].ToString()), Number1 = row["WARID"].ToString() });
                }
                // Looks up the WorkflowsEntoliMetakinisisWDot setting by Name and takes Value1.
                // The lookup runs twice, and an empty result is normalised to null.
                EntoliMetakinisisID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                KatastrofiID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsKatastrofiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsKatastrofiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // With neither setting present, the type list comes from the WDOT links of the
                // current user's department. With one or both present, it comes from those IDs.
                if (string.IsNullOrEmpty(EntoliMetakinisisID) && string.IsNullOrEmpty(KatastrofiID))
                {
                    dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING", "WFLinkWDOTDeparments a inner join wdot on wdot.id=wdotid inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID where WFDepartmentID=" + parentWindow.currentUser.department.ID +" and a.ACTIVE=1");
                }
                else
                {
                    string IDs = "";
                    // Builds the content of the SQL IN list. With values "A" and "B" the result is
                    // "A,B"; with only one setting, only that value is used.
                    if (string.IsNullOrEmpty(KatastrofiID)) IDs = EntoliMetakinisisID; else if (string.IsNullOrEmpty(EntoliMetakinisisID)) IDs = KatastrofiID; else IDs = EntoliMetakinisisID + "," + KatastrofiID;
                   // Besides the configured IDs, this query also returns every WDOT whose WMS type
                   // code is '07' and that has IsCancelType=1.
                   dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING", "WDOT inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on WMSDotType.ID=WDOT.WMSTYPE where Wdot.ID in (" + IDs +") or (WMSDotType.CODE='07' and IsCancelType=1)");
                }
                // Both notes boxes start with the source notes. Save copies each box into its own
                // document, so the user can edit them separately.
                teNotesChange.Text = invoiceDetails.invoice.Notes;
                teNotesOrder.Text = invoiceDetails.invoice.Notes;
                Shelves = new ObservableCollection<Model>();
                Shelves.Clear();
                // The same warehouse choice as in Save: the delivery warehouse when set, otherwise
                // the warehouse.
                string WARIDForShelves = !string.IsNullOrEmpty(invoiceDetails.invoice.DeliveryWarehouseID) ? invoiceDetails.invoice.DeliveryWarehouseID : invoiceDetails.invoice.WarehouseID;
                DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where Warid='" + WARIDForShelves + "'");
                if (dsShelves != null)
                {
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // The ID is stored in lower case. The description combines shelf code and
                        // warehouse notes; code "A1" with notes "Main" shows as "A1(Main)".
                        Shelves.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")" });
                    }
                }
                selectedItems = new ObservableCollection<Item>();
                foreach(Item item in selectedItemsFromPrevious)
                {
                    // Resets each line so that Quantity is what is left to change. For example,
                    // Quantity 5 and PQuantity 2 become Quantity 3, PreviousQuantity 2, PQuantity
                    // 0. Save later adds these back together.
                    Item itemtoadd = item.Copy();
                    itemtoadd.Quantity=itemtoadd.Quantity-itemtoadd.PQuantity;
                    itemtoadd.PreviousQuantity= itemtoadd.PQuantity;
                    itemtoadd.PQuantity=0;
                    selectedItems.Add(itemtoadd);
                }

                paragwgiItems = new ObservableCollection<Item>();
                // Both grids are bound to observable collections, so adding or removing rows in
                // code shows up without rebinding.
                gcOrder.ItemsSource = paragwgiItems;
                gcChange.ItemsSource = selectedItems;
                cbShelf.ItemsSource = Shelves;
                cbShelf.ValueMember = "ID";
                cbShelf.DisplayMember = "Description";
                cbShelf2.ItemsSource = Shelves;
                cbShelf2.ValueMember = "ID";
                cbShelf2.DisplayMember = "Description";

                // Both type combos share one DataView of the same table; ValueMember ID becomes
                // the Type of the matching document in Save.
                cbType.ItemsSource = dsInvoiceTypes.Tables[0].AsDataView();
                cbType.DisplayMember = "DESCRIPTION";
                cbType.ValueMember = "ID";
                cbType2.ItemsSource = dsInvoiceTypes.Tables[0].AsDataView();
                cbType2.DisplayMember = "DESCRIPTION";
                cbType2.ValueMember = "ID";
                cbDep.ItemsSource = Departments;
                cbDep.DisplayMember = "Description";
                cbDep.ValueMember = "ID";
                cbDep2.ItemsSource = Departments;
                cbDep2.DisplayMember = "Description";
                cbDep2.ValueMember = "ID";
                // When goods go to a different delivery warehouse, the myShelf2 column is the one
                // edited. Save copies myShelf2 into myShelf under the same condition, so the two
                // places must stay in step.
                if (!string.IsNullOrEmpty(invoiceDetails.invoice.DeliveryWarehouseID) && invoiceDetails.invoice.DeliveryWarehouseID != invoiceDetails.invoice.WarehouseID)
                {
                    gcChange.Columns["myShelf.ID"].Visible = false;
                    gcChange.Columns["myShelf2.ID"].Visible = true;
                }
                else
                {
                    gcChange.Columns["myShelf.ID"].Visible = true;
                    gcChange.Columns["myShelf2.ID"].Visible = false;
                }
                
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the tag "InvoiceTypePicker" and shows the
                // message to the user.
                Functions.SetError.NewError("InvoiceTypePicker", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Save is async void and is not awaited. This catch only sees exceptions thrown before
        /// Save's first await; Save's own catch handles the rest.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void Save()
        {
            try
            {
                // The wait cursor is disposed when Save ends, including after the awaited save
                // call and on early returns.
                using var wait = new WaitCursor();
                string message = "";

                // All missing choices are gathered into one message rather than stopping at the
                // first.
                if (cbType.EditValue == null)
                {
                    message += "Επιλέξτε τι θα γίνει με τα είδη προς αλλαγή!" + Environment.NewLine;
                }
                if (cbType2.EditValue == null)
                {
                    message += "Επιλέξτε τι εντολή θα γίνει για τα είδη που θα έρθουν!" + Environment.NewLine;
                }
                // The target department is required only while gbDep is visible, which
                // cbType_SelectedIndexChanged decides from the chosen type.
                if (cbDep.EditValue == null&&gbDep.Visibility==Visibility.Visible)
                {
                    message += "Επιλέξτε σε ποιο τμήμα θα πάνε τα είδη προς αλλαγή!" + Environment.NewLine;
                }
                if (cbDep2.EditValue == null)
                {
                    message += "Επιλέξτε από ποιο τμήμα θα έρθουν τα είδη!" + Environment.NewLine;
                }
   
                if (!string.IsNullOrEmpty(message))
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Compares total quantities, not line by line. Change lines summing to 3 against
                // order lines summing to 2 ask for confirmation, and "No" cancels the save.
                if (selectedItems.Sum(x=>x.Quantity)!= paragwgiItems.Sum(x => x.Quantity))
                {
                    MessageBoxResult result = DXMessageBox.Show("Οι ποσότητες δεν ταιριάζουν.Συνέχεια παρόλαυτα;", "ΠΡΟΣΟΧΗ", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    if (result == MessageBoxResult.No)
                    {
                        return;
                    }
                }

                // The change document starts as a copy of the source invoice, with a new ID, a
                // link back to DOCID, and Date and Time cleared.
                WMSInvoice invoiceChange = invoiceDetails.invoice.Copy();
                invoiceChange.FirstInvoiceID = DOCID;
                invoiceChange.ID = Guid.NewGuid().ToString();
                invoiceChange.Date = null;
                invoiceChange.Time = null;
                invoiceChange.Type = cbType.EditValue.ToString();
                invoiceChange.Notes = teNotesChange.Text;
                // These run before the cbDep block below because it overwrites
                // DeliveryWarehouseID. With source warehouse W1, delivery W2, and a chosen
                // department whose WARID is W3, the change document gets warehouse W2 and delivery
                // W3.
                invoiceChange.WarehouseID = !string.IsNullOrEmpty(invoiceChange.DeliveryWarehouseID) ? invoiceChange.DeliveryWarehouseID : invoiceChange.WarehouseID;
                invoiceChange.DepartmentID = !string.IsNullOrEmpty(invoiceChange.DeliveryDepartmentID) ? invoiceChange.DeliveryDepartmentID : invoiceChange.DepartmentID;
                invoiceChange.CreatedUsername = parentWindow.currentUser.FullName;
                // When no department was chosen, the delivery fields copied from the source remain
                // on the change document.
                if (cbDep.EditValue != null)
                {
                    invoiceChange.DeliveryWarehouseID = (cbDep.SelectedItem as Model).Number1;
                    invoiceChange.DeliveryDepartmentID = cbDep.EditValue.ToString();
                }
                // Built from copies of the grid rows, so the PQuantity and shelf adjustments below
                // are made on these copies.
                invoiceChange.Lines = new ObservableCollection<Item>(selectedItems.Select(i => i.Copy()));

                WMSInvoice invoiceOrder = invoiceDetails.invoice.Copy();
                invoiceOrder.FirstInvoiceID = DOCID;
                invoiceOrder.ID = Guid.NewGuid().ToString();
                invoiceOrder.Date = null;
                invoiceOrder.Time = null;
                invoiceOrder.Type = cbType2.EditValue.ToString();
                invoiceOrder.Notes = teNotesOrder.Text;
                // The order document takes its warehouse from the WARID of the chosen source
                // department and its department from that combo's value.
                invoiceOrder.WarehouseID = (cbDep2.SelectedItem as Model).Number1;
                invoiceOrder.DepartmentID = cbDep2.EditValue.ToString();
                invoiceOrder.Lines = new ObservableCollection<Item>(paragwgiItems.Select(i => i.Copy()));
                invoiceOrder.CreatedUsername = parentWindow.currentUser.FullName;

                // message is empty at this point because any earlier validation error returned, so
                // this check alone decides whether to save.
                if (paragwgiItems.Count == 0) message += "Παρακαλώ επιλέξτε είδη που θα έρθουν!"+Environment.NewLine;
                if (string.IsNullOrEmpty(message))
                {
                    foreach (Item item in invoiceChange.Lines)
                    {
                        // Restores the full processed quantity. With PreviousQuantity 2 and
                        // Quantity 3, PQuantity becomes 5; this overwrites any PQuantity that
                        // AddItem mode 2 set on the grid row.
                        item.PQuantity = item.PreviousQuantity + item.Quantity;
                        item.PreviousQuantity = 0;
                        // Matches the column chosen in Set: in the different-delivery-warehouse
                        // case the shelf picked in myShelf2 is moved into myShelf. In every case
                        // myShelf2 is then cleared.
                        if (!string.IsNullOrEmpty(invoiceDetails.invoice.DeliveryWarehouseID) && invoiceDetails.invoice.DeliveryWarehouseID != invoiceDetails.invoice.WarehouseID)
                            item.myShelf = item.myShelf2;
                        item.myShelf2 = null;
                    }
                    foreach(Item item in invoiceOrder.Lines)
                    {
                        // Order lines are sent with both shelves cleared, including any shelf that
                        // AddItem mode 2 or the spreadsheet import filled in.
                        item.myShelf = null;
                        item.myShelf2 = null;
                    }
                    // Both documents go in one call, and a result greater than zero counts as
                    // saved.
                    int result = await request.SaveReplaceLines(invoiceChange, invoiceOrder); 
                    if (result > 0)
                    {
                        DXMessageBox.Show("Τα παραστατικά αποθηκεύτηκαν!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Asks the details view to run SetWDOC after a successful save, then
                        // closes this window. On failure the window stays open with its data.
                        invoiceDetails.SetWDOC();
                        this.Close();
                    }
                    else
                    {
                        DXMessageBox.Show("Τα παραστατικά δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Allows the search dialog only with exactly one change row selected, because AddItem mode
        /// 1 reads price, discount and PickingWDODID from SelectedItems[0].
        /// </summary>
        private void newChangeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcChange.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Επιλέξτε Γραμμή για αλλαγή!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                if (gcChange.SelectedItems.Count > 1)
                {
                    DXMessageBox.Show("Επιλέξτε μόνο μία γραμμή για αλλαγή!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                SearchItems searchItems = new SearchItems(this, "", "", 1);
                // Shown modally, so this method does not continue until the dialog closes.
                searchItems.ShowDialog();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("newItemClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Public entry point that adds replacement rows to the order grid. mode 1 adds plain items
        /// tied to the single selected change row; mode 2 adds rows linked to all selected change
        /// rows; any other value imports spreadsheet rows by column position.
        /// </summary>
        public async void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            try
            {
                if (mode == 1) //ΑΠΛΟ ΕΙΔΟΣ
                {
                    foreach (DataRowView row in rows)
                    {
                            // A new ID for each row in mode 1, so each added row stands alone;
                            // mode 1 does not set ToWDODID on the change rows.
                            string ID = Guid.NewGuid().ToString();
                            // Single quotes in the code are doubled so the code stays inside the
                            // SQL string literal. Rows[0] is read without a count check, so an
                            // unknown code throws and jumps to the outer catch, and rows added
                            // before it stay in the grid.
                            DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");
                            paragwgiItems.Add(new Item
                            {
                                ID = ID,
                                myItem = new MyItem { ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString() },
                                Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                                Code = string.IsNullOrEmpty(row.Row["Κωδικός"].ToString()) ? "" : row.Row["Κωδικός"].ToString(),
                                Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                                Price = (gcChange.SelectedItems[0] as Item).Price,
                                myShelf = new MyShelf(),
                                myShelf2 = new MyShelf(),
                                Discount = (gcChange.SelectedItems[0] as Item).Discount,
                                DiscountA = 0,
                                Quantity = 1f,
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
                                PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                                isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                                ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                                PickingWDODID = (gcChange.SelectedItems[0] as Item).PickingWDODID,
                                ToWDOCID =invoiceDetails.invoice.ID
                            });
                    }
                    // Clearing the selection here means the next search needs a new selection
                    // before newChangeClick allows it.
                    gcChange.UnselectAll();
                    gcChange.RefreshData();
                }
                else if (mode == 2) //ΗΜΙΤΕΛΙΚΟ
                {
                    // One ID shared by every row added in this call. This ID links the new rows to
                    // all selected change rows through ToWDODID, and RemoveButton_Click relies on
                    // it.
                    string ID=Guid.NewGuid().ToString();
                    foreach (DataRowView row in rows)
                    {
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row["Κωδικός"].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");
                        MyShelf myShelf = new MyShelf();
                        // A shelf is filled in only when the warehouse has exactly one shelf;
                        // otherwise it is left empty for the user to choose.
                        if (Shelves.Count == 1)
                        {
                            myShelf.ID = Shelves[0].ID;
                            myShelf.Code = Shelves[0].Description;
                        }
                        paragwgiItems.Add(new Item
                        {
                            ID = ID,
                            myItem = new MyItem { ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString() },
                            Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                            Code = string.IsNullOrEmpty(row.Row["Κωδικός"].ToString()) ? "" : row.Row["Κωδικός"].ToString(),
                            Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                            Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString()),
                            myShelf = myShelf,
                            myShelf2 = new MyShelf(),
                            DiscountA = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
                            Quantity = 1f,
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
                            PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                            isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                            ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString(),
                            SystemNotes = string.Join(", ", gcChange.SelectedItems.OfType<Item>().Select(x => x.Description + " " + x.SNCode))
                        });
                    }
                    // Marks the selected change rows as covered by the new rows. The PQuantity set
                    // here shows in the grid, but Save recomputes PQuantity on the change lines.
                    foreach(Item item in gcChange.SelectedItems)
                    {
                        item.ToWDODID = ID;
                        item.PQuantity=item.Quantity;
                    }
                    gcChange.UnselectAll();
                    gcChange.RefreshData();
                }
                else //FROM XLS
                {
                    // Spreadsheet rows are read by position: column 0 is the item code, column 1
                    // the quantity, and an optional column 2 the shelf code.
                    foreach (DataRowView row in rows)
                    {
                        bool found = false;
                        DataSet dsShelf = new DataSet();
                        MyShelf myshelf = new MyShelf();
                        DataSet dsItem = await request.FillMobileCombobox("sto.ID,dbo.GetBalanceSto(sto.ID) as Balance,sto.Notes as Description,Price,DiscA,sto.Active,isLotTracking,isSNTracking,PPEHID,ItemNature.Description as ItemNature", "sto left join ItemNature on ItemNature.ID=sto.ItemnatureID where sto.code='" + row.Row[0].ToString().Replace("'", "''") + "' and sto.Active=1 and sto.deleted=0");
                        if (row.Row.Table.Columns.Count > 2)
                        {
                            if (!string.IsNullOrEmpty(row.Row[2].ToString()))
                            {
                                string shelfcode = row.Row[2].ToString();
                                // Carriage returns are removed from the shelf code before the
                                // lookup. If no shelf matches, the row keeps an empty MyShelf.
                                dsShelf = await request.FillMobileCombobox("ID,Code", "shelf where code='" + shelfcode.Replace("\r", "").Replace("'", "''") + "'");
                                if (dsShelf != null && dsShelf.Tables.Count > 0 && dsShelf.Tables[0].Rows.Count > 0)
                                {
                                    myshelf.ID = dsShelf.Tables[0].Rows[0][0].ToString();
                                    myshelf.Code = dsShelf.Tables[0].Rows[0][1].ToString();
                                }
                            }
                        }
                        {
                            // An unknown code shows a warning and moves on to the next row, unlike
                            // modes 1 and 2, which stop on the first failure.
                            if (dsItem == null || dsItem.Tables[0].Rows.Count == 0)
                            {
                                DXMessageBox.Show("Προσοχή" + Environment.NewLine + "Το είδος:" + row.Row[0].ToString() + " δεν βρέθηκε.", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            else
                            {
                                if (!found)
                                {
                                    float Price = 0;
                                    Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 :float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString());
                                    // Imported rows get a null ID, so RemoveButton_Click never
                                    // unlinks change rows for them.
                                    paragwgiItems.Add(new Item
                                    {
                                        ID = null,
                                        myItem = new MyItem { ID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ID"].ToString() },
                                        Balance = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Balance"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Balance"].ToString()),
                                        Code = string.IsNullOrEmpty(row.Row[0].ToString()) ? "" : row.Row[0].ToString(),
                                        Description = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                                        Price = Price,
                                        myShelf = myshelf,
                                        myShelf2 = new MyShelf(),
                                        DiscountA = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["DiscA"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["DiscA"].ToString()),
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
                                        PPEHID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["PPEHID"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["PPEHID"].ToString(),
                                        isSNTracking = !string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()) && bool.Parse(dsItem.Tables[0].Rows[0]["isSNTracking"].ToString()),
                                        ItemNature = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ItemNature"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["ItemNature"].ToString()
                                    });
                                }
                            }
                        }
                        
                    }
                }

                // A refresh failure is only written to the console, so it does not discard rows
                // that were already added.
                try
                {
                    grvChange.FocusedRow = null;
                    gcChange.RefreshData();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                // Reached from any mode when a lookup or parse fails. Rows added before the
                // failure remain in the order grid.
                Functions.SetError.NewError("AddItem", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the selected order row. If no other order row still shares its ID, the change
        /// rows that point to it through ToWDODID are unlinked and their PQuantity reset to 0. For
        /// example, with two mode-2 rows sharing ID X, removing the first keeps the link and
        /// removing the second clears it.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcOrder.SelectedItem as Item;
                paragwgiItems.Remove(item);
                if (item != null && !string.IsNullOrEmpty(item.ID) && !paragwgiItems.Any(x => x.ID == item.ID))
                {
                    foreach (Item changeItem in selectedItems.Where(x => x.ToWDODID == item.ID))
                    {
                        changeItem.ToWDODID = null;
                        changeItem.PQuantity = 0;
                    }
                }
                gcChange.RefreshData();
                gcOrder.RefreshData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Shows the target-department group only for types whose WMSTYPECODE is "04", "05" or
        /// "07". When the group is hidden, cbDep is also cleared, because Save applies cbDep
        /// whenever it has a value, even if the group is not visible.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                    if (cbType.SelectedIndex == -1)
                    {
                        gbDep.Visibility = Visibility.Collapsed;
                        cbDep.EditValue = null;
                        return;
                    }
                    DataRowView selrow = (cbType.SelectedItem as DataRowView);
                    if (selrow != null && (selrow["WMSTYPECODE"].ToString() == "04" || selrow["WMSTYPECODE"].ToString() == "05" || selrow["WMSTYPECODE"].ToString() == "07"))
                    {
                        gbDep.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        gbDep.Visibility = Visibility.Collapsed;
                        cbDep.EditValue = null;
                    }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("cbType_SelectedIndexChanged", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
