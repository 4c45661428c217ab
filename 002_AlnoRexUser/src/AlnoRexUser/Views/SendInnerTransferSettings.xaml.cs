/*
 * Lets the user pick the dot used for sending inner transfers and toggle the QuantityB option,
 * then stores both as settings. Set builds a shared RestRequests client, fills the combo box from
 * active dots of type 2 and restores both controls from the MBDevGenSettings rows. The save
 * handler reuses that client and sends the two values back as Name/Value1 rows. Set runs from the
 * constructor and from the refresh button.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for SendInnerTransferSettings.xaml
    /// </summary>
    public partial class SendInnerTransferSettings : UserControl
    {
        private MainWindow parentWindow = null;
        private RestRequests request;
        private DataSet dsDot;
        private DataSet dsSettings;
        private System.Collections.ObjectModel.ObservableCollection<Entities.Model> _ItemDots;

        public System.Collections.ObjectModel.ObservableCollection<Entities.Model> ItemDots
        {
            get { return _ItemDots; }
            set { _ItemDots = value; }
        }

        public SendInnerTransferSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            // The data context is set before InitializeComponent so that the XAML bindings resolve
            // against this control.
            this.DataContext = this;
            InitializeComponent();
            Set();

        }

        /// <summary>
        /// Set is async void and is not awaited by its callers, so the control is shown before the
        /// data arrives. All of its errors are caught, logged and shown here instead of being
        /// thrown to the caller.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The client is assigned before the first await, so it exists by the time the
                // constructor returns and the save handler can use it.
                request = new RestRequests();
                // A new collection is created on each call, so a refresh replaces the list instead
                // of appending duplicate dots.
                ItemDots = new System.Collections.ObjectModel.ObservableCollection<Entities.Model>();

                using (new WaitCursor())
                {
                    dsDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=2");
                    foreach (DataRow row in dsDot.Tables[0].Rows)
                    {
                        ItemDots.Add(new Entities.Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    cbSendInnerTransferDot.ItemsSource = ItemDots;
                    cbSendInnerTransferDot.DisplayMember = "Description";
                    cbSendInnerTransferDot.ValueMember = "ID";

                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");
                    // A SendInnerTransferDot value that is missing or empty becomes null, which
                    // leaves the combo box with no selection.
                    cbSendInnerTransferDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SendInnerTransferDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SendInnerTransferDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // The box is checked only when QuantityB exists and parses as true. Any other
                    // non-empty text makes Boolean.Parse throw, and the catch block reports that
                    // error.
                    chbQuantityB.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "QuantityB").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "QuantityB").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSendInnerTransferSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        async void SaveButton_Click(object sender, RoutedEventArgs e)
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
                        var dtr = dt.NewRow();
                        dtr["Name"] = "SendInnerTransferDot"; dtr["Value1"] = cbSendInnerTransferDot.EditValue;
                        dt.Rows.Add(dtr);
                    }
                    {
                        var dtr = dt.NewRow();
                        // A nullable IsChecked gives "True" or "False" here, which Set can parse
                        // back. A null state gives an empty string, which Set reads back as
                        // unchecked.
                        dtr["Name"] = "QuantityB"; dtr["Value1"] = chbQuantityB.IsChecked.ToString();
                        dt.Rows.Add(dtr);
                    }

                    ds.Tables.Add(dt);

                    var result = await request.SaveMBSettings(ds);

                    // Only a result of 1 counts as success. Any other value shows the failure
                    // message.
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
        /// The dropdown opens on any left click anywhere on the editor, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var b = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (b != null)
                b.IsPopupOpen = true;
        }
    }



}
