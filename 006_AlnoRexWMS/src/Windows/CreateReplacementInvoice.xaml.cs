/*
 * Lets the user make a new document from an existing WMS invoice. The constructor stores the
 * source invoice, the parent window and the replacement list view, then starts Set. Set loads the
 * document type, supplier, warehouse and payment combos from the server and shows the invoice
 * lines in an editable grid. SaveButton_Click writes the chosen combo values into that same
 * invoice object and gives it a fresh ID. It then sends the invoice to CheckWMSInvoice and, if the
 * returned checks allow it, to PostWMSInvoice. On success the replacement list reloads and the
 * window closes.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;

namespace AlnoRexWMS.Windows
{
    public partial class CreateReplacementInvoice : ThemedWindow
    {
        /// <summary>
        /// Used only as the owner window of the print preview opened by Export_ItemClick.
        /// </summary>
        private MainWindow parentWindow;
        /// <summary>
        /// List view that called this window; its Getinvoices is called after a successful save so
        /// the new document shows up there.
        /// </summary>
        private Views.ReplacementDetails replacementDetails;
        /// <summary>
        /// Holds the source invoice's ID as it was on opening; it keeps that value after
        /// SaveButton_Click gives the invoice a new GUID.
        /// </summary>
        public string InvoiceID { get; set; }
        /// <summary>
        /// The invoice being turned into a new document; Save edits this object in place, both its
        /// header fields and ID, before checking and posting it.
        /// </summary>
        private Entities.WMSInvoice invoice;
        private Functions.RestRequests request;

        /// <summary>
        /// Document types for cbDot, rebuilt on each Set run from the first table the server
        /// returns.
        /// </summary>
        public ObservableCollection<InvoiceType> InvoiceTypes { get; set; }
        public ObservableCollection<Entities.Item> lines { get; set; }
        public ObservableCollection<Entities.Item> selectedLines { get; set; }



        /// <summary>
        /// The fields must be assigned before Set runs, because Set reads invoice.Lines and uses
        /// request as soon as it starts.
        /// </summary>
        public CreateReplacementInvoice(MainWindow parentWindow, Entities.WMSInvoice invoice,
            Views.ReplacementDetails replacementDetails)
        {
            this.replacementDetails = replacementDetails;

            InvoiceID = invoice.ID;
            request = new Functions.RestRequests();
            this.parentWindow = parentWindow;
            this.invoice = invoice;
            InitializeComponent();

            // Binding to the window itself lets the XAML reach InvoiceTypes and the other public
            // collections.
            this.DataContext = this;
            // Set is async void, so the constructor returns and the window can appear before the
            // combos and grid are filled.
            Set();
        }

        #region PageLoad

        /// <summary>
        /// Runs four server lookups one after another, each awaited, and binds each result to its
        /// combo. Any exception, including a bad CREDIT or DEBIT value, stops the rest of the
        /// loading and is logged and shown.
        /// </summary>
        public async void Set()
        {
            try
            {
                // FillMobileCombobox takes a select list and a table expression with its filter
                // and ordering. Here it joins each document type to its credit/debit flags and its
                // WMS type description, keeping only active types.
                DataSet ds = await request.FillMobileCombobox(
                    "wdot.ID,wdot.CODE,wdot.NOTES,wdot.TYPE,tts.CREDIT,tts.DEBIT,wmsdottype.description as WMSTypeDescr",
                    "WDOT inner join tts on ttsid=tts.id inner join wmsdottype on wmsdottype.id=wdot.wmstype where WDOT.active=1 order by WDOT.code");

                // A null DataSet leaves cbDot without items, and the loading goes on to the next
                // combos.
                if (ds != null)
                {
                    InvoiceTypes = new ObservableCollection<InvoiceType>();

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Description joins code and notes with one space, for example code A1
                        // with notes Return gives "A1 Return". Type is trimmed. bool.Parse accepts
                        // only True or False text in any letter case; anything else throws a
                        // FormatException, which ends the whole Set run.
                        InvoiceTypes.Add(new InvoiceType()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["CODE"].ToString() + " " + row["NOTES"].ToString(),
                            Type = row["TYPE"].ToString().Trim(),
                            Pistwsi = bool.Parse(row["CREDIT"].ToString()),
                            Xrewsi = bool.Parse(row["DEBIT"].ToString()),
                            WMSTypeDescr = row["WMSTypeDescr"].ToString(),
                        });
                    }

                    // cbDot's EditValue is the ID string, which SaveButton_Click later copies into
                    // invoice.Type.
                    cbDot.ItemsSource = InvoiceTypes;
                    cbDot.ValueMember = "ID";
                    cbDot.DisplayMember = "Description";
                }


                DataSet dsSuppliers = await request.FillMobileCombobox("ID,Code+ ' - ' +Name as Description",
                    "MBSupplier where active=1 order by code");

                // A supplier list with no rows leaves the combo unbound. Save then sees a null
                // EditValue and asks the user to pick a supplier.
                if (dsSuppliers != null)
                {
                    if (dsSuppliers.Tables[0].Rows.Count > 0)
                    {
                        // The combo is bound to a DataView, so EditValue is the raw ID column
                        // value, which Save turns into a string.
                        cbSupplier.ItemsSource = dsSuppliers.Tables[0].AsDataView();
                        cbSupplier.DisplayMember = "Description";
                        cbSupplier.ValueMember = "ID";
                    }
                }

                // Warehouses use the same pattern as suppliers: active rows only, ordered by code,
                // shown as "Code - Notes".
                DataSet dsWar = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description",
                    "War where active=1 order by code");

                if (dsWar != null)
                {
                    if (dsWar.Tables[0].Rows.Count > 0)
                    {
                        cbWar.ItemsSource = dsWar.Tables[0].AsDataView();
                        cbWar.DisplayMember = "Description";
                        cbWar.ValueMember = "ID";
                    }
                }

                // Payment methods are loaded the same way; their ID becomes invoice.Payment on
                // save.
                DataSet dsPay = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description",
                    "Pay where active=1 order by code");

                if (dsPay != null)
                {
                    if (dsPay.Tables[0].Rows.Count > 0)
                    {
                        cbPay.ItemsSource = dsPay.Tables[0].AsDataView();
                        cbPay.DisplayMember = "Description";
                        cbPay.ValueMember = "ID";
                    }
                }

                // Items mesa sto grid

                gcItems.ItemsSource = invoice.Lines;
                // Columns are looked up by the item's property names, so renaming a property on
                // the line type means renaming it here as well.
                gcItems.Columns["ID"].Visible = false;
                gcItems.Columns["Code"].Header = "Κωδικός Είδους";
                gcItems.Columns["Code"].Width = 150;
                gcItems.Columns["Description"].Header = "Περιγραφή Είδους";
                gcItems.Columns["Description"].Width = 250;
                gcItems.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                gcItems.Columns["Balance"].Visible = false;
                gcItems.Columns["PQuantity"].Header = "Συλλεγμένη Ποσότητα";
                gcItems.Columns["PQuantity"].Visible = false;
                gcItems.Columns["PQuantityB"].Header = "Συλλεγμένη Ποσότητα Β";
                gcItems.Columns["PQuantityB"].Visible = false;
                gcItems.Columns["Price"].Header = "Τιμή";
                gcItems.Columns["Price"].Visible = true;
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
                gcItems.Columns["Active"].Visible = false;
                gcItems.Columns["WSTOID"].Visible = false;
                gcItems.Columns["WSTOID2"].Visible = false;
                gcItems.Columns["myItem"].Visible = false;
                gcItems.Columns["myShelf"].Visible = false;
                gcItems.Columns["myShelf2"].Visible = false;
                gcItems.Columns["isLotTracking"].Visible = false;
                gcItems.Columns["LotID"].Visible = false;
                gcItems.Columns["LotCode"].Visible = false;

                // Code, description, price, quantity and comment columns are open for editing, so
                // changes made in the grid go straight into invoice.Lines before Save posts them.
                // Active, Date and Time stay read-only.
                gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["PQuantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["PQuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["Company"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                gcItems.Columns["Active"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["Date"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcItems.Columns["Time"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;

            }
            catch (Exception ex)
            {
                // The exception is written to the error log under a fixed label and then shown to
                // the user, who can still use the window.
                Functions.SetError.NewError("Set InvoiceTransformationWindow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }
        #endregion

        /// <summary>
        /// Opens the drop-down on any left press over a ComboBoxEdit, so a single click lists the
        /// choices instead of only focusing the editor.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender is DevExpress.Xpf.Editors.ComboBoxEdit cb) cb.IsPopupOpen = true;
        }

        /// <summary>
        /// Opens the print preview of the grid view, owned by the parent window; any failure is
        /// logged and shown in an error box.
        /// </summary>
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Saving runs in order: required-field checks, new ID, server-side checks, an optional
        /// user confirmation, then the post.
        /// </summary>
        private async void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                string message = "";
                string message2 = "";

                var invoiceType = cbDot.SelectedItem as InvoiceType;

                // All four combos are checked before anything is reported, so the user sees every
                // missing choice in one box. Valid values are written into the invoice even when
                // another field fails, so a failed attempt leaves the invoice partly updated.
                if (cbDot.EditValue == null)
                    message = message + "Επιλέξτε τύπο παραστατικού" + Environment.NewLine;
                else
                    invoice.Type = cbDot.EditValue.ToString();

                if (cbSupplier.EditValue == null)
                    message = message + "Επιλέξτε προμηθευτή" + Environment.NewLine;
                else
                    invoice.SupplierID = cbSupplier.EditValue.ToString();

                if (cbPay.EditValue == null)
                    message = message + "Επιλέξτε τρόπο πληρωμής" + Environment.NewLine;
                else
                    invoice.Payment = cbPay.EditValue.ToString();

                if (cbWar.EditValue == null)
                    message = message + "Επιλέξτε αποθήκη" + Environment.NewLine;
                else
                    invoice.WarehouseID = cbWar.EditValue.ToString();

                // Only when no combo is empty does the invoice get a new identity. Each attempt
                // that gets this far makes a new GUID, so a retry after a failed check sends a
                // different ID.
                if (string.IsNullOrEmpty(message))
                {
                    invoice.ID = Guid.NewGuid().ToString();
                    // Date and Time are cleared before the checks and the post, so neither request
                    // carries the source invoice's date or time.
                    invoice.Date = null;
                    invoice.Time = null;

                    bool isok = true;

                    if (!string.IsNullOrEmpty(message2))
                    {
                        System.Windows.MessageBoxResult result = DXMessageBox.Show(message2 + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού",
                            System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation);
                        if (result == System.Windows.MessageBoxResult.No)
                        {
                            isok = false;
                        }
                    }

                    if (isok)
                    {
                        if (string.IsNullOrEmpty(message))
                        {
                            string CheckWmsInvoiceMessage = string.Empty;
                            // The reply is a '#'-separated list of code and text pairs. Code 0
                            // blocks the save and adds its text, code 1 adds a warning text, and
                            // code 2 marks the invoice as passed.
                            CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);
                            bool isChecked = false;
                            bool forbid = false;

                            var SplitMessage = CheckWmsInvoiceMessage.Split(new char[] { '#' });
                            if (SplitMessage.Length > 0)
                            {
                                // The loop steps by two, reading a code at each even index and its
                                // text at the next one. For example, "0#Blocked#1#Warn" splits
                                // into four parts; index 0 sets forbid and adds "Blocked", and
                                // index 2 adds "Warn".
                                for (int i = 0; (i < SplitMessage.Length); i = (i + 2))
                                {
                                    if (SplitMessage[i] == "0")
                                    {
                                        forbid = true;
                                        message = message + SplitMessage[i + 1] + Environment.NewLine;
                                    }

                                    else if (SplitMessage[i] == "1")
                                    {
                                        message = message + SplitMessage[i + 1] + Environment.NewLine;
                                    }

                                    else if (SplitMessage[i] == "2")
                                    {
                                        isChecked = true;
                                    }
                                }
                                // Any code 0 wins over a code 2 that passed: isChecked is reset,
                                // all collected texts are shown in one error box, and nothing is
                                // posted.
                                if (forbid)
                                {
                                    isChecked = false;
                                    DXMessageBox.Show(message, "Το παραστατικό δεν πέρασε τους ελέγχους!",
                                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                                }
                                else
                                {
                                    // With warnings only, the user decides; for example, a reply
                                    // of "1#Warn" posts only if Yes is chosen. A reply of just "2"
                                    // leaves the message empty and posts with no prompt.
                                    if (!string.IsNullOrEmpty(message))
                                    {
                                        System.Windows.MessageBoxResult result = DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού",
                                            System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation);
                                        if (result == System.Windows.MessageBoxResult.Yes)
                                        {
                                            isChecked = true;
                                        }
                                    }
                                }
                                if (isChecked)
                                {
                                    // A result above zero counts as saved; zero or a negative
                                    // value shows the not-saved error and keeps the window open so
                                    // the user can try again.
                                    int result = await request.PostWMSInvoice(invoice);

                                    if (result > 0)
                                    {
                                        DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!", "Επιτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                                        // Ananewsh toy listview
                                        replacementDetails.Getinvoices();
                                        // Kleisimo
                                        this.Close();
                                    }
                                    else
                                    {
                                        DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                                    }
                                }
                            }
                        }
                        else
                        {
                            DXMessageBox.Show(message, "Σφάλμα!", System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception during saving, including a failed request, shows its message in a
                // warning box and leaves the window open; unlike Set, nothing is written to the
                // error log here.
                DXMessageBox.Show(ex.Message, "Συμπληρώστε όλα τα πεδία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// One row of the document type combo, built from the WDOT query in Set. ID is the value
        /// stored in invoice.Type, and Description is the text shown in the list.
        /// </summary>
        public class InvoiceType
        {
            public string ID { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
            /// <summary>
            /// Filled from the DEBIT column of the query.
            /// </summary>
            public bool Xrewsi { get; set; }
            /// <summary>
            /// Filled from the CREDIT column of the query.
            /// </summary>
            public bool Pistwsi { get; set; }
            public string WMSTypeDescr { get; set; }
        }
    }
}
