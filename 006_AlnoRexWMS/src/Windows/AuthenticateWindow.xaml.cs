/*
 * Guards a protected action with a password on behalf of whichever caller opened the window. Each
 * constructor stores one caller reference and leaves the others null, and Set loads the admin
 * password from MBDevGenSettings. CheckPassword branches on the caller. With a MainWindow, the
 * entry is compared to a built-in value and, on a match, the device-declaration tab is opened or
 * focused. For every other caller, the entry is compared to the loaded Password and that caller's
 * action runs. A wrong entry shows labelWrong and keeps the window open.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AuthenticateWindow.xaml
    /// </summary>
    public partial class AuthenticateWindow : ThemedWindow
    {
        /// <summary>
        /// Exactly one of these caller fields is set per instance; CheckPassword tests them in a
        /// fixed order.
        /// </summary>
        Invoices invoices;
        InvoiceDetails invoicedetails;
        DataSet dsSettings;
        string Password;
        RestRequests request;
        InvoiceSettings invoiceSettings;
        MainWindow parentWindow;
        SerialNumberDetails serialNumberDetails;

        public AuthenticateWindow(InvoiceDetails invoicedetails)
        {
            this.invoicedetails = invoicedetails;
            InitializeComponent();
            Set();
        }

        public AuthenticateWindow(SerialNumberDetails serialNumberDetails)
        {
            this.serialNumberDetails = serialNumberDetails;
            InitializeComponent();
            Set();
        }

        public AuthenticateWindow(Invoices invoices)
        {
            this.invoices = invoices;
            InitializeComponent();
            Set();
        }

        public AuthenticateWindow(InvoiceSettings invoiceSettings)
        {
            this.invoiceSettings = invoiceSettings;
            InitializeComponent();
            Set();
        }

        public AuthenticateWindow(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Set is async void and returns at its first await, so the window can show and take a
        /// click before Password is loaded; until then Password is null, and the non-MainWindow
        /// path rejects every entry.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Cleared first, so a failed load leaves Password null instead of keeping an older
                // value.
                Password = null;
                request = new RestRequests();

                using (new WaitCursor())
                {
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings where Name='AdminWMSPassword'");
                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // Uses Value1 of the first row named AdminWMSPassword; if that value is
                        // null or empty, or no such row exists (FirstOrDefault gives null), a
                        // built-in default is used instead.
                        Password = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable()
                            .Where(r => r.Field<string>("Name") == "AdminWMSPassword")
                            .Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "ADMIN_PASSWORD_PLACEHOLDER" :
                            dsSettings.Tables[0].AsEnumerable()
                            .Where(r => r.Field<string>("Name") == "AdminWMSPassword")
                            .Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged through SetError and shown to the user; Password stays
                // null.
                SetError.NewError("GetPassWord", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            CheckPassword();
        }

        private void CheckPassword()
        {
            // A MainWindow caller is checked against the built-in value, not against the loaded
            // Password.
            if (parentWindow!=null)
            {                
                if (tePassword.Text == "ADMIN_PASSWORD_PLACEHOLDER")
                {
                    // The tab is built in advance but replaced by an existing tab with the same
                    // title, so repeated logins never add a second copy.
                    TabModel tab = new TabModel("Δήλωση Συσκευής", DevExpress.Utils.DefaultBoolean.True, new InsertDevice(parentWindow), "0");
                    bool found = false;
                    foreach (TabModel t in parentWindow.Tabs)
                    {
                        if (t.Title == "Δήλωση Συσκευής")
                        {
                            tab = t;
                            found = true;
                            break;
                        }
                    }
                    if (found == true)
                    {
                        // Both the tab control's selection and CurrentTab are set so the two
                        // agree.
                        parentWindow.tbcMain.SelectedItem = tab;
                        parentWindow.CurrentTab = tab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(tab);
                        parentWindow.tbcMain.SelectedItem = tab;
                        parentWindow.CurrentTab = tab;
                    }
                    Close();
                }
                else
                {
                    labelWrong.Visibility = Visibility.Visible;
                }
            }


            else
            {
                // A null or empty Password never matches, so nothing runs until the setting has
                // loaded.
                if (!string.IsNullOrEmpty(Password) && tePassword.Text == Password)
                {
                    // The first non-null caller wins, checked in this order: invoicedetails,
                    // invoices, invoiceSettings, serialNumberDetails.
                    if (invoicedetails != null)
                        invoicedetails.CancelWMSInvoice();
                    else if (invoices != null)
                        invoices.CancelWMNInvoice();                    
                    else if (invoiceSettings != null)
                        invoiceSettings.SaveAllowWmsInvoiceEdit();
                    else if (serialNumberDetails != null)
                        serialNumberDetails.AllowEdit();
                    this.Close();
                }
                else
                {
                    labelWrong.Visibility = Visibility.Visible;
                }
            }




        }
    }
}
