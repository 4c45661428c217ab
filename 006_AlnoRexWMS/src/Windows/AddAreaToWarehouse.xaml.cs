using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Views;
using System;
using System.Data;
using System.Windows;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Links the selected areas to a warehouse (PostAddAreaToWarehouse), the counterpart of
    /// AddWarehouseToArea; the warehouse screen is refreshed after a save.
    /// </summary>
    public partial class AddAreaToWarehouse : ThemedWindow
    {
        private string WarID;
        private WarehouseDetails parentWindow;
        private RestRequests request;

        public AddAreaToWarehouse(string WarID, WarehouseDetails parentWindow)
        {
            this.WarID = WarID;
            this.parentWindow = parentWindow;
            this.request = new RestRequests();
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("ID,CODE as 'Κωδικός Περιοχής',DESCRIPTION as 'Περιοχή'", "AREA where active=1 order by code");
                gcAreas.ItemsSource = ds.Tables[0];
                for (int i = 0; i < gcAreas.Columns.Count; i++)
                    if (gcAreas.Columns[i].HeaderCaption.ToString().Contains("ID")) gcAreas.Columns[i].Visible = false;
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
                if (gcAreas.SelectedItems.Count == 0)
                {
                    DXMessageBox.Show("Παρακάλω επιλέξτε έστω μία περιοχή!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                string areaIDs = "";
                foreach (DataRowView row in gcAreas.SelectedItems)
                    areaIDs = areaIDs + row["ID"].ToString() + ",";
                areaIDs = areaIDs.TrimEnd(',');
                string result = await request.PostAddAreaToWarehouse(WarID, areaIDs);
                if (result == "0" || result == null)
                    DXMessageBox.Show("Οι περιοχές δεν αποθηκεύτηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                else
                {
                    DXMessageBox.Show("Οι περιοχές αποθηκεύτηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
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
