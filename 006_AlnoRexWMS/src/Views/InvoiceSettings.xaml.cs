/*
 * Loads the warehouse document type list, item natures and stored general settings from the server
 * and shows them in a settings form. The same values are written back as Name/Value1 rows when the
 * user saves. Set runs once from the constructor and again on refresh. It fills the shared fields
 * that the handlers need later: the request client, the document type rows, and the current admin
 * password. SaveButton_Click writes the chosen values. It also copies per-type flags (shelf
 * balance, lot, serial number, quality check, add to pallet) from the loaded document type rows
 * into separate boolean settings. The password change and the invoice-edit flag are saved by their
 * own handlers, each sending a single row.
 */
using DevExpress.Utils;
using DevExpress.Xpf.PdfViewer;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceSettings.xaml
    /// </summary>
    public partial class InvoiceSettings : UserControl
    {
        /// <summary>
        /// REST client created in Set. Every save handler calls it, so they all depend on Set
        /// having run at least once.
        /// </summary>
        AlnoRexWMS.Functions.RestRequests request;
        /// <summary>
        /// Document type rows with their flag columns, kept from the last Set. SaveButton_Click
        /// looks up the selected types' flags here, so the flags saved are the ones loaded at the
        /// last refresh.
        /// </summary>
        System.Data.DataSet dsWDot;
        System.Data.DataSet dsShelves;
        /// <summary>
        /// Name/Value1/Notes rows of the general settings table. Each control's starting value is
        /// read from here by Name.
        /// </summary>
        System.Data.DataSet dsSettings;
        /// <summary>
        /// Current admin password, loaded in Set and updated after a successful change.
        /// ChangePassword_Click checks the typed old password against this value.
        /// </summary>
        string OldPassword;
        /// <summary>
        /// Window that hosts this control. It is told to refresh its pallet module after a
        /// successful save.
        /// </summary>
        MainWindow parentWindow;
        public InvoiceSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            // DataContext is set to the control itself so XAML bindings can reach the collection
            // properties. Set is async void, so the constructor returns before any data has
            // arrived.
            DataContext = this; Set();
        }
        /// <summary>
        /// Active document types as ID/Description pairs. The same instance feeds every document
        /// type combo box.
        /// </summary>
        private ObservableCollection<Model> _AllTypes;

        public ObservableCollection<Model> AllTypes
        {
            get { return _AllTypes; }
            set { _AllTypes = value; }
        }

        /// <summary>
        /// Active item natures, keyed by Identifier. They are the choices for the new-item nature
        /// setting.
        /// </summary>
        private ObservableCollection<Model> _ItemNatures;

        public ObservableCollection<Model> ItemNatures
        {
            get { return _ItemNatures; }
            set { _ItemNatures = value; }
        }

        /// <summary>
        /// Fixed choices for the pallet module setting: "Pallet" and "Container", each with a
        /// display text.
        /// </summary>
        private ObservableCollection<Model> _PalletModules;

        public ObservableCollection<Model> PalletModules
        {
            get { return _PalletModules; }
            set { _PalletModules = value; }
        }
        /// <summary>
        /// Rebuilds all lists and control values from the server. Any exception is logged under a
        /// fixed tag and shown in a message box. After an exception, the controls after the failing
        /// step keep their old values. Because it is async void, callers cannot await it, and a
        /// refresh can overlap a save.
        /// </summary>
        public async void Set()
        {
            try
            {
                // A new client and new collections are made on every call, so a refresh never
                // appends to the previous lists.
                this.request = new AlnoRexWMS.Functions.RestRequests();
                AllTypes = new ObservableCollection<Model>();
                ItemNatures = new ObservableCollection<Model>();
                PalletModules = new ObservableCollection<Model>();

                PalletModules.Add(new Model { ID = "Pallet", Description = "Παλέτα" });
                PalletModules.Add(new Model { ID = "Container", Description = "Περιέκτης" });

                using (new AlnoRexWMS.Models.WaitCursor())
                {
                    // The first argument is a column list in SQL syntax and the second is the
                    // table with its filter. Description is built as CODE, a dash, then NOTES. The
                    // flag columns are fetched too, so the save path can read them from dsWDot
                    // without another call.
                    this.dsWDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description,Type,CheckShelfBalance,isLotTracking,isSNTracking,ISFORQUALITYCHECK,AddItemInPallet", "WDOT where active=1");
                    foreach (System.Data.DataRow row in dsWDot.Tables[0].Rows)
                    {
                        // Only ID and Description go into the list shown to the user. The flag
                        // columns stay in dsWDot.
                        AllTypes.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                    }
                    this.dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                    // Local only, because item natures are needed just for the combo box choices.
                    // Their Identifier is used as the ID.
                    System.Data.DataSet dsItemNatures = await request.FillMobileCombobox("Identifier,Description", "ItemNature where active=1");
                    foreach (System.Data.DataRow row in dsItemNatures.Tables[0].Rows)
                    {
                        ItemNatures.Add(new Model { ID = row["Identifier"].ToString(), Description = row["Description"].ToString() });
                    }

                    // Each single-choice document type combo shows Description and stores ID as
                    // its EditValue. The saved value is therefore the WDOT ID as text.
                    cbInventory.ItemsSource = AllTypes;
                    cbInventory.DisplayMember = "Description";
                    cbInventory.ValueMember = "ID";

                    cbSendInnerTransfer.ItemsSource = AllTypes;
                    cbSendInnerTransfer.DisplayMember = "Description";
                    cbSendInnerTransfer.ValueMember = "ID";

                    cbShelfTransfer.ItemsSource = AllTypes;
                    cbShelfTransfer.DisplayMember = "Description";
                    cbShelfTransfer.ValueMember = "ID";

                    cbBlindreceipt.ItemsSource = AllTypes;
                    cbBlindreceipt.DisplayMember = "Description";
                    cbBlindreceipt.ValueMember = "ID";

                    cbBlindCustomerreceipt.ItemsSource = AllTypes;
                    cbBlindCustomerreceipt.DisplayMember = "Description";
                    cbBlindCustomerreceipt.ValueMember = "ID";

                    cbBlindPicking.ItemsSource = AllTypes;
                    cbBlindPicking.DisplayMember = "Description";
                    cbBlindPicking.ValueMember = "ID";

                    cbCircularInventoryDot.ItemsSource = AllTypes;
                    cbCircularInventoryDot.DisplayMember = "Description";
                    cbCircularInventoryDot.ValueMember = "ID";

                    cbCircularPositiveInventoryDot.ItemsSource = AllTypes;
                    cbCircularPositiveInventoryDot.DisplayMember = "Description";
                    cbCircularPositiveInventoryDot.ValueMember = "ID";

                    cbCircularNegativeInventoryDot.ItemsSource = AllTypes;
                    cbCircularNegativeInventoryDot.DisplayMember = "Description";
                    cbCircularNegativeInventoryDot.ValueMember = "ID";

                    cbPendingOrdersDotTypes.ItemsSource = AllTypes;
                    cbPendingOrdersDotTypes.DisplayMember = "Description";
                    cbPendingOrdersDotTypes.ValueMember = "ID";

                    cbPalletFill.ItemsSource = AllTypes;
                    cbPalletFill.DisplayMember = "Description";
                    cbPalletFill.ValueMember = "ID";

                    cbPalletsTransfer.ItemsSource = AllTypes;
                    cbPalletsTransfer.DisplayMember = "Description";
                    cbPalletsTransfer.ValueMember = "ID";



                    // Takes the Value1 of the first row named InventoryWDot. FirstOrDefault gives
                    // null when no row has that name, and Field<string> gives null for a DBNull
                    // value. A missing or empty value sets EditValue to null, so nothing is
                    // selected; otherwise the stored ID string selects the matching item. The same
                    // pattern repeats for each single-choice combo below.
                    cbInventory.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "InventoryWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "InventoryWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    
                    cbSendInnerTransfer.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SendInnerTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SendInnerTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbShelfTransfer.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShelfTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShelfTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbBlindreceipt.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindReceiptWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindReceiptWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbBlindCustomerreceipt.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindReceiptCustomerWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindReceiptCustomerWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbBlindPicking.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindPickingWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindPickingWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbCircularInventoryDot.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbCircularPositiveInventoryDot.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularPositiveInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularPositiveInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbCircularNegativeInventoryDot.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularNegativeInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularNegativeInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbPalletFill.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletFillWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                          ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletFillWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    cbPalletsTransfer.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletsTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                         ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletsTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // Multi-select combos take an array. A stored value such as "3,7" becomes
                    // ["3","7"], which selects both types. An empty value leaves nothing selected.
                    // The save handler joins the selection back into the same comma form.
                    cbPendingOrdersDotTypes.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingOrdersAllowedWDots").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                       ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingOrdersAllowedWDots").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    cbPendingReceiptsDotTypes.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingReceiptsAllowedWDots").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                       ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingReceiptsAllowedWDots").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    cbPendingOrdersTransfersDotTypes.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingTransferOrdersAllowedWDots").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                       ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingTransferOrdersAllowedWDots").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    // The days-back search defaults to "0" when no value is stored.
                    teDayesAgoSearch.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingOrdersDaysAgoSearch").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                        ? "0" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingOrdersDaysAgoSearch").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // When no admin password is stored, a fixed default is used. That default is
                    // what ChangePassword_Click then expects as the old password.
                    OldPassword = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AdminWMSPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault())? "<DEFAULT_ADMIN_PASSWORD>" 
                        : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AdminWMSPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // The box is checked only when the value is non-empty and parses as true. A
                    // non-empty value that is not "True" or "False" (any case) makes bool.Parse
                    // throw. That exception goes to the catch below, so the controls after this
                    // point are not filled.
                    ceAllowWMSInvoiceEdit.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault()) 
                        && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault()) == true ? true : false;

                    ceAllowLotEdit.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowLotEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                        && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowLotEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault()) == true ? true : false;

                    ceSyncLotToERP.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncLotToERP").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                            && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncLotToERP").Select(r => r.Field<string>("Value1")).FirstOrDefault()) == true ? true : false;

                    ceSyncOnlyChangedItemsCode.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncOnlyChangedItemsCode").Select(r => r.Field<string>("Value1")).FirstOrDefault())
        && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncOnlyChangedItemsCode").Select(r => r.Field<string>("Value1")).FirstOrDefault()) == true ? true : false;
                    
                    // Missing CSV split character shows as an empty text.
                    teWMSCSVSplitChar.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault())) ? "" :
                        dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // Item nature is multi-select and stored comma-joined, like the pending-orders
                    // types. Its EditValue is set before its ItemsSource here.
                    cbItemNature.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "NewItemsNatureSync").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                            ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "NewItemsNatureSync").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    cbItemNature.ItemsSource = ItemNatures;
                    cbItemNature.DisplayMember = "Description";
                    cbItemNature.ValueMember = "ID";

                    // Pallet prefix defaults to "#", the same default the save handler writes when
                    // the box is empty.
                    tePalletInitial.Text = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletInitial").Select(r => r.Field<string>("Value1")).FirstOrDefault())) ? "#" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletInitial").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbPalletModule.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletModule").Select(r => r.Field<string>("Value1")).FirstOrDefault()))
                                          ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletModule").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // The API key is shown as plain text in the form, or empty when not stored.
                    teWMSNorthBotAPIKey.Text = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSNorthBotAPIKey").Select(r => r.Field<string>("Value1")).FirstOrDefault())) ? "" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSNorthBotAPIKey").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbPalletModule.ItemsSource = PalletModules;
                    cbPalletModule.DisplayMember = "Description";
                    cbPalletModule.ValueMember = "ID";
                    // Both labels follow the application's local PalletModule setting, not the
                    // value just loaded into cbPalletModule. For example, with local "Pallet", the
                    // labels use the pallet wording even if the server value is "Container".
                    liPalletFill.Label = AlnoRexWMS.Properties.Settings.Default.PalletModule == "Pallet"? "Γέμισμα Παλέτας": "Γέμισμα Περιέκτη";
                    liPalletsTransfer.Label = AlnoRexWMS.Properties.Settings.Default.PalletModule == "Pallet" ? "Μεταφόρτωση Παλετών" : "Μετάγγιση Περιεκτών";
                    // All pallet-related inputs are enabled or disabled together by one local
                    // application flag.
                    cbPalletModule.IsEnabled = AlnoRexWMS.Properties.Settings.Default.PalletModuleEnabled;
                    liPalletFill.IsEnabled = AlnoRexWMS.Properties.Settings.Default.PalletModuleEnabled;
                    liPalletsTransfer.IsEnabled = AlnoRexWMS.Properties.Settings.Default.PalletModuleEnabled;
                    tePalletInitial.IsEnabled = AlnoRexWMS.Properties.Settings.Default.PalletModuleEnabled;

                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under a fixed tag. The null-conditional only guards
                // the first text argument.
                Functions.SetError.NewError("InitializeWMSInvoiceSettings", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Reloads everything from the server and discards unsaved edits in the form.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Checks the three password boxes in order and saves the new password as a single
        /// AdminWMSPassword row. Only the first failed check sets the message, which goes to
        /// ErrorLabel instead of a dialog.
        /// </summary>
        private async void ChangePassword_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    string message = "";
                    // Check order matters. Empty fields are reported first, then a wrong old
                    // password (compared with OldPassword from Set), then a mismatch between new
                    // and confirm.
                    if (string.IsNullOrEmpty(this.teConfirmPassword.Text) || string.IsNullOrEmpty(this.teOldPassword.Text) || string.IsNullOrEmpty(this.teNewPassword.Text))
                        message = "Συμπληρώστε και τα 3 πεδία!";
                    else if (this.teOldPassword.Text != OldPassword)
                        message = "Λάθος Πάλιός Κωδικός!";
                    else if (this.teNewPassword.Text != this.teConfirmPassword.Text)
                        message = "Οι κωδικοί δεν ταιριάζουν!";

                    if (string.IsNullOrEmpty(message))
                    {
                        // A passed check clears any earlier error text before saving.
                        ErrorLabel.Label = "";

                        // The table layout (Name and Value1 text columns) is the one
                        // SaveMBSettings receives from every save path in this control.
                        var ds = new System.Data.DataSet();
                        System.Data.DataTable dt = new System.Data.DataTable();
                        dt.Columns.Add("Name");
                        dt.Columns.Add("Value1");

                        System.Data.DataRow dtr;
                        dtr = dt.NewRow();
                        dtr["Name"] = "AdminWMSPassword";
                        // Confirm is saved here, which equals New once the checks above have
                        // passed.
                        dtr["Value1"] = this.teConfirmPassword.Text;
                        dt.Rows.Add(dtr);

                        ds.Tables.Add(dt);

                        int result = await request.SaveMBSettings(ds);
                        // A result of 1 is treated as success. Any other value shows the failure
                        // dialog.
                        if (result == 1)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Ο κωδικός άλλαξε με επιτυχία", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            // Updates the cached password so a second change without a refresh
                            // checks against the new value.
                            OldPassword = teConfirmPassword.Text;
                        }
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        ErrorLabel.Label = message;

                }
                catch (Exception ex)
                {
                    // Exceptions here are only written to the console and shown to the user.
                    // Unlike Set, they are not logged through SetError.
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
        }
        /// <summary>
        /// Builds one Name/Value1 row per form setting, then adds the derived per-type flag rows,
        /// and sends everything in one SaveMBSettings call. Single-choice combos store their
        /// EditValue, the selected WDOT ID. Multi-select combos store comma-joined IDs, and check
        /// boxes store their IsChecked value. The invoice-edit flag and the admin password are not
        /// part of this save.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    var ds = new System.Data.DataSet();
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");
                    // One row variable is reused. Each NewRow must be added to the table before
                    // the variable is reassigned, or that setting is lost.
                    System.Data.DataRow dtr;
                    dtr = dt.NewRow();
                    dtr["Name"] = "InventoryWDot";
                    dtr["Value1"] = cbInventory.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SendInnerTransferWDot";
                    dtr["Value1"] = cbSendInnerTransfer.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShelfTransferWDot";
                    dtr["Value1"] = cbShelfTransfer.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "BlindReceiptWDot";
                    dtr["Value1"] = cbBlindreceipt.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "BlindReceiptCustomerWDot";
                    dtr["Value1"] = cbBlindCustomerreceipt.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "BlindPickingWDot";
                    dtr["Value1"] = cbBlindPicking.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "CircularInventoryDot";
                    dtr["Value1"] = cbCircularInventoryDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "CircularPositiveInventoryDot";
                    dtr["Value1"] = cbCircularPositiveInventoryDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "CircularNegativeInventoryDot";
                    dtr["Value1"] = cbCircularNegativeInventoryDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PalletFillWDot";
                    dtr["Value1"] = cbPalletFill.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PalletsTransferWDot";
                    dtr["Value1"] = cbPalletsTransfer.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PendingOrdersAllowedWDots";
                    string Dots = "";
                    // Joins the selected IDs with a trailing comma, then trims it. For example,
                    // IDs 3 and 7 give "3,7," and then "3,7". With no selection the value stays
                    // "", which Set reads back as nothing selected.
                    foreach (Model model in cbPendingOrdersDotTypes.SelectedItems)
                    {
                        Dots += model.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(Dots))
                        Dots = Dots.Remove(Dots.Length - 1);
                    dtr["Value1"] = Dots;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PendingReceiptsAllowedWDots";
                    Dots = "";
                    foreach (Model model in cbPendingReceiptsDotTypes.SelectedItems)
                    {
                        Dots += model.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(Dots))
                        Dots = Dots.Remove(Dots.Length - 1);
                    dtr["Value1"] = Dots;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PendingTransferOrdersAllowedWDots";
                    Dots = "";
                    foreach (Model model in cbPendingOrdersTransfersDotTypes.SelectedItems)
                    {
                        Dots += model.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(Dots))
                        Dots = Dots.Remove(Dots.Length - 1);
                    dtr["Value1"] = Dots;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "NewItemsNatureSync";
                    string ItemNature = "";
                    foreach (Model model in cbItemNature.SelectedItems)
                    {
                        ItemNature += model.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(ItemNature))
                        ItemNature = ItemNature.Remove(ItemNature.Length - 1);
                    dtr["Value1"] = ItemNature;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SyncOnlyChangedItemsCode";
                    // IsChecked is a nullable bool placed in the text column. Set later reads
                    // these values with bool.Parse.
                    dtr["Value1"] = ceSyncOnlyChangedItemsCode.IsChecked;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SyncLotToERP";
                    dtr["Value1"] = ceSyncLotToERP.IsChecked;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "AllowLotEdit";
                    dtr["Value1"] = ceAllowLotEdit.IsChecked;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PalletInitial";
                    // An empty prefix is saved as "#", the same default Set shows.
                    dtr["Value1"] = string.IsNullOrEmpty(tePalletInitial.Text) ? "#" : tePalletInitial.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PalletModule";
                    dtr["Value1"] = cbPalletModule.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WMSNorthBotAPIKey";
                    dtr["Value1"] = string.IsNullOrEmpty(teWMSNorthBotAPIKey.Text) ? "" : teWMSNorthBotAPIKey.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PendingOrdersDaysAgoSearch";
                    // Days value is saved as typed text. Set shows "0" only when the stored value
                    // is empty.
                    dtr["Value1"] = teDayesAgoSearch.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WMSCSVSplitChar";
                    dtr["Value1"] = teWMSCSVSplitChar.Text;
                    dt.Rows.Add(dtr);

                    // Finds the loaded WDOT row whose ID text equals the selected EditValue. The
                    // result is null when nothing is selected or the ID is not in dsWDot, which
                    // can happen if the server list changed after the last refresh. The flags
                    // saved below come from this row.
                    System.Data.DataRow SendInnerTransferrow = cbSendInnerTransfer.EditValue == null
                                                ? null
: dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbSendInnerTransfer.EditValue.ToString()).FirstOrDefault();

                    System.Data.DataRow ShelfTransferrow = cbShelfTransfer.EditValue == null
                                                ? null
: dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbShelfTransfer.EditValue.ToString()).FirstOrDefault();

                    System.Data.DataRow BlindPickingrow = cbBlindPicking.EditValue == null
                                                ? null
: dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbBlindPicking.EditValue.ToString()).FirstOrDefault();

                    System.Data.DataRow BlindReceiptrow = cbBlindreceipt.EditValue == null
                                                ? null
: dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbBlindreceipt.EditValue.ToString()).FirstOrDefault();

                    System.Data.DataRow BlindReceiptCustomerrow = cbBlindCustomerreceipt.EditValue == null
                                                ? null
: dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbBlindCustomerreceipt.EditValue.ToString()).FirstOrDefault();

                    System.Data.DataRow TransferPalletrow = cbPalletsTransfer.EditValue == null
                                               ? null
: dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbPalletsTransfer.EditValue.ToString()).FirstOrDefault();

                    System.Data.DataRow FillPalletrow = cbPalletFill.EditValue == null
             ? null
: dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbPalletFill.EditValue.ToString()).FirstOrDefault();
                    // Each call adds one "True"/"False" row. A null row or a missing column gives
                    // "False", so every flag setting is written on each save, even for types left
                    // unselected.
                    AddBoolSetting(dt, "SendInnerTransferCheckShelfBalance", SendInnerTransferrow, "CheckShelfBalance");
                    AddBoolSetting(dt, "SendInnerTransferIsLotTracking", SendInnerTransferrow, "isLotTracking");
                    AddBoolSetting(dt, "SendInnerTransferIsSNTracking", SendInnerTransferrow, "IsSNTracking");
                    AddBoolSetting(dt, "SendInnerTransferAddItemInPallet", SendInnerTransferrow, "AddItemInPallet");

                    AddBoolSetting(dt, "ShelfTransferCheckShelfBalance", ShelfTransferrow, "CheckShelfBalance");

                    AddBoolSetting(dt, "BlindPickingCheckShelfBalance", BlindPickingrow, "CheckShelfBalance");
                    AddBoolSetting(dt, "BlindPickingIsLotTracking", BlindPickingrow, "isLotTracking");
                    AddBoolSetting(dt, "BlindPickingIsSNTracking", BlindPickingrow, "isSNTracking");
                    AddBoolSetting(dt, "BlindPickingAddItemInPallet", BlindPickingrow, "AddItemInPallet");

                    AddBoolSetting(dt, "BlindReceiptIsLotTracking", BlindReceiptrow, "isLotTracking");
                    AddBoolSetting(dt, "BlindReceiptIsSNTracking", BlindReceiptrow, "isSNTracking");
                    AddBoolSetting(dt, "BlindReceiptISFORQUALITYCHECK", BlindReceiptrow, "ISFORQUALITYCHECK");
                    AddBoolSetting(dt, "BlindReceiptAddItemInPallet", BlindReceiptrow, "AddItemInPallet");

                    AddBoolSetting(dt, "BlindReceiptCustomerIsLotTracking", BlindReceiptCustomerrow, "isLotTracking");
                    AddBoolSetting(dt, "BlindReceiptCustomerIsSNTracking", BlindReceiptCustomerrow, "isSNTracking");
                    AddBoolSetting(dt, "BlindReceiptCustomerISFORQUALITYCHECK", BlindReceiptCustomerrow, "ISFORQUALITYCHECK");
                    AddBoolSetting(dt, "BlindReceiptCustomerAddItemInPallet", BlindReceiptCustomerrow, "AddItemInPallet");

                    AddBoolSetting(dt, "TransferPalletCheckShelfBalance", TransferPalletrow, "CheckShelfBalance");
                    AddBoolSetting(dt, "TransferPalletIsLotTracking", TransferPalletrow, "isLotTracking");
                    AddBoolSetting(dt, "TransferPalletIsSNTracking", TransferPalletrow, "IsSNTracking");


                    AddBoolSetting(dt, "FillingCheckShelfBalance", FillPalletrow, "CheckShelfBalance");
                    AddBoolSetting(dt, "FillingIsLotTracking", FillPalletrow, "isLotTracking");
                    AddBoolSetting(dt, "FillingIsSNTracking", FillPalletrow, "IsSNTracking");
                    ds.Tables.Add(dt);

                    int result = await request.SaveMBSettings(ds);
                    if (result == 1)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.parentWindow.ChangePalletModule();
                    }
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// Adds a row named name whose value is the flag columnName read from the given document
        /// type row. The value is "True" only when the row exists, has that column, and the value
        /// is not DBNull or blank and parses as true. In every other case it is "False".
        /// </summary>
        private void AddBoolSetting(System.Data.DataTable dt, string name, System.Data.DataRow row, string columnName)
        {
            bool isChecked = false;

            // Contains and the row indexer match column names regardless of case when there is
            // only one candidate. So "IsSNTracking" and "isSNTracking" reach the same loaded
            // column.
            if (row != null && row.Table.Columns.Contains(columnName))
            {
                var value = row[columnName];

                if (value != DBNull.Value && !string.IsNullOrWhiteSpace(value.ToString()))
                {
                    // TryParse accepts only "True"/"False" in any case. A value such as "1" fails
                    // and leaves isChecked false. A failed parse never throws.
                    bool.TryParse(value.ToString(), out isChecked);
                }
            }

            var dtr = dt.NewRow();
            dtr["Name"] = name;
            // Always saved as the text "True" or "False", the form Set's bool.Parse expects.
            dtr["Value1"] = isChecked.ToString();
            dt.Rows.Add(dtr);
        }


        /// <summary>
        /// Opens an authentication dialog modally and gives it this control. This handler does not
        /// save the invoice-edit flag itself; that is done by SaveAllowWmsInvoiceEdit.
        /// </summary>
        private async void SaveWMSInvoiceEditButton_Click(object sender, RoutedEventArgs e)
        {
            AuthenticateWindow authenticateWindow = new AuthenticateWindow(this);


           authenticateWindow.ShowDialog();
        }
        /// <summary>
        /// Saves only the AllowWMSInvoiceEdit row from the current check box state. It is public so
        /// code outside this control can invoke it. It uses the request client created by Set.
        /// </summary>
        public async void SaveAllowWmsInvoiceEdit()
        {
            using (new WaitCursor())
            {
                try
                {

                    var ds = new System.Data.DataSet();
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");

                    System.Data.DataRow dtr;
                    dtr = dt.NewRow();
                    dtr["Name"] = "AllowWMSInvoiceEdit";
                    dtr["Value1"] = this.ceAllowWMSInvoiceEdit.IsChecked;
                    dt.Rows.Add(dtr);

                    ds.Tables.Add(dt);

                    int result = await request.SaveMBSettings(ds);
                    // Success is a result of 1, the same check as the other save paths.
                    if (result == 1)
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
        }

        
        /// <summary>
        /// Opens a combo box's drop-down on any left click, before the editor handles the click
        /// itself. Senders that are not ComboBoxEdit are ignored.
        /// </summary>
        void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit editor = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (editor != null)
                editor.IsPopupOpen = true;
        }
    }
}
