/*
 * Shows on a map the newest GPS row of each device, as one orange-red pin labelled with its user
 * name. The constructor prepares the map with StartMap and then calls Set. Set asks the server for
 * the rows, clears the markers and adds one pin per row, and the refresh button repeats Set.
 * StartMap and Pin are public and static, and TruckRoutes uses both for its own map.
 */
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Core;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsPresentation;
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for TruckPins.xaml: the last GPS position each mobile device sent
    /// (table MBGpsCoordinates), one pin per device.
    /// </summary>
    public partial class TruckPins : UserControl
    {
        private MainWindow parentWindow;
        RestRequests request;

        public TruckPins(MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            request = new RestRequests();
            InitializeComponent();
            // StartMap runs before Set, so the provider and start position are in place before any
            // pin is added.
            StartMap(mapControl);
            Set();
        }

        /// <summary>
        /// The map starts over northern Greece, as the customer map does.
        /// </summary>
        public static void StartMap(GMapControl map)
        {
            // Tiles come from the Google provider, and the map is dragged with the left mouse
            // button.
            map.MapProvider = GoogleMapProvider.Instance;
            map.DragButton = MouseButton.Left;
            map.Markers.Clear();
            map.Position = new PointLatLng(40.64465210760047, 22.934621838034033);
            map.Zoom = 7;
        }

        /// <summary>
        /// A pin for one GPS row: a dot with its label, the details in the tool tip.
        /// </summary>
        public static GMapMarker Pin(DataRow row, string label, Brush color)
        {
            // The coordinates are read with the invariant culture, so a dot is the decimal
            // separator whatever the Windows locale. A value that cannot be converted throws, and
            // the caller's catch reports it.
            double lat = Convert.ToDouble(row["Latitude"], CultureInfo.InvariantCulture);
            double lng = Convert.ToDouble(row["Longitude"], CultureInfo.InvariantCulture);
            // The tool tip holds device and user on the first line and date and time on the
            // second.
            string tip = row["DeviceID"] + " " + row["UserName"] + Environment.NewLine + row["Date"] + " " + row["Time"];
            StackPanel shape = new StackPanel { ToolTip = tip };
            shape.Children.Add(new Ellipse { Width = 14, Height = 14, Fill = color, Stroke = Brushes.Black, StrokeThickness = 1 });
            shape.Children.Add(new TextBlock { Text = label, Background = Brushes.White, FontSize = 11 });
            // Offset (-7, -7) is half the 14-pixel dot, so the dot's centre, not its top-left
            // corner, sits on the coordinate. ZIndex 100 raises the pin above items with a lower
            // ZIndex.
            return new GMapMarker(new PointLatLng(lat, lng)) { Shape = shape, Offset = new Point(-7, -7), ZIndex = 100 };
        }

        public async void Set()
        {
            try
            {
                DataSet ds;
                using (new WaitCursor())
                {
                    // For each row g, the subquery picks the ID of its device's latest row by Date
                    // and then Time. Only that row matches, so each device yields one pin.
                    ds = await request.FillMobileCombobox("g.DeviceID,g.UserName,g.Date,g.Time,g.Latitude,g.Longitude",
                        "MBGpsCoordinates g where g.ID=(select top 1 l.ID from MBGpsCoordinates l where l.DeviceID=g.DeviceID order by l.Date desc,l.Time desc)");
                }
                if (ds == null)
                {
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // Markers are cleared before adding, so a refresh replaces the pins instead of
                // duplicating them.
                mapControl.Markers.Clear();
                foreach (DataRow row in ds.Tables[0].Rows)
                    mapControl.Markers.Add(Pin(row, row["UserName"].ToString(), Brushes.OrangeRed));
                // The map centres on the first pin and keeps its zoom; with no rows it stays where
                // it was.
                if (mapControl.Markers.Count > 0) mapControl.Position = mapControl.Markers[0].Position;
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeTruckPins", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
    }
}
