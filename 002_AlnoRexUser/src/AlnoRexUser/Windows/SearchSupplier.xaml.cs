/*
 * Lets the user look up suppliers by code, name and AFM and hand one back to the invoice purchase
 * details view that opened the window. Search sends the three filter boxes and the current user's
 * name to the REST helper, shows the first returned table in the grid and hides ID-like columns.
 * Choosing a row by double-click or OK writes its ID and "code name" text into that view, asks it
 * to load the supplier's sites, then closes. Enter in any filter box runs the same search as the
 * button.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexUser.Views;
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexUser.Windows
{
    /// <summary>
    /// Interaction logic for SearchSupplier.xaml
    /// </summary>
    public partial class SearchSupplier : ThemedWindow
    {
        /// <summary>
        /// REST helper created once per window and reused by every search.
        /// </summary>
        private RestRequests request;
        private DataSet dsSuppliers;
        /// <summary>
        /// The view that opened this window; it supplies the username for searches and receives the
        /// chosen supplier.
        /// </summary>
        private ComInvoicePurchasesDetails comInvoicePurchasesDetails;

        public SearchSupplier(ComInvoicePurchasesDetails comInvoicePurchasesDetails)
        {
            this.comInvoicePurchasesDetails = comInvoicePurchasesDetails;
            this.request = new RestRequests();
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs as async void from event handlers, so failures, including one from the awaited
        /// request, must be caught here because no caller can observe them.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsSuppliers = new DataSet();
                    dsSuppliers = await request.SearchSuppliers(teCode.Text, teName.Text,teAFM.Text, "", comInvoicePurchasesDetails.parentWindow.currentUser.Username);
                    if (dsSuppliers != null)
                    {
                        gcSuppliers.ItemsSource = dsSuppliers.Tables[0];
                        // Hides each column whose caption contains "ID" (case-sensitive), so
                        // "SupplierID" is hidden too; the values stay in the rows for the
                        // selection handlers.
                        for (int i = 0; i < gcSuppliers.Columns.Count; i++)
                        {
                            if (gcSuppliers.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSuppliers.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }
                // Checked after the using block so the wait cursor is released before the message
                // box appears.
                if (dsSuppliers == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchSupplier", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Same hand-off as OKClick, but with no row selected it returns silently instead of
        /// warning.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            DataRowView row = gcSuppliers.SelectedItem as DataRowView;
            if (row == null) return;
            comInvoicePurchasesDetails.supplierID = row["ID"].ToString();
            comInvoicePurchasesDetails.teSup.Text = row["ΚΩΔΙΚΟΣ"].ToString() + " " + row["ΟΝΟΜΑ"].ToString();
            comInvoicePurchasesDetails.getSupplierSites();
            this.Close();
        }
        
        /// <summary>
        /// Only empties the filters; the grid keeps its last results until a new search.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teName.Text = "";
            teAFM.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            DataRowView row = gcSuppliers.SelectedItem as DataRowView;
            if (row == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε προμηθευτή!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            comInvoicePurchasesDetails.supplierID = row["ID"].ToString();
            comInvoicePurchasesDetails.teSup.Text = row["ΚΩΔΙΚΟΣ"].ToString() + " " + row["ΟΝΟΜΑ"].ToString();
            comInvoicePurchasesDetails.getSupplierSites();
            this.Close();
        }

        /// <summary>
        /// Enter starts a search without marking the key as handled.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        private void TeName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        private void TeAFM_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

    }
} 
