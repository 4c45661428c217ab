using System;
using DevExpress.XtraPrinting;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Properties;
using AlnoRexWMS.Views;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;


namespace AlnoRexWMS.Windows
{
    using Settings = AlnoRexWMS.Properties.Settings;

    /// <summary>
    /// Interaction logic for InvoiceTransformationWindow.xaml
    /// </summary>
    public partial class InvoiceTransformationWindow : ThemedWindow
    {
        public string InvoiceID { get; set; }
        public ObservableCollection<InvoiceType> InvoiceTypes { get; set; }
        public ObservableCollection<Model> Shelves { get; set; }
        public ObservableCollection<Model> Pallets { get; set; }
        public ObservableCollection<Item> lines { get; set; }
        public ObservableCollection<Item> selectedLines { get; set; }
        public MainWindow parentWindow;
        InvoiceDetails invoiceDetails;
        WMSInvoice invoice;
        RestRequests request;
        private bool frommerge;

        public InvoiceTransformationWindow(MainWindow parentWindow, WMSInvoice invoice, InvoiceDetails invoiceDetails, bool frommerge)
        {
            this.invoiceDetails = invoiceDetails;
            InvoiceID = invoice.ID;
            this.frommerge = frommerge;
            request = new RestRequests();

            this.parentWindow = parentWindow;
            this.invoice = invoice;
            InitializeComponent();
            // DataContext is set before Set so that the Shelves and Pallets bindings in the column
            // edit settings resolve against this window.
            DataContext = this;
            Set();
        }
        public async void Set()
        {
            try
            {

                // The window raises no property change notifications. These collections must exist
                // before the first await and then be filled in place, so that the XAML bindings
                // already holding them see the items.
                Shelves = new ObservableCollection<Model>();
                Pallets = new ObservableCollection<Model>();
                if (frommerge)
                {
                    this.Title = "Μετατροπή Παραστατικού";
                }
                // DBNull.ToString() gives "", so the nullable flags below default to false. CREDIT
                // and DEBIT go straight to bool.Parse, which throws on anything but "True" or
                // "False".
                DataSet ds = await request.FillMobileCombobox("wdot.ID,wdot.CODE,wdot.NOTES,wdot.TYPE,tts.CREDIT,tts.DEBIT,wmsdottype.code as WMSTypeCode,wmsdottype.description as WMSTypeDescr,wdot.isDefaultShelfAllowed,wdot.isLotTracking,wdot.isSNTracking,wdot.ExtraFieldsHeaders", "WDOT inner join tts on ttsid=tts.id inner join wmsdottype on wmsdottype.id=wdot.wmstype where WDOT.active=1 order by WDOT.code");
                if (ds!=null) {
                    InvoiceTypes = new ObservableCollection<InvoiceType>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        InvoiceTypes.Add(new InvoiceType()
                            {
                                ID = row["ID"].ToString(),
                                Description = row["CODE"].ToString() + " " + row["NOTES"].ToString(),
                                Type = row["TYPE"].ToString().Trim(),
                                Pistwsi = bool.Parse(row["CREDIT"].ToString()),
                                Xrewsi = bool.Parse(row["DEBIT"].ToString()),
                                WMSTypeCode = row["WMSTypeCode"].ToString(),
                                WMSTypeDescr = row["WMSTypeDescr"].ToString(),
                                isDefaultShelfAllowed = !string.IsNullOrEmpty(row["isDefaultShelfAllowed"].ToString())? bool.Parse(row["isDefaultShelfAllowed"].ToString()):false,
                                isLotTracking = !string.IsNullOrEmpty(row["isLotTracking"].ToString())? bool.Parse(row["isLotTracking"].ToString()):false,
                                isSNTracking = !string.IsNullOrEmpty(row["isSNTracking"].ToString())? bool.Parse(row["isSNTracking"].ToString()):false,
                                ExtraFieldsHeaders = row["ExtraFieldsHeaders"].ToString(),
                            });
                    }

                    cbDot.ItemsSource = InvoiceTypes;
                    cbDot.ValueMember = "ID";
                    cbDot.DisplayMember = "Description";
                }

                DataSet dsShelves = await request.FillMobileCombobox("*", "Shelf");

                foreach (DataRow row in dsShelves.Tables[0].Rows)
                {
                    // Shelf and pallet IDs are lowercased. The grid columns match a line's value
                    // against these IDs as strings, so the line values must use the same case.
                    Shelves.Add(new Model() { ID = row["ID"].ToString().ToLower(), Description = row["Code"].ToString() });
                }

                DataSet dsPallets = await request.FillMobileCombobox("pallet.id,pallet.code", " pallet where active=1");

                foreach (DataRow row in dsPallets.Tables[0].Rows)
                {
                    Pallets.Add(new Model() { ID = row["ID"].ToString().ToLower(), Description = row["Code"].ToString() });
                }
                lines = new ObservableCollection<Item>();
                selectedLines = new ObservableCollection<Item>();
                foreach (Item item in invoice.Lines)
                {
                    // Lines are copied so that edits in the grid leave invoice.Lines untouched
                    // until the save replaces it with the selection.
                    lines.Add(item.Copy());
                }

                foreach (Item item in lines)
                {
                    // From a merge, the new document takes the picked quantity and starts with
                    // nothing picked. Otherwise it takes what is still unpicked. For example, with
                    // Quantity 10 and PQuantity 4, a merge gives Quantity 4 and PQuantity 0, and a
                    // transformation gives Quantity 6.
                    if (frommerge)
                    {
                        item.Quantity = item.PQuantity;
                        item.PQuantity = 0;
                    }
                    else
                        item.Quantity = item.Quantity - item.PQuantity;
                    // PreviousQuantity is zeroed here, so the shelf check in SaveButton_Click asks
                    // for a shelf on every line whose quantity is not zero.
                    item.PreviousQuantity = 0;
                }

                this.gcItems.ItemsSource = lines;
                this.gcItems.SelectedItems = selectedLines;
                // These columns exist only once AutoGenerateColumns has built them from Item, so
                // these lines must follow the ItemsSource assignment.
                this.gcItems.Columns["Code"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["Description"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["ISREJECTED"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                this.gcItems.Columns["Price"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["Discount"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["QuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["PQuantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["PQuantityB"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["Company"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["CompanyItem"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["Active"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                this.gcItems.Columns["Date"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                this.gcItems.Columns["Time"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                this.gcItems.Columns["PickingWDODID"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                this.gcItems.Columns["PARENTDODID"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                this.gcItems.Columns["String0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["String1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["String2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["Number0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["Number1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["Number2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["bool0"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["bool1"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;
                this.gcItems.Columns["bool2"].AllowEditing = DevExpress.Utils.DefaultBoolean.True;

                RefreshLayout();
                if (parentWindow.currentUser.usertype.Description == "User")
                {
                    gcItems.Columns["Price"].Visible = false;
                    gcItems.Columns["Discount"].Visible = false;
                    gcItems.Columns["DiscountA"].Visible = false;
                    gcItems.Columns["Active"].Visible = false;
                    gcItems.Columns["Date"].Visible = false;
                    gcItems.Columns["Time"].Visible = false;
                }

                // With a module off, its columns become read-only and leave the column chooser.
                // Pallet columns are also hidden.
                if (!Settings.Default.LotsModule)
                {
                    gcItems.Columns["LotCode"].ReadOnly = true;
                    gcItems.Columns["LotID"].ReadOnly = true;
                    gcItems.Columns["LotID"].ShowInColumnChooser = false;
                    gcItems.Columns["LotCode"].ShowInColumnChooser = false;
                }

                if (!Settings.Default.SerialNumberModule)
                {
                    gcItems.Columns["SNCode"].ReadOnly = true;
                    gcItems.Columns["SNID"].ReadOnly = true;
                    gcItems.Columns["SNID"].ShowInColumnChooser = false;
                    gcItems.Columns["SNCode"].ShowInColumnChooser = false;
                }

                if (!Settings.Default.PalletModuleEnabled)
                {
                    gcItems.Columns["myShelf.PalletID"].ReadOnly = true;
                    gcItems.Columns["myShelf2.PalletID"].ReadOnly = true;
                    gcItems.Columns["myShelf.PalletID"].ShowInColumnChooser = false;
                    gcItems.Columns["myShelf2.PalletID"].ShowInColumnChooser = false;
                    gcItems.Columns["myShelf.PalletID"].Visible = false;
                    gcItems.Columns["myShelf2.PalletID"].Visible = false;
                }

                ((TextEditSettings)gcItems.Columns["Quantity"].ActualEditSettings).MaskType = MaskType.Numeric;
                ((TextEditSettings)gcItems.Columns["Quantity"].ActualEditSettings).Mask = "n2";
                ((TextEditSettings)gcItems.Columns["Quantity"].ActualEditSettings).MaskUseAsDisplayFormat = true;
                ((TextEditSettings)gcItems.Columns["PQuantity"].ActualEditSettings).MaskType = MaskType.Numeric;
                ((TextEditSettings)gcItems.Columns["PQuantity"].ActualEditSettings).Mask = "n2";
                ((TextEditSettings)gcItems.Columns["PQuantity"].ActualEditSettings).MaskUseAsDisplayFormat = true;
                ((TextEditSettings)gcItems.Columns["QuantityB"].ActualEditSettings).MaskType = MaskType.Numeric;
                ((TextEditSettings)gcItems.Columns["QuantityB"].ActualEditSettings).Mask = "n2";
                ((TextEditSettings)gcItems.Columns["QuantityB"].ActualEditSettings).MaskUseAsDisplayFormat = true;
                ((TextEditSettings)gcItems.Columns["PQuantityB"].ActualEditSettings).MaskType = MaskType.Numeric;
                ((TextEditSettings)gcItems.Columns["PQuantityB"].ActualEditSettings).Mask = "n2";
                ((TextEditSettings)gcItems.Columns["PQuantityB"].ActualEditSettings).MaskUseAsDisplayFormat = true;


            }
            catch (Exception ex)
            {
                SetError.NewError("Set InvoiceTransformationWindow", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// The combo box text is not editable, so a click opens the list directly.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit combo = sender as ComboBoxEdit;
            if (combo != null)
                combo.IsPopupOpen = true;
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", $"{ex}",
                    ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var originalLines = invoice.Lines;
            bool saved = false;

            try
            {
                string message = "";
                string message2 = "";
                InvoiceType selectedType = cbDot.SelectedItem as InvoiceType;
                // EditValue is tested rather than selectedType, and selectedType is read only
                // after message is still empty at this point.
                if (cbDot.EditValue == null)
                    message += "Επιλέξτε τύπο παραστατικού" + Environment.NewLine;
                else
                    invoice.Type = cbDot.EditValue.ToString();
                if (string.IsNullOrEmpty(message))
                {
                    // InvoiceID is taken in the constructor, so FirstInvoiceID keeps the source
                    // document's ID even after invoice.ID has been replaced by a new GUID on an
                    // earlier save attempt.
                    invoice.FirstInvoiceID = InvoiceID;
                    // The new document gets a fresh GUID. Date and Time are cleared and fromMerge
                    // records which mode produced it.
                    invoice.ID = Guid.NewGuid().ToString();
                    invoice.Date = null;
                    invoice.Time = null;
                    invoice.fromMerge = frommerge;

                    if (selectedLines.Count == 0)
                        message += "Επιλέξτε τουλάχιστον μία γραμμή για μετασχηματισμό!" + Environment.NewLine;

                    // A merge into a type that posts a credit or debit movement is allowed only
                    // when the type allows a default shelf.
                    if (!selectedType.isDefaultShelfAllowed && ((selectedType.Xrewsi || selectedType.Pistwsi)) && frommerge)
                        message += "Επιλέξτε τύπο παραστατικού χωρίς τύπο κίνησης!" + Environment.NewLine;

                    if (!frommerge)
                    {
                        foreach (Item item in selectedLines)
                        {
                            if (selectedType.Xrewsi || selectedType.Pistwsi)
                            {
                                // PreviousQuantity is 0 after Set, so only a line whose quantity
                                // is still 0 may have no shelf here.
                                if (!(item.PreviousQuantity == item.Quantity))
                                    if (string.IsNullOrEmpty(item.myShelf.ID))
                                        message += "Επιλέξτε ράφι στην γραμμή:" + (selectedLines.IndexOf(item) + 1) + Environment.NewLine;
                            }

                            // Types with WMSTypeCode "05" also need the second shelf on every
                            // selected line.
                            if (selectedType.WMSTypeCode == "05")
                            {
                                if (string.IsNullOrEmpty(item.myShelf2.ID))
                                    message += "Επιλέξτε ράφι 2 στην γραμμή:" + (lines.IndexOf(item) + 1) + Environment.NewLine;

                            }

                            // A lot is required only when the type tracks lots, its WMSTypeCode is
                            // not "01", "06" or "07", and the item itself tracks lots. Otherwise a
                            // lot on a line with an empty ID must be removed.
                            if (selectedType.isLotTracking && !(selectedType.WMSTypeCode=="01" || selectedType.WMSTypeCode=="06" || selectedType.WMSTypeCode=="07"))
                            {
                                //check if madatryness apply for selectedtype, item and userole(wmstype)

                                if (item.isLotTracking)
                                    if (string.IsNullOrEmpty(item.LotID))
                                        message += "Επιλέξτε παρτίδα στην γραμμή:" + (invoice.Lines.IndexOf(item) + 1) + Environment.NewLine;
                            }
                            else
                            {
                                //invalidate if userole(wmstype)=1,6,7 and lot and code=lot code
                                if (!string.IsNullOrEmpty(item.LotID) && string.IsNullOrEmpty(item.ID))
                                    message += "Αφαιρέστε την παρτίδα στην γραμμή:" + (invoice.Lines.IndexOf(item) + 1) +
                                               Environment.NewLine;
                            }
                            
                            // The serial rules mirror the lot rules above, using the S/N tracking
                            // flags and SNID.
                            if (selectedType.isSNTracking && !(selectedType.WMSTypeCode=="01" || selectedType.WMSTypeCode=="06" || selectedType.WMSTypeCode=="07"))
                            {
                                //check if madatryness apply for selectedtype, item and userole(wmstype)

                                if (item.isSNTracking)
                                    if (string.IsNullOrEmpty(item.SNID))
                                        message += "Επιλέξτε S/N στην γραμμή:" + (invoice.Lines.IndexOf(item) + 1) + Environment.NewLine;
                            }
                            else
                            {
                                //invalidate if userole(wmstype)=1,6,7 and sn and code=sn code
                                if (!string.IsNullOrEmpty(item.SNID) && string.IsNullOrEmpty(item.ID))
                                    message += "Αφαιρέστε τον S/N στην γραμμή:" + (invoice.Lines.IndexOf(item) + 1) +
                                               Environment.NewLine;
                            }

                                // Over-quantity is only a warning (message2), which the user may
                                // accept. The limit is the original line's Quantity minus
                                // PQuantity, taken from invoice.Lines, which this window never
                                // edits. For example, 10 - 4 = 6 against an entered 8 gives
                                // "(6<8)".
                                Item invoiceitem = invoice.Lines[lines.IndexOf(item)];
                                if((invoiceitem.Quantity-invoiceitem.PQuantity) < item.Quantity)
                                    message2 += "Μεγάλύτερη ποσότητα στην γραμμή:" + (selectedLines.IndexOf(item) + 1) + ", (" + (invoiceitem.Quantity-invoiceitem.PQuantity) + "<" + item.Quantity + ")" + Environment.NewLine;
                        }
                    }


                    // Declining the soft warnings stops before the hard errors are shown and
                    // before the server check runs.
                    bool isok = true;
                    if (!string.IsNullOrEmpty(message2))
                    {
                        MessageBoxResult result = DXMessageBox.Show(message2 + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo,
                            MessageBoxImage.Warning);
                        if (result == MessageBoxResult.No)
                        {
                            isok = false;
                        }
                    }


                    if (isok)
                    {
                        if (string.IsNullOrEmpty(message))
                        {
                            // Only the checked rows are sent to the server check and posted.
                            invoice.Lines = selectedLines;


                            string CheckWmsInvoiceMessage = string.Empty;
                            if (ceSkip.IsChecked.GetValueOrDefault())
                            {
                                // Skipping the checks stands in a lone "2" pair, so the parser
                                // below marks the invoice as checked without calling the server.
                                CheckWmsInvoiceMessage = "2#Ok";
                            }
                            else
                                CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);



                            bool isChecked = false;
                            bool forbid = false;
                            // The check result is a '#'-separated list read in code/text pairs.
                            // Code "0" marks a blocking message and "1" a warning; both texts are
                            // appended to message. Code "2" marks the invoice as passed, and its
                            // text is ignored. For example, "1#warning text" adds one warning line
                            // and leaves forbid false, so the user is asked whether to continue.
                            // "0#error text" sets forbid.
                            string[] SplitMessage = CheckWmsInvoiceMessage.Split('#');
                            if (SplitMessage.Length > 0)
                            {
                                for (int i = 0; i < SplitMessage.Length; i = i + 2)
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


                                // A "0" code shows the collected messages as an error instead of
                                // offering to continue.
                                if (forbid)
                                {
                                    isChecked = false;
                                    DXMessageBox.Show(message,
                                        "Το παραστατικό δεν πέρασε τους ελέγχους!",
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                                else if (!string.IsNullOrEmpty(message))
                                {
                                    // Warnings alone let the user decide. Answering Yes marks the
                                    // invoice as checked so that it gets posted.
                                    MessageBoxResult result = DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo,
                                        MessageBoxImage.Warning);
                                    if (result == MessageBoxResult.Yes)
                                    {
                                        isChecked = true;
                                    }
                                }




                                if (isChecked)
                                {
                                    // A result above zero counts as saved. The parent details view
                                    // is reloaded before this window closes.
                                    int result = await request.PostWMSInvoice(invoice);

                                    if (result > 0)
                                    {
                                        saved = true;
                                        DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!", "Επιτυχία!", MessageBoxButton.OK,
                                            MessageBoxImage.Asterisk);
                                        
                                        invoiceDetails.Set();
                                        this.Close();
                                    }

                                    else
                                    {
                                        DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!",
                                            MessageBoxButton.OK, MessageBoxImage.Hand);
                                    }
                                }
                            }

                        }
                        else
                        {
                            DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }

                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

            }
            catch (Exception ex)
            {

                // Any exception during saving, including one from the server calls, ends here with
                // its message.
                DXMessageBox.Show(ex.Message, "Συμπληρώστε όλα τα πεδία!", MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
            finally
            {
                if (!saved)
                    invoice.Lines = originalLines;
            }
        }

        /// <summary>
        /// Changing the type reapplies the extra-field headers and that type's saved layout for the
        /// user.
        /// </summary>
        private void cbDot_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            RefreshLayout();
        }

        public async void RefreshLayout()
        {
            try
            {
                gcItems.Columns["Code"].Header = "Κωδικός Είδους";
                gcItems.Columns["Description"].Header = "Περιγραφή Είδους";
                gcItems.Columns["SetNotes"].Header = "Περιγραφή Σετ";
                gcItems.Columns["Balance"].Header = "Υπόλοιπο Είδους";
                gcItems.Columns["UniName"].Header = "Μ.Μ.";
                gcItems.Columns["UniName2"].Header = "Μ.Μ. 2";
                gcItems.Columns["PQuantity"].Header = "Συλλεγμένη Ποσότητα";
                gcItems.Columns["PQuantityB"].Header = "Συλλεγμένη Ποσότητα Β";
                gcItems.Columns["Price"].Header = "Τιμή";
                gcItems.Columns["Discount"].Header = "Έκπτωση";
                gcItems.Columns["DiscountA"].Header = "Έκπτωση Είδους";
                gcItems.Columns["ItemNature"].Header = "Φύση Είδους";
                gcItems.Columns["Quantity"].Header = "Ποσότητα";
                gcItems.Columns["QuantityB"].Header = "Ποσότητα B";
                gcItems.Columns["Date"].Header = "Ημέρα";
                gcItems.Columns["Time"].Header = "Ώρα";
                gcItems.Columns["Company"].Header = "Σχόλια";
                gcItems.Columns["CompanyItem"].Header = "Σχόλια 2";
                gcItems.Columns["Active"].Header = "Ενεργός Κωδικός";
                gcItems.Columns["ISREJECTED"].Header = "Απορρίφθηκε";
                gcItems.Columns["myShelf.ID"].Header = "Ράφι";
                gcItems.Columns["myShelf2.ID"].Header = "Ράφι 2";
                // The pallet headers read "Παλέτα" only when the PalletModule setting is "Pallet",
                // and "Περιέκτης" otherwise.
                gcItems.Columns["myShelf.PalletID"].Header = Settings.Default.PalletModule=="Pallet"?"Παλέτα":"Περιέκτης";
                gcItems.Columns["myShelf2.PalletID"].Header = Settings.Default.PalletModule=="Pallet"?"Παλέτα 2":"Περιέκτης 2";


                InvoiceType selectedType = cbDot.SelectedItem as InvoiceType;
                if (selectedType == null)
                {
                    gcItems.Columns["String0"].Header = "String0";
                    gcItems.Columns["String1"].Header = "String1";
                    gcItems.Columns["String2"].Header = "String2";
                    gcItems.Columns["Number0"].Header = "Number0";
                    gcItems.Columns["Number1"].Header = "Number1";
                    gcItems.Columns["Number2"].Header = "Number2";
                    gcItems.Columns["Date0"].Header = "Date0";
                    gcItems.Columns["Date1"].Header = "Date1";
                    gcItems.Columns["Date2"].Header = "Date2";
                    gcItems.Columns["bool0"].Header = "bool0";
                    gcItems.Columns["bool1"].Header = "bool1";
                    gcItems.Columns["bool2"].Header = "bool2";

                }
                else
                {
                    // Extra-field headers are the ';'-separated entries 23 to 34 of
                    // ExtraFieldsHeaders, in the order String0-2, Number0-2, Date0-2, bool0-2. A
                    // missing or empty entry keeps the field name. For example, a string with 24
                    // entries renames only String0.
                    string[] headerssplit = selectedType.ExtraFieldsHeaders.Split(';');
                    gcItems.Columns["String0"].Header = headerssplit.Length>23 && !string.IsNullOrEmpty(headerssplit[23]) ? headerssplit[23] : "String0";
                    gcItems.Columns["String1"].Header = headerssplit.Length > 24 && !string.IsNullOrEmpty(headerssplit[24]) ? headerssplit[24] : "String1";
                    gcItems.Columns["String2"].Header = headerssplit.Length > 25 && !string.IsNullOrEmpty(headerssplit[25]) ? headerssplit[25] : "String2";
                    gcItems.Columns["Number0"].Header = headerssplit.Length > 26 && !string.IsNullOrEmpty(headerssplit[26]) ? headerssplit[26] : "Number0";
                    gcItems.Columns["Number1"].Header = headerssplit.Length > 27 && !string.IsNullOrEmpty(headerssplit[27]) ? headerssplit[27] : "Number1";
                    gcItems.Columns["Number2"].Header = headerssplit.Length > 28 && !string.IsNullOrEmpty(headerssplit[28]) ? headerssplit[28] : "Number2";
                    gcItems.Columns["Date0"].Header = headerssplit.Length > 29 && !string.IsNullOrEmpty(headerssplit[29]) ? headerssplit[29] : "Date0";
                    gcItems.Columns["Date1"].Header = headerssplit.Length > 30 && !string.IsNullOrEmpty(headerssplit[30]) ? headerssplit[30] : "Date1";
                    gcItems.Columns["Date2"].Header = headerssplit.Length > 31 && !string.IsNullOrEmpty(headerssplit[31]) ? headerssplit[31] : "Date2";
                    gcItems.Columns["bool0"].Header = headerssplit.Length > 32 && !string.IsNullOrEmpty(headerssplit[32]) ? headerssplit[32] : "bool0";
                    gcItems.Columns["bool1"].Header = headerssplit.Length > 33 && !string.IsNullOrEmpty(headerssplit[33]) ? headerssplit[33] : "bool1";
                    gcItems.Columns["bool2"].Header = headerssplit.Length > 34 && !string.IsNullOrEmpty(headerssplit[34]) ? headerssplit[34] : "bool2";
                }


                // Balance above 0 is filled green and Balance of 0 or less light red, on the
                // Balance cell only.
                FormatCondition profitFormatCondition = new FormatCondition()
                {
                    ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Greater,
                    ApplyToRow = false,
                    Value1 = 0,
                    FieldName = "Balance",
                    PredefinedFormatName = "GreenFillWithDarkGreenText"
                };

                FormatCondition profitFormatCondition2 = new FormatCondition()
                {
                    ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.LessOrEqual,
                    ApplyToRow = false,
                    Value1 = 0,
                    FieldName = "Balance",
                    PredefinedFormatName = "LightRedFillWithDarkRedText"
                };

                grvRows.FormatConditions.Add(profitFormatCondition);
                grvRows.FormatConditions.Add(profitFormatCondition2);
                // A saved layout is looked up only when a type is selected, keyed by the type's ID
                // and the current user name. The ID goes through SqlNumber and quotes in the user
                // name are doubled.
                DataSet dttemp = selectedType == null?null:await request.FillMobileCombobox("*", "BRWLayout where WDOTID=" + SqlNumber(selectedType.ID) + "and username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                if (dttemp != null && dttemp.Tables.Count > 0 && dttemp.Tables[0].Rows.Count > 0)
                {
                    // The stored layout text is written to a stream and rewound to position 0 so
                    // that RestoreLayoutFromStream reads it from the start.
                    MemoryStream stream = new MemoryStream();
                    StreamWriter writer = new StreamWriter(stream);
                    writer.Write(dttemp.Tables[0].Rows[0]["Layout"].ToString());
                    writer.Flush();
                    stream.Position = 0;
                    this.gcItems.RestoreLayoutFromStream(stream);
                    // After a restore, the first visible column of the first row gets focus, the
                    // group panel is hidden and the search panel opens only by hotkey.
                    GridColumn column = grvRows.VisibleColumns[0];
                    gcItems.View.FocusedRowHandle = 0;
                    grvRows.FocusedColumn = column;
                    grvRows.ShowGroupPanel = false;
                    grvRows.ShowSearchPanelMode=ShowSearchPanelMode.HotKey;

                }
                else
                {
                    this.gcItems.Columns["ID"].Visible = false;
                    this.gcItems.Columns["LotID"].Visible = false;
                    this.gcItems.Columns["SNID"].Visible = false;
                    this.gcItems.Columns["SetItemID"].Visible = false;
                    this.gcItems.Columns["isLotTracking"].Visible = false;
                    this.gcItems.Columns["PPEHID"].Visible = false;
                    this.gcItems.Columns["isSNTracking"].Visible = false;
                    this.gcItems.Columns["PickingWDODID"].Visible = false;
                    this.gcItems.Columns["PARENTDODID"].Visible = false;
                    this.gcItems.Columns["Difference"].Visible = false;
                    this.gcItems.Columns["UniName2"].Visible = false;
                    this.gcItems.Columns["Difference"].ShowInColumnChooser = false;
                    this.gcItems.Columns["PreviousQuantity"].Visible = false;
                    this.gcItems.Columns["PreviousQuantityB"].Visible = false;
                    this.gcItems.Columns["WSTOID"].Visible = false;
                    this.gcItems.Columns["WSTOID2"].Visible = false;
                    this.gcItems.Columns["myItem"].Visible = false;
                    this.gcItems.Columns["myShelf"].Visible = false;
                    this.gcItems.Columns["myShelf2"].Visible = false;

                    // Each VisibleIndex builds on the previous one, which gives the order
                    // Description, shelf, shelf 2, pallet, pallet 2, lot, S/N.
                    this.gcItems.Columns["myShelf.ID"].VisibleIndex = this.gcItems.Columns["Description"].VisibleIndex + 1;
                    this.gcItems.Columns["myShelf2.ID"].VisibleIndex = this.gcItems.Columns["myShelf.ID"].VisibleIndex + 1;
                    this.gcItems.Columns["myShelf.PalletID"].VisibleIndex = this.gcItems.Columns["myShelf2.ID"].VisibleIndex + 1;
                    this.gcItems.Columns["myShelf2.PalletID"].VisibleIndex = this.gcItems.Columns["myShelf.PalletID"].VisibleIndex + 1;
                    this.gcItems.Columns["LotCode"].VisibleIndex = this.gcItems.Columns["myShelf2.PalletID"].VisibleIndex + 1;
                    this.gcItems.Columns["SNCode"].VisibleIndex = this.gcItems.Columns["LotCode"].VisibleIndex + 1;


                    this.gcItems.Columns["String0"].Visible = false;
                    this.gcItems.Columns["String1"].Visible = false;
                    this.gcItems.Columns["String2"].Visible = false;
                    this.gcItems.Columns["Number0"].Visible = false;
                    this.gcItems.Columns["Number1"].Visible = false;
                    this.gcItems.Columns["Number2"].Visible = false;
                    this.gcItems.Columns["Date0"].Visible = false;
                    this.gcItems.Columns["Date1"].Visible = false;
                    this.gcItems.Columns["Date2"].Visible = false;
                    this.gcItems.Columns["bool0"].Visible = false;
                    this.gcItems.Columns["bool1"].Visible = false;
                    this.gcItems.Columns["bool2"].Visible = false;


                    grvRows.BestFitColumns();
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("RefreshLayout", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// A serial already used on any line of the grid, selected or not, is refused. In that case
        /// the focused row's serial is cleared. Only rows[0] is used.
        /// </summary>
        public async void SelectSNInsert(ObservableCollection<DataRowView> rows, int mode = 0)
        {
            try
            {
                if (lines.Where(x => x.SNID == rows[0]["ID"].ToString()).Count() > 0)
                {
                    Item focusedItem = gcItems.GetFocusedRow() as Item;
                    focusedItem.SNID = "";
                    focusedItem.SNCode = "";

                    DXMessageBox.Show("Το συγκεκριμένο S/N το επιλέξατε ήδη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;

                }
                else
                {
                    Item item = gcItems.GetFocusedRow() as Item;
                    item.SNID = rows[0]["ID"].ToString();
                    item.SNCode = rows[0]["Κωδικός"].ToString();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            try
            {
                // After an accepted serial, focus moves to the next row's S/N cell with its editor
                // open. On the last row the grid is only refreshed.
                int currentRowHandle = gcItems.View.FocusedRowHandle;
                int nextRowHandle = currentRowHandle + 1;

                if (nextRowHandle < gcItems.VisibleRowCount)
                {
                    gcItems.View.FocusedRowHandle = nextRowHandle;
                    var snColumn = gcItems.Columns["SNCode"];
                    if (snColumn != null)
                    {
                        ((TableView)gcItems.View).FocusedColumn = snColumn;
                        ((TableView)gcItems.View).ShowEditor();
                    }
                }
                else
                {
                    gcItems.RefreshData();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void SelectLotClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcItems.SelectedItem as Item;
                // The lot search opens only for lot-tracked items that have an item ID. The chosen
                // lot comes back through SelectLot.
                if (item.isLotTracking && !string.IsNullOrEmpty(item.myItem.ID))
                {
                    SearchLot sl = new SearchLot(this, item.myItem.ID);
                    sl.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectLotClick", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        public void SelectLot(ObservableCollection<DataRowView> rows)
        {
            try
            {
                Item item = gcItems.SelectedItem as Item;
                item.LotID = rows[0]["ID"].ToString();
                item.LotCode = rows[0]["Κωδικός"].ToString();
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectLot", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                // Clearing the focused row and refreshing makes the grid show the lot just set on
                // the item.
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void RemoveLotClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcItems.GetFocusedRow() as Item;
                item.LotID = "";
                item.LotCode = "";
            }
            catch (Exception ex)
            {
                SetError.NewError("RemoveLotClick", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
            }
            catch (Exception exx)
            {
                Console.WriteLine(exx);
            }
            
        }

        private void SelectSNClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcItems.GetFocusedRow() as Item;
                if (item.isSNTracking && !string.IsNullOrEmpty(item.myItem.ID))
                {
                    SearchSerialNumber ssn = new SearchSerialNumber(this, item.myItem.ID);
                    ssn.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSNClick", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// This loads one serial by its ID and passes it on as if it had been picked in the search.
        /// With no matching row, Rows[0] throws, and the error is reported below.
        /// </summary>
        public async void SelectSN(string ID)
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where SN.ID=" + SqlNumber(ID));
                ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                rows.Add(drv);
                SelectSNInsert(rows);
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public void SelectSN(ObservableCollection<DataRowView> rows)
        {
            try
            {
                Item item = gcItems.GetFocusedRow() as Item;
                item.SNID = rows[0]["ID"].ToString();
                item.SNCode = rows[0]["Κωδικός"].ToString();
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectSN", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void RemoveSNClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Item item = gcItems.GetFocusedRow() as Item;
                item.SNID = "";
                item.SNCode = "";
            }
            catch (Exception ex)
            {
                SetError.NewError("RemoveLotClick", $"{ex}", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            try
            {
                grvRows.FocusedRow = null;
                gcItems.RefreshData();
            }
            catch (Exception exx)
            {
                Console.WriteLine(exx);
            }
            
        }

        /// <summary>
        /// Rows with no myItem accept keys only in the Code and Description columns. Return in the
        /// S/N column either moves on, when the line already has a serial, or looks up the typed
        /// text.
        /// </summary>
        private async void grvRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Item item = gcItems.GetFocusedRow() as Item;
                if (item != null)
                {
                    TableView view = (TableView)sender;
                    // Keys pressed in any other column of such a row are swallowed.
                    if (item.myItem == null && (view.FocusedColumn.FieldName!="Code" && view.FocusedColumn.FieldName!="Description"))
                    {
                        e.Handled = true;
                    }

                    if (e.Key == Key.Return)
                    {
                        // With a serial already set, Return jumps to the next row's S/N cell and
                        // opens its editor, so serials can be entered row after row. On the last
                        // row it only refreshes.
                        if (view.FocusedColumn.FieldName == "SNCode")
                        {
                                if (!string.IsNullOrEmpty(item.SNID))
                                {
                                    e.Handled = true;
                                    if (e.Key == Key.Return)
                                    {
                                        int currentRowHandle = view.FocusedRowHandle;
                                        int nextRowHandle = currentRowHandle + 1;

                                        if (nextRowHandle < gcItems.VisibleRowCount)
                                        {
                                            view.FocusedRowHandle = nextRowHandle;
                                            var snColumn = gcItems.Columns["SNCode"];
                                            if (snColumn != null)
                                            {
                                                view.FocusedColumn = snColumn;
                                                view.ShowEditor();
                                            }
                                        }
                                        else
                                        {
                                            gcItems.RefreshData();
                                        }
                                    }


                                }
                                else if (item.isSNTracking && !string.IsNullOrEmpty(item.myItem.ID))
                                {
                                    // The typed text matches any serial of this item that contains
                                    // it. Quotes are doubled, but '%' and '_' typed by the user
                                    // still act as LIKE wildcards.
                                    DataSet ds = await request.FillMobileCombobox(
                                        "SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'",
                                        "SerialNumber SN where stoid=" + SqlNumber(item.myItem.ID) + " and sn.code like '%" + (item.SNCode ?? "").Replace("'", "''") + "%'");

                                    if (ds != null)
                                    {
                                        // Exactly one match is assigned directly. Several matches
                                        // open the search dialog prefilled and already searched.
                                        // No match opens the create dialog with the item fields
                                        // locked.
                                        if (ds.Tables[0].Rows.Count == 1)
                                        {
                                            ObservableCollection<DataRowView> rows =
                                                new ObservableCollection<DataRowView>();
                                            DataRowView drv = ds.Tables[0].DefaultView[
                                                ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                                            rows.Add(drv);
                                            SelectSNInsert(rows);
                                        }
                                        else if (ds.Tables[0].Rows.Count > 1)
                                        {
                                            SearchSerialNumber ssn = new SearchSerialNumber(this, item.myItem.ID,
                                                item.Code, item.Description, 2);
                                            ssn.teCode.Text = item.SNCode;
                                            ssn.Search();
                                            // The typed text has been handed to the dialog. The
                                            // line's SNCode is cleared so that the line does not
                                            // keep a code with no SNID behind it.
                                            item.SNCode = "";
                                            ssn.ShowDialog();
                                        }
                                        else
                                        {
                                            CreateSerialNumber csn = new CreateSerialNumber(this);
                                            csn.StoID = item.myItem.ID;
                                            csn.teCode.Text = item.SNCode;
                                            csn.teItemCode.Text = item.Code;
                                            csn.teItemDescr.Text = item.Description;
                                            csn.teItemCode.IsEnabled = false;
                                            csn.teItemDescr.IsEnabled = false;
                                            item.SNCode = "";
                                            csn.ShowDialog();
                                        }
                                    }
                                    else
                                    {
                                        SearchSerialNumber ssn = new SearchSerialNumber(this, item.myItem.ID,
                                            item.Code, item.Description, 2);
                                        ssn.teCode.Text = item.SNCode;
                                        ssn.Search();
                                        ssn.ShowDialog();
                                    }
                                }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Only an optional sign followed by digits passes, parsed with the invariant culture after
        /// trimming. The canonical digits are returned so that nothing else reaches the SQL text.
        /// For example, " 0042 " becomes "42", while "12a", an empty or null value, or a number
        /// beyond the long range throws a FormatException.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            if (!long.TryParse((value ?? "").Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
                throw new FormatException("Μη έγκυρο αναγνωριστικό: " + value);
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One active WDOT row joined with its tts and wmsdottype rows. Xrewsi comes from tts.DEBIT
        /// and Pistwsi from tts.CREDIT.
        /// </summary>
        public class InvoiceType
        {
            public string ID { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
            public bool Xrewsi { get; set; }
            public bool Pistwsi { get; set; }
            public string WMSTypeDescr { get; set; }
            public string WMSTypeCode { get; set; }
            public bool isDefaultShelfAllowed { get; set; }
            public bool isLotTracking { get; set; }
            public bool isSNTracking { get; set; }
            public string ExtraFieldsHeaders { get; set; }
        }
    }


}
