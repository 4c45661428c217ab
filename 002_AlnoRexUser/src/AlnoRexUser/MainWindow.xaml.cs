/*
 * Runs the main shell window of a desktop client. The constructor shows a splash screen, reads the
 * service name from the XML configuration and calls Set. Set rereads every configuration set,
 * resolves the report folder, builds the print submenu, enables menu items from module flags and
 * starts the connection and notification checks. Most menu handlers build a view with
 * Activator.CreateInstance and put it in the Tabs collection bound to tbcMain, reusing an open tab
 * whose Title matches; CurrentTab follows the selection and hides the tab area when nothing is
 * open. Two DispatcherTimers in dispatch repeat the service check every 30 minutes and the
 * notification check every 5 minutes on the UI thread. GetNotifications records the IDs that are
 * already unread in NotificationsIDs, and CheckNotifications raises a toast through MyViewModel
 * only for IDs outside that list.
 */
using AlnoRexWMS.Views;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using AlnoRex;
using AlnoRex.Windows;
using Newtonsoft.Json;
using AlnoRexUser.Entities;
using AlnoRexWMS.Models;
using AlnoRexUser.Properties;
using AlnoRexWMS.Settings;
using AlnoRexUser.Views;
using AlnoRexUser.Windows;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.WindowsUI;
using Application = System.Windows.Application;

namespace AlnoRexUser
{
    public partial class MainWindow : ThemedWindow
    {
        /// <summary>
        /// Set fills this with the current date in long format and copies it to dateTxtBox, so the
        /// shown date changes only when Set runs again, for example through Refresh.
        /// </summary>
        public virtual string Date { get; set; }
        /// <summary>
        /// Keep all started tabs in ObservableCollection.
        /// This way when user closes all opened tabs my main
        /// screen go back to initial state
        /// </summary> 
        public ObservableCollection<TabModel> Tabs { get; set; }
        /// <summary>
        /// Backing store for CurrentTab. Writing it directly skips the visibility update that the
        /// CurrentTab setter performs.
        /// </summary>
        public TabModel _CurrentTab { get; set; }
        /// <summary>
        /// Holds the selected tab. TbcMain_SelectionChanged and every tab-opening handler write it.
        /// CloseTabClick and the Ctrl+W handler read it to decide which tab to remove.
        /// </summary>
        public TabModel CurrentTab
        {
            get
            {
                return _CurrentTab;
            }
            set
            {
                // Hides the tab area when there is no selection or no open tab. For example,
                // closing the last tab leaves SelectedItem null, the selection handler passes null
                // here, and tbcMain is hidden, which returns the window to its empty state. Tabs
                // is read only when value is non-null, thanks to the short-circuit.
                if (value == null || Tabs.Count == 0) tbcMain.Visibility = Visibility.Hidden;
                else tbcMain.Visibility = Visibility.Visible;

                _CurrentTab = value;
            }
        }
        /// <summary>
        /// Set resets this to False on every call.
        /// </summary>
        public DefaultBoolean ShowClose { get; set; }
        /// <summary>
        /// The logged-in user passed to the constructor. Its Username filters every notification
        /// query, and its usertype decides what ApplyUserPrevilages hides.
        /// </summary>
        public User currentUser { get; set; }
        /// <summary>
        /// Comma-separated IDs of notifications already counted as seen, such as "12,15". It stays
        /// null until GetNotifications succeeds, and while it is null CheckNotifications updates
        /// only the badge and raises no toasts.
        /// </summary>
        public string NotificationsIDs { get; set; }
        /// <summary>
        /// Kept so the licensing window opened from the version box can be given the serial number
        /// the window was started with.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// The constructor fills slot 0 with the service-check timer and slot 1 with the
        /// notification timer.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer[] dispatch = new System.Windows.Threading.DispatcherTimer[100];
        /// <summary>
        /// The order of steps matters. The user and serial number are stored before
        /// InitializeComponent. The splash screen shown here is closed only when Loaded fires. The
        /// service name is read before Set runs. ApplyUserPrevilages comes last, after Set has
        /// configured the menu.
        /// </summary>
        public MainWindow(User user, string SerialNumber)
        {
         
            this.currentUser = user;
            this.SerialNumber = SerialNumber;
            InitializeComponent();

            // The badge starts hidden at zero; CheckNotifications shows it once a count comes
            // back.
            nfBadge.Content = "0";
            nfBadge.Visibility = Visibility.Collapsed;
            // Shows the ProductVersion taken from the version resource of the executing assembly's
            // file.
            VersionBox.Content = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
            // The splash screen shown next stays up until this handler closes it after the window
            // has loaded.
            this.Loaded += new System.Windows.RoutedEventHandler(MainWindow_Loaded);

            DXSplashScreen.Show<AlnoRex.SplashScreenView>(WindowStartupLocation.CenterScreen);
            
            
            // Steps the splash bar from 0 to 99 of 100, with labels "1 %" to "100 %". At 40 ms per
            // step, the constructor holds the UI thread for about 4 seconds (100 × 40 ms) before
            // going on.
            for (int i = 0; i < 100; i++)
            {
                DXSplashScreen.Progress(i, 100);
                DXSplashScreen.SetState($"{i + 1} %");
                Thread.Sleep(40);
            }


            // Puts the user's full name in the header field.
            teUser.Text = user.FullName;
            // ViewModelSource.Create builds a runtime subclass of MyViewModel. Because of that,
            // the cast to MyViewModel in CheckNotifications still succeeds on this DataContext.
            this.DataContext = ViewModelSource.Create<MyViewModel>();
            ShellHelper.TryCreateShortcut("AlnoRexUser", "AlnoRexUser", null);


            // Service-check timer. TimeSpan(0, 0, 30, 0) is days, hours, minutes and seconds, so
            // it ticks every 30 minutes. The first tick comes only after that interval, so the
            // check at startup is the one Set makes.
            dispatch[0] = new System.Windows.Threading.DispatcherTimer();
            dispatch[0].Tick += new EventHandler(CheckServiceConnection);
            dispatch[0].Interval = new System.TimeSpan(0, 0, 30, 0);
            dispatch[0].Start();

          

            // Notification timer. TimeSpan(0, 0, 5, 0) gives 5 minutes. DispatcherTimer raises
            // Tick on the UI thread, which lets the handlers update controls directly.
            dispatch[1] = new System.Windows.Threading.DispatcherTimer();
            dispatch[1].Tick += new EventHandler(CheckNotifications);
            dispatch[1].Interval = new System.TimeSpan(0, 0, 5, 0);
            dispatch[1].Start();

            try
            {
                // Reads the connection file here only to learn the service name; Set clears and
                // rereads it right after. A missing Service table, or a table with no rows, throws
                // (Rows[0] on an empty collection). The dialog then reports it, and servicename
                // stays null.
                ReadXml.IsXmlsExist();
                ReadXml.ReadConnections();


                // servicename is assigned only here. A Refresh that rereads the XML therefore does
                // not change which service RestartService_Click restarts.
                servicename = ReadXml.Connection.Tables["Service"].Rows[0]["ServiceName"].ToString();
            }
            catch (Exception exp)
            {
                DXMessageBox.Show(exp.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Set catches and reports its own failures, so the constructor still reaches
            // ApplyUserPrevilages when configuration loading fails.
            Set();
            ApplyUserPrevilages();
        }

        /// <summary>
        /// Tag given to each new TabModel and passed to some view constructors. It is "0" for most
        /// screens, "Print" for report-folder tabs, and "1" or "2" for the DocUnsent and HDocUnsent
        /// browsers. Handlers that do not assign it reuse whatever the last handler left, which is
        /// null on a fresh window.
        /// </summary>
        public string Type;
        /// <summary>
        /// Windows service name from the Service table of the connection configuration.
        /// RestartService_Click compares it exactly against installed service names.
        /// </summary>
        public string servicename;

        /// <summary>
        /// Set creates this only when the Service row has a non-empty ServerIP. The notification
        /// queries go through it. While it is null they throw inside their own try blocks and
        /// change nothing on screen.
        /// </summary>
        private AlnoRexUser.Functions.RestRequests request;
        /// <summary>
        /// Closes the splash screen opened in the constructor and brings the window to the front
        /// once the window has loaded.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DXSplashScreen.Close();
            this.Activate();
        }

        /// <summary>
        /// Reloads all configuration and rebuilds the window state. It is called from the
        /// constructor and from the Refresh button. Every step runs inside one try block, so the
        /// first failure skips all remaining steps, logs through SetError and shows the message. A
        /// missing table or a non-numeric back-office code are examples of such failures. Because
        /// Tabs is replaced with a new empty collection and rebound, a refresh closes every open
        /// tab.
        /// </summary>
        public void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    #region Read Xmls
                    // All seven datasets are emptied before being refilled below, so the reread
                    // starts from empty sets rather than adding to what the previous Set call
                    // loaded.
                    ReadXml.Connection.Clear();
                    ReadXml.Galaxy.Clear();
                    ReadXml.Settings.Clear();
                    ReadXml.Queries.Clear();
                    ReadXml.ExternalFunctions.Clear();
                    ReadXml.BackOfficeTablesSync.Clear();
                    ReadXml.Parameters.Clear();

                    // The file check runs first. The connection set is read before the others
                    // because the lookups right after the reads use its BackOfficeType and Service
                    // tables.
                    ReadXml.IsXmlsExist();
                    ReadXml.ReadConnections();
                    ReadXml.ReadGalaxy();
                    ReadXml.ReadSettings();
                    ReadXml.ReadQueries();
                    ReadXml.ReadExternalFunctions();
                    ReadXml.ReadBackOfficeTablesSync();
                    ReadXml.ReadParameters();
                    #endregion

                    // Reads the back-office code early. A missing BackOfficeType table or row
                    // throws here, before Tabs or any other window state is reset.
                    var BackOfficeType = ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString();

                    ShowClose = DefaultBoolean.False;
                    Date = DateTime.Now.ToLongDateString();
                    // A fresh collection replaces any existing one; tbcMain is rebound to it near
                    // the end of this method.
                    Tabs = new ObservableCollection<TabModel>();

                    DataTable tableI = ReadXml.Connection.Tables["Service"];
                    DataRow rowI;
                    rowI = tableI.Rows[0];
                    // The REST client is replaced only when ServerIP has text. With an empty
                    // ServerIP the field keeps what it held before, which is null on the first
                    // load.
                    if (!string.IsNullOrEmpty(rowI["ServerIP"].ToString())) request = new AlnoRexUser.Functions.RestRequests();

                    DataTable tableIII = ReadXml.Queries.Tables["OtherTables"];
                    DataTable tableIV = ReadXml.BackOfficeTablesSync.Tables["Table"];
                    DataTable tableV = ReadXml.BackOfficeTablesSync.Tables["Views"];
                    DataTable tableVI = ReadXml.BackOfficeTablesSync.Tables["Buckets"];

                    DataSet tableVIII = ReadXml.Settings;

                    #region GetRptPath
                    // Sets the report root. It uses the configured Path when the RptPath table
                    // exists and its first Path is non-empty. Otherwise it uses the application
                    // base directory plus CrystalReports\, so a base directory ending in "App\"
                    // gives "App\CrystalReports\". Both branches save the result to user settings.
                    if (tableVIII.Tables.Contains("RptPath"))
                    {
                        if (!string.IsNullOrEmpty(tableVIII.Tables["RptPath"].Rows[0]["Path"].ToString()))
                        {
                            AlnoRexUser.Properties.Settings.Default.RptPath = tableVIII.Tables["RptPath"].Rows[0]["Path"].ToString();
                        }
                        else AlnoRexUser.Properties.Settings.Default.RptPath = AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\";
                        AlnoRexUser.Properties.Settings.Default.Save();
                    }
                    else
                    {
                        AlnoRexUser.Properties.Settings.Default.RptPath = AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\";
                        AlnoRexUser.Properties.Settings.Default.Save();
                    }
                    #endregion

                    #region Print Sub Menu
                    // Builds one submenu button per report subfolder. GetDirectories runs before
                    // Items.Clear, so a missing or unreadable folder throws first. The empty catch
                    // then leaves the previous buttons in place.
                    try
                    {
                        string[] DirectoryName = Directory.GetDirectories(AlnoRexUser.Properties.Settings.Default.RptPath).Select(Path.GetFileName).ToArray();
                        hsmPrint.Items.Clear();
                        // Folder names that never get a generic print button. List.Contains
                        // compares case-sensitively, so a folder named "labels" would still get
                        // one.
                        List<string> exceptions = new List<string>();
                        exceptions.Add("ComInvoices");
                        exceptions.Add("FinInvoices");
                        exceptions.Add("ItemInvoices");
                        exceptions.Add("PurInvoices");
                        exceptions.Add("Labels");
                        exceptions.Add("Customers");
                        exceptions.Add("Suppliers");
                        exceptions.Add("Shelves");
                        exceptions.Add("InventoryCommands");
                        exceptions.Add("Invoices");
                        exceptions.Add("PackagingLabel");
                        exceptions.Add("Packaging");
                        exceptions.Add("Lots");
                        exceptions.Add("XVANSummaryReports");
                        exceptions.Add("SerialNumbers");
                        exceptions.Add("LabelsWithSN");

                        // Each subfolder name that is not excluded becomes one button. Buttons
                        // appear in the order GetDirectories returns the folders.
                        foreach (string name in DirectoryName)
                        {
                            if (!exceptions.Contains(name))
                            {
                                HamburgerSubMenuNavigationButton sub = new HamburgerSubMenuNavigationButton();
                                sub.Content = name;
                                // foreach gives each iteration its own name variable. Each
                                // button's lambda therefore opens the folder it was created for,
                                // not the last one in the loop.
                                sub.Click += (object sender, RoutedEventArgs EventArgs) => {
                                    OpenPrintBrowser(sender, EventArgs, name);
                                };

                                hsmPrint.Items.Add(sub);
                            }
                        }
                    }
                    catch (Exception) {}
                    #endregion

                    #region Previleges

                    // Menu items are enabled from module flags in user settings. A grouped item is
                    // enabled when any of its modules is on; for example, this item needs just one
                    // of three order-related flags.
                    hmComInvoices.IsEnabled = (AlnoRexUser.Properties.Settings.Default.OrdersModule || AlnoRexUser.Properties.Settings.Default.PickingModule || AlnoRexUser.Properties.Settings.Default.XVANModule);
                    hmComInvoicesPurchases.IsEnabled = (AlnoRexUser.Properties.Settings.Default.SupplierOrdersModule || AlnoRexUser.Properties.Settings.Default.SupplierReceiptsModule);
                    hmItemInvoices.IsEnabled = (AlnoRexUser.Properties.Settings.Default.InventoriesModule || AlnoRexUser.Properties.Settings.Default.InnerTransfersModule || AlnoRexUser.Properties.Settings.Default.ReplacementModule);
                    hmFinInvoices.IsEnabled = AlnoRexUser.Properties.Settings.Default.CollectionsModule;
                    hmLots.IsEnabled = AlnoRexUser.Properties.Settings.Default.LotsModule;

                    hmXVAN.IsEnabled = AlnoRexUser.Properties.Settings.Default.XVANModule;
                    hmInventoryExport.IsEnabled = AlnoRexUser.Properties.Settings.Default.InventoriesModule;
                    hmBalancesExport.IsEnabled = AlnoRexUser.Properties.Settings.Default.InventoriesModule;
                    hmQuickPlan.IsEnabled = AlnoRexUser.Properties.Settings.Default.QuickPlanModule;
                    hmTruckGPS.IsEnabled = AlnoRexUser.Properties.Settings.Default.TruckGPSModule;
                    hmAppointments.IsEnabled = AlnoRexUser.Properties.Settings.Default.AppointmentsModule;
                    // This item stays disabled whatever the module flags say.
                    hmMerchaidisingSettings.IsEnabled = false;

                    // Order settings follow either of two flags, the same way as the grouped
                    // document items above.
                    hmOrderSettings.IsEnabled = AlnoRexUser.Properties.Settings.Default.OrdersModule || AlnoRexUser.Properties.Settings.Default.XVANModule;
                    hmInventorySettings.IsEnabled = AlnoRexUser.Properties.Settings.Default.InventoriesModule;
                    hmSendInnerTransferSettings.IsEnabled = AlnoRexUser.Properties.Settings.Default.InnerTransfersModule;
                    hmReceiveInnerTransferSettings.IsEnabled = AlnoRexUser.Properties.Settings.Default.InnerTransfersModule;
                    hmSupplierReceiptSettings.IsEnabled = AlnoRexUser.Properties.Settings.Default.SupplierReceiptsModule;
                    hmPickingSettings.IsEnabled = AlnoRexUser.Properties.Settings.Default.PickingModule;
                    hmReplacementSettings.IsEnabled = AlnoRexUser.Properties.Settings.Default.ReplacementModule;
                    #endregion

                    // Parsed as an integer. A non-numeric value throws FormatException, and the
                    // outer catch then skips the connection checks, the tab binding and the
                    // notification check below.
                    var backOffice = Int32.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                    // The service check is synchronous and can hold the UI thread for up to its
                    // 30-second timeout. The mobile and back-office checks and GetNotifications
                    // are async void: each runs to its first await, Set carries on, and their
                    // results update the window later.
                    CheckServiceConnection();
                    CheckMobileConnection();
                    CheckBackOfficeConnection();
                    GetNotifications();

                    // Only codes 0, 1, 2 and 4 start a back-office test, and each test writes the
                    // shared ConnectApp indicators. Any other code, such as 3, starts none and
                    // leaves those indicators as they were.
                    if (backOffice == 2)
                        SENTest();
                    else if (backOffice == 1)
                        PylonTest();
                    else if (backOffice == 0)
                        RExTest();
                    else if (backOffice == 4)
                        Soft1Test();

                    // Shows the date computed at the start of this call.
                    dateTxtBox.Content = Date;
                    // Binds the tab control to the new Tabs collection and applies the stored
                    // selection.
                    tbcMain.ItemsSource = Tabs;
                    tbcMain.SelectedItem = CurrentTab;

                    // Runs the first notification check now, because the 5-minute timer ticks only
                    // after its interval. GetNotifications was started above without being
                    // awaited, so NotificationsIDs may still be null on this pass, in which case
                    // no toasts are raised.
                    CheckNotifications();
                }
            }
            catch (Exception exp)
            {
                // Logs the full exception text under the InitializeMainWindow tag, then shows only
                // the message to the user.
                AlnoRexUser.Functions.SetError.NewError("InitializeMainWindow", exp?.ToString() ?? "", exp.Message);
                DXMessageBox.Show(exp.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        #region Menu Buttons Events

        /// <summary>
        /// Shows the pattern most menu handlers share. The handler builds the view, wraps it in a
        /// TabModel, then searches Tabs for a tab with the same Title. On a match it selects the
        /// existing tab and drops the new view, although that view's constructor has already run.
        /// Otherwise it adds and selects the new tab. Setting CurrentTab after SelectedItem also
        /// makes the tab area visible.
        /// </summary>
        private void OpenBrowsers(object sender, RoutedEventArgs e)
        {
            Type myType;


            Type = "0";
            myType = typeof(Browsers);
            // CreateInstance picks the public constructor that matches the argument list, here one
            // taking this window. If none matches, it throws MissingMethodException, which this
            // handler does not catch.
            var myInstance = Activator.CreateInstance(myType, this);


            // The title passed to TabModel and the literal searched for below must stay identical,
            // otherwise every click adds another copy of the tab.
            TabModel mypage = new TabModel("Προβολές", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Προβολές")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Print-parameters browser, opened or reselected by title with the Type tag "0".
        /// </summary>
        private void OpenPrintParameters(object sender, RoutedEventArgs e)
        {
            Type myType;


            Type = "0";
            myType = typeof(PrintParametersBrowser);
            var myInstance = Activator.CreateInstance(myType, this);


            TabModel mypage = new TabModel("Παράμετροι Εκτύπωσης", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Παράμετροι Εκτύπωσης")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Called by the print submenu buttons built in Set, with the folder name as Label. Label
        /// goes both to the PrintBrowser constructor and into the title, so each folder gets its
        /// own tab. A folder "Stock" gives a title ending in " Stock", and clicking that button
        /// again reselects the same tab.
        /// </summary>
        private void OpenPrintBrowser(object sender, RoutedEventArgs e, String Label)
        {
            Type myType;


            Type = "Print";
            myType = typeof(PrintBrowser);
            var myInstance = Activator.CreateInstance(myType, this, Label);


            TabModel mypage = new TabModel("Εκτυπωτικά " + Label, DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Εκτυπωτικά " + Label)
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Removing the tab from the bound collection updates tbcMain. The selection change that
        /// follows writes CurrentTab. When the last tab goes, the null selection hides the tab
        /// area.
        /// </summary>
        private void CloseTabClick(object sender, RoutedEventArgs e)
        {
            if (CurrentTab != null)
                Tabs.Remove(CurrentTab);
        }
        /// <summary>
        /// Removes the hidden tab from whatever list tbcMain is bound to, at the index the event
        /// reports. If ItemsSource is not an IList, nothing is removed.
        /// </summary>
        private void dXTabWorkspace_TabHidden(object sender, TabControlTabHiddenEventArgs e)
        {
            DXTabControl control = (DXTabControl)sender;
            IList collection = control.ItemsSource as IList;
            if (collection != null)
            {
                // Delay removing to allow the system to complete visual updating  
                Dispatcher.BeginInvoke(new System.Action(() => collection.RemoveAt(e.TabIndex)), System.Windows.Threading.DispatcherPriority.Render);
            }
        }
        /// <summary>
        /// Connections screen, built with only this window. It is reused by title like the other
        /// screens.
        /// </summary>
        private void OpenConnectionsScreen(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(ConnectionsScreen);
            var myInstance = Activator.CreateInstance(myType, this);


            TabModel mypage = new TabModel("Συνδέσεις", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Συνδέσεις")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Document views in this group take a key string, this window and the Type tag. Here the
        /// key is "ComInvoices" and the tag is "0".
        /// </summary>
        private void OpenComInvoices(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(ComInvoices);
            var myInstance = Activator.CreateInstance(myType, "ComInvoices", this, Type);


            TabModel mypage = new TabModel("Παραστατικά Πωλήσεων", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Παραστατικά Πωλήσεων")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Purchase document view. Its key is "OpenComInvoicesPurchases", while the neighbouring
        /// document views pass their bare class name as the key.
        /// </summary>
        private void OpenComInvoicesPurchases(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(ComInvoicesPurchases);
            var myInstance = Activator.CreateInstance(myType, "OpenComInvoicesPurchases", this, Type);


            TabModel mypage = new TabModel("Παραστατικά Αγορών", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Παραστατικά Αγορών")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Item document view with key "ItemInvoices". It follows the same reuse-by-title rule.
        /// </summary>
        private void OpenItemInvoices(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(ItemInvoices);
            var myInstance = Activator.CreateInstance(myType, "ItemInvoices", this, Type);


            TabModel mypage = new TabModel("Παραστατικά Ειδών", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Παραστατικά Ειδών")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Financial document view with key "FinInvoices" and tag "0".
        /// </summary>
        private void OpenFinInvoices(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(FinInvoices);
            var myInstance = Activator.CreateInstance(myType, "FinInvoices", this, Type);


            TabModel mypage = new TabModel("Οικονομικά Παραστατικά", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Οικονομικά Παραστατικά")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Here the constructor receives the tab title text itself as its key. The same literal is
        /// written three times, and only the TabModel title and the search copy must match for
        /// reuse to work.
        /// </summary>
        private void OpenInventoryExport(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(InventoryExport);
            var myInstance = Activator.CreateInstance(myType, "Προβολή Καταμετρήσεων", this, Type);


            TabModel mypage = new TabModel("Προβολή Καταμετρήσεων", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Προβολή Καταμετρήσεων")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Balance-export view. Like the inventory export, its title literal is also its
        /// constructor key.
        /// </summary>
        private void OpenBalancesExport(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(BalancesExport);
            var myInstance = Activator.CreateInstance(myType, "Τακτοποίηση Υπολοίπων ERP", this, Type);


            TabModel mypage = new TabModel("Τακτοποίηση Υπολοίπων ERP", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Τακτοποίηση Υπολοίπων ERP")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// The type is written with its namespace, and the view is built with the title and this
        /// window but not the Type tag. Type is still set to "0" for the TabModel.
        /// </summary>
        private void OpenItems(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(AlnoRexWMS.Views.Items);
            var myInstance = Activator.CreateInstance(myType, "Είδη", this);


            TabModel mypage = new TabModel("Είδη", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Είδη")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Customer list, built with its title and this window.
        /// </summary>
        private void OpenCustomers(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(Customers);
            var myInstance = Activator.CreateInstance(myType, "Πελάτες", this);


            TabModel mypage = new TabModel("Πελάτες", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Πελάτες")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Appointment browser. The Set method enables or disables the appointments menu item from
        /// its module flag.
        /// </summary>
        private void OpenAppointments(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(AppointmentsBrowser);
            var myInstance = Activator.CreateInstance(myType, "Επισκέψεις Πελατών", this);


            TabModel mypage = new TabModel("Επισκέψεις Πελατών", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Επισκέψεις Πελατών")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// No title search is done here. found stays false, so every click adds another designer
        /// tab with a new instance.
        /// </summary>
        private void OpenReportDesigner(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(ReportDesigner);
            var myInstance = Activator.CreateInstance(myType, this);

            TabModel mypage = new TabModel("Report Designer", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Supplier list, built with its title and this window.
        /// </summary>
        private void OpenSuppliers(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(Suppliers);
            var myInstance = Activator.CreateInstance(myType, "Προμηθευτές", this);


            TabModel mypage = new TabModel("Προμηθευτές", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Προμηθευτές")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Lot view, built with its title and this window.
        /// </summary>
        private void OpenLot(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(Lot);
            var myInstance = Activator.CreateInstance(myType, "Παρτίδες", this);


            TabModel mypage = new TabModel("Παρτίδες", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Παρτίδες")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Settings screens from here on take only this window as their constructor argument.
        /// </summary>
        private void OpenOrderSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(OrderSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Παραγγελιών", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Παραγγελιών")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Inventory settings, reused by title.
        /// </summary>
        private void OpenInventorySettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(InventorySettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Απογραφών", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Απογραφών")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Settings for sending inner transfers. The receiving side has its own handler and its own
        /// title.
        /// </summary>
        private void OpenSendInnerTranferSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(SendInnerTransferSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Αποστολής Ενδοδιακινήσεων", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Αποστολής Ενδοδιακινήσεων")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Settings for receiving inner transfers. Its title differs from the sending screen, so
        /// both can be open at the same time.
        /// </summary>
        private void OpenReceiveInnerTranferSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(ReceiveInnerTransferSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Παραλαβής Ενδοδιακινήσεων", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Παραλαβής Ενδοδιακινήσεων")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Settings for receiving from suppliers, reused by title.
        /// </summary>
        private void OpenReceiveFromSupplierSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(ReceiveFromSupplierSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Παραλαβής Από Προμηθευτή", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Παραλαβής Από Προμηθευτή")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Uses the ReplacementSettings type from the AlnoRex.Views namespace, written out with its
        /// namespace.
        /// </summary>
        private void OpenReplacementSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(AlnoRex.Views.ReplacementSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Αναπλήρωσης", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Αναπλήρωσης")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Merchandising settings. Set keeps the menu item for this screen disabled, but the
        /// handler itself opens the tab whenever it is invoked.
        /// </summary>
        private void OpenMerchandisingSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(MerchandisingSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Merchandising", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Merchandising")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Picking settings, reused by title.
        /// </summary>
        private void OpenPickingSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(PickingSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Συλλογή ειδών(Picking)", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Συλλογή ειδών(Picking)")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Miscellaneous general settings, reused by title.
        /// </summary>
        private void OpenGenSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(GenSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Λοιπές Γενικές Ρυθμίσεις", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Λοιπές Γενικές Ρυθμίσεις")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Email settings, reused by title.
        /// </summary>
        private void OpenEmailSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(EmailSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Email", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Email")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Print settings, reused by title.
        /// </summary>
        private void OpenPrintSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(PrintSettings);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Ρυθμίσεις Εκτύπωσης", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Ρυθμίσεις Εκτύπωσης")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// DoubleGridBrowser serves two screens. This one passes the key "DocUnsent" with Type "1".
        /// OpenHDocUnsent passes "HDocUnsent" with Type "2" under a different title, so both can be
        /// open at once.
        /// </summary>
        private void OpenDocUnsent(object sender, RoutedEventArgs e)
        {
            Type myType = typeof(DoubleGridBrowser);


            Type = "1";
            var myInstance = Activator.CreateInstance(myType, "DocUnsent", this);

            TabModel mypage = new TabModel("Κολλημένα Παραστατικά", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Κολλημένα Παραστατικά")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// The second DoubleGridBrowser screen, distinguished from the one above by its key and its
        /// Type tag "2".
        /// </summary>
        private void OpenHDocUnsent(object sender, RoutedEventArgs e)
        {
            Type myType = typeof(DoubleGridBrowser);
            Type = "2";
            var myInstance = Activator.CreateInstance(myType, "HDocUnsent", this);


            TabModel mypage = new TabModel("Κολλημένα Οικονομικά Παραστατικά", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Κολλημένα Οικονομικά Παραστατικά")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Error list, built from CustomBrowsers with the key "Errors" and the Type tag "0".
        /// </summary>
        private void OpenErrors(object sender, RoutedEventArgs e)
        {
            Type myType = typeof(CustomBrowsers);
            Type = "0";
            var myInstance = Activator.CreateInstance(myType, "Errors", this, Type);


            TabModel mypage = new TabModel("Σφάλματα", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Σφάλματα")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Type is not assigned here, so this TabModel gets whatever tag the previous handler left,
        /// or null if none has run yet.
        /// </summary>
        private void OpenQuickPlan(object sender, RoutedEventArgs e)
        {
            Type myType = typeof(QuickPlanView);
            var myInstance = Activator.CreateInstance(myType, this);


            TabModel mypage = new TabModel("Γρήγορο Σχέδιο", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Γρήγορο Σχέδιο")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }

        }
        /// <summary>
        /// Like the plan view above, this handler leaves Type as the last handler set it.
        /// </summary>
        private void OpenQuickDocs(object sender, RoutedEventArgs e)
        {
            Type myType = typeof(QuickDocs);
            var myInstance = Activator.CreateInstance(myType, this);


            TabModel mypage = new TabModel("Παραγγελίες", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Παραγγελίες")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }

        }
        /// <summary>
        /// Truck position view, built with only this window and reused by title.
        /// </summary>
        private void OpenTruckPins(object sender, RoutedEventArgs e)
        {
            Type myType = typeof(TruckPins);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Προβολή Αυτοκινήτων", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Προβολή Αυτοκινήτων")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// No title search is done here. found stays false, so each click adds another route tab.
        /// </summary>
        private void OpenTruckRoutes(object sender, RoutedEventArgs e)
        {
            Type myType = typeof(TruckRoutes);
            var myInstance = Activator.CreateInstance(myType, this);



            TabModel mypage = new TabModel("Προβολή Δρομολογίου", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Wrapped in a try with an empty catch. A failure while building the view or the tab
        /// leaves the window unchanged and shows nothing to the user.
        /// </summary>
        private void OpenCustomersPins(object sender, RoutedEventArgs e)
        {
            try
            {
                Type myType = typeof(CustomersPins);
                var myInstance = Activator.CreateInstance(myType, this);



                TabModel mypage = new TabModel("Θέσεις Πελατών", DefaultBoolean.False, (UserControl)myInstance, Type);
                bool found = false;
                foreach (TabModel p in Tabs)
                {
                    if (p.Title == "Θέσεις Πελατών")
                    {
                        mypage = p;
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    tbcMain.SelectedItem = mypage;
                    CurrentTab = mypage;
                }
                else
                {
                    Tabs.Add(mypage);
                    tbcMain.SelectedItem = mypage;
                    CurrentTab = mypage;
                }
            }
            catch(Exception) { }
        }
        /// <summary>
        /// Opens a modal authentication window owned by this window instead of a tab. The handler
        /// does not return until that dialog closes.
        /// </summary>
        private void OpenDeviceScreen(object sender, RoutedEventArgs e)
        {
            AuthenticateWindow xAuthenticateWindow = new AuthenticateWindow(this);
            xAuthenticateWindow.ShowDialog();
        }
        private void OpenHelpScreen(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Summary report view, built with the key "OpenSummaryReport", this window and the tag
        /// "0".
        /// </summary>
        private void OpenSummaryReport(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(XVANSummaryReports);
            var myInstance = Activator.CreateInstance(myType, "OpenSummaryReport", this, Type);


            TabModel mypage = new TabModel("Συγκεντρωτικά Δελτία", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Συγκεντρωτικά Δελτία")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Print form variables view from the AlnoRex.Views namespace, with key
        /// "OpenXPrintFormVariables".
        /// </summary>
        private void OpenXPrintFormVariables(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(AlnoRex.Views.XPrintFormVariables);
            var myInstance = Activator.CreateInstance(myType, "OpenXPrintFormVariables", this, Type);


            TabModel mypage = new TabModel("Μεταβλητές Φόρμας", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Μεταβλητές Φόρμας")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Collections print form variables, a separate view and title from the plain form
        /// variables above.
        /// </summary>
        private void OpenXPrintCollectionsFormVariables(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(AlnoRex.Views.XPrintCollectionsFormVariables);
            var myInstance = Activator.CreateInstance(myType, "OpenXPrintCollectionsFormVariables", this, Type);


            TabModel mypage = new TabModel("Μεταβλητές Φόρμας Εισπράξεων", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Μεταβλητές Φόρμας Εισπράξεων")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// HTML print form variables view, built with key "OpenXPrintFormVariablesHTML".
        /// </summary>
        private void OpenXPrintFormVariablesHTML(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(XVANPrintFormVariablesHTML);
            var myInstance = Activator.CreateInstance(myType, "OpenXPrintFormVariablesHTML", this, Type);


            TabModel mypage = new TabModel("Μεταβλητές Html Φόρμας", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Μεταβλητές Html Φόρμας")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        /// <summary>
        /// Extra REST settings view, built with key "OpenRestXVanSettings" and reused by title.
        /// </summary>
        private void OpenRestXVanSettings(object sender, RoutedEventArgs e)
        {
            Type myType;
            Type = "0";
            myType = typeof(AlnoRex.Views.XVanRestSettings);
            var myInstance = Activator.CreateInstance(myType, "OpenRestXVanSettings", this, Type);


            TabModel mypage = new TabModel("Λοιπές Ρυθμίσείς XVAN", DefaultBoolean.False, (UserControl)myInstance, Type);
            bool found = false;
            foreach (TabModel p in Tabs)
            {
                if (p.Title == "Λοιπές Ρυθμίσείς XVAN")
                {
                    mypage = p;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
            else
            {
                Tabs.Add(mypage);
                tbcMain.SelectedItem = mypage;
                CurrentTab = mypage;
            }
        }
        #endregion
        #region CheckConnections
        /// <summary>
        /// Timer form of the service check; its body matches the parameterless overload below.
        /// Failures here show a dialog on every 30-minute tick for as long as the service stays
        /// unreachable.
        /// </summary>
        private void CheckServiceConnection(object sender, EventArgs e)
        {
            try
            {
                WebClient x = new WebClient();
                DataTable tableI = ReadXml.Connection.Tables["Service"];
                DataRow rowI;
                rowI = tableI.Rows[0];
                // Probes the /Help path under the configured ServerIP.
                string address = rowI["ServerIP"].ToString() + "/Help";

                HttpWebResponse response = null;
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(address);
                    // The limit is 30,000 ms. GetResponse is synchronous, so the UI thread waits
                    // up to 30 seconds.
                    request.Timeout = 30000;
                    response = (HttpWebResponse)request.GetResponse();
                    // HttpWebRequest throws WebException for error statuses such as 404 or 500, so
                    // those go to the catch. This else branch sees only other non-error statuses.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        ServiceCheckUp.IsVisible = true;
                        ServiceCheckDown.IsVisible = false;
                        response.Close();
                    }
                    else
                    {
                        ServiceCheckUp.IsVisible = false;
                        ServiceCheckDown.IsVisible = true;
                        response.Close();
                    }
                }
                catch (Exception exp)
                {
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    AlnoRexUser.Functions.SetError.NewError("CheckServiceConnection", exp?.ToString() ?? "", exp.Message);
                    response?.Close();
                    var result = DXMessageBox.Show(exp.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception exp)
            {
                DXMessageBox.Show(exp.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Called by Set. It makes the same probe and the same indicator updates as the timer
        /// overload above.
        /// </summary>
        private void CheckServiceConnection()
        {
            try
            {
                WebClient x = new WebClient();
                DataTable tableI = ReadXml.Connection.Tables["Service"];
                DataRow rowI;
                rowI = tableI.Rows[0];
                string address = rowI["ServerIP"].ToString() + "/Help";

                HttpWebResponse response = null;
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(address);
                    request.Timeout = 30000;
                    response = (HttpWebResponse)request.GetResponse();
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        ServiceCheckUp.IsVisible = true;
                        ServiceCheckDown.IsVisible = false;
                        response.Close();
                    }
                    else
                    {
                        ServiceCheckUp.IsVisible = false;
                        ServiceCheckDown.IsVisible = true;
                        response.Close();
                    }
                }
                catch (Exception exp)
                {
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    AlnoRexUser.Functions.SetError.NewError("CheckServiceConnection", exp?.ToString() ?? "", exp.Message);
                    response?.Close();
                    var result = DXMessageBox.Show(exp.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception exp)
            {
                DXMessageBox.Show(exp.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// A result of exactly 1 means reachable; any other value shows the down indicator. On an
        /// exception it shows and logs the message, but the indicators keep their previous state,
        /// unlike the back-office check.
        /// </summary>
        private async void CheckMobileConnection()
        {
            try
            {
                var request = new AlnoRexUser.Functions.RestRequests();
                var result = await request.CheckMobileConnection();

                if (result == 1)
                {
                    ConnectMobileCheckUp.IsVisible = true;
                    ConnectMobileCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectMobileCheckUp.IsVisible = false;
                    ConnectMobileCheckDown.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Set Connections");
                AlnoRexUser.Functions.SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Uses the same rule that 1 means up. Here an exception also switches to the down
        /// indicator before reporting.
        /// </summary>
        private async void CheckBackOfficeConnection()
        {
            try
            {
                var request = new AlnoRexUser.Functions.RestRequests();
                var result = await request.CheckBackOfficeConnection();

                if (result == 1)
                {
                    ConnectBOCheckUp.IsVisible = true;
                    ConnectBOCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectBOCheckUp.IsVisible = false;
                    ConnectBOCheckDown.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ConnectBOCheckUp.IsVisible = false;
                ConnectBOCheckDown.IsVisible = true;
                DXMessageBox.Show(ex.Message, "Set Connections");
                AlnoRexUser.Functions.SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Set runs this test for back-office code 0. Every back-office test writes the same
        /// ConnectApp indicators. This test and the code-4 test show the full exception text; the
        /// other two show only the message.
        /// </summary>
        private async void RExTest()
        {
            try
            {
                var request = new AlnoRexUser.Functions.RestRequests();
                var result = await request.RExTest();

                if (result == 1)
                {
                    ConnectAppCheckUp.IsVisible = true;
                    ConnectAppCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectAppCheckUp.IsVisible = false;
                    ConnectAppCheckDown.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                AlnoRexUser.Functions.SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Back-office test that Set runs for code 2. It shows only the exception message on
        /// failure.
        /// </summary>
        private async void SENTest()
        {
            try
            {
                var request = new AlnoRexUser.Functions.RestRequests();
                var result = await request.SENTest();

                if (result == 1)
                {
                    ConnectAppCheckUp.IsVisible = true;
                    ConnectAppCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectAppCheckUp.IsVisible = false;
                    ConnectAppCheckDown.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                AlnoRexUser.Functions.SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Back-office test that Set runs for code 1. It sets the down indicator and logs on
        /// failure.
        /// </summary>
        private async void PylonTest()
        {
            try
            {
                var request = new AlnoRexUser.Functions.RestRequests();
                var result = await request.PylonTest();

                if (result == 1)
                {
                    ConnectAppCheckUp.IsVisible = true;
                    ConnectAppCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectAppCheckUp.IsVisible = false;
                    ConnectAppCheckDown.IsVisible = true;
                }

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                AlnoRexUser.Functions.SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Back-office test that Set runs for code 4. Like the code-0 test, it shows the full
        /// exception text.
        /// </summary>
        private async void Soft1Test()
        {
            try
            {
                var request = new AlnoRexUser.Functions.RestRequests();
                var result = await request.Soft1Test();

                if (result == 1)
                {
                    ConnectAppCheckUp.IsVisible = true;
                    ConnectAppCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectAppCheckUp.IsVisible = false;
                    ConnectAppCheckDown.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                AlnoRexUser.Functions.SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }
        #endregion

        #region ApplyPrevileges
        /// <summary>
        /// Opens a modal dialog. Exceptions from creating or showing it go only to the console.
        /// </summary>
        private async void clearMbSyncErrorClick(object sender, RoutedEventArgs e)
        {
            try{
                var window = new ClearMbSyncerrorWindow();
                window.ShowDialog();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Only a user type whose Description is exactly "User" (case-sensitive) loses the
        /// sync-error item and the report designer entry; any other type keeps both. Set never
        /// touches these two controls, so the hiding survives a Refresh.
        /// </summary>
        public void ApplyUserPrevilages()
        {
            if (currentUser.usertype.Description == "User")
            {
                clearMbSyncError.IsVisible = false;
                hmnReportDesigner.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Other Events
        /// <summary>
        /// Keeps CurrentTab in step with the user's selection. When nothing is selected it passes
        /// null, which lets the CurrentTab setter hide the tab area.
        /// </summary>
        private void TbcMain_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            CurrentTab = tbcMain.SelectedItem as TabModel;
        }
        /// <summary>
        /// Reruns the full Set. It rereads configuration, rebuilds the print menu, reruns the
        /// checks and closes all open tabs by replacing Tabs.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        /// <summary>
        /// Restarts the service named in servicename, on the UI thread. A running service is
        /// stopped and then started, with up to 60 seconds allowed for each state, so the window
        /// can freeze for two minutes. A service in any other state is only started.
        /// </summary>
        private void RestartService_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Using LINQ to get a ServiceController for 
                //  the service
                ServiceController myService = ServiceController.GetServices()
                  .FirstOrDefault(s => s.ServiceName == servicename);
                // Reached when no installed service has that exact name, including when
                // servicename stayed null because the constructor could not read it.
                if (myService == null)
                {
                    var result = DXMessageBox.Show("Δεν έχετε κάνει εγκατάσταση της υπηρεσίας", "Εγκατάσταση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                }
                else
                {
                    try
                    {
                        int millisec1 = Environment.TickCount;
                        TimeSpan timeout = TimeSpan.FromMilliseconds(60000);

                        // Check if the service is running
                        if (myService.Status == ServiceControllerStatus.Running)
                        {
                            // Stop the service
                            myService.Stop();
                            // WaitForStatus throws once the 60-second wait runs out. That error,
                            // like a refused Stop or Start, lands in the inner catch and is shown
                            // as a message.
                            myService.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                            // Now, start the service
                            myService.Start();
                            myService.WaitForStatus(ServiceControllerStatus.Running, timeout);

                            var result = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);

                        }
                        else
                        {
                            // Start the service
                            myService.Start();
                            myService.WaitForStatus(ServiceControllerStatus.Running, timeout);

                            var result = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    catch (Exception exp)
                    {
                        var result = DXMessageBox.Show(exp.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }

                }
            }
            catch (Exception exp)
            {
                DXMessageBox.Show(exp.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// The expanded menu gives the logo 250 units of width and the compact menu 150. Other
        /// states leave the width unchanged.
        /// </summary>
        private void HamburgerMenu_ViewStateChanged(object sender, HamburgerMenuViewStateChangedEventArgs e)
        {
            if (e.NewState == HamburgerMenuViewState.Expanded) liImage.Width = 250;
            else if (e.NewState == HamburgerMenuViewState.Compact) liImage.Width = 150;
        }

        /// <summary>
        /// Opens a fixed web page through the shell. UseShellExecute must be true so the address
        /// goes to the default browser rather than being started as a program. Failures go only to
        /// the console.
        /// </summary>
        private void ImageEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = "http://www.vendor.example", UseShellExecute = true });
            }
            catch (Exception eee)
            {
                Console.WriteLine(eee);
            }
        }
        /// <summary>
        /// Answering No cancels the close. If the dialog itself throws, Cancel stays false and the
        /// window closes.
        /// </summary>
        private void ThemedWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                var result = DXMessageBox.Show("Έξοδος από το AlnoRex;", "Κλείσιμο εφαρμογής", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp);
            }
        }
        /// <summary>
        /// Ctrl+W closes the current tab. The test uses Keyboard.IsKeyDown rather than e.Key, so
        /// any key pressed while Ctrl and W are held also closes a tab. e.Handled is left false, so
        /// the key keeps routing to other handlers.
        /// </summary>
        private async void HamburgerMenu_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.W))
                    {
                        if (CurrentTab != null)
                        {
                            Tabs.Remove(CurrentTab);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                DXMessageBox.Show(exp.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Timer entry point. CheckNotifications is async void, so this catch sees only exceptions
        /// thrown before its first await; later ones are handled inside that method.
        /// </summary>
        private void CheckNotifications(object sender, EventArgs e)
        {
            try
            {
                CheckNotifications();
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp);
            }
        }

        /// <summary>
        /// Runs up to three queries. The count query sets the badge. Then, once NotificationsIDs is
        /// known, it asks for unread IDs outside that list, appends them, loads their date and
        /// text, and raises one toast per row. Single quotes in the username are doubled before it
        /// goes into the filter, so ab'c becomes ab''c.
        /// </summary>
        public async void CheckNotifications()
        {
            try
            {
                var dsTemp = await request.FillMobileCombobox("count(*)", "Notifications where ForUser='" + (currentUser.Username ?? "").Replace("'", "''") + "' and isdeleted=0 and isread=0");
                // The badge hides only when no table or row comes back. A returned count of 0
                // still takes the else branch and shows a visible 0.
                if (dsTemp == null || dsTemp.Tables.Count == 0 || dsTemp.Tables[0].Rows.Count == 0)
                {
                    nfBadge.Content = "0";
                    nfBadge.Visibility = Visibility.Collapsed;
                }
                else
                {
                    nfBadge.Content = dsTemp.Tables[0].Rows[0][0].ToString();
                    nfBadge.Visibility = Visibility.Visible;

                    // Now check for new messages and show a notification
                    if (NotificationsIDs != null)
                    {
                        // This query builds a comma-separated list of this user's unread notification IDs
                        // that are not already in NotificationsIDs. FOR XML PATH('') joins the
                        // rows as ",12,15", and STUFF(list,1,1,'') removes the leading comma,
                        // giving "12,15". The "id not in" clause is left out when NotificationsIDs
                        // is empty, because "id not in()" is rejected by the server.
                        var dsNotifications = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  ',' + cast(Notifications.ID as varchar(16)) as [text()]", "Notifications where ForUser='" + (currentUser.Username ?? "").Replace("'", "''") + "' and isdeleted=0 and isread=0" + (NotificationsIDs == "" ? "" : " and id not in(" + NotificationsIDs + ")") + " for xml path('')) as Sub(list)");
                        // An empty list here means there are no new unread notifications, so
                        // nothing is appended or shown.
                        if (!string.IsNullOrEmpty(dsNotifications.Tables[0].Rows[0][0].ToString()))
                        {
                            // Appends the new IDs: "12,15" plus "18,20" gives "12,15,18,20", and
                            // from an empty list the result is just "18,20". Once appended, these
                            // IDs raise no further toasts until GetNotifications rebuilds the
                            // list.
                            NotificationsIDs = (NotificationsIDs == "" ? "" : NotificationsIDs + ",") + dsNotifications.Tables[0].Rows[0][0].ToString();
                            // Loads the date and text for exactly the new IDs, reusing the same
                            // comma list inside ID in(...).
                            var dsNewNotification = await request.FillMobileCombobox("CDATE,Notification", "Notifications where ID in(" + dsNotifications.Tables[0].Rows[0][0].ToString() + ")");
                            // Each row becomes one toast: the notification text goes first and its
                            // CDATE fills the title argument.
                            foreach (DataRow rw in dsNewNotification.Tables[0].Rows)
                            {
                                ((MyViewModel)this.DataContext).Show(rw["Notification"].ToString(), rw["CDATE"].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Failures are only logged, and the badge keeps whatever it last showed. They
                // include a null request or a missing notification service.
                AlnoRexUser.Functions.SetError.NewError("CheckNotifications", exp?.ToString() ?? "", exp.Message);

            }
        }

        /// <summary>
        /// Opens the notification list as a modeless window owned by this one. Each click creates a
        /// new window, so several can be open at once.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                AlnoRex.Windows.NotificationWindow x = new AlnoRex.Windows.NotificationWindow(this);
                x.Show();
            }
            catch (Exception exp)
            {
                DXMessageBox.Show(exp.Message, "Αδυναμία Φόρτωσης Ειδοποιήσεων!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Set calls this without awaiting it, again on every Refresh. Each call resets the seen
        /// list to the notifications unread at that moment, so those never raise a toast
        /// afterwards.
        /// </summary>
        public async void GetNotifications()
        {
            try
            {
                // Collects the IDs of notifications that are unread when this runs, in the same
                // ",id,id" form with the leading comma stripped. CheckNotifications later treats
                // only IDs outside this list as new. An empty result leaves NotificationsIDs
                // empty, and then every later unread notification counts as new.
                var dsNotifications = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  ',' + cast(Notifications.ID as varchar(16)) as [text()]", "Notifications where ForUser='" + (currentUser.Username ?? "").Replace("'", "''") + "' and isdeleted=0 and isread=0 for xml path('')) as Sub(list)");
                // The joined ID list sits in the first column of the first row. If the query
                // throws, for example with a null request, NotificationsIDs keeps its old value
                // and the error goes only to the console.
                NotificationsIDs = dsNotifications.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }
        #endregion


        /// <summary>
        /// Opens the licensing window modally with the serial number and user given to this window.
        /// Any failure to build or show it is reported in a dialog.
        /// </summary>
        private void VersionBox_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var window = new AlnoRexUser.Windows.LicencingWindow(SerialNumber, currentUser, null, this);
                window.ShowDialog();
            }
            catch (Exception exp)
            {
                DXMessageBox.Show(exp.Message, "Αδυναμία Φόρτωσης Άδειας!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region MyViewModel
        /// <summary>
        /// View model used as the window's DataContext. It gives code-behind access to an
        /// INotificationService through ViewModelBase's ServiceContainer.
        /// </summary>
        public class MyViewModel : ViewModelBase
        {

            public void Show(string notificationText, String title)
            {
                // PreferLocal searches this view model's own container before parent ones. If no
                // service is registered, srv is null and the next line throws; CheckNotifications
                // catches and logs that.
                INotificationService srv = this.ServiceContainer.GetService<INotificationService>(ServiceSearchMode.PreferLocal);
                // The text fills the first line and the title argument the second. The third line
                // is empty and no image is used.
                INotification notification = srv.CreatePredefinedNotification(notificationText, title, "", null);
                // ShowAsync is not awaited, so Show returns without waiting for the toast to be
                // shown or dismissed.
                notification.ShowAsync();
            }
        }
        #endregion
    }

}
