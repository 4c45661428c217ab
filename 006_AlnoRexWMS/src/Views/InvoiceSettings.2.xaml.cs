/*
 * Loads warehouse device settings from a server through RestRequests, shows them in combo boxes,
 * check boxes and text editors, and writes edited values back as Name/Value1 rows. Set runs from
 * the constructor and from Refresh. It fetches active document types (WDOT), the settings table
 * and active item natures, then finds each setting by its Name. Each save handler builds a DataSet
 * with one two-column table and sends it through SaveMBSettings, treating a result of 1 as
 * success. The main save also derives per-type flags from the cached dsWDot rows, so it depends on
 * Set having loaded them first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceSettings.xaml
    /// </summary>
    public partial class InvoiceSettings : UserControl
    {
        /// <summary>
        /// Created in Set; every save handler calls through it, so they depend on Set having run,
        /// which the constructor starts.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Rows of active document types with ID, Description and the CheckShelfBalance,
        /// isLotTracking, isSNTracking and ISFORQUALITYCHECK flags; SaveButton_Click reads the
        /// flags for the selected types.
        /// </summary>
        System.Data.DataSet dsWDot;
        System.Data.DataSet dsShelves;
        /// <summary>
        /// Name/Value1/Notes rows of stored settings; Set reads it to fill the editors.
        /// </summary>
        System.Data.DataSet dsSettings;
        /// <summary>
        /// Admin password as loaded in Set, or a fixed default when the setting is empty;
        /// ChangePassword_Click compares the typed old password against it and replaces it after a
        /// successful save.
        /// </summary>
        string OldPassword;
        /// <summary>
        /// Owning window, told through ChangePalletModule after the general settings save succeeds.
        /// </summary>
        MainWindow parentWindow;
        /// <summary>
        /// DataContext is set to this control so XAML bindings resolve against its properties. Set
        /// is async void, so the constructor returns before the server data arrives.
        /// </summary>
        public InvoiceSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;               
            InitializeComponent();
            DataContext = this;
            Set();
        }

        /// <summary>
        /// The setter raises no change notification; Set assigns this collection to each combo's
        /// ItemsSource in code.
        /// </summary>
        ObservableCollection<Model> _AllTypes;
        public ObservableCollection<Model> AllTypes
        {
            get
            {
                return _AllTypes;
            }
            set
            {
                _AllTypes = value;
            }
        }
        /// <summary>
        /// Identifier/Description pairs of active item natures, used as the choices of the
        /// multi-select cbItemNature.
        /// </summary>
        ObservableCollection<Model> _ItemNatures;
        public ObservableCollection<Model> ItemNatures
        {
            get
            {
                return _ItemNatures;
            }
            set
            {
                _ItemNatures = value;
            }
        }

        /// <summary>
        /// Fixed choices built in Set: "Pallet" and "Container". The chosen ID is what gets stored
        /// under the PalletModule setting.
        /// </summary>
        ObservableCollection<Model> _PalletModules;
        public ObservableCollection<Model> PalletModules
        {
            get
            {
                return _PalletModules;
            }
            set
            {
                _PalletModules = value;
            }
        }

        /// <summary>
        /// Rebuilds all choice lists and puts every stored setting into its editor. The three
        /// server calls run one after another, because later steps read their results. Any
        /// exception, including a bool.Parse failure, stops the remaining assignments and is logged
        /// and shown.
        /// </summary>
        public async void Set()
        {
            try
            {
                // A new client on every call, so Refresh replaces it as well.
                request = new RestRequests();
                // The collections are recreated rather than cleared, so a refresh starts from
                // empty lists and adds no duplicate entries.
                AllTypes = new ObservableCollection<Model>();
                ItemNatures = new ObservableCollection<Model>();
                PalletModules = new ObservableCollection<Model>();
                PalletModules.Add(new Model() { ID = "Pallet", Description = "Παλέτα" });
                PalletModules.Add(new Model() { ID = "Container", Description = "Περιέκτης" });

                // Shows the wait cursor for the whole load. The using block disposes it even when
                // an exception leaves the block.
                using (new WaitCursor())
                {
                    // The server builds Description as code + ' - ' + notes; for example, code
                    // "INV" with notes "Stock count" becomes "INV - Stock count". The flag columns
                    // are kept in dsWDot for SaveButton_Click.
                    dsWDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description,Type,CheckShelfBalance,isLotTracking,isSNTracking,ISFORQUALITYCHECK", "WDOT where active=1"); ;
                    // Only the first table of the returned DataSet is read.
                    foreach (System.Data.DataRow row in dsWDot.Tables[0].Rows)
                    {
                        AllTypes.Add(new Model() { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                    }

                    // Every lookup below filters these rows by Name and takes the first match. A
                    // missing Name gives null, and with duplicate Names the first row wins.
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                    // Kept local: it is needed only to fill ItemNatures.
                    System.Data.DataSet dsItemNatures = await request.FillMobileCombobox("Identifier,Description", "ItemNature where active=1"); ;
                    foreach (System.Data.DataRow row in dsItemNatures.Tables[0].Rows)
                    {
                        ItemNatures.Add(new Model() { ID = row["Identifier"].ToString(), Description = row["Description"].ToString() });
                    }

                    // All ten single-type combos share the AllTypes list. Each shows Description
                    // and holds the type ID as its value.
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


                    // The same pattern repeats for each setting: a missing or empty Value1 gives
                    // null, which leaves the combo with no selection; otherwise the stored ID
                    // string becomes the value.
                    cbInventory.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "InventoryWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "InventoryWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbSendInnerTransfer.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SendInnerTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SendInnerTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbShelfTransfer.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShelfTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ShelfTransferWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbBlindreceipt.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindReceiptWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindReceiptWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbBlindCustomerreceipt.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindReceiptCustomerWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindReceiptCustomerWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbBlindPicking.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindPickingWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "BlindPickingWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbCircularInventoryDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbCircularPositiveInventoryDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularPositiveInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularPositiveInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbCircularNegativeInventoryDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularNegativeInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularNegativeInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // This setting is a comma-separated list of type IDs, so it is split into an
                    // array for the multi-select editor. For example, "3,7" becomes ["3","7"], the
                    // same format SaveButton_Click writes.
                    cbPendingOrdersDotTypes.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingOrdersAllowedWDots").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingOrdersAllowedWDots").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    // An empty or missing value shows "0".
                    teDayesAgoSearch.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingOrdersDaysAgoSearch").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "0" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PendingOrdersDaysAgoSearch").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // When no admin password is stored, a fixed default becomes the value to
                    // match.
                    OldPassword = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AdminWMSPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "<default-admin-password>" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AdminWMSPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // Empty or missing means unchecked. Otherwise bool.Parse accepts only "True"
                    // or "False", ignoring case. Any other text throws, and the catch below stops
                    // the remaining assignments.
                    ceAllowWMSInvoiceEdit.IsChecked = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? false : bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    ceAllowLotEdit.IsChecked = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowLotEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? false : bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowLotEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    ceSyncLotToERP.IsChecked = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncLotToERP").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? false : bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncLotToERP").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    ceSyncOnlyChangedItemsCode.IsChecked = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncOnlyChangedItemsCode").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? false : bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncOnlyChangedItemsCode").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    // A missing split character shows as an empty string.
                    teWMSCSVSplitChar.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // Like PendingOrdersAllowedWDots, this is a comma-separated ID list split into
                    // an array. Here the value is set before ItemsSource is assigned.
                    cbItemNature.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "NewItemsNatureSync").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "NewItemsNatureSync").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    cbItemNature.ItemsSource = ItemNatures;
                    cbItemNature.DisplayMember = "Description";
                    cbItemNature.ValueMember = "ID";

                    // The stored value is expected to be one of the PalletModules IDs, "Pallet" or
                    // "Container".
                    cbPalletModule.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletModule").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PalletModule").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbPalletModule.ItemsSource = PalletModules;
                    cbPalletModule.DisplayMember = "Description";
                    cbPalletModule.ValueMember = "ID";

                }
            }
            catch (Exception ex)
            {
                // The full exception text is recorded through SetError under a fixed tag. The user
                // sees only the message.
                SetError.NewError("InitializeWMSInvoiceSettings", ex?.ToString() ?? "", $"{ex.Message}");
                DXMessageBox.Show($"{ex.Message}", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);                
            }
        }

        /// <summary>
        /// Reloads everything from the server, so edits that have not been saved are replaced by
        /// the stored values.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Saves a new admin password after validating the three fields against OldPassword.
        /// Nothing is sent unless every check passes.
        /// </summary>
        private async void ChangePassword_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {

                    string message = "";
                    // Checks run in order, and only the first failure is reported: all three
                    // fields filled, then the old password matches OldPassword, then new and
                    // confirm are equal.
                    if (string.IsNullOrEmpty(teConfirmPassword.Text) || string.IsNullOrEmpty(teOldPassword.Text) || string.IsNullOrEmpty(teNewPassword.Text))
                    {
                        message = "Συμπληρώστε και τα 3 πεδία!";
                    }
                    else if (teOldPassword.Text != OldPassword)
                    {
                        message = "Λάθος Πάλιός Κωδικός!";
                    }
                    else if (teNewPassword.Text != teConfirmPassword.Text)
                    {
                        message = "Οι κωδικοί δεν ταιριάζουν!";
                    }
                    if (string.IsNullOrEmpty(message))
                    {
                        // Clears a message left by an earlier failed attempt.
                        ErrorLabel.Label = "";

                        System.Data.DataSet ds = new System.Data.DataSet();
                        System.Data.DataTable dt = new System.Data.DataTable();
                        dt.Columns.Add("Name");
                        dt.Columns.Add("Value1");
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "AdminWMSPassword";
                        // The confirm text is equal to the new password at this point, because of
                        // the check above.
                        dtr["Value1"] = teConfirmPassword.Text;
                        dt.Rows.Add(dtr);
                        ds.Tables.Add(dt);

                        // Only this one setting row is sent. OldPassword is updated only when the
                        // server returns 1, so a failed save still expects the previous password.
                        int result = await request.SaveMBSettings(ds);
                        if (result == 1)
                        {
                            DXMessageBox.Show($"Ο κωδικός άλλαξε με επιτυχία", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            OldPassword = teConfirmPassword.Text;
                        }
                        else
                            DXMessageBox.Show($"Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);


                    }
                    else
                    {
                        // Failed validation shows the message in the label and sends nothing.
                        ErrorLabel.Label = message;
                    }
                }
                catch (Exception ex)
                {
                    // Save errors go to the console and a message box. Unlike Set, they are not
                    // recorded through SetError.
                    Console.WriteLine(ex);
                    DXMessageBox.Show($"{ex.Message}", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Collects every general setting from the editors into Name/Value1 rows and saves them in
        /// one call. It also writes flag rows derived from the selected document types.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    // Columns.Add(name) creates string columns, so values assigned below are
                    // stored as text. For example, a checked box (true) becomes "True", which Set
                    // can read back with bool.Parse.
                    System.Data.DataSet ds = new System.Data.DataSet();
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");
                    System.Data.DataRow dtr = dt.NewRow();
                    dtr["Name"] = "InventoryWDot";
                    // EditValue holds the selected type ID, or null when nothing is selected.
                    dtr["Value1"] = cbInventory.EditValue;
                    dt.Rows.Add(dtr);

                    System.Data.DataRow dtr1 = dt.NewRow();
                    dtr1["Name"] = "SendInnerTransferWDot";
                    dtr1["Value1"] = cbSendInnerTransfer.EditValue;
                    dt.Rows.Add(dtr1);

                    System.Data.DataRow dtr2 = dt.NewRow();
                    dtr2["Name"] = "ShelfTransferWDot";
                    dtr2["Value1"] = cbShelfTransfer.EditValue;
                    dt.Rows.Add(dtr2);

                    System.Data.DataRow dtr3 = dt.NewRow();
                    dtr3["Name"] = "BlindReceiptWDot";
                    dtr3["Value1"] = cbBlindreceipt.EditValue;
                    dt.Rows.Add(dtr3);

                    System.Data.DataRow dtr4 = dt.NewRow();
                    dtr4["Name"] = "BlindReceiptCustomerWDot";
                    dtr4["Value1"] = cbBlindCustomerreceipt.EditValue;
                    dt.Rows.Add(dtr4);

                    System.Data.DataRow dtr5 = dt.NewRow();
                    dtr5["Name"] = "BlindPickingWDot";
                    dtr5["Value1"] = cbBlindPicking.EditValue;
                    dt.Rows.Add(dtr5);

                    System.Data.DataRow dtr6 = dt.NewRow();
                    dtr6["Name"] = "CircularInventoryDot";
                    dtr6["Value1"] = cbCircularInventoryDot.EditValue;
                    dt.Rows.Add(dtr6);

                    System.Data.DataRow dtr7 = dt.NewRow();
                    dtr7["Name"] = "CircularPositiveInventoryDot";
                    dtr7["Value1"] = cbCircularPositiveInventoryDot.EditValue;
                    dt.Rows.Add(dtr7);

                    System.Data.DataRow dtr8 = dt.NewRow();
                    dtr8["Name"] = "CircularNegativeInventoryDot";
                    dtr8["Value1"] = cbCircularNegativeInventoryDot.EditValue;
                    dt.Rows.Add(dtr8);


                    System.Data.DataRow dtr9 = dt.NewRow();
                    dtr9["Name"] = "PendingOrdersAllowedWDots";
                    string val = "";
                    // The selected IDs are joined with a trailing comma, and the last comma is
                    // then removed. For example, items 3 and 7 give "3,7," and then "3,7". No
                    // selection gives "".
                    foreach (Model item in cbPendingOrdersDotTypes.SelectedItems)
                    {
                        val = val + item.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(val))
                        val = val.Remove(val.Length - 1);
                    dtr9["Value1"] = val;
                    dt.Rows.Add(dtr9);

                    System.Data.DataRow dtr10 = dt.NewRow();
                    dtr10["Name"] = "NewItemsNatureSync";
                    string nvalitemnature = "";
                    // Same joining as PendingOrdersAllowedWDots, for the selected item-nature
                    // identifiers.
                    foreach (Model item in cbItemNature.SelectedItems)
                    {
                        nvalitemnature = nvalitemnature + item.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(nvalitemnature))
                        nvalitemnature = nvalitemnature.Remove(nvalitemnature.Length - 1);
                    dtr10["Value1"] = nvalitemnature;
                    dt.Rows.Add(dtr10);

                    System.Data.DataRow dtr12 = dt.NewRow();
                    dtr12["Name"] = "SyncOnlyChangedItemsCode";
                    dtr12["Value1"] = ceSyncOnlyChangedItemsCode.IsChecked;
                    dt.Rows.Add(dtr12);

                    System.Data.DataRow dtr13 = dt.NewRow();
                    dtr13["Name"] = "SyncLotToERP";
                    dtr13["Value1"] = ceSyncLotToERP.IsChecked;
                    dt.Rows.Add(dtr13);

                    System.Data.DataRow dtr14 = dt.NewRow();
                    dtr14["Name"] = "AllowLotEdit";
                    dtr14["Value1"] = ceAllowLotEdit.IsChecked;
                    dt.Rows.Add(dtr14);

                    System.Data.DataRow dtr15 = dt.NewRow();
                    dtr15["Name"] = "PalletModule";
                    dtr15["Value1"] = cbPalletModule.EditValue;
                    dt.Rows.Add(dtr15);

                    System.Data.DataRow dtr16 = dt.NewRow();
                    dtr16["Name"] = "PendingOrdersDaysAgoSearch";
                    // The editor's Text is saved rather than its EditValue.
                    dtr16["Value1"] = teDayesAgoSearch.Text;
                    dt.Rows.Add(dtr16);

                    System.Data.DataRow dtr18 = dt.NewRow();
                    dtr18["Name"] = "WMSCSVSplitChar";
                    dtr18["Value1"] = teWMSCSVSplitChar.Text;
                    dt.Rows.Add(dtr18);

                    // Finds the cached WDOT row for each selected type by comparing IDs as
                    // strings. The result is null when nothing is selected or no cached row
                    // matches.
                    System.Data.DataRow SendInnerTransferrow = cbSendInnerTransfer.EditValue == null ? null : dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbSendInnerTransfer.EditValue.ToString()).FirstOrDefault();
                    System.Data.DataRow ShelfTransferrow = cbShelfTransfer.EditValue == null ? null : dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbShelfTransfer.EditValue.ToString()).FirstOrDefault();
                    System.Data.DataRow BlindPickingrow = cbBlindPicking.EditValue == null ? null : dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbBlindPicking.EditValue.ToString()).FirstOrDefault();
                    System.Data.DataRow BlindReceiptrow = cbBlindreceipt.EditValue == null ? null : dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbBlindreceipt.EditValue.ToString()).FirstOrDefault();
                    System.Data.DataRow BlindReceiptCustomerrow = cbBlindCustomerreceipt.EditValue == null ? null : dsWDot.Tables[0].AsEnumerable().Where(x => x["ID"].ToString() == cbBlindCustomerreceipt.EditValue.ToString()).FirstOrDefault();

                    System.Data.DataRow dtr19 = dt.NewRow();
                    dtr19["Name"] = "SendInnerTransferCheckShelfBalance";
                    // Each derived flag is "False" when no row was found. Otherwise the column
                    // text is parsed and written back as "True" or "False". A value that
                    // bool.Parse rejects, such as an empty cell, throws, and the catch below
                    // reports the error without saving.
                    dtr19["Value1"] = SendInnerTransferrow == null ? "False" : bool.Parse(SendInnerTransferrow["CheckShelfBalance"].ToString()).ToString();
                    dt.Rows.Add(dtr19);

                    System.Data.DataRow dtr20 = dt.NewRow();
                    dtr20["Name"] = "SendInnerTransferIsLotTracking";
                    dtr20["Value1"] = SendInnerTransferrow == null ? "False" : bool.Parse(SendInnerTransferrow["isLotTracking"].ToString()).ToString();
                    dt.Rows.Add(dtr20);

                    System.Data.DataRow dtr21 = dt.NewRow();
                    dtr21["Name"] = "SendInnerTransferIsSNTracking";
                    dtr21["Value1"] = SendInnerTransferrow == null ? "False" : bool.Parse(SendInnerTransferrow["IsSNTracking"].ToString()).ToString();
                    dt.Rows.Add(dtr21);

                    System.Data.DataRow dtr29 = dt.NewRow();
                    dtr29["Name"] = "ShelfTransferCheckShelfBalance";
                    dtr29["Value1"] = ShelfTransferrow == null ? "False" : bool.Parse(ShelfTransferrow["CheckShelfBalance"].ToString()).ToString();
                    dt.Rows.Add(dtr29);


                    System.Data.DataRow dtr22 = dt.NewRow();
                    dtr22["Name"] = "BlindPickingCheckShelfBalance";
                    dtr22["Value1"] = BlindPickingrow == null ? "False" : bool.Parse(BlindPickingrow["CheckShelfBalance"].ToString()).ToString();
                    dt.Rows.Add(dtr22);

                    System.Data.DataRow dtr23 = dt.NewRow();
                    dtr23["Name"] = "BlindPickingIsLotTracking";
                    dtr23["Value1"] = BlindPickingrow == null ? "False" : bool.Parse(BlindPickingrow["isLotTracking"].ToString()).ToString();
                    dt.Rows.Add(dtr23);

                    System.Data.DataRow dtr24 = dt.NewRow();
                    dtr24["Name"] = "BlindPickingIsSNTracking";
                    dtr24["Value1"] = BlindPickingrow == null ? "False" : bool.Parse(BlindPickingrow["isSNTracking"].ToString()).ToString();
                    dt.Rows.Add(dtr24);

                    System.Data.DataRow dtr26 = dt.NewRow();
                    dtr26["Name"] = "BlindReceiptIsLotTracking";
                    dtr26["Value1"] = BlindReceiptrow == null ? "False" : bool.Parse(BlindReceiptrow["isLotTracking"].ToString()).ToString();
                    dt.Rows.Add(dtr26);

                    System.Data.DataRow dtr27 = dt.NewRow();
                    dtr27["Name"] = "BlindReceiptIsSNTracking";
                    dtr27["Value1"] = BlindReceiptrow == null ? "False" : bool.Parse(BlindReceiptrow["isSNTracking"].ToString()).ToString();
                    dt.Rows.Add(dtr27);

                    System.Data.DataRow dtr28 = dt.NewRow();
                    dtr28["Name"] = "BlindReceiptISFORQUALITYCHECK";
                    dtr28["Value1"] = BlindReceiptrow == null ? "False" : bool.Parse(BlindReceiptrow["ISFORQUALITYCHECK"].ToString()).ToString();
                    dt.Rows.Add(dtr28);

                    System.Data.DataRow dtr30 = dt.NewRow();
                    dtr30["Name"] = "BlindReceiptCustomerIsLotTracking";
                    dtr30["Value1"] = BlindReceiptCustomerrow == null ? "False" : bool.Parse(BlindReceiptCustomerrow["isLotTracking"].ToString()).ToString();
                    dt.Rows.Add(dtr30);

                    System.Data.DataRow dtr31 = dt.NewRow();
                    dtr31["Name"] = "BlindReceiptCustomerIsSNTracking";
                    dtr31["Value1"] = BlindReceiptCustomerrow == null ? "False" : bool.Parse(BlindReceiptCustomerrow["isSNTracking"].ToString()).ToString();
                    dt.Rows.Add(dtr31);

                    System.Data.DataRow dtr32 = dt.NewRow();
                    dtr32["Name"] = "BlindReceiptCustomerISFORQUALITYCHECK";
                    dtr32["Value1"] = BlindReceiptCustomerrow == null ? "False" : bool.Parse(BlindReceiptCustomerrow["ISFORQUALITYCHECK"].ToString()).ToString();
                    dt.Rows.Add(dtr32);

                    // The table joins the DataSet only after all rows are added, so all of them go
                    // out in one request.
                    ds.Tables.Add(dt);

                    // A result of 1 means success. Only then is the main window told through
                    // ChangePalletModule, so it can pick up the saved pallet module.
                    int result = await request.SaveMBSettings(ds);
                    if (result == 1)
                    {
                        DXMessageBox.Show($"Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                        parentWindow.ChangePalletModule();

                    }
                    else
                        DXMessageBox.Show($"Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show($"{ex.Message}", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }


        /// <summary>
        /// Opens a modal authentication window and passes it this control. This handler saves
        /// nothing itself. The AllowWMSInvoiceEdit flag is saved separately by the public
        /// SaveAllowWmsInvoiceEdit, not by SaveButton_Click.
        /// </summary>
        private async void SaveWMSInvoiceEditButton_Click(object sender, RoutedEventArgs e)
        {
            AuthenticateWindow authenticateWindow = new AuthenticateWindow(this);
            authenticateWindow.ShowDialog();
        }

        /// <summary>
        /// Saves only the AllowWMSInvoiceEdit flag as a single row. A result of 1 counts as
        /// success.
        /// </summary>
        public async void SaveAllowWmsInvoiceEdit()
        {
            using (new WaitCursor())
            {
                try
                {
                    System.Data.DataSet ds = new System.Data.DataSet();
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");
                    System.Data.DataRow dtr = dt.NewRow();
                    dtr["Name"] = "AllowWMSInvoiceEdit";
                    // IsChecked is a nullable bool. It is stored as text in the string column,
                    // such as "True" or "False".
                    dtr["Value1"] = ceAllowWMSInvoiceEdit.IsChecked;
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);

                    int result = await request.SaveMBSettings(ds);
                    if (result == 1)
                        DXMessageBox.Show($"Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DXMessageBox.Show($"Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show($"{ex.Message}", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Opens the dropdown on the first left click anywhere on a combo wired to this handler. A
        /// sender that is not a ComboBoxEdit is ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var combo = sender as ComboBoxEdit;
            if (combo != null) combo.IsPopupOpen = true;

        }
    }

}
