/*
 * Shows, edits and saves the connection settings held in the DataSet from ReadXml.Connection.
 * These cover a mobile SQL database, a service endpoint and several back-office connection types
 * chosen by index. Set runs from the constructor and from the refresh button. It lists SQL Server
 * instances into serversList, copies the first row of each settings table into the form, shows the
 * group box for the stored back-office index and starts a public-IP lookup. Save copies the form
 * back into those same rows and passes the whole DataSet to WriteXml.WriteConnections. The test
 * buttons call RestRequests and treat a result of 1 as success. The two database combo boxes load
 * their lists from the selected server only when they are clicked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LicenceTalleno;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using RestSharp;
using DevExpress.Xpf.Core;

namespace AlnoRexUser;

/// <summary>
/// The screen that save the connections
/// </summary>
public partial class ConnectionsScreen : UserControl
{
    /// <summary>
    /// Owner window whose connection up/down indicators are switched by the test handlers when a
    /// test throws.
    /// </summary>
    private readonly MainWindow parentWindow;
    /// <summary>
    /// Created once in the constructor and shared by all five test handlers.
    /// </summary>
    private readonly RestRequests request;

    /// <summary>
    /// The constructor
    /// </summary>
    /// <param name="parentWindow">The Main window</param>
    public ConnectionsScreen(MainWindow parentWindow)
    {
        // Must run before Set, because Set writes straight into the named controls that
        // InitializeComponent creates.
        InitializeComponent();
        request = new RestRequests();

        this.parentWindow = parentWindow;
        // Set is synchronous apart from the IP lookup, so the form is filled before the
        // constructor returns, but the online IP text appears later.
        Set();
    }
    
    ~ConnectionsScreen()
    {
    }
    
    /// <summary>
    /// Filled by Set from the SQL Server enumeration. cbxBackOffice_SelectionChanged reuses it as
    /// the server list for the back-office combo, so Set has to run before that handler needs it.
    /// It stays null if the first enumeration throws.
    /// </summary>
    public List<string> serversList;

    /// <summary>
    /// Mobile Test Connection
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some Informations about the executed event</param>
    private async void btnMobTest_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Only a return value of exactly 1 counts as success. Any other value shows the
            // failure box and leaves the parent window indicators unchanged.
            int result = await request.CheckMobileConnection();

            if (result == 1)
                DXMessageBox.Show("Επιτυχής Σύνδεσης", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            else DXMessageBox.Show("Αποτυχία Σύνδεσης", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        catch (Exception ex)
        {
            // The mobile indicators on the parent window are switched to down only when the call
            // throws, not when it returns a non-1 result.
            DXMessageBox.Show(ex.Message, "Set Connections");
            parentWindow.ConnectMobileCheckDown.IsVisible = true;
            parentWindow.ConnectMobileCheckUp.IsVisible = false;
            SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Backoffice Test Connection
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private async void btnGlxTest_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            int result = await request.CheckBackOfficeConnection();

            if (result == 1)
                DXMessageBox.Show("Επιτυχής Σύνδεσης", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            else DXMessageBox.Show("Αποτυχία Σύνδεσης", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        catch (Exception ex)
        {
            // Unlike the mobile test, this handler shows the full exception text, stack trace
            // included, rather than only the message.
            DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
            parentWindow.ConnectBOCheckUp.IsVisible = false;
            parentWindow.ConnectBOCheckDown.IsVisible = true;
            SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Remote Ext Test Connection
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some Informations about the executed event</param>
    private async void btnRExTest_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            int result = await request.RExTest();

            if (result == 1)
                DXMessageBox.Show("Επιτυχής Σύνδεσης", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            else DXMessageBox.Show("Αποτυχία Σύνδεσης", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        catch (Exception ex)
        {
            // The remote test switches the ConnectApp indicators, the same pair used by the SEN
            // and Pylon handlers.
            parentWindow.ConnectAppCheckUp.IsVisible = false;
            parentWindow.ConnectAppCheckDown.IsVisible = true;
            DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
            SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// SEN Test Connection
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private async void btnSENTest_Click(object sender, RoutedEventArgs e)
    {
        // The form is written to the settings file before the test runs, so the user sees the
        // saved-settings box first and then the test result. If Save fails, its own catch reports
        // it and the test still runs.
        Save();

        try
        {
            int result = await request.SENTest();

            if (result == 1)
                DXMessageBox.Show("Επιτυχής Σύνδεσης", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            else DXMessageBox.Show("Αποτυχία Σύνδεσης", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        catch (Exception ex)
        {
            DXMessageBox.Show(ex.Message, "Set Connections");
            parentWindow.ConnectAppCheckUp.IsVisible = false;
            parentWindow.ConnectAppCheckDown.IsVisible = true;
            SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Pylon Test Connection
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private async void btnPylonTest_Click(object sender, RoutedEventArgs e)
    {
        // Same order as the SEN test: save, and its confirmation box, come before the Pylon
        // request.
        Save();

        try
        {
            int result = await request.PylonTest();

            if (result == 1)
                DXMessageBox.Show("Επιτυχής Σύνδεσης", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            else DXMessageBox.Show("Αποτυχία Σύνδεσης", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        catch (Exception ex)
        {
            DXMessageBox.Show(ex.Message, "Set Connections");
            parentWindow.ConnectAppCheckUp.IsVisible = false;
            parentWindow.ConnectAppCheckDown.IsVisible = true;
            SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Saving the connections
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private void btnSave_Click(object sender, RoutedEventArgs e)
    {
        // Persists the form without running any test.
        Save();
    }
    
    
    /// <summary>
    /// Save ConnectionsDocument XML File Before The Application Starts
    /// </summary>
    private void Save()
    {
        try
        {
            // Every table named below must exist and hold at least one row. A missing table or an
            // empty one throws, and the catch below reports it. In that case nothing after the
            // failing line runs, WriteConnections included.
            DataSet ds = ReadXml.Connection;
            DataTable tblBackoffice = ds.Tables["BackOfficeType"];
            DataTable tblService = ds.Tables["Service"];
            DataTable tblMob = ds.Tables["MobileConnection"];
            DataTable tblGlx = ds.Tables["GalaxyConnection"];
            DataTable tblExt = ds.Tables["RemoteExtConnection"];
            DataTable tblSEN = ds.Tables["SENConnection"];
            DataTable tblPylon = ds.Tables["PylonExtConnection"];
            DataTable tblSoft1 = ds.Tables["Soft1ExtConnection"];
            
            // The combo index is stored as a number. Set reads it back with int.TryParse, and the
            // same index decides below which controls feed the GalaxyConnection row.
            DataRow row = tblBackoffice.Rows[0];
            row["BackOffice"] = cbxBackOffice.SelectedIndex;

            row = tblService.Rows[0];
            // The suffix is appended here and stripped again in Set, so the text box only ever
            // shows the host part. For example "srv:5000" is stored as "srv:5000/MobStoreService".
            row["ServerIP"] = teIpService.Text.Trim() + "/MobStoreService";

            row = tblMob.Rows[0];
            // An empty server or database selection keeps the value already stored in the row.
            row["DataSource"] = cbxMobDataSource.SelectedItem?.ToString() ?? row["DataSource"].ToString();
            row["InitialCatalog"] = cbxDatabase.SelectedItem?.ToString() ?? row["InitialCatalog"].ToString();
            row["UserID"] = tbxMobUsername.Text.Trim();
            row["Password"] = tbxMobPassword.Password.Trim();

            row = tblGlx.Rows[0];
            // Index 2 takes the host and service name from free-text boxes. Every other index
            // takes the server and catalog from the two combo boxes, and a null combo selection is
            // written as an empty string rather than keeping the stored value as the mobile row
            // does.
            if (cbxBackOffice.SelectedIndex == 2)
            {
                row["DataSource"] = tbxHostName.Text.Trim();
                row["InitialCatalog"] = tbxBOServiceName.Text.Trim();
                row["UserID"] = tbxGlxUsername.Text.Trim();
                row["Password"] = tbxGlxPassword.Password.Trim();
            }
            else
            {
                row["DataSource"] = cbxGlxDataScource.SelectedItem == null ? "" : cbxGlxDataScource.SelectedItem.ToString();
                row["InitialCatalog"] = cbxGlxInitialCatalog.SelectedItem == null ? "" : cbxGlxInitialCatalog.SelectedItem.ToString();
                row["UserID"] = tbxGlxUsername.Text.Trim();
                row["Password"] = tbxGlxPassword.Password.Trim();
            }

            // The remote, SEN, Pylon and Soft1 rows are always written from their text boxes,
            // whichever back-office index is selected.
            row = tblExt.Rows[0];
            row["ExtServer"] = tbxRExExtServer.Text.Trim();
            row["GalaxyServer"] = tbxRExGlxServer.Text.Trim();
            row["DomainName"] = tbxRExDomain.Text.Trim();
            row["Alias"] = tbxRExAlias.Text.Trim();
            row["Username"] = tbxRExUserame.Text.Trim();
            row["Password"] = tbxRExPassword.Password.Trim();

            row = tblSEN.Rows[0];
            row["Host"] = tbxSENHost.Text.Trim();
            row["Port"] = tbxSENPort.Text.Trim();
            row["Alias"] = tbxSENAlias.Text.Trim();
            row["Company"] = tbxSENCompany.Text.Trim();
            row["Warehouse"] = tbxSENWarehouse.Text.Trim();
            row["Username"] = tbxSENUserame.Text.Trim();
            row["Password"] = tbxSENPassword.Password.Trim();

            row = tblPylon.Rows[0];
            row["baseUrl"] = tbxBaseURL.Text.Trim();
            row["username"] = tbxPylonUsername.Text.Trim();
            // The Pylon and Soft1 passwords come from plain text boxes (.Text), while the other
            // passwords come from password boxes (.Password).
            row["password"] = tbxPylonPassword.Text.Trim();
            row["apicode"] = tbxApicode.Text.Trim();
            row["applicationname"] = tbxApplicationName.Text.Trim();
            row["databasealias"] = tbxPylonAlias.Text.Trim();

            row = tblSoft1.Rows[0];
            row["baseUrl"] = tbxBaseURLS1.Text.Trim();
            row["username"] = tbxS1Username.Text.Trim();
            row["password"] = tbxS1Password.Text.Trim();
            row["appID"] = tbxAppID.Text.Trim();
            
            // Written only after every row above has been updated, so an exception part-way
            // through skips the write call.
            WriteXml.WriteConnections(ds);

            // Shown on every successful save, including the saves triggered by the SEN and Pylon
            // test buttons.
            DXMessageBox.Show("Οι Ρυθμίσεις Αποθηκεύτικαν", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        catch (Exception ex)
        {
            DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
            SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
            Console.WriteLine(ex);
        }
    }
    
    /// <summary>
    /// Setting the tables into the text boxes from XML
    /// </summary>
    private void Set()
    {
        try
        {
            // Enumeration errors are caught separately and only logged, so the rest of the form
            // still loads. serversList then keeps its previous value, or null on the first call.
            try
            {
                using (new WaitCursor())
                {
                    //Σέρβερ
                    var instance = System.Data.Sql.SqlDataSourceEnumerator.Instance;
                    // SqlDataSourceEnumerator queries the network for SQL Server instances
                    // synchronously. The UI thread, and the constructor on first load, wait until
                    // it returns.
                    DataTable serversTable = instance.GetDataSources();
                    serversList = new List<string>();
                    for (int i = 0; i < serversTable.Rows.Count; i++)
                    {
                        // Builds "Server\Instance" strings. For ServerName "SRV1" and InstanceName
                        // "SQLEXPRESS" the entry is "SRV1\SQLEXPRESS". An empty or DBNull instance
                        // concatenates as an empty string, giving "SRV1\".
                        serversList.Add(serversTable.Rows[i]["ServerName"] + @"\" + serversTable.Rows[i]["InstanceName"]);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            
            
            //Set from XML File
            DataSet ds = ReadXml.Connection;
            
            DataTable tblBackoffice = ds.Tables["BackOfficeType"];
            DataTable tblService = ds.Tables["Service"];
            DataTable tblMob = ds.Tables["MobileConnection"];
            DataTable tblGlx = ds.Tables["GalaxyConnection"];
            DataTable tblExt = ds.Tables["RemoteExtConnection"];
            DataTable tblSEN = ds.Tables["SENConnection"];
            DataTable tblPylon = ds.Tables["PylonExtConnection"];
            DataTable tblSoft1 = ds.Tables["Soft1ExtConnection"];
            
            // The combo box must have its item list before the stored server is selected below,
            // since a selector only accepts an item that is in its list.
            cbxMobDataSource.ItemsSource = serversList;

            int index;
            DataRow row = tblBackoffice.Rows[0];
            // A value that does not parse leaves index at 0, which falls to the final else branch
            // below.
            int.TryParse(row["BackOffice"].ToString(), out index);
            // Changing the index raises cbxBackOffice_SelectionChanged, which sets the label
            // groups and binds serversList to the back-office server combo. On a refresh with the
            // same stored index the event does not fire, and those settings stay as they were.
            cbxBackOffice.SelectedIndex = index;

            

            row = tblService.Rows[0];
            // Reverses the suffix added in Save. Note that Replace removes every occurrence, not
            // just the trailing one.
            teIpService.Text = row["ServerIP"].ToString().Replace("/MobStoreService", "");

            row = tblMob.Rows[0];
            // If the stored server is not among the enumerated instances, nothing is selected.
            // Save then keeps the stored value through its null fallback.
            cbxMobDataSource.SelectedItem = row["DataSource"].ToString();
            List<string> dbs = new List<string>();
            // The catalog list starts with only the stored name, so the stored catalog can be
            // selected before the user ever opens the box. CbxDatabase_PreviewMouseLeftButtonDown
            // replaces this list with the server's real databases.
            dbs.Add(row["InitialCatalog"].ToString());
            cbxDatabase.ItemsSource = dbs;
            cbxDatabase.SelectedValue = row["InitialCatalog"].ToString();
            tbxMobUsername.Text = row["UserID"].ToString();
            tbxMobPassword.Password = row["Password"].ToString();

            row = tblGlx.Rows[0];
            // The selection only takes effect if SelectionChanged has already bound serversList to
            // this combo and the stored server is in it. With index 2 that handler binds nothing,
            // so the selection stays empty.
            cbxGlxDataScource.SelectedItem = row["DataSource"].ToString();
            List<string> dbsGlx = new List<string>();
            dbsGlx.Add(row["InitialCatalog"].ToString());
            cbxGlxInitialCatalog.ItemsSource = dbsGlx;
            cbxGlxInitialCatalog.SelectedItem = row["InitialCatalog"].ToString();
            tbxGlxUsername.Text = row["UserID"].ToString();
            tbxGlxPassword.Password = row["Password"].ToString();

            // The same row fills both the combo boxes and the free-text boxes, so whichever layout
            // the index shows displays the stored values.
            tbxHostName.Text = row["DataSource"].ToString();
            tbxBOServiceName.Text = row["InitialCatalog"].ToString();

            row = tblExt.Rows[0];
            tbxRExExtServer.Text = row["ExtServer"].ToString();
            tbxRExGlxServer.Text = row["GalaxyServer"].ToString();
            tbxRExDomain.Text = row["DomainName"].ToString();
            tbxRExAlias.Text = row["Alias"].ToString();
            tbxRExUserame.Text = row["Username"].ToString();
            tbxRExPassword.Password = row["Password"].ToString();

            row = tblSEN.Rows[0];
            tbxSENHost.Text = row["Host"].ToString();
            tbxSENPort.Text = row["Port"].ToString();
            tbxSENAlias.Text = row["Alias"].ToString();
            tbxSENCompany.Text = row["Company"].ToString();
            tbxSENWarehouse.Text = row["Warehouse"].ToString();
            tbxSENUserame.Text = row["Username"].ToString();
            tbxSENPassword.Password = row["Password"].ToString();
            
            row = tblPylon.Rows[0];
            tbxBaseURL.Text = row["baseUrl"].ToString();
            tbxPylonUsername.Text = row["username"].ToString();
            tbxPylonPassword.Text = row["password"].ToString();
            tbxApicode.Text = row["apicode"].ToString();
            tbxApplicationName.Text = row["applicationname"].ToString();
            tbxPylonAlias.Text = row["databasealias"].ToString();
            
            row = tblSoft1.Rows[0];
            tbxBaseURLS1.Text = row["baseUrl"].ToString();
            tbxS1Username.Text = row["username"].ToString();
            tbxS1Password.Text = row["password"].ToString();
            // Reads "AppID" while Save writes "appID". DataTable column lookup by name falls back
            // to a case-insensitive match, so both refer to the same column as long as no two
            // columns differ only by case.
            tbxAppID.Text = row["AppID"].ToString();

            // Only the four group boxes are set here. The Oracle/SQL label groups and BODatabase
            // are set only in cbxBackOffice_SelectionChanged. Indices 0, 3 and any other value all
            // reach the final branch.
            if (cbxBackOffice.SelectedIndex == 2) //aias
            {
                grbGlx.Visibility = Visibility.Hidden;
                grbPylon.Visibility = Visibility.Hidden;
                grbSEN.Visibility = Visibility.Visible;
                grbSoftOne.Visibility = Visibility.Hidden;
            }
            else if (cbxBackOffice.SelectedIndex == 1) //pylon
            {
                grbGlx.Visibility = Visibility.Hidden;
                grbSEN.Visibility = Visibility.Hidden;
                grbPylon.Visibility = Visibility.Visible;
                grbSoftOne.Visibility = Visibility.Hidden;
            }
            else if (cbxBackOffice.SelectedIndex == 4) //softone
            {
                grbGlx.Visibility = Visibility.Hidden;
                grbSEN.Visibility = Visibility.Hidden;
                grbPylon.Visibility = Visibility.Hidden;
                grbSoftOne.Visibility = Visibility.Visible;
            }
            else //galaxy
            {
                grbGlx.Visibility = Visibility.Visible;
                grbSEN.Visibility = Visibility.Hidden;
                grbPylon.Visibility = Visibility.Hidden;
                grbSoftOne.Visibility = Visibility.Hidden;
            }
            // Fire-and-forget: the async void method returns at its first await, so Set finishes
            // before teOnlineIP is filled. A failed lookup is only logged.
            GetOnlineIP(null, null);
        }
        catch (Exception ex)
        {
            DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
            SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Changing server type between galaxy, pylon, aias.net and softone
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private void cbxBackOffice_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        try
        {
            // The sender is cast to ComboBox. If it is not one, the cast gives null, the property
            // access throws, and the catch below reports it. Index 2 shows the Oracle host and
            // service name groups, hides the SQL server group and BODatabase, and does not rebind
            // the server list.
            if ((sender as ComboBox).SelectedIndex == 2) //aias
            {
                lgBoOracleHost.Visibility = Visibility.Visible;
                lgServiceName.Visibility = Visibility.Visible;
                lgBoSQLServer.Visibility = Visibility.Collapsed;
                grbGlx.Visibility = Visibility.Hidden;
                grbPylon.Visibility = Visibility.Hidden;
                grbSoftOne.Visibility = Visibility.Hidden;
                grbSEN.Visibility = Visibility.Visible;
                BODatabase.Visibility = Visibility.Hidden;
            }
            else if ((sender as ComboBox).SelectedIndex == 1) //pylon
            {
                lgBoOracleHost.Visibility = Visibility.Collapsed;
                lgServiceName.Visibility = Visibility.Collapsed;
                lgBoSQLServer.Visibility = Visibility.Visible;
                grbGlx.Visibility = Visibility.Hidden;
                grbSEN.Visibility = Visibility.Hidden;
                grbPylon.Visibility = Visibility.Visible;
                grbSoftOne.Visibility = Visibility.Hidden;
                BODatabase.Visibility = Visibility.Visible;
                // Rebinds on every selection of a SQL-based type, so a list re-enumerated by a
                // later Set is picked up the next time the index changes.
                cbxGlxDataScource.ItemsSource = serversList;
            }
            else if ((sender as ComboBox).SelectedIndex == 4) //softone
            {
                lgBoOracleHost.Visibility = Visibility.Collapsed;
                lgServiceName.Visibility = Visibility.Collapsed;
                lgBoSQLServer.Visibility = Visibility.Visible;
                grbGlx.Visibility = Visibility.Hidden;
                grbSEN.Visibility = Visibility.Hidden;
                grbPylon.Visibility = Visibility.Hidden;
                grbSoftOne.Visibility = Visibility.Visible;
                BODatabase.Visibility = Visibility.Visible;
                cbxGlxDataScource.ItemsSource = serversList;
            }
            else //galaxy
            {
                // Any index other than 1, 2 or 4 lands here, including 0 and 3.
                lgBoOracleHost.Visibility = Visibility.Collapsed;
                lgServiceName.Visibility = Visibility.Collapsed;
                lgBoSQLServer.Visibility = Visibility.Visible;
                grbGlx.Visibility = Visibility.Visible;
                grbSEN.Visibility = Visibility.Hidden;
                grbPylon.Visibility = Visibility.Hidden;
                grbSoftOne.Visibility = Visibility.Hidden;
                BODatabase.Visibility = Visibility.Visible;
                cbxGlxDataScource.ItemsSource = serversList;
            }
        }
        catch (Exception ex)
        {
            DXMessageBox.Show(ex?.ToString() ?? "", "Set Connections");
            SetError.NewError("Set Connections", ex?.ToString() ?? "", ex.Message);
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Refreshing the Set for the XML File - Update UI
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private void RefreshButton_Click(object sender, RoutedEventArgs e)
    {
        // Re-reads the settings and re-enumerates servers. Unsaved edits in the form are
        // overwritten by the stored values.
        Set();
    }

    /// <summary>
    /// Solve the input value for Mob SQLServer
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private void CbxDatabase_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Captured before the list is replaced, so the selection can be restored afterwards
        // whether the query succeeds or fails.
        string selectedDb = cbxDatabase.SelectedItem?.ToString();
        try
        {
            List<string> dbs = new List<string>();

            // The server, username and password are all required. If any is empty, the list keeps
            // only the current selection. A null server selection throws and is handled in the
            // catch below.
            if(!string.IsNullOrEmpty(cbxMobDataSource.SelectedItem.ToString()) && !string.IsNullOrEmpty(tbxMobUsername.Text.Trim()) && !string.IsNullOrEmpty(tbxMobPassword.Password.Trim()))
            {
                // Connects to master with SQL authentication, because the database list is read
                // from there. The catalog currently chosen is not involved.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder
                {
                    DataSource = cbxMobDataSource.SelectedItem.ToString(),
                    InitialCatalog = "master",
                    UserID = tbxMobUsername.Text.Trim(),
                    Password = tbxMobPassword.Password.Trim()
                };
                using (SqlConnection con = new SqlConnection(builder.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    using (SqlCommand command = cmd)
                    {
                        // Reads every database name on the server in alphabetical order. Runs
                        // synchronously on the UI thread before the dropdown opens, so a slow or
                        // unreachable server delays the click.
                        command.CommandText = "Select name from sysdatabases order by name";
                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                        {

                            DataTable table = new DataTable();
                            // Fill opens the closed connection itself and closes it again when
                            // done, so no explicit Open call is needed.
                            adapter.Fill(table);
                            foreach (DataRow row in table.Rows)
                            {
                                dbs.Add(row[0].ToString());
                            }
                        }
                    }
                }
            }
            
            // The stored catalog is added back only when nothing was loaded, either because a
            // required field was empty or because the server returned no rows.
            if (dbs.Count == 0 && selectedDb != null)
                dbs.Add(selectedDb);
            cbxDatabase.ItemsSource = dbs;
            // If selectedDb is not in the freshly loaded list, the selector rejects it and the box
            // ends up with no selection. Save then keeps the stored catalog.
            cbxDatabase.SelectedItem = selectedDb;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            // On any failure the box keeps only the catalog that was selected.
            cbxDatabase.ItemsSource = selectedDb == null ? null : new List<string> { selectedDb };
            cbxDatabase.SelectedItem = selectedDb;
        }
    }

    /// <summary>
    /// Solve the input value for Bo SQLServer
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private void CbxGlxInitialCatalog_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Same flow as the mobile database combo, but driven by the back-office server, username
        // and password controls.
        string selectedDb = cbxGlxInitialCatalog.SelectedItem?.ToString();
        try
        {
            List<string> dbs = new List<string>();
            // When nothing is selected in the server combo, SelectedItem.ToString() throws a
            // NullReferenceException. The catch then falls back to the previous catalog alone.
            if(!string.IsNullOrEmpty(cbxGlxDataScource.SelectedItem.ToString()) && !string.IsNullOrEmpty(tbxGlxUsername.Text.Trim()) && !string.IsNullOrEmpty(tbxGlxPassword.Password.Trim()))
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder
                {
                    DataSource = cbxGlxDataScource.SelectedItem.ToString(),
                    InitialCatalog = "master",
                    UserID = tbxGlxUsername.Text.Trim(),
                    Password = tbxGlxPassword.Password.Trim()
                };
                using (SqlConnection con = new SqlConnection(builder.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    using (SqlCommand command = cmd)
                    {
                        command.CommandText = "Select name from sysdatabases order by name";
                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                        {

                            DataTable table = new DataTable();
                            adapter.Fill(table);
                            foreach (DataRow row in table.Rows)
                            {
                                dbs.Add(row[0].ToString());
                            }
                        }
                    }
                }
            }
            
            // Keeps the previously chosen catalog visible when no list could be loaded.
            if (dbs.Count == 0 && selectedDb != null)
                dbs.Add(selectedDb);
            cbxGlxInitialCatalog.ItemsSource = dbs;
            cbxGlxInitialCatalog.SelectedItem = selectedDb;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            // With no prior selection the box is left with no items at all.
            cbxGlxInitialCatalog.ItemsSource = selectedDb == null ? null : new List<string> { selectedDb };
            cbxGlxInitialCatalog.SelectedItem = selectedDb;
        }
    }

    /// <summary>
    /// Get Current IP for ASPNetCore webService Settings
    /// </summary>
    /// <param name="sender">The object that invoke the event</param>
    /// <param name="e">Some informations about the executed event</param>
    private async void GetOnlineIP(object sender, RoutedEventArgs e)
    {
        try
        {
            // The signature matches a click handler, and Set also calls it with null arguments.
            // Any exception, including a non-success HTTP status, is only written to the console.
            string ip = await GetPublicIPAsync();
            teOnlineIP.Text = ip; 
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }
    
    /// <summary>
    /// Pull Online Ip
    /// </summary>
    /// <returns>Request ip from url</returns>
    private static async Task<string> GetPublicIPAsync()
    {
        // A new HttpClient is created for each call and disposed when the method returns.
        using (var client = new System.Net.Http.HttpClient())
        {
            // Uses a public IP echo service. With format=text it replies with just the caller's
            // public IP address as plain text.
            string url = "http://api.ipify.org?format=text";
            var response = await client.GetAsync(url);
            // Throws HttpRequestException on a non-2xx status. GetOnlineIP catches it, and the
            // text box keeps its old content.
            response.EnsureSuccessStatusCode();
            // Returns the response body unchanged, with no trimming or validation, and it is shown
            // as-is in teOnlineIP.
            return await response.Content.ReadAsStringAsync();
        }
    }
}
