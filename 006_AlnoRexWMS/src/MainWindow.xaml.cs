/*
 * Hosts the main shell of a warehouse management client: a hamburger menu whose handlers open
 * screens as tabs in tbcMain, indicators for the service, mobile, back-office and application
 * connections, and a notification badge. The constructor shows a splash, starts two
 * DispatcherTimers and calls Set. Set rereads every ReadXml configuration set, replaces the tab
 * collection, sets up the shared REST client, fills the print submenu from report folders and
 * starts the connection checks. Most openers look for an open tab with the same title before
 * adding one. The closing paths call the server for packaging tabs and ask for confirmation on
 * invoice detail tabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.WindowsUI;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Views;
using AlnoRexWMS.Windows;
using AlnoRexUser;
using AlnoRexUser.Windows;
using Binding = System.Windows.Data.Binding;
using MenuItem = System.Windows.Controls.MenuItem;

namespace AlnoRexWMS
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ThemedWindow
    {
        #region -   Properties   -

        /// <summary>
        /// Type code of the tab being opened. Each opener overwrites it and passes it to TabModel,
        /// and some views also take it in their constructor. The values set here are "0" for most
        /// screens, "1" for the two DoubleGridBrowser tabs and "Print" for print browsers. The
        /// close paths look for "Pkg".
        /// </summary>
        public string Type;
        /// <summary>
        /// Filled by Set with DateTime.Now.ToLongDateString() in the current culture and shown in
        /// dateTxtBox. It changes only when Set runs again.
        /// </summary>
        public virtual string Date { get; set; }
        /// <summary>
        /// Comma-separated IDs of the current user's unread, undeleted notifications, built by
        /// GetNotifications. It keeps its earlier value when that query fails.
        /// </summary>
        public string NotificationsIDs { get; set; }

        /// <summary>
        /// Windows service name from the Service table of the connection XML. It is read once in
        /// the constructor and used by RestartService_Click to find the service. It stays null if
        /// reading the XML failed there.
        /// </summary>
        public string servicename;

        /// <summary>
        /// Shared REST client used for notification queries, the pallet-mode lookup, item-to-area
        /// linking and packaging calls from the close paths. Set creates a new one only when the
        /// configured ServerIP is non-empty. Otherwise the field keeps its earlier value, which is
        /// null on first start.
        /// </summary>
        private RestRequests request;

        /// <summary>
        /// Items source of tbcMain. Set replaces the whole collection on each refresh and binds the
        /// new one at its end, so only the latest instance drives the visible tabs.
        /// </summary>
        public ObservableCollection<TabModel> Tabs { get; set; }

        /// <summary>
        /// Backing store for CurrentTab. Assigning it directly skips the visibility update that the
        /// CurrentTab setter performs.
        /// </summary>
        public TabModel _CurrentTab { get; set; }

        /// <summary>
        /// Selected tab, kept in step with tbcMain by TbcMain_SelectionChanged and by the openers.
        /// Setting it also shows or hides the tab control: a null value, or an empty Tabs, hides
        /// it.
        /// </summary>
        public TabModel CurrentTab
        {
            get => _CurrentTab;
            set
            {
                // The null test comes first, so Tabs.Count is not read for a null value. A
                // non-null value needs Tabs to have been assigned by Set already.
                if (value == null || Tabs.Count == 0)
                    tbcMain.Visibility = Visibility.Hidden;
                else
                    tbcMain.Visibility = Visibility.Visible;
                _CurrentTab = value;
            }
        }

        /// <summary>
        /// Set assigns True on each refresh. The openers pass DefaultBoolean.True to TabModel
        /// themselves and do not read this property.
        /// </summary>
        public DevExpress.Utils.DefaultBoolean ShowClose { get; set; }
        public User currentUser { get; set; }

        /// <summary>
        /// Timer slots. The constructor fills index 0 (service check every 30 minutes) and index 1
        /// (notification count every 5 minutes). DispatcherTimer ticks on the UI thread, so the
        /// handlers can touch controls directly.
        /// </summary>
        private readonly DispatcherTimer[] dispatch = new DispatcherTimer[100];
        /// <summary>
        /// License serial received from the caller. It is handed to LicencingWindow when the
        /// version box is double-clicked.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Public flag that ThemedWindow_Closing raises before the exit prompt. It stays true once
        /// the user confirms and goes back to false only when the user answers No.
        /// </summary>
        public bool applicationClosing = false;

        #endregion

        #region constructor

        /// <summary>
        /// Stores the user and serial and builds the XAML controls. It then runs the splash loop
        /// before filling the version, user name, view model and timers. It reads the connection
        /// XML once only for the service name, then calls Set, which clears and rereads every XML
        /// set. The resulting order is service name, full reload, then user privileges.
        /// </summary>
        public MainWindow(User user, string SerialNumber)
        {
            currentUser = user;
            this.SerialNumber = SerialNumber;

            // Controls such as nfBadge and VersionBox exist only after InitializeComponent, so
            // nothing above this line may touch them.
            InitializeComponent();

            nfBadge.Content = "0";
            nfBadge.Visibility = Visibility.Collapsed;
            // Hooked before the splash is shown, so MainWindow_Loaded can close the splash when
            // the window appears.
            Loaded += MainWindow_Loaded;

            DXSplashScreen.Show<SplashScreenView>();

            // Steps the splash from 0 to 100 with 40 ms pauses, about 4 seconds in total. It only
            // animates the splash and loads nothing, and the thread running the constructor waits
            // for the whole loop.
            for (var i = 0; i < 100; i++)
            {
                DXSplashScreen.Progress(i, 100);
                DXSplashScreen.SetState($"{i + 1} %");
                Thread.Sleep(40);
            }

            // ProductVersion comes from the version resource of the executing assembly's file, not
            // from the assembly version attribute.
            VersionBox.Content = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
            teUser.Text = user.FullName;

            // ViewModelSource.Create returns a runtime-generated DevExpress POCO subclass of
            // MyViewModel, not a plain instance, and that object becomes the window's DataContext.
            DataContext = ViewModelSource.Create(() => new MyViewModel());
            ;

            // Creates an application shortcut through the DevExpress shell helper, passing the
            // same text for both arguments.
            DevExpress.Data.ShellHelper.TryCreateShortcut("AlnoRexWMS", "AlnoRexWMS");

            //Set timers
            dispatch[0] = new DispatcherTimer();
            dispatch[0].Tick += CheckServiceConnection;
            // The arguments are days, hours, minutes and seconds, so 0,0,30,0 is 30 minutes. The
            // first timed service check comes half an hour after start; Set runs one immediately.
            dispatch[0].Interval = new TimeSpan(0, 0, 30, 0);
            dispatch[0].Start();

            dispatch[1] = new DispatcherTimer();
            dispatch[1].Tick += CheckNotifications;
            // Five minutes between notification counts. No count is made at start, so nfBadge
            // stays collapsed at 0 until the first tick.
            dispatch[1].Interval = new TimeSpan(0, 0, 5, 0);
            dispatch[1].Start();

            try
            {
                // Reads only what the service name needs. If the XML is absent or has no Service
                // row, the message box below shows, servicename stays null, and Set repeats the
                // same reads.
                ReadXml.IsXmlsExist();
                ReadXml.ReadConnections();
                servicename = ReadXml.Connection.Tables["Service"].Rows[0]["ServiceName"].ToString();
            }
            catch (Exception exception)
            {
                DXMessageBox.Show(exception.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Set does not touch the menu items that ApplyUserPrevilages hides. Because of that,
            // the hidden state also survives later refreshes, which call only Set.
            Set();
            ApplyUserPrevilages();
        }

        #endregion

        #region Connection functions

        /// <summary>
        /// DevExpress view model used as the window's DataContext. Its only member raises a toast
        /// through the INotificationService that its ServiceContainer resolves.
        /// </summary>
        public class MyViewModel : ViewModelBase
        {
            #region Show

            /// <summary>
            /// Resolves INotificationService and builds a predefined notification from the text and
            /// title, with an empty third text. ShowAsync is started without awaiting, so the
            /// caller continues at once.
            /// </summary>
            public void Show(string notificationText, string title)
            {
                INotificationService service = ServiceContainer.GetService<INotificationService>();

                /* When predefined values are sufficient, call the CreatePredefinedNotificationMethod */
                INotification notification = service.CreatePredefinedNotification(notificationText, title, "");

                notification.ShowAsync();
            }

            #endregion
        }

        /// <summary>
        /// Runs once the window has loaded. Closing the splash here, not in the constructor, keeps
        /// it on screen until the main window is ready. Activate then brings the main window to the
        /// front.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DXSplashScreen.Close();
            Activate();
        }

        /// <summary>
        /// Full reload of configuration and UI state, called by the constructor and the refresh
        /// button. Under a wait cursor it rereads each ReadXml data set, resets the tabs and sets
        /// up the REST client. It then rebuilds the print submenu, enables modules from saved
        /// settings, starts the connection checks and binds tbcMain. Any exception skips the
        /// remaining steps and is logged through SetError and shown in a message box.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    // Each set is cleared before its Read call, so a refresh starts from empty
                    // data sets instead of adding to the earlier load. The Read calls then run in
                    // this fixed order.
                    ReadXml.Connection.Clear();
                    ReadXml.Galaxy.Clear();
                    ReadXml.Settings.Clear();
                    ReadXml.Queries.Clear();
                    ReadXml.ExternalFunctions.Clear();
                    ReadXml.BackOfficeTablesSync.Clear();
                    ReadXml.BrowserFormats.Clear();
                    ReadXml.Parameters.Clear();

                    ReadXml.IsXmlsExist();
                    ReadXml.ReadConnections();
                    ReadXml.ReadGalaxy();
                    ReadXml.ReadSettings();
                    ReadXml.ReadQueries();
                    ReadXml.ReadExternalFunctions();
                    ReadXml.ReadBackOfficeTablesSync();
                    ReadXml.ReadBrowserFormats();
                    ReadXml.ReadParameters();
                    var backoycetype = ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString();

                    ShowClose = DevExpress.Utils.DefaultBoolean.True;
                    Date = DateTime.Now.ToLongDateString();
                    // A refresh replaces the collection. Open packaging tabs get the same server
                    // call that the close handlers make, started here without waiting for it (each
                    // on its own client, as one refuses a call while another is in flight), and
                    // every open tab is dropped without the confirmation prompts.
                    if (Tabs != null && request != null)
                        foreach (var openTab in Tabs.Where(t => t.Type == "Pkg"))
                            _ = new RestRequests().InNotInProgressPackageInvoice((openTab.Content as Views.Packaging).ID);
                    // The new collection is bound to tbcMain only near the end of Set. If a step
                    // in between throws, the control keeps showing the previous collection's tabs.
                    Tabs = new ObservableCollection<TabModel>();

                    var dtServerIP = ReadXml.Connection.Tables["Service"];
                    // Only the first Service row is used. Rows[0] throws when the table is empty,
                    // which ends Set through the catch.
                    var drServerIP = dtServerIP.Rows[0];

                    //set communication class
                    if (!string.IsNullOrEmpty(drServerIP["ServerIP"].ToString())) request = new RestRequests();

                    //countnotifications
                    GetNotifications();


                    var dsSettings = ReadXml.Settings;
                    var otherTables = ReadXml.Queries.Tables["OtherTables"];
                    var syncTables = ReadXml.BackOfficeTablesSync.Tables["Table"];
                    var syncViews = ReadXml.BackOfficeTablesSync.Tables["Views"];
                    var Buckets = ReadXml.BackOfficeTablesSync.Tables["Buckets"];

                    // The report path comes from the RptPath settings table when that table exists
                    // and its first row has a non-empty Path. Otherwise it falls back to a
                    // CrystalReports folder under the application base directory. For example, a
                    // base directory of D:\Wms\ gives D:\Wms\CrystalReports\. The chosen value is
                    // saved to user settings on every refresh.
                    if (dsSettings.Tables.Contains("RptPath"))
                    {
                        if (!string.IsNullOrEmpty(dsSettings.Tables["RptPath"].Rows[0]["Path"].ToString()))
                            AlnoRexWMS.Properties.Settings.Default.RptPath = dsSettings.Tables["RptPath"].Rows[0]["Path"].ToString();
                        else
                            AlnoRexWMS.Properties.Settings.Default.RptPath = AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\";
                        AlnoRexWMS.Properties.Settings.Default.Save();
                    }
                    else
                    {
                        AlnoRexWMS.Properties.Settings.Default.RptPath = AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\";
                        AlnoRexWMS.Properties.Settings.Default.Save();
                    }

                    // Only the names of the immediate subfolders are kept. If the report path does
                    // not exist, GetDirectories throws and the catch ends Set here, so the module
                    // flags, connection checks and tab binding below are skipped.
                    var subdirs = Directory
                        .GetDirectories(AlnoRexWMS.Properties.Settings.Default.RptPath)
                        .Select(Path.GetFileName)
                        .ToArray();

                    // Clear existing items
                    hsmPrint.Items.Clear();

                    // List of folders that should be ignored (i.e., default folders)
                    var defaultFolders = new List<string>
                    {
                        "ComInvoices", "ItemInvoices", "PurInvoices","InvoiceDetails","Labels","Customers","Suppliers",
                        "Shelves","InventoryCommands","Invoices",
                        "PackagingLabel", "Packaging", "Lots", "XVANSummaryReports", "SerialNumbers",
                        "LabelsWithSN", "Pallets"
                    };

                    // Every subfolder not in the list above gets its own print submenu button. For
                    // example, a folder named Stock adds a button Stock that opens a print tab for
                    // that label. List.Contains compares case-sensitively, so a folder named
                    // labels would still be added.
                    foreach (var name in subdirs)
                    {
                        if (!defaultFolders.Contains(name)) // Exclude default folders
                        {
                            var button = new HamburgerSubMenuNavigationButton
                            {
                                Content = name
                            };
                            // The foreach variable is a new variable on each pass, so each lambda
                            // keeps its own folder name and each button opens its own folder.
                            button.Click += (sender, EventArgs) => { OpenPrintBrowser(sender, EventArgs, name); };
                            hsmPrint.Items.Add(button);
                        }
                    }

                    // The module switches come from saved application settings, not from the XML
                    // just read. A disabled item stays visible but cannot be clicked.
                    hmnWMSPkg.IsEnabled = AlnoRexWMS.Properties.Settings.Default.PackageModule;
                    hmnLot.IsEnabled = AlnoRexWMS.Properties.Settings.Default.LotsModule;
                    hmnReplacement.IsEnabled = AlnoRexWMS.Properties.Settings.Default.ReplacementModule;

                    hmnSN.IsEnabled = AlnoRexWMS.Properties.Settings.Default.SerialNumberModule;
                    hmnWMSQualityCheck.IsEnabled = AlnoRexWMS.Properties.Settings.Default.QualityCheckModule;

                    hmnPallets.IsEnabled = AlnoRexWMS.Properties.Settings.Default.PalletModuleEnabled;

                    // int.Parse throws on a non-numeric BackOffice value, which aborts the rest of
                    // Set. The number picks the application test: 2, 1, 0 and 4 each map to one
                    // test below. Any other number, such as 3, runs no test and leaves the
                    // application indicators as they were.
                    var backoffice = int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                    // Only CheckServiceConnection runs to completion here. The other checks are
                    // async void, return at their first await and finish later, so Set reaches the
                    // tab binding before their indicators change.
                    CheckServiceConnection();
                    CheckMobileConnection();
                    CheckBackOfficeConnection();
                    if (backoffice == 2)
                        SENTest();
                    else if (backoffice == 1)
                        PylonTest();
                    else if (backoffice == 0)
                        RExTest();
                    else if (backoffice == 4) Soft1Test();

                    dateTxtBox.Content = Date;

                    tbcMain.ItemsSource = Tabs;
                    tbcMain.SelectedItem = CurrentTab;

                    // Runs last and is not awaited. It uses the shared request field, so it
                    // depends on a client from this load or an earlier one.
                    ChangePalletModule();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeMainWindow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Asks the mobile database for the PalletModule general setting. It switches the pallet
        /// menu items between container and pallet wording and icons, and saves the mode as
        /// Container or Pallet in application settings. OpenPallets and OpenPalletsSettings later
        /// read that saved mode to choose their tab titles.
        /// </summary>
        public async void ChangePalletModule()
        {
            try
            {
                var dsTemp = await request.FillMobileCombobox("Value1", "MBDevGenSettings where Name='PalletModule'");
                // Container mode is the default. A null or empty result counts as Container, and
                // only a value other than exactly Container selects pallets. The comparison is
                // case-sensitive, so container in lower case gives pallet mode.
                if (dsTemp == null || dsTemp.Tables.Count == 0 || dsTemp.Tables[0].Rows.Count == 0 || dsTemp.Tables[0].Rows[0][0].ToString() == "Container")
                {
                    hmnPallets.Content = "Περιέκτες";
                    hmnPallets.ToolTip = "Περιέκτες";

                    hsmPallets.Content = "Περιέκτες";
                    hsmPallets.ToolTip = "Περιέκτες";

                    hsmPalletSettings.Content = "Ρυθμίσεις Περιεκτών";
                    hsmPalletSettings.ToolTip = "Ρυθμίσεις Περιεκτών";
                    hmnPallets.Glyph = new BitmapImage(new Uri("/Icons/periektis.png", UriKind.Relative));
                    // Saved at once, so the mode survives restarts and is the value the Open
                    // handlers compare against.
                    AlnoRexWMS.Properties.Settings.Default.PalletModule = "Container";
                    AlnoRexWMS.Properties.Settings.Default.Save();
                }
                else
                {
                    hmnPallets.Content = "Παλέτες";
                    hmnPallets.ToolTip = "Παλέτες";

                    hsmPallets.Content = "Παλέτες";
                    hsmPallets.ToolTip = "Παλέτες";

                    hsmPalletSettings.Content = "Ρυθμίσεις Παλετών";
                    hsmPalletSettings.ToolTip = "Ρυθμίσεις Παλετών";
                    hmnPallets.Glyph = new BitmapImage(new Uri("/Icons/pallet.png", UriKind.Relative));
                    AlnoRexWMS.Properties.Settings.Default.PalletModule = "Pallet";
                    AlnoRexWMS.Properties.Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The menu keeps its earlier wording and the saved mode is
                // left as it was.
                SetError.NewError("ChangePalletModule", ex?.ToString() ?? "", ex.Message);
            }
        }

        /// <summary>
        /// Counts the current user's unread, undeleted notifications through the shared client and
        /// shows the number on nfBadge. It runs from the five-minute timer through
        /// CheckNotifications(object, EventArgs). Failures are logged and leave the badge as it
        /// was.
        /// </summary>
        public async void CheckNotifications()
        {
            try
            {
                // The user name goes into the SQL text with every single quote doubled. For
                // example, ab'c becomes ab''c and stays inside one string literal.
                var dsTemp = await request.FillMobileCombobox("count(*)", "Notifications where ForUser='" + currentUser.Username?.Replace("'", "''") + "' and isdeleted=0 and isread=0");
                // count(*) always returns one row, even when nothing matches, so the first branch
                // runs only for a null or empty result. A count of zero takes the second branch
                // and shows the badge with 0.
                if (dsTemp == null || dsTemp.Tables.Count == 0 || dsTemp.Tables[0].Rows.Count == 0)
                {
                    nfBadge.Content = "0";
                    nfBadge.Visibility = Visibility.Collapsed;
                }
                else
                {
                    nfBadge.Content = dsTemp.Tables[0].Rows[0][0].ToString();
                    nfBadge.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CheckNotifications", ex?.ToString() ?? "", ex.Message);
            }
        }

        #endregion

        #region Logic Functions

        /// <summary>
        /// When the user type description is exactly User, this hides the administration and
        /// settings menu entries, their separators and the sync-error clear item. Every other
        /// description, including a different case such as user, leaves the full menu visible.
        /// Nothing here makes the items visible again.
        /// </summary>
        public void ApplyUserPrevilages()
        {
            if (currentUser.usertype.Description == "User")
            {
                hmnWMSSettings.Visibility = Visibility.Collapsed;
                hmnWDotSettings.Visibility = Visibility.Collapsed;
                hmnWSerSettings.Visibility = Visibility.Collapsed;
                hmnWarehouse.Visibility = Visibility.Collapsed;
                hmnTTS.Visibility = Visibility.Collapsed;
                hmnInvoiceSettings.Visibility = Visibility.Collapsed;
                hmnBO2WMS.Visibility = Visibility.Collapsed;
                hmnBO2WMSAllowedTypes.Visibility = Visibility.Collapsed;
                hmnWMSUsers.Visibility = Visibility.Collapsed;
                hmnWMSTypes.Visibility = Visibility.Collapsed;
                hmnBrowsers.Visibility = Visibility.Collapsed;

                hmnWMSInvCom.Visibility = Visibility.Collapsed;
                Seperator1.Visibility = Visibility.Collapsed;

                Seperator2.Visibility = Visibility.Collapsed;

                Seperator3.Visibility = Visibility.Collapsed;

                hmnConnection.Visibility = Visibility.Collapsed;

                clearMbSyncError.IsVisible = false;
            }
        }

        /// <summary>
        /// Opens or focuses the print browser tab for one report folder. The title joins a fixed
        /// prefix and the folder label, so each folder gets its own tab, and a second click on the
        /// same folder selects the open one. The PrintBrowser is built before the lookup, so its
        /// constructor runs on every click, even when the open tab is reused and the new view is
        /// dropped.
        /// </summary>
        private void OpenPrintBrowser(object sender, RoutedEventArgs e, string Label)
        {
            Type = "Print";
            var x = new PrintBrowser(this, Label);
            var item = new TabModel("Εκτυπωτικά "+Label, DevExpress.Utils.DefaultBoolean.True, x, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Εκτυπωτικά " + Label)
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Uses the same open-or-focus steps as most openers: build the view, look for a tab with
        /// exactly this title, then select it or add the new one and select that. CurrentTab is set
        /// as well as SelectedItem, so the setter's visibility rule shows tbcMain again after it
        /// was hidden with no tabs.
        /// </summary>
        private void OpenConnectionsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var connections = new ConnectionsScreen(this);
           
            var item = new TabModel("Συνδέσεις", DevExpress.Utils.DefaultBoolean.True, connections, Type);
            var check = false;
            // Tabs are matched by their displayed title with ordinal equality. The title in the
            // TabModel and the title in this test must stay identical for an open tab to be found.
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Συνδέσεις")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the document type settings screen and reuses an open tab with the same title. The
        /// view receives this window in its constructor.
        /// </summary>
        private void OpenWDotSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new WDotSettings(this);
            var item = new TabModel("Ρυθμίσεις Τύπων Παραστατικών", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Ρυθμίσεις Τύπων Παραστατικών")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the replenishment plan browser, reusing an open tab found by its title.
        /// </summary>
        private void OpenReplacementBrowser(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new ReplacementBrowser(this);
            var item = new TabModel("Πλάνα Αναπλήρωσης", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Πλάνα Αναπλήρωσης")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// ReplacementSettings is built without a reference to this window, unlike the other
        /// replacement screens here.
        /// </summary>
        private void OpenReplacementSettings(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new ReplacementSettings();
            var item = new TabModel("Ρυθμίσεις Αναπλήρωσης", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Ρυθμίσεις Αναπλήρωσης")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the replenishment methods screen, reusing an open tab with the same title.
        /// </summary>
        private void OpenReplacementMethods(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new ReplacementMethods(this);
            var item = new TabModel("Μέθοδοι Αναπλήρωσης", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Μέθοδοι Αναπλήρωσης")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the quality attributes screen, reusing an open tab with the same title.
        /// </summary>
        private void OpenQualityAttributes(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new QualityAttributes(this);
            var item = new TabModel("Χαρακτηριστικά", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Χαρακτηριστικά")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the quality check template browser, reusing an open tab with the same title.
        /// </summary>
        private void OpenQualityCheckTemplateBrowser(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new QualityCheckTemplateBrowser(this);
            var item = new TabModel("Πρότυπα Ποιοτικού Ελέγχου", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Πρότυπα Ποιοτικού Ελέγχου")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// WSerSettings takes no window reference. The tab is reused when its title is already
        /// open.
        /// </summary>
        private void OpenWSerSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new WSerSettings();
            var item = new TabModel("Ρυθμίσεις Σειρών Παραστατικών", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Ρυθμίσεις Σειρών Παραστατικών")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the warehouse settings screen, reusing an open tab with the same title.
        /// </summary>
        private void OpenWarehouseSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new WarehouseSettings(this);
            var item = new TabModel("Αποθήκες", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Αποθήκες")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenTTSScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var TTSSettings = new TTSSettings();
            var item = new TabModel("Τύποι Κίνησης Ειδών", DevExpress.Utils.DefaultBoolean.True, TTSSettings, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Τύποι Κίνησης Ειδών")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenInvoiceSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new InvoiceSettings(this);
            var item = new TabModel("Προκαθορισμένες Ρυθμίσεις", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Προκαθορισμένες Ρυθμίσεις")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// The title contains the literal text Backoffice--&gt;WMS, and the lookup compares against
        /// that same literal.
        /// </summary>
        private void OpenBO2WMSScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var TTSSettings = new BO2WMS();
            var item = new TabModel("Αντιστοίχιση παραστατικών Backoffice-->WMS", DevExpress.Utils.DefaultBoolean.True, TTSSettings, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Αντιστοίχιση παραστατικών Backoffice-->WMS")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenWMS2BOScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var TTSSettings = new WMS2BO();
            var item = new TabModel("Κανόνες ροής WMS", DevExpress.Utils.DefaultBoolean.True, TTSSettings, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Κανόνες ροής WMS")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Type "1" marks DoubleGridBrowser tabs. The browser gets the WDocUnsent name and this
        /// window.
        /// </summary>
        private void OpenWDocUnsent(object sender, RoutedEventArgs e)
        {
            Type = "1";
            var warehouses = new DoubleGridBrowser("WDocUnsent", this);
            var item = new TabModel("Κολλημένα Παραστατικά", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Κολλημένα Παραστατικά")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenWDotRulesScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var wdotrules = new WDotRules();
            var item = new TabModel("Κανόνες Τύπων Παραστατικών", DevExpress.Utils.DefaultBoolean.True, wdotrules, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Κανόνες Τύπων Παραστατικών")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenBO2WMSAllowedTypesScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var wdotrules = new BO2WMSAllowedTypes();
            var item = new TabModel("Ενεργοποίηση Τύπων Παραστατικών BackOffice", DevExpress.Utils.DefaultBoolean.True, wdotrules, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Ενεργοποίηση Τύπων Παραστατικών BackOffice")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenWMSUsers(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var wdotrules = new WMSUsers();
            var item = new TabModel("Χρήστες WMS", DevExpress.Utils.DefaultBoolean.True, wdotrules, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Χρήστες WMS")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenWMSTypes(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var wdotrules = new WMSTypes();
            var item = new TabModel("Τύποι WMS", DevExpress.Utils.DefaultBoolean.True, wdotrules, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Τύποι WMS")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenBarcodePatterns(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var wdotrules = new BarcodePatterns(this);
            var item = new TabModel("Μάσκες Barcode", DevExpress.Utils.DefaultBoolean.True, wdotrules, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Μάσκες Barcode")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// This opener does no title lookup, so each click adds another Report Designer tab. When
        /// such a tab is hidden through the tab control, tbcMain_TabHiding first closes its open
        /// documents.
        /// </summary>
        private void OpenReportDesigner(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var wdotrules = new ReportDesigner(this);
            var item = new TabModel("Report Designer", DevExpress.Utils.DefaultBoolean.True, wdotrules, Type);
            var check = false;
            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenBrowsers(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new Browsers(this);
            var item = new TabModel("Προβολές", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Προβολές")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        private void OpenPrintParameters(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var printparameters = new PrintParametersBrowser(this);
            var item = new TabModel("Παράμετροι Εκτύπωσης", DevExpress.Utils.DefaultBoolean.True, printparameters, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Παράμετροι Εκτύπωσης")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Shows the device authentication window as a modal dialog. ShowDialog returns only when
        /// that window closes, and no tab is created.
        /// </summary>
        private void OpenDeviceScreen(object sender, RoutedEventArgs e)
        {
            var device = new AuthenticateWindow(this);
            device.ShowDialog();
        }

        /// <summary>
        /// Like the Items, Lot, Serial Numbers and Invoices openers, this one adds a new tab on
        /// every click. Several tabs with the same title can therefore be open side by side.
        /// </summary>
        private void OpenShelves(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var shelf = new Shelves(this);
            var item = new TabModel("Ράφια", DevExpress.Utils.DefaultBoolean.True, shelf, Type);
            var check = false;
            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// The first constructor argument repeats the tab title. Each click adds another tab.
        /// </summary>
        private void OpenItems(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new Items("Είδη", this);
            var item = new TabModel("Είδη", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Adds a new lots tab on every click. The title is also passed to the view.
        /// </summary>
        private void OpenLot(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var lot = new Lot("Παρτίδες", this);
            var item = new TabModel("Παρτίδες", DevExpress.Utils.DefaultBoolean.True, lot, Type);
            var check = false;
            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// The title follows the mode saved by ChangePalletModule: Pallet gives the pallet wording,
        /// and any other value gives the container wording. A new tab is added on every click. An
        /// exception while building the view is swallowed, leaving no tab and no message.
        /// </summary>
        private void OpenPallets(object sender, RoutedEventArgs e)
        {
            try
            {
                var head = AlnoRexWMS.Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτες" : "Περιέκτες";
                Type = "0";
                var pallets = new Pallets(head, this);
                var item = new TabModel(head, DevExpress.Utils.DefaultBoolean.True, pallets, Type);
                var check = false;
                if (check)
                {
                    tbcMain.SelectedItem = item;
                    CurrentTab = item;
                }
                else
                {
                    Tabs.Add(item);
                    tbcMain.SelectedItem = item;
                    CurrentTab = item;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Uses a mode-dependent title like OpenPallets, but reuses an open tab with that title.
        /// Because the title depends on the mode, a settings tab opened before a mode change is not
        /// found afterwards, and a second one is added.
        /// </summary>
        private void OpenPalletsSettings(object sender, RoutedEventArgs e)
        {
            try
            {
                var head = AlnoRexWMS.Properties.Settings.Default.PalletModule == "Pallet" ? "Ρυθμίσεις Παλετών" : "Ρυθμίσεις Περιέκτών";
                Type = "0";
                var pallets = new PalletSettings(this);
                var item = new TabModel(head, DevExpress.Utils.DefaultBoolean.True, pallets, Type);
                var check = false;
                foreach (TabModel acua in Tabs)
                {
                    if (acua.Title == head)
                    {
                        item = acua;
                        check = true;
                        break;
                    }
                }

                if (check)
                {
                    tbcMain.SelectedItem = item;
                    CurrentTab = item;
                }
                else
                {
                    Tabs.Add(item);
                    tbcMain.SelectedItem = item;
                    CurrentTab = item;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Adds a serial number browser tab on every click, with the same text as title and view
        /// name.
        /// </summary>
        private void OpenSN(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var warehouses = new SerialNumberBrowser("Serial Numbers", this);
            var item = new TabModel("Serial Numbers", DevExpress.Utils.DefaultBoolean.True, warehouses, Type);
            var check = false;
            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the areas screen, reusing an open tab with the same title.
        /// </summary>
        private void OpenAreas(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var areas = new Areas(this);
            var item = new TabModel("Περιοχές", DevExpress.Utils.DefaultBoolean.True, areas, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Περιοχές")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the assistant view in a single tab. Later clicks select that tab, so the view
        /// instance already in it is kept.
        /// </summary>
        private void OpenAIAssistant(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var bot = new AI_AssistantView(this);
            var item = new TabModel("NorthBot", DevExpress.Utils.DefaultBoolean.True, bot, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
            {
                if (acua.Title == "NorthBot")
                {
                    item = acua;
                    check = true;
                    break;
                }
            }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Type "0" is passed to the Invoices view together with the ComInvoices name. Each click
        /// opens another invoices tab.
        /// </summary>
        private void OpenInvoices(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var invoices = new Invoices("ComInvoices", this, Type);
            var item = new TabModel("Παραστατικά", DevExpress.Utils.DefaultBoolean.True, invoices, Type);
            var check = false;
            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Uses the generic DynamicBrowser with the Errors name and reuses its tab by title.
        /// </summary>
        private void OpenErrors(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var invoices = new DynamicBrowser("Errors", this, Type);
            var item = new TabModel("Σφάλματα", DevExpress.Utils.DefaultBoolean.True, invoices, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Σφάλματα")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// The same text serves as the view's title and the tab title, and an open tab with it is
        /// reused.
        /// </summary>
        private void OpenInventoryCommand(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var commands = new InventoryCommandsBrowser("Εντολές Απογραφής", this, Type);
            var item = new TabModel("Εντολές Απογραφής", DevExpress.Utils.DefaultBoolean.True, commands, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Εντολές Απογραφής")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// The same text serves as the view's title and the tab title, and an open tab with it is
        /// reused.
        /// </summary>
        private void OpenInventoryExport(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var inventoryexport = new InventoryExport("Προβολή Καταμετρήσεων", this, Type);
            var item = new TabModel("Προβολή Καταμετρήσεων", DevExpress.Utils.DefaultBoolean.True, inventoryexport, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Προβολή Καταμετρήσεων")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// The same text serves as the view's title and the tab title, and an open tab with it is
        /// reused.
        /// </summary>
        private void OpenBalancesExport(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var balancesexport = new BalancesExport("Τακτοποίηση Υπολοίπων ERP", this, Type);
            var item = new TabModel("Τακτοποίηση Υπολοίπων ERP", DevExpress.Utils.DefaultBoolean.True, balancesexport, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Τακτοποίηση Υπολοίπων ERP")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// The same text serves as the view's title and the tab title, and an open tab with it is
        /// reused.
        /// </summary>
        private void OpenSetArrangement(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var balancesexport = new SetArrangement("Τακτοποίηση Σετ/Συλλογών", this, Type);
            var item = new TabModel("Τακτοποίηση Σετ/Συλλογών", DevExpress.Utils.DefaultBoolean.True, balancesexport, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Τακτοποίηση Σετ/Συλλογών")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Opens the packaging browser in one reusable tab, titled with the same text passed to the
        /// view.
        /// </summary>
        private void OpenPackageBrowser(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var packageBrowser = new PackageBrowser("Συσκευασία", this, Type);
            var item = new TabModel("Συσκευασία", DevExpress.Utils.DefaultBoolean.True, packageBrowser, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Συσκευασία")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// HelpScreen takes no arguments. Its tab is reused when already open.
        /// </summary>
        private void OpenHelpScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var help = new HelpScreen();
            var item = new TabModel("Βοήθεια", DevExpress.Utils.DefaultBoolean.True, help, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Βοήθεια")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Second DoubleGridBrowser tab, Type "1", fed by the ORGVW_TEMPDOC name. Its title differs
        /// from the WDocUnsent tab by the BO--&gt;WMS suffix, so the two never match each other in
        /// the lookup.
        /// </summary>
        private void OpenTempDocBrowser(object sender, RoutedEventArgs e)
        {
            Type = "1";
            var temp = new DoubleGridBrowser("ORGVW_TEMPDOC", this);
            var item = new TabModel("Κολλημένα Παραστατικά BO-->WMS", DevExpress.Utils.DefaultBoolean.True, temp, Type);
            var check = false;
            foreach (TabModel acua in Tabs)
                if (acua.Title == "Κολλημένα Παραστατικά BO-->WMS")
                {
                    item = acua;
                    check = true;
                    break;
                }

            if (check)
            {
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
            else
            {
                Tabs.Add(item);
                tbcMain.SelectedItem = item;
                CurrentTab = item;
            }
        }

        /// <summary>
        /// Closes the selected tab from the close command. A packaging tab first waits for
        /// InNotInProgressPackageInvoice on the shared client. An invoice detail tab asks for
        /// confirmation and stays open on No. All other tabs close at once. Any exception,
        /// including a failed server call, goes to the console, and the tab stays open.
        /// </summary>
        private async void CloseTabClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CurrentTab != null)
                {
                    if (CurrentTab.Type == "Pkg")
                    {
                        var packaging = CurrentTab.Content as Views.Packaging;
                        // The tab is removed only after this await completes. Tabs.Remove then
                        // uses CurrentTab as it is at that moment, which is the tab selected when
                        // the call returns.
                        var inpogressAsync = await request.InNotInProgressPackageInvoice(packaging.ID);
                    }
                    else if (CurrentTab.Content is InvoiceDetails)
                    {
                        var res = DXMessageBox.Show("Είστε σίγουρος;", "Κλείσιμο Παραστατικού;", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (res == MessageBoxResult.No) return;
                    }

                    // Removing the item from the bound collection takes it off tbcMain.
                    Tabs.Remove(CurrentTab);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Runs after the tab control has hidden a tab while the item is still in the collection.
        /// For a packaging tab it awaits InNotInProgressPackageInvoice, then removes the item. The
        /// removal is posted through the dispatcher at Render priority, so the control finishes its
        /// hide handling before the collection changes.
        /// </summary>
        private async void dXTabWorkspace_TabHidden(object sender, DevExpress.Xpf.Core.TabControlTabHiddenEventArgs e)
        {
            try
            {
                var tabControl = (DXTabControl) sender;
                var tabSource = tabControl.ItemsSource as IList;
                if (tabSource != null)
                {
                    // e.TabIndex is a position in ItemsSource. The posted action reads it again,
                    // so the removal takes whatever item is at that position when the action runs.
                    var tab = tabSource[e.TabIndex] as TabModel;
                    if (tab.Type == "Pkg")
                    {
                        var packaging = tab.Content as Views.Packaging;
                        var inpogressAsync = await request.InNotInProgressPackageInvoice(packaging.ID);
                    }

                    Dispatcher.BeginInvoke(new Action(() => {
                        tabSource.RemoveAt(e.TabIndex);
                    }), DispatcherPriority.Render);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Timer form of the service check; its body matches the parameterless overload used by
        /// Set. It sends a GET to the configured ServerIP plus /Help, waits up to 30 seconds on the
        /// UI thread, and sets the up or down indicator from the result. Each failure is logged and
        /// shown in a message box, so a service that stays down raises one box every 30 minutes.
        /// </summary>
        private void CheckServiceConnection(object sender, EventArgs e)
        {
            try
            {
                var request = new WebClient();
                var dtServerIP = ReadXml.Connection.Tables["Service"];
                var drServerIP = dtServerIP.Rows[0];
               


                // ServerIP is joined as plain text, so it must include the scheme and host for
                // WebRequest.Create to accept an absolute URI. An empty value gives just /Help,
                // and the resulting exception is reported by the inner catch as service down.
                var url = drServerIP["ServerIP"] + "/Help";

                HttpWebResponse response = null;
                try
                {
                    var webRequest = (HttpWebRequest)WebRequest.Create(url);
                    webRequest.Timeout = 30000; //Set to 30 seconds for example 

                    // GetResponse throws a WebException for error statuses such as 404 or 500, so
                    // those end in the catch. The else branch sees only other non-OK statuses,
                    // such as 204.
                    response = (HttpWebResponse)webRequest.GetResponse();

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
                catch (Exception exception)
                {
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    SetError.NewError("CheckServiceConnection", exception?.ToString() ?? "", exception.Message);
                    response?.Close();
                    var result = DXMessageBox.Show(exception.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }

            }
            catch (Exception exception)
            {
                DXMessageBox.Show(exception.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Called directly by Set for an immediate check at start and on refresh. It takes no timer
        /// arguments; otherwise it works like the timer handler above.
        /// </summary>
        private void CheckServiceConnection()
        {
            try
            {
                var request = new WebClient();
                var dtServerIP = ReadXml.Connection.Tables["Service"];
                var drServerIP = dtServerIP.Rows[0];


                var url = drServerIP["ServerIP"] + "/Help";
                HttpWebResponse response = null;
                try
                {
                    var webRequest = (HttpWebRequest)WebRequest.Create(url);
                    webRequest.Timeout = 30000; //Set to 30 seconds for example 

                    response = (HttpWebResponse)webRequest.GetResponse();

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
                catch (Exception exception)
                {
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    SetError.NewError("CheckServiceConnection", exception?.ToString() ?? "", exception.Message);
                    response?.Close();
                    var result = DXMessageBox.Show(exception.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }

            }
            catch (Exception exception)
            {
                DXMessageBox.Show(exception.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Uses its own RestRequests, not the shared field, so the check runs even when Set created
        /// no shared client. Only a result of exactly 1 means connected, and any other value shows
        /// the down indicator. On an exception the indicators keep their previous state, and the
        /// error is shown, logged and written to the console.
        /// </summary>
        private async void CheckMobileConnection()
        {
            try
            {
                var request = new AlnoRexWMS.Functions.RestRequests();
                var result = await request.CheckMobileConnection();
                if (result == 1)
                {
                    //show lokos
                    ConnectMobileCheckUp.IsVisible = true;
                    ConnectMobileCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectMobileCheckUp.IsVisible = false;
                    ConnectMobileCheckDown.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                DXMessageBox.Show(e.Message, "Set Connections");
                SetError.NewError("Set Connections", e?.ToString() ?? "", e.Message);
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Follows the mobile check, except that an exception here also switches to the down
        /// indicator.
        /// </summary>
        private async void CheckBackOfficeConnection()
        {
            try
            {
                var request = new AlnoRexWMS.Functions.RestRequests();
                var result = await request.CheckBackOfficeConnection();
                if (result == 1)
                {
                    //show lokos
                    ConnectBOCheckUp.IsVisible = true;
                    ConnectBOCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectBOCheckUp.IsVisible = false;
                    ConnectBOCheckDown.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                ConnectBOCheckUp.IsVisible = false;
                ConnectBOCheckDown.IsVisible = true;
                DXMessageBox.Show(e.Message, "Set Connections");
                SetError.NewError("Set Connections", e?.ToString() ?? "", e.Message);
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Application check for back-office type 0. All four application tests drive the same
        /// ConnectAppCheck indicators, and Set runs only the one that matches the configured type.
        /// This test shows the full exception text, stack trace included, not just the message.
        /// </summary>
        private async void RExTest()
        {
            try
            {
                var request = new AlnoRexWMS.Functions.RestRequests();
                var result = await request.RExTest();
                if (result == 1)
                {
                    //show lokos
                    ConnectAppCheckUp.IsVisible = true;
                    ConnectAppCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectAppCheckUp.IsVisible = false;
                    ConnectAppCheckDown.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                DXMessageBox.Show(e?.ToString() ?? "", "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                SetError.NewError("Set Connections", e?.ToString() ?? "", e.Message);
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Application check for back-office type 2. It uses its own client, and only a result of 1
        /// counts as connected.
        /// </summary>
        private async void SENTest()
        {
            try
            {
                var request = new AlnoRexWMS.Functions.RestRequests();
                var result = await request.SENTest();
                if (result == 1)
                {
                    //show lokos
                    ConnectAppCheckUp.IsVisible = true;
                    ConnectAppCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectAppCheckUp.IsVisible = false;
                    ConnectAppCheckDown.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                DXMessageBox.Show(e.Message, "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                SetError.NewError("Set Connections", e?.ToString() ?? "", e.Message);
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Application check for back-office type 1. It uses its own client, and only a result of 1
        /// counts as connected.
        /// </summary>
        private async void PylonTest()
        {
            try
            {
                var request = new AlnoRexWMS.Functions.RestRequests();
                var result = await request.PylonTest();
                if (result == 1)
                {
                    //show lokos
                    ConnectAppCheckUp.IsVisible = true;
                    ConnectAppCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectAppCheckUp.IsVisible = false;
                    ConnectAppCheckDown.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                DXMessageBox.Show(e.Message, "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                SetError.NewError("Set Connections", e?.ToString() ?? "", e.Message);
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Application check for back-office type 4. It uses its own client, and only a result of 1
        /// counts as connected.
        /// </summary>
        private async void Soft1Test()
        {
            try
            {
                var request = new AlnoRexWMS.Functions.RestRequests();
                var result = await request.Soft1Test();
                if (result == 1)
                {
                    //show lokos
                    ConnectAppCheckUp.IsVisible = true;
                    ConnectAppCheckDown.IsVisible = false;
                }
                else
                {
                    ConnectAppCheckUp.IsVisible = false;
                    ConnectAppCheckDown.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                DXMessageBox.Show(e.Message, "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                SetError.NewError("Set Connections", e?.ToString() ?? "", e.Message);
                Console.WriteLine(e);
            }
        }

        #endregion

        #region Form Functions

        /// <summary>
        /// Keeps CurrentTab in step with the user's selection. When the selection is null or not a
        /// TabModel, the as cast gives null and the setter hides tbcMain.
        /// </summary>
        private void TbcMain_SelectionChanged(object sender, DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs e)
        {
            CurrentTab = tbcMain.SelectedItem as TabModel;
        }

        /// <summary>
        /// Reruns the whole of Set, which replaces every open tab as its comments describe.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Finds the Windows service named by servicename on this machine and restarts it. A
        /// running service is stopped and started again; a service in any other state is only
        /// started. Each wait allows up to 60 seconds on the UI thread, so a restart can hold the
        /// window for up to two minutes.
        /// </summary>
        private void RestartService_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var service = ServiceController.GetServices()
                    .FirstOrDefault(s => s.ServiceName == servicename);

                // A service that is not installed, or a null servicename after the constructor
                // failed to read the XML, both end here with the not-installed message.
                if (service == null)
                {
                    var result = DXMessageBox.Show("Δεν έχετε κάνει εγκατάσταση της υπηρεσίας", "Εγκατάσταση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                try
                {
                    //Restarting the service
                    var millisec1 = Environment.TickCount;
                    var timeout = TimeSpan.FromMilliseconds(60000);

                    // WaitForStatus throws System.ServiceProcess.TimeoutException when the state
                    // is not reached within the timeout. Stop and Start throw
                    // InvalidOperationException when the service cannot be controlled, for example
                    // without enough rights. The inner catch shows the message in both cases.
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                        var resultOk = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                        var resultOk = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                catch (Exception ex)
                {
                    var result = DXMessageBox.Show(ex.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Both the hover overlay and the full state set the logo width to 250. Other states leave
        /// the width as it was.
        /// </summary>
        private void HamburgerMenu_ViewStateChanged(object sender, HamburgerMenuViewStateChangedEventArgs e)
        {
            if (e.NewState == HamburgerMenuViewState.HoverOverlay)
                liImage.Width = 250;
            else if (e.NewState == HamburgerMenuViewState.Full) liImage.Width = 250;
        }

        /// <summary>
        /// Each click opens a new non-modal notification window, built with this window passed in.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var windows = new NotificationWindow(this);
                windows.Show();
            }
            catch (Exception exception)
            {
                DXMessageBox.Show(exception.Message, "Αδυναμία Φόρτωσης Ειδοποιήσεων!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Image_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
            }
            catch (Exception exception)
            {
                DXMessageBox.Show(exception.Message, "Αδυναμία Φόρτωσης Ειδοποιήσεων!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// UseShellExecute lets the operating system open the address with its default handler.
        /// Without it, recent .NET versions would try to start the address as a program. Errors
        /// only go to the console.
        /// </summary>
        private void ImageEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "http://www.talleno.example", UseShellExecute = true });
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
        }

        /// <summary>
        /// Asks for confirmation before the window closes. Answering No cancels the close and
        /// lowers applicationClosing again.
        /// </summary>
        private void ThemedWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                applicationClosing = true;

                var res = DXMessageBox.Show("Έξοδος από το WMS;", "Κλείσιμο εφαρμογής", MessageBoxButton.YesNo,
                    MessageBoxImage.Warning);
                if (res == MessageBoxResult.No)
                {
                    applicationClosing = false;
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
        }

        /// <summary>
        /// Timer handler for the notification count. CheckNotifications is async void, so failures
        /// inside it never reach this catch; that method handles them itself.
        /// </summary>
        private void CheckNotifications(object sender, EventArgs e)
        {
            try
            {
                CheckNotifications();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
        }

        /// <summary>
        /// Loads the IDs of the current user's unread, undeleted notifications into
        /// NotificationsIDs as one comma-separated string. Read together, the two arguments form a
        /// SQL Server query in which FOR XML PATH('') joins ',' + ID for every row and STUFF drops
        /// the first character. For example, IDs 3, 7 and 12 give ,3,7,12 and then 3,7,12.
        /// </summary>
        public async void GetNotifications()
        {
            try
            {
                var dsNotifications = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  ',' + cast(Notifications.ID as varchar(16)) as [text()]", "Notifications where ForUser='" + currentUser.Username?.Replace("'", "''") + "' and isdeleted=0 and isread=0 for xml path('')) as Sub(list)");
                // When no rows match, FOR XML PATH yields NULL, the cell holds DBNull, and
                // ToString gives an empty string. An empty result set would throw on Rows[0] and
                // only be written to the console.
                NotificationsIDs = dsNotifications.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Opens the licensing window as a modal dialog with the serial, the user, null for the
        /// third argument and this window.
        /// </summary>
        private void VersionBox_ItemDoubleClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                var licensingWindow = new LicencingWindow(SerialNumber, currentUser, null, this) { };
                licensingWindow.ShowDialog();
            }
            catch (Exception exception)
            {
                DXMessageBox.Show(exception.Message, "Αδυναμία Φόρτωσης Άδειας!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// After a Yes, asks the server to start linking items to areas for the current user. A
        /// returned 0 means it did not start. Any other value means it started in the background,
        /// and the message tells the user to watch notifications for the outcome. Exceptions only
        /// reach the console.
        /// </summary>
        private async void linkItemsToAreaClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var result = DXMessageBox.Show("Αντιστοίχιση Ειδών σε Περιοχές;", "", MessageBoxButton.YesNo,
                    MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    var task = await request.LinkItemsToAreas(currentUser.Username);
                    if (task == 0)
                        DXMessageBox.Show("Τα είδη δεν ξεκίνησαν την αντιστοίχιση!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                        DXMessageBox.Show("Τα είδη ξεκίνησαν την αντιστοίχιση ασύγχρονα!" + Environment.NewLine + "Συνεχίστε τις εργασίες σας και ελέγξτε τις ειδοποιήσεις για τα αποτελέσματα μόλις τελειώσει η διαδικασία!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Opens the dialog that clears mobile sync errors as a modal window. ApplyUserPrevilages
        /// hides its menu item from User-type accounts.
        /// </summary>
        private async void clearMbSyncErrorClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = new ClearMbSyncerrorWindow();
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        #endregion

        /// <summary>
        /// Ctrl+W closes the selected tab with the same rules as CloseTabClick, but errors are
        /// shown in a message box. As a preview handler on the hamburger menu it sees key presses
        /// before the focused control inside it. e.Handled is not set, so the key still reaches
        /// that control.
        /// </summary>
        private async void HamburgerMenu_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Check for Ctrl + W
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    // The test reads the keyboard state rather than e.Key, so any key pressed
                    // while Ctrl and W are both held triggers it. Auto-repeat of a held W closes
                    // one tab per repeat.
                    if (Keyboard.IsKeyDown(Key.W))
                    {
                        if (CurrentTab != null)
                        {
                            if (CurrentTab.Type == "Pkg")
                            {
                                var packaging = CurrentTab.Content as Views.Packaging;
                                var inpogressAsync = await request.InNotInProgressPackageInvoice(packaging.ID);
                            }
                            else
                            {
                                if (CurrentTab.Content is InvoiceDetails)
                                {
                                    var res = DXMessageBox.Show("Είστε σίγουρος;", "Κλείσιμο Παραστατικού;", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                    if (res == MessageBoxResult.No)
                                        return;
                                }
                            }
                            Tabs.Remove(CurrentTab);
                        }
                    }
                }
            }
            catch (Exception  ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }

        /// <summary>
        /// Runs before the tab control hides a tab, while the hide can still be cancelled. An
        /// invoice detail tab asks for confirmation and sets e.Cancel on No, which keeps the tab
        /// and skips the later TabHidden handling. A report designer tab closes each of its open
        /// documents first. The packaging server call is left to dXTabWorkspace_TabHidden.
        /// </summary>
        private void tbcMain_TabHiding(object sender, DevExpress.Xpf.Core.TabControlTabHidingEventArgs e)
        {
            try
            {
                DXTabControl tabControl = (DXTabControl)sender;
                IList tabSource = tabControl.ItemsSource as IList;
                if (tabSource == null)
                    return;

                TabModel tab = tabSource[e.TabIndex] as TabModel;
                //Stop Remove if cancel is true
                if (tab.Content is Views.InvoiceDetails)
                {
                    var res = DXMessageBox.Show("Είστε σίγουρος;", "Κλείσιμο Παραστατικού;", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (res == MessageBoxResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (tab.Content is Views.ReportDesigner)
                {
                    var form = tab.Content as ReportDesigner;
                    foreach (var doc in form.reportDesigner.Documents)
                    {
                        doc.Close(false);
                    }
                }
            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }

}
