/*
 * Hosts the application's main shell: a themed window whose hamburger menu opens views as tabs in
 * tbcMain, with status icons for the service, mobile, back-office and application connections and
 * a badge counting unread notifications. The constructor shows a splash screen, starts two polling
 * timers and calls Set. Set reloads every ReadXml configuration set, builds the print submenu from
 * report folders, and runs the connection and notification checks. Tabs is the shared list bound
 * to the tab control. Each Open handler reuses a tab with a matching title or adds one, and
 * CurrentTab follows the selection.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using AlnoRex3PL.Properties;
using AlnoRex3PL.Entities;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRex3PL.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace AlnoRex3PL
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ThemedWindow
    {
        /// <summary>
        /// Filled by Set with the current long date and copied into dateTxtBox. It does not change
        /// again until Set runs.
        /// </summary>
        public virtual String Date { get; set; }
        /// <summary>
        /// Scratch value that each Open handler sets just before building a tab, then passes to
        /// TabModel (and to DynamicBrowser in OpenErrors). It holds whatever the last handler
        /// wrote.
        /// </summary>
        public String Type;
        /// <summary>
        /// Comma-separated ids of the notifications already seen, such as "17,18". It is null until
        /// GetNotifications completes, and while it is null CheckNotifications only updates the
        /// badge and raises no pop-ups.
        /// </summary>
        public String NotificationsIDs { get; set; }
        /// <summary>
        /// Bound to tbcMain at the end of Set. Tab titles act as keys: the Open handlers look an
        /// existing tab up by its exact title before adding a new one.
        /// </summary>
        public ObservableCollection<TabModel> Tabs { get; set; }
        /// <summary>
        /// LogoutItemClick sets this to true just before Close, so ThemedWindow_Closing skips its
        /// exit confirmation.
        /// </summary>
        public Boolean CloseFromLogout { get; set; }
        public TabModel _CurrentTab { get; set; }
        /// <summary>
        /// Hides the tab control when the selection becomes null or no tabs remain, and shows it
        /// otherwise. The setter reads Tabs.Count, so Set must have created the collection before
        /// this is assigned.
        /// </summary>
        public TabModel CurrentTab { get { return _CurrentTab; } set { if ((value == null) || (Tabs.Count == 0)) { tbcMain.Visibility = Visibility.Hidden; } else { tbcMain.Visibility = Visibility.Visible; } _CurrentTab = value; } }
        /// <summary>
        /// Windows service name, read from the Service table in the constructor.
        /// RestartService_Click looks the installed service up by this exact name.
        /// </summary>
        public String servicename;
        public DefaultBoolean ShowClose { get; set; }
        public User currentUser { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>
        /// Shared client for the notification queries. Set creates it only when the Service table's
        /// ServerIP is non-empty. The connection checks build their own RestRequests instead of
        /// using this one.
        /// </summary>
        RestRequests request;

        /// <summary>
        /// Holds the polling timers: slot 0 runs the service check and slot 1 runs the notification
        /// check.
        /// </summary>
        DispatcherTimer[] dispatch = new DispatcherTimer[100];

        /// <summary>
        /// Order matters here. currentUser and SerialNumber are stored, and InitializeComponent
        /// runs, before any named control is touched. The timers start before Set, and
        /// ApplyUserPrevilages runs last, after Set.
        /// </summary>
        public MainWindow(User user, String SerialNumber)
        {
            currentUser = user;
            this.SerialNumber = SerialNumber;
            InitializeComponent();
            CloseFromLogout = false;
            // The badge starts hidden at "0". CheckNotifications shows it once a count comes back.
            nfBadge.Content = "0";
            nfBadge.Visibility = Visibility.Collapsed;

            // The splash screen opened below is closed in MainWindow_Loaded, once the window has
            // loaded.
            this.Loaded += MainWindow_Loaded;

            DXSplashScreen.Show<SplashScreenView>();
            // Drives the splash bar through 100 steps of 40 ms each, about 4 seconds on the UI
            // thread, showing "1 %" through "100 %". The window cannot load until this loop ends.
            for (int i = 0; i < 100; i++)
            {
                DXSplashScreen.Progress(i, 100);
                DXSplashScreen.SetState(string.Format("{0} %", i + 1));
                Thread.Sleep(40);
            }

            // Shows the product version of the running assembly, and shows the user's full name on
            // the user item.
            VersionBox.Content = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
            imageuser.Label = user.FullName;
            // Creates the runtime proxy of MyViewModel. CheckNotifications later casts DataContext
            // back to MyViewModel to raise pop-ups.
            DataContext = ViewModelSource.Create<MyViewModel>();
            DevExpress.Data.ShellHelper.TryCreateShortcut("AlnoRex3PL", "AlnoRex3PL");

            //dispatch for service & DB connection
            dispatch[0] = new DispatcherTimer();
            // Tick uses the (sender, e) overload of CheckServiceConnection. DispatcherTimer raises
            // Tick on the UI thread, so the handler can set control properties directly.
            dispatch[0].Tick += CheckServiceConnection;
            dispatch[0].Interval = new TimeSpan(0, 0, 30, 0); // run dispatcher each 30 minutes 
            dispatch[0].Start();

            //dispatch for service Notifications
            dispatch[1] = new DispatcherTimer();
            // Uses the CheckNotifications(sender, e) wrapper, which forwards to the async
            // CheckNotifications.
            dispatch[1].Tick += CheckNotifications;
            dispatch[1].Interval = new TimeSpan(0, 0, 5, 0); // run dispatcher each 5 minutes 
            dispatch[1].Start();

            try
            {
                // Only the service name is needed at this point. If the XML files or the Service
                // row are missing, the user gets a warning and the constructor still goes on to
                // Set, which reads the files again under its own error handling.
                ReadXml.IsXmlsExist();
                ReadXml.ReadConnections();
                servicename = ReadXml.Connection.Tables["Service"].Rows[0]["ServiceName"].ToString();

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            Set();
            ApplyUserPrevilages();
        }

        /// <summary>
        /// Closes the splash screen shown in the constructor and brings the window to the front.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DXSplashScreen.Close();
            Activate();
        }
        /// <summary>
        /// Reloads configuration and rebuilds the window's state, both at startup and from
        /// RefreshButton_Click. It contains no await, so it runs to the end synchronously, while
        /// the async void checks it starts finish later. Any exception is logged through SetError
        /// and shown to the user. Examples are a missing table or row, a non-numeric BackOffice
        /// value, or a missing reports folder.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (var wait = new WaitCursor())
                {

                    // Every ReadXml set is cleared before it is read again, so a refresh starts
                    // from empty sets and does not mix in earlier contents.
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

                    string backoycetype = ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString();
                    ShowClose = DefaultBoolean.True;
                    Date = DateTime.Now.ToLongDateString();
                    // A new collection replaces the old one. Tabs opened before a refresh are
                    // therefore dropped once the new collection is bound at the end of Set.
                    Tabs = new ObservableCollection<TabModel>();

                    DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                    DataRow drServerIP = dtServerIP.Rows[0];
                    // Without a ServerIP no request client is made, and the notification methods
                    // that use the field end in their catch blocks.
                    if (!String.IsNullOrEmpty(drServerIP["ServerIP"].ToString()))
                    {
                        request = new RestRequests();
                    }

                    // GetNotifications is not awaited, so the seen-id list may still be null when
                    // CheckNotifications runs at the end of Set. In that case the first pass only
                    // sets the badge.
                    GetNotifications();

                    DataSet dsSettings = ReadXml.Settings;
                    DataTable otherTables = ReadXml.Queries.Tables["OtherTables"];

                    DataTable syncTables = ReadXml.BackOfficeTablesSync.Tables["Table"];
                    DataTable syncViews = ReadXml.BackOfficeTablesSync.Tables["Views"];
                    DataTable Buckets = ReadXml.BackOfficeTablesSync.Tables["Buckets"];

                    //get rptpath
                    if (dsSettings.Tables.Contains("RptPath"))
                    {
                        if (!String.IsNullOrEmpty(dsSettings.Tables["RptPath"].Rows[0]["Path"].ToString()))
                        {
                            Properties.Settings.Default.RptPath = dsSettings.Tables["RptPath"].Rows[0]["Path"].ToString();
                        }
                        else
                        {
                            Properties.Settings.Default.RptPath = AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\";
                        }
                        Properties.Settings.Default.Save();
                    }
                    else
                    {
                        Properties.Settings.Default.RptPath = AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\";
                        Properties.Settings.Default.Save();
                    }

                    // Only folder names are kept, not full paths. Directory.GetDirectories throws
                    // if the root does not exist, which sends the rest of Set into its catch.
                    string[] subdirs = Directory.GetDirectories(Properties.Settings.Default.RptPath).Select(Path.GetFileName).ToArray();
                    // Cleared first so a refresh does not duplicate buttons.
                    hsmPrint.Items.Clear();
                    // Subfolders with these names get no print button, and any other subfolder
                    // gets one. For example, a subfolder named Monthly adds a button labelled
                    // Monthly, while Labels adds none. The match is exact and case-sensitive.
                    List<String> defaultFolders = new List<string>();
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



                    foreach (String name in subdirs)
                    {
                        if (!defaultFolders.Contains(name))
                        {
                            HamburgerSubMenuNavigationButton button = new HamburgerSubMenuNavigationButton();
                            button.Content = name;
                            // The lambda captures the foreach variable, which C# gives a fresh
                            // copy on each iteration. Each button therefore passes its own folder
                            // name to OpenPrintBrowser.
                            button.Click += (sender, EventArgs) => this.OpenPrintBrowser(sender, EventArgs, name);
                            hsmPrint.Items.Add(button);
                        }
                    }


                    // Int32.Parse throws on an empty or non-numeric value, which ends Set in its
                    // catch before the tab control is bound.
                    Int32 backoffice = Int32.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                    // These three checks run for every back-office type. CheckServiceConnection is
                    // synchronous and can hold the UI for up to its 30 second timeout. The other
                    // two are async void and complete after Set returns, in any order.
                    CheckServiceConnection();
                    CheckMobileConnection();
                    CheckBackOfficeConnection();

                    // Picks the application test by BackOffice value: 2 runs SENTest, 1 runs
                    // PylonTest, 0 runs RExTest and 4 runs Soft1Test. Any other value, such as 3,
                    // runs none, and the application icons keep their previous state.
                    if (backoffice == 2)
                    {
                        SENTest();
                    }
                    else if (backoffice == 1)
                    {
                        PylonTest();
                    }
                    else if (backoffice == 0)
                    {
                        RExTest();
                    }
                    else if (backoffice == 4)
                    {
                        Soft1Test();
                    }

                    // The date label and the tab binding are set only after the checks have been
                    // started. CurrentTab is then reapplied as the selection.
                    dateTxtBox.Content = Date;
                    tbcMain.ItemsSource = Tabs;
                    tbcMain.SelectedItem = CurrentTab;

                    CheckNotifications();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeMainWindow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs at the end of Set and every 5 minutes through the timer wrapper. It first counts
        /// the user's unread, undeleted notifications for the badge. If a seen-id list exists, it
        /// then fetches the ids not yet in it, appends them, and pops up each new notification. A
        /// null or empty count result hides the badge and resets it to "0". Errors, including an
        /// unset request, are logged through SetError and not shown.
        /// </summary>
        public async void CheckNotifications()
        {
            try
            {

                // SqlText doubles any quotes in the user name before the name is placed inside the
                // quoted literal.
                DataSet dsTemp = await request.FillMobileCombobox("count(*)", "Notifications where ForUser='" + SqlText(currentUser.Username) + "' and isdeleted=0 and isread=0");

                if ((dsTemp != null) && (dsTemp.Tables.Count != 0) && (dsTemp.Tables[0].Rows.Count != 0))
                {
                    // The badge shows the first cell of the first row, which is the count, as
                    // text.
                    nfBadge.Content = dsTemp.Tables[0].Rows[0][0].ToString();
                    nfBadge.Visibility = Visibility.Visible;

                    //check for new notifications
                    if (this.NotificationsIDs != null)
                    {
                        // Lists undeleted ids not yet known, whether read or not. FOR XML PATH('')
                        // joins the rows and STUFF drops the leading comma: ids 17 and 18 give
                        // ",17,18" and then "17,18". The subquery opened in the first argument is
                        // closed in the second, so the two only make sense together. The id filter
                        // is left out when the list is empty because "not in()" with an empty list
                        // is not valid SQL.
                        DataSet dsNotifications = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  ',' + cast(Notifications.ID as varchar(16)) as [text()]", "Notifications where ForUser='" + SqlText(currentUser.Username) + "' and isdeleted=0" + (String.IsNullOrEmpty(this.NotificationsIDs) ? "" : " and id not in(" + this.NotificationsIDs + ")") + " for xml path('')) as Sub(list)");
                        // An empty first cell means nothing new came back. In that case there are
                        // no pop-ups and the seen list stays as it is.
                        if (!String.IsNullOrEmpty(dsNotifications.Tables[0].Rows[0][0].ToString()))
                        {
                            // Adds a comma only when the list already holds ids. "17,18" plus "19"
                            // gives "17,18,19", while an empty list plus "19" gives "19".
                            this.NotificationsIDs = (String.IsNullOrEmpty(this.NotificationsIDs) ? "" : this.NotificationsIDs + ",") + dsNotifications.Tables[0].Rows[0][0].ToString();

                            // The new-id string is reused as the IN list to fetch the text and
                            // creation date of each new notification.
                            DataSet dsNewNotification = await request.FillMobileCombobox("CDATE,Notification", "Notifications where ID in(" + dsNotifications.Tables[0].Rows[0][0].ToString() + ")");

                            foreach (DataRow NewNotification in dsNewNotification.Tables[0].Rows)
                            {
                                // Each row becomes one desktop notification, with the Notification
                                // text as its body and CDATE as its title.
                                MyViewModel viewModel = (MyViewModel)this.DataContext;
                                viewModel.Show(NewNotification["Notification"].ToString(), NewNotification["CDATE"].ToString());
                            }

                        }

                    }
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
        /// Only a user type whose Description is exactly "User" loses the separator, the
        /// connections menu item and the clear-sync-error item. Every other description keeps them.
        /// A failure here is logged under the same InitializeMainWindow name that Set uses.
        /// </summary>
        public void ApplyUserPrevilages()
        {
            try
            {
                if (currentUser.usertype.Description == "User")
                {
                    //if user is "user" (not admin) we hide settings menu.
                    Seperator1.Visibility = Visibility.Collapsed;
                    hmnConnection.Visibility = Visibility.Collapsed;
                    clearMbSyncError.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeMainWindow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //HamburgerMenu Event handling
        private void OpenPrintBrowser(object sender, RoutedEventArgs e, String Label)
        {
            // Opens or focuses the print tab for one report folder, with Label supplied by the
            // button lambda in Set. The PrintBrowser is built before the lookup. When a tab with
            // the same label already exists, that tab is selected and the new view is dropped.
            Type = "Print";
            object content = new AlnoRexWMS.Views.PrintBrowser(this, Label);
            TabModel trnPg = new TabModel("Εκτυπωτικά " + Label, DefaultBoolean.True, (UserControl)content, Type);

            // Titles are compared exactly, giving one tab per folder name. The same lookup, with a
            // fixed title, repeats in every Open handler below.
            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Εκτυπωτικά " + Label)
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                // The tab is added before it is selected so the tab control can find the item.
                // Setting CurrentTab afterwards lets the setter see a non-empty Tabs and show the
                // control.
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }


        /// <summary>
        /// Same reuse-by-title pattern for the connections screen, which receives this window.
        /// </summary>
        private void OpenConnectionsScreen(object sender, RoutedEventArgs e)
        {

            Type = "0";
            object content = new ConnectionsScreen(this);
            TabModel trnPg = new TabModel("Συνδέσεις", DefaultBoolean.True, (UserControl)content, Type);

            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Συνδέσεις")
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }

        /// <summary>
        /// Same pattern for the Browsers view, which receives this window.
        /// </summary>
        private void OpenBrowsers(object sender, RoutedEventArgs e)
        {
            Type = "0";
            object content = new AlnoRex3PL.Views.Browsers(this);
            TabModel trnPg = new TabModel("Προβολές", DefaultBoolean.True, (UserControl)content, Type);

            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Προβολές")
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }

        /// <summary>
        /// Same pattern. The errors view is a DynamicBrowser given the name "Errors" and the Type
        /// value "0".
        /// </summary>
        private void OpenErrors(object sender, RoutedEventArgs e)
        {
            Type = "0";
            object content = new AlnoRexWMS.Views.DynamicBrowser("Errors", this, Type);
            TabModel trnPg = new TabModel("Σφάλματα", DefaultBoolean.True, (UserControl)content, Type);

            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Σφάλματα")
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }

        /// <summary>
        /// Same pattern with Type "1", for a DoubleGridBrowser on WDocUnsent.
        /// </summary>
        private void OpenWDocUnsent(object sender, RoutedEventArgs e)
        {
            Type = "1";
            object content = new AlnoRexWMS.Views.DoubleGridBrowser("WDocUnsent", this);
            TabModel trnPg = new TabModel("Κολλημένα Παραστατικά", DefaultBoolean.True, (UserControl)content, Type);

            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Κολλημένα Παραστατικά")
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }

        /// <summary>
        /// Same pattern with Type "1", for a DoubleGridBrowser on ORGVW_TEMPDOC. Its title differs
        /// from the one in OpenWDocUnsent only by the arrow suffix, which keeps the two tabs apart.
        /// </summary>
        private void OpenTempDocBrowser(object sender, RoutedEventArgs e)
        {
            Type = "1";
            object content = new AlnoRexWMS.Views.DoubleGridBrowser("ORGVW_TEMPDOC", this);
            TabModel trnPg = new TabModel("Κολλημένα Παραστατικά BO-->WMS", DefaultBoolean.True, (UserControl)content, Type);

            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Κολλημένα Παραστατικά BO-->WMS")
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }

        /// <summary>
        /// Removes the selected tab. The tab control then changes its selection, and
        /// TbcMain_SelectionChanged updates CurrentTab, hiding the control when no tabs remain.
        /// Errors go only to the console.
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
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Handles the tab control's own hide action by removing the model at the hidden index from
        /// the bound list.
        /// </summary>
        private async void dXTabWorkspace_TabHidden(object sender, TabControlTabHiddenEventArgs e)
        {
            try
            {
                DXTabControl tabControl = (DXTabControl)sender;

                if (tabControl.ItemsSource is IList viewModels)
                {
                    TabModel viewModel = viewModels[e.TabIndex] as TabModel;

                    // The removal is queued at Render priority instead of being done inline, so
                    // the list does not change while the tab control is still raising this event.
                    // e.TabIndex is read when the queued action runs.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        viewModels.RemoveAt(e.TabIndex);
                    }), DispatcherPriority.Render);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Timer overload of the service check, run every 30 minutes. Its body is the same as the
        /// parameterless overload that Set calls.
        /// </summary>
        private void CheckServiceConnection(object sender, EventArgs e)
        {
            try
            {
                WebClient client = new WebClient();


                DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                DataRow drServerIP = dtServerIP.Rows[0];
                string sConnection = drServerIP["ServerIP"].ToString() + "/Help";

                // Try to load the provided url
                HttpWebResponse myResp = null;
                try
                {
                    HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(sConnection);
                    // You can change value here
                    myReq.Timeout = 30000;
                    myResp = (HttpWebResponse)myReq.GetResponse();
                    // HttpWebRequest throws WebException for error status codes, which sends them
                    // to the catch. Only non-200 replies that do not throw, such as 204, reach the
                    // else branch.
                    if (myResp.StatusCode == HttpStatusCode.OK)
                    {
                        ServiceCheckUp.IsVisible = true;
                        ServiceCheckDown.IsVisible = false;
                        myResp.Close();

                    }
                    else
                    {
                        ServiceCheckUp.IsVisible = false;
                        ServiceCheckDown.IsVisible = true;
                        myResp.Close();
                    }
                }
                catch (Exception ex)
                {
                    // A timeout, name-resolution failure or error status marks the service down,
                    // logs the error and shows a warning. myResp is still null if GetResponse
                    // threw, which is why Close is called through the null-conditional operator.
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    SetError.NewError("CheckServiceConnection", ex?.ToString() ?? "", ex.Message);
                    myResp?.Close();
                    MessageBoxResult result = DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);

                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        /// <summary>
        /// Called from Set at startup and on refresh, with the same probe as the timer overload.
        /// </summary>
        private void CheckServiceConnection()
        {
            try
            {
                WebClient client = new WebClient();


                DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                DataRow drServerIP = dtServerIP.Rows[0];
                string sConnection = drServerIP["ServerIP"].ToString() + "/Help";

                // Try to load the provided url
                HttpWebResponse myResp = null;
                try
                {
                    HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(sConnection);
                    // You can change value here
                    myReq.Timeout = 30000;
                    myResp = (HttpWebResponse)myReq.GetResponse();
                    if (myResp.StatusCode == HttpStatusCode.OK)
                    {
                        ServiceCheckUp.IsVisible = true;
                        ServiceCheckDown.IsVisible = false;
                        myResp.Close();

                    }
                    else
                    {
                        ServiceCheckUp.IsVisible = false;
                        ServiceCheckDown.IsVisible = true;
                        myResp.Close();
                    }
                }
                catch (Exception ex)
                {
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    SetError.NewError("CheckServiceConnection", ex?.ToString() ?? "", ex.Message);
                    myResp?.Close();
                    MessageBoxResult result = DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);

                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }



        /// <summary>
        /// A result of 1 shows the up icon, and any other value shows the down icon. On an
        /// exception the icons stay as they were, and the error is shown and logged.
        /// </summary>
        private async void CheckMobileConnection()
        {
            try
            {
                RestRequests request = new RestRequests();

                Int32 result = await request.CheckMobileConnection();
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
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Same rule, where 1 means up, for the back-office connection. Here an exception also
        /// switches to the down icon.
        /// </summary>
        private async void CheckBackOfficeConnection()
        {
            try
            {
                RestRequests request = new RestRequests();

                Int32 result = await request.CheckBackOfficeConnection();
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
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Application test used when BackOffice is 0. All four tests write the same ConnectApp
        /// icons, and Set runs at most one of them. Unlike the others, this test's error box shows
        /// the full exception text, stack trace included.
        /// </summary>
        private async void RExTest()
        {
            try
            {
                RestRequests request = new RestRequests();

                Int32 result = await request.RExTest();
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
        /// Used when BackOffice is 2. A result of 1 means up, and any other value or an exception
        /// means down.
        /// </summary>
        private async void SENTest()
        {
            try
            {
                RestRequests request = new RestRequests();

                Int32 result = await request.SENTest();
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
        /// Used when BackOffice is 1, with the same up/down rule.
        /// </summary>
        private async void PylonTest()
        {
            try
            {
                RestRequests request = new RestRequests();

                Int32 result = await request.PylonTest();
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
        /// Used when BackOffice is 4, with the same up/down rule.
        /// </summary>
        private async void Soft1Test()
        {
            try
            {
                RestRequests request = new RestRequests();

                Int32 result = await request.Soft1Test();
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
        /// Keeps CurrentTab equal to the tab control's selection. An empty or non-TabModel
        /// selection gives null, which hides the control through the setter.
        /// </summary>
        private void TbcMain_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            CurrentTab = tbcMain.SelectedItem as TabModel;
        }

        /// <summary>
        /// Runs the full reload in Set. Because Set replaces Tabs, all open tabs close.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Finds the installed Windows service named servicename. A running service is stopped and
        /// then started, while any other state is simply started. Each WaitForStatus waits at most
        /// 60 seconds and throws a timeout exception past that, which the inner catch shows as a
        /// warning. If the service is not installed, the user is told so.
        /// </summary>
        private void RestartService_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // GetServices lists services on the local machine. The == comparison is ordinal,
                // so the name must match case for case.
                ServiceController Restart_svc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == servicename);
                if (Restart_svc == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Δεν έχετε κάνει εγκατάσταση της υπηρεσίας", "Εγκατάσταση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    try
                    {
                        int tickCount = Environment.TickCount;

                        TimeSpan timeout = TimeSpan.FromMilliseconds(60000);
                        if (Restart_svc.Status == ServiceControllerStatus.Running)
                        {
                            Restart_svc.Stop();

                            // The service must reach Stopped before Start is called, because Start
                            // expects a stopped service.
                            Restart_svc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);


                            Restart_svc.Start();
                            Restart_svc.WaitForStatus(ServiceControllerStatus.Running, timeout);

                            MessageBoxResult result = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            Restart_svc.Start();
                            Restart_svc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            MessageBoxResult result = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    catch (Exception ex)
                    {

                        MessageBoxResult result = DXMessageBox.Show(ex.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        private void HamburgerMenu_ViewStateChanged(object sender, HamburgerMenuViewStateChangedEventArgs e)
        {
            // Sets the image width to 250 when the menu becomes compact or opened. Other states
            // leave the width unchanged.
            if (e.NewState == HamburgerMenuViewState.Compact) //compact state
                liImage.Width = 250;
            else if (e.NewState == HamburgerMenuViewState.Opened) //opened state
                liImage.Width = 250;
        }
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens the notification window without blocking this one, and passes this window
                // to it.
                NotificationWindow nfWindow = new NotificationWindow(this);
                nfWindow.Show();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αδυναμία Φόρτωσης Ειδοποιήσεων!", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }

        private void Image_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αδυναμία Φόρτωσης Ειδοποιήσεων!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ImageEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens a fixed web address in the default browser. UseShellExecute lets the shell
                // pick the handler for the URL. Failures are only written to the console.
                ProcessStartInfo sInfo = new ProcessStartInfo("http://www.vendor.example")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

            }
        }

        private void ThemedWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Asks for confirmation unless the close came from logout. Answering No cancels
                // the close, and the window stays open.
                if (CloseFromLogout == false)
                {
                    MessageBoxResult result = DXMessageBox.Show("Έξοδος από το Workflows;", "Κλείσιμο εφαρμογής", MessageBoxButton.YesNo, MessageBoxImage.Warning);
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

        private void LogoutItemClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // After Yes, the login window opens before this one closes. CloseFromLogout is set
                // before Close so the closing handler does not ask again.
                MessageBoxResult result = DXMessageBox.Show("Αποσύνδεση", "Αποσύνδεση;", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    LogIn loginWindow = new LogIn();
                    loginWindow.Show();
                    this.CloseFromLogout = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
            }
        }

        private void CheckNotifications(object sender, EventArgs e)
        {
            // Timer adapter for the async CheckNotifications. Exceptions thrown after its first
            // await never reach this catch; CheckNotifications logs them itself.
            try
            {
                this.CheckNotifications();
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
            }

        }

        /// <summary>
        /// Records the ids of the user's undeleted notifications, read or not, as the known set, so
        /// these never pop up. When there are none, the query returns NULL, DBNull.ToString() gives
        /// an empty string, and CheckNotifications then looks up every undeleted notification.
        /// </summary>
        public async void GetNotifications()
        {
            try
            {
                // Runs the same id query as CheckNotifications, without the not-in filter, so
                // every current id is recorded. An unset request or a failed call leaves
                // NotificationsIDs unchanged, and the message goes only to the console.
                DataSet dsNotifications = await request.FillMobileCombobox("stuff(list,1,1,'') from (select  ',' + cast(Notifications.ID as varchar(16)) as [text()]", "Notifications where ForUser='" + SqlText(currentUser.Username) + "' and isdeleted=0 for xml path('')) as Sub(list)");
                NotificationsIDs = dsNotifications.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }

        }

        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a SQL string literal. For
            // example, ab'c becomes ab''c, and null becomes an empty string.
            return (value ?? "").Replace("'", "''");
        }

        private void VersionBox_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            try
            {

                // Shows the licence window modally, with the serial number and user received by
                // the constructor. The third argument is passed as null.
                LicencingWindow licencingWindow = new LicencingWindow(SerialNumber, currentUser, null, this);
                licencingWindow.ShowDialog();

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αδυναμία Φόρτωσης Άδειας!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private async void clearMbSyncErrorClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shows the clear-sync-error window modally. For plain users, ApplyUserPrevilages
                // hides the menu item that leads here.
                AlnoRex3PL.Windows.ClearMbSyncerrorWindow window = new AlnoRex3PL.Windows.ClearMbSyncerrorWindow();
                window.ShowDialog();
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
            }
        }

        private async void HamburgerMenu_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl+W closes the current tab, and only when the Control modifier and the W key
                // are both down. The selection change that follows updates CurrentTab, as in
                // CloseTabClick.
                if (((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) && (Keyboard.IsKeyDown(Key.W)))
                    if (CurrentTab != null)
                    {
                        Tabs.Remove(CurrentTab);
                    }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void OpenContracts(object sender, RoutedEventArgs e)
        {
            // Same reuse-by-title pattern for the ContractBrowser, which receives this window.
            Type = "0";
            object content = new AlnoRex3PL.Views.ContractBrowser(this);
            TabModel trnPg = new TabModel("Τιμοκατάλογοι", DefaultBoolean.True, (UserControl)content, Type);

            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Τιμοκατάλογοι")
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }

        private void OpenDepositAllotment(object sender, RoutedEventArgs e)
        {
            // Same pattern for the DepositAllotmentsBrowser, which also receives this window.
            Type = "0";
            object content = new AlnoRex3PL.Views.DepositAllotmentsBrowser(this);
            TabModel trnPg = new TabModel("Συμβόλαια", DefaultBoolean.True, (UserControl)content, Type);

            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Συμβόλαια")
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }


        private void OpenServiceDot(object sender, RoutedEventArgs e)
        {
            // Same pattern. ServicesDotSettings is built without a reference to this window.
            Type = "0";
            object content = new AlnoRex3PL.Views.ServicesDotSettings();
            TabModel trnPg = new TabModel("Υπηρεσίες & Τύποι Παραστατικών", DefaultBoolean.True, (UserControl)content, Type);

            Boolean founded = false;
            foreach (TabModel tab in Tabs)
            {
                if (tab.Title == "Υπηρεσίες & Τύποι Παραστατικών")
                {
                    trnPg = tab;
                    founded = true;
                    break;
                }
            }
            if (founded == true)
            {
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
            else
            {
                Tabs.Add(trnPg);
                tbcMain.SelectedItem = trnPg;
                CurrentTab = trnPg;
            }
        }

        /// <summary>
        /// DataContext of the window, created through ViewModelSource in the constructor. Show
        /// needs an INotificationService reachable from its ServiceContainer. CheckNotifications
        /// calls Show once per new notification.
        /// </summary>
        public class MyViewModel : DevExpress.Mvvm.ViewModelBase
        {
            public void Show(String notificationText, String title)
            {
                INotificationService service = ServiceContainer.GetService<INotificationService>();

                // Builds a predefined notification from the given text and title, with an empty
                // third line and no image. ShowAsync is not awaited, so Show returns at once.
                INotification notification = service.CreatePredefinedNotification(notificationText, title, "", null);
                notification.ShowAsync();
            }

        }




    }
}
