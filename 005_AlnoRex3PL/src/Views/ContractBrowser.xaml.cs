/*
 * Shows the 3PL contract records from TPL_CONTRACT in a grid, and opens a ContractDetails tab for
 * a row on double-click or for a new contract from the New button. Set loads the rows through
 * RestRequests, binds the first table to gcItems, and then adjusts the columns. It hides ID-like
 * columns, formats date columns, and fits column widths. Set runs from the constructor and on
 * refresh. New tabs are added to the parent MainWindow and made the selected and current tab.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;
using DevExpress.Xpf.Editors.Settings;

namespace AlnoRex3PL.Views
{
    public partial class ContractBrowser
    {
        public virtual DataRowView Row { get; set; }
        private RestRequests request;
        private MainWindow parentWindow;
        private DataSet dsBrowser;

        public ContractBrowser(MainWindow mainWindow)
        {
            this.parentWindow = mainWindow;
            InitializeComponent();
            request = new RestRequests();
            this.DataContext = this;
            Set();
        }

        /// <summary>
        /// Async void and called without awaiting. Errors are only shown in a message box, not
        /// logged through SetError.
        /// </summary>
        public async void Set()
        {
          
            try
            {
                using (new WaitCursor())
                {
                    request = new RestRequests();
                    dsBrowser = new DataSet();
                    dsBrowser = await request.FillMobileCombobox("con.ID,con.Code,con.Description,con.Notes,con.Active,con.CDO ", "TPL_CONTRACT con");
                    gcItems.ItemsSource = dsBrowser.Tables[0];
                // Runs after ItemsSource is set, so the grid's columns already reflect the loaded
                // table.
                for (int i = 0; i < gcItems.Columns.Count; i++)
                {

                    // Upper-cases the caption before matching, so any caption that contains "id"
                    // in any case is hidden, not just a caption that is exactly ID.
                    if (gcItems.Columns[i].HeaderCaption.ToString().ToUpper().Contains("ID"))
                        gcItems.Columns[i].Visible = false;
                    string FieldType = gcItems.Columns[i].FieldType.ToString();
                    // Compares the type name as a string. A DateTime column shows, for example,
                    // "05/03/2024 14:07:09".
                    if (FieldType == "System.DateTime")
                    {
                        GridColumn Col = gcItems.Columns[i];
                        TextEditSettings textEditSettings = new TextEditSettings();
                        textEditSettings.DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}";
                        Col.EditSettings = textEditSettings;
                    }
                }
                     // Sizes the columns to their content after the visibility and format changes
                     // above.
                     grvRows.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

         
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Unlike the Browsers view, this does not look for an existing tab, so double-clicking the
        /// same row again adds another tab.
        /// </summary>
        private void GrvRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var selected = gcItems.SelectedItem as System.Data.DataRowView;
                var content = new ContractDetails(selected["ID"].ToString(), parentWindow);
                var newTab = new TabModel("Τιμοκατάλογος :" + selected["ID"].ToString(), DevExpress.Utils.DefaultBoolean.False, content, "0");
                parentWindow.Tabs.Add(newTab);
                parentWindow.tbcMain.SelectedItem = newTab;
                parentWindow.CurrentTab = newTab;
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
            }
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            // The ID "0" stands for a contract not yet saved. This handler has no try/catch, so
            // any exception from ContractDetails or the tab calls is not handled here.
            var content = new ContractDetails(0.ToString(), parentWindow);
            var newTab = new TabModel("Συμβόλαιο :" + 0.ToString(), DevExpress.Utils.DefaultBoolean.False, content, "0");
            parentWindow.Tabs.Add(newTab);
            parentWindow.tbcMain.SelectedItem = newTab;
            parentWindow.CurrentTab = newTab;
        }
    }
}
