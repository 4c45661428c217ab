/*
 * Edits one sales document. The constructor fixes the document ID, generating a GUID for a new
 * one. Set fills the lookup combos before loading the stored header and lines, so each EditValue
 * finds its entry. The lines collection feeds the grid; SearchItems and SearchLot call back into
 * AddItem and SelectLot to change it, and removing a stored line goes to the service first. Saving
 * posts the header and all lines as one ComInvoice, with isNew carried along.
 */
using AlnoRex.Windows;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexUser.Windows;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using DevExpress.Xpf.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for ComInvoiceDetails.xaml: one sales document, its header and lines
    /// (GetInvoiceLines); it is saved with PostMobInsertComInvoice. An empty ID makes a new one.
    /// </summary>
    public partial class ComInvoiceDetails : UserControl
    {
        public ObservableCollection<Item> lines { get; set; }
        public MainWindow parentWindow;
        /// <summary>
        /// The customer's ID, taken from the stored document or from a lookup in the customer box;
        /// saving sends it as CustomerID.
        /// </summary>
        public string cusid;
        private readonly RestRequests request;
        private string Code, ID, Type;
        /// <summary>
        /// True until the first successful save, so later saves from the same tab carry false with
        /// the same ID.
        /// </summary>
        private bool isNew;

        public ComInvoiceDetails(string Code, string ID, DataRowView dataRow, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.ID = ID;
            this.Type = Type;
            this.parentWindow = parentWindow;
            isNew = string.IsNullOrEmpty(ID);
            // A new document gets its ID here, so saving and printing can use it before anything
            // is stored.
            if (isNew) this.ID = Guid.NewGuid().ToString();
            request = new RestRequests();
            lines = new ObservableCollection<Item>();
            InitializeComponent();
            gcItems.ItemsSource = lines;
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    ScreenTools.Fill(cbDot, await request.GetComInvoiceTypes("0"));
                    ScreenTools.Fill(cbWar, await request.GetWarehouse());
                    ScreenTools.Fill(cbPayment, await request.GetPaymentMethods());
                    ScreenTools.Fill(cbShipping, await request.GetShippingMethod());
                    ScreenTools.Fill(cbSlm, await request.GetSalesmen());
                    if (isNew)
                    {
                        teDate.DateTime = DateTime.Today;
                        // A new document only needs today's date; returning here also disposes the
                        // wait cursor.
                        return;
                    }
                    // Single quotes in the ID are doubled so it stays inside the quoted value of
                    // the condition.
                    DataSet ds = await request.FillMobileCombobox("*", "doc where id='" + ID.Replace("'", "''") + "'");
                    DataRow doc = ds.Tables[0].Rows[0];
                    cusid = ScreenTools.Text(doc, "CUSID");
                    DataSet dsCustomer = await request.GetCustomerDetails(cusid);
                    // The customer row stays null when the lookup fails or returns no rows.
                    DataRow customer = dsCustomer != null && dsCustomer.Tables.Count > 0 && dsCustomer.Tables[0].Rows.Count > 0 ? dsCustomer.Tables[0].Rows[0] : null;
                    teCus.Text = ScreenTools.Text(customer, "ΚΩΔΙΚΟΣ", "CODE") + " " + ScreenTools.Text(customer, "ΟΝΟΜΑ", "NAME");
                    getCustomerSites();
                    cbDot.EditValue = ScreenTools.Text(doc, "DOTID");
                    cbCusSite.EditValue = ScreenTools.Text(doc, "ADRID");
                    cbWar.EditValue = ScreenTools.Text(doc, "WARID");
                    cbPayment.EditValue = ScreenTools.Text(doc, "PAYMENTID", "PAYID");
                    cbShipping.EditValue = ScreenTools.Text(doc, "MBShippingMethodID");
                    cbSlm.EditValue = ScreenTools.Text(doc, "SLMID");
                    teNotes.Text = ScreenTools.Text(doc, "NOTES");
                    DateTime date;
                    // An unreadable CDATE leaves the date box as it was.
                    if (DateTime.TryParse(ScreenTools.Text(doc, "CDATE"), out date)) teDate.DateTime = date;
                    lines = ScreenTools.ReadLines(await request.GetInvoiceLines(ID));
                    // The grid still holds the collection made in the constructor, so it has to be
                    // bound to the new one.
                    gcItems.ItemsSource = lines;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeComInvoiceDetails", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public async void getCustomerSites()
        {
            if (!string.IsNullOrEmpty(cusid)) ScreenTools.Fill(cbCusSite, await request.GetCustomerSites(cusid));
        }

        /// <summary>
        /// Called by SearchItems with the items chosen there.
        /// </summary>
        public void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            ScreenTools.AddItems(lines, rows, mode);
        }

        /// <summary>
        /// Called by SearchLot with the lot chosen for the focused line.
        /// </summary>
        public void SelectLot(ObservableCollection<DataRowView> rows)
        {
            Item line = gcItems.SelectedItem as Item;
            ScreenTools.SetLot(line, rows);
            // Writing the same item back at its index raises a Replace change, so the grid redraws
            // the row with the new lot.
            if (line != null) lines[lines.IndexOf(line)] = line;
        }

        /// <summary>
        /// Enter in the customer box looks the typed code up (SearchCustomers); a single match
        /// becomes the document's customer.
        /// </summary>
        private async void TeCus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            DataSet ds = await request.SearchCustomers(teCus.Text, "", "", "", parentWindow.currentUser.Username);
            // Only exactly one match is taken; none or several show the warning and leave the
            // customer as it was.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count == 1)
            {
                DataRow row = ds.Tables[0].Rows[0];
                cusid = row["ID"].ToString();
                teCus.Text = ScreenTools.Text(row, "ΚΩΔΙΚΟΣ") + " " + ScreenTools.Text(row, "ΟΝΟΜΑ");
                getCustomerSites();
            }
            else DXMessageBox.Show("Δεν βρέθηκε ένας πελάτης με αυτόν τον κωδικό!", "Πελάτης", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private async void SaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Date takes the chosen day and Time the current clock time, both in the current
                // culture's short format; Device is the fixed text PCUserDevice.
                ComInvoice invoice = new ComInvoice
                {
                    ID = ID,
                    Device = "PCUserDevice",
                    Type = ScreenTools.Value(cbDot),
                    WarID = ScreenTools.Value(cbWar),
                    Payment = ScreenTools.Value(cbPayment),
                    ShippingMethodID = ScreenTools.Value(cbShipping),
                    CustomerID = cusid,
                    AddressID = ScreenTools.Value(cbCusSite),
                    SellerID = ScreenTools.Value(cbSlm),
                    Date = teDate.DateTime.ToShortDateString(),
                    Time = DateTime.Now.ToShortTimeString(),
                    Notes = teNotes.Text,
                    isNew = isNew,
                    Lines = lines
                };
                int result;
                using (new WaitCursor()) result = await request.PostComInvoice(invoice);
                // Any result other than 1 is reported as not saved.
                if (result == 1)
                {
                    isNew = false;
                    DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveComInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void AddItemClick(object sender, RoutedEventArgs e)
        {
            // SearchItems gets this view and hands its chosen rows back through AddItem.
            new SearchItems(this).ShowDialog();
        }

        private async void RemoveLineClick(object sender, RoutedEventArgs e)
        {
            Item line = gcItems.SelectedItem as Item;
            if (line == null) return;
            // A line with an MBID is first removed through the service, and it is kept if that
            // call does not return 1. A line without an MBID is only dropped from the grid.
            if (!string.IsNullOrEmpty(line.MBID) && await request.RemoveItemFromDoc(line.MBID) != 1)
            {
                DXMessageBox.Show("Η γραμμή δεν αφαιρέθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            lines.Remove(line);
        }

        private void LotClick(object sender, RoutedEventArgs e)
        {
            Item line = gcItems.SelectedItem as Item;
            // SearchLot gets the line's item ID and reports the chosen lot back through SelectLot.
            if (line != null) new SearchLot(this, line.ID).ShowDialog();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            // For a document not yet saved, this is the GUID made in the constructor.
            new PrintWindow("ComInvoices", ID).ShowDialog();
        }

        private async void DeleteClick(object sender, RoutedEventArgs e)
        {
            // Anything but Yes on the confirmation stops before the service is called.
            if (DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes) return;
            if (await request.DeleteInvoice(ID) == 1)
            {
                DXMessageBox.Show("Το παραστατικό διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                // Removes the main window's current tab from its Tabs after a successful delete.
                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
            }
            else DXMessageBox.Show("Το παραστατικό δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
