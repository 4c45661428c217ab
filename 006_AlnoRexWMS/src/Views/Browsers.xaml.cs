/*
 * Lists the WMS browser definitions in a grid and opens a tab to edit one of them or to create a
 * new one. Set fetches the rows through RestRequests.FillMobileCombobox and binds the first table
 * to gcItems. It runs from the constructor and again on each refresh. A double-click opens a
 * BrowserDetails tab for the selected row's ID, or reselects an open tab with the same title. New
 * always adds a blank BrowserDetails tab. parentWindow supplies the tab collection, the tab
 * control and the owner window for the print preview.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    public partial class Browsers : UserControl
    {
        RestRequests request;

        DataSet dsBrowser;
        DataSet dsBrowserTypes;

        MainWindow parentWindow;
        public virtual System.Data.DataRowView Row { get; set; }
        public Browsers(MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            InitializeComponent();
            // Makes XAML bindings resolve against this control's own properties, such as Row.
            this.DataContext = this;
            Set();


        }

        /// <summary>
        /// Because this is async void, the constructor and refresh cannot await it, and the grid
        /// fills after they return. Its exceptions must therefore be caught here.
        /// </summary>
        public async void Set()
        {
            try
            {
                // WaitCursor is disposed only after the awaited request and the grid binding
                // finish, so the busy cursor covers the whole load.
                using (new Models.WaitCursor())
                {
                    request = new RestRequests();
                    dsBrowser = new DataSet();

                    // The second argument is a FROM clause with its join and filter. BrmID is a
                    // display string, not a key: code "A" with notes "B" becomes "A - B".
                    dsBrowser = await request.FillMobileCombobox("brw.ID,brw.Code,brw.Notes,brm.Code+ ' - ' +brm.Notes as BrmID,brw.Query,brw.Active", "BRW inner join brm on brm.id=brw.brmid where brm.Program='WMS'");
                    gcItems.ItemsSource = dsBrowser.Tables[0];
                }

                if (dsBrowser == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);

                }

            }
            catch (Exception ex)
            {
                // The error is logged before the message box is shown, so it is recorded even if
                // the user leaves the box open.
                SetError.NewError("InitializeBrowser", ex?.ToString() ?? "", ex.Message);

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);


            }

        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The preview window is owned by the main window.
                grvRows.ShowPrintPreviewDialog((Window)parentWindow);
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

                // The row comes from the grid's current selection, not from the event arguments.
                DataRowView drv = gcItems.SelectedItem as DataRowView;

                // The new tab and its BrowserDetails are built before the search and are dropped
                // if a matching tab already exists.
                TabModel Tab = new TabModel($"Προβολή:" + drv["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, new BrowserDetails(drv["ID"].ToString(), parentWindow), "0");
                Boolean isExist = false;

                foreach (TabModel tab in parentWindow.Tabs)
                {

                    // The title is the only identity check: ID 12 gives "Προβολή:12", so a second
                    // double-click on row 12 reuses that tab.
                    if (tab.Title == "Προβολή:" + drv["ID"].ToString())
                    {
                        Tab = tab;
                        isExist = true;
                        break;
                    }

                }

                if (isExist)
                {

                    parentWindow.tbcMain.SelectedItem = Tab;
                    // CurrentTab is updated together with the selected tab item.
                    parentWindow.CurrentTab = Tab;
                }
                else
                {
                    parentWindow.Tabs.Add(Tab);

                    parentWindow.tbcMain.SelectedItem = Tab;
                    parentWindow.CurrentTab = Tab;
                }

            }
            catch (Exception se)
            {
                // Failures here only go to the console; the user sees no message.
                Console.WriteLine(se);
            }
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {

            try
            {

                // An empty ID gives BrowserDetails a blank record. No title search runs, so each
                // click adds another tab.
                TabModel Tab = new TabModel($"Νέα Προβολή", DevExpress.Utils.DefaultBoolean.True, new BrowserDetails("", parentWindow), "0");
                Boolean isExist = false;


                if (isExist)
                {

                    parentWindow.tbcMain.SelectedItem = Tab;
                    parentWindow.CurrentTab = Tab;
                }
                else
                {
                    parentWindow.Tabs.Add(Tab);

                    parentWindow.tbcMain.SelectedItem = Tab;
                    parentWindow.CurrentTab = Tab;
                }

            }
            catch (Exception se)
            {
                Console.WriteLine(se);
            }
        }
    }
}
