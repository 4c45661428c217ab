/*
 * A modal picker that lists the lots of one storage ID and returns the row the user chooses.
 * Search builds a column list and a filter from the code and alternative-code boxes, sends them
 * through RestRequests.FillMobileCombobox, and shows the first returned table in the grid. Search
 * runs once from the constructor, and again on the search button or on Enter in the code box.
 * Double-click or OK stores the chosen row in SelectedRow and closes the window, so callers read
 * SelectedRow afterwards; closing any other way leaves it null.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRex3PL.Entities;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// Interaction logic for SearchLot.xaml
    /// </summary>
    public partial class SearchLot : ThemedWindow
    {
        private RestRequests request;
        private DataSet dsItems;
        public string StoID { get; set; }
        public DataRowView SelectedRow { get; private set; }

        private User currentUser;

        /// <summary>
        /// Search is called after InitializeComponent because it reads the filter boxes and fills
        /// gcLot, and those controls exist only after that call.
        /// </summary>
        public SearchLot(string Stoid)
        {
            StoID = Stoid;

            request = new RestRequests();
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

                    string currentusername = "";
                    if (currentUser != null)
                        currentusername = currentUser.Username;

                    // Single quotes typed in either box are doubled so they stay inside the quoted
                    // LIKE patterns. Each value is wrapped in %, so it matches anywhere in the
                    // field: typing 12 matches the codes A120 and 512. Empty boxes give '%%',
                    // which matches every non-null value.
                    dsItems=await request.FillMobileCombobox("LOT.ID,LOT.CODE AS 'Κωδικός',LOT.ALTERCODE AS 'Εναλλακτικός Κωδικός',LOT.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',LOT.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',LOT.DAYSBEFOREEXPIRE AS 'Ημέρες πριν την λήξη',LOT.DAYSAFTEREXPIRED AS 'Ημέρες μετά την λήξη',LOT.BLOCKSALES AS 'Απαγόρευση Πωλήσεων',LOT.COMMENTS AS 'Σχόλια',LOT.ACTIVE AS 'Ενεργή'", "lot where stoid="+ StoID + " and lot.code like '%" + (teCode.Text ?? "").Replace("'", "''") + "%' and lot.altercode like '%" + (teAlterCode.Text ?? "").Replace("'", "''") + "%' ");

                    if (dsItems != null)
                    {
                        gcLot.ItemsSource = dsItems.Tables[0];
                        // Any column whose caption contains "ID" is hidden, which covers the
                        // LOT.ID column; the aliased captions stay visible.
                        for (int i = 0; i < gcLot.Columns.Count; i++)
                        {
                            if ((gcLot.Columns[i].HeaderCaption).ToString().Contains("ID"))
                                gcLot.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }


                }
                // A null result leaves the grid unchanged, showing the rows from the previous
                // search, and shows a load-failure message instead.
                if (dsItems == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchCustomer", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void searchClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            ObservableCollection<DataRowView> SelectedStos = new ObservableCollection<DataRowView>();
            // With no row selected, row is null, so SelectedRow ends up null just as it would
            // after Cancel.
            DataRowView row = gcLot.SelectedItem as DataRowView;

            SelectedStos.Add(row);
            SelectedRow = row;
            Close();
        }

        private void ClearFilterClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing the boxes does not rerun Search; the grid keeps its rows until the next
            // search.
            teCode.Text = "";
            teAlterCode.Text = "";
        }

        private void CancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        private void OKClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> SelectedStos = new ObservableCollection<DataRowView>();

            DataRowView selectedLot = gcLot.SelectedItem as DataRowView;
            // Unlike double-click, OK will not close the window until a lot is selected.
            if (selectedLot==null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Παρτίδα!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            SelectedStos.Add(selectedLot);
            SelectedRow = selectedLot;
            Close();
        }
    }
}
