/*
 * Lists the browser definitions that belong to the Workflows program in a grid, and opens a detail
 * tab for one of them on double-click or for a new one from the New button. Set fetches the rows
 * through RestRequests and binds the first returned table to gcItems. It runs from the constructor
 * and again on every refresh. Detail tabs go into the parent MainWindow's Tabs collection and are
 * then made the selected and current tab. Failures are shown in a message box, logged with
 * SetError, or written to the console, depending on the handler.
 */
using DevExpress.Xpf.Core;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;

namespace AlnoRex3PL.Views
{
    public partial class Browsers
    {
        private RestRequests request;
        public virtual DataRowView Row { get; set; }
        /// <summary>
        /// Holds the rows bound to gcItems; Set replaces it on every load.
        /// </summary>
        private DataSet dsBrowser;
        private DataSet dsBrowserTypes;
        private MainWindow parentWindow;
        public Browsers(MainWindow mainWindow)
        {
            this.parentWindow = mainWindow;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }
        /// <summary>
        /// Async void, so the constructor and RefreshButton_Click do not wait for it and any
        /// exception has to be caught inside. Each call builds a fresh RestRequests and DataSet and
        /// rebinds the grid.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    request = new RestRequests();
                    dsBrowser= new DataSet();
                    // The first argument is the column list and the second is the FROM clause. The
                    // join supplies the BrmID column, which joins the linked brm row's Code and
                    // Notes with " - ", and the filter keeps only rows whose brm row has Program
                    // 'Workflows'.
                    dsBrowser = await request.FillMobileCombobox("brw.ID,brw.Code,brw.Notes,brm.Code+ ' - ' +brm.Notes as BrmID,brw.Query,brw.Active", "BRW inner join brm on brm.id=brw.brmid where brm.Program='Workflows'");
                    gcItems.ItemsSource = dsBrowser.Tables[0];
                }

                if (dsBrowser == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                // The full exception text and the message go to SetError under the label
                // "InitializeBrowser" before the user is shown the message.
                SetError.NewError("InitializeBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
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
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Opens the selected row's detail view. An open tab whose title matches is reused instead
        /// of adding a duplicate.
        /// </summary>
        private void GrvRows_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                var selected = gcItems.SelectedItem as System.Data.DataRowView;
                var content = new BrowserDetails(selected["ID"].ToString(), parentWindow, "Workflows");
                var newTab = new TabModel("Προβολή:" + selected["ID"].ToString(), DevExpress.Utils.DefaultBoolean.False, content, "0");
                bool updated = false;
                // Tabs are matched by exact title only. For ID 7 the title is "Προβολή:7", so a
                // second double-click on that row selects the existing tab, and the BrowserDetails
                // just built for newTab is discarded.
                foreach (TabModel tab in this.parentWindow.Tabs)
                {
                    if (tab.Title == "Προβολή:" + selected["ID"].ToString())
                    {
                        newTab = tab;
                        updated = true;
                        break;
                    }
                }
                if (updated)
                {
                    this.parentWindow.tbcMain.SelectedItem = newTab;
                    this.parentWindow.CurrentTab = newTab;
                }
                else
                {
                    this.parentWindow.Tabs.Add(newTab);
                    this.parentWindow.tbcMain.SelectedItem = newTab;
                    this.parentWindow.CurrentTab = newTab;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Passing an empty ID opens a BrowserDetails for a new Workflows browser. No lookup is
        /// done, so each click adds another tab.
        /// </summary>
        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var content = new BrowserDetails("", parentWindow, "Workflows");
                var newTab = new TabModel("Νέα Προβολή", DevExpress.Utils.DefaultBoolean.False, content, "0");
                this.parentWindow.Tabs.Add(newTab);
                this.parentWindow.tbcMain.SelectedItem = newTab;
                this.parentWindow.CurrentTab = newTab;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }      
        }
    }
}
