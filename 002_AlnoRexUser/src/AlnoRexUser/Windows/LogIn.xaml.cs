using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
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

namespace AlnoRexUser.Windows
{
    /// <summary>
    /// Interaction logic for LogIn.xaml: signs the user in through the service (MobileLogin),
    /// checks the licence file and opens MainWindow; without a valid licence it opens the
    /// LicencingWindow, which calls OpenTallenoUser once a licence is in place.
    /// </summary>
    public partial class LogIn : ThemedWindow
    {
        private bool Activated = false;
        private RestRequests request { get; set; }
        private string LicenseFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Talleno.License.lic";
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

                string serverKey = Properties.Settings.Default.ServerMacAddress;
                if (string.IsNullOrEmpty(serverKey))
                {
                    serverKey = await request.GetMacAddress();
                    if (!string.IsNullOrEmpty(serverKey))
                    {
                        Properties.Settings.Default.ServerMacAddress = serverKey;
                        Properties.Settings.Default.Save();
                    }
                }
                macAddress.Content = serverKey ?? "";
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastUsername)) teUserName.Text = Properties.Settings.Default.LastUsername;
                Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
                teVersion.Content = "Version:" + Version;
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
                    user = await request.MobileLogin(teUserName.Text, tePassWord.Text);
                }
                if (user == null)
                {
                    LayoutWrongLogin.Visibility = Visibility.Visible;
                    return;
                }
                ReadLicense();
                if (!Activated)
                {
                    DXMessageBox.Show(ActivationMessage, "Ενεργοποίηση!", MessageBoxButton.OK, MessageBoxImage.Error);
                    LicencingWindow licencingWindow = new LicencingWindow(SerialNumber, user, this, null);
                    licencingWindow.ShowDialog();
                }
                else OpenTallenoUser(user);
            }
            catch (Exception e)
            {
                SetError.NewError("LogIn", e.ToString(), e.Message);
                DXMessageBox.Show(e.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the back-office main window for the signed-in user and closes the log-in window.
        /// Also called by LicencingWindow after an activation.
        /// </summary>
        public void OpenTallenoUser(User user)
        {
            try
            {
                MainWindow mainWindow = new MainWindow(user, SerialNumber);
                Properties.Settings.Default.LastUsername = teUserName.Text;
                Properties.Settings.Default.Save();
                Application.Current.MainWindow = mainWindow;
                mainWindow.Show();
                this.Close();
            }
            catch (Exception e)
            {
                SetError.NewError("OpenTallenoUser", e.ToString(), e.Message);
                DXMessageBox.Show(e.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reads the licence file through the licence library, keyed by the server's machine key.
        /// Activated is set only for a licence that reads and has not expired.
        /// </summary>
        private void ReadLicense()
        {
            ActivationMessage = "";
            Activated = false;
            try
            {
                if (!File.Exists(LicenseFile))
                {
                    ActivationMessage = "Παρακαλώ πάρτε ενεργοποίηση!";
                    return;
                }
                Licencing lic = new Licencing();
                List<string> lines = new List<string>();
                using (StreamReader stream = new StreamReader(LicenseFile, Encoding.UTF8))
                {
                    var sr = lic.ReadLicense(stream, macAddress.Content.ToString());
                    string line;
                    while ((line = sr.ReadLine()) != null) lines.Add(line);
                }
                string Value(string key)
                {
                    var found = lines.FirstOrDefault(x => x.StartsWith(key));
                    return string.IsNullOrEmpty(found) ? null : found.Split('=')[1];
                }
                SerialNumber = Value("Serial Number") ?? "";
                string ExpireDate = Value("Expire Date");
                Properties.Settings.Default.LicenceAppCode = Value("Application Code");
                Properties.Settings.Default.Save();

                if (string.IsNullOrEmpty(ExpireDate))
                    ActivationMessage = "Παρακαλώ πάρτε ενεργοποίηση!";
                else if (DateTime.ParseExact(ExpireDate, "dd/MM/yyyy", null) < DateTime.Today)
                    ActivationMessage = "Η άδεια έχει λήξει!Παρακαλώ πάρτε ενεργοποίηση!";
                Activated = string.IsNullOrEmpty(ActivationMessage);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                ActivationMessage = "Παρακαλώ πάρτε ενεργοποίηση!" + Environment.NewLine + e.Message;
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
    }
}
