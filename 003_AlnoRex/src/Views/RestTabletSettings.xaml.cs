/*
 * Loads a set of named tablet settings through RestRequests into this control's check boxes, text
 * editors and lookup combos, then writes the control values back as a two-column Name/Value1 table
 * when the user saves. Set runs from the constructor and again from the refresh button. It awaits
 * three queries in turn: warehouses with a leading placeholder row, the settings rows, and the
 * column names of table STO. Only then does it bind the combos and walk the settings rows.
 * SaveButton_Click reads the same 40 names back from the controls, so any setting added on one
 * side needs a matching entry on the other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using DevExpress.Xpf.Core;
using AlnoRex.Functions;
using AlnoRexWMS.Models;

namespace AlnoRex.Views
{
    public partial class RestTabletSettings : System.Windows.Controls.UserControl
    {
        #region Variables

        /// <summary>
        /// Created anew on each Set call and also used by SaveButton_Click, so Save relies on Set
        /// having assigned it first (the constructor does).
        /// </summary>
        private RestRequests request;

        /// <summary>
        /// Warehouse rows as returned by the query, plus the placeholder row Set inserts at index
        /// 0; the Warehouses list is copied from it.
        /// </summary>
        private DataSet dsWar;
        /// <summary>
        /// Holds one row per column of table STO, read only to fill StoColumns.
        /// </summary>
        private DataSet dsSto;
        /// <summary>
        /// Settings rows with Name, Value1 and Notes; Set matches each row to a control by its
        /// Name.
        /// </summary>
        private DataSet dsSettings;

        /// <summary>
        /// Plain column names of STO, used as the items of cbItemPagingField, so that combo's
        /// EditValue is a column name string.
        /// </summary>
        public List<string> StoColumns { get; set; }
        /// <summary>
        /// Filled with five fixed strings in Set each time it runs.
        /// </summary>
        public List<string> ImageMethods { get; set; }

        /// <summary>
        /// One collection instance is shared as ItemsSource by both warehouse combos, so both
        /// always offer the same entries in the same order.
        /// </summary>
        public ObservableCollection<Model> Warehouses { get; set; }

        #endregion

        #region Initialize

        /// <summary>
        /// Set is async void and is not awaited, so the constructor returns as soon as the first
        /// query is awaited; the controls are filled later, when the queries finish.
        /// </summary>
        public RestTabletSettings()
        {
            // Required initialization variables
            InitializeComponent();

            // Initialize form
            this.Set();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the form in three awaited steps, binds the combos, and only then applies the
        /// stored settings, so combo EditValues are set after their item lists exist. Each call
        /// rebuilds the request object and the lists and assigns them as new ItemsSource, replacing
        /// what an earlier call bound. Any exception, including a bool.Parse failure on a bad
        /// Value1, ends the whole method at that point and leaves later settings unapplied.
        /// </summary>
        public async void Set()
        {
            try
            {
                // A fresh request object is made per load; SaveButton_Click later uses whichever
                // instance the last Set call created.
                this.request = new RestRequests();

                this.Warehouses = new ObservableCollection<Model>();

                this.StoColumns = new List<string>();

                // The using block spans all three awaits and the settings loop, so the WaitCursor
                // instance is disposed only after the form is fully populated or an exception
                // leaves the block.
                using (new WaitCursor())
                {
                    this.ImageMethods = new List<string>();

                    this.ImageMethods.Add("Code");
                    this.ImageMethods.Add("String0");
                    this.ImageMethods.Add("String1");
                    this.ImageMethods.Add("String0-String1");
                    this.ImageMethods.Add("String1-String0");

                    // The two strings are SQL fragments: a select list that aliases the columns to
                    // ID and Description, and a source with GROUP BY and ORDER BY. The aliases
                    // must stay in step with the row["ID"] and row["Description"] reads below.
                    this.dsWar = await this.request.FillMobileCombobox("WAREHOUSENUMBER as ID, WAREHOUSE as Description", "mbwarehousebalance group by WAREHOUSENUMBER,WAREHOUSE order by WAREHOUSENUMBER");
                    {
                        // A row with ID "9999" is inserted at position 0, ahead of the ordered
                        // warehouses, so it is the first entry in both warehouse combos.
                        var row = dsWar.Tables[0].NewRow();
                        row["ID"] = "9999";
                        row["Description"] = "ΚΑΜΙΑ ΑΠΟΘΗΚΗ";
                        dsWar.Tables[0].Rows.InsertAt(row, 0);
                    }

                    // Every value is turned into a string, so a numeric warehouse number such as
                    // 12 becomes "12"; this matches the string Value1 later given to EditValue.
                    foreach (DataRow row in this.dsWar.Tables[0].Rows)
                    {
                        this.Warehouses.Add(new Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    // Read before the STO columns but applied only after all combos are bound
                    // further down.
                    this.dsSettings = await this.request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                    // Returns one row per column of the table named STO, for example a table with
                    // CODE and DESCR gives the two items "CODE" and "DESCR".
                    this.dsSto = await this.request.FillMobileCombobox("COLUMN_NAME", "INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = N'STO'");
                    foreach (DataRow row in this.dsSto.Tables[0].Rows)
                    {
                        this.StoColumns.Add(row["COLUMN_NAME"].ToString());
                    }

                    // ValueMember "ID" means EditValue is compared against Model.ID strings, so a
                    // stored MainWarehouse Value1 of "9999" selects the placeholder row.
                    cbMainWarehouse.ItemsSource = this.Warehouses;
                    cbMainWarehouse.DisplayMember = "Description";
                    cbMainWarehouse.ValueMember = "ID";

                    cbSecondWarehouse.ItemsSource = this.Warehouses;
                    cbSecondWarehouse.DisplayMember = "Description";
                    cbSecondWarehouse.ValueMember = "ID";

                    // Bound directly to the string list, so no DisplayMember or ValueMember is
                    // needed; the item text is the value.
                    cbItemPagingField.ItemsSource = this.StoColumns;

                    // Rows are matched by exact, case-sensitive Name. Names with no branch are
                    // ignored, and if a Name appears twice the later row's values overwrite the
                    // earlier ones.
                    foreach (DataRow row in this.dsSettings.Tables[0].Rows)
                    {
                        // Most branches follow one pattern: Notes becomes the button's tooltip,
                        // and Value1 becomes the checked state. An empty or DBNull Value1
                        // (DBNull.ToString gives "") is read as false. Otherwise bool.Parse
                        // accepts "True" or "false" in any letter case with surrounding spaces,
                        // and throws on any other text, such as "1" or "yes".
                        if (row["Name"].ToString() == "AkeraiaEkptwsi")
                        {
                            btAkeraiaEkptwsi.ToolTip = row["Notes"].ToString();
                            cbAkeraiaEkptwsi.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "AkeraiaPosotita")
                        {
                            btAkeraiaPosotita.ToolTip = row["Notes"].ToString();
                            cbAkeraiaPosotita.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "BlockPurchases")
                        {
                            btBlockPurchases.ToolTip = row["Notes"].ToString();
                            cbBlockPurchases.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "BlockSales")
                        {
                            btBlockSales.ToolTip = row["Notes"].ToString();
                            cbBlockSales.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "CusEditable")
                        {
                            btCusEditable.ToolTip = row["Notes"].ToString();
                            cbCusEditable.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "DiscountAEditable")
                        {
                            btDiscountAEditable.ToolTip = row["Notes"].ToString();
                            cbDiscountAEditable.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "DocDate0")
                        {
                            btDocDate0.ToolTip = row["Notes"].ToString();
                            cbDocDate0.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "DocDate0Title")
                        {
                            btDocDate0Title.ToolTip = row["Notes"].ToString();
                            // Text settings take Value1 as it stands, and an empty or DBNull value
                            // leaves the editor blank.
                            teDocDate0Title.Text = string.IsNullOrEmpty(row["Value1"].ToString()) ? "" : row["Value1"].ToString();
                        }
                        else if (row["Name"].ToString() == "DocDeliveryDate")
                        {
                            btDocDeliveryDate.ToolTip = row["Notes"].ToString();
                            cbDocDeliveryDate.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "DocDeliveryOrPickUp")
                        {
                            btDocDeliveryOrPickUp.ToolTip = row["Notes"].ToString();
                            cbDocDeliveryOrPickUp.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "ExpandedFirstLevel")
                        {
                            btExpandedFirstLevel.ToolTip = row["Notes"].ToString();
                            cbExpandedFirstLevel.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "FragmentVoucher")
                        {
                            btFragmentVoucher.ToolTip = row["Notes"].ToString();
                            // This branch and a few later ones drive controls prefixed chb rather
                            // than cb; the save handler reads the same chb controls back.
                            chbFragmentVoucher.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "FamilyMember")
                        {
                            btFamilyMember.ToolTip = row["Notes"].ToString();
                            cbFamilyMember.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "HasDeliveryCompanySite")
                        {
                            btHasDeliveryCompanySite.ToolTip = row["Notes"].ToString();
                            cbHasDeliveryCompanySite.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "MassItemQuantity")
                        {
                            btMassItemQuantity.ToolTip = row["Notes"].ToString();
                            cbMassItemQuantity.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "OnlySlmCus")
                        {
                            btOnlySlmCus.ToolTip = row["Notes"].ToString();
                            cbOnlySlmCus.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "PriceDigits")
                        {
                            btPriceDigits.ToolTip = row["Notes"].ToString();
                            // PriceDigits is kept as free text, so the value is not checked as a
                            // number here or when it is saved.
                            tePriceDigits.Text = string.IsNullOrEmpty(row["Value1"].ToString()) ? "" : row["Value1"].ToString();
                        }
                        else if (row["Name"].ToString() == "PriceEditable")
                        {
                            btPriceEditable.ToolTip = row["Notes"].ToString();
                            cbPriceEditable.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "QuantityB")
                        {
                            btQuantityB.ToolTip = row["Notes"].ToString();
                            cbQuantityB.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "QuantitySpecial")
                        {
                            btQuantitySpecial.ToolTip = row["Notes"].ToString();
                            cbQuantitySpecial.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "SearchCusProf")
                        {
                            btSearchCusProf.ToolTip = row["Notes"].ToString();
                            cbSearchCusProf.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "SearchOnlyItemsWithPages")
                        {
                            btSearchOnlyItemsWithPages.ToolTip = row["Notes"].ToString();
                            cbSearchOnlyItemsWithPages.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "ShowcaseClerk")
                        {
                            btShowcaseClerk.ToolTip = row["Notes"].ToString();
                            cbShowcaseClerk.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "SaveItemNotes")
                        {
                            btSaveItemNotes.ToolTip = row["Notes"].ToString();
                            cbSaveItemNotes.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "ShowDiscountA")
                        {
                            btShowDiscountA.ToolTip = row["Notes"].ToString();
                            cbShowDiscountA.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "ShowCourierServices")
                        {
                            btShowCourierServices.ToolTip = row["Notes"].ToString();
                            cbShowCourierServices.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "SupplierItems")
                        {
                            btSupplierItems.ToolTip = row["Notes"].ToString();
                            cbSupplierItems.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "SyncSCAItemsOnly")
                        {
                            btSyncSCAItemsOnly.ToolTip = row["Notes"].ToString();
                            cbSyncSCAItemsOnly.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "ImagePath")
                        {
                            btImagePath.ToolTip = row["Notes"].ToString();
                            teImagePath.Text = string.IsNullOrEmpty(row["Value1"].ToString()) ? "" : row["Value1"].ToString();
                        }
                        else if (row["Name"].ToString() == "RefPackaging")
                        {
                            // The setting name RefPackaging feeds the controls named
                            // IsRefPackaging, so the control names and the stored names do not
                            // line up one to one.
                            btIsRefPackaging.ToolTip = row["Notes"].ToString();
                            chbIsRefPackaging.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "RefOtherType")
                        {
                            // The RefOtherType row drives the check box and tooltip named
                            // RefDocType, while the RefDocType row below sets only the text box.
                            btRefDocType.ToolTip = row["Notes"].ToString();
                            chbRefDocType.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "RefDocType")
                        {
                            // No tooltip is set from this row's Notes; btRefDocType gets its
                            // tooltip only from the RefOtherType row.
                            tbxRefDocType.Text = string.IsNullOrEmpty(row["Value1"].ToString()) ? "" : row["Value1"].ToString();
                        }
                        else if (row["Name"].ToString() == "STCIncluded")
                        {
                            btIsSCTIncluded.ToolTip = row["Notes"].ToString();
                            // The stored names use STC while the controls use SCT; the pairing in
                            // these two branches is what ties them together, and Save uses the
                            // same pairing.
                            chbIsSCTIncluded.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "STCColumn")
                        {
                            btSCTColumnAppears.ToolTip = row["Notes"].ToString();
                            chbSCTColumnAppears.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "MainWarehouse")
                        {
                            btMainWarehouse.ToolTip = row["Notes"].ToString();
                            // The string is assigned without checking it against the items; a
                            // value such as "12" selects the warehouse whose ID is "12" only if
                            // that entry is in Warehouses.
                            cbMainWarehouse.EditValue = row["Value1"].ToString();
                        }
                        else if (row["Name"].ToString() == "SecondWarehouse")
                        {
                            btSecondWarehouse.ToolTip = row["Notes"].ToString();
                            cbSecondWarehouse.EditValue = row["Value1"].ToString();
                        }
                        else if (row["Name"].ToString() == "ItemPagingField")
                        {
                            btItemPagingField.ToolTip = row["Notes"].ToString();
                            // Selects the STO column whose name equals Value1; a name that is not
                            // among the columns has no matching item.
                            cbItemPagingField.EditValue = row["Value1"].ToString();
                        }
                        else if (row["Name"].ToString() == "SearchImageMethod")
                        {
                            btSearchImageMethod.ToolTip = row["Notes"].ToString();
                            // cbSearchImageMethod is given no ItemsSource in this method, so only
                            // this assigned string decides its value here.
                            cbSearchImageMethod.EditValue = row["Value1"].ToString();
                        }
                        else if (row["Name"].ToString() == "ShowItemPage")
                        {
                            btShowItemPage.ToolTip = row["Notes"].ToString();
                            cbShowItemPage.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                        else if (row["Name"].ToString() == "ShowItemSalesRemark")
                        {
                            btShowItemSalesRemark.ToolTip = row["Notes"].ToString();
                            cbShowItemSalesRemark.IsChecked = bool.Parse(string.IsNullOrEmpty(row["Value1"].ToString()) ? "false" : row["Value1"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to SetError under the key
                // "InitializeRestTabletSettings" and only the message is shown to the user. Any
                // controls already filled before the failure keep their values.
                SetError.NewError("InitializeRestTabletSettings", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Reloads everything from the server, discarding unsaved edits on the form.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            this.Set();
        }

        /// <summary>
        /// If the dialog is cancelled, the image path text stays as it was.
        /// </summary>
        private void OpenFolderBrowserButton_Click(object sender, RoutedEventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                DialogResult result = dialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // A trailing backslash is added to the chosen folder, so choosing D:\Pics
                    // writes "D:\Pics\" into the editor and, on save, into the ImagePath setting.
                    teImagePath.Text = dialog.SelectedPath + @"\";
                }
            }
        }

        /// <summary>
        /// Collects every control value into a Name/Value1 table and sends it in one call to
        /// SaveMBSettings. Notes are not sent, so tooltips come only from the server. Rows are
        /// added in their own order, not the load order, which does not matter because Set matches
        /// by Name.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    // The table is built without a name or typed columns, so both Name and Value1
                    // are string columns by default, and values are stored as strings.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();

                    // The column names must match the ones Set reads, because a saved value is
                    // read back by Set under Name and Value1.
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");

                    DataRow dtr;

                    dtr = dt.NewRow();
                    dtr["Name"] = "AkeraiaEkptwsi";
                    // IsChecked is a nullable bool, so ToString gives "True" or "False", which
                    // bool.Parse reads back unchanged in Set. An undetermined (null) state gives
                    // "", which Set reads back as false.
                    dtr["Value1"] = cbAkeraiaEkptwsi.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "AkeraiaPosotita";
                    dtr["Value1"] = cbAkeraiaPosotita.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "BlockPurchases";
                    dtr["Value1"] = cbBlockPurchases.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "BlockSales";
                    dtr["Value1"] = cbBlockSales.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "CusEditable";
                    dtr["Value1"] = cbCusEditable.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DiscountAEditable";
                    dtr["Value1"] = cbDiscountAEditable.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DocDate0";
                    dtr["Value1"] = cbDocDate0.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DocDate0Title";
                    // Text editor values are saved verbatim, including an empty string, which Set
                    // then shows as a blank editor.
                    dtr["Value1"] = teDocDate0Title.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DocDeliveryDate";
                    dtr["Value1"] = cbDocDeliveryDate.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "DocDeliveryOrPickUp";
                    dtr["Value1"] = cbDocDeliveryOrPickUp.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ExpandedFirstLevel";
                    dtr["Value1"] = cbExpandedFirstLevel.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "FragmentVoucher";
                    dtr["Value1"] = chbFragmentVoucher.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "FamilyMember";
                    dtr["Value1"] = cbFamilyMember.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "HasDeliveryCompanySite";
                    dtr["Value1"] = cbHasDeliveryCompanySite.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ItemPagingField";
                    // EditValue is stored as the selected item's value object, a column name
                    // string here, and not through ToString like the check boxes.
                    dtr["Value1"] = cbItemPagingField.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "MainWarehouse";
                    // Stores the selected warehouse's ID, so picking the placeholder row saves
                    // "9999".
                    dtr["Value1"] = cbMainWarehouse.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SecondWarehouse";
                    dtr["Value1"] = cbSecondWarehouse.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "MassItemQuantity";
                    dtr["Value1"] = cbMassItemQuantity.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "OnlySlmCus";
                    dtr["Value1"] = cbOnlySlmCus.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PriceDigits";
                    dtr["Value1"] = tePriceDigits.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PriceEditable";
                    dtr["Value1"] = cbPriceEditable.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "QuantityB";
                    dtr["Value1"] = cbQuantityB.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "QuantitySpecial";
                    dtr["Value1"] = cbQuantitySpecial.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "RefDocType";
                    dtr["Value1"] = this.tbxRefDocType.Text;
                    // This row and the next two reuse the name pairing from Set: RefOtherType is
                    // read from chbRefDocType and RefPackaging from chbIsRefPackaging.
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "RefOtherType";
                    dtr["Value1"] = this.chbRefDocType.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "RefPackaging";
                    dtr["Value1"] = this.chbIsRefPackaging.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SearchCusProf";
                    dtr["Value1"] = cbSearchCusProf.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SearchOnlyItemsWithPages";
                    dtr["Value1"] = cbSearchOnlyItemsWithPages.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowcaseClerk";
                    dtr["Value1"] = cbShowcaseClerk.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SaveItemNotes";
                    dtr["Value1"] = cbSaveItemNotes.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowDiscountA";
                    dtr["Value1"] = cbShowDiscountA.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowCourierServices";
                    dtr["Value1"] = cbShowCourierServices.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "STCColumn";
                    // STCColumn and STCIncluded are read from the SCT-named check boxes, mirroring
                    // the pairing Set uses when loading.
                    dtr["Value1"] = this.chbSCTColumnAppears.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "STCIncluded";
                    dtr["Value1"] = this.chbIsSCTIncluded.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SupplierItems";
                    dtr["Value1"] = cbSupplierItems.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SyncSCAItemsOnly";
                    dtr["Value1"] = cbSyncSCAItemsOnly.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ImagePath";
                    // Saved as typed or as set by the folder dialog, trailing backslash included.
                    dtr["Value1"] = teImagePath.Text;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SearchImageMethod";
                    dtr["Value1"] = cbSearchImageMethod.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowItemPage";
                    dtr["Value1"] = cbShowItemPage.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ShowItemSalesRemark";
                    dtr["Value1"] = cbShowItemSalesRemark.IsChecked.ToString();
                    dt.Rows.Add(dtr);

                    // The table must be added to the DataSet because SaveMBSettings takes the
                    // whole set.
                    ds.Tables.Add(dt);

                    // Only a result of exactly 1 counts as success; any other value, such as 0,
                    // shows the failure message and the form keeps its edited values.
                    int result = await this.request.SaveMBSettings(ds);
                    if (result == 1)
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
                catch (Exception ex)
                {
                    // Save errors go only to the console and a message box, not to SetError as
                    // load errors do, and nothing is reloaded after a failed save.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
        }

        #endregion

        /// <summary>
        /// Item type for both warehouse combos. ID is the ValueMember that settings are stored
        /// under and Description is the text shown.
        /// </summary>
        public class Model
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }
    }
}
