/*
 * Lists every print parameter record in a grid and opens records for editing as tabs in the main
 * window. Set creates the RestRequests instance and reloads the whole table, and the refresh
 * button calls it again. A double-click opens a details tab for the selected record, reusing a tab
 * whose title matches. The new button adds a tab with an empty ID, which the details control
 * treats as a new record.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexUser.Views
{
    public partial class PrintParametersBrowser : UserControl
    {
        private RestRequests request;
        private DataSet dsBrowser;
        private DataSet dsBrowserTypes;
        private MainWindow parentWindow;
        public virtual DataRowView Row { get; set; }

        public PrintParametersBrowser(MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        public async void Set()
        {
            try
            {
                // The grid source is set inside the wait cursor block. A failed load leaves it
                // null through the null-conditional, and the error box appears after the cursor is
                // restored.
                using (new WaitCursor())
                {
                    request = new RestRequests();
                    dsBrowser = new DataSet();
                    dsBrowser = await request.FillMobileCombobox("*", $"PrintParameters");
                    gcItems.ItemsSource = dsBrowser?.Tables[0];
                }
                if (dsBrowser == null)
                {
                    MessageBoxResult dr = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializePrintParameters", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens a print preview of the browser grid, owned by the main window.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void GrvRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // With no selected row, drv is null and the indexer throws. The catch only writes
                // to the console.
                DataRowView drv = gcItems.SelectedItem as DataRowView;
                // The candidate tab is built before the search and is discarded if an open tab
                // already carries the same title.
                TabModel tempTab = new TabModel("Παράμετρος:" + drv["ID"].ToString(), DefaultBoolean.True, new PrintParameterDetails(drv["ID"].ToString(), parentWindow), "0");
                // newTab becomes true when a matching tab already exists; that tab is then
                // selected instead of a new one being added.
                bool newTab = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Παράμετρος:" + drv["ID"].ToString())
                    {
                        tempTab = item;
                        newTab = true;
                        break;
                    }
                }

                if (newTab)
                {
                    parentWindow.tbcMain.SelectedItem = tempTab;
                    parentWindow.CurrentTab = tempTab;
                }
                else
                {
                    parentWindow.Tabs.Add(tempTab);
                    parentWindow.tbcMain.SelectedItem = tempTab;
                    parentWindow.CurrentTab = tempTab;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // No title check is made here, so each click adds another new tab.
                TabModel tempTab = new TabModel("Νέα Παράμετρος", DefaultBoolean.True, new PrintParameterDetails("", parentWindow), "0");
                parentWindow.Tabs.Add(tempTab);
                parentWindow.tbcMain.SelectedItem = tempTab;
                parentWindow.CurrentTab = tempTab;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        
    }
}
