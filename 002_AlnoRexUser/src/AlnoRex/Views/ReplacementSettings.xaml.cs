/*
 * Lets the user choose two mobile-device settings, a replacement Dot and a replacement warehouse
 * (War), from lists loaded from the server, and saves them back. Set loads active Dot rows of type
 * 2 and active War rows into Model collections and binds them to the two combo boxes. It then
 * reads the MBDevGenSettings name/value rows to preselect the stored IDs. SaveButton_Click packs
 * both selections into a Name/Value1 table, under the same names Set reads, and sends it through
 * the RestRequests instance that Set created.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexUser;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for ReplacementSettings.xaml
    /// </summary>
    public partial class ReplacementSettings : UserControl
    {
        private MainWindow parentWindow;
        private RestRequests request;

        /// <summary>
        /// Backing lists for the two combo boxes. The setters raise no change notification, so Set
        /// assigns ItemsSource directly after filling them.
        /// </summary>
        public ObservableCollection<Model> ItemDots
        {
            get { return _ItemDots; }
            set
            {
                _ItemDots = value;
            }
        }
        public ObservableCollection<Model> Wars
        {
            get { return _Wars; }
            set
            {
                _Wars = value;
            }
        }

        private DataSet dsDot, dsWar, dsSettings;
        ObservableCollection<Model> _ItemDots, _Wars;

        /// <summary>
        /// DataContext is set before InitializeComponent so the XAML bindings resolve against this
        /// control's own properties. Set is async void, so the constructor returns before the lists
        /// are loaded.
        /// </summary>
        public ReplacementSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            InitializeComponent();
            Set();


        }

        /// <summary>
        /// Each run replaces the request object and both collections instead of clearing them, so
        /// pressing Refresh never duplicates entries. A failure in any load or lookup is logged
        /// through SetError and shown in a message box, and the controls keep whatever was assigned
        /// before the failure.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                ItemDots = new ObservableCollection<Model>();
                Wars = new ObservableCollection<Model>();



                // The wait cursor spans all three awaits and is restored when the block exits,
                // including when an exception is thrown.
                using (new WaitCursor())
                {
                    // The first argument holds the column expressions and the second the source
                    // with its filter. The concatenated code and notes must come back under the
                    // name Description, because the loop reads the ID and Description columns by
                    // name.
                    dsDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description", "Dot where active=1 and type=2");
                    foreach (DataRow row in dsDot.Tables[0].Rows)
                    {
                        ItemDots.Add(new Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    dsWar = await request.FillMobileCombobox("ID, CODE +' - '+ Notes as Description", "War where active=1 order by code");
                    foreach (DataRow row in dsWar.Tables[0].Rows)
                    {
                        Wars.Add(new Model
                        {
                            ID = row["ID"].ToString(),
                            Description = row["Description"].ToString()
                        });
                    }

                    cbReplacementDot.ItemsSource = ItemDots;
                    cbReplacementDot.DisplayMember = "Description";
                    cbReplacementDot.ValueMember = "ID";

                    cbWarehouseReplacement.ItemsSource = Wars;
                    cbWarehouseReplacement.DisplayMember = "Description";
                    cbWarehouseReplacement.ValueMember = "ID";

                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");
                    // Finds the first row whose Name is ReplacementDot and uses its Value1 as the
                    // selected ID. A missing row or an empty value gives null, which leaves
                    // nothing selected. For example, a row (ReplacementDot, 7) sets EditValue to
                    // "7", which matches the Model whose string ID is "7".
                    cbReplacementDot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                                                .Where(r => r.Field<string>("Name") == "ReplacementDot")
                                                .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null :
                                                dsSettings.Tables[0].AsEnumerable()
                                                .Where(r => r.Field<string>("Name") == "ReplacementDot")
                                                .Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    // Same lookup for the WarehouseReplacement row, matched against the War IDs.
                    cbWarehouseReplacement.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                                               .Where(r => r.Field<string>("Name") == "WarehouseReplacement")
                                               .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null :
                                               dsSettings.Tables[0].AsEnumerable()
                                               .Where(r => r.Field<string>("Name") == "WarehouseReplacement")
                                               .Select(r => r.Field<string>("Value1")).FirstOrDefault();


                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeReplacementSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Builds a two-row Name/Value1 table from the current selections, using the names Set
        /// searches for. Only a result of 1 from SaveMBSettings counts as success; any other number
        /// shows the failure box.
        /// </summary>
        private async void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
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
                    dtr["Name"] = "ReplacementDot";
                    dtr["Value1"] = cbReplacementDot.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WarehouseReplacement";
                    dtr["Value1"] = cbWarehouseReplacement.EditValue;
                    dt.Rows.Add(dtr);

                    ds.Tables.Add(dt);

                    int result = await request.SaveMBSettings(ds);

                    if (result == 1)
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Opens the drop-down on any left press on the editor, not only on its arrow button.
        /// Senders that are not a ComboBoxEdit are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            if (editor != null) editor.IsPopupOpen = true;
        }
    }
}
