/*
 * Lets the user pick invoice types to link to one department, posts the choice and refreshes the
 * calling DepartmentDetails window. The constructor stores the department id and parent, then Set
 * fills the grid with active WDOT rows not already actively linked to that department.
 * BtnSave_Click joins the selected row IDs into a comma list, posts it, and on any reply but "0"
 * refreshes the parent and closes.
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
    /// Interaction logic for AddInvoiceTypeToDepartment.xaml
    /// </summary>
    public partial class AddInvoiceTypeToDepartment : ThemedWindow
    {
        string DepartmentID;
        DepartmentDetails parentWindow;
        RestRequests request;

        public AddInvoiceTypeToDepartment(string DepartmentID, DepartmentDetails parentWindow)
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
                System.Data.DataSet ds = await request.FillMobileCombobox("WDOT.ID,WDOT.CODE + ' ' + WDOT.NOTES as 'Παραστατικό'", "WDOT where id not in(select WDOTID from WFLinkWDOTDeparments a where a.WFDepartmentID=" + departmentId + " and active=1) and active=1");
                gcInvoiceTypes.ItemsSource = ds.Tables[0];

                for (int i = 0; i < gcInvoiceTypes.Columns.Count; i++)
                {
                    gcInvoiceTypes.Columns[i].HorizontalHeaderContentAlignment = HorizontalAlignment.Center;

                    // Hides the ID column, whose caption contains "ID"; its values stay in each
                    // row and are read back on save.
                    if (gcInvoiceTypes.Columns[i].HeaderCaption.ToString().Contains("ID"))
                        gcInvoiceTypes.Columns[i].Visible = false;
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
                if (gcInvoiceTypes.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Παρακάλω επιλέξτε έστω ένα παραστατικό!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    string str = "";
                    foreach (System.Data.DataRowView row in gcInvoiceTypes.SelectedItems)
                    {
                        // For example, rows with IDs 3 and 7 build "3,7," and the trailing comma
                        // is removed below, giving "3,7".
                        str += row["ID"].ToString() + ",";
                    }
                    if (!string.IsNullOrEmpty(str))
                        str = str.Remove(str.Length - 1);

                    string response = await request.PostAddInvoiceTypeToDepartment(DepartmentID, str);

                    // A reply of "0" means nothing was saved; any other reply is taken as success.
                    if (response == "0")
                    {
                        DXMessageBox.Show("Οι κινήσεις δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show("Οι κινήσεις αποθηκεύτηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Refreshing the parent first lets DepartmentDetails show the new links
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
