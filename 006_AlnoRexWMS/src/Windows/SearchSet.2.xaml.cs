/*
 * Lists the active sets that contain a given item and returns the chosen set to an InvoiceDetails
 * view. The constructor keeps the item ID and current user, builds the window and runs Search
 * straight away. Search joins setsto to sto on the set ID, so each row shows the set's own code
 * and description. It binds the result to the grid and hides ID columns. OK or a double-click
 * wraps the selected row in a one-item collection for InvoiceDetails.SelectSet and closes.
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
    /// Interaction logic for SearchSet.xaml
    /// </summary>
    public partial class SearchSet : ThemedWindow
    {
        private RestRequests request;
        private DataSet dsItems;
        private InvoiceDetails invoiceDetails;
        private User currentUser;

        public string StoID { get; set; }
        /// <summary>
        /// invoiceDetails must not be null, because its parent window's user is read before the
        /// window is built.
        /// </summary>
        public SearchSet(InvoiceDetails invoiceDetails, string Stoid)
        {
            this.invoiceDetails = invoiceDetails;
            StoID = Stoid;
            currentUser = invoiceDetails.parentWindow.currentUser;
            request = new RestRequests();
            InitializeComponent();
            Search();
        }

        /// <summary>
        /// Turns the item ID into a plain integer string before it goes into the SQL; "+15" becomes
        /// "15", and non-numeric text throws, which Search catches and shows.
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

                    // Filters on setsto.stoid, the member item, but shows sto through
                    // setsto.setid, so the grid lists the containing sets rather than the item.
                    // With no GROUP BY, a set that has the item on several active setsto rows
                    // appears once per row.
                    dsItems = await request.FillMobileCombobox("SetSto.SetID,sto.CODE AS 'Κωδικός',sto.notes as 'Περιγραφή'", "setsto inner join sto on setsto.setid=sto.id where setsto.active=1 and setsto.stoid=" + SqlId(StoID));
                    if (dsItems != null)
                    {
                        gcSet.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcSet.Columns.Count; i++)
                        {
                            // Hides SetID, which stays in the row given to SelectSet.
                            if (gcSet.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSet.Columns[i].Visible = false;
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
                SetError.NewError("InitializeSearchSet", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage. Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// If nothing is selected, the collection passed on holds a null entry.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            ObservableCollection<DataRowView> SNrow = new ObservableCollection<DataRowView>();
            DataRowView row = gcSet.SelectedItem as DataRowView;
            SNrow.Add(row);

            if (invoiceDetails != null)
                invoiceDetails.SelectSet(SNrow);
            Close();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enter reloads the list; the query reads no text box, so the result changes only if the
        /// stored data has.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Requires a selected row; otherwise an error is shown and the window stays open.
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> SNrow = new ObservableCollection<DataRowView>();
            DataRowView row = gcSet.SelectedItem as DataRowView;
            if (row == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Set!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            SNrow.Add(row);

            if (invoiceDetails != null)
                invoiceDetails.SelectSet(SNrow);
            Close();
        }
    }
}
