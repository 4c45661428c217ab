/*
 * Lets the user pick a lot belonging to one store ID and hands it back to the InvoiceDetails view
 * that opened the window. The constructor runs Search straight away with empty filter boxes, so
 * every lot of that store is listed at first. Search, the search button and Enter in the code box
 * all rebuild the grid from a RestRequests query. The filter is a partial match on the code and
 * the alternate code. OK and double-click wrap the selected row in a one-item collection, pass it
 * to SelectLot and close the window.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using MessageBox;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for SearchLot.xaml
    /// </summary>
    public partial class SearchLot : ThemedWindow
    {
        /// <summary>
        /// Store ID concatenated as-is into the WHERE fragment of every search, so it must already
        /// be a valid SQL value.
        /// </summary>
        public string StoID { get; set; }
        RestRequests request;
        DataSet dsItems;
        Views.InvoiceDetails invoiceDetails;
        User currentUser;

        public SearchLot(Views.InvoiceDetails invoiceDetails, string Stoid)
        {
            this.invoiceDetails = invoiceDetails;
            StoID = Stoid;
            // Dereferences invoiceDetails and its parentWindow, so both must be non-null when the
            // window is built.
            currentUser = invoiceDetails.parentWindow.currentUser;
            request = new RestRequests();

            // InitializeComponent must come first because Search reads teCode/teAlterCode and
            // fills gcLot.
            InitializeComponent();
            Search();
        }

        /// <summary>
        /// Doubles single quotes so the typed text stays inside the quoted LIKE literal, e.g.
        /// O'Neil becomes O''Neil; null becomes "", giving '%%', which matches everything.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null) return "";
            return value.Replace("'", "''");
        }

        public async void Search()
        {
            try
            {
                using (new WaitCursor())//εμφάνιση κέρσορα αναμονής
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    if (currentUser != null) currentusername = currentUser.Username;
                    // First argument is the column list, second the FROM/WHERE fragment; COALESCE
                    // turns a null alternate code into '' so an empty alternate-code filter still
                    // matches those lots, e.g. code box "A1" gives lot.code like '%A1%'.
                    dsItems = await request.FillMobileCombobox("LOT.ID,LOT.CODE AS 'Κωδικός',LOT.ALTERCODE AS 'Εναλλακτικός Κωδικός'," +
                        "LOT.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',LOT.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',LOT.DAYSBEFOREEXPIRE AS 'Ημέρες πριν την λήξη'," +
                        "LOT.DAYSAFTEREXPIRED AS 'Ημέρες μετά την λήξη',LOT.BLOCKSALES AS 'Απαγόρευση Πωλήσεων',LOT.COMMENTS AS 'Σχόλια'," +
                        "LOT.ACTIVE AS 'Ενεργή'", "lot where stoid=" + StoID + " and lot.code like '%" + EscapeSql(teCode.Text) + "%' and COALESCE(lot.altercode,'') like '%" + EscapeSql(teAlterCode.Text) + "%' ");
                    // A null result means the load failed; the grid keeps its previous rows and
                    // the message below is shown.
                    if (dsItems != null)
                    {
                        gcLot.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcLot.Columns.Count; i++)
                        {
                            // Hides every column whose caption contains "ID", so LOT.ID stays in
                            // the row for the caller but is not displayed.
                            if (gcLot.Columns[i].HeaderCaption.ToString().Contains("ID")) gcLot.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                // Checked after the using block so the wait cursor is restored before the message
                // box appears.
                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchCustomer", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // SelectLot takes a collection, so the single selected row is wrapped in one.
            ObservableCollection<DataRowView> selectedLots = new ObservableCollection<DataRowView>();
            DataRowView row = gcLot.SelectedItem as DataRowView;
            selectedLots.Add(row);
            if (invoiceDetails != null) invoiceDetails.SelectLot(selectedLots);
            Close();
        }

        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teAlterCode.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> selectedLots = new ObservableCollection<DataRowView>();
            DataRowView row = gcLot.SelectedItem as DataRowView;
            // OK without a selected row shows an error and leaves the window open.
            if (row == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Παρτίδα!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            selectedLots.Add(row);
            if (invoiceDetails != null) invoiceDetails.SelectLot(selectedLots);
            Close();
        }
    }
}
