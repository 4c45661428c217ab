/*
 * Hosts the main shell window of the workflows client. It shows a splash, reloads the XML
 * configuration through ReadXml, builds the print menu from report sub-folders, probes the
 * service, mobile, back-office and application links, and keeps a tabbed workspace of views. The
 * constructor starts two DispatcherTimers and then calls Set, which drives the checks whose
 * results toggle the Up/Down indicator pairs. Each Open handler searches Tabs by title and either
 * reselects the matching tab or adds a new TabModel, and the CurrentTab setter keeps tbcMain
 * visibility in step with the selection. Logout sets CloseFromLogout before closing, so the exit
 * prompt in the Closing handler is skipped.
 */
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWorkflows.Views;
using AlnoRexWorkflows.Windows;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace AlnoRexWorkflows
{
    public partial class MainWindow : ThemedWindow
    {
        /// <summary>
        /// Shared scratch value that each Open handler writes just before building its TabModel.
        /// Here it is "0", "1" or "Print", and it is passed to the TabModel and, for the errors
        /// view, to DynamicBrowser as well. After any call it holds whatever the last handler
        /// wrote.
        /// </summary>
        public string Type;

        /// <summary>
        /// Windows service name read from the Service table in the constructor, and looked up by
        /// RestartService_Click. Set does not refresh it. If the constructor's read fails it stays
        /// null, so no installed service matches.
        /// </summary>
        public string servicename;

        /// <summary>
        /// Client used by the two notification queries. Set assigns a new one only when ServerIP is
        /// non-empty; otherwise it keeps the value from an earlier run, or stays null before the
        /// first such run. The connection checks each create their own instance instead.
        /// </summary>
        private RestRequests request;

        /// <summary>
        /// Set stores today's long date string here and then writes it into dateTxtBox.
        /// </summary>
        public virtual string Date { get; set; }
        /// <summary>
        /// Comma-separated IDs of the user's unread, non-deleted notifications, produced by
        /// GetNotifications. Only Set calls that method, so the five-minute timer does not refresh
        /// this value.
        /// </summary>
        public string NotificationsIDs { get; set; }
        /// <summary>
        /// Collection bound as tbcMain.ItemsSource. Each Set replaces it with a new empty one. The
        /// close handlers edit it directly, and the tab control follows through
        /// ObservableCollection change events.
        /// </summary>
        public ObservableCollection<TabModel> Tabs { get; set; }
        /// <summary>
        /// LogoutItemClick sets this to true before closing, so ThemedWindow_Closing skips the exit
        /// confirmation; it is false otherwise.
        /// </summary>
        public bool CloseFromLogout { get; set; }
        /// <summary>
        /// Backing store for CurrentTab. Writing it directly skips the tbcMain visibility update
        /// that the CurrentTab setter performs.
        /// </summary>
        public TabModel _CurrentTab {get;set;}
        /// <summary>
        /// The selected tab. The setter hides tbcMain when the value is null or Tabs is empty and
        /// shows it otherwise. For a non-null value Tabs must already exist, or the Count check
        /// throws.
        /// </summary>
        public TabModel CurrentTab 
        {
            get 
            {
                return _CurrentTab;
            }
            set 
            {
                if (value == null || Tabs.Count == 0)
                    tbcMain.Visibility = Visibility.Hidden;
                else
                    tbcMain.Visibility = Visibility.Visible;

                _CurrentTab = value;
            } 
        }
        public DevExpress.Utils.DefaultBoolean ShowClose { get; set; }
        /// <summary>
        /// Logged-in user supplied to the constructor. Its Username filters both notification
        /// queries, its usertype and department drive ApplyUserPrevilages, and FullName and
        /// department build the header label.
        /// </summary>
        public User currentUser { get; set; }
        /// <summary>
        /// Serial number received at construction and handed to LicencingWindow when the version
        /// box is double-clicked.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// Timer slots. The constructor fills index 0 with the service probe and index 1 with the
        /// notification count.
        /// </summary>
        private DispatcherTimer[] dispatch = new DispatcherTimer[100];

        /// <summary>
        /// Builds the window in a fixed order. Controls must exist after InitializeComponent before
        /// the badge and labels are touched. Then the splash runs its progress loop, the timers
        /// start, the service name is read, and finally Set and ApplyUserPrevilages run. The splash
        /// closes later, in MainWindow_Loaded.
        /// </summary>
        public MainWindow(User user, string SerialNumber)
        {
            currentUser = user;
            this.SerialNumber = SerialNumber;
            InitializeComponent();

            CloseFromLogout = false;
            // The badge starts hidden at 0 until CheckNotifications reports a count.
            nfBadge.Content = "0";
            nfBadge.Visibility = Visibility.Collapsed;
            this.Loaded += MainWindow_Loaded;

            // Shown here and closed in MainWindow_Loaded, so it stays up for the rest of
            // construction.
            DXSplashScreen.Show<SplashScreenView>(WindowStartupLocation.CenterScreen);
            // Advances the splash from 1 % to 100 % with a 40 ms sleep per step, about 4 seconds
            // on the UI thread, before any configuration is read.
            for (int i = 0; i < 100; i++)
            {
                DXSplashScreen.Progress(i, 100);
                DXSplashScreen.SetState(String.Format("{0} %", i + 1));
                System.Threading.Thread.Sleep(40);
            }


            // Product version of the running assembly's file, shown in the version box.
            VersionBox.Content =  FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;

            // Header text is FullName/description of the department, with "-" in place of the
            // description when the user has no department.
            imageuser.Label = (user.FullName + "/" + (user.department == null ? "-" : user.department.Description));
            // ViewModelSource.Create returns a generated subclass of MyViewModel. Its Show method
            // finds the notification service through the ViewModelBase service container.
            DataContext = ViewModelSource.Create(() => new MyViewModel());

            // Asks ShellHelper for an application shortcut with these names; this runs on every
            // start.
            ShellHelper.TryCreateShortcut("AlnoRexWorkflows", "AlnoRexWorkflows");

            // TimeSpan(days, hours, minutes, seconds): 0,0,30,0 is a 30-minute period for the
            // service probe, and the next timer's 0,0,5,0 is 5 minutes for the notification count.
            // Neither timer fires immediately; Set runs both checks once at start. Ticks run on
            // the UI thread.
            dispatch[0] = new DispatcherTimer();
            dispatch[0].Tick += CheckServiceConnection;
            dispatch[0].Interval = new TimeSpan(0, 0, 30,0);
            dispatch[0].Start();

            dispatch[1] = new DispatcherTimer();
            dispatch[1].Tick += CheckNotifications;
            dispatch[1].Interval = new TimeSpan(0, 0, 5,0);
            dispatch[1].Start();

            // The service name is read here on its own because RestartService_Click needs it. A
            // missing file, table or row shows the message, and construction still continues into
            // Set, which reads the same files again.
            try
            {
                ReadXml.IsXmlsExist();
                ReadXml.ReadConnections();
                servicename = ReadXml.Connection.Tables["Service"].Rows[0]["ServiceName"].ToString();
            }
            catch (Exception ex) 
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            



            // Set is async void and not awaited, but it contains no await of its own, so its body
            // runs to completion before ApplyUserPrevilages. The async checks it starts finish
            // later.
            Set();
            
            ApplyUserPrevilages();
        }
        /// <summary>
        /// Closes the splash opened in the constructor and activates this window.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DXSplashScreen.Close();
            this.Activate();
        }
        /// <summary>
        /// Reloads all configuration and rebuilds the window state. It replaces Tabs, clears and
        /// rereads the ReadXml data sets, saves the report path to user settings, rebuilds the
        /// print menu, runs the connection checks and refreshes the badge. The constructor and the
        /// refresh button both call it. An exception at any step skips the remaining steps; it is
        /// logged under InitializeMainWindow and shown.
        /// </summary>
        public async void Set() 
        {
            try
            {
                // WaitCursor's scope ends with this block. The async checks started inside keep
                // running after it is disposed.
                using (new WaitCursor())
                {
                    // A new collection is bound at the start of Set, so Refresh drops every open
                    // tab.
                    Tabs = new ObservableCollection<TabModel>();
                    tbcMain.ItemsSource = Tabs;

                    // All eight ReadXml data sets are cleared first and then read again in the
                    // same order, so each run reflects the current files.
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

                    string backoffycetype = ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString();

                    ShowClose = DevExpress.Utils.DefaultBoolean.False;

                    Date = DateTime.Now.ToLongDateString();

                    // Row 0 of the Service table must exist; a missing table or row throws here
                    // and sends Set to its catch. The request field is replaced only for a
                    // non-empty ServerIP.
                    DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                    DataRow drServerIP = dtServerIP.Rows[0];
                    if (!string.IsNullOrEmpty(drServerIP["ServerIP"].ToString()))
                        request = new RestRequests();

                    // Runs after request is assigned because it uses that field. It is async void,
                    // so Set does not wait for the ID list.
                    GetNotifications();

                    DataSet dsSettings = ReadXml.Settings;

                    //INSERT RPT PATH IN USER SETTINGS
                    if (dsSettings.Tables.Contains("RptPath"))
                    {
                        // An existing RptPath table with an empty Path in row 0 falls back to the
                        // report sub-folder of the application directory, the same default used
                        // when the table is missing. A RptPath table with no rows throws and
                        // reaches the catch. Either way, Save persists the chosen path before
                        // GetDirectories reads it back.
                        if (!String.IsNullOrEmpty(dsSettings.Tables["RptPath"].Rows[0]["Path"].ToString()))
                        {
                            AlnoRexWorkflows.Properties.Settings.Default.RptPath = dsSettings.Tables["RptPath"].Rows[0]["Path"].ToString();
                        }
                        else
                        { 
                            AlnoRexWorkflows.Properties.Settings.Default.RptPath = AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\";
                        }
                        AlnoRexWorkflows.Properties.Settings.Default.Save();
                    }
                    else
                    {
                        AlnoRexWorkflows.Properties.Settings.Default.RptPath = AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\";
                        AlnoRexWorkflows.Properties.Settings.Default.Save();
                    }


                    // GetDirectories throws if the report folder is missing. That sends Set to its
                    // catch, which skips the menu and the connection checks.
                    // GetFileName keeps only the last segment, e.g. "...\CrystalReports\Stock"
                    // gives "Stock".
                    string[] subdirs = Directory // n ​​βρει όλα τα υποκαταλόγους
                                       .GetDirectories(AlnoRexWorkflows.Properties.Settings.Default.RptPath)
                                        .Select(System.IO.Path.GetFileName) // δημιουργεί την οικογένεια μόνο με τα ονόματα των υποφακέλων
                                       .ToArray();


                    // The print sub-menu is emptied first, so repeated Set calls do not duplicate
                    // buttons.
                    hsmPrint.Items.Clear();

                    // Folder names in this list are skipped when building the print menu.
                    // List.Contains compares strings exactly, so case must match. Example:
                    // sub-folders Labels, Stock and Pallets give one button, Stock.
                    List<String> defaultFolders = new List<String>();
                    defaultFolders.Add("ComInvoices");
                    defaultFolders.Add("ItemInvoices");
                    defaultFolders.Add("PurInvoices");
                    defaultFolders.Add("Labels");
                    defaultFolders.Add("Customers");
                    defaultFolders.Add("Suppliers");
                    defaultFolders.Add("Shelves");
                    defaultFolders.Add("InventoryCommands");
                    defaultFolders.Add("Invoices");
                    defaultFolders.Add("PackagingLabel");
                    defaultFolders.Add("Packaging");
                    defaultFolders.Add("Lots");
                    defaultFolders.Add("XVANSummaryReports");
                    defaultFolders.Add("SerialNumbers");
                    defaultFolders.Add("LabelsWithSN");
                    defaultFolders.Add("InvoiceDetails");
                    defaultFolders.Add("Pallets");

                    // Each remaining folder becomes one menu button. The lambda captures the
                    // foreach variable, which C# makes fresh per iteration, so each button opens
                    // PrintBrowser with its own folder name.
                    foreach (string name in subdirs)
                    {
                        if (!defaultFolders.Contains(name))
                        {
                            HamburgerSubMenuNavigationButton button = new HamburgerSubMenuNavigationButton();
                            button.Content = name;
                            button.Click += (object sender, RoutedEventArgs EventArgs) => { OpenPrintBrowser(sender, EventArgs, name); };
                            hsmPrint.Items.Add(button);
                        }

                    }
                    // END INSERT RPT PATH IN USER SETTINGS

                    int backoffice = int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                    // This probe is synchronous, so the UI waits here up to its 30-second timeout.
                    // The mobile, back-office and application checks after it are async void and
                    // run without being awaited. A non-numeric BackOffice value makes int.Parse
                    // above throw, which sends Set to its catch before any check runs.
                    CheckServiceConnection();

                    CheckMobileConnection();
                    CheckBackOfficeConnection();
                    // Codes 0, 1, 2 and 4 each pick one application test. Any other value runs
                    // none, and the ConnectApp indicators keep their previous state.
                    if (backoffice == 2) //SEN
                    {
                        SENTest();
                    }
                    else if (backoffice == 1)//PYLON
                    {
                        PylonTest();
                    }
                    else if (backoffice == 0)//REX
                    {
                       RExTest();
                    }
                    else if (backoffice == 4)//SOFT1
                    {
                       Soft1Test();
                    }

                    dateTxtBox.Content = Date;
                    tbcMain.ItemsSource = Tabs;
                    tbcMain.SelectedItem = CurrentTab;

                    // Refreshes the badge now rather than waiting for the first five-minute tick.
                    CheckNotifications();
                }
            }
            catch (Exception ex) 
            {
                SetError.NewError("InitializeMainWindow", ex?.ToString() ?? "", ex.Message);
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Counts the user's unread, non-deleted notifications through request.FillMobileCombobox,
        /// which receives count(*) and the table-and-filter text. Each apostrophe in the username
        /// is doubled before it goes into the quoted literal, so a'b becomes a''b. A returned first
        /// cell is shown as is, so a count of 0 still leaves the badge visible; the badge collapses
        /// only when no table or row comes back. Errors, including a null request, are logged under
        /// CheckNotifications and not shown.
        /// </summary>
        public async void CheckNotifications() 
        {
            try
            {
                DataSet dsTemp = await request.FillMobileCombobox("count(*)", "Notifications where ForUser='" + (currentUser.Username ?? "").Replace("'", "''") + "' and isdeleted=0 and isread=0");

                if(dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    nfBadge.Content = dsTemp.Tables[0].Rows[0][0].ToString();
                    nfBadge.Visibility = Visibility.Visible;
                }
                else
                {
                    nfBadge.Content = "0";
                    nfBadge.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CheckNotifications", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// Hides menu entries for the current user. A usertype description of exactly "User" hides
        /// the connection entry, its separator and the clear-sync-error item. With a department, a
        /// false isControlDp hides the control browser entry, and a false isReceiptDp hides the
        /// receipts entry; with no department those entries stay visible. A null usertype throws,
        /// is logged and shown, and the department rules are then not applied.
        /// </summary>
        public void ApplyUserPrevilages() 
        {
            try
            {
                if (currentUser.usertype.Description == "User") //if is user then remove setttings from hamburger
                {
                    Seperator1.Visibility = Visibility.Collapsed;
                    hmnConnection.Visibility = Visibility.Collapsed;
                    clearMbSyncError.IsVisible = false;
                }

                if (currentUser.department != null)
                {
                    if (!currentUser.department.isControlDp) //if user doesn't have control department --> has no access to controll browser
                    {
                        hnmControlBrowser.Visibility = Visibility.Collapsed;
                        SeperatorControlBrowser.Visibility = Visibility.Collapsed;
                    }

                    if (!currentUser.department.isReceiptDp) //if user doesn't have receipts department --> has no access to control receipt browser
                    {
                        hnmControlReceives.Visibility = Visibility.Collapsed;
                        Seperator4.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeMainWindow", ex?.ToString() ?? "", ex.Message);
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens or reselects the print tab for one report folder. The title is the fixed prefix
        /// plus the folder name, so each folder gets its own tab and a second click reselects it.
        /// As in every Open handler, the view is built before the search; when a tab already
        /// exists, that new PrintBrowser is dropped and the existing view keeps its state.
        /// </summary>
        private void OpenPrintBrowser(object sender, RoutedEventArgs e,string Label)
        {
            Type = "Print";
            TabModel tabModel = new TabModel("Εκτυπωτικά " + Label, DevExpress.Utils.DefaultBoolean.False, new PrintBrowser(this, Label), Type);

            // Title text is the only key for finding an open tab, and the first match wins.
            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Εκτυπωτικά " + Label)
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            // Both branches set tbcMain.SelectedItem and CurrentTab. CurrentTab is set after
            // Tabs.Add, so its setter sees a non-empty collection and shows the tab control.
            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Opens or reselects the ConnectionsScreen tab, using the same find-by-title pattern as
        /// OpenPrintBrowser.
        /// </summary>
        private void OpenConnectionsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            TabModel tabModel = new TabModel("Συνδέσεις", DevExpress.Utils.DefaultBoolean.False, new ConnectionsScreen(this), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Συνδέσεις")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Opens or reselects the Browsers tab, using the same title search.
        /// </summary>
        private void OpenBrowsers(object sender, RoutedEventArgs e)
        {
            Type = "0";

            TabModel tabModel = new TabModel("Προβολές", DevExpress.Utils.DefaultBoolean.False, new Browsers(this), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Προβολές")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Opens or reselects a DynamicBrowser over the "Errors" source, which also receives the
        /// Type value "0".
        /// </summary>
        private void OpenErrors(object sender, RoutedEventArgs e)
        {
            Type = "0";

            TabModel tabModel = new TabModel("Σφάλματα", DevExpress.Utils.DefaultBoolean.False, new DynamicBrowser("Errors", this, Type), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Σφάλματα")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Opens or reselects the ControlOrdersBrowser tab, using the same title search as
        /// OpenPrintBrowser.
        /// </summary>
        private void OpenControlOrdersBrowser(object sender, RoutedEventArgs e)
        {
            Type = "0";

            TabModel tabModel = new TabModel("Οργάνωση Παραγγελιών", DevExpress.Utils.DefaultBoolean.False, new ControlOrdersBrowser(this), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Οργάνωση Παραγγελιών")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Opens or reselects the ControlReceiptsBrowser tab, using the same title search.
        /// </summary>
        private void OpenControlReceivesBrowser(object sender, RoutedEventArgs e)
        {
            Type = "0";

            TabModel tabModel = new TabModel("Οργάνωση Παραλαβών", DevExpress.Utils.DefaultBoolean.False, new ControlReceiptsBrowser(this), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Οργάνωση Παραλαβών")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// OrdersDepartmentBrowser serves both this handler and the next. The "TO" versus "FROM"
        /// argument and the distinct titles let both tabs be open at once.
        /// </summary>
        private void OpenOrderDepartmentBrowser(object sender, RoutedEventArgs e)
        {
            Type = "0";

            TabModel tabModel = new TabModel("Εντολές προς το τμήμα", DevExpress.Utils.DefaultBoolean.False, new OrdersDepartmentBrowser(this, "TO"), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Εντολές προς το τμήμα")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Same view with "FROM" and Type "1"; its title differs from the "TO" tab, so the two are
        /// tracked separately.
        /// </summary>
        private void OpenOrderFromDepartmentBrowser(object sender, RoutedEventArgs e)
        {
            Type = "1";

            TabModel tabModel = new TabModel("Εντολές από το τμήμα", DevExpress.Utils.DefaultBoolean.False, new OrdersDepartmentBrowser(this, "FROM"), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Εντολές από το τμήμα")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Opens or reselects the DepartmentsBrowser tab.
        /// </summary>
        private void OpenDepartmentBrowser(object sender, RoutedEventArgs e)
        {
            Type = "0";

            TabModel tabModel = new TabModel("Τμήματα", DevExpress.Utils.DefaultBoolean.False, new DepartmentsBrowser(this), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Τμήματα")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Opens or reselects DefaultSettings; unlike the other views, it is built without a
        /// reference to this window.
        /// </summary>
        private void OpenDefaultSettings(object sender, RoutedEventArgs e)
        {
            Type = "0";

            TabModel tabModel = new TabModel("Προκαθορισμένες Ρυθμίσεις", DevExpress.Utils.DefaultBoolean.False, new DefaultSettings(), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Προκαθορισμένες Ρυθμίσεις")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }

        /// <summary>
        /// Opens or reselects a DoubleGridBrowser on the WDocUnsent source, with Type "1".
        /// </summary>
        private void OpenWDocUnsent(object sender, RoutedEventArgs e)
        {
            Type = "1";


            TabModel tabModel = new TabModel("Κολλημένα Παραστατικά", DevExpress.Utils.DefaultBoolean.False, new DoubleGridBrowser("WDocUnsent", this), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Κολλημένα Παραστατικά")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }
        /// <summary>
        /// Opens a DoubleGridBrowser on ORGVW_TEMPDOC. Its title differs from the WDocUnsent tab
        /// only by the suffix, which is enough for the title search to keep them apart.
        /// </summary>
        private void OpenTempDocBrowser(object sender, RoutedEventArgs e)
        {
            Type = "1";
            TabModel tabModel = new TabModel("Κολλημένα Παραστατικά BO-->WMS", DevExpress.Utils.DefaultBoolean.False, new DoubleGridBrowser("ORGVW_TEMPDOC", this), Type);

            bool found = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Κολλημένα Παραστατικά BO-->WMS")
                {
                    tabModel = tab;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
            else
            {
                Tabs.Add(tabModel);
                tbcMain.SelectedItem = tabModel;
                CurrentTab = tabModel;
            }
        }

        /// <summary>
        /// Removes the selected tab from Tabs. With no selection nothing happens, and removing an
        /// item not in the collection leaves it unchanged.
        /// </summary>
        private async void CloseTabClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CurrentTab != null)
                {
                    Tabs.Remove(CurrentTab);

                }
            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
            }

        }
        /// <summary>
        /// Runs after the tab control hides a tab and removes the matching item from the bound
        /// collection. The removal is queued with BeginInvoke at Render priority, so it happens
        /// after this handler returns, using the index captured from the event. An ItemsSource that
        /// is not an IList is left untouched.
        /// </summary>
        private async void dXTabWorkspace_TabHidden(object sender, TabControlTabHiddenEventArgs e)
        {
            try
            {
                DXTabControl tabControl = (DXTabControl)sender;
                IList TabCollection = tabControl.ItemsSource as IList;
                if (TabCollection != null)
                {
                    TabModel selectedDocViewModel = TabCollection[e.TabIndex] as TabModel;
                    Dispatcher.BeginInvoke(new Action(() => { TabCollection.RemoveAt(e.TabIndex); }), DispatcherPriority.Render);
                }
            }
            catch (Exception e2)
            {
                Console.WriteLine(e2.Message);
            }
        }
        /// <summary>
        /// Timer version of the service probe, fired every 30 minutes by dispatch[0]. Its body
        /// matches the parameterless overload that Set calls.
        /// </summary>
        private void CheckServiceConnection(object sender, EventArgs e)
        {
            try
            {
                // Row 0 of Service must exist. A missing table or row fails here and reaches the
                // outer catch, which shows the message without logging it.
                DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                DataRow drServerIP = dtServerIP.Rows[0];
                // The probe target is the configured ServerIP with /Help appended; a ServerIP of X
                // gives X/Help.
                string serviceurl = drServerIP["ServerIP"].ToString() + "/Help";
                HttpWebResponse response = null;
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(serviceurl);
                    // GetResponse blocks the UI thread for up to this 30000 ms timeout, because it
                    // runs inside a timer tick.
                    request.Timeout = 30000;
                    response = (HttpWebResponse)request.GetResponse();

                    // HttpWebRequest raises a WebException for error statuses, which lands in the
                    // catch below. The else branch covers other non-200 responses that return
                    // normally.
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
                catch (Exception ex1)
                {
                    // A failed probe marks the service down, logs the error and shows a box. From
                    // the timer, this repeats every 30 minutes while the service stays
                    // unreachable.
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    SetError.NewError("CheckServiceConnection", ex1?.ToString() ?? "", ex1.Message);
                    response?.Close();
                    MessageBoxResult result = DXMessageBox.Show(ex1.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        
        /// <summary>
        /// Parameterless copy called directly from Set, so a probe happens at each load and refresh
        /// instead of only after the first timer period.
        /// </summary>
        private void CheckServiceConnection()
        {
            try
            {
                DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                DataRow drServerIP = dtServerIP.Rows[0];
                string serviceurl = drServerIP["ServerIP"].ToString() + "/Help";
                HttpWebResponse response = null;
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(serviceurl);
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
                catch (Exception e)
                {
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    SetError.NewError("CheckServiceConnection", e?.ToString() ?? "", e.Message);
                    response?.Close();
                    MessageBoxResult result = DXMessageBox.Show(e.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }


        /// <summary>
        /// Asks a fresh RestRequests whether the mobile link answers; 1 means up and any other
        /// value means down. On an exception the message is shown and logged, but the mobile
        /// indicators keep their previous state.
        /// </summary>
        private async void CheckMobileConnection()
        {
            try
            {
                RestRequests request = new RestRequests();

                int result = await request.CheckMobileConnection();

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
                DXMessageBox.Show(ex.Message,"Set Connections");
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Same check for the back-office link; here the catch also marks the indicators down.
        /// </summary>
        private async void CheckBackOfficeConnection()
        {
            try
            {
                RestRequests request = new RestRequests();

                int result = await request.CheckBackOfficeConnection();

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
                DXMessageBox.Show(ex.Message,"Set Connections");
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Application test for back-office code 0; 1 marks ConnectApp up, and any other value
        /// marks it down. Its error box shows the full exception text, while the sibling tests show
        /// only the message.
        /// </summary>
        private async void RExTest()
        {
            try
            {
                RestRequests request = new RestRequests();

                int result = await request.RExTest();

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
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Application test for code 2. It shares the ConnectApp indicators with the other three
        /// tests; the if/else chain in Set runs only one of them per call.
        /// </summary>
        private async void SENTest()
        {
            try
            {
                RestRequests request = new RestRequests();

                int result = await request.SENTest();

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
                DXMessageBox.Show(ex.Message,"Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Application test for code 1, with the same result and error handling as SENTest.
        /// </summary>
        private async void PylonTest()
        {
            try
            {
                RestRequests request = new RestRequests();

                int result = await request.PylonTest();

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
                DXMessageBox.Show(ex.Message,"Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Application test for code 4, with the same result and error handling as SENTest.
        /// </summary>
        private async void Soft1Test()
        {
            try
            {
                RestRequests request = new RestRequests();

                int result = await request.Soft1Test();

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
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }

        }

        /// <summary>
        /// Keeps CurrentTab in step with the control's selection. A null selection, such as after
        /// the last tab closes, goes through the setter and hides tbcMain.
        /// </summary>
        private void TbcMain_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            CurrentTab = tbcMain.SelectedItem as TabModel;
        }
        /// <summary>
        /// Reruns the full Set sequence, including the configuration reload and all connection
        /// checks.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        /// <summary>
        /// Restarts the Windows service named in servicename, found among installed services by
        /// exact name. A running service is stopped and then started; any other state is only
        /// started. Each step waits up to 60 s for the target state, blocking the UI thread for up
        /// to two minutes in the running case. A wait that runs out, or a Stop or Start the service
        /// controller rejects, lands in the inner catch and shows a warning.
        /// </summary>
        private void RestartService_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ServiceController sStatus = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == servicename);

                
                // A null servicename and a name with no installed service both end here.
                if (sStatus == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Δεν έχετε κάνει εγκατάσταση της υπηρεσίας", "Εγκατάσταση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                else
                {
                    try
                    {
                        var timeout = TimeSpan.FromMilliseconds(60000);
                        if (sStatus.Status == ServiceControllerStatus.Running)
                        {
                            sStatus.Stop();
                            sStatus.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                            sStatus.Start();
                            sStatus.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            MessageBoxResult result = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            sStatus.Start();
                            sStatus.WaitForStatus(ServiceControllerStatus.Running, timeout);

                            MessageBoxResult result = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    catch (Exception ex1)
                    {
                        MessageBoxResult result = DXMessageBox.Show(ex1.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

        }


        /// <summary>
        /// Wide and Expanded both set the image to 250; other states leave the width as it was.
        /// </summary>
        private void HamburgerMenu_ViewStateChanged(object sender, HamburgerMenuViewStateChangedEventArgs e)
        {
            if (e.NewState == HamburgerMenuViewState.Wide)
                liImage.Width = 250;
            else if (e.NewState == HamburgerMenuViewState.Expanded)
                liImage.Width = 250;
        }
        /// <summary>
        /// Opens the notification window modelessly, passing this window in; a failure while
        /// creating it is shown as a load error.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                NotificationWindow notificationWindow = new NotificationWindow(this);
                notificationWindow.Show();
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Αδυναμία Φόρτωσης Ειδοποιήσεων!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
        }
        private void Image_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message,"Αδυναμία Φόρτωσης Ειδοποιήσεων!",MessageBoxButton.OK,MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// UseShellExecute hands the address to the system's default handler rather than treating
        /// it as an executable.
        /// </summary>
        private void ImageEdit_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = "http://www.vendor.example", UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Asks for confirmation unless the close comes from logout. No cancels the close, and Yes
        /// lets it continue.
        /// </summary>
        private void ThemedWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (!CloseFromLogout)
                {
                    MessageBoxResult result = DXMessageBox.Show("Έξοδος από το Workflows;", "Κλείσιμο εφαρμογής", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                    if (result == MessageBoxResult.No) 
                    {
                        e.Cancel = true;
                    }

                }
            }
            catch (Exception ex) 
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Order matters: the login window is shown, then CloseFromLogout is set, then Close runs,
        /// because Closing reads the flag to skip its Yes/No prompt.
        /// </summary>
        private void LogoutItemClick(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Αποσύνδεση", "Αποσύνδεση;", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                if (result == MessageBoxResult.Yes)
                {
                    LogIn window = new LogIn();
                    window.Show();
                    CloseFromLogout = true;
                    this.Close();
                }
            }
            catch (Exception ex) 
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Tick handler for dispatch[1]. The async method catches its own errors, so this try only
        /// covers its synchronous start.
        /// </summary>
        private void CheckNotifications(object sender, EventArgs e)
        {
            try
            {
                CheckNotifications();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Builds the unread ID list in SQL: FOR XML PATH('') joins "," plus the ID for each row
        /// into one string, and STUFF removes the first character. For IDs 5, 9 and 12, the joined
        /// text is ",5,9,12" and the result is "5,9,12". With no rows the cell is a database null,
        /// whose ToString is empty. Errors, including a null request, go only to the console.
        /// </summary>
        public async void GetNotifications()
        {
            try
            {
                DataSet dsNotifications = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  ',' + cast(Notifications.ID as varchar(16)) as [text()]", "Notifications where ForUser='" + (currentUser.Username ?? "").Replace("'", "''") + "' and isdeleted=0 and isread=0 for xml path('')) as Sub(list)");
                NotificationsIDs = dsNotifications.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Opens the licensing dialog modally with the serial number, the user, a null third
        /// argument and this window.
        /// </summary>
        private void VersionBox_ItemDoubleClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                LicencingWindow licencingWindow = new LicencingWindow(SerialNumber, currentUser, null, this);
                licencingWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Αδυναμία Φόρτωσης Άδειας!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Shows the clear-sync-error dialog modally; a failure while opening it goes only to the
        /// console.
        /// </summary>
        private async void clearMbSyncErrorClick(object sender, RoutedEventArgs e) 
        {
            try
            {
                ClearMbSyncerrorWindow clearMbSyncerrorWindow = new ClearMbSyncerrorWindow();
                clearMbSyncerrorWindow.ShowDialog();
            }
            catch (Exception ex) 
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Ctrl+W closes the current tab. The check reads Keyboard state rather than e.Key, so it
        /// triggers on any previewed key while both Control and W are held. A ReceiptDetails tab
        /// with either child-window field set stays open with a message, the same rule
        /// tbcMain_TabHiding applies.
        /// </summary>
        private async void HamburgerMenu_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.W))
                    {
                        if (CurrentTab != null)
                        {

                            // check έαν έχει ανοικτά κάποια παραθύρα μέσα στο παράθυρο παραλαβών και τότε δεν είναι επιθρεπτό το κλείσιμο του τρέχοντος παραθύρου

                            if (CurrentTab.Content is AlnoRexWorkflows.Views.ReceiptDetails)
                            {
                                AlnoRexWorkflows.Views.ReceiptDetails receiptDetailsWnd = (AlnoRexWorkflows.Views.ReceiptDetails)CurrentTab.Content;
                                if(receiptDetailsWnd.dialogiWindow != null)
                                {
                                    DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                                    return;
                                }

                                if (receiptDetailsWnd.paragwgiKaiAnalwsiWindow != null)
                                {
                                    DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                                    return;
                                }
                            }




                            // Removing the item from the bound Tabs is what closes the tab in the
                            // control.
                            Tabs.Remove(CurrentTab);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs before the tab control hides a tab. It sets e.Cancel when the content is a
        /// ReceiptDetails whose dialogiWindow or paragwgiKaiAnalwsiWindow is still set, so that tab
        /// stays open.
        /// </summary>
        private void tbcMain_TabHiding(object sender, TabControlTabHidingEventArgs e)
        {
            try
            {
                DXTabControl tabControl = (DXTabControl)sender;
                IList TabCollection = tabControl.ItemsSource as IList;
                if (TabCollection == null)
                    return;


                // An item that is not a TabModel becomes null and throws at the Content check; the
                // catch swallows it, so the hide goes ahead.
                TabModel selectedDocViewModel = TabCollection[e.TabIndex] as TabModel;

                if (selectedDocViewModel.Content is AlnoRexWorkflows.Views.ReceiptDetails)
                {
                    AlnoRexWorkflows.Views.ReceiptDetails receiptDetailsWnd = (AlnoRexWorkflows.Views.ReceiptDetails)selectedDocViewModel.Content;
                    if (receiptDetailsWnd.dialogiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο διαλογής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                        e.Cancel = true;
                        return;
                    }

                    if (receiptDetailsWnd.paragwgiKaiAnalwsiWindow != null)
                    {
                        DXMessageBox.Show("Κλείστε πρώτα το παράθυρο παραγωγής!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                        e.Cancel = true;
                        return;
                    }
                }
               
            }
            catch (Exception ee)
            {
                Console.WriteLine(ee.Message);
            }
        }

        /// <summary>
        /// Nested POCO view model used as the window's DataContext. Show asks its service container
        /// for an INotificationService, preferring a locally registered one. It builds a predefined
        /// notification from the text and title and starts it without awaiting, so it relies on
        /// such a service being registered for the view.
        /// </summary>
        public class MyViewModel : ViewModelBase
        {
            public void Show(string notificationText, string title)
            {
                INotificationService service = ServiceContainer.GetService<INotificationService>(ServiceSearchMode.PreferLocal);
                INotification notification = service.CreatePredefinedNotification(notificationText, title, "", null);
                notification.ShowAsync();
            }
        }
    }

   
}
