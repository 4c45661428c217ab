/*
 * Edits the XPrintFormVar layout rows in a grid and saves them back. Each row places fixed text or
 * an @-variable at a column and line, with a maximum length, inside the header, details or footer
 * section of a printed form. Set builds the request object and a fixed three-entry type list,
 * loads the rows into dsVariables and binds its first table directly to the grid, so user edits
 * land in dsVariables. SaveButton_Click sends that DataSet through SaveXPrintFormVariables and
 * reloads through Set when the result is 1. InfoButton_Click only shows a fixed help text listing
 * the variable names the form accepts.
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
    /// Interaction logic for XPrintFormVariables.xaml
    /// </summary>
    public partial class XPrintFormVariables : UserControl
    {
        private RestRequests request;
        private DataSet dsVariables;
        public MainWindow parentWindow;
        /// <summary>
        /// Lookup for the grid's Type column, rebuilt by every Set call: "0" is Header, "1" is
        /// Details and "2" is Footer.
        /// </summary>
        private ObservableCollection<Model> Types;


        /// <summary>
        /// Only parentWindow is stored. Set runs as async void, so the grid is still empty when the
        /// constructor returns.
        /// </summary>
        public XPrintFormVariables(string Code, MainWindow parentWindow, string Type)
        {

            this.parentWindow = parentWindow;
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Every call creates a new RestRequests, DataSet and type list. A Save after a refresh
        /// therefore sends the freshly loaded table, not the earlier one. Load failures are logged
        /// through SetError with their full text and shown to the user.
        /// </summary>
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
                    // Converting Type to nvarchar(1) makes the grid column hold strings. These
                    // compare equal to the string IDs in Types, so the cbTypes lookup shows
                    // Header, Details or Footer for values 0, 1 and 2.
                    dsVariables = await request.FillMobileCombobox("ID,isVariable,Text,[Column],Line,Length,convert(nvarchar(1),Type) Type,Active", "XPrintFormVar");

                    // Binding the DataTable itself is what ties grid edits to dsVariables, which
                    // Save later sends unchanged.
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
        /// Sends the edited dsVariables. A result of 1 shows success and calls Set, which reloads
        /// the rows and replaces dsVariables. Any other number shows the failure box. Exceptions go
        /// to the console and a message box only.
        /// </summary>
        private async void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                int result = await request.SaveXPrintFormVariables(dsVariables);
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
        /// The help text says Column, Line and Length give a field's start and maximum characters.
        /// A variable must start with @ and have its Variable column ticked. It lists the
        /// header/footer variables, including totals, VAT splits, discount and comments, and the
        /// line variables, such as item code, description, unit, price, two discounts, quantity,
        /// VAT and value. Line numbers count from 0 within each section, so the first footer line
        /// is 0, not 50.
        /// </summary>
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                string text = "Δηλώνουμε στο πεδίο στήλη από που ξεκινάει το πεδίο μας κάθετα στο χαρτί,στο πεδίο γραμμή από που ξεκινάει το πεδίο μας οριζόντια και στο πεδίο μέγεθος μέχρι πόσοι χαρακτήρες επιτρέπονται." +
                              Environment.NewLine + " Αν το πεδίο μας είναι μεταβλητή πρέπει α)να έχει το σύμβολο '@' από μπροστά και β) να έχει τσεκαρισμένη την στήλη 'Μεταβλητή'. " + Environment.NewLine + Environment.NewLine +
                              "Μεταβλητές Header/Footer : " + Environment.NewLine + Environment.NewLine +
                              "Date : Ημερομηνία" + Environment.NewLine +
                              "InvoiceType : Τύπος Παραστατικού " + Environment.NewLine +
                             "CusCode : Κωδικός Πελάτη " + Environment.NewLine +
                             "CusName : Όνομα Πελάτη " + Environment.NewLine +
                             "CusTIN : ΑΦΜ Πελάτη " + Environment.NewLine +
                             "DOY : ΔΟΥ Πελάτη " + Environment.NewLine +
                             "Address : Διεύθυνση Πελάτη " + Environment.NewLine +
                             "TK : Τ.Κ. Πελάτη " + Environment.NewLine +
                             "Phone : Τηλέφωνο Πελάτη " + Environment.NewLine +
                             "Pay : Τρόπος Πληρωμής " + Environment.NewLine +
                             "TotalPay : Συνολικό Ποσό " + Environment.NewLine +
                             "TotalNetValue : Καθαρή Αξία " + Environment.NewLine +
                             "TotalVatValue : Συνολική Αξία ΦΠΑ " + Environment.NewLine +
                             "TotalVatValue1 : Συνολική Αξία ΦΠΑ Κανονικό " + Environment.NewLine +
                             "TotalVatValue2 : Συνολική Αξία ΦΠΑ Μειωμένο " + Environment.NewLine +
                             "TotalVatValue3 : Συνολική Αξία ΦΠΑ Απαλλαγής " + Environment.NewLine +
                             "TotalValueBeforeDiscount : Αξία προ έκπτωσης " + Environment.NewLine +
                             "TotalDiscount : Συνολική Έκπτωση " + Environment.NewLine +
                             "Comments : Παρατηρήσεις " + Environment.NewLine + Environment.NewLine +
                              "Μεταβλητές Γραμμών : " + Environment.NewLine + Environment.NewLine +
                              "AA : counter Γραμμής " + Environment.NewLine +
                              "Descr : Περιγραφή Είδους " + Environment.NewLine +
                              "Code : Κωδικός Είδους " + Environment.NewLine +
                              "Uni : Μονάδα Μέτρησης Είδους " + Environment.NewLine +
                              "Price : Τιμή Γραμμής " + Environment.NewLine +
                              "DiscA : Α' Έκπτωση Γραμμής " + Environment.NewLine +
                              "DiscB : Β' Έκπτωση Γραμμής" + Environment.NewLine +
                              "Quantity : Ποσότητα Γραμμής" + Environment.NewLine +
                              "FPA : ΦΠΑ Γραμμής" + Environment.NewLine +
                              "Value : Αξία Γραμμής" + Environment.NewLine + Environment.NewLine +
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
