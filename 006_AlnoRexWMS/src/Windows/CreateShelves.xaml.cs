/*
 * Lets the user create shelves for a warehouse by describing shelf codes as up to five segments,
 * each with a From value, a To value and a length, plus a separator between segments. Set loads
 * the active warehouses and one shared list of segment values into the combo boxes while the
 * window is being built. The save button and the preview button run the same checks on every
 * segment and collect each problem into one message, so the user sees all errors together. When
 * the form passes, the preview button shows the first code that the From values give, and the save
 * button sends the warehouse, the fifteen segment fields and the separator to
 * RestRequests.CreateShelves and reports the count it returns.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Controls;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateShelves.xaml
    /// </summary>
    public partial class CreateShelves : ThemedWindow
    {
        /// <summary>
        /// Client used both to load the warehouses in Set and to submit the shelf ranges in
        /// BtnSave_Click; it is created in the constructor before Set runs, because Set uses it at
        /// once.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Warehouses offered in cbWar, one Model per returned row, with the ID as the selected
        /// value and the Notes text shown as Description.
        /// </summary>
        public ObservableCollection<Model> Wars;
        /// <summary>
        /// Builds the XAML controls first, because Set writes to cbWar and the ten segment combos,
        /// then starts Set without waiting for it.
        /// </summary>
        public CreateShelves()
        {
            InitializeComponent();
            request = new RestRequests();
            // Set is async void, so the constructor returns as soon as Set reaches its first
            // await; the lists fill in only after the server replies, and any failure is shown by
            // Set's own message box rather than thrown from the constructor.
            Set();
        }
        /// <summary>
        /// Fills the warehouse combo from the server, then the ten segment combos. The code after
        /// the await resumes on the UI thread through the WPF synchronization context, which is why
        /// the controls can be set directly here.
        /// </summary>
        public async void Set()
        {
            try
            {
                // A new collection replaces any earlier one, so running Set again binds cbWar to
                // fresh data instead of adding duplicate warehouses.
                Wars = new ObservableCollection<Model>();
                DataSet dsWar = new DataSet();
                // Only the first table of the returned DataSet is read, and each of its rows must
                // have ID and Notes columns; if either column is missing, the indexer throws and
                // the catch below shows the message.
                dsWar = await request.FillMobileCombobox("ID,Notes", "War where active=1");
                // Values are converted with ToString, so a DBNull in Notes becomes an empty
                // description rather than an error.
                foreach (System.Data.DataRow row in dsWar.Tables[0].Rows)
                {
                    Wars.Add(new Model
                    {
                        ID = row["ID"].ToString(),
                        Description = row["Notes"].ToString()
                    });
                }
                // DisplayMember and ValueMember make the combo show the Description text while its
                // EditValue holds the ID string, which BtnSave_Click sends as the warehouse key.
                cbWar.ItemsSource = Wars;
                cbWar.DisplayMember = "Description";
                cbWar.ValueMember = "ID";
                // A segment value can be a single letter from A to Z or a whole number; the
                // letters come first, so they head each drop-down list.
                List<string> chars = new List<string> { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                // The bound is inclusive, so 100001 numbers from "0" to "100000" follow the 26
                // letters, giving 100027 entries.
                for (var i = 0; i <= 100000; i++)
                {
                    chars.Add(i.ToString());
                }
                // All ten segment combos, From and To alike, use this same list object as their
                // source, so every segment offers identical choices.
                cbFirstDigitFrom.ItemsSource = chars;
                cbFirstDigitTo.ItemsSource = chars;
                cbSecondDigitFrom.ItemsSource = chars;
                cbSecondDigitTo.ItemsSource = chars;
                cbThirdDigitFrom.ItemsSource = chars;
                cbThirdDigitTo.ItemsSource = chars;
                cbFourthDigitFrom.ItemsSource = chars;
                cbFourthDigitTo.ItemsSource = chars;
                cbFifthDigitFrom.ItemsSource = chars;
                cbFifthDigitTo.ItemsSource = chars;

            }
            catch (Exception ex)
            {
                // A failed load, such as a failed request or a missing column, is only reported
                // and not retried; the combos that had not been filled yet stay empty.
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Validates the form and creates the shelves on the server only when no check has added to
        /// message. A failed check does not stop the others: each appends its own line. Parsing the
        /// five length boxes is the step that throws on bad input, because int.Parse rejects empty
        /// or non-numeric text, and in that case the outer catch shows the exception text instead
        /// of the collected messages.
        /// </summary>
        private async void BtnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                string message = "";
                // A missing warehouse is only recorded here; the server call later reads
                // cbWar.EditValue again and depends on this check keeping message non-empty when
                // it is null.
                if (cbWar.EditValue == null || string.IsNullOrEmpty(cbWar.EditValue.ToString()))
                    message += "Παρακαλώ Συμπληρώστε Αποθήκη!" + Environment.NewLine;
                string First = "";
                // A length of zero or less marks a segment as unused for the checks below.
                int FirstLength = int.Parse(teLength1.Text);
                int SecondLength = int.Parse(teLength2.Text);
                int ThirdLength = int.Parse(teLength3.Text);
                int FourthLength = int.Parse(teLength4.Text);
                int FifthLength = int.Parse(teLength5.Text);

                // A segment is checked only when its From value is chosen and its length is
                // positive. A chosen From with no length gets its own error in the else branch,
                // while an unchosen From skips the segment without any message, even if To is set.
                if (cbFirstDigitFrom.EditValue != null && FirstLength > 0)
                {
                    if (FirstLength > 1 && FirstLength > cbFirstDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < FirstLength - cbFirstDigitFrom.EditValue.ToString().Length; i++)
                        {
                            First += "0";
                        }
                    }
                    First += cbFirstDigitFrom.EditValue.ToString();
                    // To is required once From is set; if it is missing, the range checks for this
                    // segment are skipped.
                    if (cbFirstDigitTo.EditValue == null)
                        message += "Συμπληρώστε 1ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        // The two success flags classify each end of the range as a number or a
                        // letter.
                        bool Try1 = int.TryParse(cbFirstDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbFirstDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        // Mixed ends, for example From "C" and To "12", are rejected because a
                        // range cannot run from a letter to a number.
                        if (Try1 != Try2)
                        {
                            message += "Στο 1ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            // Numbers are compared by value and letters by ordinal,
                            // case-insensitive text, because text order gets multi-digit numbers
                            // wrong: "9" to "10" passes here since 9 < 10, yet as strings "9"
                            // sorts after "10".
                            if (Try1)
                            {
                                // Equal ends are allowed, so From 5 To 5 is a one-value range;
                                // only a From greater than its To is an error.
                                if (int.Parse(cbFirstDigitFrom.EditValue.ToString()) > int.Parse(cbFirstDigitTo.EditValue.ToString()))
                                    message += "Στο 1ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbFirstDigitFrom.EditValue.ToString(), cbFirstDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 1ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }

                }
                else if (cbFirstDigitFrom.EditValue != null && !(FirstLength > 0))
                    message += "Στο 1ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Segments two to five repeat the first segment's checks with their own controls
                // and lengths; the messages differ only in the segment number.
                if (cbSecondDigitFrom.EditValue != null && SecondLength > 0)
                {
                    if (SecondLength > 1 && SecondLength > cbSecondDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < SecondLength - cbSecondDigitFrom.EditValue.ToString().Length; i++)
                        {
                            First += "0";
                        }
                    }
                    First += cbSecondDigitFrom.EditValue.ToString();
                    if (cbSecondDigitTo.EditValue == null)
                        message += "Συμπληρώστε 2ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbSecondDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbSecondDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 2ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbSecondDigitFrom.EditValue.ToString()) > int.Parse(cbSecondDigitTo.EditValue.ToString()))
                                    message += "Στο 2ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbSecondDigitFrom.EditValue.ToString(), cbSecondDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 2ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }

                }
                else if (cbSecondDigitFrom.EditValue != null && !(SecondLength > 0))
                    message += "Στο 2ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Third segment, checked by the same rules as the first.
                if (cbThirdDigitFrom.EditValue != null && ThirdLength > 0)
                {
                    if (ThirdLength > 1 && ThirdLength > cbThirdDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < ThirdLength - cbThirdDigitFrom.EditValue.ToString().Length; i++)
                        {
                            First += "0";
                        }
                    }
                    First += cbThirdDigitFrom.EditValue.ToString();
                    if (cbThirdDigitTo.EditValue == null)
                        message += "Συμπληρώστε 3ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbThirdDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbThirdDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 3ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbThirdDigitFrom.EditValue.ToString()) > int.Parse(cbThirdDigitTo.EditValue.ToString()))
                                    message += "Στο 3ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbThirdDigitFrom.EditValue.ToString(), cbThirdDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 3ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }
                }
                else if (cbThirdDigitFrom.EditValue != null && !(ThirdLength > 0))
                    message += "Στο 3ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Fourth segment, checked by the same rules as the first.
                if (cbFourthDigitFrom.EditValue != null && FourthLength > 0)
                {
                    if (FourthLength > 1 && FourthLength > cbFourthDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < FourthLength - cbFourthDigitFrom.EditValue.ToString().Length; i++)
                        {
                            First += "0";
                        }
                    }
                    First += cbFourthDigitFrom.EditValue.ToString();
                    if (cbFourthDigitTo.EditValue == null)
                        message += "Συμπληρώστε 4ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbFourthDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbFourthDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 4ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbFourthDigitFrom.EditValue.ToString()) > int.Parse(cbFourthDigitTo.EditValue.ToString()))
                                    message += "Στο 4ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbFourthDigitFrom.EditValue.ToString(), cbFourthDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 4ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }
                }
                else if (cbFourthDigitFrom.EditValue != null && !(FourthLength > 0))
                    message += "Στο 4ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Fifth and last segment; after it, only the length ordering check remains.
                if (cbFifthDigitFrom.EditValue != null && FifthLength > 0)
                {
                    if (FifthLength > 1 && FifthLength > cbFifthDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < FifthLength - cbFifthDigitFrom.EditValue.ToString().Length; i++)
                        {
                            First += "0";
                        }
                    }
                    First += cbFifthDigitFrom.EditValue.ToString();
                    if (cbFifthDigitTo.EditValue == null)
                        message += "Συμπληρώστε 5ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbFifthDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbFifthDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 5ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbFifthDigitFrom.EditValue.ToString()) > int.Parse(cbFifthDigitTo.EditValue.ToString()))
                                    message += "Στο 5ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbFifthDigitFrom.EditValue.ToString(), cbFifthDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 5ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }
                }
                else if (cbFifthDigitFrom.EditValue != null && !(FifthLength > 0))
                    message += "Στο 5ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Lengths must be filled from the first segment forward with no gaps. The else-if
                // chain enters only at the highest segment with a positive length and checks that
                // every lower one is positive too, so a gap yields one message. For lengths 2, 0,
                // 3, 0, 0 the ThirdLength branch runs, finds SecondLength is 0, and adds the
                // third-segment error. This check looks at lengths only, not at whether the From
                // values are chosen.
                if (FifthLength > 0)
                {
                    if (!(FourthLength > 0 && ThirdLength > 0 && SecondLength > 0 && FirstLength > 0))
                    {
                        message += "Δεν μπορείτε να έχετε δηλώσει 5ο ψηφίο εφόσον δεν έχετε δηλώσει μέγεθος σε κάποιο προηγούμενο!" + Environment.NewLine;
                    }
                }
                else if (FourthLength > 0)
                {
                    // Reached only when the fifth length is not positive and the fourth is.
                    if (!(ThirdLength > 0 && SecondLength > 0 && FirstLength > 0))
                    {
                        message += "Δεν μπορείτε να έχετε δηλώσει 4ο ψηφίο εφόσον δεν έχετε δηλώσει μέγεθος σε κάποιο προηγούμενο!" + Environment.NewLine;
                    }
                }
                else if (ThirdLength > 0)
                {
                    if (!(SecondLength > 0 && FirstLength > 0))
                    {
                        message += "Δεν μπορείτε να έχετε δηλώσει 3ο ψηφίο εφόσον δεν έχετε δηλώσει μέγεθος σε κάποιο προηγούμενο!" + Environment.NewLine;
                    }
                }
                else if (SecondLength > 0)
                {
                    // With only the first two lengths in play, the second needs a positive first.
                    if (!(FirstLength > 0))
                    {
                        message += "Δεν μπορείτε να έχετε δηλώσει 2ο ψηφίο εφόσον δεν έχετε δηλώσει μέγεθος στο πρώτο!" + Environment.NewLine;
                    }
                }
                else if (!(FirstLength > 0))
                {
                    // Reached only when all five lengths are zero or negative, so at least one
                    // segment is always required.
                    message += "Δηλώστε μέγεθος στο πρώτο ψηφίο!" + Environment.NewLine;
                }

                // Only an error-free form reaches the server; otherwise all collected lines are
                // shown together in one box.
                if (string.IsNullOrEmpty(message))
                {
                    // Unselected combos become empty strings rather than null, so a segment whose
                    // From is not chosen reaches the server as an empty From and To with whatever
                    // length was typed.
                    string FirstValueFrom = cbFirstDigitFrom.EditValue == null ? "" : cbFirstDigitFrom.EditValue.ToString();
                    string FirstValueTo = cbFirstDigitTo.EditValue == null ? "" : cbFirstDigitTo.EditValue.ToString();
                    string SecondValueFrom = cbSecondDigitFrom.EditValue == null ? "" : cbSecondDigitFrom.EditValue.ToString();
                    string SecondValueTo = cbSecondDigitTo.EditValue == null ? "" : cbSecondDigitTo.EditValue.ToString();
                    string ThirdValueFrom = cbThirdDigitFrom.EditValue == null ? "" : cbThirdDigitFrom.EditValue.ToString();
                    string ThirdValueTo = cbThirdDigitTo.EditValue == null ? "" : cbThirdDigitTo.EditValue.ToString();
                    string FourthValueFrom = cbFourthDigitFrom.EditValue == null ? "" : cbFourthDigitFrom.EditValue.ToString();
                    string FourthValueTo = cbFourthDigitTo.EditValue == null ? "" : cbFourthDigitTo.EditValue.ToString();
                    string FifthValueFrom = cbFifthDigitFrom.EditValue == null ? "" : cbFifthDigitFrom.EditValue.ToString();
                    string FifthValueTo = cbFifthDigitTo.EditValue == null ? "" : cbFifthDigitTo.EditValue.ToString();
                    // The separator is passed as typed, including when it is empty; it is not
                    // checked here.
                    string Seperator = teSeperator.Text;
                    // The using block disposes the WaitCursor when the block ends, normally or by
                    // an exception, so it covers the server request and the result dialog shown
                    // inside the block.
                    using (new WaitCursor())
                    {
                        // The arguments go in this order: warehouse, then From, To and length for
                        // each segment in turn, then the separator. They must match
                        // RestRequests.CreateShelves by position; because all segment values are
                        // strings and all lengths are ints, swapped arguments of the same type
                        // would still compile.
                        string result = await request.CreateShelves(cbWar.EditValue.ToString(), FirstValueFrom, FirstValueTo, FirstLength, SecondValueFrom, SecondValueTo, SecondLength, ThirdValueFrom, ThirdValueTo, ThirdLength, FourthValueFrom, FourthValueTo, FourthLength, FifthValueFrom, FifthValueTo, FifthLength, Seperator);
                        // The reply is read as the number of shelves created; zero or a negative
                        // number counts as failure, and a non-numeric reply makes int.Parse throw
                        // to the outer catch.
                        if (int.Parse(result) > 0)
                        {
                            DXMessageBox.Show(result + " ράφια δημιουργήθηκαν", "Επιτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                            // The window closes only after a successful creation, so after a
                            // failure the user can correct the ranges and try again.
                            Close();
                        }
                        else
                        {
                            // A count that is not positive leaves the window open with all entries
                            // intact.
                            DXMessageBox.Show("Τα ράφια δεν δημιουργήθηκαν", "Αποτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Catches parse failures of the length boxes or of the reply and any error thrown
                // by the request; the window stays open.
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Preview button handler: runs the same checks as BtnSave_Click but makes no server call
        /// and, when the form is valid, shows in tePreview the first shelf code the From values
        /// produce. It is synchronous, so nothing here waits on the network.
        /// </summary>
        private void SimpleButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                string message = "";
                // Built segment by segment from the From values; it is shown only if message stays
                // empty and is otherwise discarded.
                string preview = "";
                string Seperator = teSeperator.Text;
                // Bad length text throws here, before any preview is built; the catch at the end
                // shows the exception message.
                int FirstLength = int.Parse(teLength1.Text);
                int SecondLength = int.Parse(teLength2.Text);
                int ThirdLength = int.Parse(teLength3.Text);
                int FourthLength = int.Parse(teLength4.Text);
                int FifthLength = int.Parse(teLength5.Text);

                // An unchosen From leaves this segment out of the preview.
                if (cbFirstDigitFrom.EditValue != null && FirstLength > 0)
                {
                    // From values shorter than the length are left-padded with zeros, letters
                    // included: length 3 with From "7" gives "007", and length 2 with From "A"
                    // gives "0A". A length of 1 never pads, and a From as long as or longer than
                    // the length is appended unchanged, so length 2 with From "123" gives "123".
                    if (FirstLength > 1 && FirstLength > cbFirstDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < FirstLength - cbFirstDigitFrom.EditValue.ToString().Length; i++)
                        {
                            preview += "0";
                        }
                    }
                    preview += cbFirstDigitFrom.EditValue.ToString();
                    if (cbFirstDigitTo.EditValue == null)
                        message += "Συμπληρώστε 1ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbFirstDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbFirstDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 1ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbFirstDigitFrom.EditValue.ToString()) > int.Parse(cbFirstDigitTo.EditValue.ToString()))
                                    message += "Στο 1ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbFirstDigitFrom.EditValue.ToString(), cbFirstDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 1ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }

                }
                else if (cbFirstDigitFrom.EditValue != null && !(FirstLength > 0))
                    message += "Στο 1ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                if (cbSecondDigitFrom.EditValue != null && SecondLength > 0)
                {
                    // Each segment after the first is preceded by the separator; with separator
                    // "-", lengths 1, 2, 3 and From values "A", "4", "12", the preview reads
                    // "A-04-012".
                    preview += Seperator;
                    // Same padding rule as the first segment.
                    if (SecondLength > 1 && SecondLength > cbSecondDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < SecondLength - cbSecondDigitFrom.EditValue.ToString().Length; i++)
                        {
                            preview += "0";
                        }
                    }
                    preview += cbSecondDigitFrom.EditValue.ToString();
                    if (cbSecondDigitTo.EditValue == null)
                        message += "Συμπληρώστε 2ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbSecondDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbSecondDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 2ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbSecondDigitFrom.EditValue.ToString()) > int.Parse(cbSecondDigitTo.EditValue.ToString()))
                                    message += "Στο 2ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbSecondDigitFrom.EditValue.ToString(), cbSecondDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 2ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }

                }
                else if (cbSecondDigitFrom.EditValue != null && !(SecondLength > 0))
                    message += "Στο 2ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Third segment: separator, padding and range checks as in the second.
                if (cbThirdDigitFrom.EditValue != null && ThirdLength > 0)
                {
                    preview += Seperator;
                    if (ThirdLength > 1 && ThirdLength > cbThirdDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < ThirdLength - cbThirdDigitFrom.EditValue.ToString().Length; i++)
                        {
                            preview += "0";
                        }
                    }
                    preview += cbThirdDigitFrom.EditValue.ToString();
                    if (cbThirdDigitTo.EditValue == null)
                        message += "Συμπληρώστε 3ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbThirdDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbThirdDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 3ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbThirdDigitFrom.EditValue.ToString()) > int.Parse(cbThirdDigitTo.EditValue.ToString()))
                                    message += "Στο 3ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbThirdDigitFrom.EditValue.ToString(), cbThirdDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 3ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }
                }
                else if (cbThirdDigitFrom.EditValue != null && !(ThirdLength > 0))
                    message += "Στο 3ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Fourth segment: separator, padding and range checks as in the second.
                if (cbFourthDigitFrom.EditValue != null && FourthLength > 0)
                {
                    preview += Seperator;
                    if (FourthLength > 1 && FourthLength > cbFourthDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < FourthLength - cbFourthDigitFrom.EditValue.ToString().Length; i++)
                        {
                            preview += "0";
                        }
                    }
                    preview += cbFourthDigitFrom.EditValue.ToString();
                    if (cbFourthDigitTo.EditValue == null)
                        message += "Συμπληρώστε 4ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbFourthDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbFourthDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 4ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbFourthDigitFrom.EditValue.ToString()) > int.Parse(cbFourthDigitTo.EditValue.ToString()))
                                    message += "Στο 4ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbFourthDigitFrom.EditValue.ToString(), cbFourthDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 4ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }
                }
                else if (cbFourthDigitFrom.EditValue != null && !(FourthLength > 0))
                    message += "Στο 4ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Fifth segment: separator, padding and range checks as in the second.
                if (cbFifthDigitFrom.EditValue != null && FifthLength > 0)
                {
                    preview += Seperator;
                    if (FifthLength > 1 && FifthLength > cbFifthDigitFrom.EditValue.ToString().Length)
                    {
                        for (int i = 0; i < FifthLength - cbFifthDigitFrom.EditValue.ToString().Length; i++)
                        {
                            preview += "0";
                        }
                    }
                    preview += cbFifthDigitFrom.EditValue.ToString();
                    if (cbFifthDigitTo.EditValue == null)
                        message += "Συμπληρώστε 5ο Ψηφίο Εώς" + Environment.NewLine;
                    else
                    {
                        bool Try1 = int.TryParse(cbFifthDigitFrom.EditValue.ToString(), out int FirstDigitFrom);
                        bool Try2 = int.TryParse(cbFifthDigitTo.EditValue.ToString(), out int FirstDigitTo);
                        if (Try1 != Try2)
                        {
                            message += "Στο 5ο ψηφίο δηλώστε είτε γράμμα,είτε νούμερο και στο Άπό' και στο 'Εώς'!  (όχι διαφορετικές επιλογές)" + Environment.NewLine;

                        }
                        else
                        {
                            if (Try1)
                            {
                                if (int.Parse(cbFifthDigitFrom.EditValue.ToString()) > int.Parse(cbFifthDigitTo.EditValue.ToString()))
                                    message += "Στο 5ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                            }
                            else if (string.Compare(cbFifthDigitFrom.EditValue.ToString(), cbFifthDigitTo.EditValue.ToString(), StringComparison.OrdinalIgnoreCase) > 0)
                                message += "Στο 5ο ψηφίο το τελικό είναι μικρότερο από το αρχικό!" + Environment.NewLine;
                        }
                    }
                }
                else if (cbFifthDigitFrom.EditValue != null && !(FifthLength > 0))
                    message += "Στο 5ο ψηφίο δεν δηλώσατε μέγεθος" + Environment.NewLine;

                // Same gap check on lengths as in BtnSave_Click; the two copies need to stay in
                // step when either one changes.
                if (FifthLength > 0)
                {
                    if (!(FourthLength > 0 && ThirdLength > 0 && SecondLength > 0 && FirstLength > 0))
                    {
                        message += "Δεν μπορείτε να έχετε δηλώσει 5ο ψηφίο εφόσον δεν έχετε δηλώσει μέγεθος σε κάποιο προηγούμενο!" + Environment.NewLine;
                    }
                }
                else if (FourthLength > 0)
                {
                    if (!(ThirdLength > 0 && SecondLength > 0 && FirstLength > 0))
                    {
                        message += "Δεν μπορείτε να έχετε δηλώσει 4ο ψηφίο εφόσον δεν έχετε δηλώσει μέγεθος σε κάποιο προηγούμενο!" + Environment.NewLine;
                    }
                }
                else if (ThirdLength > 0)
                {
                    if (!(SecondLength > 0 && FirstLength > 0))
                    {
                        message += "Δεν μπορείτε να έχετε δηλώσει 3ο ψηφίο εφόσον δεν έχετε δηλώσει μέγεθος σε κάποιο προηγούμενο!" + Environment.NewLine;
                    }
                }
                else if (SecondLength > 0)
                {
                    if (!(FirstLength > 0))
                    {
                        message += "Δεν μπορείτε να έχετε δηλώσει 2ο ψηφίο εφόσον δεν έχετε δηλώσει μέγεθος στο πρώτο!" + Environment.NewLine;
                    }
                }
                else if (!(FirstLength > 0))
                {
                    message += "Δηλώστε μέγεθος στο πρώτο ψηφίο!" + Environment.NewLine;
                }

                // The preview is written only when every check passed, so an invalid form leaves
                // the earlier preview text unchanged.
                if (string.IsNullOrEmpty(message))
                {
                    tePreview.Text = preview;
                }
                else
                {
                    // Every collected problem is listed in one dialog, one per line.
                    DXMessageBox.Show(message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Reached mainly when a length box holds empty or non-numeric text; the preview is
                // left unchanged.
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
