/*
 * Lets the user pick a lot of one store from a filtered grid and hands the choice back to the
 * document view that opened the window. Each of the three constructors stores one caller view,
 * takes the user from that view's parent window and runs Search at once. Search queries the LOT
 * rows for StoID whose code and alternative code contain the texts typed into teCode and
 * teAlterCode, binds the first table and hides ID columns. OK or a row double-click wraps the
 * selected row in a one-item collection and passes it to SelectLot on whichever caller field is
 * set, then closes the window.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;

namespace AlnoRex.Windows
{
    /// <summary>
    /// Interaction logic for SearchLot.xaml
    /// </summary>
    public partial class SearchLot : ThemedWindow
    {
        /// <summary>
        /// Inserted into the WHERE clause without quotes, so it must hold a numeric store id.
        /// </summary>
        public string StoID { get; set; }
        AlnoRexUser.Functions.RestRequests request;
        DataSet dsItems;
        /// <summary>
        /// Only the constructor that was used sets one of these three caller fields. The selection
        /// handlers test them in the order sales, item, purchases.
        /// </summary>
        AlnoRexUser.Views.ComInvoiceDetails cominvoiceDetails;
        AlnoRexUser.Views.ItemInvoiceDetails itemInvoiceDetails;
        AlnoRexUser.Views.ComInvoicePurchasesDetails comInvoicePurchasesDetails;
        User currentUser;


        public SearchLot(AlnoRexUser.Views.ComInvoiceDetails cominvoiceDetails, string Stoid)
        {
            this.cominvoiceDetails = cominvoiceDetails;
            StoID =Stoid;
            currentUser = cominvoiceDetails.parentWindow.currentUser;
            request = new AlnoRexUser.Functions.RestRequests();
            InitializeComponent();
            // Runs a first search with the filter boxes as they are after InitializeComponent.
            Search();
        }

        public SearchLot(AlnoRexUser.Views.ComInvoicePurchasesDetails comInvoicePurchasesDetails, string Stoid)
        {
            this.comInvoicePurchasesDetails = comInvoicePurchasesDetails;
            StoID = Stoid;
            currentUser = comInvoicePurchasesDetails.parentWindow.currentUser;
            request = new AlnoRexUser.Functions.RestRequests();
            InitializeComponent();
            Search();
        }

        public SearchLot(AlnoRexUser.Views.ItemInvoiceDetails itemInvoiceDetails, string Stoid)
        {
            this.itemInvoiceDetails = itemInvoiceDetails;
            StoID = Stoid;
            currentUser = itemInvoiceDetails.parentWindow.currentUser;
            request = new AlnoRexUser.Functions.RestRequests();
            InitializeComponent();
            Search();
        }


        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();

                    // Each text box value is wrapped in % so it matches anywhere: typing AB finds
                    // a code such as XAB1. Single quotes are doubled and null text becomes empty.
                    // The Greek column aliases become the grid headers.
                    dsItems = await request.FillMobileCombobox(@"LOT.ID,LOT.CODE AS 'Κωδικός',LOT.ALTERCODE AS 'Εναλλακτικός Κωδικός',LOT.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',LOT.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',LOT.DAYSBEFOREEXPIRE AS 'Ημέρες πριν την λήξη',LOT.DAYSAFTEREXPIRED AS 'Ημέρες μετά την λήξη',LOT.BLOCKSALES AS 'Απαγόρευση Πωλήσεων',LOT.COMMENTS AS 'Σχόλια',LOT.ACTIVE AS 'Ενεργή'", "lot where stoid="+StoID+" and lot.code like '%"+(teCode.Text ?? "").Replace("'", "''")+"%' and lot.altercode like '%"+(teAlterCode.Text ?? "").Replace("'", "''")+"%' ");


                    if (dsItems != null)
                    {
                        gcLot.ItemsSource = dsItems.Tables[0];

                        // Hides every column whose header contains ID, which covers the LOT.ID
                        // column. Any alias containing those capital letters would be hidden too.
                        for (int k = 0; k < gcLot.Columns.Count; k++)
                        {
                            if (gcLot.Columns[k].HeaderCaption.ToString().Contains("ID"))
                                gcLot.Columns[k].Visible = false;
                        }

                        // Sizes the columns to their content after binding.
                        grvRows.BestFitColumns();
                    }
                }

                // Checked after the using block, so the error box appears once the wait cursor is
                // gone.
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

        /// <summary>
        /// Same handover as OKClick, triggered by double-clicking a row.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            ObservableCollection<DataRowView> SelectedLot = new ObservableCollection<DataRowView>();

            DataRowView row = (gcLot.SelectedItem as DataRowView);

            SelectedLot.Add(row);

            if (cominvoiceDetails != null)
                cominvoiceDetails.SelectLot(SelectedLot);
            else if (itemInvoiceDetails != null)
                itemInvoiceDetails.SelectLot(SelectedLot);
            else if (comInvoicePurchasesDetails != null)
                comInvoicePurchasesDetails.SelectLot(SelectedLot);

            this.Close();
        }

        /// <summary>
        /// Only clears the boxes; the grid keeps its rows until the next search.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teAlterCode.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Pressing Enter in the code box runs the search with the current filters.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Requires a selected row. Without one an error is shown and the window stays open.
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> SelectedLot= new ObservableCollection<DataRowView>();

            DataRowView row = (gcLot.SelectedItem as DataRowView);

            if (row== null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Παρτίδα!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                SelectedLot.Add(row);

                if (cominvoiceDetails != null)
                    cominvoiceDetails.SelectLot(SelectedLot);
                else if (itemInvoiceDetails != null)
                    itemInvoiceDetails.SelectLot(SelectedLot);
                else if (comInvoicePurchasesDetails != null)
                    comInvoicePurchasesDetails.SelectLot(SelectedLot);

                this.Close();
            }
        }
    }
}
