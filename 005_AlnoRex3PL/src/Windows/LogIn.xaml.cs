/*
 * Runs the sign-in start window: the constructor loads the settings and connection files, builds
 * the service client and fills the version, last user name and server key. Enter or the login
 * button runs RequestLogIn, which asks the service for the user. It then checks the licence file
 * and either opens the main window or shows the activation message and the licensing dialog. Set
 * must have created request first, and ReadLicense reads the licence key from the macAddress label
 * that Set fills. ReadLicense also sets SerialNumber and ActivationMessage, which the later steps
 * use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Input;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using DevExpress.Xpf.Core;
using LicenceTalleno;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// The start window (App.xaml StartupUri): reads the settings, signs the user in through the
    /// service's MobileLogin, checks the licence file and opens MainWindow(User, SerialNumber).
    /// 003 links this file too; RestRequests, User, MainWindow, LicencingWindow and Properties are
    /// the hosting client's own (see its GlobalUsings.cs).
    /// </summary>
    public partial class LogIn : ThemedWindow
    {
        private RestRequests request;
        /// <summary>
        /// The licence file is looked for next to the running assembly, not in the working
        /// directory.
        /// </summary>
        private readonly string LicenseFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Talleno.License.lic";
        /// <summary>
        /// Filled by ReadLicense and handed on to MainWindow or LicencingWindow; it stays empty if
        /// the licence has no serial line.
        /// </summary>
        private string SerialNumber = "";
        private string ActivationMessage = "";

        public LogIn()
        {
            InitializeComponent();
            // Shown only once the service returns no user for the typed credentials.
            LayoutWrongLogin.Visibility = Visibility.Hidden;
            Set();
        }

        /// <summary>
        /// Being async void, the constructor does not wait for it, so the key lookup can still be
        /// running when the window appears; any exception ends in a message box.
        /// </summary>
        public async void Set()
        {
            try
            {
                ReadXml.IsXmlsExist();
                ReadXml.ReadSettings();
                ReadXml.ReadConnections();
                request = new RestRequests();

                teVersion.Content = "Version:" + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastUsername)) teUserName.Text = Properties.Settings.Default.LastUsername;

                // The licence is bound to the server's key, asked once and kept in the settings.
                string serverKey = Properties.Settings.Default.ServerMacAddress;
                // The service is asked only while no key is cached; an empty reply is not saved,
                // so it is asked again on the next start.
                if (string.IsNullOrWhiteSpace(serverKey))
                {
                    serverKey = await request.GetMacAddress();
                    if (!string.IsNullOrEmpty(serverKey))
                    {
                        Properties.Settings.Default.ServerMacAddress = serverKey;
                        Properties.Settings.Default.Save();
                    }
                }
                macAddress.Content = serverKey;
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
                // The wait cursor is disposed only after the awaited call has returned.
                using (new WaitCursor())
                {
                    user = await request.MobileLogin(teUserName.Text, tePassWord.Text);
                }
                if (user == null)
                {
                    LayoutWrongLogin.Visibility = Visibility.Visible;
                    return;
                }
                if (ReadLicense())
                {
                    OpenTallenoUser(user);
                }
                else
                {
                    DXMessageBox.Show(ActivationMessage, "Ενεργοποίηση!", MessageBoxButton.OK, MessageBoxImage.Error);
                    // Passing this lets the dialog call OpenTallenoUser after a successful
                    // activation.
                    LicencingWindow licencingWindow = new LicencingWindow(SerialNumber, user, this, null);
                    licencingWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the main window for a signed-in user. LicencingWindow calls it after an activation.
        /// </summary>
        public void OpenTallenoUser(User user)
        {
            MainWindow mainWindow = new MainWindow(user, SerialNumber);
            // The name is saved only after a successful sign-in, so Set prefills it next time.
            Properties.Settings.Default.LastUsername = teUserName.Text;
            Properties.Settings.Default.Save();
            mainWindow.Show();
            Close();
        }

        /// <summary>
        /// Reads the licence file through the licence library with the server's key. True only for
        /// a licence with an expiry date that has not passed; ActivationMessage tells why not.
        /// </summary>
        private bool ReadLicense()
        {
            // Set first so that every early false return has a message to show.
            ActivationMessage = "Παρακαλώ πάρτε ενεργοποίηση!";
            if (!File.Exists(LicenseFile)) return false;
            try
            {
                List<string> lines = new List<string>();
                using (StreamReader stream = new StreamReader(LicenseFile, Encoding.UTF8))
                {
                    // The licence library decodes the file with the server key; an empty label
                    // gives an empty key.
                    var reader = new Licencing().ReadLicense(stream, macAddress.Content?.ToString() ?? "");
                    string line;
                    while ((line = reader.ReadLine()) != null) lines.Add(line);
                }
                // Takes the first line that starts with key and returns the text after its first
                // '='; for example, "Serial Number=AB12" gives "AB12". A matching line without '='
                // throws and ends in the catch.
                string Value(string key) => lines.Where(x => x.StartsWith(key)).Select(x => x.Split('=')[1]).FirstOrDefault();

                SerialNumber = Value("Serial Number") ?? "";
                string expireDate = Value("Expire Date");
                if (string.IsNullOrEmpty(expireDate)) return false;

                // Whole days left until expiry: 10 days ahead gives 10 and a warning; today gives
                // 0, which is still valid; yesterday gives -1, which is refused.
                int days = (DateTime.ParseExact(expireDate, "dd/MM/yyyy", null) - DateTime.Today).Days;
                if (days < 0)
                {
                    ActivationMessage = "Η άδεια έχει λήξει!Παρακαλώ πάρτε ενεργοποίηση!";
                    return false;
                }
                if (days <= 20)
                    DXMessageBox.Show("Η άδεια σας λήγει σε " + days + " ημέρες!", "Ενημέρωση!", MessageBoxButton.OK, MessageBoxImage.Information);
                return true;
            }
            catch (Exception ex)
            {
                // A parse or decode failure becomes the text shown in the activation prompt.
                ActivationMessage = ex.Message;
                return false;
            }
        }

        private void TePreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Return key signs in just as the button does.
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
