/*
 * Searches suppliers using the teCode, teName and teAFM boxes and the chosen saved view, and shows
 * the result in a grid. A double click opens the supplier in its own tab. The constructor fills
 * cbViews through ScreenTools.LoadViews. Search runs from the button or from Enter in a text box,
 * and each run clears the grid before loading. Every failure is logged through SetError and shown
 * in a message box.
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
    /// The suppliers browser (SearchSuppliers); a double click opens SupplierDetails.
    /// </summary>
    public partial class Suppliers : UserControl
    {
        RestRequests request;
        public MainWindow parentWindow;
        private string Code;

        public Suppliers(string Code, MainWindow parentWindow)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            // Set runs after InitializeComponent because it fills cbViews. Being async void, it
            // completes after the constructor returns.
            Set();
        }

        public async void Set()
        {
            try
            {
                // Admins see every active "Suppliers" view, and other users see only the views
                // assigned to them.
                await ScreenTools.LoadViews(request, cbViews, parentWindow, "Suppliers");
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSuppliers", ex?.ToString() ?? "", ex.Message);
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
                    // ViewID sends "" when no view is chosen. The username goes along so the
                    // server can apply the user's view.
                    ds = await request.SearchSuppliers(teCode.Text, teName.Text, teAFM.Text, ScreenTools.ViewID(cbViews), parentWindow.currentUser.Username);
                    if (ds != null) ScreenTools.ShowResult(gcItems, grvRows, ds);
                }
                // The message is shown only when the request returned null; an empty result still
                // shows an empty grid.
                if (ds == null)
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchSuppliers", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SearchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// The key is not marked handled, so Return still reaches the text box after the search
        /// starts.
        /// </summary>
        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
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
                // The supplier tab is added with type "0", while document tabs keep the default
                // "1". The ID in the title makes a second double click select the existing tab.
                ScreenTools.OpenTab(parentWindow, "Προμηθευτής:" + ID, () => new SupplierDetails(ID, parentWindow), "0");
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
