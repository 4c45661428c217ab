/*
 * Lets the user link warehouses to an area. On construction it loads, through RestRequests, the
 * active warehouses not yet actively linked to AreaID into grid gcWars. On save it joins the
 * selected rows' IDs into one comma-separated string and posts it. On success it refreshes the
 * parent AreaDetails window and closes.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Views;
using System;
using System.Data;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AddWarehouseToArea.xaml
    /// </summary>
    public partial class AddWarehouseToArea : ThemedWindow
    {
        private string AreaID;
        private AreaDetails parentWindow;
        private RestRequests request;

        public AddWarehouseToArea(string AreaID, AreaDetails parentWindow)
        {
            this.AreaID = AreaID;
            this.parentWindow = parentWindow;
            this.request = new RestRequests();
            InitializeComponent();
            // Set runs after InitializeComponent because it fills gcWars. Being async void, the
            // constructor returns before the data arrives.
            Set();
        }

        public async void Set()
        {
            try
            {
                // The aliased columns become the grid headers. The filter leaves out warehouses
                // already linked to this area with active=1.
                DataSet ds = await request.FillMobileCombobox("War.ID,War.Code as 'Κωδικός Αποθήκης',War.Notes 'Αποθήκη'", "war where id not in(select warid from linkareawar where LinkAreaWar.AREAID=" + this.AreaID + " and active=1) and active=1");
                gcWars.ItemsSource = ds.Tables[0];
                for (int i = 0; i < gcWars.Columns.Count; i++)
                {
                    gcWars.Columns[i].HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                    // The ID column's caption contains "ID", so it is hidden from view but stays
                    // in each row for BtnSave_Click to read.
                    if (gcWars.Columns[i].HeaderCaption.ToString().Contains("ID")) gcWars.Columns[i].Visible = false;
                }
                grvRows.BestFitColumns();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if(gcWars.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Παρακάλω επιλέξτε έστω μία αποθήκη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    string warIDs = "";
                    foreach (DataRowView row in gcWars.SelectedItems)
                    {
                        // Each selected ID is followed by a comma, so IDs 3 and 7 give "3,7,"; the
                        // next line trims this to "3,7".
                        warIDs = warIDs + row["ID"].ToString() + ",";
                    }
                    if (!String.IsNullOrEmpty(warIDs)) warIDs = warIDs.Remove(warIDs.Length - 1);
                    String result = await request.PostAddWarehouseToArea(AreaID, warIDs);
                    // A null or "0" reply counts as failure, and the window stays open with the
                    // selection intact.
                    if(result == "0" || result == null)
                    {
                        DXMessageBox.Show("Οι αποθήκες δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show("Οι αποθήκες αποθηκεύτηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // The parent is refreshed before closing so its list shows the new links.
                        this.parentWindow.Set();
                        this.Close();
                    }
                }
                
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
