/*
 * Lets a user turn an existing WMS invoice into a new one of a chosen document type, carrying over
 * only the grid rows they select. The constructor stores the invoice and calls Set, which loads
 * document types and shelves from the server, copies the invoice lines into the grid and adjusts
 * each copy's Quantity depending on whether the window came from a merge. SaveButton_Click
 * validates the type, the selection, the shelves and the quantities, optionally runs a server
 * check, and posts the invoice under a new ID that refers back to the original through
 * FirstInvoiceID. The lines collection must keep the order of invoice.Lines, because saving finds
 * each row's original line by index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Data.Mask;
using DevExpress.Xpf.Core;
using LicenceTalleno;

using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Views;


namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for InvoiceTransformationWindow.xaml
    /// </summary>
    public partial class InvoiceTransformationWindow : ThemedWindow
    {
        /// <summary>
        /// Entry of the document type combo, built in Set from one result row; Xrewsi and Pistwsi
        /// are filled from the DEBIT and CREDIT columns and decide in SaveButton_Click whether
        /// shelves are required and whether the type may be used after a merge.
        /// </summary>
        public class InvoiceType
        {
            public string ID { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
            public bool Xrewsi { get; set; }
            public bool Pistwsi { get; set; }
            public string WMSTypeDescr { get; set; }
        }

        /// <summary>
        /// Used only as the owner of the print preview in Export_ItemClick.
        /// </summary>
        private MainWindow parentWindow;
        /// <summary>
        /// Refreshed through its Set method after a successful post, just before this window
        /// closes.
        /// </summary>
        private InvoiceDetails invoiceDetails;
        /// <summary>
        /// SaveButton_Click overwrites its ID, Type, Date, Time, fromMerge and Lines before
        /// checking and posting it.
        /// </summary>
        private WMSInvoice invoice;
        /// <summary>
        /// Captured at construction, so FirstInvoiceID still gets the original ID on a second save
        /// attempt, after a failed one has already replaced invoice.ID with a new GUID.
        /// </summary>
        public string InvoiceID { get; set; }
        RestRequests request;

        public ObservableCollection<InvoiceType> InvoiceTypes { get; set; }
        public ObservableCollection<Model> Shelves { get; set; }
        /// <summary>
        /// Changes the title, how Set derives each row's Quantity, and which checks
        /// SaveButton_Click runs.
        /// </summary>
        private bool frommerge = false;

        /// <summary>
        /// DataContext is the window itself so the XAML bindings reach InvoiceTypes, Shelves and
        /// lines; Set is async void and is not awaited, so the constructor can return before the
        /// server data has arrived.
        /// </summary>
        public InvoiceTransformationWindow(MainWindow parentWindow, WMSInvoice invoice, InvoiceDetails invoiceDetails, bool frommerge)
        {
            this.invoiceDetails = invoiceDetails;
            InvoiceID = invoice.ID;
            this.frommerge = frommerge;
            request = new RestRequests();
            this.parentWindow = parentWindow;
            this.invoice = invoice;
            InitializeComponent();
            this.DataContext = this;
            Set();

        }
        /// <summary>
        /// Filled in Set in the same order as invoice.Lines, so index i here and index i there
        /// describe the same invoice line.
        /// </summary>
        public ObservableCollection<Item> lines { get; set; }
        /// <summary>
        /// Set hands this collection to the grid as SelectedItems, so it holds the rows the user
        /// selects; on save it becomes invoice.Lines.
        /// </summary>
        public ObservableCollection<Item> selectedLines { get; set; }

        /// <summary>
        /// Any exception, including bool.Parse meeting a CREDIT or DEBIT value other than True or
        /// False, is logged and shown, and all setup after the failing step is skipped.
        /// </summary>
        public async void Set()
        {
            try
            {
                Shelves = new ObservableCollection<Model>();

                if (frommerge)
                {
                    Title = "Μετατροπή Παραστατικού";
                }
                // Only active types are fetched, ordered by code, joined with tts for the credit
                // and debit flags and with wmsdottype for the WMS type description.
                DataSet ds = await request.FillMobileCombobox("wdot.ID,wdot.CODE,wdot.NOTES,wdot.TYPE,tts.CREDIT,tts.DEBIT,wmsdottype.description as WMSTypeDescr", "WDOT inner join tts on ttsid=tts.id inner join wmsdottype on wmsdottype.id=wdot.wmstype where WDOT.active=1 order by WDOT.code");
                // When no DataSet comes back, the combo gets no items and saving stops at the
                // missing type.
                if (ds != null)
                {
                    InvoiceTypes = new ObservableCollection<InvoiceType>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Description joins code and notes with a space, for example CODE "A1" and
                        // NOTES "Sales" give "A1 Sales"; Type is trimmed of padding.
                        InvoiceTypes.Add(new InvoiceType { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["NOTES"].ToString(), Type = row["TYPE"].ToString().Trim(), Pistwsi = bool.Parse(row["CREDIT"].ToString()), Xrewsi = bool.Parse(row["DEBIT"].ToString()), WMSTypeDescr = row["WMSTypeDescr"].ToString() });
                    }
                    cbDot.ItemsSource = InvoiceTypes;
                    cbDot.ValueMember = "ID";
                    cbDot.DisplayMember = "Description";
                }
                
                // Unlike the type query, the result is not checked for null, so a missing DataSet
                // throws into the catch.
                DataSet dsShelves = await request.FillMobileCombobox("*", "Shelf");
                foreach(DataRow row in dsShelves.Tables[0].Rows)
                {
                    // Shelf IDs are stored lowercased, with the Code column as the visible text.
                    Shelves.Add(new Model { ID = row["ID"].ToString().ToLower(), Description = row["Code"].ToString() });
                }

                
                lines = new ObservableCollection<Item>();
                selectedLines = new ObservableCollection<Item>();
                // Lines go in through Item.Copy in the order of invoice.Lines, and the quantity
                // changes below are made on those results.
                foreach (Item item in invoice.Lines)
                {
                    lines.Add(item.Copy());
                }
                foreach (Item item in lines)
                {
                    // After a merge, Quantity becomes the picked amount and PQuantity is cleared;
                    // otherwise it becomes what is still unpicked, for example Quantity 10 and
                    // PQuantity 4 give 6 (a merge gives 4). PreviousQuantity is zeroed, so the
                    // shelf check on save treats any nonzero Quantity as changed.
                    if (frommerge)
                    {
                        item.Quantity = item.PQuantity;
                        item.PQuantity = 0;
                    }
                    else
                        item.Quantity = item.Quantity - item.PQuantity;
                    item.PreviousQuantity = 0;
                }
                gcItems.ItemsSource = lines;
                gcItems.SelectedItems = selectedLines;

                // Hides ID and bookkeeping columns, sets Greek headers, moves both shelf ID
                // columns to visible index 6, and makes the descriptive, price and quantity
                // columns read-only while Active, Date and Time stay editable.
                gcItems.Columns["ID"].Visible = false;
                gcItems.Columns["Difference"].Visible = false;
                gcItems.Columns["Difference"].ShowInColumnChooser = false;
                gcItems.Columns["SetItemID"].Visible = false;
                gcItems.Columns["LotID"].Visible = false;
                gcItems.Columns["isLotTracking"].Visible = false;
                gcItems.Columns["SetCode"].Header = "Κωδικός Set";
                gcItems.Columns["SetNotes"].Header = "Περιγραφή Set";
                gcItems.Columns["Code"].Header = "Κωδικός Είδους";
                gcItems.Columns["Description"].Header = "Περιγραφή Είδους";
                gcItems.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                gcItems.Columns["Balance"].Visible = false;
                gcItems.Columns["PQuantity"].Header = "Συλλεγμένη Ποσότητα"; 
                gcItems.Columns["PQuantity"].Visible = false;
                gcItems.Columns["PQuantityB"].Header = "Συλλεγμένη Ποσότητα Β";
                gcItems.Columns["PQuantityB"].Visible = false;
                gcItems.Columns["Price"].Header = "Τιμή";
                gcItems.Columns["Price"].Visible = false;
                gcItems.Columns["Discount"].Header = "Έκπτωση";
                gcItems.Columns["Discount"].Visible = false;
                gcItems.Columns["DiscountA"].Header = "Έκπτωση Είδους";
                gcItems.Columns["DiscountA"].Visible = false;
                gcItems.Columns["Quantity"].Header = "Ποσότητα";
                gcItems.Columns["QuantityB"].Header = "Ποσότητα B";
                gcItems.Columns["QuantityB"].Visible = false;
                gcItems.Columns["Date"].Header = "Ημέρα";
                gcItems.Columns["Date"].Visible = false;
                gcItems.Columns["Time"].Header = "Ώρα"; 
                gcItems.Columns["Time"].Visible = false;
                gcItems.Columns["PreviousQuantity"].Visible = false;
                gcItems.Columns["PreviousQuantityB"].Visible = false;
                gcItems.Columns["Company"].Header = "Σχόλια";
                gcItems.Columns["CompanyItem"].Header = "Σχόλια 2";
                gcItems.Columns["CompanyItem"].Visible = false;
                gcItems.Columns["Active"].Header = "Ενεργός Κωδικός";
                gcItems.Columns["WSTOID"].Visible = false;
                gcItems.Columns["WSTOID2"].Visible = false;
                gcItems.Columns["myItem"].Visible = false;
                gcItems.Columns["myShelf"].Visible = false;
                gcItems.Columns["myShelf2"].Visible = false;
                gcItems.Columns["myShelf.ID"].Header = "Ράφι";
                gcItems.Columns["myShelf2.ID"].Header = "Ράφι 2";
                gcItems.Columns["myShelf.ID"].VisibleIndex = 6;
                gcItems.Columns["myShelf2.ID"].VisibleIndex = 6;
                gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["PQuantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["PQuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["Company"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["Active"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["Date"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["Time"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
            }
            catch (Exception ex)
            {
                SetError.NewError("Set InvoiceTransformationWindow", "" + ex, ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the dropdown on the first click anywhere in the combo, not only on its arrow.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var editor = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (editor != null)
            {
                editor.IsPopupOpen = true;
            }
        }
        /// <summary>
        /// Opens the grid's print preview, owned by the main window.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(this.parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", "" + ex, ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Errors go into message and block saving; quantity warnings go into message2 and can be
        /// accepted; then the server check (unless skipped) decides whether PostWMSInvoice runs.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Kept so the finally block can put back the full line list whenever the save does not
            // complete.
            var originalLines = invoice.Lines;
            bool saved = false;
            try
            {
                string message = "";
                string message2 = "";
                var selectedType = cbDot.SelectedItem as InvoiceType;
                // EditValue carries the chosen type's ID because Set made ID the combo's
                // ValueMember.
                if (cbDot.EditValue == null)
                    message += "Επιλέξτε τύπο παραστατικού" + Environment.NewLine;
                else
                    invoice.Type = cbDot.EditValue.ToString();

                if (string.IsNullOrEmpty(message))
                {
                    // The new invoice keeps the original ID in FirstInvoiceID and gets a fresh
                    // GUID, with date and time cleared.
                    invoice.FirstInvoiceID = InvoiceID;
                    invoice.ID = Guid.NewGuid().ToString();
                    invoice.Date = null;
                    invoice.Time = null;
                    invoice.fromMerge = frommerge;
                    if (selectedLines.Count == 0)
                        message += "Επιλέξτε τουλάχιστον μία γραμμή για μετασχηματισμό!" + Environment.NewLine;
                    // A merged invoice may only become a type with neither the debit nor the
                    // credit flag.
                    if ((selectedType.Xrewsi || selectedType.Pistwsi) && frommerge)
                        message += "Επιλέξτε τύπο παραστατικού χωρίς τύπο κίνησης!" + Environment.NewLine;
                    if (!frommerge)
                    {
                        foreach (Item item in selectedLines)
                        {
                            // Types with either flag need a shelf on every selected line whose
                            // Quantity differs from PreviousQuantity, which Set zeroed, so in
                            // practice every nonzero line.
                            if (selectedType.Xrewsi || selectedType.Pistwsi)
                            {
                                if (item.PreviousQuantity != item.Quantity)
                                    if (string.IsNullOrEmpty(item.myShelf.ID))
                                        message += "Επιλέξτε ράφι στην γραμμή:" + (selectedLines.IndexOf(item) + 1).ToString() + Environment.NewLine;
                            }
                            // Maps the grid copy back to its original through the shared index,
                            // for example the third grid row reads invoice.Lines[2].
                            Item invoiceitem = invoice.Lines[lines.IndexOf(item)];
                            // Example: original Quantity 10, PQuantity 4 leave 6; a grid Quantity
                            // of 8 adds "(6<8)" as a warning, not an error.
                            if ((invoiceitem.Quantity - invoiceitem.PQuantity) < item.Quantity)
                                message2 += "Μεγάλύτερη ποσότητα στην γραμμή:" + (selectedLines.IndexOf(item) + 1).ToString() + ", (" + (invoiceitem.Quantity - invoiceitem.PQuantity).ToString() + "<" + item.Quantity.ToString() + ")" + Environment.NewLine;
                        }
                    }
                    bool isok = true;
                    if (!string.IsNullOrEmpty(message2))
                    {
                        // Quantity warnings are asked about before errors are shown; answering No
                        // ends the save without any further message.
                        MessageBoxResult result = DXMessageBox.Show((message2 + Environment.NewLine + "Συνέχεια;"), "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.No)
                        {
                            isok = false;
                        }
                    }
                    if (isok)
                    {
                        if (string.IsNullOrEmpty(message))
                        {
                            // The selected rows replace the invoice's lines so the check and the
                            // post see only them; the finally block restores the list if saving
                            // fails.
                            invoice.Lines = selectedLines;
                            string CheckWmsInvoiceMessage = string.Empty;
                            if (ceSkip.IsChecked.GetValueOrDefault())
                            {
                                // Ticking ceSkip stands in a passing result for the server check.
                                CheckWmsInvoiceMessage = "2#Ok";
                            }
                            else
                                CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);

                            bool isChecked = false;
                            bool forbid = false;
                            // The result is read as code#text pairs: 0 blocks the save and adds
                            // its text, 1 adds a warning text, 2 marks a pass. For example
                            // "1#text" alone leaves isChecked false until the user answers Yes.
                            var SplitMessage = CheckWmsInvoiceMessage.Split('#');
                            if (SplitMessage.Length > 0)
                            {
                                    // A code 0 or 1 with no text after it makes i + 1 run past the
                                    // array, and the exception ends in the catch.
                                    for (int i = 0; i < SplitMessage.Length; i += 2)
                                    {
                                        if (SplitMessage[i] == "0")
                                        {
                                            forbid = true;
                                            message += SplitMessage[i + 1] + Environment.NewLine;
                                        }
                                        else if (SplitMessage[i] == "1")
                                        {
                                            message += SplitMessage[i + 1] + Environment.NewLine;
                                        }
                                        else if (SplitMessage[i] == "2")
                                        {
                                            isChecked = true;
                                        }
                                    }
                                    // A blocking code wins even when a 2 also arrived.
                                    if (forbid)
                                    {
                                        isChecked = false;
                                        DXMessageBox.Show(message, "Το παραστατικό δεν πέρασε τους ελέγχους!", MessageBoxButton.OK, MessageBoxImage.Error);

                                    }
                                    else if (!string.IsNullOrEmpty(message))
                                    {
                                        // message holds only server texts here, since any earlier
                                        // error would have skipped this branch.
                                        MessageBoxResult result = (DXMessageBox.Show((message + Environment.NewLine + "Συνέχεια;"), "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning));
                                        if (result == MessageBoxResult.Yes)
                                        {
                                            isChecked = true;
                                        }
                                    }
                                if (isChecked)
                                {
                                    int result = await request.PostWMSInvoice(invoice);
                                    // Only a positive result counts as saved; the parent details
                                    // are reloaded before this window closes.
                                    if (result > 0)
                                    {
                                        saved = true;
                                        DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                        invoiceDetails.Set();
                                        this.Close();
                                    }
                                    else
                                    {
                                        DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }
                            }
                        }
                        else
                        {
                            DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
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
                // Any exception thrown while saving is shown under a title asking to fill in all
                // fields, without logging.
                DXMessageBox.Show(ex.Message, "Συμπληρώστε όλα τα πεδία!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                // Puts back the line list held before the click, so after a failed or cancelled
                // save the invoice still has all its lines.
                if (!saved)
                    invoice.Lines = originalLines;
            }
        }
    }
}
