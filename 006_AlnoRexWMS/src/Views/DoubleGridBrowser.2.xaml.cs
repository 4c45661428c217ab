/*
 * Shows a master grid of documents with a detail grid for the selected row, chosen by the Code
 * passed in. For ORGVW_TEMPDOC, Set reads a back-office view whose name depends on the configured
 * back-office type. For any other code it calls GetBrowser. Selecting a master row loads its
 * detail rows through GetDetailsBrowser. The cancel and retry handlers send an UpdateQuery for the
 * selected document, then clear the details and reload the master. For WDocUnsent, double-clicking
 * a row opens the document in an InvoiceDetails tab. All handlers share request, Code and the two
 * grids.
 */
using System;
using System.Windows;
using System.Data;
using AlnoRexWMS.Models;
using AlnoRexWMS.Functions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Settings;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for DoubleGridBrowser.xaml
    /// </summary>
    public partial class DoubleGridBrowser
    {
        RestRequests request;
        DataSet dsBrowser;
        /// <summary>
        /// Last detail result; it is reassigned only for the WDocUnsent and ORGVW_TEMPDOC codes.
        /// </summary>
        DataSet dsDetailsBrowser;
        MainWindow parentWindow;
        /// <summary>
        /// Chooses the data source, the column hidden before binding, and which detail query and
        /// double-click action apply.
        /// </summary>
        string Code;

        public virtual DataRowView Row { get; set; }

        public DoubleGridBrowser(string Code, MainWindow parentWindow)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Async void: callers such as the constructor, refresh, cancel and retry return at once,
        /// so all errors are caught inside.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                   if (Code == "ORGVW_TEMPDOC")
                    {
                        
                        // This index refers to the grid's column collection as it is before the
                        // new source is bound. ORGVW_TEMPDOC hides index 0; other codes hide index
                        // 1.
                        gcItems.Columns[0].Visible = false;
                        // Read from the first row of the BackOfficeType table in the XML
                        // connection settings. A missing table or row, or non-numeric text, throws
                        // and ends in the catch below.
                        int BackOFficeType = int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                        // Back-office types 2 and 4 read the Z_ORGVW_TEMPDOC view; every other
                        // value reads ORGVW_TEMPDOC.
                        if (BackOFficeType == 2 || BackOFficeType == 4)
                        {
                            dsBrowser = await request.FillBackOfficeCombobox("*", "Z_ORGVW_TEMPDOC");
                        }
                        else
                        {
                            dsBrowser = await request.FillBackOfficeCombobox("*", "ORGVW_TEMPDOC");
                        }
                    }
                    else { 
                       
                            gcItems.Columns[1].Visible = false;
                       
                        dsBrowser = await request.GetBrowser(Code);
                    }
                    
                    if (dsBrowser != null)
                    {
                        gcItems.ItemsSource = dsBrowser.Tables[0];
                        // The test is case-sensitive and matches anywhere in the caption. "ID" and
                        // "BOID" are hidden, and so is a caption such as "VALID", but "Id" is not.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                        }
                        // Runs after hiding, so the column widths are fitted to the visible
                        // columns only.
                        grvRows.BestFitColumns();
                    }
                }
                if (dsBrowser == null)
                {
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDoubleBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Acts only for WDocUnsent; with any other code a double-click does nothing.
        /// </summary>
        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                if (Code == "WDocUnsent")
                {
                    DataRowView row = gcItems.SelectedItem as DataRowView;
                    // The row is read from the grid's current selection, not from the event
                    // arguments.
                    string id = row.Row["ID"].ToString();
                    try
                    {
                        // The tab title "Παραστατικό:" plus the ID is the key used to find an
                        // already open tab. The InvoiceDetails receives this browser as its last
                        // argument, and the tab is of type "1".
                        var obj = new TabModel("Παραστατικό:" + id, DefaultBoolean.True, new InvoiceDetails("WDOD_FROM_WDOC", id, parentWindow, "1", this), "1");
                        bool found = false;
                        foreach (var item in parentWindow.Tabs)
                        {
                            if (item.Title == "Παραστατικό:" + id)
                            {
                                obj = item;
                                found = true;
                                break;
                            }
                        }
                        // Only the tab control selection changes here; CurrentTab is not set in
                        // this handler.
                        if (found)
                        {
                            parentWindow.tbcMain.SelectedItem = obj;
                        }
                        else
                        {
                            parentWindow.Tabs.Add(obj);
                            parentWindow.tbcMain.SelectedItem = obj;
                        }
                    }
                    catch (Exception ex)
                    {
                        SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                        DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                // With no selection, the detail grid is emptied rather than left showing the
                // previous row's details.
                if (row == null)
                {
                    gcItemsDetails.ItemsSource = null;
                    return;
                }
                // The key comes from the first column by position, so the master query must return
                // its ID column first.
                string ID = row.Row.ItemArray[0].ToString();
                // For codes other than these two, dsDetailsBrowser keeps its previous value, and
                // that result is bound again below.
                if (Code == "WDocUnsent")
                    dsDetailsBrowser = await request.GetDetailsBrowser("ErrorWDocUnsent", ID);
                else if (Code == "ORGVW_TEMPDOC")
                    dsDetailsBrowser = await request.GetDetailsBrowser("ErrorBO2WMSUnsent", ID);

                if (dsDetailsBrowser != null)
                {
                    gcItemsDetails.ItemsSource = dsDetailsBrowser.Tables[0];
                    grvRowsDetails.BestFitColumns();
                }
                else
                {
                    gcItemsDetails.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RowChangeError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Cancels the selected document only when the current main-window tab has type "1". A
        /// result of 1 is treated as success, and any other value as failure.
        /// </summary>
        private async void cancelDoc(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                // Uses the master row's ID column, while retry below uses BOID.
                string ID = row.Row["ID"].ToString();
                if (parentWindow.CurrentTab.Type == "1")
                {
                    int result = await request.UpdateQuery("UpdateUnsentWDoc", ID);
                    if (result == 1)
                    {
                        DXMessageBox.Show("Το παραστατικό ακυρώθηκε επιτυχώς!", "Επιτυχία", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information, MessageBoxResult.None);
                        gcItemsDetails.ItemsSource = null;
                        // Clearing the details before the reload keeps them from showing rows of a
                        // document that may no longer be listed.
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show("Το παραστατικό δεν ακυρώθηκε!", "Αποτυχία", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);

                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CancelWDoc", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        private async void retryWDoc(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                // Retry sends the BOID column value, not ID.
                string ID = row.Row["BOID"].ToString();

                int result = await request.UpdateQuery("RetryWDoc", ID);
                // Only a result of exactly 1 counts as success and triggers the reload.
                if (result == 1)
                {
                    DXMessageBox.Show("Το παραστατικό μπήκε ξανά στην ουρά για συγχρονισμό!", "Επιτυχία", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information, MessageBoxResult.None);
                    gcItemsDetails.ItemsSource = null;
                    Set();
                }
                else
                {
                    DXMessageBox.Show("Το παραστατικό δεν μπήκε ξανά στην ουρά για συγχρονισμό!", "Αποτυχία", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CancelWDoc", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Set rebinds only the master grid, so the details are cleared here to keep them from
            // going stale.
            gcItemsDetails.ItemsSource = null;
            Set();
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Previews the master grid, with the main window as the dialog owner.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        private void Export_ItemClick2(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Previews the detail grid, with the main window as the dialog owner.
                grvRowsDetails.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

    }
}
