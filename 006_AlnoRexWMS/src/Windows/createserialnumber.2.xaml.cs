/*
 * A window that collects serial-number data for one item and posts it to a REST service through
 * RestRequests. The item is found by typing a code or description and pressing Enter or the search
 * button, which opens a modal SearchItems dialog that is handed this window. Saving needs both
 * StoID and the serial code. The service's reply decides whether the window shows a message and
 * closes or stays open.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using Newtonsoft.Json;

namespace AlnoRexWMS.Windows
{
    public partial class CreateSerialNumber : ThemedWindow
    {
        /// <summary>
        /// Created once in the constructor and reused for every save.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Public so code outside the window can set the chosen item; save refuses to post while it
        /// is null or empty, and clearing resets it to null.
        /// </summary>
        public string StoID { get; set; }
        public CreateSerialNumber()
        {
            InitializeComponent();
            request = new RestRequests();
        }
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each failed check appends its own line, so a missing item and a missing code are
                // reported together in one box.
                string message = "";
                if (String.IsNullOrEmpty(StoID))
                    message += "Παρακαλώ Επιλέξτε Είδος! " + Environment.NewLine;

                if (String.IsNullOrEmpty(teCode.Text))
                    message += "Παρακαλώ Συμπληρώστε Κωδικό SN!" + Environment.NewLine;

                if (String.IsNullOrEmpty(message))
                {
                    // Both dates are sent as the editors' display text, unparsed.
                    string result = await request.PostCreateSerialNumber(teCode.Text, teAlterCode.Text, StoID,
                                                                deProductionDate.Text, deExpireDate.Text, teNotes.Text);

                    // The reply is read as a status code in part 0 and detail text in part 1, for
                    // example "1#reason" shows a warning containing "reason".
                    string[] resultsplit = result.Split('#');
                    // Code 2 closes the window, 1 shows a warning and 0 an error; any other code
                    // shows nothing and leaves the window open.
                    if (resultsplit[0] == "2")
                    {
                        DXMessageBox.Show("Το SerialNumber δημιουργήθηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else if (resultsplit[0] == "1")
                    {
                        DXMessageBox.Show("Το SerialNumber  δεν δημιουργήθηκε!" + Environment.NewLine +  resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else if (resultsplit[0] == "0")
                    {
                        DXMessageBox.Show("Το SerialNumber  δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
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
            // Opens the calendar on any left click in the editor; senders that are not DateEdit
            // are ignored.
            DevExpress.Xpf.Editors.DateEdit dEdit = sender as DevExpress.Xpf.Editors.DateEdit;
            if (dEdit != null)
                dEdit.IsPopupOpen = true;
        }
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            try
            {
                StoID = null;
                teItemCode.Text = "";
                teItemDescr.Text = "";
                // Re-enables both item boxes so a new search can be typed.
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
            if (e.Key == Key.Return)
            {
                SearchItem();
            }
        }
        private void SearchItem()
        {
            try
            {
                // Blocks until the dialog closes; the current texts of both boxes are passed as
                // search terms.
                SearchItems _searchItems = new SearchItems(this, teItemCode.Text, teItemDescr.Text);
                _searchItems.ShowDialog();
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
