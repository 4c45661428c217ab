/*
 * Builds a fixed catalogue of print-form placeholders, each a short ID with a Greek description,
 * and binds it to the gcVar grid so users can see which tokens an HTML print form may contain. The
 * constructor stores the parent window, loads the XAML and then fills the list. The refresh button
 * rebuilds the same list, and the info button shows a help text on writing the tokens with an '@'
 * prefix and on the blocks that repeat. Failures while filling are logged through
 * SetError.NewError and shown in a message box.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for XVANPrintFormVariablesHTML.xaml
    /// </summary>
    public partial class XVANPrintFormVariablesHTML : UserControl
    {
        #region Properties

        /// <summary>
        /// The MainWindow handed to the constructor, kept as a public field.
        /// </summary>
        public MainWindow parentWindow;
        /// <summary>
        /// Replaced by a new collection on every Set call, so any outside reference to an older
        /// instance stops matching what the grid shows.
        /// </summary>
        public virtual ObservableCollection<Model> Variables { get; set; }

        #endregion

        public XVANPrintFormVariablesHTML(string Code, MainWindow parentWindow, string Type)
        {
            this.parentWindow = parentWindow;

            // InitializeComponent must run before Set, because Set assigns gcVar.ItemsSource and
            // gcVar only exists once the XAML is loaded.
            this.InitializeComponent();

            Set();
        }
        /// <summary>
        /// Rebuilds the whole list from scratch, so repeated calls give the same 54 entries instead
        /// of adding duplicates. Any exception is caught here and reported in a message box.
        /// </summary>
        public async void Set()
        {
            try
            {
                Variables = new ObservableCollection<Model>();
                Variables.Clear();
                // The using block disposes the WaitCursor when the block ends, including when an
                // exception leaves it.
                using (var c = new WaitCursor())
                {
                    // Numeric IDs are two-digit strings, and a form writes them with a leading
                    // '@'. For example, @07 is replaced by the customer's tax number when
                    // printing. Entries appear in the grid in the order they are added.
                    Variables.Add(new Model() { ID = "00", Description = "logo" });
                    Variables.Add(new Model() { ID = "01", Description = "Τύπος Παραστατικού" });
                    Variables.Add(new Model() { ID = "02", Description = "Αριθμός Παραστατικού" });
                    Variables.Add(new Model() { ID = "03", Description = "Ημερομηνία Παραστατικού" });
                    Variables.Add(new Model() { ID = "04", Description = "Κωδικός Πελάτη" });
                    Variables.Add(new Model() { ID = "05", Description = "Όνομα Πελάτη" });
                    Variables.Add(new Model() { ID = "06", Description = "Διεύθυνση Πελάτη" });
                    Variables.Add(new Model() { ID = "07", Description = "ΑΦΜ Πελάτη" });
                    Variables.Add(new Model() { ID = "08", Description = "ΔΟΥ Πελάτη" });
                    Variables.Add(new Model() { ID = "09", Description = "Κωδικός Είδους" });
                    Variables.Add(new Model() { ID = "10", Description = "Πειργραφή Είδους" });
                    Variables.Add(new Model() { ID = "11", Description = "Ποσότητα Γραμμής" });
                    Variables.Add(new Model() { ID = "12", Description = "Τιμή Γραμμής" });
                    Variables.Add(new Model() { ID = "13", Description = "Καθαρή Αξία Γραμμής" });
                    Variables.Add(new Model() { ID = "14", Description = "Μεικτή Αξία Γραμμής" });
                    Variables.Add(new Model() { ID = "15", Description = "Ποσοστό Έκπτωσης Γραμμής" });
                    Variables.Add(new Model() { ID = "16", Description = "Αξία Έκπτωσης Γραμμής" });
                    Variables.Add(new Model() { ID = "17", Description = "Κατηγορία ΦΠΑ Γραμμής" });
                    Variables.Add(new Model() { ID = "18", Description = "Αξία ΦΠΑ γραμμής" });
                    Variables.Add(new Model() { ID = "19", Description = "Συνολική Αξία Προ Έκπτωσης" });
                    Variables.Add(new Model() { ID = "20", Description = "Συνολική Αξία Έκπτωσης" });
                    Variables.Add(new Model() { ID = "21", Description = "Συνολική Καθαρή Αξία" });
                    Variables.Add(new Model() { ID = "22", Description = "Σύνολο Επιβαρύνσεων Παραστατικού" });
                    Variables.Add(new Model() { ID = "23", Description = "Γενικό Σύνολο" });
                    Variables.Add(new Model() { ID = "24", Description = "QRCODE" });
                    Variables.Add(new Model() { ID = "25", Description = "Τηλέφωνο Πελάτη" });
                    Variables.Add(new Model() { ID = "26", Description = "Αρ.ΔΕΗ Πελάτη" });
                    Variables.Add(new Model() { ID = "27", Description = "ΤΚ Πελάτη" });
                    Variables.Add(new Model() { ID = "28", Description = "Τρόπος Πληρωμής" });
                    Variables.Add(new Model() { ID = "29", Description = "Σχόλια Παραστατικού" });
                    Variables.Add(new Model() { ID = "30", Description = "Μονάδα Μέτρησης Γραμμής" });
                    Variables.Add(new Model() { ID = "31", Description = "ΑΑ Γραμμής" });
                    Variables.Add(new Model() { ID = "32", Description = "Σειρά Παραστατικού" });
                    Variables.Add(new Model() { ID = "33", Description = "Ονοματεπώνυμο Χρήστη Tablet/PDA" });
                    Variables.Add(new Model() { ID = "34", Description = "Συνολική Ποσότητα Παραστατικού" });
                    Variables.Add(new Model() { ID = "35", Description = "Επιβαρύνσεις Γραμμής" });


                    // These marker entries carry no value of their own. The HTML between
                    // @startline and @endline is repeated once per document line, so line-level
                    // tokens such as @09 to @18 belong inside that block.
                    Variables.Add(new Model() { ID = "startline", Description = "Αρχή Γραμμής" });
                    Variables.Add(new Model() { ID = "endline", Description = "Τέλος Γραμμής" });

                    // The HTML between @startVatline and @endVatline is repeated once per VAT
                    // category on the document, giving a VAT total broken down by category.
                    Variables.Add(new Model() { ID = "startVatline", Description = "Αρχή Γραμμής Συνολικού ΦΠΑ" });
                    Variables.Add(new Model() { ID = "endVatline", Description = "Τέλος Γραμμής Συνολικού ΦΠΑ" });

                    // Numbering resumes at 36 after the markers, so the list is not sorted by ID.
                    // Entries 36 and 37 describe a per-category VAT percentage and value, which
                    // fits the VAT block above.
                    Variables.Add(new Model() { ID = "36", Description = "Ποσοστό Αναλυμένου Συνόλου ΦΠΑ" });
                    Variables.Add(new Model() { ID = "37", Description = "Αξία Αναλυμένου Συνόλου ΦΠΑ" });

                    Variables.Add(new Model() { ID = "38", Description = "Επάγγελμα Πελάτη" });
                    Variables.Add(new Model() { ID = "39", Description = "Πινακίδα Φορτηγού" });

                    // IDs run up to 49, giving 50 numeric entries plus the four markers.
                    Variables.Add(new Model() { ID = "40", Description = "ΑΑΔΕ UID" });
                    Variables.Add(new Model() { ID = "41", Description = "ΑΑΔΕ Mark" });

                    Variables.Add(new Model() { ID = "42", Description = "Τρέχων Υπόλοιπο Πελάτη" });
                    Variables.Add(new Model() { ID = "43", Description = "Αριθμός Διεύθυνσης" });

                    Variables.Add(new Model() { ID = "44", Description = "Κωδικός Προμηθευτή" });
                    Variables.Add(new Model() { ID = "45", Description = "Όνομα Προμηθευτή" });
                    Variables.Add(new Model() { ID = "46", Description = "ΑΦΜ Προμηθευτή" });
                    Variables.Add(new Model() { ID = "47", Description = "Τηλέφωνο Προμηθευτή" });
                    Variables.Add(new Model() { ID = "48", Description = "ΤΚ Προμηθευτή" });
                    Variables.Add(new Model() { ID = "49", Description = "Διεύθυνση Προμηθευτή" });



                    // A new collection is created on each call, so ItemsSource must be set again
                    // here for the grid to show the new instance.
                    gcVar.ItemsSource = Variables;

                }
            }
            catch (Exception LoadException_Error)
            {
                // The tag "InitializeXPrintFormVariables" names the failing step in the log. The
                // full ToString goes in as the detail and Message as the short text, and then the
                // same message is shown to the user.
                SetError.NewError("InitializeXPrintFormVariables", LoadException_Error?.ToString() ?? "", LoadException_Error.Message);
                DXMessageBox.Show(LoadException_Error.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Refreshing just calls Set again, which rebuilds the fixed list.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The help text covers four points: the '@' prefix, the per-line repeat block, the
                // per-VAT-category repeat block, and a worked substitution in which @07 with tax
                // number 123456789 prints as that number.
                string sMessage = "Οι μεταβλητές στην html φόρμα πρέπει να έχουν το σύμβολο '@' από μπροστά."
                    + Environment.NewLine + " πχ Τύπος παραστατικού: @01 κλπ. "
                    + Environment.NewLine
                    + Environment.NewLine
                    + "Ότι html κείμενο υπάρχει ανάμεσα στις μεταβλητές @startline και @endline επαναλαμβάνεται τόσες φορές όσες οι γραμμές του παραστατικού."
                    + Environment.NewLine
                    + Environment.NewLine
                    + "Ότι html κείμενο υπάρχει ανάμεσα στις μεταβλητές @startVatline και @endVatline επαναλαμβάνεται τόσες φορές όσες οι κατηγορίες ΦΠΑ που υπάρχουν στο παραστατικό,ώστε να έχουμε το σύνολο ΦΠΑ ανελυμένο ανα κατηγορία."
                    + Environment.NewLine
                    + Environment.NewLine
                    + "Αυτό που κάνει το πρόγραμμα είναι να αντικαθιστά την μεταβλητή με την αξία που έχει στο παραστατικό. "
                    + Environment.NewLine + "πχ αν στην φόρμα υπάρχει η εξής γραμμή :"
                    + Environment.NewLine + "ΑΦΜ: @07 και ο πελάτης έχει ΑΦΜ 123456789"
                    + Environment.NewLine + "τότε κατα την εκτύπωση θα αντικασταθεί το @07 με το 123456789 με αποτέλεσμα : "
                    + Environment.NewLine + "ΑΦΜ: 123456789";


                // Information-style box with OK only. Nothing is returned or acted on afterwards.
                DXMessageBox.Show(sMessage, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception Info_Error)
            {
                // Only a failure while building or showing the help box reaches this point, and it
                // is shown as an error.
                DXMessageBox.Show(Info_Error.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }
}
