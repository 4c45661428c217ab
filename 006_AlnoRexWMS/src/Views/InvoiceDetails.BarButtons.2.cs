/*
 * Handles events for the invoice details view. Selecting a document in gcWDocTo or gcWDocFrom
 * loads that document's lines from request.GetWMSInvoiceLines into a detail grid, and
 * double-clicking a row in gcWDocFrom opens that document in its own tab. Other buttons send the
 * invoice to request.EpikairopoiisiWMSInvoice, open InvoiceTransformationWindow in transform or
 * merge mode, or move the lines to and from a CSV file split on WMSCSVSplitChar. The lot, serial
 * number and set buttons open search dialogs, which call back into the public SelectLot, SelectSN
 * and SelectSet; those methods and the remove buttons change the selected Item in gcItems, then
 * refresh the grid and call TotalChanged.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Counter for gcWDocTo selections. Each selection increments it before the await, so only
        /// the newest request's result is applied to gcItemsDetails.
        /// </summary>
        private int selectionVersion;
        /// <summary>
        /// Same counter as selectionVersion, kept separately for gcWDocFrom and gcItemsDetails2 so
        /// the two grids never cancel each other's loads.
        /// </summary>
        private int selectionVersion2;
        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                // The value is taken before the await. For example, selecting A gives version 1,
                // and selecting B before A's lines arrive gives 2. A's handler then sees 1 != 2
                // and drops its result, so a slow reply cannot overwrite a newer one.
                int version = ++selectionVersion;
                // With no selected row, row is null and the next line throws. The catch below logs
                // the error and shows it.
                DataRowView row = gcWDocTo.SelectedItem as DataRowView;
                // The document ID is read from the first column of the selected row by position,
                // not by name.
                var ID = row.Row.ItemArray[0].ToString();

                var dsWDod = await request.GetWMSInvoiceLines(ID);
                // Stale replies are checked for before any grid is touched, so an older result
                // never replaces a newer one.
                if (version != selectionVersion) return;

                if (dsWDod != null)
                {
                    // Only the first table of the returned set is shown. BestFitColumns runs right
                    // after binding so the widths match the new data.
                    gcItemsDetails.ItemsSource = dsWDod.Tables[0];
                    grvRowsDetails.BestFitColumns();

                    for (int i = 0; i < gcItemsDetails.Columns.Count; i++)
                    {
                        // Every column whose header contains "ID" is hidden, including key columns
                        // whose names merely contain those letters.
                        if (gcItemsDetails.Columns[i].HeaderCaption.ToString().Contains("ID"))
                            gcItemsDetails.Columns[i].Visible = false;
                    }

                    // Users whose type description is exactly "User" do not see the three named
                    // value columns. Other types see them.
                    if (parentWindow.currentUser.usertype.Description == "User")
                    {
                        // Indexing Columns by a name that the returned table lacks fails here, and
                        // the failure goes to the catch.
                        gcItemsDetails.Columns["ΤΙΜΗ"].Visible = false;
                        gcItemsDetails.Columns["ΕΚΠΤΩΣΗ"].Visible = false;
                        gcItemsDetails.Columns["ΕΚΠΤΩΣΗ_Α"].Visible = false;
                    }

                    // The Balance column is renamed and moved to visible position 9 on every load,
                    // because a new ItemsSource brings its own columns.
                    gcItemsDetails.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                    gcItemsDetails.Columns["Balance"].VisibleIndex = 9;

                }
                else
                {
                    // A null reply clears the grid, so lines from the previously selected document
                    // do not stay on screen.
                    gcItemsDetails.ItemsSource = null;
                }

            }
            catch (Exception ex)
            {
                // Every handler in this file reports errors the same way. SetError.NewError gets a
                // tag, the full exception text and the message, and then the message alone is
                // shown to the user.
                SetError.NewError("RowChangeError", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Opens the document double-clicked in gcWDocFrom as a new InvoiceDetails tab. If a tab
        /// with the same title is already open, that tab is selected instead.
        /// </summary>
        private void grvRows_MouseDoubleClick2(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcWDocFrom.SelectedItem as DataRowView;
                // Unlike the selection handlers, this reads the ID by column name.
                string categKode = row.Row["ID"].ToString();

                // invoicesWindow is passed on only when this view has one, so the child view gets
                // the same link back to the invoices list.
                object UC = invoicesWindow == null ? new InvoiceDetails("DOD_FROM_DOC", categKode, parentWindow, "1") :
                    new InvoiceDetails("DOD_FROM_DOC", categKode, parentWindow, "1", invoicesWindow);
                // The tab title is the prefix plus the ID. It is also the key used below to find
                // an open duplicate.
                TabModel tabModel = new TabModel("Παραστατικό:" + categKode, DevExpress.Utils.DefaultBoolean.True,
                    (UserControl)UC, "1");

                // The TabModel is built before the search. When a match is found it is replaced by
                // the existing tab, and the new view is discarded without being shown.
                bool temp = false;
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Παραστατικό:" + categKode)
                    {
                        tabModel = tab;
                        temp = true;
                        break;
                    }
                }

                if (temp)
                {
                    // Selecting the existing tab and returning means the same document never sits
                    // in two tabs.
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    return;
                }

                // The new tab is added before it is selected, because tbcMain can only select an
                // item that is in its Tabs collection.
                parentWindow.Tabs.Add(tabModel);
                parentWindow.tbcMain.SelectedItem = tabModel;
            }
            catch (Exception er)
            {
                SetError.NewError("OpenDetailsBrowser", er == null ? "" : er.ToString(), er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Same as GcItems_SelectionChanged, but for gcWDocFrom feeding gcItemsDetails2, with its
        /// own version counter.
        /// </summary>
        private async void GcItems_SelectionChanged2(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                // Uses selectionVersion2, so a selection in the other grid does not cancel this
                // load.
                int version = ++selectionVersion2;
                DataRowView row = gcWDocFrom.SelectedItem as DataRowView;
                var ID = row.Row.ItemArray[0].ToString();

                // The same request method serves both document grids. Only the target grid
                // differs.
                var dsWDod = await request.GetWMSInvoiceLines(ID);
                if (version != selectionVersion2) return;

                if (dsWDod != null)
                {
                    // gcItemsDetails2 is rebuilt on every reply, so the hiding and renaming below
                    // must run again each time.
                    gcItemsDetails2.ItemsSource = dsWDod.Tables[0];
                    grvRowsDetails2.BestFitColumns();

                    for (int i = 0; i < gcItemsDetails2.Columns.Count; i++)
                    {
                        // Hides every column whose header contains "ID", as in the first grid.
                        if (gcItemsDetails2.Columns[i].HeaderCaption.ToString().Contains("ID"))
                            gcItemsDetails2.Columns[i].Visible = false;
                    }

                    // The same user-type check and column hiding as in the first grid.
                    if (parentWindow.currentUser.usertype.Description == "User")
                    {
                        gcItemsDetails2.Columns["ΤΙΜΗ"].Visible = false;
                        gcItemsDetails2.Columns["ΕΚΠΤΩΣΗ"].Visible = false;
                        gcItemsDetails2.Columns["ΕΚΠΤΩΣΗ_Α"].Visible = false;
                    }

                    // The Balance column gets the same caption and position 9 as in the first
                    // grid.
                    gcItemsDetails2.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                    gcItemsDetails2.Columns["Balance"].VisibleIndex = 9;

                }
                else
                {
                    // A null reply empties gcItemsDetails2.
                    gcItemsDetails2.ItemsSource = null;
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("RowChangeError", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Sends this view's invoice ID to request.EpikairopoiisiWMSInvoice. A result of 1 counts
        /// as success; any other value shows the failure message.
        /// </summary>
        private async void BtnEpikairopoisi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int result = await request.EpikairopoiisiWMSInvoice(ID);

                if (result == 1)
                {
                    DXMessageBox.Show("Το παραστατικό επικαιροποιήθηκε επιτυχώς",
                        "Επιτυχία!",
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    // On success the current tab is removed, which closes this view. The user must
                    // reopen the document to see its new state.
                    parentWindow.Tabs.Remove(parentWindow.CurrentTab);
                }
                else DXMessageBox.Show("Το παραστατικό δεν επικαιροποιήθηκε",
                   "Αποτυχία!",
                   MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (Exception err)
            {
                SetError.NewError("EpikairopoiisiInvoice", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private async void BtnTransformation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // invoice.Lines is refreshed from the view's lines first, so the copy handed to
                // the window holds the lines as edited on screen.
                invoice.Lines = lines;

                // The last argument false selects transform mode. ShowDialog blocks until the
                // window closes, and `this` is passed so the window can reach back into this view.
                InvoiceTransformationWindow invoiceTransformationWindow = new InvoiceTransformationWindow(parentWindow, invoice.Copy(), this, false);
                invoiceTransformationWindow.ShowDialog();
            }
            catch (Exception err)
            {
                // The error tag here is the same as the one used by BtnEpikairopoisi_Click.
                SetError.NewError("EpikairopoiisiInvoice", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private async void BtnMerge_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same preparation as BtnTransformation_Click, so the merge also starts from the
                // current on-screen lines.
                invoice.Lines = lines;

                // Same window as the transform button. The true argument selects merge mode.
                InvoiceTransformationWindow invoiceTransformationWindow = new InvoiceTransformationWindow(parentWindow, invoice.Copy(), this, true);
                invoiceTransformationWindow.ShowDialog();
            }
            catch (Exception err)
            {
                // The error tag here is the same as the one used by BtnEpikairopoisi_Click.
                SetError.NewError("EpikairopoiisiInvoice", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Paints the background of PQuantity cells khaki. Setting Handled stops the default
        /// appearance for that property, and every other property and column keeps the default.
        /// </summary>
        private void GrvRows_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            try
            {
                // The check covers both the property and the field name, so only the background of
                // that one column changes.
                if (e.Property == TextElement.BackgroundProperty &&
                    e.Column.FieldName == "PQuantity")
                {
                    e.Result = Brushes.Khaki;
                    e.Handled = true;
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads a CSV file into a DataTable and passes its rows to AddItem with the argument 3.
        /// The first line gives the column names, and each later line becomes one row.
        /// </summary>
        private void BtImportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "CSV files (*.csv)|*.csv";
                // The dialog opens in the user's Documents folder. If it is cancelled,
                // GetValueOrDefault gives false and nothing is imported.
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                // Everything below runs only when a file was chosen.
                if (openFileDialog.ShowDialog().GetValueOrDefault())
                {

                    // The table starts with no columns; the header line of the file creates them.
                    DataTable csvData = new DataTable();
                    string inputLine;
                    string path = openFileDialog.FileName;

                    // The file is read with Encoding.Default, the system's ANSI code page, so it
                    // must be saved in that encoding for non-ASCII codes to read correctly.
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(path, Encoding.Default))
                    {
                        while (!sr.EndOfStream)
                        {
                            // ReadToEnd takes the whole file, so the while loop body runs only
                            // once.
                            inputLine = sr.ReadToEnd().ToString();
                            // Carriage returns are removed and lines are split on '\n', so CRLF
                            // files give the same fields as LF files.
                            // The loop below skips the final segment only when it is empty, as it
                            // is when the file ends with a newline.
                            var arrData = inputLine.Replace("\r", "").Split('\n');

                            // Loop thru the list
                            for (int i = 0; i < arrData.Count() - (arrData.Last() == "" ? 1 : 0); i++)
                            {
                                // Split each list element using the split character into a string array
                                string[] dataValue = arrData[i].Split(WMSCSVSplitChar[0]);

                                // For the first list, insert all elements as column names
                                if (i == 0)
                                {
                                    // For a header such as "CODE;QUANTITY" with ';' as the split
                                    // character, this creates two columns named CODE and QUANTITY.
                                    // Two equal names in the header make Columns.Add throw, which
                                    // ends the import through the catch.
                                    for (int j = 0; j < dataValue.Count(); j++)
                                    {
                                        // Column names come straight from the file with no
                                        // trimming, so a space before a name stays part of it.
                                        csvData.Columns.Add(dataValue[j]);
                                    }
                                }
                                else
                                {
                                    // Insert dataValue into datatable
                                    DataRow data = csvData.NewRow();
                                    // Fields are placed by position. A line with fewer fields than
                                    // the header leaves its last columns as DBNull, and one with
                                    // more fields fails on the extra index and ends the whole
                                    // import.
                                    for (int k = 0; k < dataValue.Count(); k++)
                                    {
                                        // Every value is stored as a string. Any conversion to
                                        // numbers is left to the code that receives the rows.
                                        data[k] = dataValue[k].ToString();
                                    }
                                    // A blank line in the middle of the file still becomes a row,
                                    // with a single empty first field.
                                    csvData.Rows.Add(data);
                                }
                            }
                        }
                    }

                    // DefaultView has no sort or filter here, so a row's index in Rows is also its
                    // index in the view. Each DataRow is paired with its own DataRowView.
                    ObservableCollection<DataRowView> list = new ObservableCollection<DataRowView>();
                    foreach (DataRow kar in csvData.Rows)
                    {
                        list.Add(csvData.DefaultView[csvData.Rows.IndexOf(kar)]);
                    }
                    // No rows are added to the view if the file is cancelled or the import fails.
                    AddItem(list, 3);
                }

            }
            catch (Exception csv)
            {
                SetError.NewError("Import Csv Click", csv == null ? "" : csv.ToString(), csv.Message);
                DXMessageBox.Show(csv.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Writes the current lines as a two-column CSV of code and quantity, using the same
        /// separator as the import.
        /// </summary>
        private void BtExportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is a save dialog despite the variable name; its filter and start
                // folder match the import.
                SaveFileDialog openFileDialog = new SaveFileDialog();
                openFileDialog.Filter = "CSV files (*.csv)|*.csv";
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (openFileDialog.ShowDialog().GetValueOrDefault())
                {
                    // The header joins the names with the whole WMSCSVSplitChar string, while the
                    // import splits on its first character only. Files round-trip as long as the
                    // string is one character long.
                    string output2 = "CODE" + WMSCSVSplitChar + "QUANTITY";

                    System.IO.StreamWriter csv = null;
                    // The writer opens in overwrite mode. Choosing an existing file replaces its
                    // current content.
                    csv = new System.IO.StreamWriter(openFileDialog.FileName, false, Encoding.Default);

                    // The header is written first, so the file can be read back by
                    // BtImportCsv_Click, which takes its first line as column names.
                    csv.WriteLine(output2);

                    // One line per entry in lines, in their current order, written with the
                    // default ToString of Quantity.
                    foreach (Item item in lines)
                    {
                        csv.WriteLine(item.Code + WMSCSVSplitChar + item.Quantity.ToString());
                    }

                    // Close flushes the buffered text to disk. The success message is shown only
                    // after this.
                    csv.Close();
                    DXMessageBox.Show("Το csv αποθηκεύτηκε με επιτυχία!",
                            "Επιτυχία!",
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }

            }
            catch (Exception ex)
            {
                // An error in the middle of writing lands here after some lines may already be in
                // the file.
                SetError.NewError("Export Csv Click", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        // ---------------------------- Lot --------------------------------------

        private void SelectLotClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Lot, SN and Set handlers all act on the Item selected in gcItems. With no
                // selection, item is null and the catch reports it.
                var item = gcItems.SelectedItem as Item;

                // The lot search opens only for lot-tracked items that have an item ID in myItem.
                if (item.isLotTracking && !string.IsNullOrEmpty(item.myItem.ID))
                {
                    // SearchLot gets this view so it can call SelectLot with the chosen rows.
                    SearchLot searchLot = new SearchLot(this, item.myItem.ID);
                    searchLot.ShowDialog();
                }

            }
            catch (Exception err)
            {
                SetError.NewError("SelectLotClick", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Called by SearchLot with the chosen rows. Only the first row is used, and an empty
        /// collection throws, which the catch reports.
        /// </summary>
        public void SelectLot(ObservableCollection<DataRowView> rows)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                // The lot is stored as both its ID and its displayed code, read by column name
                // from the search result.
                item.LotID = rows[0]["ID"].ToString();
                item.LotCode = rows[0]["Κωδικός"].ToString();
            }
            catch (Exception erro1)
            {
                SetError.NewError("SelectLot", erro1 == null ? "" : erro1.ToString(), erro1.Message);
                DXMessageBox.Show(erro1.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // The refresh is in its own try block, so the grid and totals update even when the
            // assignment above failed.
            try
            {
                // Clearing the focused row before RefreshData means no cell is left in edit
                // holding the old lot values.
                grvRows.FocusedRow = null;

                gcItems.RefreshData();
                // TotalChanged runs after every lot, serial number or set change, so the totals
                // follow the edited line.
                TotalChanged();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Clears the lot of the selected line, but only when the line's ID is empty. Lines with an
        /// ID keep their lot, and the grid is refreshed either way.
        /// </summary>
        private void RemoveLotClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                if (string.IsNullOrEmpty(item.ID))
                {
                    item.LotID = "";
                    item.LotCode = "";
                }

            }
            catch (Exception err)
            {
                SetError.NewError("RemoveLotClick", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                // Same refresh sequence as SelectLot.
                grvRows.FocusedRow = null;

                gcItems.RefreshData();
                TotalChanged();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        // ---------------------------- Serial Number -----------------------------

        private void SelectSNClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                // The serial number search needs serial tracking, an item ID in myItem, and an
                // empty line ID. A line with an ID cannot get a new serial number here.
                if (item.isSNTracking && !string.IsNullOrEmpty(item.myItem.ID) && string.IsNullOrEmpty(item.ID))
                {
                    // SearchSerialNumber calls SelectSN with the chosen rows.
                    SearchSerialNumber searchSerialNumber = new SearchSerialNumber(this, item.myItem.ID);
                    searchSerialNumber.ShowDialog();
                }

            }
            catch (Exception err)
            {
                SetError.NewError("SelectSNClick", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Sets the serial number of the selected line from the first chosen row, then refreshes
        /// the grid and totals as SelectLot does.
        /// </summary>
        public void SelectSN(ObservableCollection<DataRowView> rows)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                // The serial number ID and code come from the same column names the lot search
                // uses.
                item.SNID = rows[0]["ID"].ToString();
                item.SNCode = rows[0]["Κωδικός"].ToString();
            }
            catch (Exception erro1)
            {
                SetError.NewError("SelectSN", erro1 == null ? "" : erro1.ToString(), erro1.Message);
                DXMessageBox.Show(erro1.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                // Same refresh sequence as SelectLot.
                grvRows.FocusedRow = null;

                gcItems.RefreshData();
                TotalChanged();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Clears the serial number of the selected line only when its ID is empty. The refresh
        /// below runs either way.
        /// </summary>
        private void RemoveSNClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                if (string.IsNullOrEmpty(item.ID))
                {
                    item.SNID = "";
                    item.SNCode = "";
                }
            }
            catch (Exception err)
            {
                // The error tag here is the lot handler's, so errors from this handler are logged
                // under that name.
                SetError.NewError("RemoveLotClick", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                // Same refresh sequence as SelectLot.
                grvRows.FocusedRow = null;

                gcItems.RefreshData();
                TotalChanged();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        // ---------------------------- Set Code ------------------------------------
        private void SelectSetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                // The set search opens only when the line already has an ID. The serial number
                // search requires the opposite.
                if (!string.IsNullOrEmpty(item.ID))
                {
                    // SearchSet gets myItem.ID and calls SelectSet with the chosen rows.
                    SearchSet searchLot = new SearchSet(this, item.myItem.ID);
                    searchLot.ShowDialog();
                }

            }
            catch (Exception err)
            {
                SetError.NewError("SelectLotClick", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Copies the set's ID, code and description from the first chosen row into the selected
        /// line, then refreshes the grid and totals.
        /// </summary>
        public void SelectSet(ObservableCollection<DataRowView> rows)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                // The set ID is read from a column named SetID, unlike the lot and serial number
                // results, which use ID.
                item.SetItemID = rows[0]["SetID"].ToString();
                item.SetCode = rows[0]["Κωδικός"].ToString();
                item.SetNotes = rows[0]["Περιγραφή"].ToString();
            }
            catch (Exception erro1)
            {
                SetError.NewError("SelectSet", erro1 == null ? "" : erro1.ToString(), erro1.Message);
                DXMessageBox.Show(erro1.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // Refreshes even if the copy failed, as the other Select methods do.
            try
            {
                grvRows.FocusedRow = null;

                gcItems.RefreshData();
                TotalChanged();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Clears all three set fields without any check on the line's ID, unlike the lot and
        /// serial number remove buttons.
        /// </summary>
        private void RemoveSetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                item.SetItemID = "";
                item.SetCode = "";
                item.SetNotes = "";

            }
            catch (Exception err)
            {
                SetError.NewError("RemoveSetClick", err == null ? "" : err.ToString(), err.Message);
                DXMessageBox.Show(err.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                // Same refresh sequence as SelectLot.
                grvRows.FocusedRow = null;

                gcItems.RefreshData();
                TotalChanged();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Opens the quality check window for the selected line when it has a PPEHID. Lines without
        /// one get no window and no message.
        /// </summary>
        private void QualityCheckButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = gcItems.SelectedItem as Item;

                if (!string.IsNullOrEmpty(item.PPEHID))
                {
                    // The item, its PPEHID, this view and its current QualityCheckLines all go to
                    // the window; ShowDialog blocks until it closes.
                    QualityCheckLineWindow qualityCheckLineWindow = new QualityCheckLineWindow(item, item.PPEHID, this, item.QualityCheckLines);
                    qualityCheckLineWindow.ShowDialog();
                }

            }
            catch (Exception error)
            {
                SetError.NewError("QualityCheckButton_Click", error == null ? "" : error.ToString(), error.Message);
                DXMessageBox.Show(error.Message, "Σφάλμα!",
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


    }
}
