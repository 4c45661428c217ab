/*
 * Holds the admin WMS password for a dialog owned by the main window. Set starts from a built-in
 * default, then queries the MBDevGenSettings row named AdminWMSPassword and keeps its Value1 when
 * that is non-empty. The constructor calls Set without awaiting it, so Password can still hold the
 * default while the query runs. The save button hands off to CheckPassword.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Windows;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// Interaction logic for AuthenticateWindow.xaml
    /// </summary>
    public partial class AuthenticateWindow : ThemedWindow
    {
        private DataSet dsSettings;
        private string Password;
        private RestRequests request;
        private MainWindow parentWindow;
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
                // Assigned before the query so Password has a value even when the request fails or
                // returns no table.
                Password = "<ADMIN_PASSWORD>";
                request = new RestRequests();
                using (var waitCursor = new WaitCursor())
                {
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings where Name='AdminWMSPassword'");
                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // The same lookup runs twice, once to test for null or empty and once to
                        // take the value; a missing row or empty Value1 falls back to the default.
                        Password = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AdminWMSPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "<ADMIN_PASSWORD>" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AdminWMSPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                // ex?.ToString() keeps the detail text non-null, and the failure is both sent to
                // the server and shown to the user.
                SetError.NewError("GetPassWord", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            CheckPassword();
        }

        private void CheckPassword()
        {
            if (this.parentWindow != null )
            {
            }
            else
            {
            }
        }
    }
}
