/*
 * Lets the user create one pallet or container record on the server. The constructor keeps the
 * Pallets view and starts Set. Set picks the title wording from the PalletModule setting and loads
 * the code prefix from the PalletInitial general setting. Save joins the prefix and the code,
 * posts them with the description, WStoID and the current username, and reads a reply separated by
 * '#'. Pressing Enter in the item field or clicking the search button opens SearchPallets as a
 * modal dialog.
 */
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AddPalletWindow.xaml
    /// </summary>
    public partial class AddPalletWindow : ThemedWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor and used by Set and by the save handler for every server
        /// call.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Kept only to reach parentWindow.currentUser.Username when posting.
        /// </summary>
        private Pallets pallets;

        /// <summary>
        /// Save refuses to post while this is null or empty, and nothing in this class assigns it.
        /// </summary>
        public string WStoID { get; set; }
        public AddPalletWindow(Pallets pallets)
        {
            this.pallets = pallets;
            InitializeComponent();
            request = new RestRequests();
            Set();
           
        }

        public WMSInvoice _invoice { get; set; }
        /// <summary>
        /// Setting invoice raises PropertyChanged so bindings refresh, but assigning _invoice
        /// directly raises nothing.
        /// </summary>
        public WMSInvoice invoice
        {
            get { return _invoice; }
            set { _invoice = value; OnPropertyChanged("invoice"); }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This is async void, so the constructor does not wait for it. The window can appear
        /// before teInitial is filled, and any failure, such as a reply with no table, ends in the
        /// message box below instead of propagating.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The wait cursor stays until the settings request finishes, because the await is
                // inside the using block.
                using (new WaitCursor())
                {
                    // Only the exact value "Pallet" selects pallet wording, and any other value
                    // selects container wording.
                    this.Title = Properties.Settings.Default.PalletModule == "Pallet" ? "Δημιουργία Παλέτας" : "Δημιουργία Περιέκτη";
                    liLabel.Content = Properties.Settings.Default.PalletModule == "Pallet" ? "Δημιουργία Παλέτας" : "Δημιουργία Περιέκτη";
                    DataSet dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings where Name='PalletInitial'");
                    // A missing row or an empty Value1 falls back to "#". For example, Value1 "PL"
                    // gives the prefix "PL", and the saved code is then "PL" followed by teCode.
                    teInitial.Text = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletInitial")
                      .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "#" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletInitial")
                      .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                }
               
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Every validation message is gathered first so the user sees all problems at once, and
        /// the server is called only when none were found.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                if (string.IsNullOrEmpty(WStoID)) message += "Παρακαλώ Επιλέξτε Είδος! " + Environment.NewLine;
                if (string.IsNullOrEmpty(teCode.Text)) message += "Παρακαλώ Συμπληρώστε Κωδικό " + (Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτας!" : "Περιέκτη!") + Environment.NewLine;
                if (string.IsNullOrEmpty(message))
                {
                    // The code is sent as the prefix followed directly by the code, so "#" and
                    // "0001" give "#0001".
                    string result = await request.PostCreatePallet( teInitial.Text + teCode.Text, teDescr.Text, WStoID, pallets.parentWindow.currentUser.Username);
                    // The reply is read as status#text, and a reply without '#' makes
                    // resultsplit[1] throw in the failure branches, which the catch reports.
                    string[] resultsplit = result.Split('#');
                    // Status "2" closes the window after the success box. Status "1" shows a
                    // warning and "0" shows an error, and both keep the window open. Any other
                    // status shows nothing.
                    if (resultsplit[0] == "2")
                    {
                        DXMessageBox.Show((Properties.Settings.Default.PalletModule == "Pallet" ? "Η Παλέτα" : "Ο Περιέκτης") + " δημιουργήθηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else if (resultsplit[0] == "1")
                    {
                        DXMessageBox.Show((Properties.Settings.Default.PalletModule == "Pallet" ? "Η Παλέτα" : "Ο Περιέκτης") + " δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else if (resultsplit[0] == "0")
                    {
                        DXMessageBox.Show((Properties.Settings.Default.PalletModule == "Pallet" ? "Η Παλέτα" : "Ο Περιέκτης") + " δεν δημιουργήθηκε!" + Environment.NewLine + resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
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
        /// Return in the item field starts the same search as the button.
        /// </summary>
        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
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

                // ShowDialog blocks this window until the search window closes.
                SearchPallets window = new SearchPallets(this, teItem.Text);
                window.ShowDialog();
            }
            catch (Exception e)
            {
                DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnSearchItem_Click(object sender, RoutedEventArgs e)
        {
            SearchItem();
        }
    }
}
