/*
 * Loads and saves three merchandising settings in a user control: two dot choices picked from
 * combo boxes and the AkeraiaPosotita check box. Set fills both combos from one shared list of
 * active type-0 Dot rows, then reads the stored Name/Value1 pairs and selects the matching values.
 * The refresh button calls Set again. The save button writes the current selections back as three
 * Name/Value1 rows through the RestRequests instance that Set created.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Functions;
using AlnoRexUser.Entities;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Models;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for MerchandisingSettings.xaml
    /// </summary>
    public partial class MerchandisingSettings : UserControl
    {
        private MainWindow parentWindow;
        private RestRequests request;
        /// <summary>
        /// Hold the last server responses: dot rows for the combo lists, and Name/Value1 rows for
        /// the stored settings.
        /// </summary>
        private DataSet dsDot;
        private DataSet dsSettings;

        /// <summary>
        /// Shared by both combo boxes, so their lists of choices are always the same.
        /// </summary>
        private ObservableCollection<Model> _ItemDots;
        public ObservableCollection<Model> ItemDots
        {
            get { return _ItemDots; }
            set
            {
                _ItemDots = value;          
            }
        }
             

        public MerchandisingSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            // DataContext is set before InitializeComponent so that bindings in the markup resolve
            // against this control from the start.
            DataContext = this;
            InitializeComponent();
            // Set is async void and is not awaited here. Its code up to the first await still runs
            // now, so request is assigned before any save click can use it.
            Set();
        }

        /// <summary>
        /// Each call builds a new RestRequests and a new ItemDots. Any exception is logged and
        /// shown inside the method, because async void gives callers nothing to observe.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                ItemDots = new ObservableCollection<AlnoRexUser.Entities.Model>();
                using (new WaitCursor())
                {                 
                    // The first argument is the column list, which joins CODE and NOTES into a
                    // Description column. The second names the table with its filter.
                    dsDot= await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=0");
                    foreach (DataRow row in dsDot.Tables[0].Rows)
                    {
                        ItemDots.Add(new AlnoRexUser.Entities.Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()                           
                        });
                    }
                    // ItemsSource is assigned in code rather than bound, so each refresh hands the
                    // new collection straight to both combos. ValueMember makes EditValue carry
                    // the ID string.
                    cbMerchandisingDot.ItemsSource = ItemDots;
                    cbMerchandisingDot.DisplayMember = "Description";
                    cbMerchandisingDot.ValueMember = "ID";
                    cbMerchandisingExpireDot.ItemsSource = ItemDots;
                    cbMerchandisingExpireDot.DisplayMember = "Description";
                    cbMerchandisingExpireDot.ValueMember = "ID";


                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");
                    // The first row whose Name matches gives Value1. A missing row or an empty
                    // Value1 leaves the combo with no selection.
                    cbMerchandisingDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "MerchandisingDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "MerchandisingDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbMerchandisingExpireDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "MerchandisingExpireDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "MerchandisingExpireDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // A missing or empty value leaves the box unchecked. Otherwise bool.Parse must
                    // succeed, and text other than True or False throws into the catch below.
                    chbAkeraiaPosotita.IsChecked =(! string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AkeraiaPosotita").Select(r => r.Field<string>("Value1")).FirstOrDefault())) && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AkeraiaPosotita").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeMerchandisingSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }        

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    // Builds one table of three Name/Value1 rows, matching the row names that Set
                    // reads back.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");
                    DataRow dtr = dt.NewRow();
                    dtr["Name"] = "MerchandisingDot";
                    dtr["Value1"] = cbMerchandisingDot.EditValue;
                    dt.Rows.Add(dtr);
                    dtr = dt.NewRow();
                    dtr["Name"] = "MerchandisingExpireDot";
                    dtr["Value1"] = cbMerchandisingExpireDot.EditValue;
                    dt.Rows.Add(dtr);
                    dtr = dt.NewRow();
                    dtr["Name"] = "AkeraiaPosotita";
                    // IsChecked is a nullable bool, so true is saved as "True" and parsed back to
                    // true by Set. An unset state is saved as an empty string, which Set treats as
                    // unchecked.
                    dtr["Value1"] = chbAkeraiaPosotita.IsChecked.ToString();
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);
                    int result = await request.SaveMBSettings(ds);
                    // Only a result of exactly 1 counts as success. Any other value shows the
                    // failure message.
                    if (result == 1)
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Opens the dropdown on a left click anywhere in the editor, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBoxEdit != null)
                comboBoxEdit.IsPopupOpen = true;
        }
    }
}
