/*
 * Lists invoice document types in a grid and opens one in a main-window tab for detail editing.
 * Set loads the rows through RestRequests and is run again by the refresh button. The edit button
 * and a row double-click both read the selected row's ID and call OpenInvoiceType. That method
 * reuses a tab whose title matches, or adds a new one to the parent window's Tabs collection, and
 * makes it current.
 */
using DevExpress.Xpf.Core;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for InvoiceTypesBrowser.xaml
    /// </summary>
    public partial class InvoiceTypesBrowser : UserControl
    {
        RestRequests request;
        DataSet dsDot;
        /// <summary>
        /// Kept for OpenInvoiceType, which reads and changes the parent window's Tabs, tbcMain and
        /// CurrentTab.
        /// </summary>
        MainWindow parentWindow;
        public InvoiceTypesBrowser(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            this.DataContext = this;
            // Set is async void and is not awaited, so the control appears while rows are still
            // loading; load errors are handled by Set's own catch.
            Set();
        }

        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsDot = new DataSet();
                using (new WaitCursor())
                {

                    // The CASE turns the numeric type 0 to 4 into a Greek label, and any other
                    // value comes back as null. The aliases become the grid's column captions, and
                    // the second argument carries the table name followed by its ordering.
                    dsDot = await request.FillMobileCombobox("ID,CODE as Κωδικός,Notes as Περιγραφή,case when type=0 then 'Πωλήσεων' when type=2 then 'Αποθήκης'  when type=4 then 'Αγορών' when type=3 then 'Φορητής Τιμολόγησης' when type=1 then 'Εισπράξεων' end as Τύπος,Active as Ενεργός"
                        , "Dot order by code ");
                    if (dsDot != null)
                    {
                        gcDots.ItemsSource = dsDot.Tables[0];
                        for (int i = 0; i < gcDots.Columns.Count; i++)
                        {
                            // Hides every column whose upper-cased caption contains "ID", which
                            // among these aliases is only the key column; the value stays in each
                            // row for OpenInvoiceType to read.
                            if (gcDots.Columns[i].HeaderCaption.ToString().ToUpper().Contains("ID")) gcDots.Columns[i].Visible = false;
                        }
                    }
                    // Runs even when no data came back, fitting whatever columns the grid has.
                    grvRows.BestFitColumns();
                }
            }
            catch (Exception ex) { SetError.NewError("InitializeInvoiceTypesBrowser", ex?.ToString() ?? "", ex.Message); DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Get ID from datagrid
                DataRowView rowView = gcDots.SelectedItem as DataRowView;
                // With no selected row, rowView is null, and the resulting exception ends in the
                // message box below.
                string ID = rowView.Row["ID"].ToString();
                if (!string.IsNullOrEmpty(ID)) OpenInvoiceType();
            }
            catch (Exception ex) { DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
        private void GrvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView rowView = gcDots.SelectedItem as DataRowView;
                string ID = rowView.Row["ID"].ToString();
                // Same check as the edit button, so a double-click and the button open the same
                // tab.
                if (!string.IsNullOrEmpty(ID)) OpenInvoiceType();
            }
            catch (Exception ex) { DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
        void OpenInvoiceType()
        {
            try
            {
                DataRowView rowView = gcDots.SelectedItem as DataRowView;
                string ID = rowView.Row["ID"].ToString();

                // The title doubles as the tab's identity: code ΤΙΜ with ID 5 gives "Τύπος
                // παραστατικού: ΤΙΜ(5)", and the loop below compares existing titles against this
                // exact string. A details view is constructed here even when an existing tab is
                // reused.
                TabModel newActiveTab = new TabModel("Τύπος παραστατικού: " + rowView.Row["Κωδικός"].ToString() + "(" + ID + ")", DevExpress.Utils.DefaultBoolean.False, new InvoiceTypeDetails(parentWindow, ID), "1");
                // Assume tab is not in the tabpanel
                Boolean TabExistFlag = false;
                foreach (TabModel existingTabItem in parentWindow.Tabs)
                {
                    // Check if tab is already in the tabpanel
                    if (existingTabItem.Title == "Τύπος παραστατικού: " + rowView.Row["Κωδικός"].ToString() + "(" + ID + ")")
                    {
                        // If tab exist put on it object reference the current tab and break;
                        newActiveTab = existingTabItem;
                        TabExistFlag = true;
                        break;
                    }
                }
                if (TabExistFlag)
                {
                    // If tab is in the tabpanel select it

                    parentWindow.tbcMain.SelectedItem = newActiveTab;
                    // Both branches set the tab control's selection and CurrentTab together, so
                    // they point at the same tab.
                    parentWindow.CurrentTab = newActiveTab;
                }
                else
                {
                    // If not add it and then select it
                    parentWindow.Tabs.Add(newActiveTab);
                    parentWindow.tbcMain.SelectedItem = newActiveTab;
                    parentWindow.CurrentTab = newActiveTab;
                }
            }
            catch (Exception ex) { SetError.NewError("WDotDetailsBrowser", ex?.ToString() ?? "", ex.Message); DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
    }
}
