/*
 * Shows the XPrintCollectionsFormVar rows in an editable grid and saves the edited set back. Each
 * row places fixed text or an @-variable at a column, line and length within a header, details or
 * footer section. Set creates the request object, fills a fixed three-entry type list, loads the
 * rows into dsVariables and binds its first table straight to the grid. SaveButton_Click sends
 * that same DataSet and, on success, calls Set again to reload from the server. InfoButton_Click
 * shows fixed help text on how to fill in the fields.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexUser;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for XPrintCollectionsFormVariables.xaml
    /// </summary>
    public partial class XPrintCollectionsFormVariables : UserControl
    {
        private RestRequests request;
        private DataSet dsVariables;
        public MainWindow parentWindow;
        /// <summary>
        /// Fixed lookup for the grid's Type column: ID "0" is Header, "1" is Details and "2" is
        /// Footer.
        /// </summary>
        private ObservableCollection<Model> Types;


        /// <summary>
        /// Only parentWindow is kept. Loading starts at the end, and because Set is async void the
        /// constructor returns before the grid is filled.
        /// </summary>
        public XPrintCollectionsFormVariables(string Code, MainWindow parentWindow, string Type)
        {

            this.parentWindow = parentWindow;
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsVariables = new DataSet();
                Types = new ObservableCollection<Model>();
                Types.Clear();
                Types.Add(new Model() { ID = "0", Description = "Header" });
                Types.Add(new Model() { ID = "1", Description = "Details"});
                Types.Add(new Model() { ID = "2", Description = "Footer" });

                using (new WaitCursor())
                {
                    // Type is converted to a one-character nvarchar so the grid holds it as a
                    // string. That string matches the IDs "0" to "2" that cbTypes uses as its
                    // ValueMember.
                    dsVariables = await request.FillMobileCombobox("ID,isVariable,Text,[Column],Line,Length,convert(nvarchar(1),Type) Type,Active", "XPrintCollectionsFormVar");

                    // The DataTable itself is bound, not a copy, so Save can send the user's edits
                    // without reading them back from the grid.
                    gcVar.ItemsSource = dsVariables.Tables[0];
                    cbTypes.ItemsSource = Types;
                    cbTypes.DisplayMember = "Description";
                    cbTypes.ValueMember = "ID";


                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeXPrintFormVariables", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void RefreshButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Sends dsVariables together with the edits the grid made to it. Only a result of 1 counts
        /// as success, after which Set reloads the rows and replaces dsVariables. Exceptions are
        /// written to the console and shown, but not logged through SetError.
        /// </summary>
        private async void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                int result = await request.SaveXPrintCollectionsFormVariables(dsVariables);
                if (result == 1)
                {
                    DXMessageBox.Show("Οι μεταβλητές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                    Set();
                }
                else
                    DXMessageBox.Show("Οι μεταβλητές δεν αποθηκέυτηκαν", "Αποτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Αποτυχία", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// The text explains several rules. Column, Line and Length set where a field starts and
        /// how many characters it may hold. A variable needs a leading @ and the Variable column
        /// ticked. It also lists the header/footer and line variable names. Line numbers restart in
        /// each section, so a footer's first line is 0 rather than, say, 50.
        /// </summary>
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                string text = "Δηλώνουμε στο πεδίο στήλη από που ξεκινάει το πεδίο μας κάθετα στο χαρτί,στο πεδίο γραμμή από που ξεκινάει το πεδίο μας οριζόντια και στο πεδίο μέγεθος μέχρι πόσοι χαρακτήρες επιτρέπονται." +
                              Environment.NewLine + " Αν το πεδίο μας είναι μεταβλητή πρέπει α)να έχει το σύμβολο '@' από μπροστά και β) να έχει τσεκαρισμένη την στήλη 'Μεταβλητή'. " + Environment.NewLine + Environment.NewLine +
                              "Μεταβλητές Header/Footer : " + Environment.NewLine +  Environment.NewLine +
                              "Date : Ημερομηνία" + Environment.NewLine +
                              "InvoiceType : Τύπος Παραστατικού " + Environment.NewLine +
                             "CusCode : Κωδικός Πελάτη " + Environment.NewLine +
                             "CusName : Όνομα Πελάτη " + Environment.NewLine +
                             "CusTIN : ΑΦΜ Πελάτη " + Environment.NewLine +
                             "DOY : ΔΟΥ Πελάτη " + Environment.NewLine +
                             "Address : Διεύθυνση Πελάτη " + Environment.NewLine +
                             "TK : Τ.Κ. Πελάτη " + Environment.NewLine +
                             "Phone : Τηλέφωνο Πελάτη " + Environment.NewLine +
                             "ElPayCode : Αρ.ΔΕΗ " + Environment.NewLine +
                             "TotalValue : Συνολικό Ποσό " + Environment.NewLine + Environment.NewLine +
                              "Μεταβλητές Γραμμών : " + Environment.NewLine +  Environment.NewLine +
                              "AA : counter Γραμμής " + Environment.NewLine +
                              "PayType : Τρόπος Πληρωμής " + Environment.NewLine +
                              "Value : Ποσό " + Environment.NewLine + Environment.NewLine +
                              "Υπόψιν ότι σε κάθε τύπο πεδίου (Header,Line,Footer) δηλώνουμε από την αρχή τον αριθμό της γραμμής,δηλαδή την πρώτη γραμμή του footer δεν θα την δηλώσουμε πχ 50 γιατί θα είναι η 50η του χαρτιού μας αλλά 0 γιατί θα είναι η πρώτη του footer μας.Το πότε ξεκινάει το footer εξαρτάται από το πλήθος των γραμμών που έχουμε δηλώσει στις λοιπές ρυθμίσεις ότι χωράνε στο χαρτί μας.";



                DXMessageBox.Show(text, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Information);


            }
            catch (Exception exception)
            {

                DXMessageBox.Show(exception.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
    }
}
