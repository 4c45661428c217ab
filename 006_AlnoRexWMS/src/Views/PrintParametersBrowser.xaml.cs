/*
 * Shows every print parameter row in a grid and opens detail editors as tabs in the main window.
 * Set fetches the whole table, both on load and on Refresh. A double-click opens a
 * PrintParameterDetails for the selected row's ID; an open tab with the same title is brought
 * forward instead of being added again. New always adds a fresh tab with an empty ID, so the
 * editor starts blank.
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
    /// <summary>
    /// Interaction logic for PrintParametersBrowser.xaml
    /// </summary>
    public partial class PrintParametersBrowser : UserControl
    {
        private RestRequests request;
        private DataSet dsBrowser;
        private DataSet dsBrowserTypes;
        MainWindow parentWindow;
        public virtual DataRowView Row { get; set; }

        public PrintParametersBrowser(MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }
        /// <summary>
        /// Creates a new RestRequests on every call, including refreshes.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (var wc = new WaitCursor())
                {
                    request = new RestRequests();
                    dsBrowser = new DataSet();
                    dsBrowser = await request.FillMobileCombobox("*", "PrintParameters");
                    // A null result leaves the grid showing its previous data.
                    if (dsBrowser != null)
                        gcItems.ItemsSource = dsBrowser.Tables[0];
                }
                // Checked after the using block, so the error box appears once the wait cursor has
                // been released.
                if (dsBrowser == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializePrintParameters", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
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
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Reads the grid's selected item, not the row from the event arguments. With nothing
        /// selected, row is null and the ID lookup throws into the catch.
        /// </summary>
        private void GrvRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;

                var customer = this;
                var ID = "0";
                var type = typeof(PrintParameterDetails);
                // Looks up the (string, MainWindow) constructor by reflection. The new control
                // runs its own Set and loads the record right away, even when an existing tab is
                // reused below and the new control is dropped.
                var userControl = type.GetConstructor(new[] { typeof(string), typeof(MainWindow) }).Invoke(new Object[] { row["ID"].ToString(), parentWindow });
                TabModel tabs = new TabModel("Παράμετρος:" + row["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, (UserControl)userControl, ID);

                bool isExist = false;
                foreach (var item in parentWindow.Tabs)
                {
                    // The tab title "Παράμετρος:" plus the ID is the key used to find an already
                    // open editor for the same record.
                    if (item.Title == "Παράμετρος:" + row["ID"].ToString())
                    {
                        tabs = item;
                        isExist = true;
                        break;
                    }
                }

                if (isExist)
                {
                    parentWindow.tbcMain.SelectedItem = tabs;
                    parentWindow.CurrentTab = tabs;

                }
                else
                {
                    parentWindow.Tabs.Add(tabs);
                    parentWindow.tbcMain.SelectedItem = tabs;
                    parentWindow.CurrentTab = tabs;
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; the user sees no message.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Every click adds another tab titled "Νέα Παράμετρος". An empty ID makes the details
        /// editor skip loading and default Active to checked.
        /// </summary>
        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var customer = this;
                var ID = "0";
                var type = typeof(PrintParameterDetails);
                var userControl = type.GetConstructor(new[] { typeof(string), typeof(MainWindow) }).Invoke(new Object[] { "", parentWindow });
                TabModel tabs = new TabModel("Νέα Παράμετρος", DevExpress.Utils.DefaultBoolean.True, (UserControl)userControl, ID);

                bool isExist = false;
                if (isExist)
                {
                    parentWindow.tbcMain.SelectedItem = tabs;
                    parentWindow.CurrentTab = tabs;

                }
                else
                {
                    parentWindow.Tabs.Add(tabs);
                    parentWindow.tbcMain.SelectedItem = tabs;
                    parentWindow.CurrentTab = tabs;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
