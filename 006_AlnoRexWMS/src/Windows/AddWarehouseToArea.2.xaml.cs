/*
 * Lets the user pick warehouses that are not yet actively linked to an area and links the chosen
 * ones through a REST call. The constructor stores the area ID and parent window, and Set fills
 * the grid with candidate warehouses. The save handler sends the selected IDs as a comma-separated
 * list. On success it refreshes the parent and closes; any error is shown in a message box.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Views;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AddWarehouseToArea.xaml
    /// </summary>
    public partial class AddWarehouseToArea : ThemedWindow
    {
        string AreaID;
        AreaDetails parentWindow;
        RestRequests request;
        public AddWarehouseToArea(string AreaID, AreaDetails parentWindow)
        {
            this.AreaID = AreaID;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            // Set is async void, so the constructor returns without waiting and the window may
            // appear before the grid is filled.
            Set();
        }
        public async void Set()
        {
            try
            {
                long areaId;
                // If AreaID does not parse, areaId stays 0 and the query filters against area 0.
                long.TryParse(AreaID, out areaId);
                System.Data.DataSet ds = await request.FillMobileCombobox("War.ID,War.Code as 'Κωδικός Αποθήκης',War.Notes 'Αποθήκη'", "war where id not in(select warid from linkareawar where LinkAreaWar.AREAID=" + areaId + " and active=1) and active=1");
                gcWars.ItemsSource = ds.Tables[0];

                for (int i = 0; i < gcWars.Columns.Count; i++)
                {
                    gcWars.Columns[i].HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                    // This hides the ID column from view, but the save handler still reads
                    // row["ID"] from the underlying rows.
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
                if (gcWars.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Παρακάλω επιλέξτε έστω μία αποθήκη!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                string warIDs = "";
                foreach (System.Data.DataRowView row in gcWars.SelectedItems)
                {
                    warIDs += row["ID"].ToString() + ",";
                }
                // This drops the trailing comma, so IDs 3 and 7 become "3,7" instead of "3,7,".
                if (!string.IsNullOrEmpty(warIDs)) warIDs = warIDs.Remove(warIDs.Length - 1);
                string result = await request.PostAddWarehouseToArea(AreaID, warIDs);

                // The service reply counts as failure if it is "0" or null; any other value counts
                // as success.
                if (result == "0" || result == null)
                {
                    DXMessageBox.Show("Οι αποθήκες δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    DXMessageBox.Show("Οι αποθήκες αποθηκεύτηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    // The parent reloads before this window closes, so it shows the newly linked
                    // warehouses.
                    parentWindow.Set();
                    Close();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
