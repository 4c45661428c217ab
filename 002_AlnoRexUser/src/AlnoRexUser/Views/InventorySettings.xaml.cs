/*
 * Edits two general mobile-device settings: the inventory document type and the QuantityB flag.
 * Set loads the active type-2 entries from Dot into the combo. It then reads the MBDevGenSettings
 * name/value rows and selects the stored InventoryDot and ticks QuantityB. Save writes both
 * settings back as two Name/Value1 rows. Refresh simply runs Set again.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for InventorySettings.xaml
    /// </summary>
    public partial class InventorySettings
    {
        private MainWindow parentWindow;
        /// <summary>
        /// Created in Set. SaveButton_Click uses it, so Set must have run first, which the
        /// constructor ensures.
        /// </summary>
        RestRequests request;
        DataSet dsDot;
        DataSet dsSettings;
        private ObservableCollection<Model> _ItemDots;
        public ObservableCollection<Model> ItemDots
        {
            get { return _ItemDots; }
            set { _ItemDots = value; }
        }
        public InventorySettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            DataContext = this;
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Rebuilds ItemDots as a new collection on each call, so repeated refreshes do not
        /// duplicate entries.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                ItemDots = new ObservableCollection<Model> { };

                using (new WaitCursor())
                {
                    // Only active Dot rows of type 2 are loaded, with a description built on the
                    // server as "CODE - NOTES".
                    dsDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=2");

                    foreach (DataRow row in dsDot.Tables[0].Rows)
                    {
                        ItemDots.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                    }

                    cbInventoryDot.ItemsSource = ItemDots;
                    cbInventoryDot.DisplayMember = "Description";
                    cbInventoryDot.ValueMember = "ID";

                    // Settings come back as rows of Name and Value1, and each setting is looked up
                    // by its Name.
                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");

                    // When the InventoryDot row is missing or its value is empty, EditValue
                    // becomes null and nothing is selected. Otherwise the stored text selects the
                    // item with that ID.
                    cbInventoryDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                                .Where(r => r.Field<string>("Name") == "InventoryDot")
                                .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable()
                                .Where(r => r.Field<string>("Name") == "InventoryDot")
                                .Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // The box is ticked only when QuantityB exists and parses as true. The &&
                    // stops bool.Parse from running on a missing or empty value.
                    chbQuantityB.IsChecked = (!string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                                .Where(r => r.Field<string>("Name") == "QuantityB")
                                .Select(r => r.Field<string>("Value1")).FirstOrDefault()) &&
                                bool.Parse(dsSettings.Tables[0].AsEnumerable()
                                .Where(r => r.Field<string>("Name") == "QuantityB")
                                .Select(r => r.Field<string>("Value1")).FirstOrDefault()));
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInventorySettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Always sends both settings as two rows of the same Name/Value1 shape that Set reads.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {

                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");
                    {
                        DataRow dtr;
                        dtr = dt.NewRow();
                        dtr["Name"] = "InventoryDot";
                        dtr["Value1"] = cbInventoryDot.EditValue;
                        dt.Rows.Add(dtr);
                    }
                    {
                        DataRow dtr;
                        dtr = dt.NewRow();
                        dtr["Name"] = "QuantityB";
                        // IsChecked is a nullable bool, so its text is "True" or "False" when set.
                        // Set parses that text back.
                        dtr["Value1"] = chbQuantityB.IsChecked.ToString();
                        dt.Rows.Add(dtr);
                    }
                    ds.Tables.Add(dt);

                    // Only a result of 1 is reported as success. The form is not reloaded
                    // afterwards.
                    int result = await request.SaveMBSettings(ds);
                    if (result == 1)
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Opens the combo's dropdown on a click anywhere in the editor, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit comboBox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBox != null) comboBox.IsPopupOpen = true;
        }
    }

}
