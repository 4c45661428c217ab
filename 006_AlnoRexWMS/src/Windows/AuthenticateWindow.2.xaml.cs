/*
 * Asks for a password before one of several protected actions runs. Each constructor stores a
 * single caller (an invoice detail view, the invoices list, the invoice settings or the main
 * window) and then starts Set, which loads the AdminWMSPassword setting into Password.
 * CheckPassword picks the action from whichever caller is stored. For the main window it opens or
 * focuses the device tab; otherwise it cancels the invoice or saves the edit setting. A wrong
 * password shows labelWrong and leaves the window open.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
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
        /// Only one of the four caller fields is set, depending on the constructor used, and
        /// CheckPassword tests them in a fixed order.
        /// </summary>
        Views.Invoices invoices;
        InvoiceDetails invoicedetails;
        DataSet dsSettings;
        string Password;
        RestRequests request = null;
        InvoiceSettings invoiceSettings;
        MainWindow parentWindow;

        public AuthenticateWindow(InvoiceDetails invoicedetails)
        {
            this.invoicedetails = invoicedetails;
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
        /// Set is async void and the constructors do not await it. The window can therefore be used
        /// before the setting arrives, and until then Password is null, so an early click in the
        /// invoice branches compares against null.
        /// </summary>
        public async void Set()
        {
            try
            {
                Password = null;
                request = new RestRequests();
                using (new WaitCursor())
                {
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings where Name='AdminWMSPassword'");
                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // If the table has no AdminWMSPassword row, or its Value1 is empty,
                        // Password becomes the fixed literal. If the request returns no tables,
                        // Password stays null.
                        Password = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AdminWMSPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "<ADMIN_PASSWORD>" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AdminWMSPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                // Load errors are logged under GetPassWord and shown, and Password then stays
                // null.
                SetError.NewError("GetPassWord", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            CheckPassword();
        }
        private void CheckPassword()
        {
            // The main-window branch compares against the fixed literal and does not use Password.
            if (parentWindow != null)
            {
                if (tePassword.Text == "<ADMIN_PASSWORD>")
                {
                    object i = parentWindow;
                    string l = "0";
                    Type t = typeof(InsertDevice);
                    // An InsertDevice control is created with the main window as its constructor
                    // argument before the existence check, so one is built even when an existing
                    // tab is reused.
                    TabModel newItem = new TabModel("Δήλωση Συσκευής", DevExpress.Utils.DefaultBoolean.True, (System.Windows.Controls.UserControl)Activator.CreateInstance(t, i), l);
                    bool exists = false;
                    // Tabs are matched by title, and the first match replaces newItem, so the
                    // existing tab is selected instead of a duplicate being added.
                    foreach (var item in parentWindow.Tabs)
                    {

                        if (item.Title == "Δήλωση Συσκευής")
                        {
                            newItem = item;
                            exists = true;
                            break;
                        }
                    }
                    if (exists)
                    {
                        parentWindow.tbcMain.SelectedItem = newItem;
                        parentWindow.CurrentTab = newItem;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(newItem);
                        parentWindow.tbcMain.SelectedItem = newItem;
                        parentWindow.CurrentTab = newItem;
                    }
                    this.Close();
                }
                else
                {
                    labelWrong.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (tePassword.Text == Password)
                {
                    // Only the first non-null caller is acted on, checked in the order detail
                    // view, invoices list, settings. The window closes even if none of them is
                    // set.
                    if (invoicedetails != null)
                        invoicedetails.CancelWMSInvoice();
                    else if (invoices != null)
                        invoices.CancelWMNInvoice();
                    else if (invoiceSettings!=null)
                        invoiceSettings.SaveAllowWmsInvoiceEdit();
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
