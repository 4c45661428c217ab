/*
 * Edits ten named settings, each holding the ID of a document type, loaded from and saved to a
 * remote service. Set fetches the active document types and the stored settings, fills two pick
 * lists, binds them to the combo boxes and preselects each combo from the setting with its name,
 * with the setting's notes as the matching button's tooltip. SaveButton_Click reads the ten combo
 * values back into a Name/Value1 table under the same names and sends it through the same request
 * object. Refresh simply reruns Set, replacing the lists and the request object.
 */
using AlnoRex.Functions;
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Models;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for InvoiceSettings.xaml
    /// </summary>
    public partial class InvoiceSettings : UserControl
    {
        /// <summary>
        /// Created by Set and reused by SaveButton_Click, so saving depends on Set having run
        /// first, which the constructor ensures.
        /// </summary>
        RestRequests request;
        DataSet dsDot;
        DataSet dsSettings;
        /// <summary>
        /// Only the document types whose Type column equals 2; AllTypes holds every active type, so
        /// this is always a subset of it.
        /// </summary>
        ObservableCollection<Model> _ItemTypes;
        ObservableCollection<Model> _AllTypes;

        /// <summary>
        /// Loading starts here; Set is async void, so the constructor returns before the data
        /// arrives and the combos stay empty until the awaits finish.
        /// </summary>
        public InvoiceSettings()
        {
            InitializeComponent();
            Set();
        }

        public ObservableCollection<Model> ItemTypes
        {
            get { return _ItemTypes; }
            set
            {
                _ItemTypes = value;
            }
        }

        public ObservableCollection<Model> AllTypes
        {
            get { return _AllTypes; }
            set
            {
                _AllTypes = value;
            }
        }

        /// <summary>
        /// Each call builds new collections and rebinds every combo to them, so a refresh replaces
        /// the lists rather than adding to the old ones.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                AllTypes = new ObservableCollection<Model>();
                ItemTypes = new ObservableCollection<Model>();

                using (var w = new WaitCursor())
                {
                    // The second argument carries a filter, so only rows with active=1 come back;
                    // Description joins code and notes, for example code A1 with notes Sales gives
                    // "A1 - Sales".
                    dsDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description,Type", "DOT where active=1");

                    // A row whose Type is 2 goes into both lists, and any other Type goes only
                    // into AllTypes.
                    foreach (DataRow dr in dsDot.Tables[0].Rows)
                    {
                        AllTypes.Add(
                            new Model()
                            {
                                ID = dr["ID"].ToString(),
                                Description = dr["Description"].ToString()
                            });

                        // int.Parse throws if Type is empty or not numeric, which aborts the whole
                        // load into the catch below and leaves the later combos unbound.
                        if (int.Parse(dr["Type"].ToString()) == 2)
                            ItemTypes.Add(
                            new Model()
                            {
                                ID = dr["ID"].ToString(),
                                Description = dr["Description"].ToString()
                            });
                    }

                    // Only Name and Value1 are sent back on save; Notes is read here just to fill
                    // the tooltips.
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                    // ValueMember "ID" makes each combo's EditValue the ID string, which is what
                    // Value1 is compared against when preselecting and what is saved.
                    cbInventory.ItemsSource = ItemTypes;
                    cbInventory.DisplayMember = "Description";
                    cbInventory.ValueMember = "ID";

                    cbInnerTransfer.ItemsSource = ItemTypes;
                    cbInnerTransfer.DisplayMember = "Description";
                    cbInnerTransfer.ValueMember = "ID";

                    cbReceiveInnerTransfer.ItemsSource = ItemTypes;
                    cbReceiveInnerTransfer.DisplayMember = "Description";
                    cbReceiveInnerTransfer.ValueMember = "ID";

                    cbPickingInnerTransfer.ItemsSource = ItemTypes;
                    cbPickingInnerTransfer.DisplayMember = "Description";
                    cbPickingInnerTransfer.ValueMember = "ID";

                    cbPicking.ItemsSource = ItemTypes;
                    cbPicking.DisplayMember = "Description";
                    cbPicking.ValueMember = "ID";

                    // The two merchandising combos list every active type, while the other eight
                    // offer only the Type 2 subset.
                    cbMerchandising.ItemsSource = AllTypes;
                    cbMerchandising.DisplayMember = "Description";
                    cbMerchandising.ValueMember = "ID";

                    cbMerchandisingExpire.ItemsSource = AllTypes;
                    cbMerchandisingExpire.DisplayMember = "Description";
                    cbMerchandisingExpire.ValueMember = "ID";

                    cbPositiveReceiptFromSupplierDot.ItemsSource = ItemTypes;
                    cbPositiveReceiptFromSupplierDot.DisplayMember = "Description";
                    cbPositiveReceiptFromSupplierDot.ValueMember = "ID";

                    cbNegativeReceiptFromSupplierDot.ItemsSource = ItemTypes;
                    cbNegativeReceiptFromSupplierDot.DisplayMember = "Description";
                    cbNegativeReceiptFromSupplierDot.ValueMember = "ID";

                    cbReplacementDot.ItemsSource = ItemTypes;
                    cbReplacementDot.DisplayMember = "Description";
                    cbReplacementDot.ValueMember = "ID";

                    // Names are matched exactly and case-sensitively; unknown names are ignored, a
                    // missing name leaves its combo empty, and a repeated name lets the last row
                    // win.
                    foreach (DataRow dr in dsSettings.Tables[0].Rows)
                    {
                        if (dr["Name"].ToString() == "InventoryDot")
                        {
                            btInventory.ToolTip = dr["Notes"].ToString();
                            // A Value1 that matches no ID in the bound list cannot be shown as a
                            // selected item.
                            cbInventory.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "SendInnerTransferDot")
                        {
                            btInnerTransfer.ToolTip = dr["Notes"].ToString();
                            cbInnerTransfer.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "ReceiveInnerTransferDot")
                        {
                            btReceiveInnerTransfer.ToolTip = dr["Notes"].ToString();
                            cbReceiveInnerTransfer.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "SendInnerTransferFromPickingDot")
                        {
                            btPickingInnerTransfer.ToolTip = dr["Notes"].ToString();
                            cbPickingInnerTransfer.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "PickingDot")
                        {
                            btPicking.ToolTip = dr["Notes"].ToString();
                            cbPicking.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "MerchandisingDot")
                        {
                            btMerchandising.ToolTip = dr["Notes"].ToString();
                            cbMerchandising.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "MerchandisingExpireDot")
                        {
                            btMerchandisingExpire.ToolTip = dr["Notes"].ToString();
                            cbMerchandisingExpire.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "PositiveReceiptFromSupplierDot")
                        {
                            btPositiveReceiptFromSupplierDot.ToolTip = dr["Notes"].ToString();
                            cbPositiveReceiptFromSupplierDot.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "NegativeReceiptFromSupplierDot")
                        {
                            btNegativeReceiptFromSupplierDot.ToolTip = dr["Notes"].ToString();
                            cbNegativeReceiptFromSupplierDot.EditValue = dr["Value1"].ToString();
                        }
                        if (dr["Name"].ToString() == "ReplacementDot")
                        {
                            btReplacementDot.ToolTip = dr["Notes"].ToString();
                            cbReplacementDot.EditValue = dr["Value1"].ToString();
                        }


                    }
                }

            }
            catch (Exception ex)
            {
                // The catch sits outside the using block, so the wait cursor is already released
                // when the error box appears.
                SetError.NewError("InitializeInvoiceSettings", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Both the success and the failure boxes appear inside the using block, so the wait cursor
        /// remains in scope while they are shown.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (var w = new WaitCursor())
            {
                try
                {
                    // The table carries only the Name and Value1 columns, and each row's name must
                    // match the one Set looks for so that the value is found again after a reload.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();

                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");
                    
                    // One row per combo, in a fixed order; a combo with no selection contributes
                    // its empty EditValue rather than being skipped.
                    DataRow dtr = dt.NewRow();
                    dtr["Name"] = "InventoryDot";
                    dtr["Value1"] = cbInventory.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SendInnerTransferDot";
                    dtr["Value1"] = cbInnerTransfer.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ReceiveInnerTransferDot";
                    dtr["Value1"] = cbReceiveInnerTransfer.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SendInnerTransferFromPickingDot";
                    dtr["Value1"] = cbPickingInnerTransfer.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PickingDot";
                    dtr["Value1"] = cbPicking.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "MerchandisingDot";
                    dtr["Value1"] = cbMerchandising.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "MerchandisingExpireDot";
                    dtr["Value1"] = cbMerchandisingExpire.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "PositiveReceiptFromSupplierDot";
                    dtr["Value1"] = cbPositiveReceiptFromSupplierDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "NegativeReceiptFromSupplierDot";
                    dtr["Value1"] = cbNegativeReceiptFromSupplierDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "ReplacementDot";
                    dtr["Value1"] = cbReplacementDot.EditValue;
                    dt.Rows.Add(dtr);

                    // All ten settings go out in a single call, so every setting is sent together,
                    // including ones the user did not change.
                    ds.Tables.Add(dt);

                    // The request object comes from the last call to Set.
                    int result = await request.SaveMBSettings(ds);

                    // Only a result of exactly 1 counts as success; any other value shows the
                    // failure box.
                    if (result == 1)
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);

                }
                catch (Exception ex)
                {
                    // Exceptions are written to the console and shown to the user, but unlike the
                    // load path they are not passed to SetError.
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Discards unsaved combo changes, because Set reselects every combo from the stored
        /// values.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// ID is used as the combo value and Description as the shown text, matching the member
        /// names set on every combo.
        /// </summary>
        public class Model
        {
            public string ID { get; set; }
            public string Description { get; set; }

        }
    }
}
