/*
 * Lets the user search customers and pick one for the invoice details view. Search sends the code,
 * name and third filter box texts to RestRequests.SearchCustomers and shows the first returned
 * table in gcCustomers. It hides every column whose caption contains "ID" and, for users whose
 * type is "User", a fixed set of further columns. Double-clicking a row or pressing OK writes the
 * chosen customer's ID and code-plus-name into InvoiceDetails, calls its getCustomerSites and
 * closes the window. Pressing Return in any filter box runs the search.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Views;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for SearchCustomer.xaml
    /// </summary>
    public partial class SearchCustomer : ThemedWindow
    {
        RestRequests request;
        DataSet dsCustomers;
        /// <summary>
        /// The view that receives the chosen customer; Search also reads the current user's type
        /// through it.
        /// </summary>
        InvoiceDetails invoiceDetails;

        public SearchCustomer(InvoiceDetails invoiceDetails)
        {
            this.invoiceDetails = invoiceDetails;
            this.request = new RestRequests();

            InitializeComponent();
        }

        /// <summary>
        /// Runs as async void from the buttons and key handlers; any exception is logged through
        /// SetError.NewError and shown to the user.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    this.dsCustomers = new DataSet();
                    this.dsCustomers = await request.SearchCustomers(teCode.Text, teName.Text, teAFM.Text);
                    // A null result skips the grid update, and the error message appears after the
                    // wait cursor is released.
                    if (dsCustomers != null)
                    {
                        gcCustomers.ItemsSource = dsCustomers.Tables[0];

                        for (int i = 0; i < gcCustomers.Columns.Count; i++)
                        {
                            // The match is a case-sensitive substring test, so a caption such as
                            // "CUSID" is hidden as well as "ID".
                            if (gcCustomers.Columns[i].HeaderCaption.ToString().Contains("ID")) gcCustomers.Columns[i].Visible = false;
                        }
                        // These column names must be present in the returned table for the lookups
                        // to find them.
                        if (invoiceDetails.parentWindow.currentUser.usertype.Description == "User")
                        {
                            gcCustomers.Columns["ΧΡΕΩΣΗ"].Visible = false;
                            gcCustomers.Columns["ΠΙΣΤΩΣΗ"].Visible = false;
                            gcCustomers.Columns["ΥΠΟΛΟΙΠΟ"].Visible = false;
                            gcCustomers.Columns["ΑΦΜ"].Visible = false;
                            gcCustomers.Columns["MEMBER"].Visible = false;
                            gcCustomers.Columns["ΔΟΥ"].Visible = false;
                            gcCustomers.Columns["ΕΚΠΤΩΣΗ"].Visible = false;
                        }

                        // Runs after the columns are hidden, so widths are fitted to the columns
                        // that remain visible.
                        grvRows.BestFitColumns();
                    }
                }
                if (dsCustomers == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchCustomer", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            // Uses the grid's selected row instead of the event arguments; without a selection the
            // double-click does nothing.
            var rowview = gcCustomers.SelectedItem as DataRowView;
            if (rowview != null)
            {
                // cusid and the customer text are set before getCustomerSites is called.
                invoiceDetails.cusid = rowview["ID"].ToString();
                invoiceDetails.teCus.Text = rowview["ΚΩΔΙΚΟΣ"].ToString() + " " + rowview["ΟΝΟΜΑ"].ToString();
                invoiceDetails.getCustomerSites();

                this.Close();
            }
        }

        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            // Clears only the filter boxes; the rows already shown stay in the grid until the next
            // search.
            teCode.Text = "";
            teName.Text = "";
            teAFM.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Does the same as a double-click but warns the user when no row is selected.
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            var rowview = gcCustomers.SelectedItem as DataRowView;
            if (rowview == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε πελάτη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                invoiceDetails.cusid = rowview["ID"].ToString();
                invoiceDetails.teCus.Text = rowview["ΚΩΔΙΚΟΣ"].ToString() + " " + rowview["ΟΝΟΜΑ"].ToString();
                invoiceDetails.getCustomerSites();
                this.Close();
            }
        }

        /// <summary>
        /// Return in each of the three filter boxes runs the same search, so the user need not
        /// click the search button.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Search();
            }
        }

        private void TeName_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Search();
            }
        }

        private void TeAFM_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Search();
            }
        }
    }
}
