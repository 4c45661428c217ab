/*
 * Lets the user find a supplier by code, name or AFM and writes the choice back into the owning
 * InvoiceDetails window. Nothing loads when the window opens. Search runs from the search button
 * or on Enter in any filter box, passes the three texts to RestRequests.SearchSuppliers and binds
 * the first table to gcSuppliers. Choosing a row by double-click or OK sets the owner's supplier
 * ID and text, reloads its supplier sites and clears its customer fields before closing.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace AlnoRexWMS.Windows
{
    public partial class SearchSupplier : ThemedWindow
    {
        RestRequests request;
        DataSet dsSuppliers;
        InvoiceDetails invoiceDetails;

        /// <summary>
        /// Unlike the lot and set dialogs, no search runs here, so the grid stays empty until the
        /// user asks for one.
        /// </summary>
        public SearchSupplier(InvoiceDetails invoiceDetails)
        {
            this.invoiceDetails = invoiceDetails;

            request = new RestRequests();

            InitializeComponent();
        }

        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {

                    dsSuppliers = new DataSet();

                    dsSuppliers = await request.SearchSuppliers(teCode.Text, teName.Text, teAFM.Text);

                    if (dsSuppliers != null)
                    {
                        gcSuppliers.ItemsSource = dsSuppliers.Tables[0];

                        for (int i = 0; i < gcSuppliers.Columns.Count; i++)
                        {
                            if (gcSuppliers.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSuppliers.Columns[i].Visible = false; ;
                        }

                        // The user type is read from the owner on each search. When its
                        // description is exactly User, the ΔΟΥ and ΑΦΜ columns are also hidden
                        // after the generic ID pass.
                        if (invoiceDetails.parentWindow.currentUser.usertype.Description == "User")
                        {
                            gcSuppliers.Columns["ΔΟΥ"].Visible = false;
                            gcSuppliers.Columns["ΑΦΜ"].Visible = false;
                        }

                        grvRows.BestFitColumns();
                    }
                }

                if (dsSuppliers == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchSupplier", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            DataRowView row = gcSuppliers.SelectedItem as DataRowView;

            if (row != null)
            {
                // The row must hold ID, ΚΩΔΙΚΟΣ and ΟΝΟΜΑ columns or the indexer throws. The text
                // joins code and name with a space, e.g. S01 and Alpha give S01 Alpha.
                invoiceDetails.supplierID = row["ID"].ToString();
                invoiceDetails.teSup.Text = row["ΚΩΔΙΚΟΣ"].ToString()+" "+row["ΟΝΟΜΑ"].ToString();
                invoiceDetails.getSupplierSites();

                // Clears the customer ID, text, site list and site selection, so the invoice keeps
                // the new supplier but no earlier customer choice.
                invoiceDetails.cusid = "";
                invoiceDetails.teCus.Text = "";
                if(invoiceDetails.CustomerSites!=null) invoiceDetails.CustomerSites.Clear();
                invoiceDetails.cbCusSites.EditValue = null;

                Close();
            }
        }
        /// <summary>
        /// Only empties the three boxes; results stay until the next Search.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teName.Text = "";
            teAFM.Text = "";
        }
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            DataRowView row = gcSuppliers.SelectedItem as DataRowView;

            // With no selection the error is shown and the window stays open.
            if (row == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε προμηθευτή!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Same hand-back as the double-click handler; getSupplierSites runs only after
                // supplierID is assigned.
                invoiceDetails.supplierID = row["ID"].ToString();
                invoiceDetails.teSup.Text = row["ΚΩΔΙΚΟΣ"].ToString() + " " + row["ΟΝΟΜΑ"].ToString();
                invoiceDetails.getSupplierSites();

                invoiceDetails.cusid = "";
                invoiceDetails.teCus.Text = "";
                if (invoiceDetails.CustomerSites != null) invoiceDetails.CustomerSites.Clear();
                invoiceDetails.cbCusSites.EditValue = null;

                Close();
            }
        }

        /// <summary>
        /// Enter in any of the three boxes runs Search with all current filter texts.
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
