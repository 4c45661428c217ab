/*
 * Lets the user pick users to add to one department, posts the choice and refreshes the calling
 * DepartmentDetails window. The constructor stores the department id and parent, then Set fills
 * the grid with active MBUser rows not already actively linked to that department. BtnSave_Click
 * joins the selected row IDs into a comma list, posts it, and on any reply but "0" refreshes the
 * parent and closes.
 */
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Functions;
using AlnoRexWorkflows.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for AddUserToDepartment.xaml
    /// </summary>
    public partial class AddUserToDepartment : ThemedWindow
    {
        string DepartmentID;
        DepartmentDetails parentWindow;
        RestRequests request;

        public AddUserToDepartment(string DepartmentID, DepartmentDetails parentWindow)
        {
            this.DepartmentID = DepartmentID;
            this.parentWindow = parentWindow;

            request = new RestRequests();

            InitializeComponent();

            // Set is async void, so the grid fills after the constructor returns, and load errors
            // appear as a dialog from Set itself.
            Set();
        }

        public async void Set()
        {
            try
            {
                int departmentId;
                // If DepartmentID is not an integer, TryParse leaves departmentId at 0, so the
                // filter checks links to department 0.
                int.TryParse(DepartmentID, out departmentId);
                System.Data.DataSet ds = await request.FillMobileCombobox("MBUser.ID,MBuser.FirstName + ' ' + MBUser.LastName as 'Χρήστης'", "MBUser where id not in(select MBUserID from WFLinkUsersDeparments a where a.WFDepartmentID=" + departmentId + " and active=1) and active=1");
                gcUsers.ItemsSource = ds.Tables[0];

                for (int i = 0; i < gcUsers.Columns.Count; i++)
                {
                    gcUsers.Columns[i].HorizontalHeaderContentAlignment = HorizontalAlignment.Center;

                    // Hides the ID column, whose caption contains "ID"; its values stay in each
                    // row and are read back on save.
                    if (gcUsers.Columns[i].HeaderCaption.ToString().Contains("ID"))
                        gcUsers.Columns[i].Visible = false;
                }

                grvRows.BestFitColumns();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcUsers.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Παρακάλω επιλέξτε έστω έναν χρήστη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    string str = "";
                    foreach (System.Data.DataRowView row in gcUsers.SelectedItems)
                    {
                        // For example, users with IDs 12 and 40 build "12,40," and the trailing
                        // comma is removed below, giving "12,40".
                        str += row["ID"].ToString() + ",";
                    }
                    if (!string.IsNullOrEmpty(str))
                        str = str.Remove(str.Length - 1);

                    string response = await request.PostAddUserToDepartment(DepartmentID, str);

                    // A reply of "0" means no user was saved; any other reply is taken as success.
                    if (response == "0")
                    {
                        DXMessageBox.Show("Οι χρήστες δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show("Οι χρήστες αποθηκεύτηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Refreshing the parent first lets DepartmentDetails list the new users
                        // once this window closes.
                        parentWindow.Set();
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
