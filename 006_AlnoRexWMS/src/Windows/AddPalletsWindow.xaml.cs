/*
 * Creates a numbered series of pallets or containers in one server call. Set fills the prefix the
 * same way as the single-pallet window and gives both sequence combo boxes one shared list: the
 * letters A–Z followed by the numbers 0 to 100000 as strings. Save validates the item, code, width
 * and From/To range, then counts the range by the positions of From and To in that list. It checks
 * that count against Balance and posts the code, range and width to PostCreatePallets. The preview
 * button runs the same range checks but only displays the first code.
 */
using AlnoRexWMS.Functions;
using System;
using System.Collections.Generic;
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
    /// Interaction logic for AddPalletsWindow.xaml
    /// </summary>
    public partial class AddPalletsWindow : ThemedWindow
    {
        /// <summary>
        /// Created in the constructor and used by Set and by the save handler for server calls.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Kept only to reach parentWindow.currentUser.Username when posting.
        /// </summary>
        private Pallets pallets;
        /// <summary>
        /// Save adds an error while this is null or empty, and nothing in this class assigns it.
        /// </summary>
        public string WStoID { get; set; }
        /// <summary>
        /// This is the upper limit on how many codes one save may create. It starts at 0, so until
        /// something assigns it, any range of one or more entries fails the balance check.
        /// </summary>
        public decimal Balance = 0;
        /// <summary>
        /// Both combo boxes share this list, and positions in it define the range count: A–Z sit at
        /// positions 0–25 and the number n sits at 26+n.
        /// </summary>
        List<string> chars;
        public AddPalletsWindow(Pallets pallets)
        {
            this.pallets = pallets;
            InitializeComponent();
            request = new RestRequests();
            Set();
           
        }

        /// <summary>
        /// This is async void and is started by the constructor. Errors, including a reply with no
        /// table, surface as a message box, and no wait cursor is shown here.
        /// </summary>
        public async void Set()
        {
            try
            {
                this.Title = Properties.Settings.Default.PalletModule == "Pallet" ? "Δημιουργία Παλέτας" : "Δημιουργία Περιέκτη";
                liLabel.Content = Properties.Settings.Default.PalletModule == "Pallet" ? "Δημιουργία Παλέτας" : "Δημιουργία Περιέκτη";
                // This uses the same PalletInitial lookup and "#" fallback as the single-pallet
                // window.
                DataSet dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings where Name='PalletInitial'");
                teInitial.Text = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletInitial")
              .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "#" :dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletInitial")
              .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // The letters come first and then the numbers 0 through 100000 inclusive, giving
                // 100027 entries in all.
                chars = new List<string> { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                for (int i = 0; i <= 100000; i++)
                {
                    chars.Add(i.ToString());
                }
                cbDigitFrom.ItemsSource = chars;
                cbDigitTo.ItemsSource = chars;
           
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The checks run in stages. First every field check adds to one message, then the balance
        /// check runs, then the post, and each stage runs only while the message is still empty.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                if (string.IsNullOrEmpty(WStoID)) message += "Παρακαλώ Επιλέξτε Είδος! " + Environment.NewLine;
                if (string.IsNullOrEmpty(teCode.Text)) message += "Παρακαλώ Συμπληρώστε Κωδικό " + (Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτας!" : "Περιέκτη!") + Environment.NewLine;
                string First = "";
                // teLength2 is the width of the sequence part. Empty or non-numeric text throws
                // here, before any other check, and the catch shows only the exception text.
                int FirstLength =int.Parse(teLength2.Text);
               

                if (cbDigitFrom.EditValue == null) message += "Συμπληρώστε αύξων αριθμό Από" + Environment.NewLine;
                if (cbDigitTo.EditValue == null) message += "Συμπληρώστε αύξων αριθμό Εώς" + Environment.NewLine;
                if (cbDigitFrom.EditValue != null && FirstLength  > 0)
                {
                    
                        // Zeros are added only when the width exceeds the From value's length.
                        // Width 4 and From "7" give "0007", while width 3 and From "1234" stay
                        // "1234", and width 1 never pads.
                        if (FirstLength > 1 && FirstLength>cbDigitFrom.EditValue.ToString().Length)
                        {
                            for (int i = 0; i < FirstLength - cbDigitFrom.EditValue.ToString().Length; i++)
                            {
                                First += "0";
                            }
                        }
                        First += cbDigitFrom.EditValue.ToString();

                        if (cbDigitTo.EditValue == null) message += "Συμπληρώστε αύξων αριθμό Εώς" + Environment.NewLine;
                        else
                        {
                            // Both ends must be the same kind. Numbers are compared as integers,
                            // so 9 to 10 passes. Anything else is compared by ordinal ignoring
                            // case, so "a" to "C" passes and "D" to "B" is rejected.
                            bool try1 = int.TryParse(cbDigitFrom.EditValue.ToString(), out int Try1);
                            bool try2 = int.TryParse(cbDigitTo.EditValue.ToString(), out int Try2);
                            if (try1 != try2)
                            {
                                message += "Στον αύξων αριθμό δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)"+ Environment.NewLine;
                            }
                            else
                            {
                            if(try1)
                            {
                                if (int.Parse(cbDigitFrom.EditValue.ToString()) > int.Parse(cbDigitTo.EditValue.ToString())) message += "Στον αύξων αριθμό το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else
                            {
                                if (string.Compare(cbDigitFrom.EditValue.ToString(), cbDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0) message += "Στον αύξων αριθμό το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }                      
                        }
                        }

                    

                }
                else if (cbDigitFrom.EditValue != null && FirstLength <= 0)  message += "Δεν δηλώσατε μέγεθος" + Environment.NewLine;
                // This check runs whatever From holds, so with From set and a width of 0 or less,
                // two width messages are added.
                if (FirstLength <= 0)
                {
                    message += "Δηλώστε μέγεθος στο πρώτο ψηφίο!" + Environment.NewLine;
                }

                if (string.IsNullOrEmpty(message))
                {
                    // count is the number of list positions from From to To inclusive. From "3"
                    // and To "5" sit at 29 and 31, giving 3, and From "A" to "C" also gives 3.
                    int count = 0;
                   
                    string ValueFrom = cbDigitFrom.EditValue == null ? "" : cbDigitFrom.EditValue.ToString();
                    string ValueTo = cbDigitTo.EditValue == null ? "" : cbDigitTo.EditValue.ToString();
                    for (int i = chars.IndexOf(ValueFrom); i <= chars.IndexOf(ValueTo); i++)
                    {
                        count++;
                    }
                    // A count equal to Balance passes, and only a larger count blocks the save.
                    if (decimal.Parse(count.ToString()) > Balance) message += "Δεν έχετε επαρκή υπόλοιπο για αυτό το είδος για να δημιουργήσετε " + count.ToString() + (Properties.Settings.Default.PalletModule == "Pallet" ? " παλέτες!" : " περιέκτες!");

                }
                
                if (string.IsNullOrEmpty(message))
                {
                    string FirstValueFrom = cbDigitFrom.EditValue == null ? "" : cbDigitFrom.EditValue.ToString();
                    string FirstValueTo = cbDigitTo.EditValue == null ? "" : cbDigitTo.EditValue.ToString();
                    // Only the prefix and code are joined here, and From, To and the width go to
                    // PostCreatePallets as separate arguments.
                    string CODE = teInitial.Text + teCode.Text;
                    // The wait cursor covers the whole post and the message box that follows it.
                    using (new WaitCursor())
                    {
                        string result = await request.PostCreatePallets( CODE, teDescr.Text, WStoID, pallets.parentWindow.currentUser.Username, FirstValueFrom, FirstValueTo, FirstLength);
                        string[] resultsplit = result.Split('#');
                        // On status "2", resultsplit[1] is shown as the number created. Every
                        // other status is shown as a warning with resultsplit[1] as its text, so a
                        // reply without '#' throws there and the catch reports it.
                        if (resultsplit[0] == "2")
                        {
                            DXMessageBox.Show("Δημιουργήθηκαν " + resultsplit[1] + (Properties.Settings.Default.PalletModule == "Pallet" ? " παλέτες!" : " περιέκτες!"), "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            this.Close();
                        }
                        else
                        {
                            DXMessageBox.Show((Properties.Settings.Default.PalletModule == "Pallet" ? "Οι Παλέτες" : "Οι Περιέκτες") + " δεν δημιουργήθηκαν!" + Environment.NewLine + resultsplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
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
            if(e.Key == Key.Return)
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

        /// <summary>
        /// This previews the series without calling the server. It repeats the save checks except
        /// the item and balance checks, and on success it shows a single code: the prefix, then the
        /// code, then the padded From value. For example, prefix "#", code "P", width 3 and From
        /// "5" give "#P005".
        /// </summary>
        private void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";

                string CODE = teInitial.Text + teCode.Text;
                // The width is parsed before any check, so an invalid width throws and only the
                // exception message is shown.
                int FirstLength = int.Parse(teLength2.Text);
              

                if (string.IsNullOrEmpty(teCode.Text)) message += "Παρακαλώ Συμπληρώστε Κωδικό " + (Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτας!" : "Περιέκτη!") + Environment.NewLine;

                if (cbDigitFrom.EditValue == null) message += "Συμπληρώστε αύξων αριθμό Από" + Environment.NewLine;
                if (cbDigitTo.EditValue == null) message += "Συμπληρώστε αύξων αριθμό Εώς" + Environment.NewLine;
                // Unlike save, a width of 0 or less with From set skips this block without its own
                // message, leaving only the width message below.
                if (cbDigitFrom.EditValue != null && FirstLength > 0)
                {

                    if (FirstLength > 1 && FirstLength > cbDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < FirstLength - cbDigitFrom.EditValue.ToString().Length; i++)
                        {
                            CODE += "0";
                        }
                    }
                    CODE += cbDigitFrom.EditValue.ToString();

               
                    if (cbDigitTo.EditValue == null) message += "Συμπληρώστε Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool try1 = int.TryParse(cbDigitFrom.EditValue.ToString(), out int Try1);
                        bool try2 = int.TryParse(cbDigitTo.EditValue.ToString(), out int Try2);
                        if (try1 != try2)
                        {
                            message += "Στον αύξων αριθμό δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;
                        }
                        else
                        {
                            if (try1)
                            {

                        if (int.Parse(cbDigitFrom.EditValue.ToString()) > int.Parse(cbDigitTo.EditValue.ToString())) message += "Στον αύξων αριθμό το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                    }
                    else
                    {
                        if(string.Compare(cbDigitFrom.EditValue.ToString(), cbDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase)>0) message += "Στον αύξων αριθμό το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                    }
                  }
                    }


                }
                // A width of 0 or less adds this message whatever From holds.
                if (FirstLength <= 0)
                {
                    message += "Δηλώστε μέγεθος!" + Environment.NewLine;
                }
                if (string.IsNullOrEmpty(message))
                {
                    
                    // Only the first code of the range is shown, and To is validated but never
                    // displayed.
                    tePreview.Text = CODE;

                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch(Exception ex)
            {

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
