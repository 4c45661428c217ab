/*
 * Loads the supplier-receipt settings screen and saves them back. Set fills two option lists from
 * active Dot rows: type 4 rows go to a multi-select editor, and type 2 rows are shared by the
 * positive and negative single-select editors. It then preselects each editor from the
 * MBDevGenSettings name/value rows. SaveButton_Click packs all three editors into one Name/Value1
 * table and sends it through the RestRequests instance that Set created. Refresh reruns Set, which
 * replaces the request, both collections and the editor sources.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlnoRexWMS.Models;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;


namespace AlnoRexUser.Views
{
    public partial class ReceiveFromSupplierSettings : UserControl
    {
        #region Objects

        private MainWindow parentWindow;
        /// <summary>
        /// Assigned at the start of Set, before its first await, so it is already set when the
        /// constructor returns. Each Set run replaces it.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// dsDot is reused for the second fetch once the first result has been copied out.
        /// dsSettings holds the last name/value rows loaded.
        /// </summary>
        private DataSet dsDot, dsSettings;

        private ObservableCollection<Model> _PurDots;
        /// <summary>
        /// The positive and negative editors both point at this same collection instance.
        /// </summary>
        private ObservableCollection<Model> _ItemDots;

        #endregion

        #region EventHandler

        public ObservableCollection<Model> PurDots { get { return _PurDots; } set { _PurDots = value; } }
        public ObservableCollection<Model> ItemDots { get { return _ItemDots; } set { _ItemDots = value; } }

        #endregion

        #region Constructors

        public ReceiveFromSupplierSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            // Set before InitializeComponent so XAML bindings resolve against this control's own
            // properties.
            DataContext = this;

            InitializeComponent();
            // Set is async void, so the constructor returns at its first await and loading
            // finishes later on the UI thread. Its errors are handled inside Set.
            Set();
        }
        #endregion

        #region Methods

        public async void Set()     // ARXIKOPOIHSH DEDOMENON
        {
            try
            {
                request = new RestRequests();
                ItemDots = new ObservableCollection<Model>();
                PurDots = new ObservableCollection<Model>();

                using (new WaitCursor())
                {
                    // Each returned row must expose ID and Description columns. ID is stored as
                    // text, so editor values are strings comparable with the stored setting text.
                    dsDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=2");

                    foreach (DataRow row in dsDot.Tables[0].Rows)
                    {
                        ItemDots.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    dsDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=4");

                    foreach (DataRow row in dsDot.Tables[0].Rows)
                    {
                        PurDots.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    // Sources are assigned only after both lists are filled. ValueMember "ID"
                    // makes EditValue carry the ID strings.
                    cbReceiveFromSupplierDots.ItemsSource = PurDots;
                    cbReceiveFromSupplierDots.DisplayMember = "Description";
                    cbReceiveFromSupplierDots.ValueMember = "ID";

                    cbReceiveFromSupplierPositiveDot.ItemsSource = ItemDots;
                    cbReceiveFromSupplierPositiveDot.DisplayMember = "Description";
                    cbReceiveFromSupplierPositiveDot.ValueMember = "ID";

                    cbReceiveFromSupplierNegativeDot.ItemsSource = ItemDots;
                    cbReceiveFromSupplierNegativeDot.DisplayMember = "Description";
                    cbReceiveFromSupplierNegativeDot.ValueMember = "ID";

                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");

                    // The multi-select value is a comma list: stored "3,7" becomes EditValue
                    // {"3","7"}. FirstOrDefault takes the first row with that Name, or null if
                    // there is none. Null or empty clears the editor.
                    cbReceiveFromSupplierDots.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SupplierReceiptDots").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : (dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SupplierReceiptDots").Select(r => r.Field<string>("Value1")).FirstOrDefault()).Split(',');
                    // Single-select settings are applied as the raw ID string.
                    cbReceiveFromSupplierPositiveDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PositiveReceiptFromSupplierDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "PositiveReceiptFromSupplierDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    cbReceiveFromSupplierNegativeDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "NegativeReceiptFromSupplierDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "NegativeReceiptFromSupplierDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                // Logs the full exception text under a context name, then shows the message, so
                // nothing propagates to the constructor or Refresh.
                SetError.NewError("InitializeReceiveFromSupplierSettings", e?.ToString(), e.Message);
                DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        

        #endregion

        #region Events

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// The row names match those Set reads, so a saved screen reloads the same selections.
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

                    DataRow dtr = dt.NewRow();
                    dtr["Name"] = "PositiveReceiptFromSupplierDot";
                    dtr["Value1"] = cbReceiveFromSupplierPositiveDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "NegativeReceiptFromSupplierDot";
                    dtr["Value1"] = cbReceiveFromSupplierNegativeDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "SupplierReceiptDots";
                    string value = "";

                    // Reads SelectedItems rather than EditValue. The cast to Model relies on the
                    // editor's source being PurDots.
                    foreach (Model item in cbReceiveFromSupplierDots.SelectedItems)
                    {
                        value += item.ID + ",";
                    }

                    // Drops the trailing comma: selecting IDs 3 and 7 builds "3,7," and stores
                    // "3,7". No selection stores an empty string, which Set reads back as a
                    // cleared editor.
                    if (!string.IsNullOrEmpty(value)) value = value.Remove(value.Length - 1);
                    dtr["Value1"] = value;
                    dt.Rows.Add(dtr);

                    ds.Tables.Add(dt);

                    var result = await request.SaveMBSettings(ds);

                    // Only a return of 1 counts as success; any other value shows the failure
                    // message.
                    if (result == 1)
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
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


        #endregion

        /// <summary>
        /// Opens the drop-down on any left press on a ComboBoxEdit. Other senders are skipped by
        /// the as-cast.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var ComboBoxEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (ComboBoxEdit != null)
                ComboBoxEdit.IsPopupOpen = true;
        }
    }
}
