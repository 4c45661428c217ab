/*
 * Dialog for picking items to add to a quality check template. Search fetches the items that match
 * the code and description filters through RestRequests and shows the first table of the result in
 * the grid. OK passes the selected rows back to the QualityCheckTemplateDetails given to the
 * constructor and then closes. The Search button and Enter in a filter box both run the same
 * Search, and each run replaces dsItems with a fresh result.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AddQualityCheckItems.xaml
    /// </summary>
    public partial class AddQualityCheckItems : ThemedWindow
    {
        RestRequests request;
        DataSet dsItems;
        /// <summary>
        /// Receives the chosen rows on OK, and its parentWindow's current user name is sent with
        /// every search.
        /// </summary>
        QualityCheckTemplateDetails qualityCheckTemplateDetails;
        public AddQualityCheckItems(QualityCheckTemplateDetails qualityCheckTemplateDetails)
        {
            this.qualityCheckTemplateDetails = qualityCheckTemplateDetails;
            request = new RestRequests();
            InitializeComponent();
        }
        /// <summary>
        /// Because this is async void, callers do not wait for it, so exceptions are caught here,
        /// logged through SetError and shown to the user.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", qualityCheckTemplateDetails.parentWindow.currentUser.Username,  "","");
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];

                        // Hides every column whose header caption contains "ID", so with captions
                        // ID, CODE and ITEMID only CODE stays visible.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {

                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                // This check sits after the using block, so the wait cursor is already restored
                // when the load-failure box appears.
                if (dsItems == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeAddReplacementItems", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> selectedRows = new ObservableCollection<DataRowView>();
            // The grid is bound to a DataTable, so each selected item is a DataRowView.
            foreach (DataRowView row in gcItems.SelectedItems)
            {
                selectedRows.Add(row);
            }
            // With nothing selected, the dialog stays open and shows an error instead of passing
            // on an empty collection.
            if (selectedRows.Count == 0)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            qualityCheckTemplateDetails.AddItems(selectedRows);
            Close();
        }

        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }
    }
}
