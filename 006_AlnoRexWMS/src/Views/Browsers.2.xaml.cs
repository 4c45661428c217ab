/*
 * Lists the WMS browser definitions and lets the user open one in a tab of the main window. Set
 * asks RestRequests.FillMobileCombobox for BRW rows joined to BRM where the program is 'WMS', and
 * binds the first table to gcItems. A row double-click opens a BrowserDetails tab for that row's
 * ID, or brings forward a tab already open for it. The New button always adds an empty
 * BrowserDetails tab. Export shows a print preview of grvRows. Every tab action goes through
 * parentWindow, whose Tabs, tbcMain and CurrentTab must be kept in step.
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
    /// Interaction logic for Browsers.xaml
    /// </summary>
    public partial class Browsers
    {
        /// <summary>
        /// Replaced with a new RestRequests on every call to Set.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Holds the last load result; null means the request returned nothing, and Set checks that
        /// after the wait cursor is gone.
        /// </summary>
        DataSet dsBrowser;
        DataSet dsBrowserTypes;
        /// <summary>
        /// Owns the Tabs collection, tab control and CurrentTab that the row and New handlers
        /// change.
        /// </summary>
        MainWindow parentWindow;

        public virtual DataRowView Row { get; set; }

        public Browsers(MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own members, such as Row.
            DataContext = this;
            Set();
        }

        /// <summary>
        /// Being async void, it returns to the constructor or refresh handler before the data
        /// arrives, so every exception has to be caught inside.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    request = new RestRequests();

                    dsBrowser = new DataSet();
                    // The first argument is the select list and the second the from and where
                    // text. BrmID joins the BRM code and notes with " - ", so code B1 with notes
                    // Stock shows as "B1 - Stock".
                    dsBrowser = await request.FillMobileCombobox("brw.ID,brw.Code,brw.Notes,brm.Code+ ' - ' +brm.Notes as BrmID,brw.Query,brw.Active", "BRW inner join brm on brm.id=brw.brmid where brm.Program='WMS'");
                    // On a null result the grid keeps its previous rows.
                    if (dsBrowser != null)
                        gcItems.ItemsSource = dsBrowser.Tables[0];
                }
                // This check runs after the using block, so the wait cursor is restored before the
                // modal box opens.
                if (dsBrowser == null)
                {
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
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
                DataRowView row = gcItems.SelectedItem as DataRowView;
                // The tab title, for example "Προβολή:7" for ID 7, is the key used to find an open
                // tab. A BrowserDetails is built even if an existing tab is reused.
                var obj = new TabModel("Προβολή:" + row["ID"].ToString(), DefaultBoolean.True, new BrowserDetails(row["ID"].ToString(), parentWindow), "0");
                bool found = false;
                foreach (var item in parentWindow.Tabs)
                {
                    if (item.Title == "Προβολή:" + row["ID"].ToString())
                    {
                        obj = item;
                        found = true;
                        break;
                    }
                }
                // Selecting the existing tab and returning avoids opening two tabs for the same
                // ID.
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = obj;
                    parentWindow.CurrentTab = obj;
                    return;
                }
                // Both the tab control selection and CurrentTab are set, so the main window sees
                // the new tab as current.
                parentWindow.Tabs.Add(obj);
                parentWindow.tbcMain.SelectedItem = obj;
                parentWindow.CurrentTab = obj;
            }
            catch (Exception ee)
            {
                // Failures here are only written to the console; the user sees no message.
                Console.WriteLine(ee);
            }
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The empty ID is passed to BrowserDetails for a new entry. No title lookup is
                // done, so each click adds another tab.
                var obj = new TabModel("Νέα Προβολή", DefaultBoolean.True, new BrowserDetails("", parentWindow), "0");
                bool found = false;
                if (found)
                {
                    parentWindow.tbcMain.SelectedItem = obj;
                    parentWindow.CurrentTab = obj;
                    return;
                }
                parentWindow.Tabs.Add(obj);
                parentWindow.tbcMain.SelectedItem = obj;
                parentWindow.CurrentTab = obj;
            }
            catch (Exception ee)
            {
                Console.WriteLine(ee);
            }
        }
    }
}
