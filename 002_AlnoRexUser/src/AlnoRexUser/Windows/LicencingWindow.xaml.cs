/*
 * Shows the licence details for this machine and obtains or rebuilds the licence file that sits
 * next to the executable. Set runs from the constructor: it loads the XML settings, resolves and
 * caches the machine identifier, then calls ReadLicense(1) to fill the form from any existing
 * licence. Activating (button or Enter) sends the form values to the server through RestRequests
 * and writes the returned licence, while ClickEncrypt rebuilds the licence locally from the
 * current file plus the typed activation key. Both then call ReadLicense(0), which stores the
 * application code, applies module flags and hands control back to the login or main window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Net.Http;
using AlnoRexWMS.Models;
using System.Diagnostics;
using DevExpress.Xpf.Core;
using LicenceTalleno;
using System.IO;
using AlnoRexUser.Functions;
using System.Runtime.CompilerServices;
using AlnoRexUser.Entities;
using System.Text;
using DevExpress.Xpf.Printing;
using AlnoRexWMS.Settings;

namespace AlnoRexUser.Windows
{
    /// <summary>
    /// Interaction logic for LicencingWindow.xaml
    /// </summary>
    public partial class LicencingWindow : ThemedWindow
    {
        /// <summary>
        /// Full path of the licence file in the folder of the executing assembly; every read and
        /// write in this window uses it.
        /// </summary>
        private string LicenseFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Talleno.License.lic";
        /// <summary>
        /// Created in Set; RequestActivation and getMacAddress_Click use it, so they depend on Set
        /// having reached that point.
        /// </summary>
        RestRequests request { get; set; }
        public string ActiveDate { get; set; }
        public string Version { get; set; }
        public string SerialNumber { get; set; }
        public User user { get; set; }
        public LogIn loginwindow { get; set; }
        public MainWindow mainWindow { get; set; }

        /// <summary>
        /// Exactly one of loginwindow and mainWindow is expected to be non-null, because
        /// ReadLicense(0) uses the login window if present and otherwise calls mainWindow.Set().
        /// </summary>
        public LicencingWindow(string SerialNumber,User user, LogIn loginwindow, MainWindow mainWindow) 
        {
            InitializeComponent();
            using (new WaitCursor())
            {
                this.SerialNumber = SerialNumber;
                this.user = user;
                this.loginwindow = loginwindow;
                this.mainWindow = mainWindow;
                teSerialNumber.Text = SerialNumber;
                // Set is async void, so the wait cursor only covers its synchronous part up to the
                // first await; later errors are handled inside Set.
                Set();
            }
        }

        /// <summary>
        /// Order matters: settings and connections must load before RestRequests is built, and the
        /// identifier must be in macAddress before ReadLicense, which uses it to decode the file.
        /// Any exception is shown in a message box.
        /// </summary>
        public async void Set()
        {
            try
            {
                ReadXml.IsXmlsExist();
                ReadXml.ReadSettings();
                ReadXml.ReadConnections();
                request = new RestRequests();
                string motherboardManufacturer = "";
                string motherboardModel = "";
                string motherboardSerialNumber = "";

                // The identifier is fetched from the server only when none is cached; an empty
                // reply is shown but not saved, so the next start asks again.
                if (string.IsNullOrEmpty(Properties.Settings.Default.ServerMacAddress))
                {
                    motherboardSerialNumber = await request.GetMacAddress();
                    if (!string.IsNullOrEmpty(motherboardSerialNumber))
                    {
                        Properties.Settings.Default.ServerMacAddress = motherboardSerialNumber;
                        Properties.Settings.Default.Save();
                    }
                }
                else
                {
                    motherboardSerialNumber = Properties.Settings.Default.ServerMacAddress;
                }

                macAddress.Content = motherboardSerialNumber;
                ActiveDate = DateTime.Now.ToShortDateString();
                // ProductVersion of the running assembly, sent with activation requests and
                // embedded in licences built by ClickEncrypt.
                Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
                // Mode 1 only fills the form fields; it does not close the window or apply
                // modules.
                ReadLicense(1);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message,"Error!",MessageBoxButton.OK,MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Enter in a text field triggers the same activation as the button.
        /// </summary>
        private void TePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                RequestActivation();
            }
        }

        private void ClickActivation(object sender, RoutedEventArgs e)
        {
            RequestActivation();
        }

        /// <summary>
        /// Sends identifier, version, serial number and customer details to the server. The reply
        /// is split on '#': a first part of "2" means failure and the second part is shown as the
        /// error text; any other first part is taken as success and the second part is the licence
        /// content, e.g. "1#&lt;licence&gt;" writes "&lt;licence&gt;". Exceptions are only written
        /// to the console.
        /// </summary>
        public async void RequestActivation()
        {
            try
            {
                using (new WaitCursor())
                {
                    string ActivationKey = await request.GetLicence(macAddress.Content.ToString(), Version, teSerialNumber.Text, teCustomerName.Text, teCustomerTin.Text, teCustomerPhone.Text);
                    string[] actSplit = ActivationKey.Split('#');

                    if (actSplit[0] == "2")
                    {
                        DXMessageBox.Show(actSplit[1], "Αποτυχία Ενεργοποίησης!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Overwrites any existing licence file, then mode 0 re-reads it so the new
                        // licence takes effect at once.
                        StreamWriter streamWriter = new StreamWriter(LicenseFile, false, Encoding.UTF8);
                        streamWriter.Write(actSplit[1]);
                        streamWriter.Close();
                        ReadLicense(0);
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Opens a website in the default browser; UseShellExecute is needed for a URL to be handed
        /// to the shell. Failures go only to the console.
        /// </summary>
        private void ImageEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = "http://www.vendor-site.example", UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Decodes the licence file into "Key=Value" lines and picks each field by prefix. Mode 0
        /// validates the expiry, saves the application code, applies modules, closes the window and
        /// continues to the next window; any other mode fills the form. With no licence file it
        /// returns at once and does nothing.
        /// </summary>
        private void ReadLicense(int mode)
        {
            try
            {
                string AllowedNumber = "";
                string NotAllowedNumber = "";
                bool EnableThUser = false;
                Licencing licencing = new Licencing();

                if (!File.Exists(LicenseFile))
                {
                    return;
                }

                StreamReader stream = new StreamReader(LicenseFile, Encoding.UTF8);
                // The decoding takes the machine identifier shown in macAddress, so that label
                // must already be filled; the file stream is closed once the decoded reader is
                // returned.
                var sr = licencing.ReadLicense(stream, macAddress.Content.ToString());
                stream.Close();
                List<string> list = new List<string>();
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    list.Add(line);
                }
                // Each field is the first line starting with its prefix, and the value is the text
                // between the first and second '='; e.g. "Users=5" gives "5". A missing line
                // leaves the field null.
                string AppCode = list.Where(x => x.StartsWith("Application Code")).FirstOrDefault();
                if (!string.IsNullOrEmpty(AppCode))
                    AppCode = AppCode.Split('=')[1];
                string AppName = list.Where(x => x.StartsWith("Application Name")).FirstOrDefault();
                if (!string.IsNullOrEmpty(AppName))
                    AppName = AppName.Split('=')[1];
                SerialNumber = list.Where(x => x.StartsWith("Serial Number")).FirstOrDefault();
                if (!string.IsNullOrEmpty(SerialNumber))
                    SerialNumber = SerialNumber.Split('=')[1];
                string ActDate = list.Where(x => x.StartsWith("Activation Date")).FirstOrDefault();
                if (!string.IsNullOrEmpty(ActDate))
                    ActDate = ActDate.Split('=')[1];
                string EndDate = list.Where(x => x.StartsWith("Expire Date")).FirstOrDefault();
                if (!string.IsNullOrEmpty(EndDate))
                    EndDate = EndDate.Split('=')[1];
                string RelDate = list.Where(x => x.StartsWith("Release Start Date")).FirstOrDefault();
                if (!string.IsNullOrEmpty(RelDate))
                    RelDate = RelDate.Split('=')[1];
                string RelEndDate = list.Where(x => x.StartsWith("Release Expiration Date")).FirstOrDefault();
                if (!string.IsNullOrEmpty(RelEndDate))
                    RelEndDate = RelEndDate.Split('=')[1];
                string MId = list.Where(x => x.StartsWith("MachineId")).FirstOrDefault();
                if (!string.IsNullOrEmpty(MId))
                    MId = MId.Split('=')[1];
                string OwnerName = list.Where(x => x.StartsWith("OwnerName")).FirstOrDefault();
                if (!string.IsNullOrEmpty(OwnerName))
                    OwnerName = OwnerName.Split('=')[1];
                string Modules = list.Where(x => x.StartsWith("Modules")).FirstOrDefault();
                if (!string.IsNullOrEmpty(Modules))
                    Modules = Modules.Split('=')[1];
                string Users = list.Where(x => x.StartsWith("Users")).FirstOrDefault();
                if (!string.IsNullOrEmpty(Users))
                    Users = Users.Split('=')[1];
                string Devices = list.Where(x => x.StartsWith("Devices")).FirstOrDefault();
                if (!string.IsNullOrEmpty(Devices))
                    Devices = Devices.Split('=')[1];
                string EnThUsr = list.Where(x => x.StartsWith("Has Release")).FirstOrDefault();
                if (!string.IsNullOrEmpty(EnThUsr))
                    EnThUsr = EnThUsr.Split('=')[1];
                string ActKey = list.Where(x => x.StartsWith("ActivationKey")).FirstOrDefault();
                if (!string.IsNullOrEmpty(ActKey))
                    ActKey = ActKey.Split('=')[1];
                string CustomerName = list.Where(x => x.StartsWith("Customer Name")).FirstOrDefault();
                if (!string.IsNullOrEmpty(CustomerName))
                    CustomerName = CustomerName.Split('=')[1];
                string CustomerTin = list.Where(x => x.StartsWith("Customer Tin")).FirstOrDefault();
                if (!string.IsNullOrEmpty(CustomerTin))
                    CustomerTin = CustomerTin.Split('=')[1];
                string CustomerPhone = list.Where(x => x.StartsWith("Customer Phone")).FirstOrDefault();
                if (!string.IsNullOrEmpty(CustomerPhone))
                    CustomerPhone = CustomerPhone.Split('=')[1];

                // With no expiry the activation-required text goes to AllowedNumber; a past expiry
                // puts the expired text into NotAllowedNumber. An expiry equal to today is not
                // past.
                if (string.IsNullOrEmpty(EndDate))
                {
                    AllowedNumber += "Παρακαλώ πάρτε ενεργοποίηση!";
                }
                else if (DateTime.ParseExact(EndDate, "dd/MM/yyyy", null) < DateTime.Today)
                {
                    NotAllowedNumber += "Η άδεια έχει λήξει!Παρακαλώ πάρτε ενεργοποίηση!";
                }

                // Whole days from today to the expiry date: an expiry 20 days ahead gives 20,
                // yesterday gives -1.
                int daysLeft = DateTime.ParseExact(EndDate, "dd/MM/yyyy", null).Subtract(DateTime.Today).Days;

                // Saved before ApplyModules, which chooses the module layout from this setting.
                Properties.Settings.Default.LicenceAppCode = AppCode;
                Properties.Settings.Default.Save();

                if (mode == 0)
                {
                    // Between 0 and 30 days left shows the remaining-days notice; e.g. 30 shows
                    // it, 31 and -1 do not. Only when this notice is skipped does the expired
                    // warning appear.
                    if (daysLeft <= 30 && !(daysLeft < 0))
                    {
                        DXMessageBox.Show("Η άδεια σας λήγει σε " + daysLeft.ToString() + " ημέρες!", "Ενημέρωση!", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else if (!string.IsNullOrEmpty(NotAllowedNumber))
                    {
                        DXMessageBox.Show(NotAllowedNumber, "Ενημέρωση!", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    
                    // Both branches apply modules, close this window and continue; the only
                    // difference is that a pending activation message is shown first.
                    if (string.IsNullOrEmpty(AllowedNumber))
                    {
                        EnableThUser = true;
                        ApplyModules(Modules);
                        Close();
                        // Returning through the login window opens the user session; otherwise the
                        // already open main window refreshes itself.
                        if(loginwindow != null) loginwindow.OpenTallenoUser(user);
                        else mainWindow.Set();
                    }
                    else
                    {
                        EnableThUser = false;
                        DXMessageBox.Show(AllowedNumber, "Ενημέρωση!", MessageBoxButton.OK, MessageBoxImage.Information);
                        ApplyModules(Modules);
                        Close();
                        if (loginwindow != null) loginwindow.OpenTallenoUser(user);
                        else mainWindow.Set();
                    }
                }
                else
                {
                    // Form-filling mode, used when the window first opens.
                    teActKey.Text = ActKey;
                    teDevices.Text = Devices;
                    teMachine.Text = MId;
                    teUsers.Text = Users;
                    teOwnerName.Text = OwnerName;
                    // The activation date carries a time of day ("dd/MM/yyyy HH:mm") and is shown
                    // as the date only.
                    if (!string.IsNullOrEmpty(ActDate))
                        teStartDate.Text = DateTime.ParseExact(ActDate, "dd/MM/yyyy HH:mm", null).ToString("dd/MM/yyyy");
                    // A serial number passed into the constructor wins over the one stored in the
                    // licence.
                    if(string.IsNullOrEmpty(teSerialNumber.Text))
                    teSerialNumber.Text = SerialNumber;
                    teEndDate.Text = EndDate;
                    teCustomerName.Text = CustomerName;
                    teCustomerTin.Text = CustomerTin;
                    teCustomerPhone.Text = CustomerPhone;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        /// <summary>
        /// Rebuilds the licence offline from the fields of the current file and the activation key
        /// typed in teActKey, then writes it and reloads with mode 0. It needs an existing licence
        /// file containing all dates, Users and Devices, since these are parsed without checks; any
        /// exception is shown in a message box.
        /// </summary>
        private void ClickEncrypt(object sender, RoutedEventArgs e)
        {
            try
            {
                Licencing licencing = new Licencing();
                StreamReader stream = new StreamReader(LicenseFile, Encoding.UTF8);
                var sr = licencing.ReadLicense(stream, macAddress.Content.ToString());
                stream.Close();
                List<string> list = new List<string>();
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    list.Add(line);
                }
                string AppCode = list.Where(x => x.StartsWith("Application Code")).FirstOrDefault();
                if (!string.IsNullOrEmpty(AppCode))
                    AppCode = AppCode.Split('=')[1];
                string AppName = list.Where(x => x.StartsWith("Application Name")).FirstOrDefault();
                if (!string.IsNullOrEmpty(AppName))
                    AppName = AppName.Split('=')[1];
                SerialNumber = list.Where(x => x.StartsWith("Serial Number")).FirstOrDefault();
                if (!string.IsNullOrEmpty(SerialNumber))
                    SerialNumber = SerialNumber.Split('=')[1];
                string ActDate = list.Where(x => x.StartsWith("Activation Date")).FirstOrDefault();
                if (!string.IsNullOrEmpty(ActDate))
                    ActDate = ActDate.Split('=')[1];
                string EndDate = list.Where(x => x.StartsWith("Expire Date")).FirstOrDefault();
                if (!string.IsNullOrEmpty(EndDate))
                    EndDate = EndDate.Split('=')[1];
                string RelDate = list.Where(x => x.StartsWith("Release Start Date")).FirstOrDefault();
                if (!string.IsNullOrEmpty(RelDate))
                    RelDate = RelDate.Split('=')[1];
                string RelEndDate = list.Where(x => x.StartsWith("Release Expiration Date")).FirstOrDefault();
                if (!string.IsNullOrEmpty(RelEndDate))
                    RelEndDate = RelEndDate.Split('=')[1];
                string MId = list.Where(x => x.StartsWith("MachineId")).FirstOrDefault();
                if (!string.IsNullOrEmpty(MId))
                    MId = MId.Split('=')[1];
                string OwnerName = list.Where(x => x.StartsWith("OwnerName")).FirstOrDefault();
                if (!string.IsNullOrEmpty(OwnerName))
                    OwnerName = OwnerName.Split('=')[1];
                string Modules = list.Where(x => x.StartsWith("Modules")).FirstOrDefault();
                if (!string.IsNullOrEmpty(Modules))
                    Modules = Modules.Split('=')[1];
                string Users = list.Where(x => x.StartsWith("Users")).FirstOrDefault();
                if (!string.IsNullOrEmpty(Users))
                    Users = Users.Split('=')[1];
                string Devices = list.Where(x => x.StartsWith("Devices")).FirstOrDefault();
                if (!string.IsNullOrEmpty(Devices))
                    Devices = Devices.Split('=')[1];
                string EnThUsr = list.Where(x => x.StartsWith("Has Release")).FirstOrDefault();
                if (!string.IsNullOrEmpty(EnThUsr))
                    EnThUsr = EnThUsr.Split('=')[1];
                string ActKey = list.Where(x => x.StartsWith("ActivationKey")).FirstOrDefault();
                if (!string.IsNullOrEmpty(ActKey))
                    ActKey = ActKey.Split('=')[1];
                string CustomerName = list.Where(x => x.StartsWith("Customer Name")).FirstOrDefault();
                if (!string.IsNullOrEmpty(CustomerName))
                    CustomerName = CustomerName.Split('=')[1];
                string CustomerTin = list.Where(x => x.StartsWith("Customer Tin")).FirstOrDefault();
                if (!string.IsNullOrEmpty(CustomerTin))
                    CustomerTin = CustomerTin.Split('=')[1];
                string CustomerPhone = list.Where(x => x.StartsWith("Customer Phone")).FirstOrDefault();
                if (!string.IsNullOrEmpty(CustomerPhone))
                    CustomerPhone = CustomerPhone.Split('=')[1];

                // Dashes are removed from the typed key, e.g. "AB12-CD34" becomes "AB12CD34"; the
                // same stripping is repeated for the second call.
                var actKey = teActKey.Text.Replace("-", string.Empty);
                // Start dates include a time ("dd/MM/yyyy HH:mm") while end dates are date only,
                // matching how the licence stores them.
                var SDate = DateTime.ParseExact(ActDate, "dd/MM/yyyy HH:mm", null);
                var EDate = DateTime.ParseExact(EndDate, "dd/MM/yyyy", null);
                var RSDate = DateTime.ParseExact(RelDate, "dd/MM/yyyy HH:mm", null);
                var REDate = DateTime.ParseExact(RelEndDate, "dd/MM/yyyy", null);
                // A missing "Has Release" line counts as false; otherwise bool.Parse accepts only
                // "true" or "false" in any case.
                var EnableTH = !string.IsNullOrEmpty(EnThUsr)  ? bool.Parse(EnThUsr) : false;

                // Each date is formatted to "dd/MM/yyyy" and parsed again, which sets its time to
                // midnight. The result of MakeAK is passed as the first argument of
                // CreateLicenseByAK together with the same field values.
                string AndriodApps = licencing.MakeAK(macAddress.Content.ToString(), SerialNumber, actKey, int.Parse(Users), int.Parse(Devices), Version, AppCode, AppName, DateTime.Parse(SDate.ToString("dd/MM/yyyy")), DateTime.Parse(EDate.ToString("dd/MM/yyyy")), DateTime.Parse(RSDate.ToString("dd/MM/yyyy")), DateTime.Parse(REDate.ToString("dd/MM/yyyy")), Modules, EnableTH,OwnerName, CustomerName, CustomerTin, CustomerPhone);
                string licence = licencing.CreateLicenseByAK(AndriodApps, macAddress.Content.ToString(), SerialNumber, teActKey.Text.Replace("-", string.Empty), int.Parse(Users), int.Parse(Devices), Version, AppCode, AppName, DateTime.Parse(SDate.ToString("dd/MM/yyyy")), DateTime.Parse(EDate.ToString("dd/MM/yyyy")), DateTime.Parse(RSDate.ToString("dd/MM/yyyy")), DateTime.Parse(REDate.ToString("dd/MM/yyyy")), Modules, EnableTH, OwnerName, CustomerName, CustomerTin, CustomerPhone);
                
                Properties.Settings.Default.LicenceAppCode = AppCode;
                Properties.Settings.Default.Save();

                // An empty result leaves the existing licence file untouched and reports the
                // failure.
                if (!string.IsNullOrEmpty(licence))
                {
                    StreamWriter streamWriter = new StreamWriter(LicenseFile, false, Encoding.UTF8);
                    streamWriter.Write(licence);
                    streamWriter.Close();
                    ReadLicense(0);
                }
                else
                {
                    DXMessageBox.Show("Αδυναμία φόρτωσης άδειας!", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        /// <summary>
        /// Turns the Modules string into per-module settings, one character per module, where '1'
        /// means enabled and any other character disabled. The character layout depends on the
        /// saved application code; codes other than "02" and "03" change nothing.
        /// </summary>
        public void ApplyModules(string Modules)
        {
            try
            {
                // Code "02" reads positions 0 to 9, e.g. "1010000001" enables Orders, XVAN and
                // Lots only. A shorter or null string throws before Save, so earlier flags are
                // changed in memory but not saved, and the error is shown.
                if (Properties.Settings.Default.LicenceAppCode == "02")
                {
                    Properties.Settings.Default.OrdersModule = Modules[0] == '1' ? true : false;
                    Properties.Settings.Default.CollectionsModule = Modules[1] == '1' ? true : false;
                    Properties.Settings.Default.XVANModule = Modules[2] == '1' ? true : false;
                    Properties.Settings.Default.InnerTransfersModule = Modules[3] == '1' ? true : false;
                    Properties.Settings.Default.InventoriesModule = Modules[4] == '1' ? true : false;
                    Properties.Settings.Default.PickingModule = Modules[5] == '1' ? true : false;
                    Properties.Settings.Default.SupplierOrdersModule = Modules[6] == '1' ? true : false;
                    Properties.Settings.Default.SupplierReceiptsModule = Modules[7] == '1' ? true : false;
                    Properties.Settings.Default.ReplacementModule = Modules[8] == '1' ? true : false;
                    Properties.Settings.Default.LotsModule = Modules[9] == '1' ? true : false;
                    Properties.Settings.Default.Save();
                }
                else if (Properties.Settings.Default.LicenceAppCode == "03")
                {
                    // Code "03" reads positions 0, 1, 2, 3, 5, 6 and 8, ignoring positions 4 and
                    // 7, so the string needs at least nine characters.
                    Properties.Settings.Default.OrdersModule = Modules[0] == '1' ? true : false;
                    Properties.Settings.Default.CollectionsModule = Modules[1] == '1' ? true : false;
                    Properties.Settings.Default.XVANModule = Modules[2] == '1' ? true : false;
                    Properties.Settings.Default.LotsModule = Modules[3] == '1' ? true : false;
                    Properties.Settings.Default.QuickPlanModule = Modules[5] == '1' ? true : false;
                    Properties.Settings.Default.TruckGPSModule = Modules[6] == '1' ? true : false;
                    Properties.Settings.Default.AppointmentsModule = Modules[8] == '1' ? true : false;
                    
                    Properties.Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.ToString(), "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Asks the server again for the machine identifier and caches it; an empty reply keeps the
        /// old value, and errors are ignored without any message.
        /// </summary>
        private async void getMacAddress_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string motherboardSerialNumber = await request.GetMacAddress();
                if (!string.IsNullOrEmpty(motherboardSerialNumber))
                {
                    Properties.Settings.Default.ServerMacAddress = motherboardSerialNumber;
                    Properties.Settings.Default.Save();
                    macAddress.Content = motherboardSerialNumber;
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
