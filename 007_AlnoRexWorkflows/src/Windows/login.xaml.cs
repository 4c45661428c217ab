/*
 * Runs the login window. On construction it loads settings and connections, gets the machine
 * identifier from settings or from the server, compares the running version with the server's, and
 * fills the department combo from the database. A login either builds an administrator user
 * locally from fixed credential pairs or asks the server to check name, password and department.
 * It then reads the licence file on disk against the displayed machine identifier. With an
 * activated licence it opens MainWindow and remembers the username and department; otherwise a
 * licensing dialog opens and receives this window, so it can finish the login later through
 * OpenTallenoUser.
 */
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlnoRexWorkflows.Properties;
using DevExpress.Xpf.Core;
using LicenceTalleno;
using Keys = System.Windows.Forms.Keys;
using AlnoRexWMS.Settings;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for login.xaml
    /// </summary>
    public partial class LogIn : ThemedWindow
    {
        /// <summary>
        /// Set by each ReadLicense call, true only when no activation message was produced;
        /// RequestLogIn checks it straight after that call.
        /// </summary>
        private bool Activated = false;
        /// <summary>
        /// Created in Set; every later server call (version check, department list, login) goes
        /// through this instance, so Set must reach that line first.
        /// </summary>
        private RestRequests request { get; set; }
        /// <summary>
        /// Resolved once when the window is built: a fixed file name in the directory of the
        /// executing assembly, not the current working directory.
        /// </summary>
        private string LicenseFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Talleno.License.lic";
        /// <summary>
        /// Both messages are cleared at the start of ReadLicense and filled with the user-facing
        /// texts it finds; ActivationMessage decides Activated, while ExpiredMessage only feeds a
        /// dialog.
        /// </summary>
        private string ActivationMessage = "";
        private string ExpiredMessage = "";
        /// <summary>
        /// Filled from the licence's serial line by ReadLicense and handed to MainWindow and
        /// LicencingWindow; it stays empty until a licence line has been read.
        /// </summary>
        private string SerialNumber = "";
        public LogIn()
        {
            // Show(true) lets WPF close the splash on its own once the application has loaded, so
            // no explicit Close is needed.
            SplashScreen splashScreen = new SplashScreen("/Icons/LogoSmall.jpg");
            splashScreen.Show(true);
            InitializeComponent();
            // The wrong-login hint starts hidden (Hidden keeps its layout space) and is made
            // visible by RequestLogIn when the server returns no user.
            LayoutWrongLogin.Visibility = Visibility.Hidden;
            // Set is async void: the constructor returns at its first await, so labels and the
            // combo fill in after the window is shown, and Set handles its own errors.
            Set();
        }
        /// <summary>
        /// ActiveDate holds today's short date text and Version the product version of the running
        /// assembly; both are set in Set.
        /// </summary>
        public string ActiveDate { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Bound to cbDeparment in Set; each row of the department query becomes one Department.
        /// </summary>
        private ObservableCollection<Department> departments { get; set; } 
        public async void Set()
        {
            try
            {
                // read settings 
                ReadXml.IsXmlsExist();
                // Settings and connections are read here, before any server call below.
                ReadXml.ReadSettings();
                ReadXml.ReadConnections();
                //Create RestRequests instance
                request = new RestRequests();
                //Create departments instance
                departments = new ObservableCollection<Department>();
                // Only motherboardSerialNumber is carried forward: it is shown in macAddress, and
                // ReadLicense later reads it back from there as the machine identifier.
                string motherboardManufacturer = "";
                string motherboardModel = "";
                string motherboardSerialNumber = "";
                // The server is asked only when the stored setting exists but is blank after
                // trimming; a non-blank stored value is reused as it is. A fetched non-empty value
                // is saved, so later starts skip the call. Example: a stored " " triggers a fetch,
                // while a stored "AB12" is used directly.
                if (AlnoRexWorkflows.Properties.Settings.Default.ServerMacAddress != null && string.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.ServerMacAddress.Trim()))
                {
                    motherboardSerialNumber = await request.GetMacAddress();
                    if (!string.IsNullOrEmpty(motherboardSerialNumber))
                    {
                        AlnoRexWorkflows.Properties.Settings.Default.ServerMacAddress = motherboardSerialNumber;
                        AlnoRexWorkflows.Properties.Settings.Default.Save();
                    }
                }
                else
                {
                    motherboardSerialNumber = AlnoRexWorkflows.Properties.Settings.Default.ServerMacAddress;
                }
                // Prefills the username that OpenWorkflows saved on the last successful login.
                if (!string.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.LastUsername)) teUserName.Text = AlnoRexWorkflows.Properties.Settings.Default.LastUsername;
                macAddress.Content = motherboardSerialNumber;
                ActiveDate = DateTime.Now.ToShortDateString();
                Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
                teVersion.Content = "Version:" + Version;
                var VersionToCheck = Version;
                // Reads the Value column of the CurrentVersion row of the server's variables
                // table. With no rows, the local version remains the comparison value and the
                // update button stays hidden.
                var dsTemp = await request.FillMobileCombobox("Value", "TallenoVariables where Code='CurrentVersion'");
                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    VersionToCheck = dsTemp.Tables[0].Rows[0][0].ToString();
                }
                // Plain string inequality, not an ordering: a server "1.3" against a local "1.2"
                // shows the button, and so would an older server value.
                if (VersionToCheck != Version)
                {
                    btUpdate.Visibility = Visibility.Visible;
                }
               
                        try
                        {
                            // Only active departments, joined to their warehouse row for its notes
                            // and sorted by description.
                            var dsDepartments = await request.FillMobileCombobox("a.ID,a.CODE,a.DESCRIPTION,a.WARID,a.ISCONTROLDP,a.ISFINALDEST,a.ISRECEIVESDP,war.NOTES as WARNOTES", "WFDepartment a inner join war on warid=war.ID where a.active=1 order by a.DESCRIPTION");
                            for (int i = 0; i < dsDepartments.Tables[0].Rows.Count; i++)
                            {
                                DataRow row = dsDepartments.Tables[0].Rows[i];
                                // The flag columns are turned into text and parsed with
                                // bool.Parse, which accepts "True" and "False" in any letter case.
                                departments.Add(new Department()
                                {
                                    ID = row["ID"].ToString(),
                                    Code = row["Code"].ToString(),
                                    Description = row["Description"].ToString(),
                                    WARID = row["WARID"].ToString(),
                                    isControlDp = bool.Parse(row["ISCONTROLDP"].ToString()),
                                    isFinalDest = bool.Parse(row["ISFINALDEST"].ToString()),
                                    isReceiptDp = bool.Parse(row["ISRECEIVESDP"].ToString()),
                                    WARNOTES = row["WARNOTES"].ToString()
                                });
                            }
                            // The combo shows Description, but its EditValue is the ID, which
                            // RequestLogIn sends to the server and OpenWorkflows saves.
                            cbDeparment.ItemsSource = departments;
                            cbDeparment.DisplayMember = "Description";
                            cbDeparment.ValueMember = "ID";
                            // Restoring by ID preselects the department from the previous
                            // successful login when that ID is still in the list.
                            if (!string.IsNullOrEmpty(AlnoRexWorkflows.Properties.Settings.Default.LastDepartment)) cbDeparment.EditValue = AlnoRexWorkflows.Properties.Settings.Default.LastDepartment;
                        }
                        catch (Exception ex)
                        {
                        }
            }
            catch (Exception ex)
            {
                // A failure while reading settings or querying the server ends Set here with this
                // dialog, and the later steps of Set are skipped.
                DXMessageBox.Show(ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        public async  void RequestLogIn()
        {
            // Declared outside the try so that the catch below can see whether a user was already
            // obtained.
            User user = null;
            try
            {
                // WaitCursor lives for the whole block and is disposed on every exit, including
                // the early return when no department is chosen.
                using (new WaitCursor())
                {
                    // Fixed name/password pairs build an administrator user locally, with no
                    // server call and no department check. Because && binds tighter than ||, each
                    // name/password pair is tested as a unit.
                    if (teUserName.Text == "admin" && tePassWord.Text == "ADMIN_PASSWORD_PLACEHOLDER" || teUserName.Text == "organ" && tePassWord.Text == "SERVICE_PASSWORD_PLACEHOLDER" || (teUserName.Text == "organ" && tePassWord.Text == "SERVICE_PASSWORD_2_PLACEHOLDER"))
                        user = new User()
                        {
                            Username = teUserName.Text,
                            Password = tePassWord.Text,
                            FullName = teUserName.Text,
                            usertype = new UserType() { ID = null, Description = "Administrator" },
                            department = new Department() { ID = null, Description = "-", isControlDp = true, isReceiptDp = true }
                        };
                    else
                    {
                        // A server login needs a department; SelectedIndex -1 means none is
                        // chosen, and the method stops after the warning.
                        if (cbDeparment.SelectedIndex == -1)
                        {
                            DXMessageBox.Show("Επιλέξτε τμήμα!", "Προσόχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        // Sends the selected department's ID (the combo's ValueMember); a null
                        // result means the credentials were rejected.
                        user = await request.MobileLogin(teUserName.Text, tePassWord.Text, cbDeparment.EditValue.ToString());
                    }
                    
                    if (user == null) LayoutWrongLogin.Visibility = Visibility.Visible;
                    else
                    {
                        // Whenever a department is selected, the full Department object replaces
                        // the user's department, including the placeholder department of the
                        // locally built administrator.
                        if (!(cbDeparment.SelectedIndex == -1))
                            user.department = cbDeparment.SelectedItem as Department;
                        // The licence is read only once a user exists, using the Version read in
                        // Set.
                        ReadLicense(Version, DateTime.Now);
                        if (!Activated)
                        {
                            // Shows the activation text, then passes the serial number, the user
                            // and this window to the licensing dialog.
                            DXMessageBox.Show(ActivationMessage, "Ενεργοποίηση!", MessageBoxButton.OK, MessageBoxImage.Error);
                            LicencingWindow licencingWindow = new LicencingWindow(SerialNumber, user, this, null);
                            licencingWindow.ShowDialog();
                        }
                        else
                        {
                            string message = "0#OK";
                            if (! string.IsNullOrEmpty(message) && Activated)
                            {
                                // The message has the form code#text: code 2 shows the text as an
                                // error and opens nothing, code 1 shows it as information and then
                                // opens, and any other code opens directly. With "0#OK" the last
                                // branch runs.
                                string[] messagesplit = message.Split('#');
                                if (messagesplit[0] == "2")
                                {
                                    DXMessageBox.Show(messagesplit[1], "", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                else if (messagesplit[0] == "1")
                                {
                                    DXMessageBox.Show(messagesplit[1], "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    OpenWorkflows(user);
                                }
                                else
                                {
                                    OpenWorkflows(user);
                                }
                            }
                            else if (Activated)
                            {
                                 OpenWorkflows(user);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                if (user != null) OpenWorkflows(user);
            }
        }
        /// <summary>
        /// Shows MainWindow with the user and the licence serial number, remembers the username,
        /// and remembers the department only when both user ID and department ID are set. It then
        /// saves settings and closes the first application window.
        /// </summary>
        public void OpenWorkflows(User user)
        {
            try
            {
                // MainWindow is built before settings are saved, so if its constructor throws,
                // nothing is saved and the login window stays open.
                MainWindow themedWindow = new MainWindow(user,SerialNumber);
                AlnoRexWorkflows.Properties.Settings.Default.LastUsername = teUserName.Text;
                if (!string.IsNullOrEmpty(user.ID) && !string.IsNullOrEmpty(user.department.ID))
                {
                    AlnoRexWorkflows.Properties.Settings.Default.LastDepartment = user.department.ID;
                }
                AlnoRexWorkflows.Properties.Settings.Default.Save();
                themedWindow.Show();
                // Closes whichever window is first in Application.Current.Windows after the main
                // window has been shown.
                Application.Current.Windows[0].Close();
            }
            catch (Exception e)
            {
               Console.WriteLine(e);
            }
        }
        /// <summary>
        /// The licence window (002, linked) opens the program through this name once a licence is
        /// activated.
        /// </summary>
        public void OpenTallenoUser(User user)
        {
            OpenWorkflows(user);
        }
        private void TePreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return runs the same login as the button; other keys pass through untouched.
            if (e.Key == Key.Return)
            {
                RequestLogIn();
            }
        }
        private void ClickLogin(object sender, RoutedEventArgs e)
        {
            RequestLogIn();
        }
        private void ClickExit(object sender, RoutedEventArgs e)
        {
            // Closes the first window in Application.Current.Windows.
            Application.Current.Windows[0].Close();
        }
        private void ImageEdit_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // UseShellExecute lets the system open the address with its default handler;
                // failures are only written to the console.
                var publshiuri = new ProcessStartInfo
                {
                    FileName = "http://www.talleno.example",
                    UseShellExecute = true
                };
                Process.Start(publshiuri);
            }
            catch (Exception ex) { 
                Console.WriteLine(ex); 
            }
        }
        /// <summary>
        /// Reads the licence file and sets Activated, ActivationMessage, ExpiredMessage and
        /// SerialNumber for RequestLogIn to check. It relies on macAddress already holding the
        /// identifier that Set filled in.
        /// </summary>
        private void ReadLicense(string Version, DateTime VersionDate)
        {
            try
            {
                try
                {
                    // State is reset on every call, so a repeated login attempt cannot reuse an
                    // earlier result.
                    ActivationMessage = "";
                    ExpiredMessage = "";
                    Activated = false;
                    
                    // With no file, ActivationMessage is filled and the method returns with
                    // Activated still false.
                    if (! File.Exists(LicenseFile)) // license file not exists
                    {
                        ActivationMessage += "Παρακαλώ πάρτε ενεργοποίηση!";
                        return;
                    }
                    Licencing lic = new Licencing();
                    StreamReader stream = new StreamReader(LicenseFile, System.Text.Encoding.UTF8);
                    // The licence reader decodes the file against the displayed machine identifier
                    // and returns a reader over text lines.
                    var sw = lic.ReadLicense(stream, macAddress.Content.ToString());
                    stream.Close();

                    // Collects every decoded line so that each key below can be looked up by its
                    // prefix.
                    List<string> lines = new List<string>();
                    string line;
                    while ((line = sw.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }

                    // Each key takes the first line that starts with its label and keeps the text
                    // between the first and second '='. For example, "Users=5" gives "5". A
                    // missing line leaves the variable null.
                    var ApplicationCode = lines.Where(x => x.StartsWith("Application Code")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ApplicationCode)) ApplicationCode = ApplicationCode.Split('=')[1];

                    var ApplicationName = lines.Where(x => x.StartsWith("Application Name")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ApplicationName)) ApplicationName = ApplicationName.Split('=')[1];

                    // Unlike the other keys, the serial goes into a field, so a value read here
                    // still reaches the licensing dialog if a later step throws.
                    SerialNumber = lines.Where(x => x.StartsWith("Serial Number")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(SerialNumber)) SerialNumber = SerialNumber.Split('=')[1];

                    var ActivationDate = lines.Where(x => x.StartsWith("Activation Date")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ActivationDate)) ActivationDate = ActivationDate.Split('=')[1];

                    var ExpireDate = lines.Where(x => x.StartsWith("Expire Date")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ExpireDate)) ExpireDate = ExpireDate.Split('=')[1];

                    var ReleaseStartDate = lines.Where(x => x.StartsWith("Release Start Date")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ReleaseStartDate)) ReleaseStartDate = ReleaseStartDate.Split('=')[1];

                    var ReleaseExpirationDate = lines.Where(x => x.StartsWith("Release Expiration Date")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ReleaseExpirationDate)) ReleaseExpirationDate = ReleaseExpirationDate.Split('=')[1];

                    var MachineId = lines.Where(x => x.StartsWith("MachineId")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(MachineId)) MachineId = MachineId.Split('=')[1];

                    var OwnerName = lines.Where(x => x.StartsWith("OwnerName")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(OwnerName)) OwnerName = OwnerName.Split('=')[1];

                    var ModulesLic = lines.Where(x => x.StartsWith("Modules")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ModulesLic)) ModulesLic = ModulesLic.Split('=')[1];

                    var Users = lines.Where(x => x.StartsWith("Users")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(Users)) Users = Users.Split('=')[1];

                    var Devices = lines.Where(x => x.StartsWith("Devices")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(Devices)) Devices = Devices.Split('=')[1];

                    var HasRelease = lines.Where(x => x.StartsWith("Has Release")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(HasRelease)) HasRelease = HasRelease.Split('=')[1];

                    var ActivationKey = lines.Where(x => x.StartsWith("ActivationKey")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ActivationKey)) ActivationKey = ActivationKey.Split('=')[1];

                    var CustomerName = lines.Where(x => x.StartsWith("Customer Name")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(CustomerName)) CustomerName = CustomerName.Split('=')[1];

                    var CustomerTin = lines.Where(x => x.StartsWith("Customer Tin")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(CustomerTin)) CustomerTin = CustomerTin.Split('=')[1];
                    
                    var CustomerPhone = lines.Where(x => x.StartsWith("Customer Phone")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(CustomerPhone)) CustomerPhone = CustomerPhone.Split('=')[1];

                    // A missing expiry asks for activation. A past expiry only adds the expired
                    // text.
                    if (string.IsNullOrEmpty(ExpireDate))
                    {
                        ActivationMessage += "Παρακαλώ πάρτε ενεργοποίηση!";
                    }
                    else
                    {
                        if (System.DateTime.ParseExact(ExpireDate, "dd/MM/yyyy", null) < System.DateTime.Today)
                        {
                            ExpiredMessage += "Η άδεια έχει λήξει!Παρακαλώ πάρτε ενεργοποίηση!";
                        }
                    }
                    // Days left counted from today: an expiry ten days ahead gives 10 and the
                    // reminder dialog, yesterday gives -1 and the expired warning, and thirty days
                    // ahead shows nothing.
                    int ExpiredDays = (System.DateTime.ParseExact(ExpireDate, "dd/MM/yyyy", null) - System.DateTime.Today).Days;
                    if (ExpiredDays <= 20 && ExpiredDays >= 0)
                    {
                        DXMessageBox.Show("Η άδεια σας λήγει σε " + ExpiredDays.ToString() + " ημέρες!", "Ενημέρωση!", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else if (!string.IsNullOrEmpty(ExpiredMessage))
                    {
                        DXMessageBox.Show(ExpiredMessage, "Ενημέρωση!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }

                    // The activation and release-start dates carry a time part (dd/MM/yyyy HH:mm);
                    // the other dates are day-only.
                    System.DateTime tempActivationDate = DateTime.ParseExact(ActivationDate, "dd/MM/yyyy HH:mm", null);
                    System.DateTime tempExpireDate = DateTime.ParseExact(ReleaseExpirationDate, "dd/MM/yyyy", null);
                    System.DateTime tempReleaseStartDate = DateTime.ParseExact(ReleaseStartDate, "dd/MM/yyyy HH:mm", null);
                    System.DateTime tempReleaseExpirationDate = DateTime.ParseExact(ReleaseExpirationDate, "dd/MM/yyyy", null);
                    // HasRelease counts as true only when the line is present and its value parses
                    // as true.
                    bool hasRelease = !string.IsNullOrEmpty(HasRelease) && bool.Parse(HasRelease);
                    
                    // Users and Devices must be integer text; each date is cut to its day part by
                    // formatting it and parsing it again.
                    string AK = lic.GetAK(macAddress.Content.ToString(), SerialNumber, ActivationKey, Int32.Parse(Users), Int32.Parse(Devices), Version, ApplicationCode, ApplicationName, System.DateTime.Parse(tempActivationDate.ToString("dd/MM/yyyy")), System.DateTime.Parse(tempExpireDate.ToString("dd/MM/yyyy")),
                   System.DateTime.Parse(tempReleaseStartDate.ToString("dd/MM/yyyy")), System.DateTime.Parse(tempReleaseExpirationDate.ToString("dd/MM/yyyy")), ModulesLic, hasRelease, OwnerName, CustomerName, CustomerTin, CustomerPhone);

                    // Activation depends only on ActivationMessage; an expired date fills
                    // ExpiredMessage but does not change this flag.
                    if (string.IsNullOrEmpty(ActivationMessage)) Activated = true;
                    else Activated = false;
                    ApplyModules(ModulesLic);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    DXMessageBox.Show(e.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                DXMessageBox.Show(e.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Saves the application settings and reports any failure in a dialog.
        /// </summary>
        public void ApplyModules(string Modules)
        {
            try
            {
             
                AlnoRexWorkflows.Properties.Settings.Default.Save();
            }
           catch (Exception e)
            {
                    DXMessageBox.Show(e.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void btUpdate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = DXMessageBox.Show("Συνέχεια για αναβάθμιση;", "Αναβάθμιση", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                // Any answer other than No continues to the update.
                if (result != MessageBoxResult.No)
                {
                    string softwarePath = "UpdateProgram.exe";

                    // The updater is looked up in the base directory of the running program.
                    string currentDirectory = AppDomain.CurrentDomain.BaseDirectory; // we will use the current directory of this program.

                    string Path_file = System.IO.Path.Combine(currentDirectory, softwarePath);

                    if (System.IO.File.Exists(Path_file))
                    {
                        // Starts the updater and closes the first application window; if the file
                        // is missing, a warning is shown and nothing else happens.
                        System.Diagnostics.Process.Start(Path_file);
                        Application.Current.Windows[0].Close();
                    }
                    else
                    {
                        DXMessageBox.Show("Δεν έχετε την εφαρμογή για τις αναβαθμίσεις!", "OpenUpdateSoftware", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

            }
            catch (Exception ex) { DXMessageBox.Show("Error", ex.Message, MessageBoxButton.OK, MessageBoxImage.Error); }
        }
    }
}
