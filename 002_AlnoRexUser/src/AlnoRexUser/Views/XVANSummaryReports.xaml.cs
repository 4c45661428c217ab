/*
 * Lists summary reports from an optional start date for the selected saved view. Double-clicking a
 * report opens it, and New opens an empty one, both in XVANSummaryReportDetails through
 * ScreenTools.OpenTab. Set fills cbViews for the "XVANSummaryReports" module when the control is
 * built. Search clears the grid, loads the reports and shows them with ScreenTools.ShowResult.
 * Every failure is logged through SetError and shown in a message box.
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
    /// The XVAN summary reports browser (GetSummaryReports from a date); a double click or New opens XVANSummaryReportDetails.
    /// </summary>
    public partial class XVANSummaryReports : UserControl
    {
        RestRequests request;
        public MainWindow parentWindow;
        private string Code, Type;

        public XVANSummaryReports(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            InitializeComponent();
            // Set is started after InitializeComponent because it fills cbViews; as async void it
            // finishes after the constructor returns.
            Set();
        }

        public async void Set()
        {
            try
            {
                // Admins see every active view of the module, and other users only those assigned
                // to them.
                await ScreenTools.LoadViews(request, cbViews, parentWindow, "XVANSummaryReports");
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeXVANSummaryReports", ex?.ToString() ?? "", ex.Message);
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
                    // An empty date box sends "" as the start date. Otherwise the chosen day is
                    // sent at midnight, for example "yyyy-MM-dd 00:00:00.000", so the whole day is
                    // included. ViewID gives "" with no view chosen.
                    ds = await request.GetSummaryReports((string.IsNullOrEmpty(teDateFrom.Text) ? "" : teDateFrom.DateTime.ToString("yyyy-MM-dd 00:00:00.000")), ScreenTools.ViewID(cbViews), parentWindow.currentUser.Username);
                    if (ds != null) ScreenTools.ShowResult(gcItems, grvRows, ds);
                }
                // The error shows only for a null result; no matching reports still gives an empty
                // grid.
                if (ds == null)
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchXVANSummaryReports", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SearchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return is not marked handled, so the text box still gets the key.
            if (e.Key == Key.Return) Search();
        }

        private void ExportClick(object sender, RoutedEventArgs e)
        {
            grvRows.ShowPrintPreviewDialog(parentWindow);
        }

        private void GrvRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                if (row == null) return;
                string ID = row.Row["ID"].ToString();
                // Each report gets its own tab titled with its ID, so double-clicking an open
                // report selects its tab.
                ScreenTools.OpenTab(parentWindow, "Δελτίο:" + ID, () => new XVANSummaryReportDetails("XSR", ID, row, parentWindow, "1"), "1");
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void NewClick(object sender, RoutedEventArgs e)
        {
            // The empty ID makes the details screen create a Guid. The fixed title means repeated
            // clicks select the open new-report tab until it is closed.
            ScreenTools.OpenTab(parentWindow, "Νέο Συγκεντρωτικό Δελτίο", () => new XVANSummaryReportDetails("XSR", "", null, parentWindow, "0"));
        }
    }
}
