/*
 * Edits one item document between warehouses inside a tab. The constructor decides whether the
 * document is new and gives a new one a GUID. Set fills the type and the two warehouse combos and,
 * for an existing document, reads the header row and the lines. The SearchItems and SearchLot
 * dialogs call back AddItem and SelectLot to change the bound lines collection. SaveClick posts an
 * ItemInvoice built from the controls. Line removal and document deletion go to the server first,
 * and the screen changes only when that call returns 1.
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
    /// Interaction logic for ItemInvoiceDetails.xaml: one item (warehouse) document, its header and
    /// lines (GetInvoiceLines); it is saved with PostMobInsertItemInvoice. An empty ID makes a new one.
    /// </summary>
    public partial class ItemInvoiceDetails : UserControl
    {
        /// <summary>
        /// Set replaces this collection when loading an existing document and rebinds gcItems;
        /// AddItem, SelectLot and SaveClick always read the current instance through this property.
        /// </summary>
        public ObservableCollection<Item> lines { get; set; }
        public MainWindow parentWindow;
        private readonly RestRequests request;
        private string Code, ID, Type;
        private bool isNew;

        public ItemInvoiceDetails(string Code, string ID, DataRowView dataRow, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.ID = ID;
            this.Type = Type;
            this.parentWindow = parentWindow;
            isNew = string.IsNullOrEmpty(ID);
            // The ID exists from the start, so saving, printing and deleting a new document all
            // refer to the same GUID.
            if (isNew) this.ID = Guid.NewGuid().ToString();
            request = new RestRequests();
            lines = new ObservableCollection<Item>();
            InitializeComponent();
            // Bound before Set, which is async and returns to the constructor at its first await,
            // so the grid has an empty list while loading runs.
            gcItems.ItemsSource = lines;
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    ScreenTools.Fill(cbDot, await request.GetItemInvoicetypes());
                    // One warehouse request feeds both combos, so the source and the delivery
                    // warehouse offer the same entries.
                    DataSet dsWarehouses = await request.GetWarehouse();
                    ScreenTools.Fill(cbWar, dsWarehouses);
                    ScreenTools.Fill(cbWar2, dsWarehouses);
                    // A new document only gets today's date; the return inside using still
                    // disposes the WaitCursor.
                    if (isNew)
                    {
                        teDate.DateTime = DateTime.Today;
                        return;
                    }
                    // Single quotes in ID are doubled so it stays one SQL literal; with no
                    // matching row, Rows[0] throws and the catch reports it.
                    DataSet ds = await request.FillMobileCombobox("*", "doc where id='" + ID.Replace("'", "''") + "'");
                    DataRow doc = ds.Tables[0].Rows[0];
                    cbDot.EditValue = ScreenTools.Text(doc, "DOTID");
                    cbWar.EditValue = ScreenTools.Text(doc, "WARID");
                    // WARID2 fills the second warehouse combo, which SaveClick sends as
                    // DeliveryWarehouseID.
                    cbWar2.EditValue = ScreenTools.Text(doc, "WARID2");
                    teNotes.Text = ScreenTools.Text(doc, "NOTES");
                    DateTime date;
                    // Parsed with the current culture; a CDATE that does not parse leaves teDate
                    // unchanged.
                    if (DateTime.TryParse(ScreenTools.Text(doc, "CDATE"), out date)) teDate.DateTime = date;
                    // ReadLines returns a new collection, so the grid must be rebound to it.
                    lines = ScreenTools.ReadLines(await request.GetInvoiceLines(ID));
                    gcItems.ItemsSource = lines;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeItemInvoiceDetails", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Called by SearchItems with the items chosen there.
        /// </summary>
        public void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            // Lines added here go into the bound collection and show in the grid at once; mode is
            // passed through unchanged.
            ScreenTools.AddItems(lines, rows, mode);
        }

        /// <summary>
        /// Called by SearchLot with the lot chosen for the focused line.
        /// </summary>
        public void SelectLot(ObservableCollection<DataRowView> rows)
        {
            // Assigning the object back at its own index raises a Replace change on the
            // ObservableCollection, so the grid redraws the row with the lot set by SetLot; with
            // no focused line nothing is written back.
            Item line = gcItems.SelectedItem as Item;
            ScreenTools.SetLot(line, rows);
            if (line != null) lines[lines.IndexOf(line)] = line;
        }

        private async void SaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike the purchase document, this invoice carries no Time and no isNew flag;
                // Date uses the current culture's short date format and Lines is the bound
                // collection itself.
                ItemInvoice invoice = new ItemInvoice
                {
                    ID = ID,
                    Device = "PCUserDevice",
                    Type = ScreenTools.Value(cbDot),
                    WarehouseID = ScreenTools.Value(cbWar),
                    DeliveryWarehouseID = ScreenTools.Value(cbWar2),
                    Date = teDate.DateTime.ToShortDateString(),
                    Notes = teNotes.Text,
                    Lines = lines
                };
                int result;
                using (new WaitCursor()) result = await request.PostItemInvoice(invoice);
                if (result == 1)
                {
                    isNew = false;
                    DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveItemInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void AddItemClick(object sender, RoutedEventArgs e)
        {
            new SearchItems(this).ShowDialog();
        }

        private async void RemoveLineClick(object sender, RoutedEventArgs e)
        {
            Item line = gcItems.SelectedItem as Item;
            if (line == null) return;
            // A line with an MBID is stored on the server and is removed there first; a line
            // without one is only dropped locally. Any result other than 1 keeps the line.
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
            if (line != null) new SearchLot(this, line.ID).ShowDialog();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            // The report name "ItemInvoices" and this document's ID go to PrintWindow, for a new
            // unsaved document as well.
            new PrintWindow("ItemInvoices", ID).ShowDialog();
        }

        private async void DeleteClick(object sender, RoutedEventArgs e)
        {
            // Only a Yes answer continues. On success the main window's current tab is removed;
            // otherwise it stays open.
            if (DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes) return;
            if (await request.DeleteInvoice(ID) == 1)
            {
                DXMessageBox.Show("Το παραστατικό διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
            }
            else DXMessageBox.Show("Το παραστατικό δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
