/*
 * Lists all departments in gcDepartments with their code, description, warehouse notes and active
 * flag, and opens one in a DepartmentDetails tab of the parent window on double-click. Set reloads
 * the grid at construction, on Refresh and when the CreateDepartment dialog starts closing.
 * OpenDepartment uses the tab title as its key, so a department that is already open is reselected
 * instead of being added twice.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Windows;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWorkflows.Views
{
    /// <summary>
    /// Interaction logic for DepartmentsBrowser.xaml
    /// </summary>
    public partial class DepartmentsBrowser : UserControl
    {
        RestRequests request;
        DataSet dsDepartments;
        MainWindow parentWindow;

        public DepartmentsBrowser(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        public async void Set()
        {
            
            try
            {
                // A new RestRequests is created on every reload.
                request = new RestRequests();
                dsDepartments = new DataSet();
                using (new WaitCursor())
                {
                    // INNER JOIN keeps only departments whose WARID matches a WAR row; any others
                    // are not listed.
                    dsDepartments = await request.FillMobileCombobox("a.ID,a.CODE,a.DESCRIPTION,WAR.NOTES AS WAREHOUSE,a.ACTIVE", "WFDEPARTMENT a INNER JOIN WAR ON WAR.ID=WARID ORDER BY a.CODE");
                    gcDepartments.ItemsSource = dsDepartments.Tables[0];
                }
            }
            catch (Exception ex)
            {
                // Errors are recorded through SetError.NewError under a context name, then shown
                // to the user.
                SetError.NewError("InitializeDepartments", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Set();
        }

        private void BtnInsert_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CreateDepartment insertDepartment = new CreateDepartment(this);
            // Set runs as the dialog starts closing, so a newly created department appears without
            // pressing Refresh.
            insertDepartment.Closing += OnDepartmentWindowClosing;
            insertDepartment.ShowDialog();
        }

        public void OnDepartmentWindowClosing(object sender, CancelEventArgs e)
        {
            Set();
        }

        private void grvRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // The grid's selected item, not the row in the event args, decides which
                // department opens; with no selection the indexer throws and the catch reports it.
                DataRowView selectedDepartment = this.gcDepartments.SelectedItem as DataRowView;
                OpenDepartment(selectedDepartment["ID"].ToString());
            }
            catch (Exception ex)
            {
                SetError.NewError("DepartmentsRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        public void OpenDepartment(string ID)
        {
            try
            {
                // The candidate tab, whose DepartmentDetails starts loading in its own
                // constructor, is built before the search; its title, for example "Τμήμα:12" for
                // ID 12, serves as the key.
                TabModel newTab = new TabModel("Τμήμα:" + ID, DevExpress.Utils.DefaultBoolean.True, new DepartmentDetails(ID, parentWindow), "0");
                bool tabExists = false;

                foreach (TabModel tabItem in parentWindow.Tabs)
                {
                    if (tabItem.Title == "Τμήμα:" + ID)
                    {
                        // An open tab with the same title replaces the candidate, so the
                        // department is not opened twice.
                        newTab = tabItem;
                        tabExists = true;
                        break;
                    }
                }

                if (tabExists)
                {
                    parentWindow.tbcMain.SelectedItem = newTab;
                    // Both the tab control's selection and CurrentTab are set, so the two stay in
                    // step.
                    parentWindow.CurrentTab = newTab;
                }
                else
                {
                    parentWindow.Tabs.Add(newTab);
                    parentWindow.tbcMain.SelectedItem = newTab;
                    parentWindow.CurrentTab = newTab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDepartment", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
