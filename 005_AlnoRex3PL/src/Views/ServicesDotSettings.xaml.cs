/*
 * Edits seven lists of WDOT entries kept as settings. Set loads the active WDOT rows into one
 * shared AllTypes list and binds seven multi-select DevExpress combo boxes to it. It then
 * preselects each box from the comma-separated ID list stored under its TPL_SERVICE_DOT_* name in
 * MBDevGenSettings. SaveButton_Click reverses this: it joins each box's selected IDs into a comma
 * list, sends all seven Name/Value1 rows in one DataSet through SaveMBSettings, and calls Set
 * again on success. Set runs from the constructor and from the refresh button, rebuilding the
 * collections each time, so any unsaved selection is lost.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using LicenceTalleno;
using AlnoRex3PL.Entities;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRex3PL.Views
{
    /// <summary>
    /// Interaction logic for ServicesDotSettings.xaml
    /// </summary>
    public partial class ServicesDotSettings : UserControl
    {
        /// <summary>
        /// Created anew on every Set call and reused by SaveButton_Click, so a save before the
        /// first Set has run would have no request object.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Result of the WDOT lookup; only its ID and Description columns are copied into AllTypes.
        /// </summary>
        System.Data.DataSet dsWDot;
        /// <summary>
        /// Name/Value1/Notes rows read from MBDevGenSettings; Set looks up each combo box's stored
        /// ID list here by Name.
        /// </summary>
        System.Data.DataSet dsSettings;
        /// <summary>
        /// Read by GrvMethodRows_PreviewKeyDown, which takes the ID of each row to delete from its
        /// first table.
        /// </summary>
        System.Data.DataSet dsCustomVar;
        System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model> _AllTypes;
        System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model> _Days;
        System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model> _Daysoff;

        /// <summary>
        /// These properties raise no change notification, so the combo boxes get AllTypes by having
        /// ItemsSource assigned in code in Set, not through a binding update.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model> AllTypes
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

        public System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model> Days
        {
            get
            {
                return _Days;
            }
            set
            {
                _Days = value;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model> Daysoff
        {
            get
            {
                return _Daysoff;
            }
            set
            {
                _Daysoff = value;
            }
        }

        public ServicesDotSettings()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;

            // Set is async void and is not awaited, so the constructor returns before the lists
            // and selections are loaded.
            Set();
        }

        public async void Set()
        {
            try
            {
                // A new request object and new collections on every call mean a refresh discards
                // the previous lists instead of appending to them.
                request = new RestRequests();

                AllTypes = new System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model>();
                Days = new System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model>();
                Daysoff = new System.Collections.ObjectModel.ObservableCollection<AlnoRexWMS.Entities.Model>();

                // The wait cursor stays up across both awaited server calls and is released when
                // the using block ends, even if an exception leaves it.
                using (new WaitCursor())
                {
                    // Asks only for active WDOT rows and builds Description as CODE and NOTES
                    // joined by " - ", for example CODE "A1" and NOTES "Box" give "A1 - Box".
                    dsWDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description,Type", "WDOT where active=1");
                    foreach (System.Data.DataRow dr in dsWDot.Tables[0].Rows)
                    {
                        // Both values go through ToString, so ID is kept as text and a DBNull
                        // becomes an empty string.
                        AllTypes.Add(new Model() { ID = dr["ID"].ToString(), Description = dr["Description"].ToString() });
                    }

                    // ΦΟΡΤΩΣΕ ΤΙΣ ΡΥΘΜΙΣΕΙΣ ΤΟΥ DEVGEN APP
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                    // All seven boxes share the one AllTypes instance and use ID as their value.
                    // After binding, each EditValue is set from the first settings row with the
                    // matching Name. A missing or empty Value1 gives null, so nothing is selected.
                    // Otherwise Value1 is split on commas, so "3,7" becomes ["3","7"] and selects
                    // the items whose ID is 3 and 7. The item source and ValueMember are set first
                    // so these IDs can be matched to items.
                    cbServiceDotApot.ItemsSource = AllTypes;
                    cbServiceDotApot.DisplayMember = "Description";
                    cbServiceDotApot.ValueMember = "ID";

                    cbServiceDotEis.ItemsSource = AllTypes;
                    cbServiceDotEis.DisplayMember = "Description";
                    cbServiceDotEis.ValueMember = "ID";

                    cbServiceDotEx.ItemsSource = AllTypes;
                    cbServiceDotEx.DisplayMember = "Description";
                    cbServiceDotEx.ValueMember = "ID";

                    cbServiceDotSusk.ItemsSource = AllTypes;
                    cbServiceDotSusk.DisplayMember = "Description";
                    cbServiceDotSusk.ValueMember = "ID";

                    cbServiceDotDian.ItemsSource = AllTypes;
                    cbServiceDotDian.DisplayMember = "Description";
                    cbServiceDotDian.ValueMember = "ID";

                    cbServiceDotMet.ItemsSource = AllTypes;
                    cbServiceDotMet.DisplayMember = "Description";
                    cbServiceDotMet.ValueMember = "ID";

                    cbServiceDotAsf.ItemsSource = AllTypes;
                    cbServiceDotAsf.DisplayMember = "Description";
                    cbServiceDotAsf.ValueMember = "ID";

                    // TPL_SERVICE_DOT_APOT
                    cbServiceDotApot.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_APOT").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                ? null
                : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_APOT").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    //TPL_SERVICE_DOT_EIS
                    cbServiceDotEis.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_EIS").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                    ? null
                    : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_EIS").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    //TPL_SERVICE_DOT_EX
                    cbServiceDotEx.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_EX").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                    ? null
                    : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_EX").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    //TPL_SERVICE_DOT_SUSK
                    cbServiceDotSusk.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_SUSK").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                    ? null
                    : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_SUSK").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    //TPL_SERVICE_DOT_DIAN
                    cbServiceDotDian.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_DIAN").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                    ? null
                    : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_DIAN").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    // TPL_SERVICE_DOT_MET
                    cbServiceDotMet.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_MET").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                    ? null
                    : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_MET").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    //TPL_SERVICE_DOT_ASF
                    cbServiceDotAsf.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_ASF").Select(r => r.Field<string>("Value1")).FirstOrDefault())
                    ? null
                    : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "TPL_SERVICE_DOT_ASF").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text, including the stack trace, separately from the
                // short message shown to the user.
                SetError.NewError("InitializeWMSInvoiceSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads from the server and replaces whatever the user has selected but not saved.
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor wraps the whole save, including the awaited server call and the
            // message boxes.
            using (new WaitCursor())
            {
                try
                {
                    System.Data.DataSet ds = new System.Data.DataSet();
                    System.Data.DataTable dt = new System.Data.DataTable();
                    // Only Name and Value1 are sent; the Notes column read in Set is not part of
                    // the saved rows.
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");

                    //TPL_SERVICE_DOT_APOT
                    System.Data.DataRow dtr0 = dt.NewRow();
                    // Each of the seven blocks below writes one row whose Name matches the key Set
                    // reads for the same combo box.
                    dtr0["Name"] = "TPL_SERVICE_DOT_APOT";
                    string strTPL_SERVICE_DOT_APOT = "";
                    // Each selected item is appended as its ID plus a comma, so selecting IDs 3
                    // and 7 gives "3,7,".
                    foreach (Model s in cbServiceDotApot.SelectedItems)
                    {
                        strTPL_SERVICE_DOT_APOT += s.ID + ",";
                    }
                    // Drops the trailing comma, turning "3,7," into "3,7". With nothing selected
                    // the string stays empty and an empty Value1 is saved, which Set later reads
                    // back as no selection.
                    if (!string.IsNullOrEmpty(strTPL_SERVICE_DOT_APOT)) strTPL_SERVICE_DOT_APOT = strTPL_SERVICE_DOT_APOT.Remove(strTPL_SERVICE_DOT_APOT.Length - 1);
                    dtr0["Value1"] = strTPL_SERVICE_DOT_APOT;
                    dt.Rows.Add(dtr0);

                    //TPL_SERVICE_DOT_EIS
                    System.Data.DataRow dtr1 = dt.NewRow();
                    dtr1["Name"] = "TPL_SERVICE_DOT_EIS";
                    string strTPL_SERVICE_DOT_EIS = "";
                    foreach (Model s in cbServiceDotEis.SelectedItems)
                    {
                        strTPL_SERVICE_DOT_EIS += s.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(strTPL_SERVICE_DOT_EIS)) strTPL_SERVICE_DOT_EIS = strTPL_SERVICE_DOT_EIS.Remove(strTPL_SERVICE_DOT_EIS.Length - 1);
                    dtr1["Value1"] = strTPL_SERVICE_DOT_EIS;
                    dt.Rows.Add(dtr1);

                    //TPL_SERVICE_DOT_EX
                    System.Data.DataRow dtr2 = dt.NewRow();
                    dtr2["Name"] = "TPL_SERVICE_DOT_EX";
                    string strTPL_SERVICE_DOT_EX = "";
                    foreach (Model s in cbServiceDotEx.SelectedItems)
                    {
                        strTPL_SERVICE_DOT_EX += s.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(strTPL_SERVICE_DOT_EX)) strTPL_SERVICE_DOT_EX = strTPL_SERVICE_DOT_EX.Remove(strTPL_SERVICE_DOT_EX.Length - 1);
                    dtr2["Value1"] = strTPL_SERVICE_DOT_EX;
                    dt.Rows.Add(dtr2);

                    //TPL_SERVICE_DOT_SUSK
                    System.Data.DataRow dtr3 = dt.NewRow();
                    dtr3["Name"] = "TPL_SERVICE_DOT_SUSK";
                    string strTPL_SERVICE_DOT_SUSK = "";
                    foreach (Model s in cbServiceDotSusk.SelectedItems)
                    {
                        strTPL_SERVICE_DOT_SUSK += s.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(strTPL_SERVICE_DOT_SUSK)) strTPL_SERVICE_DOT_SUSK = strTPL_SERVICE_DOT_SUSK.Remove(strTPL_SERVICE_DOT_SUSK.Length - 1);
                    dtr3["Value1"] = strTPL_SERVICE_DOT_SUSK;
                    dt.Rows.Add(dtr3);

                    //TPL_SERVICE_DOT_DIAN
                    System.Data.DataRow dtr4 = dt.NewRow();
                    dtr4["Name"] = "TPL_SERVICE_DOT_DIAN";
                    string strTPL_SERVICE_DOT_DIAN = "";
                    foreach (Model s in cbServiceDotDian.SelectedItems)
                    {
                        strTPL_SERVICE_DOT_DIAN += s.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(strTPL_SERVICE_DOT_DIAN)) strTPL_SERVICE_DOT_DIAN = strTPL_SERVICE_DOT_DIAN.Remove(strTPL_SERVICE_DOT_DIAN.Length - 1);
                    dtr4["Value1"] = strTPL_SERVICE_DOT_DIAN;
                    dt.Rows.Add(dtr4);

                    //TPL_SERVICE_DOT_MET
                    System.Data.DataRow dtr5 = dt.NewRow();
                    dtr5["Name"] = "TPL_SERVICE_DOT_MET";
                    string strTPL_SERVICE_DOT_MET = "";
                    foreach (Model s in cbServiceDotMet.SelectedItems)
                    {
                        strTPL_SERVICE_DOT_MET += s.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(strTPL_SERVICE_DOT_MET)) strTPL_SERVICE_DOT_MET = strTPL_SERVICE_DOT_MET.Remove(strTPL_SERVICE_DOT_MET.Length - 1);
                    dtr5["Value1"] = strTPL_SERVICE_DOT_MET;
                    dt.Rows.Add(dtr5);

                    //TPL_SERVICE_DOT_ASF
                    System.Data.DataRow dtr6 = dt.NewRow();
                    dtr6["Name"] = "TPL_SERVICE_DOT_ASF";
                    string strTPL_SERVICE_DOT_ASF = "";
                    foreach (Model s in cbServiceDotAsf.SelectedItems)
                    {
                        strTPL_SERVICE_DOT_ASF += s.ID + ",";
                    }
                    if (!string.IsNullOrEmpty(strTPL_SERVICE_DOT_ASF)) strTPL_SERVICE_DOT_ASF = strTPL_SERVICE_DOT_ASF.Remove(strTPL_SERVICE_DOT_ASF.Length - 1);
                    dtr6["Value1"] = strTPL_SERVICE_DOT_ASF;
                    dt.Rows.Add(dtr6);



                    ds.Tables.Add(dt);

                    // The DataSet carries a single table with seven rows, one per
                    // TPL_SERVICE_DOT_* name.
                    int result = await request.SaveMBSettings(ds);

                    // Only a result of exactly 1 counts as success; any other value shows the
                    // failure message.
                    if (result == 1)
                    {
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Reloads from the server so the boxes show what was stored.
                        Set();
                    }
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Unlike Set, this handler does not log through SetError; the exception goes
                    // only to the console and a message box.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void GrvMethodRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Reads the live keyboard state instead of e.Key, so it acts only while Control is
                // held and Delete is down.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        // The handler expects its sender to be a DevExpress TableView.
                        TableView view = sender as TableView;

                        // Row handles are copied into a list before rows are deleted, so the loop
                        // does not depend on the selection changing underneath it.
                        List<Int32> rowHandles = new List<Int32>(view.Grid.GetSelectedRowHandles());
                        // Deleting from the highest handle down keeps the handles still waiting in
                        // the loop pointing at the same rows.
                        IOrderedEnumerable<int> sortedHandles = rowHandles.OrderByDescending(i => i);
                        if (view.Grid.SelectedItems.Count > 0)
                        {
                            // Batches the deletions into one grid update; EndDataUpdate below
                            // closes the batch.
                            view.Grid.BeginDataUpdate();
                            foreach (int i in sortedHandles)
                            {
                                // Each handle is used directly as an index into the first table of
                                // dsCustomVar, and only rows whose ID is empty are deleted; rows
                                // with an ID stay.
                                if(string.IsNullOrEmpty(dsCustomVar.Tables[0].Rows[i]["ID"].ToString()))
                                {
                                    view.DeleteRow(i);
                                }
                            }
                            // Ends the batch opened by BeginDataUpdate. If a deletion throws, the
                            // catch below is reached without this call.
                            view.Grid.EndDataUpdate();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a sender that is not a TableView, ends up in this message
                // box.
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left click anywhere on a combo box opens its list. The cast leaves null for any
            // other sender, and then nothing happens.
            DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBoxEdit != null)
                comboBoxEdit.IsPopupOpen = true;
        }
    }
}
