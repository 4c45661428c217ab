/*
 * Loads and saves a flat set of named order settings, kept as Name/Value1 rows, through a WPF view
 * built on DevExpress editors. Set fetches the warehouse, STO column, document type and category
 * lists and the stored settings through RestRequests. It fills the combo lists, then maps each
 * setting name onto a check box, text box or combo. SaveButton_Click reads the same controls back
 * into a new one-table DataSet of Name/Value1 rows and passes it to SaveMBSettings, so a setting
 * survives a round trip only if its key is spelled the same in both methods. RefreshButton_Click
 * reruns Set, which rebuilds every list and overwrites unsaved edits.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for OrderSettings.xaml
    /// </summary>
    public partial class OrderSettings
    {
        #region Panel
        /// <summary>
        /// Window handed in by the constructor; it is stored here and not read anywhere in this
        /// class.
        /// </summary>
        private MainWindow parentWindow;
        #endregion

        #region Const Var
        /// <summary>
        /// Created anew on every Set call and reused by SaveButton_Click, so saving before Set has
        /// reached this line would hit a null request.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// Results of the most recent Set run; each is replaced when Set runs again, and dsSettings
        /// is the source of every stored value shown in the controls.
        /// </summary>
        DataSet dsWar;
        DataSet dsDots;
        DataSet dsSto;
        DataSet dsSettings;
        DataSet dsSca;
        #endregion

        #region Models
        /// <summary>
        /// The list properties below raise no change notification, so replacing a collection in Set
        /// is not announced to bindings; Set therefore assigns each ItemsSource directly after
        /// filling the list.
        /// </summary>
        private ObservableCollection<Model> _ItemCategories;
        public ObservableCollection<Model> ItemCategories
        {
            get { return _ItemCategories; }
            set { _ItemCategories = value; }
        }
        private ObservableCollection<Model> _Dots;
        public ObservableCollection<Model> Dots
        {
            get { return _Dots; }
            set { _Dots = value; }
        }
        private ObservableCollection<Model> _SalesUsers;
        public ObservableCollection<Model> SalesUsers
        {
            get { return _SalesUsers; }
            set { _SalesUsers = value; }
        }
        private ObservableCollection<Model> _Companies;
        public ObservableCollection<Model> Companies
        {
            get { return _Companies; }
            set { _Companies = value; }
        }
        /// <summary>
        /// Column names of the STO table as read from INFORMATION_SCHEMA; the chosen name is saved
        /// verbatim as the ItemPagingField value.
        /// </summary>
        private List<String> _StoColumns;
        public List<String> StoColumns
        {
            get { return _StoColumns; }
            set { _StoColumns = value; }
        }
        private ObservableCollection<Model> _Warehouses;
        public ObservableCollection<Model> Warehouses
        {
            get { return _Warehouses; }
            set { _Warehouses = value; }
        }
        #endregion

        #region Initializers
        /// <summary>
        /// DataContext is set to the view itself before InitializeComponent, so bindings made while
        /// the markup loads already resolve against this instance.
        /// </summary>
        public OrderSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            InitializeComponent();
            // Set is async void, so the constructor returns before any data has arrived; the
            // controls stay empty until the awaited requests finish.
            Set();
        }

        /// <summary>
        /// Each await releases the UI thread, so a Refresh click during loading starts a second run
        /// that replaces the collections and request under the first. Any exception, including a
        /// failed request or a malformed boolean, ends the load at that point. Controls not yet
        /// filled keep their previous values, and the error is logged and shown.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                // New collections on every call, so a Refresh never appends duplicates to lists
                // from an earlier load.
                Companies = new ObservableCollection<Model>();
                SalesUsers = new ObservableCollection<Model>();
                Warehouses = new ObservableCollection<Model>();
                Dots = new ObservableCollection<Model>();
                ItemCategories = new ObservableCollection<Model>();
                StoColumns = new List<string>();

                // The WaitCursor is disposed on leaving this block, including when an exception
                // jumps to the catch, so it is gone before the error box appears.
                using (new WaitCursor())
                {
                    // Called with a column list and a source expression; grouping on both
                    // warehouse columns yields one row per warehouse number and name pair, ordered
                    // by number.
                    dsWar = await request.FillMobileCombobox("WAREHOUSENUMBER as ID, WAREHOUSE as Description", "mbwarehousebalance group by WAREHOUSENUMBER,WAREHOUSE order by WAREHOUSENUMBER");
                    // The extra row only has to match the aliased column names ID and Description
                    // that the query above returns.
                    DataRow dr = dsWar.Tables[0].NewRow();
                    dr["ID"] = "9999";
                    dr["Description"] = "ΚΑΜΙΑ ΑΠΟΘΗΚΗ";
                    // InsertAt(…, 0) places this entry first, ahead of all real warehouses. Both
                    // warehouse combos share the same Warehouses list, so the entry with ID "9999"
                    // is selectable in each.
                    dsWar.Tables[0].Rows.InsertAt(dr, 0);
                    foreach (DataRow item in dsWar.Tables[0].Rows)
                    {
                        Warehouses.Add(new Model() { ID = item["ID"].ToString(), Description = item["Description"].ToString() });
                    }

                    // Every stored setting is a Name/Value1 pair; the lookups below take the first
                    // row whose Name matches, so with duplicate names only the first is used.
                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");
                    // Only the COLUMN_NAME field is read; the order of the names follows whatever
                    // order the query returns.
                    dsSto = await request.FillMobileCombobox("COLUMN_NAME", "INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = N'STO'");
                    foreach (DataRow item in dsSto.Tables[0].Rows)
                    {
                        StoColumns.Add(item["COLUMN_NAME"].ToString());
                    }

                    // The lists are assigned before the stored values are applied further down, so
                    // each stored ID is set against a populated list.
                    this.cbMainWarehouse.ItemsSource = Warehouses;
                    this.cbMainWarehouse.DisplayMember = "Description";
                    this.cbMainWarehouse.ValueMember = "ID";
                    this.cbSecondWarehouse.ItemsSource = Warehouses;
                    this.cbSecondWarehouse.DisplayMember = "Description";
                    this.cbSecondWarehouse.ValueMember = "ID";
                    this.cbItemPagingField.ItemsSource = StoColumns;

                    // Same pattern for every check box: the value is looked up, and Boolean.Parse
                    // runs only if it is neither null nor empty, because && short-circuits. A
                    // missing or empty value leaves the box unchecked. "True" or "false" in any
                    // letter case, with surrounding whitespace, parses normally. A value such as
                    // "1" or "yes" throws FormatException, which aborts the rest of Set.
                    chbAkeraiaEkptwsi.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "AkeraiaEkptwsi").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "AkeraiaEkptwsi").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    // Each line queries the table twice for the same key, once for the emptiness
                    // test and once for Parse; both queries return the same row, so the result
                    // equals a single lookup.
                    chbAkeraiaPosotita.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "AkeraiaPosotita").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "AkeraiaPosotita").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbBlockPurchases.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "BlockPurchases").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "BlockPurchases").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbBlockSales.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "BlockSales").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "BlockSales").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbDiscountAEditable.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DiscountAEditable").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DiscountAEditable").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbDocDate0.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DocDate0").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DocDate0").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbDocDeliveryDate.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DocDeliveryDate").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DocDeliveryDate").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbDocDeliveryOrPickUp.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DocDeliveryOrPickUp").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DocDeliveryOrPickUp").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbExpandedFirstLevel.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ExpandedFirstLevel").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ExpandedFirstLevel").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbFamilyMember.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "FamilyMember").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "FamilyMember").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbHasDeliveryCompanySite.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "HasDeliveryCompanySite").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "HasDeliveryCompanySite").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbMassItemQuantity.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "MassItemQuantity").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "MassItemQuantity").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbMassItemDiscount.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "MassItemDiscount").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "MassItemDiscount").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbPriceEditable.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "PriceEditable").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "PriceEditable").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbQuantityB.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "QuantityB").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "QuantityB").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbQuantitySpecial.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "QuantitySpecial").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "QuantitySpecial").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbSearchOnlyItemsWithPages.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SearchOnlyItemsWithPages").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SearchOnlyItemsWithPages").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbShowcaseClerk.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowcaseClerk").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowcaseClerk").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbSaveItemNotes.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SaveItemNotes").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SaveItemNotes").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbShowDiscountA.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowDiscountA").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowDiscountA").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbShowItemPage.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowItemPage").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowItemPage").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbShowItemSalesRemark.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowItemSalesRemark").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowItemSalesRemark").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbShowShippingMethodFragment.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowShippingMethodFragment").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowShippingMethodFragment").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbHideSoftInputInItems.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "HideSoftInputInItems").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "HideSoftInputInItems").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbNotifyItemExistsInOrder.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "NotifyItemExistsInOrder").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "NotifyItemExistsInOrder").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbDeliveryDateRequired.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DeliveryDateRequired").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DeliveryDateRequired").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbTradePolicyEnabled.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "TradePolicyEnabled").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "TradePolicyEnabled").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbCalcSurCharges.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "CalcSurCharges").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "CalcSurCharges").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    chbShowImagesInOrders.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowImagesInOrders").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "ShowImagesInOrders").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    // Saving writes IsChecked.ToString(): true gives "True" and false gives
                    // "False", both of which parse here. A null IsChecked gives "", which reloads
                    // as unchecked.
                    chbSaveItemsCustomer.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SaveItemsCustomer").Select(r => r.Field<String>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SaveItemsCustomer").Select(r => r.Field<String>("Value1")).FirstOrDefault());
                    
                    // Empty or missing text values become null, which clears the editor instead of
                    // showing an empty string.
                    this.cbItemPagingField.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ItemPagingField").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ItemPagingField").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // The stored warehouse ID is a string and is matched against the string ID
                    // values held in Warehouses, for example "9999" selects the inserted first
                    // entry.
                    this.cbMainWarehouse.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "MainWarehouse").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "MainWarehouse").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    this.cbSecondWarehouse.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SecondWarehouse").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SecondWarehouse").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    // PriceDigits is shown and saved as raw text; nothing in this class checks
                    // that it holds a number.
                    this.tePriceDigits.Text = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "PriceDigits").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "PriceDigits").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    this.teDocDate0Title.Text = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DocDate0Title").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "DocDate0Title").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    this.teOrderDetailsPatterns.Text = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "OrderDetailsPatterns").Select(r => r.Field<string>("Value1")).FirstOrDefault())? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "OrderDetailsPatterns").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                    // The description column is built inside the query as code, " - ", notes. If
                    // the query returns NULL there, the DBNull value's ToString gives an empty
                    // Description.
                    dsDots = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=0");
                    foreach (DataRow item in dsDots.Tables[0].Rows)
                    {
                        Dots.Add(new Model() { ID = item["ID"].ToString(), Description = item["Description"].ToString() });
                    }
                    this.cbOrderTypeInvoices.ItemsSource = Dots;
                    this.cbOrderTypeInvoices.DisplayMember = "Description";
                    this.cbOrderTypeInvoices.ValueMember = "ID";
                    // OrderTypeInvoices is stored as comma-separated IDs and is split into a
                    // string array for the multi-select combo, for example "3,7" becomes
                    // ["3","7"]. The ?. leaves EditValue null when nothing is stored.
                    cbOrderTypeInvoices.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "OrderTypeInvoices").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "OrderTypeInvoices").Select(r => r.Field<string>("Value1")).FirstOrDefault())?.Split(',');

                    // Categories are ordered by name in the query, so the combo shows them
                    // alphabetically.
                    dsSca = await request.FillMobileCombobox("ID, Name + ' - ' + Notes as Description", "sca order by name");
                    foreach (DataRow item in dsSca.Tables[0].Rows)
                    {
                        ItemCategories.Add(new Model() { ID = item["ID"].ToString(), Description = item["Description"].ToString() });
                    }
                    this.cbCategoryID.ItemsSource = ItemCategories;
                    this.cbCategoryID.DisplayMember = "Description";
                    this.cbCategoryID.ValueMember = "ID";
                    // The selected category ID is stored under the key SyncOnlyItemsWithSCAID,
                    // which is a different name from the control's.
                    this.cbCategoryID.EditValue = (string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<String>("Name") == "SyncOnlyItemsWithSCAID").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SyncOnlyItemsWithSCAID").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                }
            }
            catch (Exception ex)
            {

                // The tag names the failing step for the log; the full exception text and the
                // short message are passed separately, and only the message is shown to the user.
                SetError.NewError("InitializeOrderSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        #endregion

        /// <summary>
        /// Reloads everything from the server, discarding any unsaved changes in the controls.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Every control is written out as a Name/Value1 row, whether or not it was changed, so the
        /// saved set always holds the full key list. Row order differs from the load order, which
        /// is harmless because Set looks each key up by name. Unlike Set, failures here are only
        /// written to the console and shown, not passed to SetError.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    // Both columns are added without a type, so each is a string column, matching
                    // the string reads in Set.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");

                    // The same row variable is reused for each setting; each new row is added to
                    // the table before the variable is reassigned.
                    DataRow dtr = dt.NewRow();
                    dtr["Name"] = "AkeraiaEkptwsi";
                    dtr["Value1"] = chbAkeraiaEkptwsi.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "AkeraiaPosotita";
                    dtr["Value1"] = chbAkeraiaPosotita.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "BlockPurchases";
                    dtr["Value1"] = chbBlockPurchases.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "BlockSales";
                    dtr["Value1"] = chbBlockSales.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DiscountAEditable";
                    dtr["Value1"] = chbDiscountAEditable.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DocDate0";
                    dtr["Value1"] = chbDocDate0.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DocDate0Title";
                    // Text editors are saved as typed, and an empty text reloads as null through
                    // the emptiness test in Set.
                    dtr["Value1"] = teDocDate0Title.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "OrderDetailsPatterns";
                    dtr["Value1"] = teOrderDetailsPatterns.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PriceDigits";
                    dtr["Value1"] = tePriceDigits.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DocDeliveryDate";
                    dtr["Value1"] = chbDocDeliveryDate.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DocDeliveryOrPickUp";
                    dtr["Value1"] = chbDocDeliveryOrPickUp.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ExpandedFirstLevel";
                    dtr["Value1"] = chbExpandedFirstLevel.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "FamilyMember";
                    dtr["Value1"] = chbFamilyMember.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "HasDeliveryCompanySite";
                    dtr["Value1"] = chbHasDeliveryCompanySite.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ItemPagingField";
                    // Combo values go in as their EditValue: the selected column name, or the
                    // selected warehouse or category ID string.
                    dtr["Value1"] = cbItemPagingField.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "MainWarehouse";
                    dtr["Value1"] = cbMainWarehouse.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SyncOnlyItemsWithSCAID";
                    dtr["Value1"] = cbCategoryID.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SecondWarehouse";
                    dtr["Value1"] = cbSecondWarehouse.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "MassItemQuantity";
                    dtr["Value1"] = chbMassItemQuantity.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "MassItemDiscount";
                    dtr["Value1"] = chbMassItemDiscount.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PriceEditable";
                    dtr["Value1"] = chbPriceEditable.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "QuantityB";
                    dtr["Value1"] = chbQuantityB.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "QuantitySpecial";
                    dtr["Value1"] = chbQuantitySpecial.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SearchOnlyItemsWithPages";
                    dtr["Value1"] = chbSearchOnlyItemsWithPages.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowDiscountA";
                    dtr["Value1"] = chbShowDiscountA.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowcaseClerk";
                    dtr["Value1"] = chbShowcaseClerk.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SaveItemNotes";
                    dtr["Value1"] = chbSaveItemNotes.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "OrderTypeInvoices";
                    // The IDs are joined with a trailing comma that is removed below, for example
                    // selected IDs 3 and 7 give "3,7," and then "3,7". This is the same format
                    // that Set splits on load. No selection saves "".
                    string value = "";
                    foreach (Model i in cbOrderTypeInvoices.SelectedItems)
                    {
                        value += i.ID + ",";
                    }
                    // The guard keeps Remove from being called with -1 on an empty string, which
                    // would throw.
                    if (!String.IsNullOrEmpty(value))
                        value = value.Remove(value.Length - 1);
                    dtr["Value1"] = value;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowItemPage";
                    dtr["Value1"] = chbShowItemPage.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowItemSalesRemark";
                    dtr["Value1"] = chbShowItemSalesRemark.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowShippingMethodFragment";
                    dtr["Value1"] = chbShowShippingMethodFragment.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "HideSoftInputInItems";
                    dtr["Value1"] = chbHideSoftInputInItems.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "NotifyItemExistsInOrder";
                    dtr["Value1"] = chbNotifyItemExistsInOrder.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DeliveryDateRequired";
                    dtr["Value1"] = chbDeliveryDateRequired.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "TradePolicyEnabled";
                    dtr["Value1"] = chbTradePolicyEnabled.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "CalcSurCharges";
                    dtr["Value1"] = chbCalcSurCharges.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowImagesInOrders";
                    dtr["Value1"] = chbShowImagesInOrders.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SaveItemsCustomer";
                    dtr["Value1"] = chbSaveItemsCustomer.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    // The table is sent inside a DataSet because SaveMBSettings takes a DataSet.
                    ds.Tables.Add(dt);

                    // Only a result of exactly 1 counts as success; any other return value shows
                    // the failure message.
                    var result = await request.SaveMBSettings(ds);
                    if (result == 1)
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // The WaitCursor block encloses this catch, so the cursor is still active
                    // while the error box is open.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Opens the drop-down on a left click anywhere in a DevExpress ComboBoxEdit, not only on
        /// its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var cb = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            // Any sender that is not a ComboBoxEdit is ignored.
            if (cb != null)
                cb.IsPopupOpen = true;
        }
    }
}
