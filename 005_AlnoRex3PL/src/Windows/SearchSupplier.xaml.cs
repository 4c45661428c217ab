/*
 * Lets a user look up suppliers by code, name and AFM and shows the matches in a grid. A search
 * starts from the search button or from Enter in any of the three text boxes. It calls the REST
 * client held in request, binds the first table of the returned DataSet to gcSuppliers, hides ID
 * columns and fits column widths once the view loads. A null result or an exception ends in an
 * error message box, and exceptions are also passed to SetError.
 */
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// Interaction logic for SearchSupplier.xaml
    /// </summary>
    public partial class SearchSupplier : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Created once in the constructor and reused by every search.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Holds the last search result, which is null when the load failed.
        /// </summary>
        DataSet dsSuppliers;

        public SearchSupplier()
        {
            this.request = new RestRequests();
            InitializeComponent();
        }

        /// <summary>
        /// Declared async void so event handlers can call it, so every exception must be caught
        /// here because no caller can observe it.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsSuppliers = new DataSet();
                    dsSuppliers = await request.SearchSuppliers(this.teCode.Text, this.teName.Text, this.teAFM.Text);

                    if (dsSuppliers != null)
                    {
                        // Only the first table is shown; if the DataSet has no tables, Tables[0]
                        // throws and the catch block reports it.
                        gcSuppliers.ItemsSource = dsSuppliers.Tables[0];
                        for (int i = 0; i < gcSuppliers.Columns.Count; i++)
                        {
                            // The match is case-sensitive, so a header such as "SupplierID" is
                            // hidden but "Id" stays visible.
                            if (gcSuppliers.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSuppliers.Columns[i].Visible = false;
                        }
                        grvRows.Loaded += (s, e) =>
                        {
                            // Runs at ApplicationIdle so the widths are measured after the rows
                            // have rendered.
                            this.Dispatcher.InvokeAsync(() => grvRows.BestFitColumns(), DispatcherPriority.ApplicationIdle);
                        };
                    }

                }
                // Checked outside the using block so the wait cursor is restored before the
                // message box appears.
                if (dsSuppliers == null)
                {
                    var result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchSupplier", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return;
        }
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }
        private void GrvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            DataRowView drv = gcSuppliers.SelectedItem as DataRowView;
        }

        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            // Clears only the filter boxes; the grid keeps its rows until the next search.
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
            DataRowView drv = gcSuppliers.SelectedItem as DataRowView;
            if (drv == null)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε προμηθευτή!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        private void TeName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        private void TeAFM_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

    }
}
