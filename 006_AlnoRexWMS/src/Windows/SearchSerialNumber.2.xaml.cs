/*
 * Lists the serial numbers of one item, filtered by code and alternate code, and returns the
 * chosen one to an InvoiceDetails view. The constructor stores the item ID and the current user
 * from the invoice's parent window, then runs Search at once. Search asks the REST helper for
 * matching SerialNumber rows, binds them to the grid and hides ID columns. OK or a double-click
 * wraps the selected row in a one-item collection for InvoiceDetails.SelectSN and closes the
 * window.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for SearchSerialNumber.xaml
    /// </summary>
    public partial class SearchSerialNumber : ThemedWindow
    {
        private RestRequests request;
        private DataSet dsItems;
        private InvoiceDetails invoiceDetails;
        private User currentUser;

        public string StoID { get; set; }
        /// <summary>
        /// invoiceDetails must not be null, since its parent window's current user is read here.
        /// </summary>
        public SearchSerialNumber(InvoiceDetails invoiceDetails,string Stoid)
        {
            this.invoiceDetails = invoiceDetails;
            StoID = Stoid;
            currentUser = invoiceDetails.parentWindow.currentUser;
            request = new RestRequests();
            InitializeComponent();
            Search();
        }

        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Parses the ID as a whole number and prints it back with the invariant culture, so only a
        /// plain integer reaches the SQL text. For example " 42" becomes "42", while "42a" throws a
        /// FormatException that Search catches and reports.
        /// </summary>
        private static string SqlId(string value)
        {
            return long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public async void Search()
        {
            try
            {
                using (var wait = new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    if (currentUser != null)
                        currentusername = currentUser.Username;

                    // Both LIKE filters always apply, so empty boxes give '%%', and rows whose
                    // code or alternate code is NULL are never listed.
                    dsItems = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where stoid=" 
                        +SqlId(StoID)+" and sn.code like '%"+EscapeSql(teCode.Text)+"%' and sn.altercode like '%"+EscapeSql(teAlterCode.Text)+"%' ");
                    if (dsItems != null)
                    {
                        gcSN.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcSN.Columns.Count; i++)
                        {
                            // Hides SN.ID, which stays in the row passed to SelectSN.
                            if (gcSN.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSN.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchSN", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// The selected row goes into the collection as is; if nothing is selected, that entry is
        /// null.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            ObservableCollection<DataRowView> SNrow = new ObservableCollection<DataRowView>();
            DataRowView row = gcSN.SelectedItem as DataRowView;
            SNrow.Add(row);

            if (invoiceDetails != null)
                invoiceDetails.SelectSN(SNrow);
            Close();
        }

        /// <summary>
        /// Clears only the filter boxes; the grid keeps its rows until the next search.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teAlterCode.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enter in the code box reruns the search with the current filters.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Requires a selected row; without one an error is shown and the window stays open.
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> SNrow = new ObservableCollection<DataRowView>();
            DataRowView row = gcSN.SelectedItem as DataRowView;
            if (row == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε S/N!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            SNrow.Add(row);

            if(invoiceDetails !=null)
                invoiceDetails.SelectSN(SNrow);
            Close();
        }
    }
}
