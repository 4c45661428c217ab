/*
 * Lets the user look up items by code and description, show the matches in a grid, and hand the
 * chosen rows back to the quality check template details view that opened the window. The search
 * button or Enter in a filter box starts Search, which fills the grid from the REST request and
 * hides the ID columns. OKClick then passes the selected grid rows to that view's AddItems and
 * closes.
 */
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AddQualityCheckItems.xaml
    /// </summary>
    public partial class AddQualityCheckItems : ThemedWindow
    {
        private Functions.RestRequests request;
        private DataSet dsItems;
        /// <summary>
        /// Owning view: it supplies the current user's name for the search and receives the
        /// selected rows in OKClick.
        /// </summary>
        private Views.QualityCheckTemplateDetails qualityCheckTemplateDetails;

        public AddQualityCheckItems(Views.QualityCheckTemplateDetails qualityCheckTemplateDetails)
        {
            this.qualityCheckTemplateDetails = qualityCheckTemplateDetails;
            request = new RestRequests();
            InitializeComponent();
        }
 
        /// <summary>
        /// Async void, so nothing awaits it. Errors inside the try are logged through SetError and
        /// shown in a message box.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (WaitCursor wait = new WaitCursor())
                {
                    dsItems = new DataSet();
                    dsItems = await request.SearchItems(teCode.Text,teDescr.Text,"",qualityCheckTemplateDetails.parentWindow.currentUser.Username,"","");
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Hides any column whose header contains the text ID, for example a
                            // column captioned ItemID, so only readable fields stay visible.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                // Checked after the wait cursor is disposed, so the error box appears with the
                // normal cursor.
                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);               
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeAddReplacementItems", ex?.ToString(), ex.Message);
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
            ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
            // Collects every selected row. With nothing selected the count stays 0, an error is
            // shown and the window stays open.
            foreach (DataRowView row in gcItems.SelectedItems)
            {
                rows.Add(row);
            }

            if (rows.Count == 0)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                qualityCheckTemplateDetails.AddItems(rows);
                this.Close();
            }
        }

        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }
    }
}
