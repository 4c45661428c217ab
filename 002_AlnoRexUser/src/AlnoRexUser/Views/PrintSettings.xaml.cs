/*
 * Lets the user link each active Dot row to a Crystal Reports form file. Set loads the rows into
 * the grid gcLinkDotForms and fills cbPrintForm with the file names the service lists under
 * CrystalReports. SimpleButton_Click records the ID of the chosen grid row in SelectedRowID and
 * shows the gbForm panel. SaveButton2_Click then sends that ID with the chosen file name, or with
 * null when none is chosen, and reloads through Set on success. Set clears SelectedRowID and hides
 * the panel, so a row must be picked again before each save.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for PrintSettings.xaml
    /// </summary>
    public partial class PrintSettings : UserControl
    {
        private MainWindow parentWindow;
        private RestRequests request;
        /// <summary>
        /// Result of the last Set; only its first table is bound to the grid.
        /// </summary>
        private DataSet dsDot;
        /// <summary>
        /// Grid row ID sent to UpdatePrintFormName; null after every Set until SimpleButton_Click
        /// runs.
        /// </summary>
        private string SelectedRowID;
        public PrintSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            DataContext = this;
            request = new RestRequests();
            InitializeComponent();
            // Set is async void, so the constructor returns before the grid and combo are filled;
            // Set catches and reports its own errors.
            Set();
        }

        public async void Set()
        {

            try
            {
                // The WaitCursor stays alive across both awaits, so the busy cursor lasts until
                // the grid and the file list are both loaded.
                using (new WaitCursor())
                {

                    //Get Company Settings
                    var backofficeSettings = ReadXml.Galaxy;

                    // Resetting the selection and hiding the form means a refresh or a successful
                    // save forces the user to pick a row again.
                    SelectedRowID = null;
                    gbForm.Visibility = Visibility.Hidden;

                    // The first argument is a column list and the second a FROM/WHERE clause, so
                    // each grid row carries ID, a DotName built as CODE - NOTES, and the current
                    // PrintFormName, for active rows only.
                    dsDot = await request.FillMobileCombobox("ID, CODE +\' - \'+ NOTES DotName,PrintFormName", "Dot where active=1");
                    gcLinkDotForms.ItemsSource = dsDot.Tables[0].AsDataView();


                    //Fill combo with crystal report forms onthe folder
                    var filePaths = await request.GetServiceFiles("CrystalReports\\");

                    var filenames = new ObservableCollection<string>();
                    foreach (var file in filePaths)
                    {
                        // Only the file name is kept, so a returned path such as
                        // CrystalReports\X.rpt appears in the combo as X.rpt.
                        filenames.Add(System.IO.Path.GetFileName(file));
                    }

                    cbPrintForm.ItemsSource = filenames;
                }

            }
            catch (Exception ex)
            {
                // Each failure is logged under a fixed tag before the message is shown.
                SetError.NewError("InitializePrintSettings", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            var message = "Επιλέξτε το σηματάκι με το μολύβι στο πρώτο Grid και θα εμφανιστεί ένα DropDown menu για να δηλώσετε την φόρμα στο εν λόγω παραστατικό." + System.Environment.NewLine +
                          " Οι φόρμες πρέπει να είναι αποθηκευμένες στον φάκελο CrystalReports μέσα στον φάκελο της εφαρμογής." + System.Environment.NewLine +
                          "Αφού επιλέξετε την φόρμα που επιθυμείτε πατήστε αποθήκευση φόρμας";
            DevExpress.Xpf.Core.DXMessageBox.Show(message, "Πληροφορίες"
                , MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// The two branches differ only in the value sent. A result of exactly 1 counts as success
        /// and reloads the view through Set; any other value leaves the form as it is and shows an
        /// error.
        /// </summary>
        private async void SaveButton2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbPrintForm.EditValue == null)
                {
                    // With no form chosen, null is sent, which clears the row's form name.
                    var result = await request.UpdatePrintFormName(SelectedRowID, null);

                    if (result == 1)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Δεν αποθηκεύτηκαν οι αλλαγές", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    var result = await request.UpdatePrintFormName(SelectedRowID, cbPrintForm.EditValue.ToString());

                    if (result == 1)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        Set();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Δεν αποθηκεύτηκαν οι αλλαγές", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SavePrintForm", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                            // With no grid row selected, selectedRow is null and the indexer
                            // throws; the catch logs and shows that error and the form stays
                            // hidden.
                            DataRowView selectedRow = gcLinkDotForms.SelectedItem as DataRowView;
                SelectedRowID = selectedRow["ID"].ToString();
                gbForm.Visibility = Visibility.Visible;
            }

            catch (Exception ex)
            {
                SetError.NewError("InitializePrintFormGridBox", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the drop-down on any left press on the combo, so a single click shows the list.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit comboBox = sender as ComboBoxEdit;
            if (comboBox != null) comboBox.IsPopupOpen = true;
        }
    }
}
