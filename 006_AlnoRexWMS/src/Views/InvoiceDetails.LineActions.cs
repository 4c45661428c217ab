/*
 * Handles the invoice line grid (gcItems) and the invoice-level commands of this view. Most
 * handlers edit the shared `lines` collection and `invoice` object, then call TotalChanged so that
 * invoice.TotalValue matches the lines. The discount handlers run in a fixed order: clear line
 * discounts, total the gross amount, derive the other discount field, apply the percentage to
 * every line, then total again. Cancel, delete and line removal first ask the server through
 * `request`, and they change local state or close the tab only when the server answers with
 * success. The layout commands turn the grid layout into text and store it per document type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevExpress.Xpf.Core.Native;
using System.Windows.Input;
using System.IO;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Windows;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Adds up every line as gross minus line discount A, then minus the header-derived
        /// Discount. For example, Quantity 2, Price 10, DiscountA 10 and Discount 5 give (20 - 2) *
        /// 0.95 = 17.1. The float sum reaches the decimal TotalValue through a culture-formatted
        /// string. If parsing fails, the catch shows the error box.
        /// </summary>
        public void TotalChanged()
        {
            try
            {
                float tempTotal = 0;
                foreach (Item item in lines)
                {
                    tempTotal += (((item.Quantity * item.Price) - ((item.Quantity * item.Price) * item.DiscountA / 100)) * ((100 - item.Discount) / 100));
                }
                // TotalValue is only written once the total editor exists, so a call made before
                // the control is built computes the sum and throws it away.
                if (teTotal != null)
                    invoice.TotalValue = decimal.Parse(tempTotal.ToString());
            }
            catch (Exception ex)
            {
                DXMessageBox.Show("Total Calc Error" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs after a grid row is committed. Every path ends with a recalculation of the total.
        /// </summary>
        private void GrvRows_RowUpdated(object sender, RowEventArgs e)
        {
            // A committed new-item row that never got a catalogue item (myItem null) is taken out
            // of `lines`, so only resolved items stay as lines.
            if (gcItems.View.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                Item row = e.Row as Item;
                if (row.myItem == null)
                {
                    lines.Remove(row);
                }
            }
            else
            {
                // When the focused row is not the new-item row, the pending edits are rolled back
                // on the view that raised the event.
                TableView tableView = (TableView)sender;
                tableView.CancelRowChanges();
            }
            TotalChanged();
        }
        /// <summary>
        /// Keyboard handling for the lines grid. It limits typing on unresolved lines and turns
        /// Return in the new-item row into an item lookup. It is async void, so any exception is
        /// caught here and only written to the console.
        /// </summary>
        private async void GrvRows_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                var focusedRow = gcItems.GetFocusedRow();
                Item focusedItem = focusedRow as Item;
                if (focusedItem != null)
                {


                    var view = (TableView)sender;
                    var fieldName = DataControlBase.CurrentColumnProperty.Name;
                    // A line without myItem can only be typed into in its Code or Description
                    // column. Keys in any other column are swallowed.
                    if (focusedItem.myItem == null && view.FocusedColumn.FieldName != "Code" && view.FocusedColumn.FieldName != "Description")
                    {
                        e.Handled = true;
                    }
                    if (e.Key == Key.Return)
                    {

                        if (AllowEdit)
                        {
                            if (this.gcItems.View.FocusedRowHandle == GridControl.NewItemRowHandle && e.Key == Key.Return)
                            {
                                // Only the focused search column supplies text, so the other
                                // search term stays empty. For example, Return in Code searches by
                                // code alone.
                                string code = "", descr = "";
                                if (view.FocusedColumn.FieldName == "Code")
                                    code = (string.IsNullOrEmpty(focusedItem.Code)) ? "" : focusedItem.Code;
                                else if (view.FocusedColumn.FieldName == "Description")
                                    descr = (string.IsNullOrEmpty(focusedItem.Description)) ? "" : focusedItem.Description;
                                var ds = await request.SearchItems(code, descr, "", parentWindow.currentUser.Username, "", "");
                                if (ds != null)
                                {
                                    // Exactly one match is added straight away through AddItem
                                    // with mode 1. No rows, several rows or a null DataSet all
                                    // open the SearchItems dialog instead.
                                    if (ds.Tables[0].Rows.Count == 1)
                                    {
                                        ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                                        // The index resolves to 0, so this takes the first row of
                                        // the table's default view, wrapped as a DataRowView for
                                        // AddItem.
                                        DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                                        rows.Add(drv);
                                        AddItem(rows, 1);
                                    }
                                    else
                                    {
                                        // The dialog gets the typed terms and runs its search
                                        // before it is shown, so it opens with results already
                                        // listed.
                                        SearchItems searchItems = new SearchItems(this);
                                        searchItems.teCode.Text = code;
                                        searchItems.teDescr.Text = descr;
                                        searchItems.Search();
                                        searchItems.ShowDialog();
                                    }
                                }
                                else
                                {
                                    SearchItems searchItems = new SearchItems(this);
                                    searchItems.teCode.Text = code;
                                    searchItems.teDescr.Text = descr;
                                    searchItems.Search();
                                    searchItems.ShowDialog();
                                }
                            }
                            // Runs on every Return while editing is allowed, not only after a
                            // lookup, so the total reflects any edit just made.
                            TotalChanged();
                        }
                    }
                }
                else if (e.Key == Key.Return)
                {
                    // With no line focused, Return opens an empty search dialog, but only when
                    // BOID is empty.
                    if (string.IsNullOrEmpty(this.BOID))
                    {
                        SearchItems searchItems = new SearchItems(this);
                        searchItems.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Puts the serial number picked in rows[0] on the focused line, then moves focus to the
        /// next line's SNCode editor so serials can be scanned one after another.
        /// </summary>
        public async void SelectSNInsert(ObservableCollection<DataRowView> rows, int mode = 0)
        {
            try
            {
                // A serial may appear on only one line. The check also matches the focused line
                // itself, so choosing the serial it already holds clears it. This path returns
                // before the focus moves.
                if (lines.Where(x => x.SNID == rows[0]["ID"].ToString()).Count() > 0)
                {
                    Item item2 = gcItems.GetFocusedRow() as Item;
                    item2.SNID = "";
                    item2.SNCode = "";
                    DXMessageBox.Show("Το συγκεκριμένο S/N το επιλέξατε ήδη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                Item item = gcItems.GetFocusedRow() as Item;
                item.SNID = rows[0]["ID"].ToString();
                // The code is read from the column named "Κωδικός" of the selected row, and the ID
                // from "ID".
                item.SNCode = rows[0]["Κωδικός"].ToString();
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // This block runs even when the assignment above threw and was reported, because it
            // sits in its own try.
            try
            {
                int currentRowHandle = gcItems.View.FocusedRowHandle;
                int nextRowHandle = currentRowHandle + 1;
                // Row handles are compared with VisibleRowCount. On the last row the grid is only
                // refreshed, so the assigned serial shows and no editor opens.
                if (nextRowHandle < gcItems.VisibleRowCount)
                {
                    gcItems.View.FocusedRowHandle = nextRowHandle;
                    var snColumn = gcItems.Columns["SNCode"];
                    if (snColumn != null)
                    {
                        ((TableView)gcItems.View).FocusedColumn = snColumn;
                        ((TableView)gcItems.View).ShowEditor();
                    }
                }
                else
                {
                    gcItems.RefreshData();
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Applies a header discount percentage on Return. Values above 100 are cut to 100.
        /// </summary>
        private void TeDiscPer_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (float.Parse(invoice.DiscountPercentage.ToString()) > 100)
                    invoice.DiscountPercentage = 100;
                // Line discounts are cleared first so that TotalChanged yields the gross total the
                // amount is based on.
                foreach (Item item in lines)
                {
                    item.Discount = 0;
                }
                TotalChanged();
                // For example, a gross total of 200 at 10% gives an invoice discount of 20.
                invoice.Discount = decimal.Parse((float.Parse(invoice.DiscountPercentage.ToString()) * float.Parse(invoice.TotalValue.ToString())/ 100).ToString());
                // Every line then gets the same percentage, so the second TotalChanged leaves the
                // net total in TotalValue: 180 in the example.
                foreach (Item item in lines)
                {
                    item.Discount = float.Parse(invoice.DiscountPercentage.ToString());
                }
                TotalChanged();
                gcItems.RefreshData();
            }
        }
        /// <summary>
        /// The reverse of the percentage handler: turns a typed discount amount into a percentage
        /// and spreads it over the lines.
        /// </summary>
        private void TeDisc_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                foreach (Item item in lines)
                {
                    item.Discount = 0;
                }
                TotalChanged();
                // The amount is compared with the gross total from the preceding recalculation and
                // capped at it, so the percentage is at most 100.
                if (float.Parse(invoice.Discount.ToString()) > float.Parse(invoice.TotalValue.ToString()))
                    invoice.Discount = invoice.TotalValue;
                // A zero total gives 0% and avoids a division by zero. For example, a gross total
                // of 200 with an amount of 50 gives 25%, and the lines then total 150.
                invoice.DiscountPercentage = invoice.TotalValue == 0 ? 0m : decimal.Parse((float.Parse(invoice.Discount.ToString()) / float.Parse(invoice.TotalValue.ToString()) * 100).ToString());
                foreach (Item item in lines)
                {
                    item.Discount = float.Parse(invoice.DiscountPercentage.ToString());
                }
                TotalChanged();
                gcItems.RefreshData();
            }
        }
        /// <summary>
        /// Removes the focused line after confirmation. This is allowed only while editing is
        /// enabled and the invoice is not a system invoice.
        /// </summary>
        private async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (AllowEdit && invoice.isSystem == false)
                {
                    MessageBoxResult resultQ = DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Γραμμής Παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (resultQ == MessageBoxResult.Yes)
                    {
                        Item selectedItem = gcItems.GetFocusedRow() as Item;
                        // A line with no ID has never been stored, so it starts as a success and
                        // is only dropped locally.
                        int result = 1;
                        if (!string.IsNullOrEmpty(selectedItem.ID))
                        {
                            // A stored line must be deleted on the server first. Any result other
                            // than 1 keeps the line and shows a failure message.
                            result = await request.RemoveItemFromWDod(selectedItem.ID);
                        }
                        if (result == 1)
                        {
                            lines.Remove(gcItems.GetFocusedRow() as Item);
                            TotalChanged();
                            gcItems.RefreshData();
                        }
                        else
                        {
                            DXMessageBox.Show("Αποτυχία", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Opens the item of the focused line in a main-window tab. If the line has no myItem, the
        /// exception is logged and shown.
        /// </summary>
        private async void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item row = gcItems.GetFocusedRow() as Item;
                {
                    string Type = "0";
                    System.Type TabType = typeof(ItemsDetails);
                    // The detail control is built by reflection with the item ID and the parent
                    // window as constructor arguments.
                    var instance = Activator.CreateInstance(TabType, row.myItem.ID, parentWindow);
                    TabModel tab = new TabModel("Είδος:" + row.myItem.ID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, Type);
                    bool found = false;
                    // Tabs are matched by their title, the same text built above. A match is
                    // selected instead of adding a second tab for the same item.
                    foreach (TabModel tabmodel in parentWindow.Tabs)
                    {
                        if (tabmodel.Title == "Είδος:" + row.myItem.ID)
                        {
                            tab = tabmodel;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        parentWindow.tbcMain.SelectedItem = tab;
                        parentWindow.CurrentTab = tab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(tab);
                        parentWindow.tbcMain.SelectedItem = tab;
                        parentWindow.CurrentTab = tab;
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the modal print window in label mode for the focused line's item ID.
        /// </summary>
        private async void PrintItemButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Item row = gcItems.GetFocusedRow() as Item;
                {
                    PrintWindow printWindow = new PrintWindow("Labels", row.myItem.ID);
                    printWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Only confirms and opens the authentication dialog, which receives this view. The
        /// cancellation is not done in this handler.
        /// </summary>
        private async void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να ακυρώσετε το παραστατικό;", "Ακύρωση παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    AuthenticateWindow authenticateWindow = new AuthenticateWindow(this);
                    authenticateWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("CancelInvoice", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Cancels the invoice identified by ID once the server allows it. The server check returns
        /// "OK" to proceed. Any other non-empty text is shown as the reason, and a null or empty
        /// reply does nothing.
        /// </summary>
        public async void CancelWMSInvoice()
        {
            try
            {
                string message = await request.CheckForCancelWMSInvoice(ID);
                if (!string.IsNullOrEmpty(message))
                {
                    if (message == "OK")
                    {
                        // The current user's full name is passed with the cancellation. On result
                        // 1 the current tab is closed.
                        int result = await request.CancelWMSInvoice(ID, parentWindow.currentUser.FullName);
                        if (result == 1)
                        {
                            DXMessageBox.Show("Το παραστατικό ακυρώθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            parentWindow.Tabs.Remove(parentWindow.CurrentTab);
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
                // Failures are only logged here and no message box is shown.
                AlnoRexWMS.Functions.SetError.NewError("CancelInvoice", ex?.ToString(), ex.Message);
            }
        }
        /// <summary>
        /// Deletes the invoice after a confirmation and the same server check pattern as
        /// cancellation, without an authentication step.
        /// </summary>
        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να διαγράψετε το παραστατικό;", "Διαγραφή παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    string message = await request.CheckForDeleteWMSInvoice(ID);
                    if (!string.IsNullOrEmpty(message))
                    {
                        if (message == "OK")
                        {
                            int result2 = await request.DeleteWMSInvoice(ID, parentWindow.currentUser.FullName);
                            if (result2 == 1)
                            {
                                DXMessageBox.Show("Το παραστατικό διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                // On success the current tab is closed.
                                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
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
                AlnoRexWMS.Functions.SetError.NewError("DeleteInvoice", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the modal print window in invoice mode for this invoice's ID.
        /// </summary>
        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                PrintWindow printWindow = new PrintWindow("Invoices",ID);
                {
                    printWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("PrintError", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the combo box list on a left mouse press, so one click shows the choices.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ComboBoxEdit ComboBoxEdit) ComboBoxEdit.IsPopupOpen = true;
        }
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Shows the grid view's print preview, owned by the parent window.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                AlnoRexWMS.Functions.SetError.NewError("ExportButton_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Stores the grid layout as text on the server, keyed by document type (WDOTID) and user
        /// name. A type must be chosen first.
        /// </summary>
        private async void SaveBRWLayoutClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(invoice.Type))
                {
                    DXMessageBox.Show("Επιλέξτε τύπο παραστατικού!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                int result = 0; string message = string.Empty;
                // The layout is written into a memory stream, rewound to the start, and read back
                // as text.
                MemoryStream str = new MemoryStream();
                gcItems.SaveLayoutToStream(str); 
                str.Seek(0, SeekOrigin.Begin); 
                StreamReader reader = new StreamReader(str); 
                string text = reader.ReadToEnd();
                using (new WaitCursor())
                {
                    try
                    {
                        // The request carries a single-row table. Empty values are sent as null.
                        DataSet ds = new DataSet();
                        DataTable dt = new DataTable();
                        dt.Columns.Add("WDOTID");
                        dt.Columns.Add("USERNAME");
                        dt.Columns.Add("LAYOUT");
                        DataRow dtr = dt.NewRow();
                        dtr["WDOTID"] = string.IsNullOrEmpty(invoice.Type) ? null : invoice.Type;
                        dtr["USERNAME"] = parentWindow.currentUser.Username;
                        dtr["LAYOUT"] = (string.IsNullOrEmpty(text) ? null : text);
                        dt.Rows.Add(dtr);
                        ds.Tables.Add(dt);
                        if (string.IsNullOrEmpty(message))
                        {
                            result = await request.SaveBrowsersLayout(ds);
                            // Only a result of 1 counts as saved.
                            if (result == 1)
                            {
                                DXMessageBox.Show("Η προβολή αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            else DXMessageBox.Show("Η προβολή δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Uses the same layout-to-text step as saving, then passes the document type and layout
        /// text to the assignment dialog.
        /// </summary>
        private async void AssignBRWLayoutClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(invoice.Type))
                {
                    DXMessageBox.Show("Επιλέξτε τύπο παραστατικού!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                MemoryStream str = new MemoryStream();
                gcItems.SaveLayoutToStream(str); str.Seek(0, SeekOrigin.Begin); StreamReader reader = new StreamReader(str);
                string text = reader.ReadToEnd();
                AssignInvoiceViewWindow assignInvoiceViewWindow = new AssignInvoiceViewWindow(invoice.Type,text);
                assignInvoiceViewWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("AssignBRWLayoutClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
