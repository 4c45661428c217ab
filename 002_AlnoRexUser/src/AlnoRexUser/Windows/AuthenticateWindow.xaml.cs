/*
 * Gates the main window's tab titled Δήλωση Συσκευής behind a password typed into this dialog. On
 * a match, CheckPassword either brings forward an existing tab with that title or adds a new one
 * holding an InsertDevice view. It then makes that tab the parent's selected and current tab and
 * closes. Otherwise it shows the wrong-password label and stays open.
 */
using System.Net.NetworkInformation;
using System.Windows;
using System.Net.Http;
using DevExpress.Xpf.Core;
using Newtonsoft.Json;
using RestSharp;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using AlnoRexUser.Views;
using DevExpress.XtraReports;
using System.Data.SqlClient;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Editors;

namespace AlnoRexUser.Windows
{
    /// <summary>
    /// Interaction logic for AuthenticateWindow.xaml
    /// </summary>
    public partial class AuthenticateWindow : ThemedWindow
    {
        MainWindow parentWindow;
        public AuthenticateWindow(MainWindow parentWindow)
        {           
            this.parentWindow = parentWindow;
            InitializeComponent();
        }             
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            CheckPassword();           
        }
        private void CheckPassword()
        {
            if (tePassword.Text == "ADMIN_PASSWORD_PLACEHOLDER")
            {
                TabModel tab = new TabModel("Δήλωση Συσκευής", DevExpress.Utils.DefaultBoolean.True, new InsertDevice(parentWindow), "0");
                
                // Tabs are matched by title alone, so the tab built above is dropped when one with
                // that title already exists, keeping a single copy open.
                bool IsExist = false;
                foreach (TabModel item in parentWindow.Tabs)
                {
                    if (item.Title == "Δήλωση Συσκευής")
                    {
                        tab = item;
                        IsExist = true;
                        break;
                    }
                }
                if (IsExist)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
                else
                {
                    // Both branches update the tab control's selection and the parent's
                    // CurrentTab.
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
                this.Close();
            }
            else
            {
                labelWrong.Visibility = Visibility.Visible;
            }
        }
    }
}
