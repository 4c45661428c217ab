/*
 * Lets the user swap the serial numbers on invoice lines that are not yet fully processed, either
 * by saving new one-unit lines or by pointing a line at an existing document row. The constructor
 * copies the qualifying selected lines, and Set then loads shelf choices, fetches candidate rows
 * for the grid and builds the expanded insert lines. Save sends the insert and remove line sets
 * together, while a double-click on a candidate row replaces the first removed line directly.
 * Either path, on a positive result, refreshes the parent invoice details and closes the window;
 * errors are logged and shown in a message box.
 */
using DevExpress.Xpf.Controls;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Views;
using RestSharp;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for ReplaceSerialNumberWindow.xaml
    /// </summary>
    public partial class ReplaceSerialNumberWindow : ThemedWindow
    {
        string DOCID;
        RestRequests request;
        DataSet dsInvoiceTypes;
        DataSet dsSettings;
        InvoiceDetails invoiceDetails;
        public ObservableCollection<Model> Shelves { get; set; }
        public ObservableCollection<Model> Departments;
        MainWindow parentWindow;
        private String ParagwgiID;
        private String AnalwsiID;
        /// <summary>
        /// Copies of the selected lines whose Quantity exceeds PQuantity; these are the lines being
        /// replaced, so edits here do not touch the caller's items.
        /// </summary>
        private ObservableCollection<Item> removeItems;
        /// <summary>
        /// One-unit lines built from removeItems in Set; stays null until Set reaches that step,
        /// and it is what the save sends as the new lines.
        /// </summary>
        private ObservableCollection<Item> insertItems;

        public ReplaceSerialNumberWindow(MainWindow parentWindow, InvoiceDetails invoiceDetails, String DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            // A line with Quantity 5 and PQuantity 5 is dropped; one with 5 and 3 is kept.
            removeItems  = new ObservableCollection<Item>(selectedItems.Where(x=>x.Quantity - x.PQuantity  > 0).Select(i => i.Copy())); 
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                Shelves = new ObservableCollection<Model>();
              
                Shelves.Clear();
                // Shelves come from the delivery warehouse when one is set, otherwise from the
                // invoice's own warehouse.
                String WARIDForShelves = !string.IsNullOrEmpty(invoiceDetails.invoice.DeliveryWarehouseID) ? invoiceDetails.invoice.DeliveryWarehouseID : invoiceDetails.invoice.WarehouseID;
                // The warehouse ID is spliced into the query text, so the shelf query runs only
                // when the ID is non-empty and made solely of letters, digits and hyphens;
                // otherwise no shelves load and both shelf pickers stay empty.
                bool safeWarid = !string.IsNullOrEmpty(WARIDForShelves) && WARIDForShelves.All(c => char.IsLetterOrDigit(c) || c == '-');
                DataSet dsShelves = safeWarid ? await request.FillMobileCombobox("shelf.id,shelf.code,war.notes", " shelf inner join war on war.id=warid where Warid='" + WARIDForShelves + "'") : null;
                if (dsShelves != null)
                {
                    foreach (DataRow row in dsShelves.Tables[0].Rows)
                    {
                        Shelves.Add(new Model()
                        {
                            ID = row["ID"].ToString().ToLower(),
                            Description = row["Code"].ToString() + "(" + row["notes"].ToString() + ")",
                        });
                    }
                }
                insertItems = new ObservableCollection<Item>();
                // Candidates are looked up only for the first removed line's item and serial; an
                // empty removeItems throws here and ends in the catch below.
                DataSet dsAvailableSN = await request.GetWdocsToReplace(WARIDForShelves, invoiceDetails.invoice.ID, removeItems[0].myItem.ID, removeItems[0].SNID, invoiceDetails.WMSTypeCode);

                foreach (Item item in removeItems)
                {
                    // Every one-unit copy of a line shares this new ID, and the source line
                    // records it in ToWDODID, linking removed and inserted lines.
                    string id = Guid.NewGuid().ToString();
                    item.ToWDODID = id;
                    // Splits a line into single units. For Quantity 3 and Price 30 this yields
                    // three lines of Quantity 1 and Price 10, each keeping the old SNCode in
                    // SNCodeFrom.
                    for (int i = 0; i < item.Quantity; i++) {
                        Item itemtoadd = item.Copy();
                        itemtoadd.ID = id;
                        itemtoadd.Quantity = 1;
                        itemtoadd.Price = item.Price / item.Quantity;
                        itemtoadd.SNCodeFrom = item.SNCode;
                        itemtoadd.PickingWDODID = itemtoadd.PARENTDODID;
                        itemtoadd.ToWDODID = null;
                        insertItems.Add(itemtoadd);
                    }
                }
                // When goods move to a different delivery warehouse, the remove grid shows the
                // second shelf column instead of the first.
                if (!string.IsNullOrEmpty(invoiceDetails.invoice.DeliveryWarehouseID) && invoiceDetails.invoice.DeliveryWarehouseID != invoiceDetails.invoice.WarehouseID)
                {
                    gcRemove.Columns["myShelf.ID"].Visible = false;
                    gcRemove.Columns["myShelf2.ID"].Visible = true;
                }
                else
                {
                    gcRemove.Columns["myShelf.ID"].Visible = true;
                    gcRemove.Columns["myShelf2.ID"].Visible = false;

                }

                // Candidate rows bind as a DataTable, so the double-click handler reads them back
                // as DataRowView.
                gcInsert.ItemsSource = dsAvailableSN.Tables[0];
                gcRemove.ItemsSource = removeItems;
                cbShelf.ItemsSource = Shelves;
                cbShelf.ValueMember = "ID";
                cbShelf.DisplayMember = "Description";
                // Both shelf pickers share the same Shelves collection.
                cbShelf2.ItemsSource = Shelves;
                cbShelf2.ValueMember = "ID";
                cbShelf2.DisplayMember = "Description";

            }
            catch (Exception ex)
            {
                SetError.NewError("ReplaceSerialNumberWindow", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // SaveReplaceSN has its own error handling, so most failures are reported there
                // rather than in this catch.
                SaveReplaceSN();
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        private async void SaveReplaceSN()
        {
            try
            {
                using (new WaitCursor())
                {
                    string message = "";

                    // Two header copies are made so the removed lines and the inserted lines
                    // travel to the server as separate invoices with the same header data.
                    WMSInvoice RemovedLines = invoiceDetails.invoice.Copy();
                    WMSInvoice invoice = invoiceDetails.invoice.Copy();
                    invoice.Lines.Clear();
                    RemovedLines.Lines.Clear();
                    if (string.IsNullOrEmpty(message))
                    {
                        // Lines are assigned, not merged, so each copy carries only the window's
                        // lines and none from the original invoice.
                        RemovedLines.Lines = removeItems;
                        invoice.Lines = insertItems;
                        invoice.CreatedUsername = parentWindow.currentUser.FullName;
                        RemovedLines.CreatedUsername = parentWindow.currentUser.FullName;
                        var result = await request.SaveInsertSNToWdod(invoice, RemovedLines);
                        // A positive result counts as success; zero or less leaves the window open
                        // with an error message.
                        if (result>0)
                        {
                            DXMessageBox.Show("Το/Τα Serial Number ανατέθηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            invoiceDetails.SetWDOC();
                            this.Close();
                        }
                        else
                        {
                            DXMessageBox.Show("Το/Τα Serial Number δεν ανατέθηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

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
                SetError.NewError("SaveInvoiceClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Replaces the first removed line's serial with the one on the double-clicked candidate
        /// row; with no selected row, row is null and the resulting exception is shown by the
        /// catch.
        /// </summary>
        private async void grvParagwgi_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                var row = gcInsert.SelectedItem as DataRowView;
                var myrow = row.Row;

                string WDODIDTO = myrow["WDODID"].ToString();
                // Only the first removed line is used as the source, even when several lines were
                // selected.
                string WDODIDFROM = removeItems[0].ID;
                var result = await request.ReplaceSerialNumbers(WDODIDFROM,WDODIDTO);

                if (result > 0)
                {
                    DXMessageBox.Show("Το/Τα Serial Number αντικαταστάθηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Refreshes the parent's document data before closing so it shows the replaced
                    // serial.
                    invoiceDetails.SetWDOC();
                    this.Close();
                }
                else
                {
                    DXMessageBox.Show("Το/Τα Serial Number δεν αντικαταστάθηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
