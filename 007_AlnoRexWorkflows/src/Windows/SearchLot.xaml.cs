/*
 * Lot-picker dialog for one storage ID: the constructor stores the ID, creates the request client,
 * builds the UI and runs an initial Search. Search fetches that storage's lots, filtered by the
 * code and alternate-code text boxes, and binds the result to the grid. OK or a row double-click
 * stores the chosen row in SelectedRow and closes the window, so a caller reads SelectedRow once
 * the dialog has closed. Cancel closes without setting it.
 */
using DevExpress.Xpf.Grid;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Windows = System.Windows;
using WindowsControl = System.Windows.Controls;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for SearchLot.xaml
    /// </summary>
    public partial class SearchLot : DevExpress.Xpf.Core.ThemedWindow
    {
        RestRequests request;
        /// <summary>
        /// Replaced by each Search, so it holds only the latest result.
        /// </summary>
        DataSet dsItems;
        User currentUser;
        public string StoID { get; set; }
        /// <summary>
        /// Set only by OKClick and GrvRows_MouseDoubleClick, just before closing.
        /// </summary>
        public DataRowView SelectedRow { get; private set; }

        public SearchLot(string Stoid)
        {
            StoID = Stoid;
            request = new RestRequests();
            InitializeComponent();

            // Search is async void and not awaited, so the window can appear before the grid is
            // filled.
            this.Search();
        }

        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    var currentusername = "";
                    if (currentUser != null) currentusername = currentUser.Username;

                    dsItems = new DataSet();

                    // Single quotes in the typed text are doubled so it stays inside the SQL
                    // literal, e.g. O'Brien becomes O''Brien. Empty boxes give '%%', which matches
                    // every code. COALESCE turns a null altercode into '' so those lots still
                    // match an empty filter.
                    dsItems = await request.FillMobileCombobox("LOT.ID,LOT.CODE AS 'Κωδικός',LOT.ALTERCODE AS 'Εναλλακτικός Κωδικός',LOT.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',LOT.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',LOT.DAYSBEFOREEXPIRE AS 'Ημέρες πριν την λήξη'" +
                                                                                          ",LOT.DAYSAFTEREXPIRED AS 'Ημέρες μετά την λήξη',LOT.BLOCKSALES AS 'Απαγόρευση Πωλήσεων',LOT.COMMENTS AS 'Σχόλια',LOT.ACTIVE AS 'Ενεργή'"
                                                                                          ,"lot where stoid=" + StoID + " and lot.code like '%" + (teCode.Text ?? "").Replace("'", "''") + "%' and COALESCE(lot.altercode,'') like '%" + (teAlterCode.Text ?? "").Replace("'", "''") + "%' ");
                    if (dsItems != null)
                    {
                        // Only the first table of the returned set is shown.
                        gcLot.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcLot.Columns.Count; i++)
                        {
                            // Hides any column whose header contains "ID", such as the LOT.ID key
                            // column.
                            if (gcLot.Columns[i].HeaderCaption.ToString().Contains("ID")) gcLot.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                // Checked after the using block, so the wait cursor is restored before the message
                // box opens.
                if (dsItems == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and shown here because an async void method cannot pass
                // them to its caller.
                SetError.NewError("InitializeSearchCustomer", e.ToString(), e.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

        }

        #region Button Actions
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Get selected row on double click
        /// </summary>
        void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();

            // Get datarow from grid
            DataRowView dr = gcLot.SelectedItem as DataRowView;
            rows.Add(dr);
            SelectedRow = dr;

            this.Close();
        }

        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            // Only clears the boxes; the grid keeps its rows until the next search.
            teCode.Text = "";
            teAlterCode.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the code box starts a search, like the search button.
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();

            // get datarow from grid
            DataRowView dr = gcLot.SelectedItem as DataRowView;

            // if datarow is null show message 
            if (dr == null)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε Παρτίδα!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            rows.Add(dr);
            SelectedRow = dr;
            this.Close();
        }
    }
}
