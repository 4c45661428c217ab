/*
 * A supplier search dialog. Search passes the code, name and AFM text boxes to
 * RestRequests.SearchSuppliers, binds the first returned table to the grid and hides columns whose
 * header contains "ID". The search button and Enter in any of the three filter boxes all run the
 * same Search. OK and double click read the selected grid row, and OK shows a warning when no row
 * is selected.
 */
using DevExpress.Xpf.Grid;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using Windows = System.Windows;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for SearchSupplier.xaml
    /// </summary>
    public partial class SearchSupplier : DevExpress.Xpf.Core.ThemedWindow
    {
        RestRequests request;
        DataSet dsSuppliers;

        public SearchSupplier()
        {
            request = new RestRequests();
            InitializeComponent();
        }

        /// <summary>
        /// Search is async void, so callers continue without waiting. Any exception is logged
        /// through SetError and shown in a message box.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsSuppliers = new DataSet();

                    // The three filter texts are passed to SearchSuppliers exactly as typed; any
                    // quoting happens inside that request method.
                    dsSuppliers = await request.SearchSuppliers(teCode.Text, teName.Text, teAFM.Text);

                    if (dsSuppliers != null)
                    {
                        gcSuppliers.ItemsSource = dsSuppliers.Tables[0];
                        for (int i = 0; i < gcSuppliers.Columns.Count; i++)
                        {
                            if (gcSuppliers.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSuppliers.Columns[i].Visible = false;
                        }

                        // Column fitting is deferred until the view raises Loaded, then queued at
                        // ApplicationIdle priority so it runs after layout has sized the columns.
                        grvRows.Loaded += (s, e) =>
                        {
                            this.Dispatcher.InvokeAsync(() => grvRows.BestFitColumns(),
                                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        };
                    }
                }

                // The check runs after the using block, so the wait cursor is gone before the
                // error box is shown.
                if (dsSuppliers == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception e)
            {
                SetError.NewError("InitializeSearchSupplier", e.ToString(), e.Message);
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
            // Get datarow from grid
            DataRowView dr = gcSuppliers.SelectedItem as DataRowView;
        }

        /// <summary>
        /// Clears all three filter boxes; the grid keeps showing the last results until the next
        /// Search.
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
        #endregion

        private void OKClick(object sender, RoutedEventArgs e)
        {
            // get datarow from grid
            DataRowView dr = gcSuppliers.SelectedItem as DataRowView;

            // if datarow is null show message 
            if (dr == null)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε προμηθευτή!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Pressing Enter in the code box runs a search, the same as the name and AFM handlers
        /// below.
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
