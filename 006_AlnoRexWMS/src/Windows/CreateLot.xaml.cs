/*
 * Provides a window for creating a lot for an item. The item is looked up through a SearchItems
 * dialog that receives this window and the typed code and description. StoID must hold a value
 * before saving. On save, the reply is split on '#', and its first field picks the outcome.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateLot.xaml
    /// </summary>
    public partial class CreateLot : ThemedWindow
    {
        RestRequests request;
        /// <summary>
        /// Required by save; this class only clears it, in ClearFilterClick.
        /// </summary>
        public string StoID { get; set; }
        public CreateLot()
        {
            InitializeComponent();
            request = new RestRequests();
            Set();
            

        }

        public async void Set()
        {
            try
            {

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                if (string.IsNullOrEmpty(StoID)) message += "Παρακαλώ Επιλέξτε Είδος! " + Environment.NewLine;
                if (String.IsNullOrEmpty(teCode.Text)) message += "Παρακαλώ Συμπληρώστε Κωδικό Παρτίδας!" + Environment.NewLine;

                if (string.IsNullOrEmpty(message))
                {
                    // The dates and day counts are passed as the editors' raw text, with no
                    // parsing here.
                    string result = await request.PostCreateLot(teCode.Text,teAlterCode.Text,StoID,deProductionDate.Text,deExpireDate.Text,teDaysBefore.Text,teDaysNext.Text,teNotes.Text);
                    // The first field is a status: "2" closes the window as a success, "1" shows a
                    // warning and "0" an error, each followed by the second field. For example,
                    // "1#text" warns with "text". Any other status shows nothing and keeps the
                    // window open.
                    string[] resultsplit = result.Split('#');
                    if (resultsplit[0] == "2")
                    {
                        DXMessageBox.Show("Η παρτίδα δημιουργήθηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else if (resultsplit[0] == "1")
                    {
                        DXMessageBox.Show("Η παρτίδα δεν δημιουργήθηκε!"+Environment.NewLine+ resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else if (resultsplit[0] == "0")
                    {
                        DXMessageBox.Show("Η παρτίδα δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the date editor's calendar when the editor is clicked anywhere.
        /// </summary>
        private void de_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            var ed = sender as DevExpress.Xpf.Editors.DateEdit;

            if (ed != null) ed.IsPopupOpen = true;
        }

        /// <summary>
        /// Resets the chosen item and enables the item fields again, so a new code or description
        /// can be typed for the next search.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            try
            {
                StoID = null;
                teItemCode.Text = "";
                teItemDescr.Text = "";

                teItemCode.IsEnabled = true;
                teItemDescr.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Pressing Enter in an item field starts the same search as the search button.
        /// </summary>
        private void te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SearchItem();
            }
        }

        /// <summary>
        /// ShowDialog blocks until the SearchItems dialog closes, and the current code and
        /// description text serve as its filter.
        /// </summary>
        private void SearchItem()
        {
            try
            {
                var siWindow = new SearchItems(this, teItemCode.Text, teItemDescr.Text);
                siWindow.ShowDialog();
                
            }
            catch (Exception ex)
            {

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            SearchItem();
        }
    }
}
