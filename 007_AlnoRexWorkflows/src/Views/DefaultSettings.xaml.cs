/*
 * Lets the user choose, for each of thirteen workflow settings, one active WDOT record, and then
 * saves those choices. The constructor calls Set. Set loads the active WDOT rows through
 * RestRequests into AllTypes, the single collection that every combo box uses as its list. It then
 * reads the MBDevGenSettings rows and preselects each box from the row whose Name matches that
 * box's key. Refresh runs Set again, and Save sends one Name/Value1 row per box through
 * SaveMBSettings, using the request object that Set created.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Mime;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWorkflows.Views
{
    /// <summary>
    /// Interaction logic for Default Settings UserControl
    /// </summary>
    public partial class DefaultSettings : UserControl
    {
        /// <summary>
        /// Backing field for AllTypes; each Set call replaces it with a new collection.
        /// </summary>
        private ObservableCollection<Model> _AllTypes;

        /// <summary>
        /// The setter raises no change notification, so Set assigns the collection to each combo
        /// box's ItemsSource itself.
        /// </summary>
        public ObservableCollection<Model> AllTypes
        {
            get { return this._AllTypes; }
            set { this._AllTypes = value; }
        }

        /// <summary>
        /// Set creates this before its first await, so it already exists by the time a save button
        /// click can run.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Active WDOT rows; only the ID and Description columns of the first table are read.
        /// </summary>
        DataSet dsWDot;
        /// <summary>
        /// General settings rows; each box's stored ID is looked up by Name in the first table.
        /// </summary>
        DataSet dsSettings;

        public DefaultSettings()
        {
            this.InitializeComponent();

            // Makes the control its own binding source, so XAML bindings can resolve properties
            // such as AllTypes.
            this.DataContext = this;

            // Set is async void, so the constructor returns before the data arrives; the boxes
            // fill in when the awaits complete, and Set catches its own errors.
            Set();
        }

        /// <summary>
        /// Treats a stored empty Value1 the same as a missing setting: for example, "" becomes
        /// null, which leaves the box with no selection.
        /// </summary>
        private static string EmptyToNull(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Loads both datasets, fills every combo box with the same list, then applies the stored
        /// selections; any failure is logged and shown, and the boxes may be left partly filled.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();

                // A fresh collection on each call keeps a refresh from adding the WDOT entries a
                // second time.
                AllTypes = new ObservableCollection<Model>();

                // The wait cursor stays up across both server calls and is released when the block
                // exits, including on an exception.
                using (new WaitCursor())
                {
                    // Requests active WDOT rows, with Description built from CODE and NOTES joined
                    // by " - ".
                    dsWDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description,Type,CheckShelfBalance,isLotTracking,isSNTracking,ISFORQUALITYCHECK","WDOT where active=1");

                    // If the query returns no rows, every box gets an empty list and no stored
                    // selection can match.
                    foreach (DataRow dr in dsWDot.Tables[0].Rows)
                    {
                        // ToString turns a DBNull cell into an empty string, so a row with a
                        // missing value still produces a Model.
                        AllTypes.Add(new Model() { ID = dr["ID"].ToString(), Description = dr["Description"].ToString() });
                    }

                    // The whole settings table is fetched once; each box then picks its own row
                    // from it by Name below.
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                    // ValueMember "ID" makes EditValue hold the WDOT ID string, which is exactly
                    // what Save writes to Value1.
                    cbParagwgi.ItemsSource = AllTypes;
                    cbParagwgi.DisplayMember = "Description";
                    cbParagwgi.ValueMember = "ID";

                    cbAnalwsi.ItemsSource = AllTypes;
                    cbAnalwsi.DisplayMember = "Description";
                    cbAnalwsi.ValueMember = "ID";

                    cbFinal.ItemsSource = AllTypes;
                    cbFinal.DisplayMember = "Description";
                    cbFinal.ValueMember = "ID";

                    cbPleonasmatiko.ItemsSource = AllTypes;
                    cbPleonasmatiko.DisplayMember = "Description";
                    cbPleonasmatiko.ValueMember = "ID";

                    cbElleimatiko.ItemsSource = AllTypes;
                    cbElleimatiko.DisplayMember = "Description";
                    cbElleimatiko.ValueMember = "ID";

                    cbEntoliMetakinisis.ItemsSource = AllTypes;
                    cbEntoliMetakinisis.DisplayMember = "Description";
                    cbEntoliMetakinisis.ValueMember = "ID";

                    cbKatastrofi.ItemsSource = AllTypes;
                    cbKatastrofi.DisplayMember = "Description";
                    cbKatastrofi.ValueMember = "ID";

                    cbAposinthesi.ItemsSource = AllTypes;
                    cbAposinthesi.DisplayMember = "Description";
                    cbAposinthesi.ValueMember = "ID";

                    cbParagwgiDialogi.ItemsSource = AllTypes;
                    cbParagwgiDialogi.DisplayMember = "Description";
                    cbParagwgiDialogi.ValueMember = "ID";

                    cbAnalwsiDialogi.ItemsSource = AllTypes;
                    cbAnalwsiDialogi.DisplayMember = "Description";
                    cbAnalwsiDialogi.ValueMember = "ID";

                    cbReceiptsAposinthesi.ItemsSource = AllTypes;
                    cbReceiptsAposinthesi.DisplayMember = "Description";
                    cbReceiptsAposinthesi.ValueMember = "ID";

                    cbReceiptsParagwgi.ItemsSource = AllTypes;
                    cbReceiptsParagwgi.DisplayMember = "Description";
                    cbReceiptsParagwgi.ValueMember = "ID";

                    cbReceiptsAnalwsi.ItemsSource = AllTypes;
                    cbReceiptsAnalwsi.DisplayMember = "Description";
                    cbReceiptsAnalwsi.ValueMember = "ID";

                    // Takes Value1 from the first row whose Name equals the key; with no such row,
                    // FirstOrDefault yields null. For example, Name "WorkflowsParagwgiWDot" with
                    // Value1 "5" selects the list item whose ID is "5".
                    cbParagwgi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsParagwgiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbAnalwsi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsAnalwsiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbFinal.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsFinalWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbPleonasmatiko.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsPleonasmatikoWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbElleimatiko.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsElleimatikoWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbEntoliMetakinisis.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsEntoliMetakinisisWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbKatastrofi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsKatastrofiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    // The key is spelled "Aposunthesi" here and in SaveButton_Click, while the
                    // control is cbAposinthesi; the load and save keys must stay identical.
                    cbAposinthesi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsAposunthesiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbParagwgiDialogi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsDialogiParagwgiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbAnalwsiDialogi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsDialogiAnalwsiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbReceiptsAposinthesi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsReceiptsAposunthesiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbReceiptsParagwgi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsReceiptsParagwgiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbReceiptsAnalwsi.EditValue = EmptyToNull(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsReceiptsAnalwsiWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                }

            }
            catch (Exception ae)
            {
                // Records the full exception text and its message under a tag for this screen,
                // then tells the user.
                SetError.NewError("InitializeWorkflowsDefaultSettings", $"{ae}", ae.Message);
                DXMessageBox.Show(ae.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads everything from the server, so any selections not yet saved are discarded.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Collects the current choice of every combo box into a Name/Value1 table and sends it in
        /// one call; the result decides which message appears.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();

                    DataTable dt = new DataTable();
                    // These column names must match the setting rows read by Set, since the keys
                    // written here are the keys looked up there.
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");

                    // Rows are added in a different order than Set reads them, which is harmless
                    // because each row is identified by its Name.
                    DataRow dtr;

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsParagwgiWDot";
                    dtr["Value1"] = cbParagwgi.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsAnalwsiWDot";
                    dtr["Value1"] = cbAnalwsi.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsReceiptsParagwgiWDot";
                    dtr["Value1"] = cbReceiptsParagwgi.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsReceiptsAnalwsiWDot";
                    dtr["Value1"] = cbReceiptsAnalwsi.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsFinalWDot";
                    dtr["Value1"] = cbFinal.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsPleonasmatikoWDot";
                    dtr["Value1"] = cbPleonasmatiko.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsElleimatikoWDot";
                    dtr["Value1"] = cbElleimatiko.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsEntoliMetakinisisWDot";
                    dtr["Value1"] = cbEntoliMetakinisis.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsKatastrofiWDot";
                    dtr["Value1"] = cbKatastrofi.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsAposunthesiWDot";
                    dtr["Value1"] = cbAposinthesi.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsReceiptsAposunthesiWDot";
                    dtr["Value1"] = cbReceiptsAposinthesi.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsDialogiParagwgiWDot";
                    dtr["Value1"] = cbParagwgiDialogi.EditValue;
                    dt.Rows.Add(dtr);

                    dtr = dt.NewRow();
                    dtr["Name"] = "WorkflowsDialogiAnalwsiWDot";
                    dtr["Value1"] = cbAnalwsiDialogi.EditValue;
                    dt.Rows.Add(dtr);

                    ds.Tables.Add(dt);

                    // Uses the RestRequests object created by the most recent Set call.
                    int result = await request.SaveMBSettings(ds);

                    // Only a result of exactly 1 counts as success; any other value shows the
                    // failure message.
                    if (result == 1)
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    // Unlike Set, this path writes the exception to the console rather than to
                    // SetError.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
