/*
 * Lists purchase documents in a grid. Set loads the saved views into cbViews and preselects the
 * one last used, InvoicesFilter calls back Search with the filter values, and
 * ScreenTools.ShowResult fills gcItems. After each successful search the chosen view is written to
 * user settings, so the next time the browser opens it starts on that view. New and double-click
 * open ComInvoicePurchasesDetails in a main window tab, with an empty ID for a new document and
 * the row's ID otherwise.
 */
using AlnoRexUser.Functions;
using AlnoRexUser.Windows;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// The purchase documents browser (GetComInvoices with document type 4, as SupplierDetails asks). The filter window (InvoicesFilter) runs Search; a double click opens the
    /// document in ComInvoicePurchasesDetails.
    /// </summary>
    public partial class ComInvoicesPurchases : UserControl
    {
        RestRequests request;
        public MainWindow parentWindow;
        private string Code, Type;

        public ComInvoicesPurchases(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                // The last view that Search stored in settings is passed in, so the browser opens
                // on it.
                await ScreenTools.LoadViews(request, cbViews, parentWindow, "PurInvoices", Properties.Settings.Default.LastPurInvoicesBrowserView);
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeComInvoicesPurchases", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Called by InvoicesFilter. Every filter value is passed to GetComInvoices unchanged after
        /// the fixed type argument.
        /// </summary>
        public async void Search(string DotIDs, string CusName, string CusCode, string SupName, string SupCode, string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME)
        {
            try
            {
                DataSet dsInvoices;
                using (new WaitCursor())
                {
                    // Clearing the grid first means a failed search leaves it empty instead of
                    // showing old rows.
                    gcItems.ItemsSource = null;
                    dsInvoices = await request.GetComInvoices("4", DotIDs, CusName, CusCode, SupName, SupCode, DateFrom, DateTo, WarIDs, War2IDs, BRWID, USERNAME);
                    if (dsInvoices != null)
                    {
                        ScreenTools.ShowResult(gcItems, grvRows, dsInvoices);
                        // The view is stored only after a search that returned data with a view
                        // chosen. Save persists it, so a later session of the browser opens on the
                        // same view.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastPurInvoicesBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
                // Shown outside the using block, so the wait cursor is already restored.
                if (dsInvoices == null)
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchComInvoicesPurchases", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void FilterClick(object sender, RoutedEventArgs e)
        {
            new InvoicesFilter(this).ShowDialog();
        }

        private void NewClick(object sender, RoutedEventArgs e)
        {
            // An empty ID makes ComInvoicePurchasesDetails create a GUID and start a new document.
            ScreenTools.OpenTab(parentWindow, "Νέο Παραστατικό Αγορών", () => new ComInvoicePurchasesDetails("DOD_FROM_DOC", "", null, parentWindow, "0"));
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
                // The ID column must be in the result set; the same ID is used both in the tab
                // title and to load the document.
                string ID = row.Row["ID"].ToString();
                ScreenTools.OpenTab(parentWindow, "Παραστατικό:" + ID, () => new ComInvoicePurchasesDetails("DOD_FROM_DOC", ID, row, parentWindow, "1"));
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
