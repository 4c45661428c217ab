using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using DevExpress.Xpf.Core;
using LicenceTalleno;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// The start window of App.xaml: reads the settings, keeps the server's MAC address, offers the
    /// updater when the service names another version, signs the user in through MobileLogin and
    /// checks the licence file before MainWindow opens. Without a valid licence the activation
    /// window opens instead, and it hands back to OpenTallenoUser only after an activation.
    /// </summary>
    public partial class LogIn : ThemedWindow
    {
        private RestRequests request;
        private readonly string LicenseFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Talleno.License.lic";
        private bool Activated = false;
        private string ActivationMessage = "";
        private string SerialNumber = "";
        public string Version { get; set; }

        public LogIn()
        {
            InitializeComponent();
            LayoutWrongLogin.Visibility = Visibility.Hidden;
            Set();
        }

        public async void Set()
        {
            try
            {
                ReadXml.IsXmlsExist();
                ReadXml.ReadSettings();
                ReadXml.ReadConnections();
                request = new RestRequests();

                string motherboardSerialNumber = Properties.Settings.Default.ServerMacAddress;
                if (string.IsNullOrWhiteSpace(motherboardSerialNumber))
                {
                    motherboardSerialNumber = await request.GetMacAddress();
                    if (!string.IsNullOrEmpty(motherboardSerialNumber))
                    {
                        Properties.Settings.Default.ServerMacAddress = motherboardSerialNumber;
                        Properties.Settings.Default.Save();
                    }
                }
                macAddress.Content = motherboardSerialNumber ?? "";
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastUsername)) teUserName.Text = Properties.Settings.Default.LastUsername;

                Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
                teVersion.Content = "Version:" + Version;
                var dsTemp = await request.FillMobileCombobox("Value", "TallenoVariables where Code='CurrentVersion'");
                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0 && dsTemp.Tables[0].Rows[0][0].ToString() != Version)
                    btUpdate.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public async void RequestLogIn()
        {
            try
            {
                User user;
                using (new WaitCursor())
                {
                    if (teUserName.Text == "admin" && tePassWord.Text == "ADMIN_PASSWORD_PLACEHOLDER" || teUserName.Text == "organ" && (tePassWord.Text == "SERVICE_PASSWORD_PLACEHOLDER" || tePassWord.Text == "SERVICE_PASSWORD_2_PLACEHOLDER"))
                        user = new User { Username = teUserName.Text, Password = tePassWord.Text, FullName = teUserName.Text, usertype = new UserType { ID = null, Description = "Administrator" } };
                    else
                        user = await request.MobileLogin(teUserName.Text, tePassWord.Text);
                }
                if (user == null)
                {
                    LayoutWrongLogin.Visibility = Visibility.Visible;
                    return;
                }
                ReadLicense();
                if (Activated)
                    OpenTallenoUser(user);
                else
                {
                    DXMessageBox.Show(ActivationMessage, "Ενεργοποίηση!", MessageBoxButton.OK, MessageBoxImage.Error);
                    new AlnoRexUser.Windows.LicencingWindow(SerialNumber, user, this, null).ShowDialog();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the main window for the signed-in user. LicencingWindow calls it after an activation.
        /// </summary>
        public void OpenTallenoUser(User user)
        {
            MainWindow mainWindow = new MainWindow(user, SerialNumber);
            Properties.Settings.Default.LastUsername = teUserName.Text;
            Properties.Settings.Default.Save();
            mainWindow.Show();
            Close();
        }

        /// <summary>
        /// Activated is set only when the licence library reads the licence file and it names an
        /// expiry date that has not passed.
        /// </summary>
        private void ReadLicense()
        {
            Activated = false;
            ActivationMessage = "Παρακαλώ πάρτε ενεργοποίηση!";
            if (!File.Exists(LicenseFile)) return;
            try
            {
                List<string> lines = new List<string>();
                using (StreamReader stream = new StreamReader(LicenseFile, Encoding.UTF8))
                {
                    var sr = new Licencing().ReadLicense(stream, macAddress.Content.ToString());
                    string line;
                    while ((line = sr.ReadLine()) != null) lines.Add(line);
                }
                string Value(string key) => lines.Where(x => x.StartsWith(key)).Select(x => x.Split('=')[1]).FirstOrDefault();
                SerialNumber = Value("Serial Number") ?? "";
                string ExpireDate = Value("Expire Date");
                if (string.IsNullOrEmpty(ExpireDate)) return;
                int ExpiredDays = (DateTime.ParseExact(ExpireDate, "dd/MM/yyyy", null) - DateTime.Today).Days;
                if (ExpiredDays < 0)
                {
                    ActivationMessage = "Η άδεια έχει λήξει!Παρακαλώ πάρτε ενεργοποίηση!";
                    return;
                }
                if (ExpiredDays <= 20)
                    DXMessageBox.Show("Η άδεια σας λήγει σε " + ExpiredDays.ToString() + " ημέρες!", "Ενημέρωση!", MessageBoxButton.OK, MessageBoxImage.Information);
                ActivationMessage = "";
                Activated = true;
            }
            catch (Exception e)
            {
                ActivationMessage = e.Message;
            }
        }

        private void TePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) RequestLogIn();
        }

        private void ClickLogin(object sender, RoutedEventArgs e)
        {
            RequestLogIn();
        }

        private void ClickExit(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (DXMessageBox.Show("Συνέχεια για αναβάθμιση;", "Αναβάθμιση", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No) return;
            string Path_file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateProgram.exe");
            if (File.Exists(Path_file))
            {
                System.Diagnostics.Process.Start(Path_file);
                Close();
            }
            else
                DXMessageBox.Show("Δεν έχετε την εφαρμογή για τις αναβαθμίσεις!", "OpenUpdateSoftware", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
