/*
 * Lists deposit allotments joined with their customer's name in a grid and opens individual
 * allotments as tabs in the main window. Set loads the data through RestRequests, binds the first
 * returned table, hides ID columns and formats date columns. It runs at construction and again on
 * Refresh. A row double-click opens that row's allotment in a DepositAllotmentDetails tab, and New
 * opens one with the ID "0".
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using AlnoRexWMS.Models;
using AlnoRex3PL.Functions;

namespace AlnoRex3PL.Views
{
    /// <summary>
    /// Interaction logic for DepositAllotmentsBrowser.xaml
    /// </summary>
    public partial class DepositAllotmentsBrowser : UserControl
    {
        /// <summary>
        /// Main window whose Tabs collection, tbcMain tab control and CurrentTab are updated
        /// whenever a detail tab opens.
        /// </summary>
        MainWindow parentWindow;
        RestRequests request;

        DataSet dsBrowser;
        public virtual DataRowView Row { get; set; }

        public DepositAllotmentsBrowser(MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            this.InitializeComponent();
            request = new RestRequests();
            this.DataContext = this;
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    request = new RestRequests();
                    dsBrowser = new DataSet();
                    // Passes a select list and a from clause. The left join keeps allotments with
                    // no matching customer, whose NAME comes back empty.
                    dsBrowser = await request.FillMobileCombobox("da.*,cus.NAME", "tpl_depositallotment da left join cus on da.CusID=cus.id");
                    gcItems.ItemsSource = dsBrowser.Tables[0];

                    for (int i = 0; i < gcItems.Columns.Count; i++)
                    {
                        // Case-insensitive substring match on the header, so "ID", "CusID" and
                        // even a caption like "Paid" are all hidden.
                        if (gcItems.Columns[i].HeaderCaption.ToString().ToUpper().Contains("ID")) gcItems.Columns[i].Visible = false;

                        string FieldType = gcItems.Columns[i].FieldType.ToString();
                        if (FieldType == "System.DateTime")
                        {
                            // DateTime columns show day/month/year with a 24-hour time.
                            gcItems.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings() { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                        }
                    }
                    // Runs after visibility and formats change so the widths fit what is actually
                    // displayed.
                    grvRows.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                // If the load throws before the ItemsSource assignment, the grid keeps its
                // previous rows.
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);          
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
                // The ID column of the selected row is passed as a string to the details control.
                // Any exception, including one with no row selected, is only written to the
                // console.
                DataRowView row = gcItems.SelectedItem as DataRowView;
                Type type = typeof(DepositAllotmentDetails);
                var content = Activator.CreateInstance(type, new object[] { row["ID"].ToString(), parentWindow });
                TabModel tab = new TabModel("Συμβόλαιο :" + row["ID"].ToString(), DefaultBoolean.True, (UserControl)content, "0");
                parentWindow.Tabs.Add(tab);
                parentWindow.tbcMain.SelectedItem = tab;
                parentWindow.CurrentTab = tab;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            DataRowView row = gcItems.SelectedItem as DataRowView;
            Type type = typeof(DepositAllotmentDetails);
            // Passes "0" instead of a row ID. This handler has no try/catch, so constructor errors
            // propagate.
            var content = Activator.CreateInstance(type, new object[] { 0.ToString(), parentWindow });
            TabModel tab = new TabModel("Συμβόλαιο :" + 0.ToString(), DefaultBoolean.True, (UserControl)content, "0");
            parentWindow.Tabs.Add(tab);
            parentWindow.tbcMain.SelectedItem = tab;
            parentWindow.CurrentTab = tab;
        }
    }
}
