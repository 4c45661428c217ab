/*
 * Runs the configuration program's main window: a DevExpress tab workspace with screens opened
 * from hamburger-menu buttons, plus up/down indicators for the service, mobile, back-office and
 * application connections. The constructor shows a timed splash screen, starts a half-hourly
 * service check, reads the service name and then calls Set. Set reloads every ReadXml data set,
 * rebuilds the data-driven submenus and starts the connection checks; the Refresh button runs it
 * again. Every Open handler follows one pattern: build the content and a TabModel, reuse an open
 * tab with the same title, then keep tbcMain's selection and CurrentTab in step. Tabs, CurrentTab,
 * Type and the request field are the state these handlers share.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using Microsoft.Win32;
using AlnoRex.Config;
using AlnoRex.Config.Views;
using AlnoRex.Entities;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRex.Views;
using AlnoRexUser.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml.Linq;

namespace AlnoRex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ThemedWindow
    {
        /// <summary>
        /// Set fills this with DateTime.Now.ToLongDateString(), so its wording follows the current
        /// culture, and then copies it into dateTxtBox. It is read only once per Set, so the label
        /// keeps the date of the last load or Refresh and does not roll over at midnight.
        /// </summary>
        public virtual string Date { get; set; }
        /// <summary>
        /// Shared scratch value. Each Open handler overwrites it before it builds its content, so
        /// it always holds the code of the most recently opened screen, not the code of the
        /// selected tab. For example, opening Items and then Errors leaves "0" here even while the
        /// Items tab is showing.
        /// </summary>
        public string Type;
        /// <summary>
        /// This is the collection bound to tbcMain.ItemsSource. Set replaces it with a new
        /// instance, so code that holds a reference from before a Refresh ends up with a collection
        /// the control no longer shows.
        /// </summary>
        public ObservableCollection<TabModel> Tabs { get; set; }
        public TabModel _CurrentTab { get; set; }
        /// <summary>
        /// Tracks the tab the user is on. The Open handlers, TbcMain_SelectionChanged and the
        /// Ctrl+W handler read or write it, and its setter also controls whether the tab control is
        /// shown.
        /// </summary>
        public TabModel CurrentTab
        {
            get
            {
                return _CurrentTab;
            }
            set
            {
                // The tab control is hidden when no tab is selected or when Tabs is empty. Tabs
                // must already be assigned before this setter runs, because the setter reads
                // Tabs.Count.
                if (value == null || Tabs.Count == 0)
                    tbcMain.Visibility = Visibility.Hidden;
                else
                    tbcMain.Visibility = Visibility.Visible;

                _CurrentTab = value;
            }
        }

        public DefaultBoolean ShowClose { get; set; }
        /// <summary>
        /// Kept only so it can be handed, along with SerialNumber, to the licensing window opened
        /// from VersionBox_ItemDoubleClick.
        /// </summary>
        private User currentUser { get; set; }
        public string SerialNumber { get; set; }

        /// <summary>
        /// Holds up to 100 timers. The constructor fills only slot 0, which holds the 30-minute
        /// service check.
        /// </summary>
        private DispatcherTimer[] dispatch = new DispatcherTimer[100];
        /// <summary>
        /// Windows service name from the first row of the Service table. RestartService_Click
        /// matches on it, and it stays null if reading it in the constructor fails.
        /// </summary>
        public string servicename;

        /// <summary>
        /// Runs the startup in a fixed order: controls are created, the splash screen is shown, the
        /// timer is started, the service name is read and Set is called last. The user and serial
        /// number are kept for the licensing window.
        /// </summary>
        public MainWindow(User user, string SerialNumber)
        {

            currentUser = user;
            this.SerialNumber = SerialNumber;


            InitializeComponent();
            // Shows the ProductVersion of the running assembly's file, taken from its file version
            // resource and not from the assembly version.
            VersionBox.Content = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
            // The splash screen opened below is closed only in this Loaded handler, so it stays up
            // through the rest of the constructor and through the synchronous part of Set.
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);



            DXSplashScreen.Show<SplashScreenView>(WindowStartupLocation.CenterScreen, null, SplashScreenClosingMode.Default);
            // Moves the splash progress bar through 100 steps with a 40 ms pause each, blocking
            // for about four seconds. The label shows i + 1, so i = 0 shows "1 %" and i = 99 shows
            // "100 %".
            for (int i = 0; i < 100; i++)
            {
                DXSplashScreen.Progress(i, 100);
                DXSplashScreen.SetState($"{i + 1} %");
                Thread.Sleep(40);
            }

            teUser.Text = user.FullName;

            // The interval TimeSpan(0, 0, 30, 0) means 0 days, 0 hours and 30 minutes. The first
            // tick therefore comes half an hour after startup, and the immediate check at launch
            // is the one Set makes.
            dispatch[0] = new DispatcherTimer();
            dispatch[0].Tick += new EventHandler(CheckServiceConnection);
            dispatch[0].Interval = new TimeSpan(0, 0, 30, 0);
            dispatch[0].Start();


            try
            {
                // The connection settings are read once here only to get the service name. Set
                // clears and reads them again straight after, along with the other data sets.
                ReadXml.IsXmlsExist();
                ReadXml.ReadConnections();

                // Takes the service name from row 0 of the Service table. If the table or the row
                // is missing, the exception is caught below and servicename stays null.
                servicename = ReadXml.Connection.Tables["Service"].Rows[0]["ServiceName"].ToString();
            }
            catch (Exception ex)
            {
                // A failure here only shows a message and does not stop the constructor. Set still
                // runs, and the restart button will then report the service as not installed,
                // because no service name equals null.
                DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            
            // Set is async void and is not awaited. It runs on the UI thread up to its first
            // await, and the constructor returns while the service calls for menu data are still
            // pending.
            Set();

        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Closing the splash in Loaded, rather than at the end of the constructor, keeps it
            // visible until the window has been laid out. Activate then brings the main window to
            // the front, ahead of the splash.
            DXSplashScreen.Close();
            this.Activate();
        }

        /// <summary>
        /// Reloads all configuration and rebuilds the window from it. Every ReadXml data set is
        /// cleared and read again, open tabs are dropped, the four data-driven submenus are rebuilt
        /// for the current back-office type, and all connection checks run. Being async void, it
        /// can only report errors through its own catch.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The using block wraps the awaits below. The wait cursor therefore stays up until
                // the service calls for menu data have returned and the menus are built, not just
                // until the first await.
                using (new WaitCursor())
                {
                    // Each data set is cleared before it is read again, so rows from the previous
                    // load are not added on top of the new ones on Refresh.
                    ReadXml.Connection.Clear();
                    ReadXml.Galaxy.Clear();
                    ReadXml.Settings.Clear();
                    ReadXml.Queries.Clear();
                    ReadXml.ExternalFunctions.Clear();
                    ReadXml.BackOfficeTablesSync.Clear();
                    ReadXml.Parameters.Clear();
                    ReadXml.IsXmlsExist();

                    ReadXml.ReadConnections();
                    ReadXml.ReadGalaxy();
                    ReadXml.ReadSettings();
                    ReadXml.ReadQueries();
                    ReadXml.ReadExternalFunctions();
                    ReadXml.ReadBackOfficeTablesSync();
                    ReadXml.ReadParameters();

                    // Kept as a string for the ordinal comparisons in the submenu filters. The
                    // same value is parsed to an int further down to choose the application test.
                    var backoffycetype = ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString();

                    // Before this line ShowClose is only ever assigned here; it is a plain
                    // property with no change notification.
                    ShowClose = DefaultBoolean.True;
                    Date = DateTime.Now.ToLongDateString();

                    // Tabs is replaced, not cleared, and rebound to tbcMain at once, so a
                    // Refresh drops every open tab. CurrentTab still points at the old tab object,
                    // which the new collection does not contain.
                    Tabs = new ObservableCollection<TabModel>();
                    tbcMain.ItemsSource = Tabs;

                    // Only row 0 of the Service table is used. An empty ServerIP leaves request
                    // null, which keeps the menus on the local XML copies.
                    DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                    DataRow drServerIP = dtServerIP.Rows[0];

                    // The client is created only while ServerIP is non-empty, and nothing sets
                    // request back to null. Once it exists, later Refreshes keep loading the menus
                    // from the service even if ServerIP has since been cleared.
                    if (!string.IsNullOrEmpty(drServerIP["ServerIP"].ToString()))
                        request = new Functions.RestRequests();


                    // The submenus are emptied first because Set runs again on every Refresh;
                    // without this, each Refresh would add a second set of buttons.
                    hsmOtherTables.Items.Clear();
                    hsmSyncDatabases.Items.Clear();
                    hsmBackofficeViews.Items.Clear();
                    hsmBuckets.Items.Clear();


                    // The menu definitions come from the service through request, not from the
                    // local ReadXml copies loaded above, so the menus reflect what the service
                    // holds. Until a ServerIP is set and request made, the local copies are used.
                    DataSet Queries = request == null ? ReadXml.Queries : await request.GetServiceXml("Queries");
                    DataSet BackOfficeTablesSync = request == null ? ReadXml.BackOfficeTablesSync : await request.GetServiceXml("BackOfficeTablesSync");


                    // If a data set lacks one of these tables, the variable is null and the
                    // foreach below throws. The outer catch then logs the error as
                    // InitializeMainWindow, and the remaining submenus and the connection checks
                    // are skipped.
                    var otherTables = Queries.Tables["OtherTables"];
                    var syncTables = BackOfficeTablesSync.Tables["Table"];
                    var syncViews = BackOfficeTablesSync.Tables["Views"];
                    var Buckets = BackOfficeTablesSync.Tables["Buckets"];

                    // Each row of OtherTables becomes one button, with no back-office filter.
                    // Content becomes both the button text and the tab title, Query names the
                    // Browsers source, and Type is passed to the browser and the tab.
                    foreach (DataRow row in otherTables.Rows)
                    {
                        HamburgerSubMenuNavigationButton button = new HamburgerSubMenuNavigationButton();
                        button.Content = row["Content"].ToString();
                        // The lambda captures the row of this iteration, and its columns are read
                        // when the button is clicked, not when it is built. Two rows with the same
                        // Content would open the same tab, because tabs are matched by title.
                        button.Click += (sender, EventArgs) => { OpenOtherTable(sender, EventArgs, row["Content"].ToString(), row["Query"].ToString(), row["Type"].ToString()); };
                        hsmOtherTables.Items.Add(button);
                    }

                    foreach (DataRow row in syncTables.Rows)
                    {
                        HamburgerSubMenuNavigationButton button = new HamburgerSubMenuNavigationButton();

                        // This is an ordinal string comparison against the BackOffice setting. If
                        // that setting is "1", only rows whose BACKOFFICETYPE is exactly "1" get a
                        // button; a row holding "01" or " 1" is left out.
                        if (row["BACKOFFICETYPE"].ToString() == backoffycetype)
                        {
                            button.Content = row["LABEL"].ToString();
                            // LABEL is the tab title and the key SyncBrowser receives, TYPE sets
                            // Type, and VISIBLE_COLUMNS is handed to SyncBrowser unchanged.
                            button.Click += (sender, EventArgs) => { OpenSyncBrowser(sender, EventArgs, row["LABEL"].ToString(), row["TYPE"].ToString(), row["VISIBLE_COLUMNS"].ToString()); };
                            hsmSyncDatabases.Items.Add(button);
                        }
                    }

                    // Views and Buckets use the column BACKOFFICE_TYPE, with an underscore, while
                    // the sync-table filter above uses BACKOFFICETYPE. CODE serves as the title,
                    // the query and the tab key.
                    foreach (DataRow row in syncViews.Rows)
                    {
                        HamburgerSubMenuNavigationButton button = new HamburgerSubMenuNavigationButton();

                        if (row["BACKOFFICE_TYPE"].ToString() == backoffycetype)
                        {
                            button.Content = row["CODE"].ToString();
                            // "Views" is passed as the type both to Browsers and to TabModel, so
                            // this tab's Type is the word and not a numeric code.
                            button.Click += (sender, EventArgs) => { OpenOtherTable(sender, EventArgs, row["CODE"].ToString(), row["CODE"].ToString(), "Views"); };
                            hsmBackofficeViews.Items.Add(button);
                        }
                    }

                    // Built the same way as the views, but with the type "Buckets". The button
                    // text is read from "Code" and the click reads "CODE"; DataRow looks up column
                    // names without regard to case when there is no exact match, so both find the
                    // same column.
                    foreach (DataRow row in Buckets.Rows)
                    {
                        HamburgerSubMenuNavigationButton button = new HamburgerSubMenuNavigationButton();

                        if (row["BACKOFFICE_TYPE"].ToString() == backoffycetype)
                        {
                            button.Content = row["Code"].ToString();
                            button.Click += (sender, EventArgs) => { OpenOtherTable(sender, EventArgs, row["CODE"].ToString(), row["CODE"].ToString(), "Buckets"); };
                            hsmBuckets.Items.Add(button);
                        }
                    }

                    // int.Parse throws on an empty or non-numeric BackOffice value. The outer
                    // catch then handles it, after the menus are built but before any connection
                    // check has started.
                    int backoffice = int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                    // Only the service check runs synchronously, blocking for up to its 30 s
                    // timeout. The mobile and back-office checks are async void calls that are not
                    // awaited, so their indicators change later, when the replies arrive.
                    CheckServiceConnection();
                    CheckMobileConnection();
                    CheckBackOfficeConnection();

                    // Picks the application test from the BackOffice value: 0 runs RExTest, 1
                    // PylonTest, 2 SENTest and 4 Soft1Test. Any other value, such as 3, runs no
                    // test and leaves the ConnectApp indicators as they were.
                    if (backoffice == 2)
                        SENTest();
                    else if (backoffice == 1)
                        PylonTest();
                    else if (backoffice == 0)
                        RExTest();
                    else if (backoffice == 4)
                        Soft1Test();

                    dateTxtBox.Content = Date;

                    tbcMain.ItemsSource = Tabs;

                    // Tries to restore the tab that was selected before the collection was
                    // replaced.
                    tbcMain.SelectedItem = CurrentTab;
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to SetError under InitializeMainWindow, and the
                // user sees only the message. Whatever ran before the failure, such as cleared
                // menus or reloaded data sets, stays as it is.
                SetError.NewError("InitializeMainWindow", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Service client used only by Set to fetch the Queries and BackOfficeTablesSync XML from
        /// the service. The check methods each create their own RestRequests instead of using this
        /// one.
        /// </summary>
        Functions.RestRequests request;


        #region Νέες Καρτέλες

        /// <summary>
        /// Runs when the user closes a tab. The matching item is removed from whatever IList backs
        /// ItemsSource, which is Tabs. If ItemsSource is not an IList, nothing is removed.
        /// </summary>
        private void dXTabWorkspace_TabHidden(object sender, TabControlTabHiddenEventArgs e)
        {
            var tabControl = (DXTabControl)sender;
            var itemCollection = tabControl.ItemsSource as IList;
            if (itemCollection != null)
            {
                // The removal is queued on the dispatcher at Render priority instead of being done
                // inside the event, so the collection changes after the tab control has finished
                // handling the hide.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The index is taken from the event when it fires. It assumes the collection
                    // has not changed between the event and the queued removal; had it changed, a
                    // different tab would be removed.
                    itemCollection.RemoveAt(e.TabIndex);
                }), DispatcherPriority.Render);
            }
        }

        /// <summary>
        /// Opens or focuses the Connections tab. As in every Open handler below, a new content
        /// control and TabModel are built first and are simply discarded when a tab with the same
        /// title already exists, so each call still pays for constructing the content.
        /// </summary>
        private void OpenConnectionsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new ConnectionsScreen(this);
            var tab = new TabModel("Συνδέσεις", DefaultBoolean.True, content, Type);
            // Tabs are matched only by their title text. The literal in the TabModel and the one
            // in this comparison must stay identical, or every click will add another copy of the
            // tab.
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Συνδέσεις")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            // Both branches set SelectedItem and CurrentTab. SelectedItem decides what is shown,
            // and CurrentTab is what Ctrl+W closes and what controls whether tbcMain is visible.
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Items browser, created with "Items" as its source and Type "3". Customers, Suppliers and
        /// ItemWares below differ only in the source name and the title.
        /// </summary>
        private void OpenItemsScreen(object sender, RoutedEventArgs e)
        {
            Type = "3";
            var content = new Browsers("Items", this, Type);
            var tab = new TabModel("Είδη", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Είδη")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Customers browser: source "Customers", Type "3", same find-or-add steps.
        /// </summary>
        private void OpenCustomersScreen(object sender, RoutedEventArgs e)
        {
            Type = "3";
            var content = new Browsers("Customers", this, Type);
            var tab = new TabModel("Πελάτες", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Πελάτες")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Suppliers browser: source "Suppliers", Type "3".
        /// </summary>
        private void OpenSuppliersScreen(object sender, RoutedEventArgs e)
        {
            Type = "3";
            var content = new Browsers("Suppliers", this, Type);
            var tab = new TabModel("Προμηθευτές", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Προμηθευτές")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Warehouse balances browser: source "ItemWares", Type "3".
        /// </summary>
        private void OpenItemWaresScreen(object sender, RoutedEventArgs e)
        {
            Type = "3";
            var content = new Browsers("ItemWares", this, Type);
            var tab = new TabModel("Υπόλοιπα Αποθηκών", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Υπόλοιπα Αποθηκών")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Commercial documents browser: source "ComInvoices" with Type "1". The same Type is
        /// stored on the tab.
        /// </summary>
        private void OpenComInvoices(object sender, RoutedEventArgs e)
        {
            Type = "1";
            var content = new Browsers("ComInvoices", this, Type);
            var tab = new TabModel("Εμπορικά Παραστατικά", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Εμπορικά Παραστατικά")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Financial documents browser: source "FinInvoices" with Type "2".
        /// </summary>
        private void OpenFinInvoices(object sender, RoutedEventArgs e)
        {
            Type = "2";
            var content = new Browsers("FinInvoices", this, Type);
            var tab = new TabModel("Οικονομικά Παραστατικά", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Οικονομικά Παραστατικά")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Warehouse documents browser: source "ItemInvoices" with Type "1", the same code as
        /// ComInvoices.
        /// </summary>
        private void OpenItemInvoices(object sender, RoutedEventArgs e)
        {
            Type = "1";
            var content = new Browsers("ItemInvoices", this, Type);
            var tab = new TabModel("Παραστατικά Αποθήκης", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Παραστατικά Αποθήκης")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Uses DoubleGridBrowser rather than Browsers. It receives only the source name
        /// "DocUnsent" and this window, and Type "1" is stored on the tab only.
        /// </summary>
        private void OpenDocUnsent(object sender, RoutedEventArgs e)
        {
            Type = "1";
            var content = new DoubleGridBrowser("DocUnsent", this);
            var tab = new TabModel("Κολλημένα Παραστατικά", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Κολλημένα Παραστατικά")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Same as OpenDocUnsent but with source "HDocUnsent", and Type "2" is stored on the tab.
        /// </summary>
        private void OpenHDocUnsent(object sender, RoutedEventArgs e)
        {
            Type = "2";
            var content = new DoubleGridBrowser("HDocUnsent", this);
            var tab = new TabModel("Κολλημένα Οικονομικά Παραστατικά", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Κολλημένα Οικονομικά Παραστατικά")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Errors browser with Type "0", the code the settings screens also use.
        /// </summary>
        private void OpenErrors(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new Browsers("Errors", this, Type);
            var tab = new TabModel("Σφάλματα", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Σφάλματα")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Shared by every OtherTables, Views and Buckets button. Content is the tab title, Query
        /// the browser source, and type comes from the row or is "Views" or "Buckets". A
        /// data-driven title that equals a fixed screen's title, such as "Σφάλματα", focuses that
        /// screen's tab instead of opening a new one.
        /// </summary>
        private void OpenOtherTable(object sender, RoutedEventArgs e, string Content, string Query, string type)
        {
            Type = type;
            var content = new Browsers(Query, this, Type);
            var tab = new TabModel(Content, DefaultBoolean.True, content, type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == Content)
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Opens a SyncBrowser for a row of the Table section. Label is both the title and the
        /// browser key, and VisibleColumns is passed on unchanged.
        /// </summary>
        private void OpenSyncBrowser(object sender, RoutedEventArgs e, string Label, string type, string VisibleColumns)
        {
            Type = type;
            var content = new SyncBrowser(Label, this, Type, VisibleColumns);
            var tab = new TabModel(Label, DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == Label)
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Back-office settings screen. Its content takes no reference to this window, unlike
        /// ConnectionsScreen and the browsers.
        /// </summary>
        private void OpenBackOfficeSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new BackOfficeSettings();
            var tab = new TabModel("Ρυθμίσεις BackOffice", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Ρυθμίσεις BackOffice")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }



        }

        /// <summary>
        /// Series numbering settings, with the same find-or-add steps and Type "0".
        /// </summary>
        private void OpenSerNumberingScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new SerNumbering();
            var tab = new TabModel("Αρίθμηση Σειρών", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Αρίθμηση Σειρών")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Screen for setting the service branches; the title literal is also its lookup key.
        /// </summary>
        private void OpenServiceBraScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new ServiceBra();
            var tab = new TabModel("Καθορισμός Υποκαταστημάτων Εξυπηρέτησης", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Καθορισμός Υποκαταστημάτων Εξυπηρέτησης")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Error translations screen, with Type "0".
        /// </summary>
        private void OpenErrorTranslations(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new ErrorTranslator();
            var tab = new TabModel("Μεταφράσεις Σφαλμάτων", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Μεταφράσεις Σφαλμάτων")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Printing settings screen, with Type "0".
        /// </summary>
        private void OpenPrintingSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new PrintingSettings();
            var tab = new TabModel("Ρυθμίσεις Εκτύπωσης", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Ρυθμίσεις Εκτύπωσης")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// The only settings opener that wraps the whole find-or-add in a try. A failure in the
        /// MyDataSettings constructor is logged and shown instead of leaving the handler.
        /// </summary>
        private void OpenMydataSettingsScreen(object sender, RoutedEventArgs e)
        {
            try
            {
                Type = "0";
                var content = new MyDataSettings();
                var tab = new TabModel("Ρυθμίσεις ΑΑΔΕ", DefaultBoolean.True, content, Type);

                var exists = false;
                foreach (var t in Tabs)
                {
                    if (t.Title == "Ρυθμίσεις ΑΑΔΕ")
                    {
                        tab = t;
                        exists = true;
                        break;
                    }
                }
                if (exists)
                {
                    tbcMain.SelectedItem = tab;
                    this.CurrentTab = tab;
                }
                else
                {
                    Tabs.Add(tab);
                    tbcMain.SelectedItem = tab;
                    this.CurrentTab = tab;
                }
            }
            catch (Exception ex)
            {
                // The error is recorded under the handler's name before the message box is shown,
                // so it is logged even if the user just dismisses the box.
                SetError.NewError("OpenMydataSettingsScreen", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "OpenMydataSettingsScreen", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Email settings screen, with Type "0".
        /// </summary>
        private void OpenEmailSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new EmailSettings();
            var tab = new TabModel("Ρυθμίσεις Email", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Ρυθμίσεις Email")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        
        /// <summary>
        /// Does not open a tab. It shows AuthenticateWindow as a modal dialog owned through this
        /// window, and control returns here only after that dialog closes.
        /// </summary>
        private void OpenDeviceScreen(object sender, RoutedEventArgs e)
        {
            AuthenticateWindow authenticateWindow = new AuthenticateWindow(this);
            authenticateWindow.ShowDialog();
        }

        /// <summary>
        /// Document mapping settings screen, with Type "0".
        /// </summary>
        private void OpenInvoiceSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new InvoiceSettings();
            var tab = new TabModel("Αντιστοίχιση Παραστατικών", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Αντιστοίχιση Παραστατικών")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Uses the fully qualified Views.RestTabletSettings, so this name cannot be taken for
        /// another type with the same name among the imported namespaces.
        /// </summary>
        private void OpenRestTabletSettingsScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new Views.RestTabletSettings();
            var tab = new TabModel("Λοιπές Ρυθμίσεις Tablet", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Λοιπές Ρυθμίσεις Tablet")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Screen for the default device values, with Type "0".
        /// </summary>
        private void OpenDotToSerScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new DotToSerSettings();
            var tab = new TabModel("Προκαθορισμένες τιμές Συσκευών", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Προκαθορισμένες τιμές Συσκευών")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Help screen, with Type "0".
        /// </summary>
        private void OpenHelpScreen(object sender, RoutedEventArgs e)
        {
            Type = "0";
            var content = new HelpScreen();
            var tab = new TabModel("Βοήθεια", DefaultBoolean.True, content, Type);
            var exists = false;
            foreach (var t in Tabs)
            {
                if (t.Title == "Βοήθεια")
                {
                    tab = t;
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
            else
            {
                Tabs.Add(tab);
                tbcMain.SelectedItem = tab;
                this.CurrentTab = tab;
            }
        }

        /// <summary>
        /// Wrapped in a try like the MyData opener, but a failure here is only shown and not sent
        /// to SetError.
        /// </summary>
        private void OpenInvoiceTypesBrowserScreen(object sender, RoutedEventArgs e)
        {
            try
            {
                Type = "0";
                var content = new InvoiceTypesBrowser(this);
                var tab = new TabModel("Ρυθμίσεις Τύπων Παραστατικών", DefaultBoolean.True, content, Type);
                var exists = false;
                foreach (var t in Tabs)
                {
                    if (t.Title == "Ρυθμίσεις Τύπων Παραστατικών")
                    {
                        tab = t;
                        exists = true;
                        break;
                    }
                }
                if (exists)
                {
                    tbcMain.SelectedItem = tab;
                    this.CurrentTab = tab;
                }
                else
                {
                    Tabs.Add(tab);
                    tbcMain.SelectedItem = tab;
                    this.CurrentTab = tab;
                }
            }
            catch (Exception ex)
            {
                // Shown as an exclamation with no log entry, unlike the MyData opener.
                DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        #endregion

        #region Σύνδεση

        // Check Service Connection
        private void CheckServiceConnection(Object sender, System.EventArgs e)
        {
            // Timer handler for the half-hourly check; it has the same body as the parameterless
            // overload Set calls. The GET runs synchronously on the dispatcher thread, so the
            // window stops responding while it waits, for up to 30 s.
            try
            {
                System.Net.WebClient client = new System.Net.WebClient();
                DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                DataRow drServerIP = dtServerIP.Rows[0];
                // The address is the ServerIP value with "/Help" appended, so ServerIP must be an
                // absolute base address with no trailing slash. An empty ServerIP gives the bare
                // "/Help", which WebRequest.Create rejects, and the inner catch then marks the
                // service down.
                string link = drServerIP["ServerIP"].ToString() + "/Help";

                HttpWebResponse response = null;

                try
                {
                    HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(link);
                    // 30000 ms, so each check can block for up to 30 seconds.
                    request.Timeout = 30000;
                    // HttpWebRequest throws a WebException for error status codes such as 404 or
                    // 500, so those cases end in the catch. The else branch below is reached only
                    // for non-200 replies that do not throw.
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
                catch (Exception ex)
                {
                    // A failed check also logs to SetError and opens a modal box. On the timer
                    // path this means one box every 30 minutes while the service stays
                    // unreachable.
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    SetError.NewError("CheckServiceConnection", ex?.ToString() ?? "", ex.Message);
                    response?.Close();
                    var result = DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Catches failures before the request is made, such as a missing Service table or
                // an empty one, and shows them without logging and without changing the
                // indicators.
                DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Called once by Set on each load or Refresh. It has the same body as the timer handler
        /// above, so a change to one must be copied to the other.
        /// </summary>
        private void CheckServiceConnection()
        {
            try
            {
                System.Net.WebClient client = new System.Net.WebClient();
                DataTable dtServerIP = ReadXml.Connection.Tables["Service"];
                DataRow drServerIP = dtServerIP.Rows[0];
                string link = drServerIP["ServerIP"].ToString() + "/Help";

                HttpWebResponse response = null;

                try
                {
                    HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(link);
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
                catch (Exception ex)
                {
                    ServiceCheckUp.IsVisible = false;
                    ServiceCheckDown.IsVisible = true;
                    SetError.NewError("CheckServiceConnection", ex?.ToString() ?? "", ex.Message);
                    response?.Close();
                    var result = DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Έλεγχος Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        // Check Mobile Connection
        private async void CheckMobileConnection()
        {
            // A reply of 1 means connected, and any other value shows the down indicator.
            try
            {
                int error;
                Functions.RestRequests request = new Functions.RestRequests();
                // Awaited on the UI context, so the indicator updates below run back on the
                // dispatcher thread.
                error = await request.CheckMobileConnection();

                if (error == 1)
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
                // Unlike the back-office check, a failure here leaves the mobile indicators
                // unchanged, so they may still show the result of an earlier check.
                DXMessageBox.Show(ex.Message, "Set Connections");
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }

        // Check BackOffice Connection
        private async void CheckBackOfficeConnection()
        {
            // Same steps as the mobile check, using CheckBackOfficeConnection, where 1 means
            // connected.
            try
            {
                int error;
                Functions.RestRequests request = new Functions.RestRequests();
                error = await request.CheckBackOfficeConnection();

                if (error == 1)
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
                // Here an exception also switches the indicators to down before the message is
                // shown.
                ConnectBOCheckUp.IsVisible = false;
                ConnectBOCheckDown.IsVisible = true;
                DXMessageBox.Show(ex.Message, "Set Connections");
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }

        }

        /// <summary>
        /// Application test for back-office type 0. It shares the ConnectApp indicators with the
        /// other three tests, so whichever test ran last decides what they show.
        /// </summary>
        private async void RExTest()
        {
            try
            {
                Functions.RestRequests request = new Functions.RestRequests();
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
                // This test and Soft1Test show the full exception text, with stack trace, in the
                // box, while SENTest and PylonTest show only ex.Message.
                DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);

                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Application test for back-office type 2; 1 means success.
        /// </summary>
        private async void SENTest()
        {
            try
            {
                Functions.RestRequests request = new Functions.RestRequests();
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
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Application test for back-office type 1; 1 means success.
        /// </summary>
        private async void PylonTest()
        {
            try
            {
                Functions.RestRequests request = new Functions.RestRequests();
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
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Application test for back-office type 4; 1 means success.
        /// </summary>
        private async void Soft1Test()
        {
            try
            {
                Functions.RestRequests request = new Functions.RestRequests();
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
                // Shows the full exception text, like RExTest.
                DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
                ConnectAppCheckUp.IsVisible = false;
                ConnectAppCheckDown.IsVisible = true;
                SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);

                Console.WriteLine(ex);
            }
        }

        #endregion

        #region Πεδία Μενού

        private void TbcMain_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            // Keeps CurrentTab in step with a selection made in the tab control. A selection that
            // is not a TabModel, or no selection, sets it to null, and the setter then hides
            // tbcMain.
            this.CurrentTab = tbcMain.SelectedItem as TabModel;
        }


        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Set is async void, so Refresh returns at once. Clicking again before it finishes
            // starts a second reload that clears the same data sets and menus while the first one
            // is still waiting on the service.
            Set();
        }

        private void RestartService_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Looks up the installed service whose name exactly equals servicename. No match,
                // including a null servicename, counts as not installed.
                ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == servicename);
                if (sc == null)
                {
                    var butresult = DXMessageBox.Show("Δεν έχετε κάνει εγκατάσταση της υπηρεσίας"
                        , "Εγκατάσταση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                else
                {
                    try
                    {
                        int millisec1 = Environment.TickCount;
                        // Both the stop and the start are given up to 60 s. WaitForStatus throws
                        // when the time runs out, and the inner catch shows that message.
                        TimeSpan timeout = TimeSpan.FromMilliseconds(60000);

                        // A running service is stopped and started again. Any other status goes
                        // straight to Start, and if Start throws for the current status the catch
                        // shows the error.
                        if (sc.Status == ServiceControllerStatus.Running)
                        {
                            sc.Stop();
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                            sc.Start();
                            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            var res = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            // Reports a restart even though the service was not running before, so
                            // the message is the same on both paths.
                            sc.Start();
                            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);

                            var res = DXMessageBox.Show("Έγινε Επανεκκίνηση της Υπηρεσίας", "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from Stop, Start or the waits are shown but not logged.
                        var res = DXMessageBox.Show(ex.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
        }

        private void ImageEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // UseShellExecute lets the shell open the address in the default browser. Any
                // failure goes only to the console.
                Process.Start(new ProcessStartInfo
                {
                    FileName = "http://www.vendor.example",
                    UseShellExecute = true
                });
            }
            catch (Exception newEx)
            {
                Console.WriteLine(newEx);
            }
        }
        #endregion

        private void ThemedWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Asks for confirmation each time the window starts to close, whatever the cause,
                // including the title-bar button.
                var result = DXMessageBox.Show("Έξοδος από το AlnoRex.Config;", "Κλείσιμο εφαρμογής"
                    , MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                if (result == MessageBoxResult.No)
                {
                    // Cancelling here keeps the window open. Any answer other than No lets it
                    // close.
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private void VersionBox_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Passes the serial number and user kept from the constructor, with null as the
                // third argument, and waits until the licensing dialog closes.
                var window = new LicencingWindow(SerialNumber, currentUser, null, this);
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αδυναμία Φόρτωσης Άδειας!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Closes the current tab on Ctrl+W. The method is async but awaits nothing, so it runs
        /// synchronously.
        /// </summary>
        private async void HamburgerMenu_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                //CTRL + W
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    // Reads the live keyboard state instead of e.Key, so the combination counts
                    // whenever W is held down while Ctrl is pressed. The event is not marked
                    // handled, so the key press still reaches the focused control.
                    if (Keyboard.IsKeyDown(Key.W))
                    {
                        if (CurrentTab != null)
                        {
                            // Removing the item from Tabs closes the tab, because Tabs is the
                            // ItemsSource. CurrentTab is not cleared here.
                            Tabs.Remove(CurrentTab);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
