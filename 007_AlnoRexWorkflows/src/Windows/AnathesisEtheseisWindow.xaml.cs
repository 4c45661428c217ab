/*
 * Builds a new transfer document from a copy of the receipt's invoice. Set loads the shelves of
 * the invoice's warehouse, the active destination departments and the document types allowed for
 * the user's department, then binds them to the combo boxes. The grid shows selectedItems, which
 * AddButton_Click, RemoveButton_Click, btShelfChoose_Click and CalcQuantities_Click change in
 * place or replace. BtnSave_Click checks the form locally, then sends the document to the server
 * check, and only after that posts it. On a successful post it offers printing, calls
 * receiptDetails.SetWDOC and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Views;
using System.Text.RegularExpressions;
using DevExpress.Xpf.Grid;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for AnathesisEtheseisWindow.xaml
    /// </summary>
    public partial class AnathesiSeTheseisWindow : ThemedWindow
    {
        /// <summary>
        /// Written into FirstInvoiceID of the saved document, which links the new document to its
        /// source.
        /// </summary>
        private string DOCID;
        RestRequests request;
        private DataSet dsInvoiceTypes;
        private DataSet dsSettings;
        ReceiptDetails receiptDetails;
        /// <summary>
        /// Filled by Set. Number1 holds the department's WARID, which becomes DeliveryWarehouseID
        /// on save, and Bool1 holds ISFINALDEST.
        /// </summary>
        public ObservableCollection<Model> Departments;
        /// <summary>
        /// One collection is the ItemsSource of both cbShelf4 and cbShelfChoose, so a change to it
        /// shows in both. IDs are stored lower-cased.
        /// </summary>
        public ObservableCollection<Model> Shelves { get; set; }
        MainWindow parentWindow;
        /// <summary>
        /// The grid's source. CalcQuantities_Click replaces it with a new collection and rebinds
        /// the grid, so other code must not keep a reference to an older instance.
        /// </summary>
        ObservableCollection<Item> selectedItems;

        public AnathesiSeTheseisWindow(MainWindow parentWindow, ReceiptDetails receiptDetails, string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            // A new collection is built from Copy() of each passed item, so adding or removing
            // lines here does not change the caller's collection.
            this.selectedItems = new ObservableCollection<Item>(selectedItems.Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.receiptDetails = receiptDetails;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            Shelves = new ObservableCollection<Model>();

            InitializeComponent();
            // Set is async void and reads controls, so it must run after InitializeComponent. The
            // constructor returns before the data arrives, and the combos stay empty until the
            // requests finish.
            Set();
        }

        public async void Set()
        {
            try
            {
                //Apo poio rafi thelw sto allo warehouse na vgalw ta proionta
                DataSet dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where Warid='" + receiptDetails.invoice.WarehouseID + "'");

                // Shelves come only from the source invoice's warehouse. A null result leaves both
                // shelf lists empty instead of stopping the setup.
                if (dsShelves != null)
                {
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        // Description joins code and notes. For example, code A1 with notes Main
                        // gives "A1(Main)".
                        Shelves.Add(new Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")",
                        });
                    }
                }

                //epilogi tmimatos proorismou
                DataSet dsDp = await request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID", "WFDepartment where active=1 order by Description");

                foreach (DataRow row in dsDp.Tables[0].Rows)
                {
                    // bool.Parse accepts only True/False text in any case. Any other ISFINALDEST
                    // value throws, which jumps to the catch and leaves the rest of the bindings
                    // undone.
                    Departments.Add(new Model()
                    {
                        ID = row["ID"].ToString(),
                        Description = row["Description"].ToString(),
                        Bool1 = bool.Parse(row["ISFINALDEST"].ToString()),
                        Number1 = row["WARID"].ToString()
                    });
                }
                // Only active document types linked to the current user's department are loaded,
                // with wdot.Type '4' and a WMS type code other than '02'. DESCRIPTION is the code
                // and notes joined by a space.
                dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING", "WFLinkWDOTDeparments a inner join wdot on wdot.id=wdotid inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID where WFDepartmentID=" + parentWindow.currentUser.department.ID + " and WMSDotType.Code<>'02' and a.ACTIVE=1 and wdot.Type='4'");

                dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");


                // The value member is the WDOT ID, which BtnSave_Click writes into invoice.Type.
                cbType.ItemsSource = dsInvoiceTypes.Tables[0].AsDataView();
                cbType.DisplayMember = "DESCRIPTION";
                cbType.ValueMember = "ID";


                cbShelf4.ItemsSource = Shelves;
                cbShelf4.DisplayMember = "Description";
                cbShelf4.ValueMember = "ID";


                cbShelfChoose.ItemsSource = Shelves;
                cbShelfChoose.DisplayMember = "Description";
                cbShelfChoose.ValueMember = "ID";

                cbDep.ItemsSource = Departments;
                cbDep.DisplayMember = "Description";
                cbDep.ValueMember = "ID";

                // The grid is bound last, after every lookup has loaded, so rows can resolve their
                // shelf against Shelves.
                gcItems.ItemsSource = selectedItems;

                teNotes.Text = receiptDetails.invoice.Notes;

            }
            catch (Exception ex)
            {
                // Any failure is logged under this tag and shown to the user. Bindings placed
                // after the failing step stay unset.
                SetError.NewError("InvoiceTypePicker", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Duplicates the focused line with an empty shelf, so one product can be placed on two
        /// shelves. The user then edits the quantities and picks a shelf for the new row.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectedItem = gcItems.GetFocusedRow() as Item;

                if (selectedItem != null)
                {
                    var newLine = selectedItem.Copy();
                    newLine.myShelf = new MyShelf();


                    selectedItems.Add(newLine);


                    // The collection was changed directly, so the grid is refreshed to show the
                    // new row at once.
                    gcItems.RefreshData();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("AddButton_Click", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the focused row object itself. Nothing happens when no row is focused.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectedItem = gcItems.GetFocusedRow() as Item;

                if (selectedItem != null)
                {
                    selectedItems.Remove(selectedItem);
                    gcItems.RefreshData();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RemoveButton_Click", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Type and destination department must be chosen first, before any document is built.
        /// After that, all remaining problems are gathered into one message.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbType.SelectedIndex == -1)
                {
                    DXMessageBox.Show("Επιλέξτε Εντολή", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                if (cbDep.SelectedIndex == -1)
                {
                    DXMessageBox.Show("Επιλέξτε Τμήμα προς", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // The wait cursor is disposed at the end of the block, including on the early
                // paths that only show messages.
                using (new WaitCursor())
                {
                    //suros apo panw gia sunexeia kai ola ta checks
                    string message = "";

                    // The copy gets a fresh ID and no date or time, so it is saved as a separate
                    // document and not as the receipt again.
                    WMSInvoice invoice = receiptDetails.invoice.Copy();
                    invoice.FirstInvoiceID = DOCID;
                    invoice.ID = Guid.NewGuid().ToString();
                    invoice.Date = null;
                    invoice.Time = null;
                    invoice.Notes = teNotes.Text;
                    invoice.DepartmentID = parentWindow.currentUser.department.ID;
                    invoice.DeliveryDepartmentID = cbDep.EditValue.ToString();
                    // The chosen department is looked up again in Departments to get its
                    // warehouse, held in Number1.
                    var deliveryDep = Departments.FirstOrDefault(d => d.ID == cbDep.EditValue.ToString());
                    invoice.DeliveryWarehouseID = deliveryDep.Number1;

                    // Errors are collected in message rather than returned one at a time, so the
                    // user sees every missing field at once.
                    if (cbType.EditValue == null)
                        message += "Επιλέξτε τύπο παραστατικού" + Environment.NewLine;
                    else
                        invoice.Type = cbType.EditValue.ToString();

                    // Every line must have a shelf. The line number shown is the 1-based position,
                    // so the third row reads "γραμμή 3".
                    foreach (var item in selectedItems)
                    {
                        if(string.IsNullOrEmpty(item.myShelf.ID))
                            message += "Δηλώστε ράφι στην γραμμή " + (selectedItems.IndexOf(item) + 1).ToString() + "!" + Environment.NewLine;
                    }
                    //nothing goes wrong :)
                    if (string.IsNullOrEmpty(message))
                    {
                        foreach (var item in selectedItems)
                        {
                            // PreviousQuantity is zeroed on every line before the document is
                            // sent.
                            item.PreviousQuantity = 0;
                        }
                        invoice.CreatedUsername = parentWindow.currentUser.FullName;
                        invoice.Status = "0";
                        // The grid's own collection is assigned as the document lines. Later edits
                        // in the grid would also show up in this object.
                        invoice.Lines = selectedItems;

                        string CheckWmsInvoiceMessage = string.Empty;
                        // The reply is read as '#'-separated pairs of a code followed by a text.
                        CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);

                        bool isChecked = false;
                        bool forbid = false;

                        string[] SplitMessage = CheckWmsInvoiceMessage.Split('#');
                        if (SplitMessage.Length > 0)
                        {
                            // The loop steps two entries at a time. For example, "1#Low stock#2#"
                            // splits into ["1","Low stock","2",""]. At i=0 the warning is added,
                            // at i=2 isChecked is set, and at i=4 the loop ends. A reply ending in
                            // a bare "0" or "1" reads past the array and goes to the catch.
                            for (int i = 0; i < SplitMessage.Length; i += 2)
                            {
                                if (SplitMessage[i] == "0")
                                {
                                    forbid = true;
                                    message += SplitMessage[i + 1] + Environment.NewLine;

                                }
                                else if (SplitMessage[i] == "1")
                                {
                                    message += SplitMessage[i + 1] + Environment.NewLine;

                                }
                                else if (SplitMessage[i] == "2")
                                {
                                    isChecked = true;
                                }
                            }

                            // A blocking code 0 always stops the save, even if a code 2 set
                            // isChecked. Warnings alone leave the choice to the user, and Yes
                            // saves even without a code 2. With no messages, only a code 2 leads
                            // to saving. Otherwise nothing happens and no dialog is shown.
                            if (forbid)
                            {
                                DXMessageBox.Show(message, "Το παραστατικό δεν πέρασε τους ελέγχους!", MessageBoxButton.OK, MessageBoxImage.Error);
                                isChecked = false;
                            }
                            else if (!string.IsNullOrEmpty(message))
                            {
                                MessageBoxResult result = DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                isChecked = result == MessageBoxResult.Yes;
                            }


                            if (isChecked)
                            {
                                //Κάνουμε κανονικά insert το παραστατικό. Προσοχή στην δευτερεύουσα διαδικασία. Παράγει την τελική ποσότητα το υπολοιπόμενο το κάνει SoldOut.
                                //ΠΡΟΣΟΧΗ - ΚΑΝΕΙ ΚΑΙ ΤΗΝ ΜΕΤΑΦΟΡΑ!!!
                                int result = await request.PostWMSInvoice(invoice);
                                // A positive result is the new document's key, which is passed to
                                // PrintWindow to print it.
                                if (result > 0)
                                {
                                    //edw tupwnei 
                                    MessageBoxResult messageresult = DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!" + Environment.NewLine + "Εκτύπωση παραστατικού;", "Άνοιγμα παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Information);
                                    if (messageresult == MessageBoxResult.Yes)
                                    {
                                        var printWindow = new PrintWindow("Invoices", result.ToString());
                                        printWindow.Show();
                                    }
                                    // SetWDOC runs and the window closes only after a successful
                                    // post. If the post fails, the window stays open so the user
                                    // can try again.
                                    receiptDetails.SetWDOC();
                                    this.Close();
                                }
                                else
                                {
                                    DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }

                        }

                    }
                    else
                    {
                        // Shows all local validation errors together. Nothing is sent to the
                        // server in this case.
                        DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }
            }

            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void cbType_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Assigns the chosen shelf to every line, or only to lines in the group picked in cbGroup.
        /// That list of groups exists only after CalcQuantities_Click has run.
        /// </summary>
        private void btShelfChoose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbShelfChoose.EditValue == null) return;

                string q = "Αλλαγή Ραφιού σε όλες τις γραμμές;";

                if (cbGroup.EditValue != null)
                    q = "Αλλαγή Ραφιού σε όλες τις γραμμές του " + cbGroup.EditValue.ToString() + "ου Group;";

                MessageBoxResult result = DXMessageBox.Show(q, "Αλλαγή Ραφιού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    foreach (var item in selectedItems)
                    {
                        if (cbGroup.EditValue == null)
                            item.myShelf = new MyShelf() { ID = cbShelfChoose.EditValue.ToString() };
                        else if (item.groupIndex == int.Parse(cbGroup.EditValue.ToString()))
                            item.myShelf = new MyShelf() { ID = cbShelfChoose.EditValue.ToString() };

                    }

                }
                try
                {
                    // Focus is cleared before the refresh. Errors here are only written to the
                    // console, so they never open a dialog.
                    grvItems.FocusedRow = null;
                    gcItems.RefreshData();
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("btShelfChoose_Click", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Packs the lines in order onto shelves that each hold quantityPerShelf, and splits a line
        /// when it overflows a shelf. For example, with capacity 10 and lines of 6 and 7, the
        /// result is 6 in group 1, then 4 in group 1 marked as separator, then 3 in group 2.
        /// </summary>
        private void CalcQuantities_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box means 1, and zero or negative becomes 1. Text that is not a number
                // throws in int.Parse and goes to the catch, leaving the lines unchanged.
                int quantityPerShelf = string.IsNullOrEmpty(teQuantityPerShelf.Text) ? 1 : int.Parse(teQuantityPerShelf.Text);
                if (quantityPerShelf <= 0)
                    quantityPerShelf = 1;
                var newItems = new ObservableCollection<Item>();
                // Tracks how full the current shelf is. It carries over from one line to the next,
                // so several lines can share a shelf.
                float currentQuantity = 0;
                int groupIndex = 1;

                // iterate over the lines of the first collection
                foreach (var line in selectedItems.ToList())
                {
                    //totalQ ths metafora
                    float currentTotalQ = line.Quantity;

                    // A line with zero or negative quantity never enters the loop and makes no
                    // piece, so it is dropped from the result.
                    while (currentTotalQ > 0)
                    {
                        // calculating available space on the current shelf
                        var availableSpace = quantityPerShelf - currentQuantity;

                        if (currentTotalQ <= availableSpace)
                        {
                            // mporei na upallhlh sto rafi
                            var itemFitsPerShelf = line.Copy();
                            itemFitsPerShelf.Quantity = currentTotalQ;
                            itemFitsPerShelf.IsSeparator = false;
                            itemFitsPerShelf.groupIndex = groupIndex;

                            newItems.Add(itemFitsPerShelf);
                            currentQuantity += currentTotalQ;
                            currentTotalQ = 0;

                            // A shelf filled exactly is closed. Its last piece becomes the
                            // separator, and the next piece starts a new group with an empty
                            // shelf.
                            if (currentQuantity == quantityPerShelf)
                            {
                                itemFitsPerShelf.IsSeparator = true;
                                itemFitsPerShelf.groupIndex = groupIndex;
                                groupIndex++;
                                currentQuantity = 0;
                            }
                        }
                        else
                        {
                            // dn mporei na xwresei oloklhrh stona rafi
                            var itemPicked = line.Copy();
                            // The piece takes exactly the space left, and the rest of the line
                            // goes to the next group on the next pass.
                            itemPicked.Quantity = availableSpace;
                            itemPicked.groupIndex = groupIndex;
                            itemPicked.IsSeparator = true;
                            groupIndex++;

                            newItems.Add(itemPicked);
                            currentTotalQ -= availableSpace;
                            currentQuantity = 0;
                        }
                    }
                }
                // The split lines replace the list. Running the method again splits the pieces
                // anew, starting again from group 1.
                selectedItems = newItems;
                gcItems.ItemsSource = selectedItems;
                // show the group column
                gcItems.Columns["groupIndex"].Visible = true;
                // group choices for the shelf assignment
                var groups = selectedItems.Select(i => i.groupIndex).Distinct().ToList();
                // The distinct group numbers become the choices btShelfChoose_Click uses to assign
                // shelves per group.
                cbGroup.ItemsSource = groups;
                double totalQuantity = selectedItems.Sum(x => x.Quantity);
                // Shelves are rounded up. With a total of 13 and capacity 10, the result is 2.
                var shelves = (int)Math.Ceiling(totalQuantity / quantityPerShelf);
                teShelves.Text = shelves.ToString();
                // refreshing grid
                gcItems.RefreshData();
            }
            catch (Exception ex)
            {
                // error handling
                SetError.NewError("CalcQuantities_Click", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void teShelves_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                SetError.NewError("CalcQuantities_Click", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
