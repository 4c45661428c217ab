/*
 * Creates a production lot for one item. The item is looked up through SearchItems, which is
 * handed this window, and the save needs a non-empty StoID; ClearFilterClick resets StoID along
 * with the item fields. The save handler requires an item and a lot code, sends all fields as text
 * to PostCreateLot and reads a reply of the form code#text.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using System;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWorkflows.Windows
{
    public partial class CreateLot : ThemedWindow
    {
        private RestRequests request;
        /// <summary>
        /// Must be non-empty for a save to be attempted; within this window it is only ever
        /// cleared.
        /// </summary>
        public string StoID { get; set; }
        public CreateLot()
        {
            InitializeComponent();
            request = new RestRequests();
            Set();

        }
        #region Methods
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

        #endregion
        #region Events
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                if (string.IsNullOrEmpty(StoID)) message += "Παρακαλώ Επιλέξτε Είδος! "+Environment.NewLine;
                if (string.IsNullOrEmpty(teCode.Text)) message += "Παρακαλώ Συμπληρώστε Κωδικό Παρτίδας!"+Environment.NewLine;
                if (string.IsNullOrEmpty(message))
                {
                    // Dates and day counts are sent as the controls' raw text, with no parsing or
                    // range check here.
                    string result = await request.PostCreateLot(teCode.Text, teAlterCode.Text, StoID, deProductionDate.Text, deExpireDate.Text, teDaysBefore.Text, teDaysNext.Text, teNotes.Text);
                    // The reply's first field is a status: 2 is success, 1 a warning and 0 an
                    // error, and each failure shows the second field, so "1#Code exists" shows a
                    // warning with "Code exists". Any other status shows nothing and leaves the
                    // window open. A 1 or 0 with no second field raises an exception, which the
                    // catch handles.
                    string[] resultsplit = result.Split('#');
                    if (resultsplit[0] == "2")
                    { 
                    DXMessageBox.Show("Η παρτίδα δημιουργήθηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }else if (resultsplit[0]=="1")
                    {
                        DXMessageBox.Show("Η παρτίδα δεν δημιουργήθηκε!"+Environment.NewLine+resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }else if(resultsplit[0] == "0")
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

        private void de_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the date popup on any left click on the editor; senders that are not a
            // DateEdit are ignored.
            var deitem = sender as DateEdit;
            if (deitem != null)
                deitem.IsPopupOpen = true;
        }
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            try
            {
                StoID = null;
                teItemCode.Text = "";
                teItemDescr.Text = "";
                // Re-enables the item boxes so a new search can be typed.
                teItemCode.IsEnabled = true;
                teItemDescr.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        private void te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in an item box starts the same search as the search button.
            if (e.Key == Key.Return)
            {
                SearchItem();
            }
        }
        private void SearchItem()
        {
            try
            {
                // The search dialog receives this window plus the typed code and description, and
                // the call blocks until that dialog closes.
                SearchItems searchItems = new SearchItems(this, teItemCode.Text, teItemDescr.Text);
                searchItems.ShowDialog();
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
        #endregion
    }
}
