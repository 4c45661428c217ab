/*
 * Lists item (warehouse) documents in a grid that stays empty until Search runs with filter
 * values. The constructor fills cbViews with the saved views of the "ItemInvoices" module. Search
 * loads the documents, clears the grid and shows the result through ScreenTools.ShowResult. New
 * and a row double click open ItemInvoiceDetails in a main-window tab through ScreenTools.OpenTab,
 * which reuses any tab with the same title. Every failure is logged through SetError and shown in
 * a message box.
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
    /// The item (warehouse) documents browser (GetItemInvoices). The filter window (InvoicesFilter) runs Search; a double click opens the
    /// document in ItemInvoiceDetails.
    /// </summary>
    public partial class ItemInvoices : UserControl
    {
        /// <summary>
        /// One RestRequests instance serves every server call this screen makes.
        /// </summary>
        RestRequests request;
        public MainWindow parentWindow;
        private string Code, Type;

        /// <summary>
        /// The fields are stored before InitializeComponent, and Set runs after it because Set
        /// writes to cbViews, which exists only once the XAML is loaded.
        /// </summary>
        public ItemInvoices(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Set is async void, so the constructor returns before the views arrive, and a failure is
        /// seen only through the catch below.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Administrators ("organ", "admin") get every active view of the module, and other
                // users get only the views assigned to them. No last view is passed, so none is
                // preselected.
                await ScreenTools.LoadViews(request, cbViews, parentWindow, "ItemInvoices");
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeItemInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Every filter is a string and goes to GetItemInvoices unchanged and in the same order.
        /// </summary>
        public async void Search(string DotIDs, string CusName, string CusCode, string SupName, string SupCode, string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME)
        {
            try
            {
                DataSet dsInvoices;
                using (new WaitCursor())
                {
                    // The grid is cleared first, so a null or failed result leaves it empty
                    // instead of showing the previous search.
                    gcItems.ItemsSource = null;
                    dsInvoices = await request.GetItemInvoices(DotIDs, CusName, CusCode, SupName, SupCode, DateFrom, DateTo, WarIDs, War2IDs, BRWID, USERNAME);
                    if (dsInvoices != null)
                    {
                        // ShowResult hides every column whose caption contains "ID", formats
                        // DateTime columns and restores a saved layout when the result has a
                        // second table.
                        ScreenTools.ShowResult(gcItems, grvRows, dsInvoices);
                    }
                }
                // The error box is shown outside the wait-cursor scope, only when the server
                // returned no data set.
                if (dsInvoices == null)
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchItemInvoices", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void FilterClick(object sender, RoutedEventArgs e)
        {
            // The filter dialog gets this control and blocks until it closes.
            new InvoicesFilter(this).ShowDialog();
        }

        private void NewClick(object sender, RoutedEventArgs e)
        {
            // The empty ID, null row and "0" mark a new document. Because the title is fixed, a
            // second click selects the open new-document tab instead of adding another.
            ScreenTools.OpenTab(parentWindow, "Νέο Παραστατικό Ειδών", () => new ItemInvoiceDetails("DOD_FROM_DOC", "", null, parentWindow, "0"));
        }

        private void ExportClick(object sender, RoutedEventArgs e)
        {
            grvRows.ShowPrintPreviewDialog(parentWindow);
        }

        private void GrvRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // The selected item is read instead of the event's row, so a double click with
                // nothing selected just returns.
                DataRowView row = gcItems.SelectedItem as DataRowView;
                if (row == null) return;
                string ID = row.Row["ID"].ToString();
                // The ID in the title makes reopening a document select its tab. The factory
                // lambda runs only when no tab matches, so no second details screen is built.
                ScreenTools.OpenTab(parentWindow, "Παραστατικό:" + ID, () => new ItemInvoiceDetails("DOD_FROM_DOC", ID, row, parentWindow, "1"));
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
