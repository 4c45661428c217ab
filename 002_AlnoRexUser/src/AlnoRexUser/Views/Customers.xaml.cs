/*
 * Browses customers: Search sends the code, name and AFM boxes with the chosen view to the server
 * and shows the result in gcItems. It runs from the button or from Enter in a text box. Whenever
 * the grid selection changes, the addresses of the selected customer are loaded into gcSites.
 */
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// The customers browser (SearchCustomers); the addresses of the selected customer (GetCustomerSites) show below.
    /// </summary>
    public partial class Customers : UserControl
    {
        RestRequests request;
        public MainWindow parentWindow;
        private string Code;

        public Customers(string Code, MainWindow parentWindow)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                // LoadViews fills cbViews with the views for "Customers"; Search passes the chosen
                // one as a view ID.
                await ScreenTools.LoadViews(request, cbViews, parentWindow, "Customers");
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeCustomers", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public async void Search()
        {
            try
            {
                DataSet ds;
                using (new WaitCursor())
                {
                    gcItems.ItemsSource = null;
                    // The text boxes are sent as typed, empty ones included, together with the
                    // view and the current user's name.
                    ds = await request.SearchCustomers(teCode.Text, teName.Text, teAFM.Text, ScreenTools.ViewID(cbViews), parentWindow.currentUser.Username);
                    if (ds != null) ScreenTools.ShowResult(gcItems, grvRows, ds);
                }
                if (ds == null)
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchCustomers", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SearchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in any text box wired to this handler runs the same search as the button.
            if (e.Key == Key.Return) Search();
        }

        private void ExportClick(object sender, RoutedEventArgs e)
        {
            grvRows.ShowPrintPreviewDialog(parentWindow);
        }

        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                // The sites grid is cleared first, so a previous customer's addresses never stay
                // under a new selection or an empty one.
                gcSites.ItemsSource = null;
                if (row == null) return;
                // Sites are looked up by the selected row's ID column.
                DataSet ds = await request.GetCustomerSites(row.Row["ID"].ToString());
                if (ds != null) ScreenTools.ShowResult(gcSites, grvSites, ds);
            }
            catch (Exception ex)
            {
                // Errors here are only logged, with no message box, so moving through the rows is
                // not interrupted.
                SetError.NewError("CustomerSites", ex?.ToString() ?? "", ex.Message);
            }
        }
    }
}
