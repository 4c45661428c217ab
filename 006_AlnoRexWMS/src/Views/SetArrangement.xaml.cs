/*
 * Lets the user pick a warehouse, load the sets that can be built there together with their
 * Sistatiko rows, adjust how many of each set to build, and post the result as a WMS invoice. Set
 * reads settings and starts getWarehouse, which then calls getSalesmen. LoadSetClick fills the
 * shared sets collection, and grvRows_CellValueChanged recalculates it whenever a set's
 * FinalBalance is edited, because one STOID's Balance is shared by every set that uses it.
 * SaveButton_Click turns sets into invoice lines, and postInvoice runs the server checks before
 * posting. The warehouse captured at load time is the one saved, not the current combo value.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for SetArrangement.xaml
    /// </summary>
    public partial class SetArrangement : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Single RestRequests instance used for every server call here; the constructor replaces
        /// it with another new instance before any call is made.
        /// </summary>
        RestRequests request = new RestRequests();
        DataSet dsInvoiceLines;
        public MainWindow parentWindow;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the handler to a local before the null check, so a subscriber removed in between
        /// cannot cause a call on null.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Rows of the set grid, built by LoadSetClick. It is null until the first load, so
        /// clicking save before loading ends in SaveButton_Click's catch.
        /// </summary>
        ObservableCollection<ItemSet> sets { get; set; }
        DataSet dsWdoc  { get; set; }
        string Code;
        string Type;
        string BOID;
        /// <summary>
        /// Read from the CircularInventoryDot setting in Set, or null when that setting is missing
        /// or empty, and used as the Type of the saved WMSInvoice.
        /// </summary>
        string CircularInventoryDot;
        bool AllowEdit { get; set; }
        bool showQuantityB { get; set; }
        DataRow dataRow;
        /// <summary>
        /// Warehouse ID captured when sets were last loaded; SaveButton_Click writes this value
        /// into the invoice, not cbWar's current value.
        /// </summary>
        string WarIDSelected;
        /// <summary>
        /// Column separator for the CSV export: ';' unless the WMSCSVSplitChar setting supplies
        /// another value.
        /// </summary>
        public string WMSCSVSplitChar { get; set; }
        /// <summary>
        /// DataContext is set to this control before Set runs, so XAML bindings resolve against
        /// these properties. Set is async void and returns at its first await, so the constructor
        /// finishes before the settings and lists arrive.
        /// </summary>
        public SetArrangement(string Code, MainWindow parentWindow, string Type)
        {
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
                // The wait cursor lasts until this block ends, which is after the settings reply
                // and the start of the warehouse load.
                using (new WaitCursor())
                {
                    // Defaults are set first, so they still hold if the settings request returns
                    // null or no tables.
                    WMSCSVSplitChar = ";";
                    AllowEdit = false;
                    // The mbdevgensettings table is read as Name and Value1 pairs.
                    DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings");
                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // Each setting is found by Name and its Value1 is taken from the first
                        // match. A missing or empty value gives false; any other text goes to
                        // bool.Parse, which throws on anything but true or false (in any case) and
                        // ends in the catch below.
                        AllowEdit = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? false : bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowWMSInvoiceEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                        showQuantityB = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "QuantityB").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? false : bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "QuantityB").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                        WMSCSVSplitChar = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? ";" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSCSVSplitChar").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                        CircularInventoryDot = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "CircularInventoryDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();

                    }
                   

                    // getWarehouse is async void, so this call only starts the load, and
                    // BestFitColumns runs before the warehouse and salesman lists are filled.
                    getWarehouse();

                    grvRows.BestFitColumns();
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

     
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                bool isOktoContinue = true;
                // A set with MaxBalance above zero can still be built more times from the
                // remaining stock, and the user may stop the save here.
                if (sets.AsEnumerable().Where(x => x.MaxBalance > 0).Count() > 0)
                {
                    MessageBoxResult result = DXMessageBox.Show("Υπάρχουν σετ τα οποία μπορούν να συμπληρωθούν και δεν τα έχετε διαμορφώσει.Συνέχεια;", "Μη ολοκληρωμένα σετ", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.No)
                    {
                        isOktoContinue = false;

                    }

                }
                // Only the first failing check is reported: when there are no sets, the salesman
                // is not checked.
                if (sets.Count==0)
                    message += "Δεν υπάρχουν Σετ για να διαμορφωθούν τα υπόλοιπα!";
                else if (cbSlm.SelectedIndex == -1) message += "Συμπληρώστε πωλητή!";
             
                    // Answering No to the prompt above ends the click with no further message.
                    if (isOktoContinue)
                {
                    if (string.IsNullOrEmpty(message))
                    {

                        // Invoice header: a new GUID as ID, today's date, the selected salesman,
                        // WarIDSelected as the warehouse and the current user as creator.
                        // cbSlm.EditValue is read only after the SelectedIndex check has passed.
                        WMSInvoice katagrafi = new WMSInvoice()
                        {
                            ID = Guid.NewGuid().ToString(),
                            Device = "PCUserDevice",
                            Type = CircularInventoryDot,
                            Date = DateTime.Today.ToShortDateString(),
                            Time = DateTime.Today.ToShortTimeString(),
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

                       
                        // Every loaded set becomes one line keyed by SETID, with FinalBalance as
                        // its quantity, including sets whose FinalBalance is zero.
                        foreach (ItemSet item in sets)
                        {
                           
                            // The quantity is turned into text, any '.' is replaced with ',', and
                            // the result is parsed with float.Parse under the current culture.
                            katagrafi.Lines.Add(new Item()
                            {
                                myItem = new MyItem()
                                {
                                    ID = item.SETID
                                },
                                Quantity = float.Parse(item.FinalBalance.ToString().Replace(".", ",")),
                                Date = DateTime.Today.ToShortDateString(),
                                Time = DateTime.Now.ToLongTimeString(),
                            }
                           );
                        }
                        // postInvoice is async void, so this handler returns before the checks and
                        // the post finish; errors there are handled inside postInvoice.
                        postInvoice(katagrafi);
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Συμπληρώστε όλα τα πεδία!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Sends the invoice to CheckWMSInvoice and reads the reply as '#'-separated pairs of code
        /// and text. Code 0 blocks saving and adds its text; code 1 adds a warning text; code 2
        /// counts as a pass. Blocking texts are shown as an error and nothing is posted. Warnings
        /// come with a Yes/No prompt, where Yes allows posting. Example: "1#Low stock#2#" gives the
        /// warning "Low stock" and one pass, and answering Yes raises success to 2 so the invoice
        /// is posted.
        /// </summary>
        public async void postInvoice(WMSInvoice invoice)
        {
            try
            {
                int success = 0;

              


                string message = "";

                string CheckWmsInvoiceMessage = string.Empty;
                CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);
                // An empty reply splits into one empty token that matches no code, so success
                // stays 0 and nothing is posted or shown.
                var SplitMessage = CheckWmsInvoiceMessage.Split(new char[] { '#' });
                bool forbit = false;
                if (SplitMessage.Length > 0)
                {
                    // Tokens are read two at a time: i is a code and i + 1 is its text.
                    for (int i = 0; i < SplitMessage.Length; i += 2)
                    {
                        if (SplitMessage[i] == "0")
                        {
                            forbit = true;
                            message = message + SplitMessage[i + 1] + Environment.NewLine;
                        }
                        else if (SplitMessage[i] == "1")
                        {
                            message = message + SplitMessage[i + 1] + Environment.NewLine;
                        }
                        else if (SplitMessage[i] == "2")
                        {
                            success++;
                        }
                    }

                    if (!string.IsNullOrEmpty(message))
                    {
                        if (forbit)
                        {
                            DXMessageBox.Show(message, "Έλεγχοι παραστατικού", MessageBoxButton.OK, MessageBoxImage.Error);
                            success = 0;
                        }
                        else
                        {
                            MessageBoxResult result = DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                            // Yes also allows posting when the reply had warnings but no code 2.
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
             

                if (success > 0)
                {
                    var result = await request.PostWMSInvoice(invoice);
                    // PostWMSInvoice's result counts as saved only when it is above zero.
                    if (result > 0)
                    {
                        DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                    }
                    else
                    {
                        DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

                    }
                }

            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown to the user.
                DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!" + Environment.NewLine + ex.ToString(), "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    

        public ObservableCollection<Model> Warehouses { get; set; }
        public ObservableCollection<Model> Salesmen { get; set; }
        /// <summary>
        /// Loads active warehouses ordered by code into cbWar, shown as "CODE NOTES" with ID as the
        /// value, then calls getSalesmen. A null reply waits one second and calls this method again
        /// with no retry limit; getSalesmen is then reached only from the retry that succeeds.
        /// </summary>
        public async void getWarehouse()
        {
            try
            {
                var ds = await request.FillMobileCombobox("ID,CODE,NOTES", "WAR where active=1 order by code");

                if (ds != null)
                {
                    Warehouses = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Warehouses.Add(new Model() { ID = row["ID"].ToString(), Description = row["CODE"].ToString() + " " + row["NOTES"].ToString() });
                    }
                    this.cbWar.ItemsSource = Warehouses;
                    this.cbWar.ValueMember = "ID";
                    this.cbWar.DisplayMember = "Description";

                    // With no prior value the first warehouse is selected. Otherwise the entry
                    // with the current ID is reselected; if that ID is not in the list, First
                    // throws, the error is logged and getSalesmen is not called.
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
                getSalesmen();
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Loads active users ordered by first name into cbSlm, with SLMID as the value. Like
        /// getWarehouse, it retries every second while the reply is null.
        /// </summary>
        public async void getSalesmen()
        {
            try
            {
                var ds = await request.FillMobileCombobox("SLMID as ID,firstname", "mbuser where active=1 order by firstname");

                if (ds != null)
                {
                    Salesmen = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Salesmen.Add(new Model() { ID = row["ID"].ToString(), Description = row["firstname"].ToString() });
                    }
                    this.cbSlm.ItemsSource = Salesmen;
                    this.cbSlm.ValueMember = "ID";
                    this.cbSlm.DisplayMember = "Description";
                    // No salesman is preselected, so SaveButton_Click rejects the save until one
                    // is chosen.
                    if (cbSlm.EditValue == null || string.IsNullOrEmpty(cbSlm.EditValue.ToString()))
                        this.cbSlm.SelectedIndex = -1;
                    else
                        this.cbSlm.SelectedIndex = Salesmen.IndexOf(Salesmen.Where(x => x.ID == cbSlm.EditValue.ToString()).First());
                    
                }
                else
                {
                    await System.Threading.Tasks.Task.Delay(1000);
                    getSalesmen();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }

        public void TotalChanged()
        {
            try
            {
       
            }
            catch (Exception e)
            {
                DXMessageBox.Show("Total Calc Error" + Environment.NewLine + e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens an ItemsDetails tab for the selected set's SETID, or switches to an existing tab
        /// with the same title. With no selected row, item is null and the exception is logged and
        /// shown.
        /// </summary>
        private async void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
       
                ItemSet item = gcItems.SelectedItem as ItemSet;

                object tabletest = this;

                // This local Type hides the Type field and is passed to TabModel as "0".
                String Type = "0";

                Type TabType = typeof(ItemsDetails);
                object[] argums = new object[] {item.SETID, parentWindow};

                // The ItemsDetails control is created before the search, so when a matching tab
                // already exists this new instance is discarded.
                var instance = Activator.CreateInstance(TabType, argums);

                TabModel tab = new TabModel("Είδος:" + item.SETID, DefaultBoolean.True, (UserControl)instance, Type);

                bool found = false;
                foreach (TabModel tabmodel in parentWindow.Tabs)
                {
                    if (tabmodel.Title == "Είδος:" + item.SETID)
                    {
                        tab = tabmodel;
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
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Opens the dropdown on any left click in a ComboBoxEdit, not only a click on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            if (comboBoxEdit != null) comboBoxEdit.IsPopupOpen = true;
        }
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Shows a print preview of grvRows, with the main window as its owner.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Marks a set row invalid when its MaxBalance is negative. This happens after edits in
        /// grvRows_CellValueChanged claim more of a shared STOID than its Balance. A row that is
        /// not an ItemSet throws, and the empty catch leaves it valid.
        /// </summary>
        private void OnValidateRow(object sender, GridRowValidationEventArgs e)
        {
            try
            {
                ItemSet item = e.Row as ItemSet;
               
                    if (item.MaxBalance < 0)
                    {
                        e.IsValid = false;
                        e.Handled = true;
                    }
               
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Writes the header line, CODE and QUANTITY joined by WMSCSVSplitChar, to the chosen file.
        /// The writer opens in append mode with Encoding.Default, so choosing an existing file adds
        /// the line at its end.
        /// </summary>
        private void BtExportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "CSV files (*.csv)|*.csv";
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (saveFileDialog.ShowDialog() == true)
                {
                    DataTable dt = new DataTable();
                    string csvLinesData = "CODE" + WMSCSVSplitChar + "QUANTITY";
                    string csvLines = "CODE" + WMSCSVSplitChar + "QUANTITY";
                    StreamWriter sw = null;
                    sw = new StreamWriter(saveFileDialog.FileName, true, Encoding.Default);
                    sw.WriteLine(csvLines);
                    sw.Close();
                    DXMessageBox.Show("Το csv αποθηκεύτηκε με επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Export Csv Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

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
                if(cbWar.SelectedIndex!=-1)
                {
                    gcItems.IsEnabled = true;         
                    btLoadSet.IsEnabled = true;
                }
       

            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Reads the sets for the selected warehouse from GetSetKitArragment. Table 0 holds one row
        /// per set; Table 1 holds one Sistatiko row per set and STOID, with Balance and Quantity.
        /// The method replaces sets, binds it to gcItems, adds a red row format for sets whose
        /// FullSet is false, and records the warehouse in WarIDSelected.
        /// </summary>
        private async void LoadSetClick(object sender, RoutedEventArgs e)
        {
            try
            {

                DataSet dsLines = await request.GetSetKitArragment(cbWar.EditValue.ToString());
                sets = new ObservableCollection<ItemSet>();
                foreach (DataRow line in dsLines.Tables[0].Rows)
                {
                  
                    ItemSet itemset = new ItemSet()
                    {
                        SETID = line["SETID"].ToString(),
                        SETCODE = line["SETCODE"].ToString(),
                        SETNOTES = line["SETNOTES"].ToString(),
                        MaxBalance = int.Parse(line["MaxBalance"].ToString()),
                        FinalBalance = int.Parse(line["FinalBalance"].ToString()),
          
                        FullSet = false,
                        sistatika = new ObservableCollection<Sistatiko>()
                    };

                    // Sistatiko rows that belong to this set.
                    List<DataRow> dataRows = dsLines.Tables[1].AsEnumerable().Where(x => x["SETID"].ToString() == itemset.SETID).ToList();
                    bool uniqueSistatika = true;
                    foreach (DataRow dataRow in dataRows)
                    {
                        // A STOID found in more than one Table 1 row is shared with another set,
                        // or repeated, so its balance cannot be given to this set alone.
                        int sistatikoCount = dsLines.Tables[1].AsEnumerable().Where(x=>x["STOID"].ToString() == dataRow["STOID"].ToString()).Count();

                        if (sistatikoCount > 1)
                        {
                            uniqueSistatika = false;
                        }
                        itemset.sistatika.Add(new Sistatiko()
                        {
                            STOID = dataRow["STOID"].ToString(),
                            SETID = dataRow["SETID"].ToString(),
                            STOCODE = dataRow["STOCODE"].ToString(),
                            STONOTES = dataRow["STONOTES"].ToString(),
                            Balance = decimal.Parse(dataRow["Balance"].ToString()),
                            Quantity = decimal.Parse(dataRow["Quantity"].ToString()),
                            QuantityLiveAnalwsis = 0,
                            FinalQuantity = decimal.Parse(dataRow["Balance"].ToString())
                        });
                    }
                    // When no STOID is shared, the set takes its whole MaxBalance as FinalBalance
                    // at once and MaxBalance drops to 0. Example: MaxBalance 3 with a row of
                    // Quantity 2 and Balance 7 gives QuantityLiveAnalwsis 6 and FinalQuantity 1,
                    // so FullSet is false. Sets with shared STOIDs keep the server's FinalBalance,
                    // and their FinalQuantity equals Balance.
                    if (uniqueSistatika)
                    {
                        itemset.FinalBalance = itemset.MaxBalance;
                        itemset.MaxBalance = 0;
                        foreach (var sistatiko in itemset.sistatika)
                        {
                            sistatiko.QuantityLiveAnalwsis = sistatiko.Quantity* itemset.FinalBalance;
                            sistatiko.FinalQuantity = sistatiko.Balance - sistatiko.QuantityLiveAnalwsis;
                        }
                        // FullSet is true only when no row has stock left over; a set with no rows
                        // also counts as full.
                        if (itemset.sistatika.Where(x => x.FinalQuantity > 0).Count() == 0)
                            itemset.FullSet = true;
                        else itemset.FullSet = false;
                    }
                       
                    sets.Add(itemset);

                }
                gcItems.ItemsSource = sets;
                // Each load adds this condition to grvRows, painting rows whose FullSet is false
                // in light red.
                FormatCondition formatCondition3 = new FormatCondition();
                formatCondition3.ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal;
                formatCondition3.ApplyToRow = true;
                formatCondition3.Value1 = false;
                formatCondition3.FieldName = "FullSet";
                formatCondition3.PredefinedFormatName = "LightRedFillWithDarkRedText";
                FormatCondition profitFormatCondition = formatCondition3 ;
                grvRows.FormatConditions.Add(profitFormatCondition);
                // Set only after a successful load, and read by SaveButton_Click.
                WarIDSelected = cbWar.EditValue.ToString();

            }
            catch (Exception ex)
            {
                SetError.NewError("LoadSetClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
          

        }

        /// <summary>
        /// After a FinalBalance edit, recalculates the use of every STOID in the edited set across
        /// all sets, because one STOID's Balance is shared by every set that uses it. Any exception
        /// here, such as dividing by a zero Quantity or taking Min over a set with no rows, ends in
        /// the empty catch and skips the grid refresh.
        /// </summary>
        private void grvRows_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                DataRowView dataRowView = gcItems.GetFocusedRow() as DataRowView;
                TableView tableView = (TableView)sender; 

                if (tableView.FocusedColumn.FieldName == "FinalBalance")
                {
                    ItemSet focusedItemSet = tableView.FocusedRow as ItemSet;
                   
                    foreach (Sistatiko sistatiko1 in focusedItemSet.sistatika)
                    {
                        // Total use of this STOID: for every row with the same STOID, the owning
                        // set's FinalBalance times that row's Quantity. Example: Balance 10, set A
                        // uses 2 per set with FinalBalance 2, set B uses 3 with FinalBalance 1, so
                        // the total is 2*2 + 1*3 = 7.
                        decimal totalQuantityLiveAnalwsis = this.sets
                            .SelectMany(itemSet => itemSet.sistatika)
                            .Where(sistatiko => sistatiko.STOID == sistatiko1.STOID)
                            .Sum(sistatiko => this.sets
                                .Where(itemSet => itemSet.SETID == sistatiko.SETID)
                                .Select(itemSet => itemSet.FinalBalance * sistatiko.Quantity)
                                .FirstOrDefault());

                        foreach (ItemSet item in this.sets)
                        {
                            foreach (var sistatiko in item.sistatika)
                            {
                                // Every row of that STOID gets the same total, so in the example
                                // both rows show FinalQuantity 10 - 7 = 3.
                                if (sistatiko.STOID == sistatiko1.STOID)
                                {
                                    sistatiko.QuantityLiveAnalwsis = totalQuantityLiveAnalwsis;
                                    sistatiko.FinalQuantity = sistatiko.Balance - sistatiko.QuantityLiveAnalwsis;
                                }
                            }
                            if (item.sistatika.AsEnumerable().Where(x => x.FinalQuantity > 0).Count() == 0)
                                item.FullSet = true;
                            else item.FullSet = false;
                        }
                    }
                    // MaxBalance becomes how many more of each set the leftover stock allows: the
                    // floor of the smallest (Balance - QuantityLiveAnalwsis) / Quantity. In the
                    // example, set A gets floor(3 / 2) = 1 from that STOID alone. Raising B to 3
                    // makes the total 13 and A's value floor(-3 / 2) = -2, which OnValidateRow
                    // rejects.
                    foreach (ItemSet item in sets)
                    {
                        item.MaxBalance = int.Parse(Math.Floor(item.sistatika.AsEnumerable().Min(x => ((x.Balance - x.QuantityLiveAnalwsis) / x.Quantity))).ToString());
                    }

                }

                // Refreshes both grids so they show the recalculated values.
                gcItems.RefreshData();
                gcItems3.RefreshData();

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// NoAction keeps the grid from showing its own error for rows that OnValidateRow marks
        /// invalid.
        /// </summary>
        private void grvRows_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }
    }
}
