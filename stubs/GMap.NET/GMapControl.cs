// Stand-in for GMap.NET.WindowsPresentation (GMapControl, GMapMarker): a plain WPF canvas that places each marker's
// shape by Web Mercator projection around the centre Position at the current Zoom, zooms with the mouse wheel and
// pans by dragging with DragButton. It draws no map tiles (the tile server is outside).
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GMap.NET.MapProviders;

namespace GMap.NET.WindowsPresentation
{
    public delegate void MapZoomChanged();

    public class GMapMarker
    {
        public GMapMarker(PointLatLng pos)
        {
            Position = pos;
        }

        public PointLatLng Position { get; set; }
        public Point Offset { get; set; }
        public UIElement Shape { get; set; }
        public int ZIndex { get; set; }
    }

    public class GMapControl : Canvas
    {
        private PointLatLng position;
        private double zoom;
        private Point? dragStart;

        public GMapControl()
        {
            Background = Brushes.Transparent;
            ClipToBounds = true;
            Markers.CollectionChanged += (s, e) => Arrange();
            SizeChanged += (s, e) => Arrange();
        }

        public event MapZoomChanged OnMapZoomChanged;

        public ObservableCollection<GMapMarker> Markers { get; } = new ObservableCollection<GMapMarker>();
        public GMapProvider MapProvider { get; set; }
        public int MinZoom { get; set; } = 2;
        public int MaxZoom { get; set; } = 18;
        public MouseButton DragButton { get; set; } = MouseButton.Right;
        public bool IgnoreMarkerOnMouseWheel { get; set; }

        public PointLatLng Position
        {
            get => position;
            set { position = value; Arrange(); }
        }

        public double Zoom
        {
            get => zoom;
            set
            {
                double clamped = Math.Max(MinZoom, Math.Min(MaxZoom, value));
                if (clamped == zoom) return;
                zoom = clamped;
                Arrange();
                OnMapZoomChanged?.Invoke();
            }
        }

        /// <summary>Pixel of a point in the world map at the current zoom (256-pixel tiles).</summary>
        private Point ToWorldPixel(PointLatLng p)
        {
            double size = 256 * Math.Pow(2, zoom);
            double sinLat = Math.Sin(Math.Max(-85.05112878, Math.Min(85.05112878, p.Lat)) * Math.PI / 180);
            return new Point((p.Lng + 180) / 360 * size, (0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI)) * size);
        }

        private PointLatLng FromWorldPixel(Point px)
        {
            double size = 256 * Math.Pow(2, zoom);
            double n = Math.PI - 2 * Math.PI * px.Y / size;
            return new PointLatLng(180 / Math.PI * Math.Atan(Math.Sinh(n)), px.X / size * 360 - 180);
        }

        private void Arrange()
        {
            Children.Clear();
            Point centre = ToWorldPixel(position);
            foreach (GMapMarker marker in Markers)
            {
                if (marker.Shape == null) continue;
                Point p = ToWorldPixel(marker.Position);
                SetLeft(marker.Shape, p.X - centre.X + ActualWidth / 2 + marker.Offset.X);
                SetTop(marker.Shape, p.Y - centre.Y + ActualHeight / 2 + marker.Offset.Y);
                SetZIndex(marker.Shape, marker.ZIndex);
                Children.Add(marker.Shape);
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (IgnoreMarkerOnMouseWheel || e.OriginalSource == this)
                Zoom = zoom + (e.Delta > 0 ? 1 : -1);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.ChangedButton == DragButton && CaptureMouse())
                dragStart = e.GetPosition(this);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragStart == null) return;
            Point now = e.GetPosition(this);
            Point centre = ToWorldPixel(position);
            Vector moved = now - dragStart.Value;
            dragStart = now;
            Position = FromWorldPixel(new Point(centre.X - moved.X, centre.Y - moved.Y));
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.ChangedButton == DragButton)
            {
                dragStart = null;
                ReleaseMouseCapture();
            }
        }
    }
}
