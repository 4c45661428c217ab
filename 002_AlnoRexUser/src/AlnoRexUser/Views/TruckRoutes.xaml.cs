/*
 * Shows one device's route on a chosen day. Set loads every device's positions for the date in
 * teDate, keeps them in positions and fills cbDevices with the distinct device IDs. ShowRoute then
 * draws numbered pins for the selected device only. The map setup and pins come from
 * TruckPins.StartMap and TruckPins.Pin, and the refresh button reruns Set.
 */
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Core;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for TruckRoutes.xaml: the GPS positions one device sent on one day
    /// (table MBGpsCoordinates), numbered in the order of their time.
    /// </summary>
    public partial class TruckRoutes : UserControl
    {
        private MainWindow parentWindow;
        RestRequests request;
        /// <summary>
        /// Holds the whole day's rows for all devices, ordered by Time. ShowRoute filters them by
        /// the selected device without asking the server again.
        /// </summary>
        private DataTable positions;

        public TruckRoutes(MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            request = new RestRequests();
            InitializeComponent();
            // The date starts at today, so the first load shows the current day.
            teDate.DateTime = DateTime.Today;
            TruckPins.StartMap(mapControl);
            Set();
        }

        /// <summary>
        /// Loads the day's positions of every device; the devices found fill cbDevices.
        /// </summary>
        public async void Set()
        {
            try
            {
                DataSet ds;
                using (new WaitCursor())
                {
                    // The date is sent as yyyy-MM-dd and compared with the column cast to a date.
                    // Ordering by Time makes the pin numbers follow the time of day.
                    ds = await request.FillMobileCombobox("DeviceID,UserName,Date,Time,Latitude,Longitude",
                        "MBGpsCoordinates where cast(Date as date)='" + teDate.DateTime.ToString("yyyy-MM-dd") + "' order by Time");
                }
                if (ds == null)
                {
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                positions = ds.Tables[0];
                // The selection is saved before ItemsSource is replaced and written back after, so
                // a refresh keeps showing the same device.
                object device = cbDevices.EditValue;
                cbDevices.ItemsSource = positions.AsEnumerable().Select(r => r["DeviceID"].ToString()).Distinct().ToList();
                cbDevices.EditValue = device;
                // When no device is selected, ShowRoute only clears the map.
                ShowRoute();
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeTruckRoutes", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ShowRoute()
        {
            mapControl.Markers.Clear();
            if (positions == null || cbDevices.EditValue == null) return;
            // Numbers count only the selected device's rows. For example, with device rows at
            // 08:00, 09:00 and 10:00 and other devices' rows between them, the pins are labelled
            // 1, 2 and 3.
            int number = 1;
            foreach (DataRow row in positions.Rows)
                if (row["DeviceID"].ToString() == cbDevices.EditValue.ToString())
                    mapControl.Markers.Add(TruckPins.Pin(row, (number++).ToString(), Brushes.RoyalBlue));
            // The map centres on pin 1, the earliest position of the day.
            if (mapControl.Markers.Count > 0) mapControl.Position = mapControl.Markers[0].Position;
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
    }
}
