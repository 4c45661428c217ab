/*
 * Loads the admin WMS password from the MBDevGenSettings row named AdminWMSPassword. If that value
 * is missing or empty, it falls back to a fixed default. Set runs from the constructor and is
 * async, so the password may not be loaded yet when Save is clicked, which calls CheckPassword.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data;
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for AuthenticateWindow.xaml
    /// </summary>
    public partial class AuthenticateWindow : ThemedWindow
    {
        private DataSet dsSettings;
        /// <summary>
        /// Set to the default first, and replaced only when the settings row has a non-empty
        /// Value1.
        /// </summary>
        private string Password;
        private RestRequests request;
        MainWindow parentWindow;

        public AuthenticateWindow(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                Password = "<ADMIN_PASSWORD>";
                request = new RestRequests();



                using (new WaitCursor())
                {

                    // The wait cursor covers only the settings request, and Password already holds
                    // the default while the request runs.
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings where Name='AdminWMSPassword'");

                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // Reads Value1 from the first row named AdminWMSPassword. A null or empty
                        // value, or no such row, keeps the default.
                        Password = string.IsNullOrEmpty((from r in dsSettings.Tables[0].AsEnumerable()
                                   where r.Field<string>("Name") == "AdminWMSPassword"
                                   select r.Field<string>("Value1")).FirstOrDefault()) ? "<ADMIN_PASSWORD>" : (from r in dsSettings.Tables[0].AsEnumerable()
                                                                                                                     where r.Field<string>("Name") == "AdminWMSPassword"
                                                                                                                     select r.Field<string>("Value1")).FirstOrDefault();
                    }
                }



            }
            catch (Exception ex)
            {
                // If the request fails, the error is logged and shown, and Password keeps the
                // default set at the start of Set.
                SetError.NewError("GetPassWord", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            CheckPassword();
        }

        private void CheckPassword()
        {
        }
    }
}
