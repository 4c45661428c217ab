/*
 * Loads the sets a chosen warehouse can assemble, lets the user split shared component stock
 * between them, and posts the result as a WMS invoice. The constructor calls Set, which reads
 * device settings and starts getWarehouse, which chains to getSalesmen. Choosing a warehouse
 * enables LoadSetClick, which builds the sets collection from two server tables. Edits to
 * FinalBalance go through grvRows_CellValueChanged, which recomputes component usage across every
 * set. SaveButton_Click turns sets into invoice lines and hands them to postInvoice, which runs
 * the server check and then the post.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Entities.Ametapoiita;
using AlnoRexWMS.Models;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.WindowsUI.Navigation;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.BootstrapNavigation;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Core.FilteringUI;
using DevExpress.Xpf.Dialogs;
using AlnoRexWMS.Functions;
namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for SetArrangement.xaml
    /// </summary>
    public partial class SetArrangement : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Created in the constructor and used for every server call here: settings, combo lists,
        /// set data, the invoice check and the invoice post.
        /// </summary>
        RestRequests request;

        /// <summary>
        /// Null until LoadSetClick first runs; each load replaces it with a new collection built
        /// from the server, dropping earlier edits.
        /// </summary>
        private ObservableCollection<ItemSet> sets { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name so bindings to this control refresh; does
        /// nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        DataSet dsInvoiceLines;

        /// <summary>
        /// Host window: supplies the current user for CreatedUsername, the Tabs collection and
        /// tbcMain used by InfoButton_Click, and the owner of the print preview.
        /// </summary>
        public MainWindow parentWindow;
        string Code;
        string Type;
        /// <summary>
        /// Taken from the CircularInventoryDot setting and used as the invoice Type; null when the
        /// setting is missing or empty.
        /// </summary>
        string BOID;
        string CircularInventoryDot;
        /// <summary>
        /// Set at the end of a successful LoadSetClick, so the invoice uses the warehouse the sets
        /// were loaded for, not whatever cbWar shows at save time.
        /// </summary>
        string WarIDSelected;
        DataSet dsWdoc { get; set; }

        private DataRow dataRow;

        /// <summary>
        /// Both flags come from the device settings in Set and default to false when the setting is
        /// absent or empty.
        /// </summary>
        private bool AllowEdit { get; set; }
        private bool showQuantityB { get; set; }

        /// <summary>
        /// Column separator for the CSV header; ";" unless the WMSCSVSplitChar setting gives
        /// another value.
        /// </summary>
        public string WMSCSVSplitChar { get; set; }

        /// <summary>
        /// Builds request before InitializeComponent and sets DataContext to this control so XAML
        /// bindings resolve against its properties. Set is async void, so the constructor returns
        /// before settings and lists arrive.
        /// </summary>
        public SetArrangement(string Code, MainWindow parentWindow, string Type)
        {
            //set's Window
            this.parentWindow = parentWindow;
            this.Code = Code;
            this.Type = Type;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            Set();

        }
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                       
                    // Defaults are assigned before the await so they hold if the settings call
                    // returns null or throws.
                    WMSCSVSplitChar = ";";
                    AllowEdit = false;
                    DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings");
                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // Each setting is looked up by Name, taking Value1 of the first match.
                        // Missing or empty gives false; otherwise Boolean.Parse accepts
                        // "true"/"false" in any case, but a value such as "1" throws
                        // FormatException. That exception goes to the catch below and skips the
                        // remaining settings and getWarehouse.
                        AllowEdit = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? false : Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                        showQuantityB = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "QuantityB").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? false : Boolean.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "QuantityB").Select(r => r.Field<string>("Value1")).FirstOrDefault());

                        // A missing or empty WMSCSVSplitChar keeps ";", and a missing
                        // CircularInventoryDot leaves null.
                        WMSCSVSplitChar = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? ";" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                        CircularInventoryDot = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    }

                    // Not awaited: getWarehouse runs on its own and calls getSalesmen once
                    // warehouses are loaded.
                    getWarehouse();

                    // Runs right after getWarehouse starts, before any sets have been loaded into
                    // the grid.
                    grvRows.BestFitColumns();

                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under this tag, then shows the message to the user.
                SetError.NewError("InitializeDetailsBrowser", ex == null ? "" : ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                bool isOktoContinue = true;
                // MaxBalance above zero means that set could still be formed from leftover
                // components; for example, MaxBalance 2 means two more sets are possible. The user
                // can go on anyway.
                if(sets.Where(x=>x.MaxBalance>0).AsEnumerable().Count() > 0)
                {
                    var result = DevExpress.Xpf.Core.DXMessageBox.Show("Υπάρχουν σετ τα οποία μπορούν να συμπληρωθούν και δεν τα έχετε διαμορφώσει." +
                                                                       "Συνέχεια;", "Μη ολοκληρωμένα σετ", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.No)
                    {
                        isOktoContinue = false;
                    }
                }
                if (isOktoContinue)
                {
                    // An empty set list takes precedence over a missing salesman, so only one of
                    // the two messages is shown.
                    if (sets.Count == 0) message += "Δεν υπάρχουν Σετ για να διαμορφωθούν τα υπόλοιπα!"; else if (cbSlm.SelectedIndex == -1) message += "Συμπληρώστε πωλητή!";

                    if (string.IsNullOrEmpty(message))
                    {

                        // Header of the invoice: Type comes from the CircularInventoryDot setting,
                        // SellerID from the salesman combo, WarehouseID from the last loaded
                        // warehouse. Date and time use the current culture's short formats.
                        WMSInvoice katagrafi = new WMSInvoice()
                        {
                            ID = Guid.NewGuid().ToString(),
                            Device = "PCUserDevice",
                            Type = CircularInventoryDot,
                            Date = DateTime.Today.ToShortDateString(),
                            Time = DateTime.Now.ToShortTimeString(),
                            SellerID = cbSlm.EditValue.ToString(),
                            WarehouseID = WarIDSelected,
                            Notes = teNotes.Text,
                            Status = "0",
                            Source = 3,
                            SystemNotes = " ",
                            IsEpikairopoiimeno = false,
                            isCancelRules = false,
                            isInProgress = false,
                            isSystem = false,
                            bool0 = false,
                            bool1 = false,
                            bool2 = false,
                            bool3 = false,
                            bool4 = false,
                            bool5 = false,
                            fromMerge = false,
                            CreatedUsername = parentWindow.currentUser.Username,
                            Lines = new ObservableCollection<Item>()
                        };
                        // Every set becomes a line, including sets whose FinalBalance is zero.
                        foreach(var item in sets)
                        {
                            // Quantity is FinalBalance turned into text, with any dot replaced by
                            // a comma, then parsed as float.
                            katagrafi.Lines.Add(new Item
                                {
                                    myItem = new MyItem() { ID = item.SETID},
                                    Quantity = float.Parse(item.FinalBalance.ToString().Replace(".", ",")),
                                    Date = DateTime.Today.ToShortDateString(),
                                    Time = DateTime.Now.ToLongTimeString()
                                });
                        }
                        // Not awaited, so the handler returns at once; postInvoice catches and
                        // shows its own errors.
                        postInvoice(katagrafi);
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Any exception while building the invoice is reported with this title, for
                // example when sets is still null because nothing was loaded.
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Συμπληρώστε όλα τα πεδία!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Two steps: CheckWMSInvoice returns '#'-separated code/text pairs, and only when the
        /// check passes is PostWMSInvoice called.
        /// </summary>
        public async void postInvoice(WMSInvoice invoice)
        {
            try
            {
                int success = 0;
                string message = "";
                string CheckWmsInvoiceMessage = string.Empty;
                CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);

                // Reads the response two parts at a time. For example, "1#Low stock#2#" appends
                // "Low stock" as a warning and counts code 2 as a pass. A code 0 or 1 in the last
                // slot with no text after it reads past the array and ends in the catch.
                string[] SplitMessage = CheckWmsInvoiceMessage.Split('#');
                bool forbit = false;
                if (SplitMessage.Length > 0)
                {
                    for (int i = 0; i < SplitMessage.Length; i += 2)
                    {
                        if (SplitMessage[i] == "0")
                        {
                            // Code 0 is blocking: its text is shown and posting is refused.
                            forbit = true;
                            message = message + SplitMessage[i + 1] + Environment.NewLine;
                        }
                        else if (SplitMessage[i] == "1")
                        {
                            // Code 1 is a warning: its text is collected and the user may
                            // continue.
                            message = message + SplitMessage[i + 1] + Environment.NewLine;
                        }
                        else if (SplitMessage[i] == "2")
                        {
                            // Code 2 counts as a passed check and carries no text.
                            success++;
                        }
                    }



                    // With any message: blocking checks show an error and cancel. Otherwise the
                    // user is asked, and Yes lets the post happen even when no code 2 was
                    // returned.
                    if (!string.IsNullOrEmpty(message))
                    {
                        if (forbit)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show(message, "Έλεγχοι παραστατικού", MessageBoxButton.OK, MessageBoxImage.Error);
                            success = 0;
                        }
                        else
                        {
                            var result = DevExpress.Xpf.Core.DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                            if (result == MessageBoxResult.Yes)
                            {
                                success++;
                            }
                            else
                            {
                                success = 0;
                            }
                        }
                    }
                }



                // Posts only when at least one check passed or the user accepted the warnings. A
                // response with no recognised codes therefore posts nothing and shows nothing.
                if (success > 0)
                {


                    int result = await request.PostWMSInvoice(invoice);
                    // Any positive result from PostWMSInvoice is treated as saved.
                    if (result > 0)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(
                                               "Το παραστατικό αποθηκεύτηκε!",
                                               "Επιτυχία!",
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Information);


                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(
                                                "Το παραστατικό δεν αποθηκεύτηκε!",
                                                "Σφάλμα!",
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Error);
                    }

                }

            }
            catch (Exception ex)
            {
                // Shows the full exception text, stack trace included, under the not-saved
                // message.
                DevExpress.Xpf.Core.DXMessageBox.Show(
                                                       "Το παραστατικό δεν αποθηκεύτηκε!" + Environment.NewLine + ex.ToString(),
                                                       "Σφάλμα!",
                                                       MessageBoxButton.OK,
                                                       MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Rebuilt on each successful load and bound to cbWar and cbSlm, using Model.ID as the
        /// value and Description as the display text.
        /// </summary>
        public ObservableCollection<Model> Warehouses { get; set; }
        public ObservableCollection<Model> Salesmen { get; set; }
        /// <summary>
        /// The second argument to FillMobileCombobox carries the table name plus its filter and
        /// order, so only active warehouses are listed, sorted by code.
        /// </summary>
        public async void getWarehouse()
        {
            try
            {
                var ds = await request.FillMobileCombobox("ID,CODE,NOTES", "WAR where active=1 order by code");
                // A null result waits one second and calls itself again, with no limit. The return
                // makes sure getSalesmen is started only by the successful run.
                if (ds != null)
                {
                    Warehouses = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Description joins code and notes with a space, e.g. CODE "01" and NOTES
                        // "Main" give "01 Main".
                        Warehouses.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["CODE"].ToString() + " " + row["NOTES"].ToString()
                        });
                    }
                    this.cbWar.ItemsSource = Warehouses;
                    this.cbWar.ValueMember = "ID";
                    this.cbWar.DisplayMember = "Description";
                    // Keeps the current selection when cbWar already has a value, otherwise picks
                    // the first warehouse. First() throws if the earlier ID is no longer in the
                    // list; the catch logs it and getSalesmen is skipped.
                    if (cbWar.EditValue == null || string.IsNullOrEmpty(cbWar.EditValue.ToString()))
                        this.cbWar.SelectedIndex = 0;
                    else
                        this.cbWar.SelectedIndex = Warehouses.IndexOf(Warehouses.Where(x => x.ID == cbWar.EditValue.ToString()).First());
                }
                else
                {
                    await System.Threading.Tasks.Task.Delay(1000);
                    getWarehouse();
                    return;
                }
                // Salesmen are loaded only after warehouses have loaded without error.
                getSalesmen();
                
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex == null ? "" : ex.ToString(), ex.Message);
            }
        }
        public async void getSalesmen()
        {
            try
            {
                // SLMID is aliased to ID so rows map to Model the same way as warehouses.
                var ds = await request.FillMobileCombobox("SLMID as ID,firstname", "mbuser where active=1 order by firstname");
                if (ds != null)
                {
                    Salesmen = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Salesmen.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["firstname"].ToString()
                        });
                    }
                    this.cbSlm.ItemsSource = Salesmen;
                    this.cbSlm.ValueMember = "ID";
                    this.cbSlm.DisplayMember = "Description";
                    // No default salesman is picked: index -1 makes the user choose, and
                    // SaveButton_Click checks for that.
                    if (cbSlm.EditValue == null || string.IsNullOrEmpty(cbSlm.EditValue.ToString()))
                        this.cbSlm.SelectedIndex = -1;
                    else
                        this.cbSlm.SelectedIndex = Salesmen.IndexOf(Salesmen.Where(x => x.ID == cbSlm.EditValue.ToString()).First());
                }
                else
                {
                    // Same one-second retry as getWarehouse; nothing follows in this branch, so no
                    // return is needed.
                    await System.Threading.Tasks.Task.Delay(1000);
                    getSalesmen();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex == null ? "" : ex.ToString(), ex.Message);
            }
        }
        public void TotalChanged()
        {
            try
            {
                float total = 0;

            }
            catch (Exception e1)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(
                                             "Total Calc Error" + Environment.NewLine + e1.Message,
                                             "Σφάλμα!",
                                             MessageBoxButton.OK,
                                             MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens or focuses an ItemsDetails tab for the selected set, matched by the title "Είδος:"
        /// plus SETID. The instance is built by reflection with (SETID, parentWindow) before the
        /// search, so its constructor runs even when an existing tab is reused.
        /// </summary>
        private async void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no selected row, row is null and the SETID access throws into the catch,
                // which logs and shows the error.
                ItemSet row = this.gcItems.SelectedItem as ItemSet;
                object m = this;
                // This local hides the Type field and is the type value passed to TabModel.
                string Type = "0";
                Type TabType = typeof(ItemsDetails);
                object instance = Activator.CreateInstance(TabType, row.SETID, this.parentWindow);
                var tab = new TabModel("Είδος:" + row.SETID, DefaultBoolean.True, (System.Windows.Controls.UserControl)instance, Type);
                bool found = false;
                foreach (TabModel item in parentWindow.Tabs)
                {
                    if (item.Title == "Είδος:" + row.SETID)
                    {
                        tab = item;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
                else
                {

                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex == null ? "" : ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the popup on any left mouse press, so one click shows the list.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit cb = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (cb != null) cb.IsPopupOpen = true;
        }

        /// <summary>
        /// Opens the grid's print preview, owned by the parent window.
        /// </summary>
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex == null ? "" : ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Rejects a row whose MaxBalance is negative, which happens when FinalBalance edits use
        /// more of a component than its Balance holds.
        /// </summary>
        private void OnValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
        {
            try
            {
                ItemSet row = e.Row as ItemSet;
                // A row that is not an ItemSet gives null here; the exception is swallowed and the
                // row stays valid.
                if (row.MaxBalance < 0)
                {
                    e.IsValid = false;
                    e.Handled = true;
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Writes the "CODE" and "QUANTITY" header, joined by WMSCSVSplitChar, to the chosen file.
        /// </summary>
        private void BtExportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "CSV files (*.csv)|*.csv";
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (saveFileDialog.ShowDialog() == true)
                {
                    DataTable dt = new DataTable();
                    string line = "CODE" + WMSCSVSplitChar + "QUANTITY";
                    string headers = "CODE" + WMSCSVSplitChar + "QUANTITY";
                    StreamWriter file = null;
                    // Opens in append mode with the system default encoding, so choosing an
                    // existing file adds the header to the end of it.
                    file = new StreamWriter(saveFileDialog.FileName, true, Encoding.Default);
                    file.WriteLine(headers);
                    file.Close();
                    DevExpress.Xpf.Core.DXMessageBox.Show("Το csv αποθηκεύτηκε με επιτυχία!",
                                                "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("Export Csv Click", ex == null ? "" : ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Enables the set grid and the load button once any warehouse is selected; nothing here
        /// disables them again.
        /// </summary>
        private void cbWar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbWar.SelectedIndex != -1)
                {
                    gcItems.IsEnabled = true;
                    btLoadSet.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// The server returns two tables. Table 0 has one row per set with its MaxBalance and
        /// FinalBalance. Table 1 has component rows holding STOID, SETID, Balance and per-set
        /// Quantity.
        /// </summary>
        private async void LoadSetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var dsLines = await request.GetSetKitArragment(cbWar.EditValue.ToString());
                sets = new ObservableCollection<ItemSet>();
                foreach (DataRow line in dsLines.Tables[0].Rows)
                {
                    ItemSet itemset = new ItemSet
                    {
                        SETID = line["SETID"].ToString(),
                        SETCODE = line["SETCODE"].ToString(),
                        SETNOTES = line["SETNOTES"].ToString(),
                        MaxBalance = Int32.Parse(line["MaxBalance"].ToString()),
                        FinalBalance = Int32.Parse(line["FinalBalance"].ToString()),
                        FullSet = false,
                        sistatika = new ObservableCollection<Sistatiko>(),
                    };

                    // Component rows belonging to this set.
                    var dataRows = dsLines.Tables[1].AsEnumerable().Where(x => x["SETID"].ToString() == itemset.SETID).ToList();
                    bool uniqueSistatika = true;
                    foreach (var dataRow in dataRows)
                    {
                        // Counts rows for this STOID across all sets. More than one means the
                        // component is shared, or listed twice, so its stock must be split by the
                        // user.
                        int count = dsLines.Tables[1].AsEnumerable().Where(x => x["STOID"].ToString() == dataRow["STOID"].ToString()).Count();
                        if (count > 1)
                        {
                            uniqueSistatika = false;
                        }
                        // Add data entries to the Sistatika List of the current ItemSet
                        itemset.sistatika.Add(new Sistatiko
                        {
                            STOID = dataRow["STOID"].ToString(),
                            SETID = dataRow["SETID"].ToString(),
                            STOCODE = dataRow["STOCODE"].ToString(),
                            STONOTES = dataRow["STONOTES"].ToString(),
                            Balance = decimal.Parse(dataRow["Balance"].ToString()),
                            Quantity = Decimal.Parse(dataRow["Quantity"].ToString()),
                            QuantityLiveAnalwsis = new decimal(0),
                            FinalQuantity = decimal.Parse(dataRow["Balance"].ToString())
                        });
                    }

                    // Sets with no shared component are filled in at once. Example: Balance 10,
                    // Quantity 2, MaxBalance 5 give FinalBalance 5, demand 10, FinalQuantity 0 and
                    // FullSet true. Sets with a shared component keep the server values, with
                    // FinalQuantity equal to Balance.
                    if (uniqueSistatika)
                    {
                        itemset.FinalBalance = itemset.MaxBalance;
                        itemset.MaxBalance = 0;
                        foreach (var sistatiko in itemset.sistatika)
                        {
                            sistatiko.QuantityLiveAnalwsis = sistatiko.Quantity * itemset.FinalBalance;
                            sistatiko.FinalQuantity = sistatiko.Balance - sistatiko.QuantityLiveAnalwsis;
                        }
                        // A set counts as full when no component has stock left over.
                        if (itemset.sistatika.Where(x => x.FinalQuantity > 0).Count() == 0)
                            itemset.FullSet = true;
                        else
                            itemset.FullSet = false;
                    }

                    sets.Add(itemset);
                }

                // Binds the new collection and adds a format condition that colours every row with
                // FullSet false red.
                gcItems.ItemsSource = sets;
                DevExpress.Xpf.Grid.FormatCondition profitFormatCondition = new DevExpress.Xpf.Grid.FormatCondition()
                {
                    ValueRule = ConditionRule.Equal,
                    ApplyToRow = true,
                    Value1 = false,
                    FieldName = "FullSet",
                    PredefinedFormatName = "LightRedFillWithDarkRedText"
                };
                grvRows.FormatConditions.Add(profitFormatCondition);

                WarIDSelected = cbWar.EditValue.ToString();
               

            }
            catch (Exception error)
            {
                SetError.NewError("LoadSetClick", error == null ? "" : error.ToString(), error.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(error.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Only edits in the FinalBalance column trigger a recount; the grid is refreshed after any
        /// edit.
        /// </summary>
        private void grvRows_CellValueChanged(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {

            try
            {
                var editedRow = gcItems.GetFocusedRow() as DataRowView;

                DevExpress.Xpf.Grid.TableView view = (DevExpress.Xpf.Grid.TableView)sender;

                if (view.FocusedColumn.FieldName == "FinalBalance")
                {

                    var focusedRow = view.FocusedRow as ItemSet;
                    foreach (var item in focusedRow.sistatika)
                    {
                         // Total demand for this component across all sets: each set row holding
                         // it adds its set's FinalBalance times its Quantity. Example: 2 per set
                         // in A with FinalBalance 3 and 1 per set in B with FinalBalance 4 give 6
                         // + 4 = 10.
                         decimal sumQuantity = sets
                            .SelectMany(itemSet => itemSet.sistatika)
                            .Where(sistatiko => sistatiko.STOID == item.STOID)
                            .Sum(sistatiko => sets
                                .Where(itemSet => itemSet.SETID == sistatiko.SETID)
                                .Select(itemSet => itemSet.FinalBalance * sistatiko.Quantity)
                                .FirstOrDefault());
                        // Writes that total to every row of the component in every set, so
                        // FinalQuantity = Balance − total (12 − 10 = 2), then re-derives FullSet
                        // for each set.
                        foreach (var itemSet in sets)
                        {
                            foreach (var sistatiko in itemSet.sistatika)
                            {
                                if (sistatiko.STOID == item.STOID)
                                {
                                    sistatiko.QuantityLiveAnalwsis = sumQuantity;
                                    sistatiko.FinalQuantity = sistatiko.Balance - sistatiko.QuantityLiveAnalwsis;
                                }
                            }
                            if (itemSet.sistatika.Where(x=>x.FinalQuantity>0).Count()==0)
                                itemSet.FullSet = true;
                            else
                                itemSet.FullSet = false;
                        }
                      
                    }
                    // MaxBalance becomes the floor of the smallest (Balance − demand) / Quantity
                    // over the set's components. For example, leftovers 2/2 = 1 and 5/3 ≈ 1.67
                    // give 1. A negative value is what OnValidateRow rejects. A zero Quantity, or
                    // a set with no components, throws into the empty catch and skips the refresh.
                    foreach(var itemSet in sets)
                    {
                        itemSet.MaxBalance = (int)decimal.Floor(itemSet.sistatika.AsEnumerable().Min(x=> (x.Balance-x.QuantityLiveAnalwsis) / x.Quantity));
                    }

                }
                // Refreshes both grids so the recomputed balances and FullSet colouring show.
                gcItems.RefreshData();
                gcItems3.RefreshData();
            }
            catch (Exception error)
            {

            }

        }

        private void grvRows_InvalidRowException(object sender, DevExpress.Xpf.Grid.InvalidRowExceptionEventArgs e)
        {
            // NoAction means the grid takes no action on an invalid row and shows no error prompt.
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }
    }
}
