/*
 * Loads the views into cbViews when the control is built. On the search button or Enter in a field
 * it asks SearchAppointments for the rows matching code, name, date range and chosen view, and
 * shows them in gcItems.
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
    /// The customer visits browser (SearchAppointments) over customer code or name and a date range.
    /// </summary>
    public partial class AppointmentsBrowser : UserControl
    {
        RestRequests request;
        public MainWindow parentWindow;
        private string Code;

        public AppointmentsBrowser(string Code, MainWindow parentWindow)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            // Set is async void, so the constructor returns at its first await and the views fill
            // in afterwards.
            Set();
        }

        public async void Set()
        {
            try
            {
                await ScreenTools.LoadViews(request, cbViews, parentWindow, "Appointments");
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeAppointmentsBrowser", ex?.ToString() ?? "", ex.Message);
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
                    // Clearing the grid first keeps rows of an earlier search from showing while
                    // this one runs or after it fails.
                    gcItems.ItemsSource = null;
                    // The from date is sent as the start of its day and the to date as its last
                    // second, so both days are included. An empty box sends an empty string,
                    // leaving that end open.
                    ds = await request.SearchAppointments(teCode.Text, teName.Text, (string.IsNullOrEmpty(teDateFrom.Text) ? "" : teDateFrom.DateTime.ToString("yyyy-MM-dd 00:00:00.000")), (string.IsNullOrEmpty(teDateTo.Text) ? "" : teDateTo.DateTime.ToString("yyyy-MM-dd 23:59:59.000")), "", ScreenTools.ViewID(cbViews), parentWindow.currentUser.Username);
                    if (ds != null) ScreenTools.ShowResult(gcItems, grvRows, ds);
                }
                // Tested after the using block so the wait cursor is gone before the message box
                // opens; null is the request's failure value.
                if (ds == null)
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchAppointmentsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SearchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) Search();
        }

        private void ExportClick(object sender, RoutedEventArgs e)
        {
            grvRows.ShowPrintPreviewDialog(parentWindow);
        }
    }
}
