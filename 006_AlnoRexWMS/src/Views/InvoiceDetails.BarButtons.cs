/*
 * Handles the toolbar and grid actions of the invoice details view. One handler switches the
 * invoice's Epikairopoiisi state on the server and reloads the view on success. Others open the
 * transformation or merge dialog, or move the grid's lines to and from a CSV file split by
 * WMSCSVSplitChar. The rest attach or clear a lot, serial number, set or quality check on the
 * focused grid row. The search windows receive this view, and the public SelectLot, SelectSN and
 * SelectSet methods write the chosen row onto the focused Item, then clear focus, refresh the grid
 * and call TotalChanged in a second try block.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using DevExpress.Mvvm;
using Microsoft.Win32;
using CrystalDecisions.Shared;
using System.ComponentModel.Design;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Picks the opposite of the invoice's current state, sends it for this invoice ID, and
        /// shows a message matching the mode and the outcome.
        /// </summary>
        private async void BtnEpikairopoisi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null IsEpikairopoiimeno counts as false, so an invoice with no recorded state
                // gets Mode 1.
                int Mode = (invoice.IsEpikairopoiimeno ?? false) ? 0 : 1;//Mode 0 από-επικαιροποίησης Mode 1 επικαιροποίησης
                int result = await request.EpikairopoiisiWMSInvoice(ID, Mode);

                // Only a return value of exactly 1 counts as success; any other value takes the
                // failure branch and leaves the view as it is.
                if (result == 1)
                {
                    if (Mode == 0)
                        DXMessageBox.Show("Το παραστατικό από-επικαιροποιήθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    else
                        DXMessageBox.Show("Το παραστατικό επικαιροποιήθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Set runs only after a successful call, so the view is reloaded only when the
                    // server state has changed.
                    Set();
                }
                else
                {
                    if (Mode == 0)
                        DXMessageBox.Show("Το παραστατικό δεν από-επικαιροποιήθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                        DXMessageBox.Show("Το παραστατικό δεν επικαιροποιήθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                // Logs the full exception text together with its message, then shows the message
                // to the user.
                Functions.SetError.NewError("EpikairopoiisiInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the transformation dialog modally; the false last argument separates it from the
        /// merge handler, which passes true to the same window.
        /// </summary>
        private async void BtnTransformation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stores the grid's current lines on the invoice before copying it, so the dialog
                // works from what is on screen. The dialog receives invoice.Copy() rather than the
                // invoice field itself.
                invoice.Lines = lines;
                InvoiceTransformationWindow wind = new InvoiceTransformationWindow(parentWindow, invoice.Copy(), this, false);
                wind.ShowDialog();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("EpikairopoiisiInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as the transformation handler, but passes true as the last argument to open
        /// the window in merge mode.
        /// </summary>
        private async void BtnMerge_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                invoice.Lines = lines;
                InvoiceTransformationWindow wind = new InvoiceTransformationWindow(parentWindow, invoice.Copy(), this, true);
                wind.ShowDialog();
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("EpikairopoiisiInvoice", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Paints the background of every PQuantity cell khaki. Other properties and columns are
        /// left unhandled, so they keep the grid's default look; any exception is swallowed.
        /// </summary>
        private void GrvRows_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            try
            {
                if (e.Property == TextElement.BackgroundProperty && e.Column.FieldName == "PQuantity")
                {
                    e.Result = Brushes.Khaki;
                    e.Handled = true;
                }
            }
            catch (Exception er)
            {
            }
        }

       
        #region BarButtonItems

        /// <summary>
        /// Reads the chosen file as one block of text. Its first line becomes the DataTable column
        /// names and each later line becomes a row, and the rows are passed on to AddItem.
        /// </summary>
        private void BtImportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "CSV files (*.csv)|*.csv";
                // The dialog starts in the user's documents folder; cancelling it ends the handler
                // without changes.
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (openFileDialog.ShowDialog() == true)
                {
                    var dt = new DataTable();
                    string str;

                    var filename = openFileDialog.FileName;
                    // Encoding.Default reads the file in the system's ANSI code page, the same
                    // encoding the export handler writes with.
                    using (var sr = new StreamReader(filename, Encoding.Default))
                    {
                        // ReadToEnd consumes the whole stream, so this loop body runs once.
                        while (!sr.EndOfStream)
                        {
                            str = sr.ReadToEnd().ToString();
                            // Carriage returns are removed, so CRLF files give the same fields as
                            // LF files. The last piece is skipped only when it is empty, as it is
                            // when the file ends with a newline.
                            string[] str2 = str.Replace("\r", "").Split('\n');
                            for (int i = 0; i < str2.Count() - (str2.Last() == "" ? 1 : 0); i++)
                            {
                                // Only the first character of WMSCSVSplitChar is used as the
                                // separator. For example, with ';' the text
                                // "CODE;QUANTITY\nA1;5\n" gives columns CODE and QUANTITY and one
                                // row holding A1 and 5.
                                string[] rows = str2[i].Split(WMSCSVSplitChar[0]);

                                if (i == 0)
                                {
                                    for (int j = 0; j < rows.Count(); j++)
                                    {
                                        // Each header field becomes a column. The export writes a
                                        // separator after the last field, so a file it produced
                                        // has one extra column from the empty last piece.
                                        dt.Columns.Add(rows[j]);
                                    }
                                }
                                else
                                {
                                    var dr = dt.NewRow();
                                    // Fields are placed by position. A line with fewer fields than
                                    // the header leaves its remaining columns unset, while a line
                                    // with more fields throws on dr[k] and the catch reports it.
                                    for (int k = 0; k < rows.Count(); k++)
                                    {
                                        dr[k] = rows[k].ToString();
                                    }
                                    dt.Rows.Add(dr);
                                }

                            }
                        }
                    }

                    // Wraps each row in the DataRowView at its own index. DefaultView has no sort
                    // or filter here, so the view order matches the file order.
                    var Rows = new ObservableCollection<DataRowView>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        Rows.Add(dt.DefaultView[dt.Rows.IndexOf(dr)]);
                    }
                    AddItem(Rows, 3);
                }
            }
            catch (Exception er)
            {
                Functions.SetError.NewError("Import Csv Click", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes a header line and then one line per grid line to the chosen file, using the same
        /// separator and encoding as the import.
        /// </summary>
        private void BtExportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "CSV files (*.csv)|*.csv";
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (saveFileDialog.ShowDialog() == true)
                {
                    // The PalletModule setting picks the names of the last two header columns:
                    // "Pallet" gives PALLET and PALLET2, and any other value gives CONTAINER and
                    // CONTAINER2.
                    var Pallet1 = Properties.Settings.Default.PalletModule == "Pallet" ? "PALLET" : "CONTAINER";
                    var Pallet2 = Properties.Settings.Default.PalletModule == "Pallet" ? "PALLET2" : "CONTAINER2";
                    // Every field, including the last, is followed by the separator, so each line
                    // ends with one.
                    var str1 = "CODE" + WMSCSVSplitChar + "QUANTITY" + WMSCSVSplitChar + "SHELF" + WMSCSVSplitChar + "SHELF2" + WMSCSVSplitChar + "LOT" + WMSCSVSplitChar + "SN" + WMSCSVSplitChar + "PRICE" + WMSCSVSplitChar + "DISCOUNT" + WMSCSVSplitChar + Pallet1 + WMSCSVSplitChar + Pallet2 + WMSCSVSplitChar;
                    StreamWriter file = null;
                    // Opened in overwrite mode, so picking an existing file replaces its
                    // contents.
                    file = new StreamWriter(saveFileDialog.FileName, false, System.Text.Encoding.Default);
                    file.WriteLine(str1);

                    foreach (var item in lines)
                    {
                        // The container field is the Description of the entry in Pallets whose ID
                        // matches the shelf's PalletID. It is empty when the line has no shelf or
                        // the shelf has no PalletID; the next line does the same for the second
                        // shelf.
                        var cont = item.myShelf != null && !string.IsNullOrEmpty(item.myShelf.PalletID) ? Pallets.Where(x => x.ID == item.myShelf.PalletID).FirstOrDefault().Description : "";
                        var cont2 = item.myShelf2 != null && !string.IsNullOrEmpty(item.myShelf2.PalletID) ? Pallets.Where(x => x.ID == item.myShelf2.PalletID).FirstOrDefault().Description : "";
                        // Fields are written in the header's order. A missing shelf gives an empty
                        // field, and the numbers are formatted with the current culture's
                        // ToString.
                        file.WriteLine(item.Code + WMSCSVSplitChar + item.Quantity.ToString() + WMSCSVSplitChar + (item.myShelf != null ? item.myShelf.Code : "") + WMSCSVSplitChar + (item.myShelf2 != null ? item.myShelf2.Code : "") + WMSCSVSplitChar + item.LotCode + WMSCSVSplitChar + item.SNCode + WMSCSVSplitChar + (item.Price).ToString() + WMSCSVSplitChar + item.Discount.ToString() + WMSCSVSplitChar + cont + WMSCSVSplitChar + cont2 + WMSCSVSplitChar);
                    }
                    file.Close();
                    DXMessageBox.Show("Το csv αποθηκεύτηκε με επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception er)
            {
                Functions.SetError.NewError("Export Csv Click", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the lot search for the focused row's product, but only when that row is lot
        /// tracked and its product has an ID.
        /// </summary>
        private void SelectLotClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no focused row, the cast gives null, the property access throws, and the
                // catch shows the error.
                var focusedItem = gcItems.GetFocusedRow() as Item;
                if (focusedItem.isLotTracking && !string.IsNullOrEmpty(focusedItem.myItem.ID))
                {
                    SearchLot wind = new SearchLot(this, focusedItem.myItem.ID);
                    wind.ShowDialog();
                }

            }
            catch (Exception er)
            {
                Functions.SetError.NewError("SelectLotClick", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Takes the ID and Κωδικός columns of the first selected row. An empty collection throws
        /// at rows[0], and the first catch reports it.
        /// </summary>
        public void SelectLot(ObservableCollection<DataRowView> rows)
        {

            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;
                focusedItem.LotID = rows[0]["ID"].ToString();
                focusedItem.LotCode = rows[0]["Κωδικός"].ToString();
            }
            catch (Exception er)
            {
                Functions.SetError.NewError("SelectLot", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            try
            {
                // Clearing the focused row and refreshing redraws the edited values, and
                // TotalChanged recomputes the totals. A failure here is only written to the
                // console, so it never shows a second message.
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
                TotalChanged();
            }
            catch (Exception er)
            {
                Console.WriteLine(er);
            }
        }
        /// <summary>
        /// Clears the lot only on rows whose own ID is empty; rows that have an ID keep their lot.
        /// The grid is refreshed either way.
        /// </summary>
        private void RemoveLotClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;
                if (string.IsNullOrEmpty(focusedItem.ID))
                {
                    focusedItem.LotID = "";
                    focusedItem.LotCode = "";
                }
            }
            catch (Exception er)
            {
                Functions.SetError.NewError("RemoveLotClick", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            try
            {
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
                TotalChanged();
            }
            catch (Exception er)
            {
                Console.WriteLine(er);
            }
        }

        /// <summary>
        /// Opens the serial number search only when the row is SN tracked, its product has an ID,
        /// and the row's own ID is empty.
        /// </summary>
        private void SelectSNClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;
                if (focusedItem.isSNTracking && !string.IsNullOrEmpty(focusedItem.myItem.ID) && string.IsNullOrEmpty(focusedItem.ID))
                {
                    SearchSerialNumber wind = new SearchSerialNumber(this, focusedItem.myItem.ID);
                    wind.ShowDialog();
                }

            }
            catch (Exception er)
            {
                Functions.SetError.NewError("SelectSNClick", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// The ID is joined straight into the query's where clause, so only strings made of digits
        /// go on. For example, "42" gives the condition SN.ID=42, while "4a" returns with no
        /// message.
        /// </summary>
        public async void SelectSN(string ID)
        {
            try
            {
                if (!(ID ?? "").All(char.IsDigit))
                    return;

                // Requests one serial number's columns, with the Greek column aliases that
                // SelectSN and the search grids read by name.
                DataSet ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where SN.ID=" + ID);

                var rows = new ObservableCollection<DataRowView>();
                // Uses the first row of the first table; the index lookup of Rows[0] is 0, so this
                // is DefaultView[0]. An empty result throws here, and the catch reports it.
                DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                rows.Add(drv);
                SelectSNInsert(rows, 0);
            }
            catch (Exception er)
            {
                Functions.SetError.NewError("SelectSN", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the first selected serial number's ID and Κωδικός onto the focused row, then
        /// refreshes in the same way as SelectLot.
        /// </summary>
        public void SelectSN(ObservableCollection<DataRowView> rows)
        {

            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;
                focusedItem.SNID = rows[0]["ID"].ToString();
                focusedItem.SNCode = rows[0]["Κωδικός"].ToString();
            }
            catch (Exception er)
            {
                Functions.SetError.NewError("SelectSN", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            try
            {
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
                TotalChanged();
            }
            catch (Exception er)
            {
                Console.WriteLine(er);
            }
        }
        /// <summary>
        /// Like RemoveLotClick, this clears the serial number only on rows whose own ID is empty.
        /// </summary>
        private void RemoveSNClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;
                if (string.IsNullOrEmpty(focusedItem.ID))
                {
                    focusedItem.SNID = "";
                    focusedItem.SNCode = "";
                }
            }
            catch (Exception er)
            {
                Functions.SetError.NewError("RemoveLotClick", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            try
            {
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
                TotalChanged();
            }
            catch (Exception er)
            {
                Console.WriteLine(er);
            }
        }

        /// <summary>
        /// Opens the set search only when the focused row's ID is set. This is the reverse of the
        /// serial number condition, and the window gets the row's product ID.
        /// </summary>
        private void SelectSetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;
                if (!string.IsNullOrEmpty(focusedItem.ID))
                {
                    SearchSet wind = new SearchSet(this, focusedItem.myItem.ID);
                    wind.ShowDialog();
                }

            }
            catch (Exception er)
            {
                Functions.SetError.NewError("SelectLotClick", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Reads SetID, Κωδικός and Περιγραφή from the first selected row into the focused row's
        /// set fields.
        /// </summary>
        public void SelectSet(ObservableCollection<DataRowView> rows)
        {

            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;
                focusedItem.SetItemID = rows[0]["SetID"].ToString();
                focusedItem.SetCode = rows[0]["Κωδικός"].ToString();
                focusedItem.SetNotes = rows[0]["Περιγραφή"].ToString();

            }
            catch (Exception er)
            {
                Functions.SetError.NewError("SelectSet", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            try
            {
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
                TotalChanged();
            }
            catch (Exception er)
            {
                Console.WriteLine(er);
            }
        }

        /// <summary>
        /// Clears the set fields with no ID check, unlike the lot and serial number removal.
        /// </summary>
        private void RemoveSetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;

                focusedItem.SetItemID = "";
                focusedItem.SetCode = "";
                focusedItem.SetNotes = "";
            }
            catch (Exception er)
            {
                Functions.SetError.NewError("RemoveSetClick", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            try
            {
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
                TotalChanged();
            }
            catch (Exception er)
            {
                Console.WriteLine(er);
            }
        }


    
        /// <summary>
        /// Opens the quality check window only for rows with a PPEHID. The window gets the row,
        /// that ID, this view and the row's current QualityCheckLines.
        /// </summary>
        private void QualityCheckButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var focusedItem = gcItems.GetFocusedRow() as Item;
                if (!string.IsNullOrEmpty(focusedItem.PPEHID))
                {
                    QualityCheckLineWindow wind = new QualityCheckLineWindow(focusedItem, focusedItem.PPEHID, this, focusedItem.QualityCheckLines);
                    wind.ShowDialog();
                }

            }
            catch (Exception er)
            {
                Functions.SetError.NewError("QualityCheckButton_Click", er?.ToString() ?? "", er.Message);
                DXMessageBox.Show(er.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
    }
}
