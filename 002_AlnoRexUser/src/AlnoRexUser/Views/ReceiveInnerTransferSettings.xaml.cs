/*
 * Loads and saves the inner-transfer receipt settings. Set fetches active type 2 Dot rows into one
 * collection that feeds both a single-select and a multi-select editor. It then preselects both
 * editors from the MBDevGenSettings name/value rows. SaveButton_Click writes both editors back as
 * Name/Value1 rows through the RestRequests instance Set created. Refresh reruns Set to reload
 * everything.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Models;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;


namespace AlnoRexUser.Views
{
    public partial class ReceiveInnerTransferSettings : UserControl
    {
        #region Objects

        private MainWindow parentWindow;
        /// <summary>
        /// Assigned at the start of Set, before its first await, and replaced on every refresh.
        /// </summary>
        private RestRequests request;
        private DataSet dsDot, dsSettings;

        private ObservableCollection<Model> _ItemDots;

        #endregion

        #region EventHandler

        /// <summary>
        /// A plain property with no change notification, so the editors get this collection by
        /// direct ItemsSource assignment in Set.
        /// </summary>
        public ObservableCollection<Model> ItemDots { get { return _ItemDots; } set { _ItemDots = value; } }

        #endregion

        #region Constructors

        public ReceiveInnerTransferSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            DataContext = this;

            InitializeComponent();
            // Async void call: the constructor returns before the data arrives, and Set reports
            // its own failures.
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

                using (new WaitCursor())
                {
                    // Rows must carry ID and Description columns. ID is kept as text so it
                    // compares with the stored setting strings.
                    dsDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=2");

                    foreach (DataRow row in dsDot.Tables[0].Rows)
                    {
                        ItemDots.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    cbReceiveInnerTransferDot.ItemsSource = ItemDots;
                    cbReceiveInnerTransferDot.DisplayMember = "Description";
                    cbReceiveInnerTransferDot.ValueMember = "ID";

                    // Both editors share the same ItemDots instance as their source.
                    cbAllowedReceiveInnerTransferDots.ItemsSource = ItemDots;
                    cbAllowedReceiveInnerTransferDots.DisplayMember = "Description";
                    cbAllowedReceiveInnerTransferDots.ValueMember = "ID";

                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");

                    // A missing or empty ReceiveInnerTransferDot row gives null, which clears the
                    // editor. Otherwise the stored ID string selects the matching item.
                    cbReceiveInnerTransferDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ReceiveInnerTransferDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : (dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ReceiveInnerTransferDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    // The comma list is split into an ID array for the multi-select editor, e.g.
                    // "2,5" becomes {"2","5"}.
                    cbAllowedReceiveInnerTransferDots.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowedReceiveInnerTransferDots").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : (dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowedReceiveInnerTransferDots").Select(r => r.Field<string>("Value1")).FirstOrDefault()).Split(','); 
                }
            }
            catch (Exception e)
            {
                // Logged under its own context name, then shown to the user.
                SetError.NewError("InitializeReceiveInnerTransferSettings", e?.ToString(), e.Message);
                DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        #endregion

        #region Events

        /// <summary>
        /// Shows a fixed note: the receipt is recorded on the inner-transfer dispatch document,
        /// noting who received it and whether it matches the dispatch.
        /// </summary>
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            var msg = "Αποθηκεύεται στο παραστατικό αποστολής ενδοδιακίνησης" +
                      Environment.NewLine + "1)Ποιος παρέλαβε την ενδοδιακίνηση" +
                      Environment.NewLine + "2)Αν συμφωνεί η παραλαβή με την αποστολή ή όχι";
            DXMessageBox.Show(msg, "Πληροφορίες", MessageBoxButton.OK, MessageBoxImage.Asterisk);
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
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");

                    DataRow dtr = dt.NewRow();
                    dtr["Name"] = "ReceiveInnerTransferDot";
                    // The single-select EditValue, the chosen ID string, is written as is.
                    dtr["Value1"] = cbReceiveInnerTransferDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "AllowedReceiveInnerTransferDots";
                    string value = "";

                    foreach (Model item in cbAllowedReceiveInnerTransferDots.SelectedItems)
                    {
                        // Each selected Model adds its ID and a comma.
                        value += item.ID + ",";
                    }

                    // Trims the final comma, so IDs 2 and 5 save as "2,5". An empty selection
                    // saves "", which reloads as a cleared editor.
                    if (!string.IsNullOrEmpty(value)) value = value.Remove(value.Length - 1);
                    dtr["Value1"] = value;
                    dt.Rows.Add(dtr);

                    ds.Tables.Add(dt);

                    var result = await request.SaveMBSettings(ds);

                    // Only a return of 1 is treated as success.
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

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opens the drop-down on any left press. Non-ComboBoxEdit senders are ignored.
            var ComboBoxEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (ComboBoxEdit != null)
                ComboBoxEdit.IsPopupOpen = true;
        }
    }
}
