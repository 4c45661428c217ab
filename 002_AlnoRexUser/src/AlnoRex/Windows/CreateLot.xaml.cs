/*
 * Window for creating a lot (παρτίδα) for an item. The item is held in StoID, and saving is
 * refused while it is empty. Pressing Enter in the item fields, or clicking search, opens a modal
 * SearchItems dialog that is given this window and the typed code and description. BtnSave_Click
 * sends the lot fields to PostCreateLot and reads the reply as a status code followed by text,
 * separated by '#'.
 */
using AlnoRexUser.Functions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace AlnoRex.Windows
{
    /// <summary>
    /// Interaction logic for CreateLot.xaml
    /// </summary>
    public partial class CreateLot : DevExpress.Xpf.Core.ThemedWindow
    {
        private RestRequests request;
        /// <summary>
        /// ID of the item the lot belongs to. ClearFilterClick resets it to null, and BtnSave_Click
        /// requires it to be non-empty.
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
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                if (string.IsNullOrEmpty(StoID)) message += "Παρακαλώ Επιλέξτε Είδος! "+ Environment.NewLine;
                if (string.IsNullOrEmpty(teCode.Text)) message += "Παρακαλώ Συμπληρώστε Κωδικό Παρτίδας!" + Environment.NewLine;

                if (string.IsNullOrEmpty(message))
                {
                    // The dates and day counts are passed as the editors' raw text; nothing here
                    // parses or checks them.
                    string result = await request.PostCreateLot(teCode.Text, teAlterCode.Text,
                        StoID,deProductionDate.Text, deExpireDate.Text, teDaysBefore.Text, teDaysNext.Text, teNotes.Text);
                    // The reply's part before the first '#' is the status. For example, "1#text"
                    // gives status "1", and "text" is shown after the failure line.
                    string[] resultsplit = result.Split('#');
                    // "2" means success and closes the window, "1" shows a warning and "0" an
                    // error. Any other status shows nothing and leaves the window open.
                    if (resultsplit[0] == "2")
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Η παρτίδα δημιουργήθηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else if (resultsplit[0] == "1")
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Η παρτίδα δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else if (resultsplit[0] == "0")
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Η παρτίδα δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the calendar popup on a left click anywhere in a date editor.
        /// </summary>
        private void de_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.DateEdit date = sender as DevExpress.Xpf.Editors.DateEdit;
            if (date != null) date.IsPopupOpen = true;
        }

        /// <summary>
        /// Forgets the chosen item and re-enables the code and description boxes so a new search
        /// can be typed. Errors here are only written to the console.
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
        /// Only Enter starts a search; other keys reach the text box as usual.
        /// </summary>
        private void te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SearchItem();
            }
        }

        private void SearchItem()
        {
            try
            {
                AlnoRexUser.Windows.SearchItems _dialog = new AlnoRexUser.Windows.SearchItems(this, teItemCode.Text, teItemDescr.Text);
                // ShowDialog blocks until the search dialog closes.
                _dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            SearchItem();
        }
    }
}
