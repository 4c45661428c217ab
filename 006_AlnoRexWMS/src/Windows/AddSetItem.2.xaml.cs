/*
 * Adds a component item with a quantity to a set. The item is chosen through the SearchItems
 * dialog, which opens when Enter is pressed in the code or description field and is given this
 * window. stoID is only ever assigned from outside this class. Saving sends the set ID, the chosen
 * item and the quantity through PostAddSetItem, then refreshes the calling ItemsDetails window and
 * closes.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Views;
using System;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AddSetItem.xaml
    /// </summary>
    public partial class AddSetItem : ThemedWindow
    {
        string setID;
        string itemCode;
        string itemDescr;
        /// <summary>
        /// Public so that another window can store the chosen item's ID here. It stays null until
        /// then, which blocks saving.
        /// </summary>
        public string stoID { get; set; }
        ItemsDetails parentWindow;
        RestRequests request;

        public AddSetItem(string setID, string itemCode, string itemDescr, ItemsDetails parentWindow)
        {
            this.setID = setID;
            this.itemCode = itemCode;
            this.itemDescr = itemDescr;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }
        public void Set()
        {
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // No item has been chosen yet, so nothing is posted.
                if (string.IsNullOrEmpty(stoID))
                {
                    DXMessageBox.Show("Παρακάλω επιλέξτε είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // The quantity is read from tePackage. An empty field means 1, and a dot becomes a
                // comma, so 0.5 is sent as 0,5.
                string Quantity = string.IsNullOrEmpty(tePackage.Text) ? "1" : tePackage.Text.Replace('.', ',');

                string result = await request.PostAddSetItem(setID, stoID, Quantity, 0);

                // An empty result counts as a failed save and keeps the window open for another
                // attempt.
                if (string.IsNullOrEmpty(result))
                {
                    DXMessageBox.Show("Το Είδος δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                DXMessageBox.Show("Το Είδος αποθηκεύτηκε επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                parentWindow.Set();
                this.Close();

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the search modally with the current code and description text, so this
            // handler returns only after that dialog closes.
            if (e.Key == Key.Return)
            {
                SearchItems searchItemWindow = new SearchItems(this, teCode.Text, teDescr.Text);
                searchItemWindow.ShowDialog();
            }
        }

        private void TeDescr_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same behaviour as the code field, so a search can start from either field.
            if (e.Key == Key.Return)
            {
                SearchItems searchItemWindow = new SearchItems(this, teCode.Text, teDescr.Text);
                searchItemWindow.ShowDialog();
            }
        }
    }
}
