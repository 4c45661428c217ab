/*
 * Creates a serial number for an item through the server and hands the new value back to whichever
 * window opened this one. StoID holds the chosen item and is a public property, so code outside
 * this class can set it. SearchItems receives this window for that purpose. BtnSave_Click requires
 * StoID and an SN code, then reads a '#'-separated reply: a leading status, then either the new
 * serial or a message. Which constructor was used decides which parent, if any, receives the
 * serial through SelectSN.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Views;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateSerialNumber.xaml
    /// </summary>
    public partial class CreateSerialNumber : ThemedWindow
    {

        private RestRequests request;

        public string StoID { get; set; }
        /// <summary>
        /// Set only by the InvoiceDetails constructor. Checked before invoiceTransformationWindow
        /// when passing the new serial back.
        /// </summary>
        InvoiceDetails invoiceDetails;

        InvoiceTransformationWindow invoiceTransformationWindow;
        /// <summary>
        /// With this constructor no parent is notified; the window still creates the serial and
        /// closes.
        /// </summary>
        public CreateSerialNumber()
        {
            InitializeComponent();
            request = new RestRequests();
        }

        public CreateSerialNumber(InvoiceDetails invoiceDetails)
        {
            this.invoiceDetails = invoiceDetails;
            InitializeComponent();
            request = new RestRequests();
        }

        public CreateSerialNumber(InvoiceTransformationWindow invoiceTransformationWindow)
        {
            this.invoiceTransformationWindow = invoiceTransformationWindow;
            InitializeComponent();
            request = new RestRequests();
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                string message = "";
                // Both checks run, so the user sees every missing field in one message.
                if (string.IsNullOrEmpty(StoID))
                    message = message + "Παρακαλώ Επιλέξτε Είδος! " + Environment.NewLine;
                if (string.IsNullOrEmpty(teCode.Text))
                    message = message + "Παρακαλώ Συμπληρώστε Κωδικό SN!" + Environment.NewLine;


                if (string.IsNullOrEmpty(message))
                {
                    string result = await request.PostCreateSerialNumber(teCode.Text, teAlterCode.Text, StoID, deProductionDate.Text, deExpireDate.Text, teNotes.Text);
                    // A reply of 2#ABC gives status 2 and passes ABC to SelectSN. A status of 1 or
                    // 0 shows the text after '#' as a warning or an error. Any other status shows
                    // nothing.
                    string[] resultsplit = result.Split('#');
                    if (resultsplit[0] == "2")
                    {

                        // At most one parent is notified. InvoiceDetails wins if both were somehow
                        // set.
                        if (invoiceDetails != null)
                            invoiceDetails.SelectSN(resultsplit[1]);
                        else if (invoiceTransformationWindow != null)
                            invoiceTransformationWindow.SelectSN(resultsplit[1]);

                        DXMessageBox.Show("Το SerialNumber δημιουργήθηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        this.Close();
                    }
                    else if (resultsplit[0] == "1")
                    {
                        DXMessageBox.Show("Το SerialNumber  δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Warning);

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

        /// <summary>
        /// Opens the date picker's popup when the field is clicked, not only when its button is
        /// used.
        /// </summary>
        private void de_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var de = sender as DateEdit;
            if (de != null)
                de.IsPopupOpen = true;
        }

        /// <summary>
        /// Clears the chosen item and re-enables both search fields so a different item can be
        /// looked up.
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

        private void te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in a search field runs the same search as the search button.
            if (e.Key == Key.Return)
            {
                SearchItem();
            }
        }

        private void SearchItem()
        {
            try
            {

                // Passes this window and the current code and description text. ShowDialog blocks
                // until the search window closes.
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

    }
}
