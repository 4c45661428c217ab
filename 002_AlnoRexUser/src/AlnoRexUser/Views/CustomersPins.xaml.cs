/*
 * Shows active customer addresses as pins on a GMap.NET map, with a side panel of text filters
 * that narrow which customers are shown. The constructor sets the map to a fixed default view and
 * opens the filter panel. Set then builds a where condition from the filter boxes, fetches rows
 * through RestRequests.FillMobileCombobox, centres the map on the first row and adds one marker
 * per row. Each marker is a StackPanel whose first child is a label that the zoom handler shows
 * only when zoomed in. The refresh and apply buttons and the Enter key in a filter box all rerun
 * Set.
 */
using System;
using System.Data;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GMap.NET.WindowsPresentation;
using GMap.NET;
using GMap.NET.MapProviders;
using AlnoRexUser.Functions;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Core;
using System.Windows.Media;
namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for CustomersPins.xaml
    /// </summary>
    public partial class CustomersPins : UserControl
    {
        private MainWindow parentWindow;
        RestRequests request;
        /// <summary>
        /// Holds the latest query result and is replaced on every Set call.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// Any failure from initialisation or StartScreen is caught and shown, so construction
        /// still completes and the control appears with whatever setup succeeded.
        /// </summary>
        public CustomersPins(MainWindow mainWindow)
        {
            try
            {
                parentWindow = mainWindow;
                request = new RestRequests();
                this.InitializeComponent();
                // Lets XAML bindings resolve against this control's own members.
                DataContext = this;
                StartScreen();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Resets to an empty map at the default centre and zoom 7, and opens the filter panel. The
        /// "&lt;" caption matches the open state used by BtnToggleFilters_Click.
        /// </summary>
        public void StartScreen()
        {
            try
            {
                //Setup map
                mapControl.MapProvider = GoogleMapProvider.Instance;
                mapControl.Markers.Clear();
                double lastLag = 40.64465210760047;
                double lastLog = 22.934621838034033;
                mapControl.Position = new PointLatLng(lastLag, lastLog);
                mapControl.Zoom = 7;
                dpFilters.Closed = false;
                dpFilters.AutoHidden = false;
                btnToggleFilters.Content = "<";
            }
            catch (Exception ex)
            {

                // Rethrows so the constructor's catch reports the error.
                throw;
            }
        }
        /// <summary>
        /// Callers do not await this. It returns at the first await and finishes on the UI thread
        /// once the request completes. Every failure is logged and shown by its own catch.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new AlnoRexWMS.Models.WaitCursor())
                {
                    ds = new System.Data.DataSet();

                    // Keeps only active customers and active addresses that have both coordinates.
                    // Each non-empty filter adds a LIKE condition with single quotes doubled. For
                    // example, a city of O'Hara adds " and Adr.City like '%O''Hara%'".
                    string whereCond = "cus.active=1 and adr.active=1 and Longitude is not null and Latitude is not null ";
                    if (!string.IsNullOrEmpty(teCusName.Text))
                        whereCond += " and Cus.Name like '%" + teCusName.Text.Replace("'", "''") + "%'";
                    if (!string.IsNullOrEmpty(teCusCode.Text))
                        whereCond += " and Cus.Code like '%" + teCusCode.Text.Replace("'", "''") + "%'";
                    if (!string.IsNullOrEmpty(teCusAFM.Text))
                        whereCond += " and Cus.Taxcode like '%" + teCusAFM.Text.Replace("'", "''") + "%'";
                    if (!string.IsNullOrEmpty(teCity.Text))
                        whereCond += " and Adr.City like '%" + teCity.Text.Replace("'", "''") + "%'";
                    if (!string.IsNullOrEmpty(teRegion.Text))
                        whereCond += " and Adr.AREA like '%" + teRegion.Text.Replace("'", "''") + "%'";
                    // The columns are read back by name as Latitude, Longitude, Address, Code and
                    // Name.
                    ds = await request.FillMobileCombobox("Latitude,Longitude,Address,Cus.Code,Cus.Name", "ADR inner join cus on cus.ID=cusid where " + whereCond + "");
                }
                // Yields null when the result table has no rows, which leads to the default view
                // in the else branch.
                System.Data.DataRow rowFirst = ds.Tables[0].AsEnumerable()
                                        .Where(x => x["Longitude"] != DBNull.Value && x["Latitude"] != DBNull.Value)
                                        .FirstOrDefault();
                if (rowFirst != null)
                {
                    // Dots become commas before parsing with the current culture. For example,
                    // "40.6" becomes "40,6", which gives 40.6 under a culture that uses a comma as
                    // its decimal separator.
                    double lastLag = double.Parse(rowFirst["Latitude"].ToString().Replace(".", ","));
                    double lastLog = double.Parse(rowFirst["Longitude"].ToString().Replace(".", ","));
                    mapControl.Position = new PointLatLng(lastLag, lastLog);
                    mapControl.Zoom = 7;
                    //Setup map
                    mapControl.DragButton = MouseButton.Left;
                    mapControl.IgnoreMarkerOnMouseWheel = true;
                    mapControl.Markers.Clear();
                    // Unlike the centring step, marker coordinates are parsed with the invariant
                    // culture. Rows with empty coordinate text are skipped.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (!string.IsNullOrEmpty(row["Latitude"].ToString()) && !string.IsNullOrEmpty(row["Longitude"].ToString()))
                        {
                            double lat = Convert.ToDouble(row["Latitude"], System.Globalization.CultureInfo.InvariantCulture);
                            double lng = Convert.ToDouble(row["Longitude"], System.Globalization.CultureInfo.InvariantCulture);
                            // The shape is 120 wide and 64 tall (a 40-high label plus a 24-high
                            // icon). An offset of (-60, -64) puts its bottom centre, the icon's
                            // base, on the coordinate.
                            GMapMarker marker = new GMapMarker(new PointLatLng(lat, lng))
                            {
                                Offset = new System.Windows.Point(-60, -64)
                            };
                            StackPanel markerGrid = new StackPanel()
                            {
                                Width = 120,
                                Height = 64,
                                ToolTip = row["Code"]?.ToString() + Environment.NewLine + row["Name"]?.ToString() + Environment.NewLine + row["Address"]?.ToString(),
                                Orientation = Orientation.Vertical,
                                Children =
                                {
                                    new Border
                                    {
                                            // The label starts hidden. It must stay at
                                            // Children[0], because MapControl_OnMapZoomChanged
                                            // toggles only that child.
                                            Width = 120,
                                            Height = 40,
                                            Background = Brushes.White ,
                                            BorderBrush = Brushes.Black,
                                            BorderThickness = new Thickness(1),
                                            ToolTip = row["Code"]?.ToString() + Environment.NewLine + row["Name"]?.ToString() + Environment.NewLine + row["Address"]?.ToString(),
                                            HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                                            VerticalAlignment = System.Windows.VerticalAlignment.Top,
                                            Visibility = Visibility.Hidden,
                                            Child = new System.Windows.Controls.TextBlock
                                            {
                                                Text = row["Code"]?.ToString() + Environment.NewLine + row["Name"]?.ToString(),
                                                ToolTip = row["Code"]?.ToString() + Environment.NewLine + row["Name"]?.ToString() + Environment.NewLine + row["Address"]?.ToString(),
                                                TextAlignment = TextAlignment.Left,
                                                Foreground = Brushes.Black ,
                                                FontSize = 12
                                            }
                                    },
                                    new System.Windows.Controls.Image(){
                                        Source = WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\Outlook Inspired\\MapIt.svg"), null),
                                        Width=24,
                                        Height=24,
                                    }

                                }
                            };

                            marker.Shape = markerGrid;
                            // Draws markers above map elements that have a lower ZIndex.
                            marker.ZIndex = 100;
                            mapControl.Markers.Add(marker);

                        }

                    }
                    // A new subscription is added each time Set finds rows. The handler only sets
                    // visibility, so running it several times per zoom change gives the same
                    // result.
                    mapControl.OnMapZoomChanged += MapControl_OnMapZoomChanged;
                }
                else
                {
                    // When there are no rows, this clears the pins and returns to the default view
                    // like StartScreen, but the filter panel is left as it is.
                    mapControl.MapProvider = GoogleMapProvider.Instance;
                    mapControl.Markers.Clear();
                    double lastLag = 40.64465210760047;
                    double lastLog = 22.934621838034033;
                    mapControl.Position = new PointLatLng(lastLag, lastLog);
                    mapControl.Zoom = 7;
                }
            }

            catch (Exception ex)
            {
                // Errors are logged under this name.
                string error = "InitializeTruckPins";
                SetError.NewError(error, ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Shows marker labels at zoom 13 or higher and hides them below that. For example, zoom 12
        /// hides the labels and zoom 13 shows them. Shapes that are not StackPanels are skipped,
        /// and any exception is swallowed.
        /// </summary>
        private void MapControl_OnMapZoomChanged()
        {
            try
            {
                foreach (GMapMarker marker in mapControl.Markers)
                {
                    if (!(marker.Shape is StackPanel markerStack))
                        continue;
                    if (mapControl.Zoom < 13)
                    {
                        if (markerStack.Children.Count > 0) markerStack.Children[0].Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        if (markerStack.Children.Count > 0) markerStack.Children[0].Visibility = Visibility.Visible;

                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Reruns the query with the filter values currently entered.
            Set();
        }

        private void ApplyFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set logs and shows its own errors, so this catch sees only failures raised
                // before Set's first await.
                Set();
            }
            catch (Exception ex)
            {
                SetError.NewError("ApplyFilters_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Clears only the filter boxes. The pins already on the map stay until the next Set.
        /// </summary>
        private void ClearFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                teCusName.Text = "";
                teCusCode.Text = "";
                teCusAFM.Text = "";
                teCity.Text = "";
                teRegion.Text = "";
            }
            catch (Exception ex)
            {
                SetError.NewError("ClearFilters_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnToggleFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Flips the panel between open ("<") and closed and auto-hidden (">").
                if (dpFilters.Closed)
                {
                    dpFilters.Closed = false;
                    dpFilters.AutoHidden = false;
                    btnToggleFilters.Content = "<";
                }
                else
                {
                    dpFilters.Closed = true;
                    dpFilters.AutoHidden = true;
                    btnToggleFilters.Content = ">";
                }
            }
            catch (Exception)
            {


            }
        }
        private void Te_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in any filter box wired to this handler runs the query. Other keys are left to
            // the text box.
            if (e.Key == Key.Return)
            {
                Set();
            }
        }

    }
}
