/*
 * Drives a WPF setup wizard that configures a sync service and the databases it uses. The
 * constructor loads the XML configuration through ReadXml and lists the SQL Server instances it
 * can find. Set then copies the saved connection and timer rows into the form, and SaveConnections
 * and SaveSettings write the form back through WriteXml. The test buttons open each connection and
 * set the shared flags test1, test2 and test3; the first two flags plus a service IP unlock the
 * wizard's Next button. Other handlers run SQL scripts from the Initialize folder, install,
 * restart or delete the Windows service, and add a firewall rule.
 */
using DevExpress.Xpf.Controls;
using DevExpress.Xpf.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NetFwTypeLib;
using Oracle.ManagedDataAccess.Client;
using RestSharp;
using SelreRa;
using DalreTix.Sand.RemoteExt;
using DalreTix.Sand.RemoteExt.Transport;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Http;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Task = System.Threading.Tasks.Task;
using TextBox = System.Windows.Controls.TextBox;

namespace AlnoRex.Config
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ThemedWindow
    {

        /// <summary>
        /// Set to true once the mobile SQL Server connection opens in btnMobTest_Click. Together
        /// with test2 and a non-empty service IP, it enables Next on the current wizard page. The
        /// constructor and Set reset it to false.
        /// </summary>
        public bool test1;
        /// <summary>
        /// Set by btnGlxTest_Click when the back-office connection opens: Oracle for index 2, SQL
        /// Server otherwise. The table, view, trigger and function/procedure buttons refuse to run
        /// until it is true, and their SqlException handlers clear it again.
        /// </summary>
        public bool test2;
        /// <summary>
        /// Set by whichever of the four third-party tests ran last: the remote client, the
        /// SENConnection login, or one of the two REST logins. Each of those handlers clears it on
        /// failure.
        /// </summary>
        public bool test3;
        /// <summary>
        /// Service name. WizardControl_Finish uses it to find the installed service, and
        /// btnOpenPort_Click uses it to label the firewall rule. Set fills it from the saved
        /// Service row, and SaveConnections fills it from teServiceName.
        /// </summary>
        public string name;
        /// <summary>
        /// Entries are built as ServerName\InstanceName from the network enumeration in the
        /// constructor. The same list becomes the ItemsSource of cbxMobDataSource in Set and of
        /// cbxGlxDataScource when a SQL Server back-office kind is chosen.
        /// </summary>
        public List<string> serversList;
        /// <summary>
        /// Created on each run of btnUpdateMobileDatabase_Click. UpdateMobileVersion reads it to
        /// append failure text, so UpdateMobileVersion must only be called while this field is set.
        /// </summary>
        private ProgressWindow progressWindow;

        /// <summary>
        /// Order matters here. The XML loaders and the server enumeration run before
        /// InitializeComponent. Set reads ReadXml.Connection, ReadXml.Settings and serversList, so
        /// it runs only after the controls exist. A failure while loading shows one message and
        /// construction still continues, so Set's own catch reports any table it then cannot find.
        /// </summary>
        public MainWindow()
        {
           
            try
            {
                // SQL servers list
                SplashScreen splash = new SplashScreen("/Icons/LogoSmall.jpg");
                // Passing true lets WPF close the splash screen automatically once the application
                // has finished loading, so no explicit Close call is needed.
                splash.Show(true);

                // The loaders are called one after another. An exception from any one of them
                // skips the rest, and the server enumeration, and lands in the catch below.
                ReadXml.IsXmlsExist();
                ReadXml.ReadConnections();
                ReadXml.ReadGalaxy();
                ReadXml.ReadSettings();
                ReadXml.ReadQueries();
                ReadXml.ReadExternalFunctions();
                ReadXml.ReadBackOfficeTablesSync();
                ReadXml.ReadParameters();

                // GetDataSources broadcasts on the network for SQL Server instances and can take
                // several seconds. The table it returns has ServerName and InstanceName columns,
                // which are read below.
                DataTable servers = SqlDataSourceEnumerator.Instance.GetDataSources();
                serversList = new List<string>();

                for (int i = 0; i < servers.Rows.Count; i++)
                {
                    // Each entry is ServerName, a backslash, then InstanceName. For ServerName
                    // SRV1 and InstanceName SQLEXPRESS this gives SRV1\SQLEXPRESS. A default
                    // instance has an empty or DBNull InstanceName whose text is empty, which
                    // gives SRV1\ with a trailing backslash.
                    serversList.Add(servers.Rows[i]["ServerName"].ToString().ToString() + "\\" + servers.Rows[i]["InstanceName"]?.ToString());
                }

            }
            catch (Exception ex)
            {
                // Only the message is shown. The window is still built, and Set runs on whatever
                // ReadXml now holds.
                DXMessageBox.Show(ex.Message, "Αποτυχία Διαβάσματος Xml", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            test1 = false;
            test2 = false;
            test3 = false;
            InitializeComponent();
            // Set fills every control from the loaded data, so it has to come after
            // InitializeComponent.
            Set();             

        }

        /// <summary>
        /// Opens a SQL Server connection built from the mobile fields and closes it at once, to
        /// prove the server, database and credentials work. The catalog comes from
        /// cbxDatabase.SelectedItem. If nothing is selected, ToString throws, and the outer catch
        /// reports it and clears test1.
        /// </summary>
        void btnMobTest_Click(object sender, RoutedEventArgs e)
        {
            // Mobile Connection
            try
            {
                // The connection string is assembled from Data Source, Initial Catalog, User ID
                // and Password. User name and password are trimmed; the data source is used
                // exactly as typed in the combo box.
                using (SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";"))
                {
                    try
                    {
                        conn.Open();
                        conn.Close();
                        DXMessageBox.Show("Επιτυχής Σύνδεσης", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                        test1 = true;
                        // Next is enabled only when both the mobile test and the back-office test
                        // have passed and a service IP has been typed. The two tests may run in
                        // either order, and whichever passes last unlocks the page.
                        if (test1 && test2 && !string.IsNullOrEmpty(teIpService.Text))
                        {
                            var page = wizardControl.SelectedValue as WizardPage;
                            page.AllowNext = true;
                        }
                    }
                    catch (SqlException ex)
                    {
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                        // A failed open clears the flag, so a test that passed earlier no longer
                        // counts toward the check above.
                        test1 = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the open itself, such as a missing database selection, are shown
                // with the full exception text.
                DXMessageBox.Show(ex.ToString(), "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                test1 = false;
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Tests the back-office connection. Index 2 of cbxBackOffice means an Oracle database
        /// reached by host and service name. Every other index uses SQL Server, with the data
        /// source and catalog combo boxes. Success sets test2, which the table, view, trigger and
        /// function script buttons all require.
        /// </summary>
        void btnGlxTest_Click(object sender, RoutedEventArgs e)
        {  
            // Galaxy Connection
            try
            {
                // For index 2 the code builds an Oracle connect descriptor over TCP to tbxHostName
                // on port 1521, with the service name from tbxBOServiceName. The same descriptor
                // text is repeated in every Oracle branch of this class, so any change to host or
                // port handling must be made in each one.
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    //Sen Connection
                    using (OracleConnection conn = new OracleConnection("Data Source=(DESCRIPTION =(ADDRESS = (PROTOCOL = TCP)(HOST =" + tbxHostName.Text.Trim() + ")(PORT = 1521))(CONNECT_DATA = (SERVER = DEDICATED)(SERVICE_NAME = " + tbxBOServiceName.Text.Trim() + ")));Password=" + tbxGlxPassword.Password.Trim() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";"))
                    {
                        try
                        {
                            conn.Open();
                            conn.Close();
                            DXMessageBox.Show("Επιτυχής Σύνδεσης", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                            test2 = true;
                            if (test1 && test2 && !string.IsNullOrEmpty(teIpService.Text))
                            {
                                var page = wizardControl.SelectedValue as WizardPage;
                                page.AllowNext = true;
                            }
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }
                else
                {
                    // Unlike the Oracle branch, Initial Catalog here comes from
                    // cbxGlxInitialCatalog.SelectedItem. With no database chosen this throws, and
                    // the outer catch shows the exception and clears test2.
                    using (SqlConnection conn = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        try
                        {
                            conn.Open();
                            conn.Close();
                            DXMessageBox.Show("Επιτυχής Σύνδεσης", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                            test2 = true;
                            if (test1 && test2 && !string.IsNullOrEmpty(teIpService.Text))
                            {
                                var page = wizardControl.SelectedValue as WizardPage;
                                page.AllowNext = true;
                            }
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }
               
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                test2 = false;
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Tests the remote client link. It fills an lormetroChannelSetup from the form, asks
        /// lormetroClient for a cookie with that setup, gets a client instance for the cookie and
        /// calls Check on it. Success sets test3. Each new Uri call throws when its text is not an
        /// absolute URI, and the outer catch reports that.
        /// </summary>
        void btnRExTest_Click(object sender, RoutedEventArgs e)
        {
            // Galaxy RemoteExt Connection
            try
            {

                lormetroChannelSetup setup = new lormetroChannelSetup();
                // The channel timeout is ten minutes. ClientTimeout and CommandTimeout below are
                // both 1200, in whatever unit the client library defines.
                setup.TimeOut = TimeSpan.FromMinutes(10);
                setup.ServerAddress = new Uri(tbxRExExtServer.Text);
                setup.Server.Address = new Uri(tbxRExGlxServer.Text);
                setup.Server.DomainName = tbxRExDomain.Text;
                setup.Server.DatabaseAlias = tbxRExAlias.Text;
                setup.Server.SchemaAssemblies = "Glx.Schema";
                setup.Server.ClientTimeout = 1200;
                setup.Server.CommandTimeout = 1200;
                setup.Server.UserName = tbxRExUserame.Text;
                setup.Server.Password = tbxRExPassword.Password;

                // GetInstance binds the client through this cookie, so every setup field must be
                // filled before GetCookie is called.
                byte[] Cookie = lormetroClient.GetCookie(setup);
                // The client is disposed when the using block ends, whether Check succeeded or
                // threw.
                using (lormetroClient client = lormetroClient.GetInstance(Cookie))
                {
                    try
                    {
                        client.Check();
                        DXMessageBox.Show("Galaxy Client Connection Successful", "Success!", MessageBoxButton.OK, MessageBoxImage.Information);
                        test3 = true;
                        if (test1 && test2 && !string.IsNullOrEmpty(teIpService.Text))
                        {
                            var page = wizardControl.SelectedValue as WizardPage;
                            page.AllowNext = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        DXMessageBox.Show(ex.Message, "Galaxy Client Connection Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                        test3 = false;
                        Console.WriteLine(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                test3 = false;
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Saves the whole form first, with the confirmation message, because the login below reads
        /// its user name and password from the SENConnection table of ReadXml.Connection rather
        /// than from the text boxes. The login counts as successful when the first table of the
        /// returned DataSet is not null.
        /// </summary>
        void btnSENTest_Click(object sender, RoutedEventArgs e)
        {
            // SEN Connection
            SaveConnections(true);

            try
            {
                string senUsername, senPassword;
                DataSet senDataSet = ReadXml.Connection;
                
                // Ανακτήστε τον πίνακα με τα δεδομένα σύνδεσης από το XML
                DataTable senConnectionTable = senDataSet.Tables["SENConnection"];

                // Row 0 of SENConnection is the only row used. An empty table throws, which ends
                // in the catch with test3 false.
                senUsername = senConnectionTable.Rows[0]["Username"].ToString();
                senPassword = senConnectionTable.Rows[0]["Password"].ToString();
                var user = new SenUserLogin();
                // Tables[0] throws when the returned DataSet holds no table. The catch treats that
                // the same as a failed login.
                var result = user.UserLogIn(senUsername, senPassword).Tables[0];
                if (result != null)
                {
                    DXMessageBox.Show("SEN Connection Successful", "Success!", MessageBoxButton.OK, MessageBoxImage.Information);
                    test3 = true;
                    if (test1 && test2 && !string.IsNullOrEmpty(teIpService.Text))
                    {
                        var page = wizardControl.SelectedValue as WizardPage;
                        page.AllowNext = true;
                    }
                }
                else
                {
                    DXMessageBox.Show("Failure!", "SEN Connection Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                    test3 = false;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                Console.WriteLine(ex);
                test3 = false;
            }
        }
        /// <summary>
        /// Tests the REST login configured in the tbxBaseURL group by posting JSON to the elogin
        /// resource under the base URL. The reply is read as a Response. A Status of OK counts as
        /// success; any other status shows the Error text. An empty body deserializes to null and
        /// is reported as a bad base URL.
        /// </summary>
        void btnPylonTest_Click(object sender, RoutedEventArgs e)
        {
            // Pylon Connection
            try
            {
                 
                string baseUrl = tbxBaseURL.Text.Trim();
                string username = tbxPylonUsername.Text.Trim();
                string password = tbxPylonPassword.Text.Trim();
                string apicode = tbxApicode.Text.Trim();
                string applicationname = tbxApplicationName.Text.Trim();
                string aliasname = tbxPylonAlias.Text.Trim();

                var client = new RestClient(baseUrl);
                // The request is a POST to the relative resource elogin, resolved against the base
                // URL given to the RestClient.
                var request = new RestRequest("elogin", Method.POST);

                // AddJsonBody serializes the anonymous object, so the property names as written
                // become the JSON keys: username, password, apicode, applicationname, and
                // databasealias carrying the text of tbxPylonAlias.
                request.AddJsonBody(new
                {
                    username,
                    password,
                    apicode,
                    applicationname,
                    databasealias = aliasname
                });

                // Execute<Response> also tries to bind the reply, but the code re-reads
                // response.Content itself just below.
                var response = client.Execute<Response>(request);

                var rawResponse = response.Content;

                // JsonConvert matches property names case-insensitively, so Status, Error and the
                // other Response fields are filled whatever their casing in the reply. An empty
                // body gives null here and takes the invalid base URL branch. A body that is not
                // JSON throws into the outer catch.
                var mainResponse = JsonConvert.DeserializeObject<Response>(response.Content);
                if (mainResponse != null)
                {

                    // The Result member is pulled from the raw JSON, turned back into text and
                    // parsed again with the untyped DeserializeObject. That yields a JSON token
                    // tree, which replaces whatever value the typed deserialization put there.
                    var resultString = Convert.ToString(JObject.Parse(rawResponse)["Result"]);

                    mainResponse.Result = JsonConvert.DeserializeObject(resultString);

                    // Only the exact text OK counts as success. Any other Status, including a
                    // missing one, shows Error and clears test3.
                    if (mainResponse.Status == "OK")
                    {
                        DXMessageBox.Show("Pylon Connection Successful", "Success!", MessageBoxButton.OK, MessageBoxImage.Information);
                        test3 = true;
                        if (test1 && test2 && !string.IsNullOrEmpty(teIpService.Text))
                        {
                            var page = wizardControl.SelectedValue as WizardPage;
                            page.AllowNext = true;
                        }
                    }
                    else
                    {
                        DXMessageBox.Show(mainResponse.Error, "Pylon Connection Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                        test3 = false;
                    }
                }
                else
                {
                    DXMessageBox.Show("Invalis Base Url", "Pylon Connection Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                    test3 = false;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                test3 = false;
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Tests the REST login configured in the tbxBaseURLS1 group. It posts service=login,
        /// username, password and appID as JSON to the base URL itself, and judges success from the
        /// success flag of the reply.
        /// </summary>
        void btnS1Test_Click(object sender, RoutedEventArgs e)
        {

            // SoftOne Connection
            try
            {

                string service = "login";
                string baseUrl = tbxBaseURLS1.Text.Trim();
                string username = tbxS1Username.Text.Trim();
                string password = tbxS1Password.Text.Trim();
                string AppID = tbxAppID.Text.Trim();

                var client = new RestClient(baseUrl);
                // An empty resource means the POST goes to the base URL unchanged.
                var request = new RestRequest("", Method.POST);

                request.AddJsonBody(new
                {
                    service,
                    username,
                    password,
                    appID = AppID
                });

                var response = client.Execute(request);

                var rawResponse = response.Content;

                // The raw response bytes are decoded with the windows-1253 code page instead of
                // using response.Content, so Greek text in the reply is read with that code page.
                // Encoding.GetEncoding throws when the code page cannot be provided, and the outer
                // catch reports that.
                Encoding win1252 = Encoding.GetEncoding("windows-1253");

                // RawBytes is null when no response body arrived. GetString then throws, and the
                // outer catch clears test3.
                var resultString = win1252.GetString(response.RawBytes);


                var mainResponse = JsonConvert.DeserializeObject<Response>(resultString);
                if (mainResponse != null)
                {
                    // success binds case-insensitively to a success key in the JSON. When the key
                    // is missing it stays false, and the Error text is shown instead.
                    if (mainResponse.success)
                    {
                        DXMessageBox.Show("SoftOne Connection Successful", "Success!", MessageBoxButton.OK, MessageBoxImage.Information);
                        test3 = true;
                        if (test1 && test2 && !string.IsNullOrEmpty(teIpService.Text))
                        {
                            var page = wizardControl.SelectedValue as WizardPage;
                            page.AllowNext = true;
                        }
                    }
                    else
                    {
                        DXMessageBox.Show(mainResponse.Error, "SoftOne Connection Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                        test3 = false;
                    }
                }
                else
                {
                    DXMessageBox.Show("Invalis Base Url", "SoftOne Connection Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                    test3 = false;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                test3 = false;
                Console.WriteLine(ex);
            }
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveConnections(true);
        }
        void btnSaveSettings_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings(true);
        }

        /// <summary>
        /// Copies every connection field of the form into row 0 of each table of
        /// ReadXml.Connection, then writes the data set with WriteXml.WriteConnections. Every table
        /// must already hold a row; a missing row throws before the write, so the file is not
        /// updated. fromButton only controls the confirmation message, so silent callers still see
        /// errors.
        /// </summary>
        void SaveConnections(bool fromButton)
        {
            try
            {

                DataSet _connections = ReadXml.Connection;

                DataTable _backOfficeType = _connections.Tables["BackOfficeType"];
                DataTable _service = _connections.Tables["Service"];
                DataTable _mobileConnection = _connections.Tables["MobileConnection"];
                DataTable _GalaxyConnection = _connections.Tables["GalaxyConnection"];
                DataTable _remoteExtConnection = _connections.Tables["RemoteExtConnection"];
                DataTable _senConnection = _connections.Tables["SENConnection"];
                DataTable _pylonExtConnection = _connections.Tables["PylonExtConnection"];
                DataTable _softoneExtConnection = _connections.Tables["Soft1ExtConnection"];

                DataRow BackOfficeTypeRows = _backOfficeType.Rows[0];
                // The combo box index itself is stored. Set restores the selection by that index,
                // so the meaning of 0 to 4 depends on the order of the items in cbxBackOffice.
                BackOfficeTypeRows["BackOffice"] = cbxBackOffice.SelectedIndex;

                DataRow serviceRows = _service.Rows[0];
                serviceRows["ServiceName"] = teServiceName.Text.Trim();
                serviceRows["ServerIP"] = teIpService.Text.Trim() + "/MobStoreService";

                DataRow MobileConnectionRows = _mobileConnection.Rows[0];
                MobileConnectionRows["DataSource"] = cbxMobDataSource.Text;
                // SelectedItem.ToString throws when no database is chosen. That jumps to the catch
                // before anything is written to the file.
                MobileConnectionRows["InitialCatalog"] = cbxDatabase.SelectedItem.ToString();
                MobileConnectionRows["UserID"] = tbxMobUsername.Text.Trim();
                MobileConnectionRows["Password"] = tbxMobPassword.Password.Trim();

                DataRow GalaxyConnectionRows = _GalaxyConnection.Rows[0];
                // For index 2 the GalaxyConnection row holds the Oracle host in DataSource and the
                // service name in InitialCatalog. Set loads these two columns into both the SQL
                // Server and the Oracle controls, so switching the index later shows the values
                // saved for the other kind.
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    GalaxyConnectionRows["DataSource"] = tbxHostName.Text.Trim();
                    GalaxyConnectionRows["InitialCatalog"] = tbxBOServiceName.Text.Trim();
                    GalaxyConnectionRows["UserID"] = tbxGlxUsername.Text.Trim();
                    GalaxyConnectionRows["Password"] = tbxGlxPassword.Password.Trim();
                }
                else
                {
                    // These guards store an empty string instead of throwing when no catalog is
                    // selected in the back-office combo box.
                    GalaxyConnectionRows["DataSource"] = cbxGlxDataScource.Text == null ? "" : cbxGlxDataScource.Text.ToString();
                    GalaxyConnectionRows["InitialCatalog"] = cbxGlxInitialCatalog.SelectedItem == null ? "" : cbxGlxInitialCatalog.SelectedItem.ToString();
                    GalaxyConnectionRows["UserID"] = tbxGlxUsername.Text.Trim();
                    GalaxyConnectionRows["Password"] = tbxGlxPassword.Password.Trim();
                }
                

                DataRow remoteExtConnectionRows = _remoteExtConnection.Rows[0];
                remoteExtConnectionRows["ExtServer"] = tbxRExExtServer.Text.Trim();
                remoteExtConnectionRows["GalaxyServer"] = tbxRExGlxServer.Text.Trim();
                remoteExtConnectionRows["DomainName"] = tbxRExDomain.Text.Trim();
                remoteExtConnectionRows["Alias"] = tbxRExAlias.Text.Trim();
                remoteExtConnectionRows["Username"] = tbxRExUserame.Text.Trim();
                remoteExtConnectionRows["Password"] = tbxRExPassword.Password.Trim();

                DataRow senConnectionRows = _senConnection.Rows[0];
                senConnectionRows["Host"] = tbxSENHost.Text.Trim();
                senConnectionRows["Port"] = tbxSENPort.Text.Trim();
                senConnectionRows["Alias"] = tbxSENAlias.Text.Trim();
                senConnectionRows["Company"] = tbxSENCompany.Text.Trim();
                senConnectionRows["Warehouse"] = tbxSENWarehouse.Text.Trim();
                senConnectionRows["Username"] = tbxSENUserame.Text.Trim();
                senConnectionRows["Password"] = tbxSENPassword.Password.Trim();

                DataRow pylonExtConnectionRows = _pylonExtConnection.Rows[0];
                pylonExtConnectionRows["baseUrl"] = tbxBaseURL.Text.Trim();
                pylonExtConnectionRows["username"] = tbxPylonUsername.Text.Trim();
                // This group and the next use plain text boxes for the password, so Text is read
                // here, unlike the PasswordBox fields above.
                pylonExtConnectionRows["password"] = tbxPylonPassword.Text.Trim();
                pylonExtConnectionRows["apicode"] = tbxApicode.Text.Trim();
                pylonExtConnectionRows["applicationname"] = tbxApplicationName.Text.Trim();
                pylonExtConnectionRows["databasealias"] = tbxPylonAlias.Text.Trim();

                DataRow softoneExtConnectionRows = _softoneExtConnection.Rows[0];
                softoneExtConnectionRows["baseUrl"] = tbxBaseURLS1.Text.Trim();
                softoneExtConnectionRows["username"] = tbxS1Username.Text.Trim();
                softoneExtConnectionRows["password"] = tbxS1Password.Text.Trim();
                softoneExtConnectionRows["appID"] = tbxAppID.Text.Trim();

                // The file is written only after every row has been assigned, so an exception in
                // any group above leaves the file on disk unchanged.
                WriteXml.WriteConnections(_connections);
                // name follows the typed service name, so a firewall rule added later uses it.
                name = teServiceName.Text.Trim();

                if (fromButton) DXMessageBox.Show("Οι Ρυθμίσεις Αποθηκεύτηκαν", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Copies the ten timer fields into row 0 of the Timers table of ReadXml.Settings and
        /// writes them with WriteXml.WriteSettings. Values are stored exactly as typed, with no
        /// numeric check here. WizardControl_Next calls this silently when Next is pressed on the
        /// SyncSettings page.
        /// </summary>
        void SaveSettings(bool fromButton)
        {
            try
            {

                DataSet _settings = ReadXml.Settings;

                // Each assignment looks up Timers row 0 again. A missing table or row throws
                // before anything is written.
                _settings.Tables["Timers"].Rows[0]["Items"] = teTimerItems.Text;
                _settings.Tables["Timers"].Rows[0]["Customers"] = teTimerCustomers.Text;
                _settings.Tables["Timers"].Rows[0]["Suppliers"] = teTimerSuppliers.Text;
                _settings.Tables["Timers"].Rows[0]["ItemWares"] = teTimerItemWares.Text;
                _settings.Tables["Timers"].Rows[0]["ComInvoices"] = teTimerComInvoices.Text;
                _settings.Tables["Timers"].Rows[0]["ItemInvoices"] = teTimerItemInvoices.Text;
                _settings.Tables["Timers"].Rows[0]["FinInvoices"] = teTimerFinInvoices.Text;
                _settings.Tables["Timers"].Rows[0]["BO2WMS"] = teTimerBO2WMS.Text;
                _settings.Tables["Timers"].Rows[0]["WMSComInvoices"] = teTimerComInvoicesWMS.Text;
                _settings.Tables["Timers"].Rows[0]["WMSItemInvoices"] = teTimerItemInvoicesWMS.Text;

                WriteXml.WriteSettings(_settings);
                if (fromButton) DXMessageBox.Show("Οι Ρυθμίσεις Αποθηκεύτηκαν", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Set Settings");
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Fills the form from the loaded data: the back-office choice with its matching group box,
        /// the service name and IP, each connection row, the timers, the machine identifier, and
        /// finally a fetch of the public IP. It also resets all three test flags, so after a
        /// refresh every connection must be tested again before Next unlocks.
        /// </summary>
        void Set()
        {
            try
            {
                DataSet _connections = ReadXml.Connection;
                DataTable _backOfficeType = _connections.Tables["BackOfficeType"];
                DataTable _service = _connections.Tables["Service"];
                DataTable _mobileConnection = _connections.Tables["MobileConnection"];
                DataTable _GalaxyConnection = _connections.Tables["GalaxyConnection"];
                DataTable _remoteExtConnection = _connections.Tables["RemoteExtConnection"];
                DataTable _senConnection = _connections.Tables["SENConnection"];
                DataTable _pylonExtConnection = _connections.Tables["PylonExtConnection"];
                DataTable _softoneExtConnection = _connections.Tables["Soft1ExtConnection"];

                // The welcome text holds backslash-n and backslash-r-backslash-n as literal
                // characters. The first Replace turns each backslash-r-backslash-n into
                // backslash-n, and the second turns every backslash-n into a real line break.
                textWelcome.Text = textWelcome.Text.Replace("\\r\\n", "\\n").Replace("\\n", Environment.NewLine);
                cbxMobDataSource.ItemsSource = serversList;
                var MACText = "";

                // The label named macAddress shows the BIOS, board or product identifier from
                // GetMachineIdentifier, not a network adapter address.
                MACText = GetMachineIdentifier();
                macAddress.Content = MACText;

                test1 = false;
                test2 = false;
                test3 = false;

                DataRow BackOfficeTypeRows = _backOfficeType.Rows[0];
                // TryParse leaves 0 when the stored value is empty or not a number, which selects
                // index 0.
                int.TryParse(BackOfficeTypeRows["BackOffice"].ToString(), out int _itemindex);
                cbxBackOffice.SelectedIndex = _itemindex;

                DataRow serviceRows = _service.Rows[0];
                teServiceName.Text = serviceRows["ServiceName"].ToString();
                name = serviceRows["ServiceName"].ToString();
                // Strips the suffix added by SaveConnections, so the box shows only the address
                // part the user typed.
                teIpService.Text = serviceRows["ServerIP"].ToString().Replace("/MobStoreService", "");

                DataRow MobileConnectionRows = _mobileConnection.Rows[0];
                cbxMobDataSource.Text = MobileConnectionRows["DataSource"].ToString();
                List<string> items = new System.Collections.Generic.List<string>();
                // The database list starts with only the saved catalog, so that SelectedValue can
                // match it. The full list is loaded from the server only when the box is clicked.
                items.Add(MobileConnectionRows["InitialCatalog"].ToString());
                cbxDatabase.ItemsSource = items;
                cbxDatabase.SelectedValue = MobileConnectionRows["InitialCatalog"].ToString();
                tbxMobUsername.Text = MobileConnectionRows["UserID"].ToString();
                tbxMobPassword.Password = MobileConnectionRows["Password"].ToString();

                DataRow GalaxyConnectionRows = _GalaxyConnection.Rows[0];
                cbxGlxDataScource.Text = GalaxyConnectionRows["DataSource"].ToString();
                List<string> items2 = new System.Collections.Generic.List<string>();
                items2.Add(GalaxyConnectionRows["InitialCatalog"].ToString());
                cbxGlxInitialCatalog.ItemsSource = items2;
                // The back-office catalog box uses the same single-item list, so the saved catalog
                // shows as selected before any server query.
                cbxGlxInitialCatalog.SelectedItem = GalaxyConnectionRows["InitialCatalog"].ToString();
                tbxGlxUsername.Text = GalaxyConnectionRows["UserID"].ToString();
                tbxGlxPassword.Password = GalaxyConnectionRows["Password"].ToString();
                
                // The same two stored columns also fill the Oracle host and service name boxes;
                // those boxes are only used when index 2 is chosen.
                tbxHostName.Text = GalaxyConnectionRows["DataSource"].ToString();
                tbxBOServiceName.Text = GalaxyConnectionRows["InitialCatalog"].ToString();

                DataRow remoteExtConnectionRows = _remoteExtConnection.Rows[0];
                tbxRExExtServer.Text = remoteExtConnectionRows["ExtServer"].ToString();
                tbxRExGlxServer.Text = remoteExtConnectionRows["GalaxyServer"].ToString();
                tbxRExDomain.Text = remoteExtConnectionRows["DomainName"].ToString();
                tbxRExAlias.Text = remoteExtConnectionRows["Alias"].ToString();
                tbxRExUserame.Text = remoteExtConnectionRows["Username"].ToString();
                tbxRExPassword.Password = remoteExtConnectionRows["Password"].ToString();

                DataRow senConnectionRows = _senConnection.Rows[0];
                tbxSENHost.Text = senConnectionRows["Host"].ToString();
                tbxSENPort.Text = senConnectionRows["Port"].ToString();
                tbxSENAlias.Text = senConnectionRows["Alias"].ToString();
                tbxSENCompany.Text = senConnectionRows["Company"].ToString();
                tbxSENWarehouse.Text = senConnectionRows["Warehouse"].ToString();
                tbxSENUserame.Text = senConnectionRows["Username"].ToString();
                tbxSENPassword.Password = senConnectionRows["Password"].ToString();

                DataRow pylonExtConnectionRows = _pylonExtConnection.Rows[0];
                tbxBaseURL.Text = pylonExtConnectionRows["baseUrl"].ToString();
                tbxPylonUsername.Text = pylonExtConnectionRows["username"].ToString();
                tbxPylonPassword.Text = pylonExtConnectionRows["password"].ToString();
                tbxApicode.Text = pylonExtConnectionRows["apicode"].ToString();
                tbxApplicationName.Text = pylonExtConnectionRows["applicationname"].ToString();
                tbxPylonAlias.Text = pylonExtConnectionRows["databasealias"].ToString();

                DataRow softoneExtConnectionRows = _softoneExtConnection.Rows[0];
                tbxBaseURLS1.Text = softoneExtConnectionRows["baseUrl"].ToString();
                tbxS1Username.Text = softoneExtConnectionRows["username"].ToString();
                tbxS1Password.Text = softoneExtConnectionRows["password"].ToString();
                // This reads the column as AppID, while SaveConnections writes appID. A DataRow
                // lookup by name falls back to a case-insensitive match when there is no exact
                // one, so both names reach the same column.
                tbxAppID.Text = softoneExtConnectionRows["AppID"].ToString();

                // Only the four group boxes are switched here. Index 0, index 3 and any unexpected
                // value fall into the last branch and show grbGlx.
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    grbGlx.Visibility = Visibility.Hidden;
                    grbPylon.Visibility = Visibility.Hidden;
                    grbSEN.Visibility = Visibility.Visible;
                    grbSoftOne.Visibility = Visibility.Hidden;
                }
                else if (cbxBackOffice.SelectedIndex == 1)
                {
                    grbGlx.Visibility = Visibility.Hidden;
                    grbSEN.Visibility = Visibility.Hidden;
                    grbPylon.Visibility = Visibility.Visible;
                    grbSoftOne.Visibility = Visibility.Hidden;
                }
                else if (cbxBackOffice.SelectedIndex == 4)
                {
                    grbGlx.Visibility = Visibility.Hidden;
                    grbSEN.Visibility = Visibility.Hidden;
                    grbPylon.Visibility = Visibility.Hidden;
                    grbSoftOne.Visibility = Visibility.Visible;
                }
                else
                {
                    grbGlx.Visibility = Visibility.Visible;
                    grbSEN.Visibility = Visibility.Hidden;
                    grbPylon.Visibility = Visibility.Hidden;
                    grbSoftOne.Visibility = Visibility.Hidden;
                }


                // Timers row 0 feeds the ten timer boxes, using the same columns that SaveSettings
                // writes.
                DataSet _settings = ReadXml.Settings;
                DataTable _timers = _settings.Tables["Timers"];
                DataRow timerRows = _timers.Rows[0];
                teTimerItems.Text = timerRows["Items"].ToString();
                teTimerCustomers.Text = timerRows["Customers"].ToString();
                teTimerSuppliers.Text = timerRows["Suppliers"].ToString();
                teTimerItemWares.Text = timerRows["ItemWares"].ToString();
                teTimerComInvoices.Text = timerRows["ComInvoices"].ToString();
                teTimerItemInvoices.Text = timerRows["ItemInvoices"].ToString();
                teTimerFinInvoices.Text = timerRows["FinInvoices"].ToString();
                teTimerItemInvoicesWMS.Text = timerRows["WMSItemInvoices"].ToString();
                teTimerComInvoicesWMS.Text = timerRows["WMSComInvoices"].ToString();
                teTimerBO2WMS.Text = timerRows["BO2WMS"].ToString();

                // GetOnlineIP is async void, so Set returns before the address arrives. teOnlineIP
                // is filled later, and failures are only written to the console.
                GetOnlineIP(null, null);

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Returns the first non-blank identifier from three WMI sources, tried in turn: BIOS
        /// serial number, baseboard serial number, then the computer system product UUID. If all
        /// three are blank or unreadable, the result is the literal UNKNOWN, so callers always get
        /// a non-empty string.
        /// </summary>
        public static string GetMachineIdentifier()
        {
            // Δοκιμάζουμε να παίρνουμε το Serial Number από τον BIOS
            string serialNumber = TryGetWmiProperty("Win32_BIOS", "SerialNumber");

            // A whitespace-only value counts as missing, so a BIOS that reports only spaces falls
            // through to the board serial.
            if (string.IsNullOrWhiteSpace(serialNumber))
                serialNumber = TryGetWmiProperty("Win32_BaseBoard", "SerialNumber");

            if (string.IsNullOrWhiteSpace(serialNumber))
                serialNumber = TryGetWmiProperty("Win32_ComputerSystemProduct", "UUID");

            return string.IsNullOrWhiteSpace(serialNumber)
                ? "UNKNOWN"
                : serialNumber;
        }

        /// <summary>
        /// Runs a WQL query that selects one property of one WMI class, and returns the first
        /// instance where that property is not null, as text. Any WMI error, such as an unknown
        /// class or denied access, is swallowed and returned as null, the same as finding nothing.
        /// </summary>
        private static string TryGetWmiProperty(string wmiClass, string propertyName)
        {
            try
            {
                // The class and property names go straight into the query text. Every caller here
                // passes fixed names.
                using (var searcher = new ManagementObjectSearcher($"SELECT {propertyName} FROM {wmiClass}"))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        // Instances whose property is null are skipped. A non-null but empty value
                        // is returned, and the caller's blank check handles it.
                        if (mo[propertyName] != null)
                            return mo[propertyName].ToString();
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Switches the visible input groups for the chosen back-office kind. Index 2 shows the
        /// Oracle host and service name groups and hides the SQL Server group and BODatabase.
        /// Indexes 1, 4 and all others show the SQL Server group and bind cbxGlxDataScource to the
        /// enumerated servers. The matching credential group box is shown and the others are
        /// hidden.
        /// </summary>
        void cbxBackOffice_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // sender is cast to ComboBox on every test, so the handler only works when it is
                // attached to a combo box.
                if ((sender as ComboBox).SelectedIndex == 2)
                {
                    //Sen Connection
                    lgBoOracleHost.Visibility = Visibility.Visible;
                    lgServiceName.Visibility = Visibility.Visible;
                    lgBoSQLServer.Visibility = Visibility.Collapsed;

                    grbGlx.Visibility = Visibility.Hidden;
                    grbPylon.Visibility = Visibility.Hidden;
                    grbSoftOne.Visibility = Visibility.Hidden;
                    grbSEN.Visibility = Visibility.Visible;
                    BODatabase.Visibility = Visibility.Hidden;
                }
                else if ((sender as ComboBox).SelectedIndex == 1)
                {
                    //Pylon
                    lgServiceName.Visibility = Visibility.Collapsed;
                    lgBoOracleHost.Visibility = Visibility.Collapsed;
                    lgBoSQLServer.Visibility = Visibility.Visible;

                    grbGlx.Visibility = Visibility.Hidden;
                    grbSEN.Visibility = Visibility.Hidden;
                    grbPylon.Visibility = Visibility.Visible;
                    grbSoftOne.Visibility = Visibility.Hidden;
                    BODatabase.Visibility = Visibility.Visible;
                    // The data source box gets the enumerated server list only for SQL Server
                    // kinds. Index 2 leaves that list as it was.
                    cbxGlxDataScource.ItemsSource = serversList;
                }
                else if ((sender as ComboBox).SelectedIndex == 4)
                {
                    //SoftOne
                    lgServiceName.Visibility = Visibility.Collapsed;
                    lgBoOracleHost.Visibility = Visibility.Collapsed;
                    lgBoSQLServer.Visibility = Visibility.Visible;

                    grbGlx.Visibility = Visibility.Hidden;
                    grbSEN.Visibility = Visibility.Hidden;
                    grbPylon.Visibility = Visibility.Hidden;
                    grbSoftOne.Visibility = Visibility.Visible;
                    BODatabase.Visibility = Visibility.Visible;
                    cbxGlxDataScource.ItemsSource = serversList;
                }
                else
                {
                    //Galaxy
                    lgServiceName.Visibility = Visibility.Collapsed;
                    lgBoOracleHost.Visibility = Visibility.Collapsed;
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
                DXMessageBox.Show(ex.ToString(), "Set Connections", MessageBoxButton.OK, MessageBoxImage.Error);
                Console.WriteLine(ex);
            }
        }
    
       /// <summary>
       /// Reloads the form from the data ReadXml already holds; the XML files are not read again
       /// here. Because Set clears the test flags, Next needs fresh connection tests after a
       /// refresh.
       /// </summary>
       void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Saves the timer settings without a message when Next is pressed while SyncSettings is
        /// the current page, so the values typed there are stored before the wizard moves on.
        /// </summary>
        void WizardControl_Next(object sender, CancelEventArgs e)
        {

            try
            {
                var page = wizardControl.SelectedValue as WizardPage;
                // The comparison is by reference against the SyncSettings page object.
                if (wizardControl.SelectedValue == SyncSettings)
                {
                    SaveSettings(false);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Creates the mobile database and loads its schema. It connects to master with the mobile
        /// credentials and runs CREATE DATABASE with the name from tbxMobInitialCatalog. It then
        /// connects to the new database and runs the script for the back-office index:
        /// Mobile-Galaxy.sql for 0, 1 and 3, Mobile-SoftOne.sql for 4, and Mobile-SEN.sql for 2.
        /// </summary>
        void btnCreateMobileDatabase_Click(object sender, RoutedEventArgs e)
        {
            // Emptiness is checked on the raw text, so a database name made only of spaces passes
            // here and becomes empty once trimmed below.
            if (string.IsNullOrEmpty(tbxMobInitialCatalog.Text) || string.IsNullOrEmpty(cbxMobDataSource.Text) || string.IsNullOrEmpty(tbxMobUsername.Text) || string.IsNullOrEmpty(tbxMobPassword.Password))
            {
                DXMessageBox.Show("Συμπληρώστε όλα τα Πεδία στα Στοιχεία Σύνδεσης!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (cbxBackOffice.SelectedIndex == -1)
            {
                DXMessageBox.Show("Συμπληρώστε το DropDown με το Backoffice", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            SqlConnection masterConn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=master;User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");
            // The name is bracket-quoted with any closing bracket doubled, so it stays a single
            // identifier: a]b becomes [a]]b]. If the database already exists, CREATE fails and the
            // outer catch stops everything else.
            string sql = "Create Database [" + tbxMobInitialCatalog.Text.Trim().Replace("]", "]]") + "]";
            SqlCommand sqlCmd = new SqlCommand(sql, masterConn);
            try
            {
                masterConn.Open();
                sqlCmd.ExecuteNonQuery();
                masterConn.Close();

                // This second connection targets the newly created database, using the same
                // trimmed name.
                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + tbxMobInitialCatalog.Text.Trim() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");
                string[] commandStrings = null;
                string script = string.Empty;
                if (cbxBackOffice.SelectedIndex == 0 || cbxBackOffice.SelectedIndex == 1 || cbxBackOffice.SelectedIndex == 3)
                {
                    // Scripts are read as ISO-8859-7 so Greek text in them decodes correctly. They
                    // are split on lines holding only GO, case-insensitively, because GO is a
                    // batch separator for client tools rather than a T-SQL statement, so each
                    // batch must be sent on its own.
                    script = System.IO.File.ReadAllText(@"Initialize/Mobile-Galaxy.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 4)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Mobile-SoftOne.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 2)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Mobile-SEN.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }


                SqlCommand sqlCmd2 = new SqlCommand(script, conn);

                try
                {
                    conn.Open();

                    // Blank pieces, such as the text after a final GO, are skipped. Batches run in
                    // file order on one open connection. The first failing batch stops the rest,
                    // and the batches before it stay applied because there is no transaction.
                    foreach (string commandString in commandStrings)
                    {
                        if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                        {
                            using (SqlCommand command = new SqlCommand(commandString, conn))
                            {
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    conn.Close();
                    DXMessageBox.Show("Δημιουργήθηκε η βάση επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs the table-creation script for the chosen back-office kind against the back-office
        /// database: Galaxy-Tables.sql for 0, Pylon-Tables.sql for 1, SEN-Tables.sql over Oracle
        /// for 2, and Softone-Tables.sql for 4. It needs a passed back-office test (test2) and a
        /// selection in cbxBackOffice.
        /// </summary>
        void btnCreateBackOfficeTables_Click(object sender, RoutedEventArgs e)
        {
            if (!test2)
            {
                DXMessageBox.Show("Κάντε πρώτα δοκιμή Σύνδεσης!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (cbxBackOffice.SelectedIndex == -1)
            {
                DXMessageBox.Show("Συμπληρώστε το DropDown με το Backoffice", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            try
            {
                string[] commandStrings = null;
                string script = string.Empty;
                if (cbxBackOffice.SelectedIndex == 0)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Galaxy-Tables.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 2)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/SEN-Tables.sql", Encoding.GetEncoding("ISO-8859-7"));
                    // Oracle scripts are split on every slash, matching the convention of ending
                    // each statement or PL/SQL block with a slash. The script must contain no
                    // other slash, for example inside a comment or a string, or the statement is
                    // cut at that point.
                    commandStrings = Regex.Split(script, @"/", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 1)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Pylon-Tables.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 4)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Softone-Tables.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }

                // Index 2 runs the pieces over Oracle, with the host, service name and back-office
                // credentials from the form. The other indexes use SQL Server with the data source
                // and catalog boxes.
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    //SEN
                    using (OracleConnection conn = new OracleConnection("Data Source=(DESCRIPTION =(ADDRESS = (PROTOCOL = TCP)(HOST =" + tbxHostName.Text.Trim() + ")(PORT = 1521))(CONNECT_DATA = (SERVER = DEDICATED)(SERVICE_NAME = " + tbxBOServiceName.Text.Trim() + ")));Password=" + tbxGlxPassword.Password.Trim() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";"))
                    {
                        try
                        {
                            conn.Open();
                            // Each non-blank piece runs as its own command, in file order. A
                            // failing command stops the rest, and the pieces already run stay
                            // applied.
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (OracleCommand command = new OracleCommand(commandString, conn))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }

                            conn.Close();
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }
                else
                {
                    using (SqlConnection conn = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        try
                        {
                            conn.Open();
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (SqlCommand command = new SqlCommand(commandString, conn))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }
                            conn.Close();
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }



                DXMessageBox.Show("Δημιουργήθηκαν επιτυχώς οι πίνακες", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Follows the same checks and the same Oracle or SQL Server split as the table button. It
        /// uses the -Views.sql script for each index: Galaxy-Views for 0, Pylon-Views for 1,
        /// SEN-Views for 2 and Softone-Views for 4.
        /// </summary>
        void btnCreateBackOfficeViews_Click(object sender, RoutedEventArgs e)
        {
            if (!test2)
            {
                DXMessageBox.Show("Κάντε πρώτα δοκιμή Σύνδεσης!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (cbxBackOffice.SelectedIndex == -1)
            {
                DXMessageBox.Show("Συμπληρώστε το DropDown με το Backoffice", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            try
            {
                string[] commandStrings = null;
                string script = string.Empty;
                if (cbxBackOffice.SelectedIndex == 0)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Galaxy-Views.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 2)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/SEN-Views.sql", Encoding.GetEncoding("ISO-8859-7"));
                    // This uses the same every-slash split as the Oracle table script, so the same
                    // rule about stray slashes applies.
                    commandStrings = Regex.Split(script, @"/", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 1)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Pylon-Views.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 4)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Softone-Views.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    //SEN
                    using (OracleConnection conn = new OracleConnection("Data Source=(DESCRIPTION =(ADDRESS = (PROTOCOL = TCP)(HOST =" + tbxHostName.Text.Trim() + ")(PORT = 1521))(CONNECT_DATA = (SERVER = DEDICATED)(SERVICE_NAME = " + tbxBOServiceName.Text.Trim() + ")));Password=" + tbxGlxPassword.Password.Trim() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";"))
                    {
                        try
                        {
                            OracleCommand sqlCmd2 = new OracleCommand(script, conn);
                            conn.Open();
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (OracleCommand command = new OracleCommand(commandString, conn))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }

                            conn.Close();
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }
                else
                {
                    using (SqlConnection conn = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        try
                        {
                            SqlCommand sqlCmd2 = new SqlCommand(script, conn);
                            conn.Open();
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (SqlCommand command = new SqlCommand(commandString, conn))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }
                            conn.Close();
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }
                DXMessageBox.Show("Δημιουργήθηκαν επιτυχώς τα Views", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs the -Triggers.sql script for the chosen index, with the same test2 and selection
        /// checks and the same Oracle or SQL Server connection choice as the table and view
        /// buttons.
        /// </summary>
        void btnCreateBackOfficeTriggers_Click(object sender, RoutedEventArgs e)
        {
            if (!test2)
            {
                DXMessageBox.Show("Κάντε πρώτα δοκιμή Σύνδεσης!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (cbxBackOffice.SelectedIndex == -1)
            {
                DXMessageBox.Show("Συμπληρώστε το DropDown με το Backoffice", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            try
            {
                string[] commandStrings = null;
                string script = string.Empty;
                if (cbxBackOffice.SelectedIndex == 0)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Galaxy-Triggers.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 2)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/SEN-Triggers.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"/", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 1)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Pylon-Triggers.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                else if (cbxBackOffice.SelectedIndex == 4)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Softone-Triggers.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    //SEN
                    using (OracleConnection conn = new OracleConnection("Data Source=(DESCRIPTION =(ADDRESS = (PROTOCOL = TCP)(HOST =" + tbxHostName.Text.Trim() + ")(PORT = 1521))(CONNECT_DATA = (SERVER = DEDICATED)(SERVICE_NAME = " + tbxBOServiceName.Text.Trim() + ")));Password=" + tbxGlxPassword.Password.Trim() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";"))
                    {
                        try
                        {
                            OracleCommand sqlCmd2 = new OracleCommand(script, conn);
                            conn.Open();
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (OracleCommand command = new OracleCommand(commandString, conn))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }

                            conn.Close();
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }
                else
                {
                    using (SqlConnection conn = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        try
                        {
                            SqlCommand sqlCmd2 = new SqlCommand(script, conn);
                            conn.Open();
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (SqlCommand command = new SqlCommand(commandString, conn))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }
                            conn.Close();
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }
                DXMessageBox.Show("Δημιουργήθηκαν επιτυχώς οι Triggers", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Only index 0 has a functions and procedures script, Galaxy-Functions-Procedures.sql, run
        /// over SQL Server. For any other index both if blocks are skipped and the success message
        /// is still shown, although nothing ran.
        /// </summary>
        void btnCreateBackOfficeFunctions_Procedures_Click(object sender, RoutedEventArgs e)
        {
            if (!test2)
            {
                DXMessageBox.Show("Κάντε πρώτα δοκιμή Σύνδεσης!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (cbxBackOffice.SelectedIndex == -1)
            {
                DXMessageBox.Show("Συμπληρώστε το DropDown με το Backoffice", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            try
            {
                string[] commandStrings = null;
                string script = string.Empty;

                if (cbxBackOffice.SelectedIndex == 0)
                {
                    script = System.IO.File.ReadAllText(@"Initialize/Galaxy-Functions-Procedures.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
                if (cbxBackOffice.SelectedIndex == 0)
                {
                    using (SqlConnection conn = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        try
                        {
                            SqlCommand sqlCmd2 = new SqlCommand(script, conn);
                            conn.Open();
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (SqlCommand command = new SqlCommand(commandString, conn))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }
                            conn.Close();
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία Σύνδεσης", MessageBoxButton.OK, MessageBoxImage.Error);
                            test2 = false;
                        }
                    }
                }

                DXMessageBox.Show("Δημιουργήθηκαν επιτυχώς οι Functions και οι Procedures", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Fills the item queue table from the item view with one INSERT ... SELECT on the
        /// back-office database, using the connection that Connections.Connection builds rather
        /// than the form fields. SQL Server kinds insert a new GUID, the view's boid, the value 1
        /// and the current time; the Oracle kind (index 2) inserts only boid and 1.
        /// </summary>
        void btnItemBucket_Click(object sender, RoutedEventArgs e)
        {
            if (cbxBackOffice.SelectedIndex == 0 || cbxBackOffice.SelectedIndex == 1 || cbxBackOffice.SelectedIndex == 3)
            {
                try
                {
                    using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                    {
                        using (SqlCommand sqlCmd = new SqlCommand())
                        {
                            sqlCmd.Connection = conn;
                            // Every row of the view is copied. Nothing here skips items already
                            // queued, so each click adds another full set of rows with new GUIDs.
                            sqlCmd.CommandText = "insert into ORGTB_ITEM  select newid(),boid,1,getdate() from ORGVW_ITEM";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else if (cbxBackOffice.SelectedIndex == 4)
            {
                try
                {
                    //SOFTONE
                    using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                    {
                        using (SqlCommand sqlCmd = new SqlCommand())
                        {
                            sqlCmd.Connection = conn;
                            // Index 4 uses the Z_ prefixed table and view names in place of the
                            // ORG ones shared by indexes 0, 1 and 3.
                            sqlCmd.CommandText = "insert into Z_ORGTB_ITEM  select newid(),boid,1,getdate() from Z_ORGVW_ITEM";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else if (cbxBackOffice.SelectedIndex == 2)
            {
                try
                {
                    // Index 2 gets its Oracle connection from BackOfficeOraConnection and uses the
                    // lower-case z_ names.
                    using (OracleConnection conn = new Connections.Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand sqlCmd = new OracleCommand())
                        {
                            sqlCmd.Connection = conn;
                            sqlCmd.CommandText = "insert into z_orgtb_item select boid,1 from z_orgvw_item";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Re-reads the service name from the saved Service row, not from the text box, and
        /// restarts that Windows service if it is installed. It then starts AlnoRex.Config.exe when
        /// the checkbox is ticked, and closes the window. A restart failure is only shown as a
        /// warning; the window still closes afterwards.
        /// </summary>
        void WizardControl_Finish(object sender, CancelEventArgs e)
        {
            DataTable _service = ReadXml.Connection.Tables["Service"];
            DataRow serviceRows = _service.Rows[0];
            name = serviceRows["ServiceName"].ToString();
            // FirstOrDefault returns null when no installed service has exactly this name, and
            // then the restart is skipped.
            ServiceController service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == name);
            
            if (service != null)
            {
                try
                {
                    // Stopping and starting share one 60-second budget. The time spent stopping,
                    // measured with Environment.TickCount in milliseconds, is subtracted from the
                    // start timeout: if stopping takes 15000 ms, the start gets 45000 ms.
                    int start = Environment.TickCount;
                    TimeSpan timeout = TimeSpan.FromMilliseconds(60000);

                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                        // WaitForStatus throws a timeout exception when the service does not reach
                        // the state in time, and the catch below shows it as a warning.
                        service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                        int stop1 = Environment.TickCount;
                        timeout = TimeSpan.FromMilliseconds(60000 - (stop1 - start));
                        service.Start();

                        service.WaitForStatus(ServiceControllerStatus.Running, timeout);

                    }
                    else
                    {
                        // For any status other than Running, Start is called directly. A service
                        // that is still stopping or is paused may refuse Start, and the catch
                        // shows the reason.
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxResult result = DXMessageBox.Show(ex.Message, "Επανεκκίνηση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

            }
            if (openAlnoRex.IsChecked.GetValueOrDefault())
            {
                Process alnorex = new Process();
                // The executable is found relative to the working directory and started with
                // default ProcessStartInfo settings.
                alnorex.StartInfo = new ProcessStartInfo("AlnoRex.Config.exe");
                alnorex.Start();
            }
            this.Close();
        }

        /// <summary>
        /// Follows the same pattern as btnItemBucket_Click, for customers. Indexes 0, 1 and 3 fill
        /// ORGTB_CUSTOMER from ORGVW_CUSTOMER, index 4 uses the Z_ tables, and index 2 fills
        /// z_orgtb_customer over Oracle. An index outside these does nothing.
        /// </summary>
        void btnCusBucket_Click(object sender, RoutedEventArgs e)
        {
            if (cbxBackOffice.SelectedIndex == 0 || cbxBackOffice.SelectedIndex == 1 || cbxBackOffice.SelectedIndex == 3)
            {
                try
                {
                    //GALAXY,PYLON,ONECLICK
                    using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                    {
                        using (SqlCommand sqlCmd = new SqlCommand())
                        {
                            sqlCmd.Connection = conn;
                            // Each row gets a fresh newid, so repeated clicks insert another row
                            // for the same boid unless the table itself rejects it.
                            sqlCmd.CommandText = "insert into ORGTB_CUSTOMER  select newid(),boid,1,getdate() from ORGVW_CUSTOMER";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            else if (cbxBackOffice.SelectedIndex == 4)
            {
                try
                {
                    //SofTOne
                    using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                    {
                        using (SqlCommand sqlCmd = new SqlCommand())
                        {
                            sqlCmd.Connection = conn;
                            sqlCmd.CommandText = "insert into Z_ORGTB_CUSTOMER  select newid(),boid,1,getdate() from Z_ORGVW_CUSTOMER";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else if (cbxBackOffice.SelectedIndex == 2)
            {
                try
                {
                    //SEN
                    using (OracleConnection conn = new Connections.Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand sqlCmd = new OracleCommand())
                        {
                            sqlCmd.Connection = conn;
                            sqlCmd.CommandText = "insert into z_orgtb_customer select boid,1 from z_orgvw_customer";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern for suppliers, with the ORG, Z_ or lower-case z_ supplier table
        /// and view chosen by the same back-office index.
        /// </summary>
        void btnSupBucket_Click(object sender, RoutedEventArgs e)
        {
            if (cbxBackOffice.SelectedIndex == 0 || cbxBackOffice.SelectedIndex == 1 || cbxBackOffice.SelectedIndex == 3)
            {
                try
                {
                    //GALAXY,Pylon,ONECLICK
                    using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                    {
                        using (SqlCommand sqlCmd = new SqlCommand())
                        {
                            sqlCmd.Connection = conn;
                            sqlCmd.CommandText = "insert into ORGTB_SUPPLIER  select newid(),boid,1,getdate() from ORGVW_SUPPLIER";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            else if (cbxBackOffice.SelectedIndex == 4)
            {
                try
                {
                    //Softone
                    using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                    {
                        using (SqlCommand sqlCmd = new SqlCommand())
                        {
                            sqlCmd.Connection = conn;
                            sqlCmd.CommandText = "insert into Z_ORGTB_SUPPLIER  select newid(),boid,1,getdate() from Z_ORGVW_SUPPLIER";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else if (cbxBackOffice.SelectedIndex == 2)
            {
                try
                {
                    //SEN
                    using (OracleConnection conn = new Connections.Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand sqlCmd = new OracleCommand())
                        {
                            sqlCmd.Connection = conn;
                            sqlCmd.CommandText = "insert into z_orgtb_supplier  select boid,1 from z_orgvw_supplier";
                            conn.Open();
                            sqlCmd.ExecuteNonQuery();
                            conn.Close();
                        }
                    }
                    DXMessageBox.Show("Γέμισε ο κουβάς επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Installs TalriRel.exe, taken from this executable's own folder, as a Windows service
        /// through AssemblyInstaller. It first saves the connection rows silently and reloads them,
        /// so the service starts from the form's current values. Install and then Commit both run,
        /// and the installer log goes to install.log.
        /// </summary>
        void btnInstallService_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(teIpService.Text))
            {
                DXMessageBox.Show("Δεν έχετε συμπληρώσει την IP του Service!", "Service IP", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            try
            {
                if (!string.IsNullOrEmpty(teServiceName.Text))
                {
                    SaveConnections(false);
                    // Reloading after the save makes ReadXml.Connection match the file just
                    // written.
                    ReadXml.ReadConnections();
                    string[] cmdline = { "/LogFile=install.log" };

                    // The path comes from the running process's main module, not from the working
                    // directory, so the installer is found wherever the tool was started from.
                    string strExeFilePath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + @"\TalriRel.exe";
                    AssemblyInstaller objAssemblyInstaller = new AssemblyInstaller(strExeFilePath, cmdline);
                    // UseNewContext makes the installer start a new install context and log rather
                    // than reuse an existing one.
                    objAssemblyInstaller.UseNewContext = true;
                    objAssemblyInstaller.Install(null);
                    objAssemblyInstaller.Commit(null);

                    DXMessageBox.Show("Η υπηρεσία εγκαταστάθηκε με επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    DXMessageBox.Show("Δεν έχετε Όνομα Υπηρεσίας!", "Όνομα Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αποτυχία Εγκατάστασης", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Upgrades the mobile database one version at a time. It reads DBVersion from
        /// tallenovariables, finds it in the ordered versions array, and runs the ALTER script of
        /// every later version in order through UpdateMobileVersion, updating a ProgressWindow
        /// after each one. The list must stay in upgrade order, and each entry needs an
        /// Initialize/ALTER &lt;version&gt;.sql file.
        /// </summary>
        private async void btnUpdateMobileDatabase_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");

                string DBVersion = string.Empty;
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = @"select Value from tallenovariables where code='DBVersion'";
                    conn.Open();
                    // ExecuteScalar returns null when no DBVersion row exists, and ToString then
                    // throws into the catch.
                    DBVersion = cmd.ExecuteScalar().ToString();
                    conn.Close();
                }
                string[] versions = { "1.0.1.1", "1.0.1.2", "1.1.3.1", "1.1.4.1", "1.1.5.1", "1.1.6.1", "1.1.7.1", "1.1.8.1", "1.1.9.1", "1.1.10.1", "1.1.11.1", "1.1.12.1", "1.1.13.1", "1.1.14.1", "1.1.15.1", "1.1.16.1", "1.1.17.1", "1.1.18.1", "1.1.19.1", "1.1.20.1", "1.2.1.1", "1.2.2.1", "1.2.3.1", "1.2.4.1", "1.2.5.1", "1.2.6.1", "1.2.7.1", "1.2.8.1", "1.2.9.1", "1.2.10.1", "1.2.11.1", "1.2.12.1", "1.2.13.1", "1.2.14.1", "1.2.15.1", "1.3.1.1", "1.3.1.2", "1.3.2.1", "1.3.3.1", "1.3.4.1", "1.3.5.1", "1.3.6.1", "1.3.7.1", "1.3.8.1", "1.3.9.1", "1.3.10.1", "1.3.11.1", "1.3.12.1", "1.3.13.1", "1.3.14.1", "1.3.15.1", "1.3.16.1", "1.4.1.1", "1.4.2.1", "1.4.3.1", "1.4.4.1", "1.4.5.1", "1.4.6.1", "1.4.7.1", "1.4.8.1", "1.4.9.1", "1.5.1.1", "1.5.2.1", "1.5.3.1", "1.5.4.1", "1.5.5.1", "1.5.6.1", "1.5.7.1", "1.5.8.1", "1.5.9.1", "1.5.10.1", "1.5.11.1", "1.5.12.1", "1.5.13.1", "1.5.13.2", "1.5.14.1", "1.5.15.1", "1.5.16.1" };

                progressWindow = new ProgressWindow();
                progressWindow.progressText.Text = "0%";
                progressWindow.progressBar.Maximum = versions.Length;

                int ArrayIndex = Array.IndexOf(versions, DBVersion);
                // Runs when the version is in the list but is not the last entry, or is exactly
                // 1.0.0.0. If the version is already the last entry, the else branch runs and the
                // check at the end reports it as current.
                if ((ArrayIndex != -1 && ArrayIndex != versions.Length - 1) || (ArrayIndex == -1 && DBVersion == "1.0.0.0"))
                {
                    progressWindow.Show();

                    if (ArrayIndex != -1) progressWindow.progressBar.Maximum = versions.Length - (ArrayIndex + 1);

                    // Reset progress
                    progressWindow.progressBar.Value = 0;
                    // progressBar.Value is a double, so the percentage keeps its fraction. After
                    // the first of two steps it shows 50.00%.
                    progressWindow.progressText.Text = $"{(progressWindow.progressBar.Value * 100) / progressWindow.progressBar.Maximum:F2}%";

                    for (var i = ArrayIndex + 1; i < versions.Length; i++)
                    {
                        // Each version is awaited before the next one starts, so scripts never
                        // overlap and the window stays responsive while they run.
                        DBVersion = await UpdateMobileVersion(versions[i]);
                        // UpdateMobileVersion returns 0 on failure. The loop then stops, leaves
                        // the later versions unapplied and shows the progress window's error
                        // button.
                        if (DBVersion == "0") { progressWindow.ErrorBtn.Visibility = Visibility.Visible; break; }
                        progressWindow.progressBar.Value++;
                        progressWindow.progressText.Text = $"{(progressWindow.progressBar.Value * 100) / progressWindow.progressBar.Maximum:F2}%";
                        progressWindow.versionText.Text += "Επιτυχής αναβάθμιση στην " + DBVersion + "!" + Environment.NewLine;
                    }
                }
                else
                {
                    progressWindow = null;

                }

                // The latest-version message appears only when the loop reached the last entry, or
                // when the database was already at it.
                if (DBVersion == versions[versions.Length - 1])
                {
                    DXMessageBox.Show("Έχετε την τελευταία έκδοση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs Initialize/ALTER &lt;version&gt;.sql against the mobile database, split on GO
        /// lines, reusing one SqlCommand and changing its text for each batch. It returns the
        /// version it applied, or the text 0 after adding the version and the error message to
        /// progressWindow. The stored DBVersion is not updated by this method.
        /// </summary>
        private async Task<string> UpdateMobileVersion(string DBVersion)
        {
            try
            {

                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");
                string script = System.IO.File.ReadAllText(@"Initialize/ALTER " + DBVersion + ".sql", Encoding.GetEncoding("ISO-8859-7"));
                IEnumerable<string> commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                using (SqlCommand command = new SqlCommand("", conn))
                {
                    await conn.OpenAsync();
                    foreach (string commandString in commandStrings)
                    {
                        if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                        {
                            command.CommandText = commandString.ToString();
                            // Batches that already ran stay applied if a later one fails, because
                            // no transaction wraps them.
                            await command.ExecuteNonQueryAsync();
                        }
                    }
                    conn.Close();
                }

                return DBVersion;
            }
            catch (Exception ex)
            {
                progressWindow.versionText.Text += "Αποτυχία αναβάθμισης στην έκδοση: " + DBVersion + Environment.NewLine + ex.Message;
                return "0";
            }
        }
        /// <summary>
        /// Removes the installed service named in teServiceName: it starts sc.exe delete with
        /// elevation, then asks the service to stop. The connection rows are saved and reloaded
        /// first, as in the install button. Process.Start does not wait for sc.exe, so the Stop
        /// call below may run before or after the delete request.
        /// </summary>
        void btnDeleteService_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(teIpService.Text))
            {
                DXMessageBox.Show("Δεν έχετε συμπληρώσει την IP του Service!", "Service IP", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            try
            {
                if (!string.IsNullOrEmpty(teServiceName.Text))
                {
                    SaveConnections(false);
                    ReadXml.ReadConnections();
                    string[] cmdline = { "/LogFile=install.log" };

                    var processInfo = new ProcessStartInfo();
                    // sc.exe is taken from System32 under the expanded %SystemRoot% folder, not
                    // from the search path.
                    processInfo.FileName = $"{Environment.ExpandEnvironmentVariables("%SystemRoot%")}\\System32\\sc.exe";
                    // Double quotes are removed from the name, so it stays one quoted argument: a
                    // name My Service becomes the argument delete "My Service".
                    processInfo.Arguments = $"delete \"{teServiceName.Text.Replace("\"", "")}\"";
                    processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // The runas verb asks Windows to run the process elevated, which can bring up
                    // a consent prompt.
                    processInfo.Verb = "runas";

                    Process.Start(processInfo);

                    var controller = new ServiceController();
                    controller.ServiceName = teServiceName.Text;
                    // The service control manager removes a service marked for deletion once it
                    // has stopped. Stop throws when the service cannot be found or is not running,
                    // and the catch reports that as an uninstall failure.
                    controller.Stop();

                    DXMessageBox.Show("Η υπηρεσία απεγκαταστάθηκε με επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    DXMessageBox.Show("Δεν έχετε Όνομα Υπηρεσίας!", "Όνομα Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αποτυχία απεγκατάστασης", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Jumps the wizard straight to ConnectionPage, whatever page is current.
        /// </summary>
        void btnContinue_Click(object sender, RoutedEventArgs e)
        {
            var page = wizardControl.SelectedValue as WizardPage;
            wizardControl.SelectedValue = ConnectionPage;
        }

        /// <summary>
        /// Rebuilds the database list on each left click by querying sysdatabases on master with
        /// the mobile server and credentials. A missing server, user or password gives an empty
        /// list; any error, such as a wrong password, sets ItemsSource to null. SqlDataAdapter.Fill
        /// opens and closes the connection itself.
        /// </summary>
        void CbxDatabase_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                List<string> items = new List<string>();
                if (!string.IsNullOrEmpty(cbxMobDataSource.Text) && !string.IsNullOrEmpty(tbxMobUsername.Text.Trim()) && !string.IsNullOrEmpty(tbxMobPassword.Password.Trim()))
                {
                    SqlConnection masterConn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=master;User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");
                    using (SqlCommand command = new SqlCommand() { Connection = masterConn, CommandText = "Select name from sysdatabases order by name" })
                        using (var da = new SqlDataAdapter(command))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            foreach (DataRow item in dt.Rows)
                            {
                                items.Add(item[0].ToString());
                            }
                        }
                }
                cbxDatabase.ItemsSource = items;
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
                cbxDatabase.ItemsSource = null;
            }
        }
        /// <summary>
        /// Does the same for the back-office catalog box, always reading the list from a SQL Server
        /// master database with the back-office data source and credentials.
        /// </summary>
        void CbxGlxInitialCatalog_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                List<string> items = new List<string>();
                if (!string.IsNullOrEmpty(cbxGlxDataScource.Text.ToString()) && !string.IsNullOrEmpty(tbxGlxUsername.Text.Trim()) && !string.IsNullOrEmpty(tbxGlxPassword.Password.Trim()))
                {
                    SqlConnection masterConn = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=master;User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";");
                    using (SqlCommand command = new SqlCommand() { Connection = masterConn, CommandText = "Select name from sysdatabases order by name" })
                        using (var da = new SqlDataAdapter(command))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            foreach (DataRow item in dt.Rows)
                            {
                                items.Add(item[0].ToString());
                            }
                        }
                }
                cbxGlxInitialCatalog.ItemsSource = items;
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
                cbxGlxInitialCatalog.ItemsSource = null;
            }

        }
      
        /// <summary>
        /// Starts the installed service if it is in any state other than Running, then launches
        /// AlnoRex.Config.exe and closes this window. The service name comes from the saved Service
        /// row. If no such service is installed, only a warning is shown and the window stays open.
        /// </summary>
        void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet _connections = ReadXml.Connection;
                DataTable _service = _connections.Tables["Service"];
                DataRow serviceRows = _service.Rows[0];

                string ServiceName = serviceRows["ServiceName"].ToString();

                ServiceController service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == ServiceName);

                if (service == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Δεν έχετε κάνει εγκατάσταση της υπηρεσίας", "Εγκατάσταση Υπηρεσίας", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                else
                {
                    // Επανεκκίνηση της υπηρεσίας, αν βρίσκεται σε τερματισμό.
                    if (service.Status == ServiceControllerStatus.Stopped || service.Status == ServiceControllerStatus.Paused || service.Status == ServiceControllerStatus.PausePending || service.Status == ServiceControllerStatus.StopPending || service.Status == ServiceControllerStatus.ContinuePending || service.Status == ServiceControllerStatus.StartPending)
                    {
                        // The status list above covers every state except Running. Start then gets
                        // 60 seconds to reach Running. Start on a service that is still stopping
                        // or starting can throw, and the catch reports it.
                        TimeSpan timeout = TimeSpan.FromMilliseconds(60000);
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                    }
                    Process alnorex = new Process();
                    alnorex.StartInfo = new ProcessStartInfo("AlnoRex.Config.exe");
                    alnorex.Start();
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αποτυχία Ανοίγματος AlnoRex.Config", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Upgrades the back-office objects step by step. The current step is the ERPDBVersion
        /// value in the mobile database's tallenovariables table. Each back-office kind has its own
        /// chain of ifs. BackOfficeUpdate returns the new version on success, so the next if
        /// matches; it returns 0 on failure, which matches nothing and stops the chain.
        /// </summary>
        void btnUpdateBODatabase_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");

                string DBVersion = string.Empty;
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = @"select Value from tallenovariables where code='ERPDBVersion'";
                    conn.Open();
                    // ExecuteScalar returns null when the ERPDBVersion row is missing, and
                    // ToString then throws into the catch before any script runs.
                    DBVersion = cmd.ExecuteScalar().ToString();
                    conn.Close();
                }
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    if (DBVersion == "1.0.0.0") DBVersion = BackOfficeUpdate("ALTER 1.1.3.1 Z_ORGVW_CUSTOMER.sql", "1.1.3.1", @"/");
                    if (DBVersion == "1.1.3.1") DBVersion = BackOfficeUpdate("ALTER 1.1.5.1 SEN_WMS.sql", "1.1.5.1", @"/");
                    if (DBVersion == "1.1.5.1") DBVersion = BackOfficeUpdate("ALTER 1.1.9.1 SEN_WMS.sql", "1.1.9.1", @"/");
                    if (DBVersion == "1.1.9.1") DBVersion = BackOfficeUpdate("ALTER 1.1.13.1 SEN_WMS.sql", "1.1.13.1", @"/");
                    if (DBVersion == "1.1.13.1") DBVersion = BackOfficeUpdate("ALTER 1.2.1.1 SEN_WMS.sql", "1.2.1.1", @"/");
                    if (DBVersion == "1.2.1.1") DBVersion = BackOfficeUpdate("ALTER 1.2.3.1 SEN_OrgvwItem.sql", "1.2.3.1", @"///");
                    if (DBVersion == "1.2.3.1") DBVersion = BackOfficeUpdate("ALTER 1.2.4.1 SEN_WMS_AlterTriggers.sql", "1.2.4.1", @"/");
                    if (DBVersion == "1.2.4.1") DBVersion = BackOfficeUpdate("ALTER 1.2.5.1 SEN_Trigger_Price.sql", "1.2.5.1", @"/");
                    if (DBVersion == "1.2.5.1") DBVersion = BackOfficeUpdate("ALTER 1.2.7.1 SEN_Lot.sql", "1.2.7.1", @"/");
                    if (DBVersion == "1.2.7.1") DBVersion = BackOfficeUpdate("ALTER 1.2.8.1 Sen z_OrgvwTempDoc.sql", "1.2.8.1", @"/");
                    if (DBVersion == "1.2.8.1") DBVersion = BackOfficeUpdate("ALTER 1.3.1.1 SEN_MAINSUPCODE.sql", "1.3.1.1", @"/");
                    if (DBVersion == "1.3.1.1") DBVersion = BackOfficeUpdate("ALTER 1.3.2.1 SEN_Z_VWMAT_GET_WRHBALANCE.sql", "1.3.2.1", @"///");
                    if (DBVersion == "1.3.2.1") DBVersion = BackOfficeUpdate("ALTER 1.3.8.1 SEN_MyData.sql", "1.3.8.1", @"/");
                    if (DBVersion == "1.3.8.1") DBVersion = BackOfficeUpdate("ALTER 1.3.11.1 SEN_MyData.sql", "1.3.11.1", @"/");
                    if (DBVersion == "1.3.11.1") DBVersion = BackOfficeUpdate("ALTER 1.3.12.1 SEN_Last_VIEWS.sql", "1.3.12.1", @"/");
                    if (DBVersion == "1.3.12.1") DBVersion = BackOfficeUpdate("ALTER 1.4.1.1 SEN_DELTIA.sql", "1.4.1.1", @"/");
                    if (DBVersion == "1.4.1.1")
                    {
                        DXMessageBox.Show("Έχετε την τελευταία έκδοση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else if (cbxBackOffice.SelectedIndex == 0)
                {
                    // SQL Server scripts are split on lines holding only GO. A stored version that
                    // appears in no line of this chain matches nothing, and nothing runs or is
                    // reported.
                    if (DBVersion == "1.0.0.0") DBVersion = BackOfficeUpdate("ALTER 1.1.3.1 ORGVW_CUSTOMER.sql", "1.1.3.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.1.3.1") DBVersion = BackOfficeUpdate("ALTER 1.1.5.1 GALAXY_WMS.sql", "1.1.5.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.1.5.1") DBVersion = BackOfficeUpdate("ALTER 1.1.9.1 GALAXY_WMS.sql", "1.1.9.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.1.9.1") DBVersion = BackOfficeUpdate("ALTER 1.2.1.1 GALAXY_WMS.sql", "1.2.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.1.1") DBVersion = BackOfficeUpdate("ALTER 1.2.3.1 Galaxy_OrgvwItem.sql", "1.2.3.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.3.1") DBVersion = BackOfficeUpdate("ALTER 1.2.7.1 Galaxy_Lot.sql", "1.2.7.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.7.1") DBVersion = BackOfficeUpdate("ALTER 1.2.8.1 Galaxy OrgvwTempDoc.sql", "1.2.8.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.8.1") DBVersion = BackOfficeUpdate("ALTER 1.3.1.1 Galaxy_MAINSUPCODE.sql", "1.3.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.1.1") DBVersion = BackOfficeUpdate("ALTER 1.3.8.1 GLX_MyData.sql", "1.3.8.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.8.1") DBVersion = BackOfficeUpdate("ALTER 1.3.11.1 GLX_MyData.sql", "1.3.11.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.11.1") DBVersion = BackOfficeUpdate("ALTER 1.3.14.1 GLX_WMS.sql", "1.3.14.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.14.1") DBVersion = BackOfficeUpdate("ALTER 1.4.1.1 GLX_DELTIA.sql", "1.4.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.4.1.1") DBVersion = BackOfficeUpdate("ALTER 1.4.6.1 GLX_SN.sql", "1.4.6.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.4.6.1") DBVersion = BackOfficeUpdate("ALTER 1.5.1.1 GLX_WMS_TRIGGER.sql", "1.5.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.1.1") DBVersion = BackOfficeUpdate("ALTER 1.5.5.1 GLX_WMS_zw_aftersales.sql", "1.5.5.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.5.1") DBVersion = BackOfficeUpdate("ALTER 1.5.12.1 GLX_ZWTEMPDOD.sql", "1.5.12.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.12.1") DBVersion = BackOfficeUpdate("ALTER 1.5.13.1 GLX_WMS_AFTERITEMINV.sql", "1.5.13.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.13.1")
                    {
                        DXMessageBox.Show("Έχετε την τελευταία έκδοση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else if (cbxBackOffice.SelectedIndex == 3)
                {
                    if (DBVersion == "1.0.0.0") DBVersion = BackOfficeUpdate("ALTER 1.1.3.1 ORGVW_CUSTOMER.sql", "1.1.3.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.1.3.1") DBVersion = BackOfficeUpdate("ALTER 1.1.5.1 Galaxy_OneClick_WMS.sql", "1.1.5.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.1.5.1") DBVersion = BackOfficeUpdate("ALTER 1.1.9.1 Galaxy_OneClick_WMS.sql", "1.1.9.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.1.9.1") DBVersion = BackOfficeUpdate("ALTER 1.2.1.1 Galaxy_OneClick_WMS.sql", "1.2.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.1.1") DBVersion = BackOfficeUpdate("ALTER 1.2.3.1 Galaxy_OneClick_OrgvwItem.sql", "1.2.3.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.3.1") DBVersion = BackOfficeUpdate("ALTER 1.2.7.1 GalaxyOneClick_Lot.sql", "1.2.7.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.7.1") DBVersion = BackOfficeUpdate("ALTER 1.2.8.1 GalaxyOneClick OrgvwTempDoc.sql", "1.2.8.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.8.1") DBVersion = BackOfficeUpdate("ALTER 1.3.1.1 GalaxyOneClick_MAINSUPCODE.sql", "1.3.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.1.1") DBVersion = BackOfficeUpdate("ALTER 1.3.8.1 GLX_MyData.sql", "1.3.8.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.8.1") DBVersion = BackOfficeUpdate("ALTER 1.3.11.1 GLX_MyData.sql", "1.3.11.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.11.1") DBVersion = BackOfficeUpdate("ALTER 1.3.14.1 GLX_WMS.sql", "1.3.14.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.14.1") DBVersion = BackOfficeUpdate("ALTER 1.4.1.1 GLX_DELTIA.sql", "1.4.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.4.1.1") DBVersion = BackOfficeUpdate("ALTER 1.4.6.1 GLX_SN.sql", "1.4.6.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.4.6.1") DBVersion = BackOfficeUpdate("ALTER 1.5.1.1 GLX_WMS_TRIGGER.sql", "1.5.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.1.1") DBVersion = BackOfficeUpdate("ALTER 1.5.5.1 GLX_WMS_zw_aftersales.sql", "1.5.5.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.5.1") DBVersion = BackOfficeUpdate("ALTER 1.5.12.1 GLX_ZWTEMPDOD.sql", "1.5.12.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.12.1") DBVersion = BackOfficeUpdate("ALTER 1.5.13.1 GLX_WMS_AFTERITEMINV.sql", "1.5.13.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.13.1")
                    {
                        DXMessageBox.Show("Έχετε την τελευταία έκδοση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else if (cbxBackOffice.SelectedIndex == 1)
                {
                    if (DBVersion == "1.0.0.0") DBVersion = BackOfficeUpdate("ALTER 1.2.3.1 Pylon_OrgvwItem.sql", "1.2.3.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.2.3.1") DBVersion = BackOfficeUpdate("ALTER 1.3.1.1 Pylon_WMS.sql", "1.3.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.1.1") DBVersion = BackOfficeUpdate("ALTER 1.3.6.1 Pylon_TriggersWMS.sql", "1.3.6.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.6.1") DBVersion = BackOfficeUpdate("ALTER 1.3.8.1 Pylon_MyData.sql", "1.3.8.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.8.1") DBVersion = BackOfficeUpdate("ALTER 1.3.12.1 Pylon_CardPel.sql", "1.3.12.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.12.1") DBVersion = BackOfficeUpdate("ALTER 1.4.1.1 Pylon_DELTIA.sql", "1.4.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.4.1.1") DBVersion = BackOfficeUpdate("ALTER 1.4.6.1 Pylon_SN.sql", "1.4.6.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.4.6.1") DBVersion = BackOfficeUpdate("ALTER 1.5.12.1 Pylon_ZWTEMPDOD.sql", "1.5.12.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.12.1")
                    {
                        DXMessageBox.Show("Έχετε την τελευταία έκδοση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else if (cbxBackOffice.SelectedIndex == 4)
                {
                    if (DBVersion == "1.0.0.0") DBVersion = BackOfficeUpdate("ALTER 1.3.1.1 SoftOne_WMS.sql", "1.3.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.3.1.1") DBVersion = BackOfficeUpdate("ALTER 1.4.1.1 SoftOne_DELTIA.sql", "1.4.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.4.1.1") DBVersion = BackOfficeUpdate("ALTER 1.5.1.1 SOFTONE_WMS_TRIGGER.sql", "1.5.1.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.1.1") DBVersion = BackOfficeUpdate("ALTER 1.5.12.1 SOFTONE_ZWTEMPDOD.sql", "1.5.12.1", @"^\s*GO\s*$");
                    if (DBVersion == "1.5.12.1")
                    {
                        DXMessageBox.Show("Έχετε την τελευταία έκδοση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Loads the default WMS document types into the mobile database from Initialize/Insert
        /// WDOC.sql. It first counts the rows in wdot; when some exist it asks for confirmation,
        /// and answering No stops the load. The variable DBVersion here holds that row count, not a
        /// version.
        /// </summary>
        void btnWMS_WDOT_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");

                int DBVersion = 0;
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = @"select count(*) from wdot";
                    conn.Open();
                    DBVersion = int.Parse(cmd.ExecuteScalar().ToString());
                    conn.Close();
                }
                var save = true;
                if (DBVersion > 0)
                {
                    MessageBoxResult result = DXMessageBox.Show("Βρέθηκαν τύποι παραστατικών στην βάση.Είστε σίγουροι ότι θέλετε να συνεχίσετε στην εισαγωγή των προκαθορισμένων;", "Επιβεβαίωση", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.No)
                    {
                        save = false;
                    }
                }

                // Uses the same GO split and one-command-per-batch run as the other scripts, on
                // the same connection reopened after the count.
                if (save)
                {
                    string[] commandStrings;
                    string script = string.Empty;
                    script = System.IO.File.ReadAllText(@"Initialize/Insert WDOC.sql", Encoding.GetEncoding("ISO-8859-7"));
                    commandStrings = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    SqlCommand sqlCmd2 = new SqlCommand(script, conn);
                    conn.Open();
                    foreach (string commandString in commandStrings)
                    {
                        if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                        {
                            using (SqlCommand command = new SqlCommand(commandString, conn))
                            {
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    conn.Close();
                    DXMessageBox.Show("Επιτυχής εισαγωγή τύπων παραστατικών WMS!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Copies the rows of the back-office view z_orgvw_aadedot into the mobile table AADEDOT.
        /// The view is read over Oracle for index 2, or over SQL Server for 0, 1, 3 and 4. Each row
        /// is then upserted by BOID, so running this again updates CODE and DESCRIPTION rather than
        /// adding rows.
        /// </summary>
        void btnInsertAADEDOT_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");


                string script = string.Empty;
                IEnumerable<string> commandStrings;
                DataTable dt = new DataTable();
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    using (OracleConnection sqlcon = new OracleConnection("Data Source=(DESCRIPTION =(ADDRESS = (PROTOCOL = TCP)(HOST =" + tbxHostName.Text.Trim() + ")(PORT = 1521))(CONNECT_DATA = (SERVER = DEDICATED)(SERVICE_NAME = " + tbxBOServiceName.Text.Trim() + ")));Password=" + tbxGlxPassword.Password.Trim() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";"))
                    {
                        using (OracleCommand command = new OracleCommand() { Connection = sqlcon, CommandText = "select * from z_orgvw_aadedot" })
                            using (var da = new OracleDataAdapter(command))
                            {
                                // OracleDataAdapter.Fill, like SqlDataAdapter.Fill, opens and
                                // closes a closed connection by itself.
                                da.Fill(dt);
                            }
                    }
                }
                else if (cbxBackOffice.SelectedIndex == 0 || cbxBackOffice.SelectedIndex == 1 || cbxBackOffice.SelectedIndex == 3 || cbxBackOffice.SelectedIndex == 4)
                {
                    using (SqlConnection sqlcon = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        using (SqlCommand command = new SqlCommand() { Connection = sqlcon, CommandText = "select * from z_orgvw_aadedot" })
                            using (var da = new SqlDataAdapter(command))
                            {
                                da.Fill(dt);
                            }
                    }
                }


                // With no back-office selection neither branch fills dt, so this loop has no rows
                // and only the success message appears.
                foreach (DataRow row in dt.Rows)
                {
                    using (SqlCommand cmd = new System.Data.SqlClient.SqlCommand())
                    {
                        cmd.Connection = conn;
                        // MERGE matches on BOID: a match updates CODE and DESCRIPTION, and no
                        // match inserts the row. Values are passed as parameters, and a DBNull
                        // value turns into an empty string through ToString.
                        cmd.CommandText = "MERGE INTO AADEDOT AS target USING (VALUES (@BOID, @CODE, @DESCRIPTION)) AS source (BOID, CODE, DESCRIPTION) ON target.BOID = source.BOID WHEN MATCHED THEN UPDATE SET CODE = source.CODE, DESCRIPTION = source.DESCRIPTION WHEN NOT MATCHED THEN INSERT (BOID, CODE, DESCRIPTION) VALUES (source.BOID, source.CODE, source.DESCRIPTION);";

                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BOID", row["BOID"].ToString()));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CODE", row["CODE"].ToString()));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DESCRIPTION", row["DESCRIPTION"].ToString()));

                        // The connection is opened and closed around every row, so each row is a
                        // separate round trip. A failure stops the remaining rows, and the rows
                        // already merged are kept.
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }

                DXMessageBox.Show("Προστέθηκαν οι τύποι παραστατικών ΑΑΔΕ στην βάση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Follows the same flow as btnInsertAADEDOT_Click, for the z_orgvw_aadeclassification view
        /// and the AADECLASSIFICATION table, with the same BOID-keyed MERGE.
        /// </summary>
        void btnInsertAADECLASS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");

                string script = string.Empty;
                IEnumerable<string> commandStrings;
                DataTable dt = new DataTable();
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    using (OracleConnection sqlcon = new OracleConnection("Data Source=(DESCRIPTION =(ADDRESS = (PROTOCOL = TCP)(HOST =" + tbxHostName.Text.Trim() + ")(PORT = 1521))(CONNECT_DATA = (SERVER = DEDICATED)(SERVICE_NAME = " + tbxBOServiceName.Text.Trim() + ")));Password=" + tbxGlxPassword.Password.Trim() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";"))
                    {
                        using (OracleCommand command = new OracleCommand() { Connection = sqlcon, CommandText = "select * from z_orgvw_aadeclassification" })
                            using (var da = new OracleDataAdapter(command))
                            {
                                da.Fill(dt);
                            }
                    }
                }
                else if (cbxBackOffice.SelectedIndex == 0 || cbxBackOffice.SelectedIndex == 1 || cbxBackOffice.SelectedIndex == 3 || cbxBackOffice.SelectedIndex == 4)
                {
                    using (SqlConnection sqlcon = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        using (SqlCommand command = new SqlCommand() { Connection = sqlcon, CommandText = "select * from z_orgvw_aadeclassification" })
                            using (var da = new SqlDataAdapter(command))
                            {
                                da.Fill(dt);
                            }
                    }
                }


                foreach (DataRow row in dt.Rows)
                {
                    using (SqlCommand cmd = new System.Data.SqlClient.SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = "MERGE INTO AADECLASSIFICATION AS target USING (VALUES (@BOID, @CODE, @DESCRIPTION)) AS source (BOID, CODE, DESCRIPTION) ON target.BOID = source.BOID WHEN MATCHED THEN UPDATE SET CODE = source.CODE, DESCRIPTION = source.DESCRIPTION WHEN NOT MATCHED THEN INSERT (BOID, CODE, DESCRIPTION) VALUES (source.BOID, source.CODE, source.DESCRIPTION);";

                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BOID", row["BOID"].ToString()));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CODE", row["CODE"].ToString()));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DESCRIPTION", row["DESCRIPTION"].ToString()));

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }

                DXMessageBox.Show("Προστέθηκαν οι χαρακτηρισμοί παραστατικών ΑΑΔΕ στην βάση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Reads two back-office views, z_orgvw_aadeclassificationtypes and
        /// z_orgvw_aadeclassificationvat, over one SQL Server connection. It upserts them by BOID
        /// into AADECLASSIFICATIONTYPES and AADECLASSIFICATIONVAT. The index 2 branch reads
        /// nothing, so both loops have no rows and only the success message appears.
        /// </summary>
        void btnInsertAADECLASSTypes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");

                string script = string.Empty;
                IEnumerable<string> commandStrings;
                DataTable dt = new DataTable();
                DataTable dt2 = new DataTable();
                if (cbxBackOffice.SelectedIndex == 2)
                {
                }
                else if (cbxBackOffice.SelectedIndex == 0 || cbxBackOffice.SelectedIndex == 1 || cbxBackOffice.SelectedIndex == 3 || cbxBackOffice.SelectedIndex == 4)
                {
                    using (SqlConnection sqlcon = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        using (SqlCommand command = new SqlCommand() { Connection = sqlcon, CommandText = "select * from z_orgvw_aadeclassificationtypes" })
                            using (var da = new SqlDataAdapter(command))
                            {
                                da.Fill(dt);
                            }
                        using (SqlCommand command = new SqlCommand() { Connection = sqlcon, CommandText = "select * from z_orgvw_aadeclassificationvat" })
                            using (var da = new SqlDataAdapter(command))
                            {
                                da.Fill(dt2);
                            }
                    }
                }


                foreach (DataRow row in dt.Rows)
                {
                    using (SqlCommand cmd = new System.Data.SqlClient.SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = "MERGE INTO AADECLASSIFICATIONTYPES AS target USING (VALUES (@BOID, @CODE, @DESCRIPTION)) AS source (BOID, CODE, DESCRIPTION) ON target.BOID = source.BOID WHEN MATCHED THEN UPDATE SET CODE = source.CODE, DESCRIPTION = source.DESCRIPTION WHEN NOT MATCHED THEN INSERT (BOID, CODE, DESCRIPTION) VALUES (source.BOID, source.CODE, source.DESCRIPTION);";

                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BOID", row["BOID"].ToString()));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CODE", row["CODE"].ToString()));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DESCRIPTION", row["DESCRIPTION"].ToString()));

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
                // The second table is merged the same way, row by row, once the first table is
                // done.
                foreach (DataRow row in dt2.Rows)
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = "MERGE INTO AADECLASSIFICATIONVAT AS target USING (VALUES (@BOID, @CODE, @DESCRIPTION)) AS source (BOID, CODE, DESCRIPTION) ON target.BOID = source.BOID WHEN MATCHED THEN UPDATE SET CODE = source.CODE, DESCRIPTION = source.DESCRIPTION WHEN NOT MATCHED THEN INSERT (BOID, CODE, DESCRIPTION) VALUES (source.BOID, source.CODE, source.DESCRIPTION);";

                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BOID", row["BOID"].ToString()));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CODE", row["CODE"].ToString()));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DESCRIPTION", row["DESCRIPTION"].ToString()));

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }

                DXMessageBox.Show("Προστέθηκαν οι Κωδικοί Εντύπων Ε3 και των ΦΠΑ στην βάση!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Runs one upgrade script from Initialize against the back-office database, then records
        /// the step. The file is split with the given regex pattern and each non-blank piece runs
        /// in order. Then ERPDBVersion in the mobile database's tallenovariables is set to
        /// DBVersion. It returns DBVersion on success, and the text 0 on any failure, which stops
        /// the caller's chain.
        /// </summary>
        private string BackOfficeUpdate(string FileName, string DBVersion, string pattern)
        {

            try
            {
                SqlConnection conn = new SqlConnection("Data Source=" + cbxMobDataSource.Text + ";Initial Catalog=" + cbxDatabase.SelectedItem.ToString() + ";User ID=" + tbxMobUsername.Text.Trim() + ";Password=" + tbxMobPassword.Password.Trim() + ";");

                string script = string.Empty;
                IEnumerable<string> commandStrings;
                // For an index outside 0 to 4 neither branch runs, and DBVersion is returned as
                // though the step had been applied.
                if (cbxBackOffice.SelectedIndex == 2)
                {
                    using (OracleConnection sqlcon = new OracleConnection("Data Source=(DESCRIPTION =(ADDRESS = (PROTOCOL = TCP)(HOST =" + tbxHostName.Text.Trim() + ")(PORT = 1521))(CONNECT_DATA = (SERVER = DEDICATED)(SERVICE_NAME = " + tbxBOServiceName.Text.Trim() + ")));Password=" + tbxGlxPassword.Password.Trim() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";"))
                    {
                        // The file is read inside the using block, so a missing file throws to the
                        // outer catch, which reports the step as failed and returns 0.
                        script = System.IO.File.ReadAllText(@"Initialize/" + FileName, Encoding.GetEncoding("ISO-8859-7"));
                        commandStrings = Regex.Split(script, pattern, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                        OracleCommand sqlCmd2 = new OracleCommand(script, sqlcon);
                        try
                        {
                            sqlcon.Open();
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (OracleCommand command = new OracleCommand(commandString, sqlcon))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }
                            sqlcon.Close();

                            // The success message is shown before the version row is written. If
                            // that write fails, the catch returns 0 even though the script itself
                            // has already run.
                            DXMessageBox.Show("Επιτυχής αναβάθμιση στην " + DBVersion, "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                            using (SqlCommand cmd = new SqlCommand())
                            {
                                cmd.Connection = conn;
                                // The version is passed as a parameter, and only the ERPDBVersion
                                // row is changed. If that row does not exist, the update affects
                                // no rows.
                                cmd.CommandText = @"update tallenovariables set value=@value where code='ERPDBVersion'";
                                cmd.Parameters.AddWithValue("@value", DBVersion);
                                conn.Open();
                                cmd.ExecuteNonQuery();
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            DXMessageBox.Show(ex.Message, "Aπoτυχία Αναβάθμισης " + DBVersion + "!", MessageBoxButton.OK, MessageBoxImage.Error);
                            return "0";
                        }
                    }
                }
                else if (cbxBackOffice.SelectedIndex == 0 || cbxBackOffice.SelectedIndex == 1 || cbxBackOffice.SelectedIndex == 3 || cbxBackOffice.SelectedIndex == 4)
                {
                    using (SqlConnection sqlcon = new SqlConnection("Data Source=" + cbxGlxDataScource.Text.ToString() + ";Initial Catalog=" + cbxGlxInitialCatalog.SelectedItem.ToString() + ";User ID=" + tbxGlxUsername.Text.Trim() + ";Password=" + tbxGlxPassword.Password.Trim() + ";"))
                    {
                        script = System.IO.File.ReadAllText(@"Initialize/" + FileName, Encoding.GetEncoding("ISO-8859-7"));
                        commandStrings = Regex.Split(script, pattern, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                        SqlCommand sqlCmd2 = new SqlCommand(script, sqlcon);
                        try
                        {
                            sqlcon.Open();
                            foreach (string commandString in commandStrings)
                            {
                                if (!string.IsNullOrWhiteSpace(commandString.Trim()))
                                {
                                    using (SqlCommand command = new SqlCommand(commandString, sqlcon))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }
                            sqlcon.Close();

                            DXMessageBox.Show("Επιτυχής αναβάθμιση στην " + DBVersion, "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                            using (SqlCommand cmd = new SqlCommand())
                            {
                                cmd.Connection = conn;
                                cmd.CommandText = @"update tallenovariables set value=@value where code='ERPDBVersion'";
                                cmd.Parameters.AddWithValue("@value", DBVersion);
                                conn.Open();
                                cmd.ExecuteNonQuery();
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            DXMessageBox.Show(ex.Message, "Aπoτυχία Αναβάθμισης " + DBVersion + "!", MessageBoxButton.OK, MessageBoxImage.Error);
                            return "0";
                        }
                    }
                }

                return DBVersion;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Aπoτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return "0";
            }
        }
        /// <summary>
        /// Opens a fixed web address with shell execute, which hands it to the default browser.
        /// Errors are only logged.
        /// </summary>
        void ImageEdit_MouseDown(object sender, MouseButtonEventArgs e)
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
        /// An async void handler, also called from Set with null arguments. It awaits the public
        /// address and writes it to teOnlineIP, and logs errors instead of throwing them.
        /// </summary>
        private async void GetOnlineIP(object sender, RoutedEventArgs e)
        {
            try
            {
                string ip = await GetPublicIPAsync();
                teOnlineIP.Text = ip;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Asks a public IP-echo service over HTTP for this machine's public address, returned as
        /// plain text. EnsureSuccessStatusCode throws on a non-success status, and GetOnlineIP
        /// catches that. A new HttpClient is created and disposed on each call.
        /// </summary>
        private static async Task<string> GetPublicIPAsync()
        {
            using (HttpClient client = new HttpClient())
            {
                string url = "http://api.ipify.org?format=text";
                HttpResponseMessage response = await client.GetAsync(url);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }
        /// <summary>
        /// Adds an inbound Windows Firewall rule that allows TCP on the port taken from the service
        /// address. Both the service IP and the service name must be filled in. The port is the
        /// third piece of the address when it is split on colons.
        /// </summary>
        void btnOpenPort_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(teIpService.Text))
            {
                DXMessageBox.Show("Δεν έχετε συμπληρώσει την IP του Service!", "Service IP", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (string.IsNullOrEmpty(teServiceName.Text))
            {
                DXMessageBox.Show("Δεν έχετε συμπληρώσει όνομα της Υπηρεσίας!", "Service IP", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var port = 0;
            try
            {
                string[] addressParts = teIpService.Text.Split(':');
                string ipAddress = addressParts[0];
                port = int.Parse(addressParts[2]);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show($"Αποτυχία εύρεσης πόρτας στην IP{Environment.NewLine}" + ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {

                // The firewall policy and rule objects are created from their COM ProgIDs. Adding
                // a rule needs administrator rights, and a denial ends in the catch.
                Type tNetFwPolicy2 = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                INetFwPolicy2 fwPolicy2 = (INetFwPolicy2)Activator.CreateInstance(tNetFwPolicy2);

                INetFwRule firewallRule = (INetFwRule)Activator.CreateInstance(
                    Type.GetTypeFromProgID("HNetCfg.FWRule"));

                // The rule name is the name field, a space and the port, for example MyService
                // 8080. name comes from the last Set or SaveConnections, not directly from the
                // text box.
                firewallRule.Name = name + " " + port.ToString();
                firewallRule.Description = "Allow port " + port.ToString();
                firewallRule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                firewallRule.LocalPorts = port.ToString();
                firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                firewallRule.Enabled = true;
                firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                // int.MaxValue sets every profile bit, so the rule applies to the domain, private
                // and public profiles.
                firewallRule.Profiles = int.MaxValue;

                fwPolicy2.Rules.Add(firewallRule);

                Console.WriteLine($"Port {port} opened successfully.");
                DXMessageBox.Show("Ο κανόνας προστέθηκε στο firewall επιυχώς!", "Επιτυχία άνοιγμα TCP Port", MessageBoxButton.OK, MessageBoxImage.Information);

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Αποτυχία απεγκατάστασης", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Shape of the JSON login replies for both REST tests: one test reads Status and Error,
        /// the other reads success and Error. Json.NET fills the properties by case-insensitive
        /// name, and any field missing from a reply keeps its default: false, null or 0.
        /// </summary>
        public class Response
        {
            public bool success { get; set; }
            public string Status { get; set; }
            /// <summary>
            /// Holds the Result member after the reply text has been parsed again as a JSON object.
            /// </summary>
            public object Result { get; set; }
            public string Error { get; set; }
            public string ErrorCode { get; set; }
            public decimal Benchmark { get; set; }
        }
    }
}
