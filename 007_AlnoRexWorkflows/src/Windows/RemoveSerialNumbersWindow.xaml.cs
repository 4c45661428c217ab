/*
 * Builds a follow-up document from the lines of an existing invoice that still have quantity left,
 * and sends it to the server. The constructor keeps only the lines whose Quantity exceeds
 * PQuantity and starts Set. Set loads settings, departments, document types and shelves, turns
 * each kept line into an editable line holding just the remaining quantity, and binds the grid and
 * combo boxes. cbType_SelectedIndexChanged shows the department group only for certain type codes.
 * Save checks the choices, copies the invoice header under a new ID, rebuilds each line's
 * PQuantity, submits through SaveRemoveSerialNumbers and, on a positive result, refreshes the
 * parent details and closes.
 */
using DevExpress.Xpf.Bars;
using AlnoRexWorkflows.Entities;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for RemoveSerialNumbersWindow.xaml
    /// </summary>
    public partial class RemoveSerialNumbersWindow
    {
        /// <summary>
        /// Id of the source document; Save writes it into FirstInvoiceID of the new document.
        /// </summary>
        string DOCID;
        AlnoRexWorkflows.Functions.RestRequests request;
        DataSet dsInvoiceTypes;
        DataSet dsSettings;
        /// <summary>
        /// Read from the settings in Set; null when no settings row has the matching Name or its
        /// Value1 is empty, and together they decide which document types cbType offers.
        /// </summary>
        string EntoliMetakinisisID;
        string KatastrofiID;
        InvoiceDetails invoiceDetails;
        /// <summary>
        /// One list feeds both cbShelf and cbShelf2; Set creates and fills it before binding.
        /// </summary>
        public ObservableCollection<Model> Shelves { get; set; }
        /// <summary>
        /// Filled in Set from active WFDepartment rows; Number1 holds the row's WARID, which Save
        /// uses as the new delivery warehouse.
        /// </summary>
        public ObservableCollection<Model> Departments;
        MainWindow parentWindow;
        /// <summary>
        /// The editable lines bound to gcChange; built in Set from selectedItemsFromPrevious, read
        /// in Save.
        /// </summary>
        private ObservableCollection<Item> selectedItems;
        private ObservableCollection<Item> selectedItemsFromPrevious;
        public RemoveSerialNumbersWindow(MainWindow parentWindow, InvoiceDetails invoiceDetails, string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            // Only lines with quantity still left are kept: Quantity 10 with PQuantity 4 stays,
            // Quantity 5 with PQuantity 5 is dropped.
            this.selectedItemsFromPrevious = new ObservableCollection<Item>(selectedItems.Where(x => x.Quantity - x.PQuantity > 0).Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            this.request = new AlnoRexWorkflows.Functions.RestRequests();
            Departments = new ObservableCollection<Model>();
            // Set runs after InitializeComponent because it touches the named controls; it is
            // async void and not awaited, so the constructor returns before any data is loaded.
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Everything after the first await runs on the UI thread, so controls are set directly;
        /// any exception stops the remaining setup and is logged and shown by the catch below.
        /// </summary>
        public async void Set()
        {
            try
            {
                dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");
                DataSet dsDp = await request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID", "WFDepartment where active=1 order by Description");
                foreach (DataRow row in dsDp.Tables[0].Rows)
                {
                    // bool.Parse throws if the ISFINALDEST text is not a boolean, which ends Set
                    // through the catch block.
                    Departments.Add(new Model
                    {
                        ID = row["ID"].ToString(),
                        Description = row["Description"].ToString(),
                        Bool1 = bool.Parse(row["ISFINALDEST"].ToString()),
                        Number1 = row["WARID"].ToString(),
                    });
                }




                // Takes Value1 of the first settings row with this Name and turns an empty string
                // into null, so only a real value counts below.
                EntoliMetakinisisID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                    .Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot")
                    .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable()
                    .Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot")
                    .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                KatastrofiID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                        .Where(r => r.Field<string>("Name") == "WorkflowsKatastrofiWDot")
                        .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable()
                        .Where(r => r.Field<string>("Name") == "WorkflowsKatastrofiWDot")
                        .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // With neither setting present, the types come from the links for the current
                // user's department; otherwise only the configured WDOT ids are offered.
                if (string.IsNullOrEmpty(EntoliMetakinisisID) && string.IsNullOrEmpty(KatastrofiID))
                {
                    dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING", "WFLinkWDOTDeparments a inner join wdot on wdot.id=wdotid inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID where WFDepartmentID=" + parentWindow.currentUser.department.ID + " and a.ACTIVE=1");
                }
                else
                {
                    string IDs = "";  

                    // One present id is used alone; both give a list such as "A,B" for the IN
                    // clause.
                    if (string.IsNullOrEmpty(KatastrofiID)) IDs = EntoliMetakinisisID;
                    else if (string.IsNullOrEmpty(EntoliMetakinisisID)) IDs = KatastrofiID;
                    else IDs = EntoliMetakinisisID + "," + KatastrofiID;

                    dsInvoiceTypes = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING", "WDOT inner join TTS on TTS.ID=TTSID left join TTS TTS2 on TTS2.ID=TTSID2 inner join WMSDotType on WMSDotType.ID=WDOT.WMSTYPE where Wdot.ID in (" + IDs + ")");
                }
                teNotesChange.Text = invoiceDetails.invoice.Notes;


                Shelves = new ObservableCollection<Model>();
                Shelves.Clear();
                // Shelves belong to the delivery warehouse when one is set, otherwise to the
                // invoice's own warehouse.
                string WARIDForShelves = invoiceDetails.invoice.DeliveryWarehouseID != null && invoiceDetails.invoice.DeliveryWarehouseID != "" ? invoiceDetails.invoice.DeliveryWarehouseID : invoiceDetails.invoice.WarehouseID;

                var dsShelves = await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where Warid='" + WARIDForShelves + "'");
                if (dsShelves != null)
                {
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        Shelves.Add(new Model
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")",
                        });
                    }
                }
                // Each line keeps only what is left: Quantity 10 with PQuantity 4 becomes Quantity
                // 6, PreviousQuantity 4, PQuantity 0; Save adds them back together.
                selectedItems = new ObservableCollection<Item>();
                foreach (var item in selectedItemsFromPrevious)
                {
                    Item itemtoadd = item.Copy();
                    itemtoadd.Quantity = itemtoadd.Quantity - itemtoadd.PQuantity;
                    itemtoadd.PreviousQuantity = itemtoadd.PQuantity;
                    itemtoadd.PQuantity = 0;
                    selectedItems.Add(itemtoadd);
                }
                gcChange.ItemsSource = this.selectedItems;
                cbShelf.ItemsSource = Shelves;
                cbShelf.ValueMember = "ID";
                cbShelf.DisplayMember = "Description";
                cbShelf2.ItemsSource = Shelves;
                cbShelf2.ValueMember = "ID";
                cbShelf2.DisplayMember = "Description";
                cbType.ItemsSource = dsInvoiceTypes.Tables[0].AsDataView();
                cbType.DisplayMember = "DESCRIPTION";
                cbType.ValueMember = "ID";
                cbDep.ItemsSource = Departments;
                cbDep.DisplayMember = "Description";
                cbDep.ValueMember = "ID";
                // When goods go to a different delivery warehouse, the grid shows the second shelf
                // column instead of the first; Save reads this visibility to decide which shelf
                // each line keeps.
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
                // The error is logged under this tag and shown to the user; the window stays open
                // with whatever was bound before the failure.
                Functions.SetError.NewError("InvoiceTypePicker", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region Events
        private void cbType_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no type chosen, the department group is hidden and cleared, so Save neither
                // demands nor uses a department.
                if (cbType.SelectedIndex == -1)
                {
                    gbDep.Visibility = Visibility.Collapsed;
                    cbDep.EditValue = null;
                    return;
                }
                DataRowView dr = cbType.SelectedItem as DataRowView;
                // Only WMSTYPECODE 04, 05 or 07 asks for a target department; any other type hides
                // the group and clears the choice.
                if (dr != null && (dr["WMSTYPECODE"].ToString() == "04" || dr["WMSTYPECODE"].ToString() == "05" || dr["WMSTYPECODE"].ToString() == "07"))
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
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Save is async void and is not awaited, so this catch only sees errors thrown before
        /// Save's first await; Save catches and reports its own errors.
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
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #region Functions
        private async void Save()
        {
            try
            {
                // The wait cursor lasts until the server call finishes, because the using block
                // encloses the await.
                using (new WaitCursor())
                {
                    string message = "";
                    // All missing choices are collected into one message; the department is
                    // required only while its group is visible.
                    if (cbType.EditValue == null)
                    {
                        message += "Επιλέξτε τι θα γίνει με τα είδη προς αλλαγή!" + Environment.NewLine;
                    }
                    if (cbDep.EditValue == null && gbDep.Visibility == Visibility.Visible)
                    {
                        message += "Επιλέξτε σε ποιο τμήμα θα πάνε τα είδη προς αλλαγή!" + Environment.NewLine;
                    }
                    if (!string.IsNullOrEmpty(message))
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // The new document starts from a copy of the source header with a fresh ID,
                    // cleared Date and Time, the chosen type and the edited notes.
                    WMSInvoice invoiceChange = invoiceDetails.invoice.Copy();
                    invoiceChange.FirstInvoiceID = DOCID;
                    invoiceChange.ID = Guid.NewGuid().ToString();
                    invoiceChange.Date = null;
                    invoiceChange.Time = null;
                    invoiceChange.Type = cbType.EditValue.ToString();
                    invoiceChange.Notes = teNotesChange.Text;
                    // The new document's warehouse and department move to the delivery values when
                    // set, e.g. delivery warehouse W2 replaces W1; otherwise the originals stay.
                    invoiceChange.WarehouseID = !string.IsNullOrEmpty(invoiceChange.DeliveryWarehouseID) ? invoiceChange.DeliveryWarehouseID : invoiceChange.WarehouseID;
                    invoiceChange.DepartmentID = !string.IsNullOrEmpty(invoiceChange.DeliveryDepartmentID) ? invoiceChange.DeliveryDepartmentID : invoiceChange.DepartmentID;

                    invoiceChange.CreatedUsername = parentWindow.currentUser.FullName;
                    // A chosen department becomes the new delivery target, with its WARID as
                    // delivery warehouse.
                    if (cbDep.EditValue != null)
                    {
                        invoiceChange.DeliveryWarehouseID = (cbDep.SelectedItem as Model).Number1;
                        invoiceChange.DeliveryDepartmentID = cbDep.EditValue.ToString();
                    }
                    // Lines are taken from the grid list as edited by the user.
                    invoiceChange.Lines = new ObservableCollection<Item>(selectedItems.Select(i => i.Copy()));
                    if (string.IsNullOrEmpty(message))
                    {
                        foreach(var item in invoiceChange.Lines)
                        {
                            // Restores the cumulative processed amount: PreviousQuantity 4 plus
                            // Quantity 6 gives PQuantity 10.
                            item.PQuantity = item.PreviousQuantity + item.Quantity;
                            item.PreviousQuantity = 0;
                            // When the second shelf column was shown, its value becomes the line's
                            // shelf; myShelf2 is cleared on every line either way.
                            if (gcChange.Columns["myShelf2.ID"].Visible)
                                item.myShelf = item.myShelf2;
                            item.myShelf2 = null;
                        }
                        int result = await request.SaveRemoveSerialNumbers(invoiceChange);
                        // A positive result counts as saved; SetWDOC on the invoice details runs
                        // before the window closes, and any other result leaves the window open.
                        if (result > 0)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Τα παραστατικά αποθηκεύτηκαν!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            invoiceDetails.SetWDOC();
                            Close();

                        }
                        else
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Τα παραστατικά δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("SaveInvoiceClick", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
        #endregion


    }
}
