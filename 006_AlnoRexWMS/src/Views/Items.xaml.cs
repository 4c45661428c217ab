using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// The items screen of the menu ("Είδη"): searches the items by code and description through
    /// SearchItemsAlnoRex, opens an item's card (ItemsDetails) on double click and creates new
    /// items through CreateItem.
    /// </summary>
    public partial class Items : UserControl
    {
        RestRequests request;
        DataSet dsItems;
        MainWindow parentWindow;

        public Items(string Code, MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            Search();
        }

        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", parentWindow.currentUser.Username);
                    if (dsItems != null && dsItems.Tables.Count > 0)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        grvRows.BestFitColumns();
                    }
                }
                if (dsItems == null)
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeItems", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) Search();
        }

        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";
            Search();
        }

        private void NewItemClick(object sender, RoutedEventArgs e)
        {
            new CreateItem().ShowDialog();
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (!(gcItems.SelectedItem is DataRowView rowView)) return;
            string title = "Είδος:" + rowView["ID"].ToString();
            TabModel newTab = null;
            foreach (TabModel t in parentWindow.Tabs)
                if (t.Title == title) { newTab = t; break; }
            if (newTab == null)
            {
                newTab = new TabModel(title, DevExpress.Utils.DefaultBoolean.True, new ItemsDetails(rowView["ID"].ToString(), parentWindow), "0");
                parentWindow.Tabs.Add(newTab);
            }
            parentWindow.tbcMain.SelectedItem = newTab;
            parentWindow.CurrentTab = newTab;
        }
    }
}
