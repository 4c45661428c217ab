// Stands in for DevExpress.Xpf.Diagram and DevExpress.Diagram.Core (DevExpress 21.2): a canvas of shapes (WPF
// controls drawn as rectangles or ellipses with their text) joined by connector lines, with a layered tree layout
// and fit-to-page zoom.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Diagram.Core
{
    public enum DiagramThemeColorId
    {
        Black,
        White,
        Dark,
        Light,
        MainDarkColor,
        MainLightColor,
        AccentColor1,
        AccentColor2,
        AccentColor3,
        AccentColor4,
        AccentColor5,
        AccentColor6,
        Color4,
        Custom01,
        Custom13
    }

    public enum Alignment
    {
        Near,
        Center,
        Far
    }

    public sealed class ShapeDescription
    {
        internal ShapeDescription(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public override string ToString() => Id;
    }

    public static class BasicShapes
    {
        public static ShapeDescription Rectangle { get; } = new ShapeDescription("Rectangle");
        public static ShapeDescription Ellipse { get; } = new ShapeDescription("Ellipse");
    }

    public sealed class ConnectorType
    {
        private ConnectorType(string id)
        {
            Id = id;
        }

        public string Id { get; }

        /// <summary>
        /// This stub offers only straight connectors. The real ConnectorType also has curved and
        /// right-angle routing.
        /// </summary>
        public static ConnectorType Straight { get; } = new ConnectorType("Straight");

        public override string ToString() => Id;
    }
}

namespace DevExpress.Xpf.Diagram
{
    public abstract class DiagramItem : Control
    {
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(
            nameof(Position), typeof(Point), typeof(DiagramItem), new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            nameof(Stroke), typeof(Brush), typeof(DiagramItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public Point Position
        {
            get => (Point)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public double StrokeThickness { get; set; } = 1.5;

        public DiagramThemeColorId? BackgroundId { get; set; }
        public DiagramThemeColorId? ForegroundId { get; set; }
        public DiagramThemeColorId? StrokeId { get; set; }

        /// <summary>
        /// These are fixed WPF brushes, not colors looked up in a diagram theme as the real control
        /// does. Ids with no case here, such as Color4, Custom01 and Custom13, give the fallback.
        /// </summary>
        internal static Brush ThemeBrush(DiagramThemeColorId? id, Brush fallback)
        {
            switch (id)
            {
                case DiagramThemeColorId.MainLightColor: return Brushes.AliceBlue;
                case DiagramThemeColorId.MainDarkColor: return Brushes.Black;
                case DiagramThemeColorId.AccentColor1: return Brushes.SteelBlue;
                case DiagramThemeColorId.AccentColor2: return Brushes.DarkOrange;
                case DiagramThemeColorId.AccentColor3: return Brushes.SeaGreen;
                case DiagramThemeColorId.AccentColor4: return Brushes.Goldenrod;
                case DiagramThemeColorId.AccentColor5: return Brushes.MediumPurple;
                case DiagramThemeColorId.AccentColor6: return Brushes.IndianRed;
                case DiagramThemeColorId.Black:
                case DiagramThemeColorId.Dark: return Brushes.Black;
                case DiagramThemeColorId.White:
                case DiagramThemeColorId.Light: return Brushes.White;
                default: return fallback;
            }
        }
    }

    public class DiagramShape : DiagramItem
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            nameof(Content), typeof(object), typeof(DiagramShape), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public DiagramShape()
        {
            Width = 100;
            Height = 60;
        }

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        /// <summary>
        /// Only BasicShapes.Rectangle and BasicShapes.Ellipse exist in this stub. Any other
        /// description would be drawn as a rectangle, while the real shape library has many
        /// outlines.
        /// </summary>
        public ShapeDescription Shape { get; set; } = BasicShapes.Rectangle;

        protected override void OnRender(DrawingContext drawingContext)
        {
            var rect = new Rect(RenderSize);
            var fill = ReadLocalValue(BackgroundProperty) != DependencyProperty.UnsetValue ? Background : ThemeBrush(BackgroundId, Brushes.White);
            var pen = new Pen(Stroke ?? ThemeBrush(StrokeId, Brushes.DimGray), StrokeThickness);
            if (Shape == BasicShapes.Ellipse)
                drawingContext.DrawEllipse(fill, pen, new Point(rect.Width / 2, rect.Height / 2), rect.Width / 2, rect.Height / 2);
            else
                drawingContext.DrawRectangle(fill, pen, rect);
            var foreground = ReadLocalValue(ForegroundProperty) != DependencyProperty.UnsetValue ? Foreground : ThemeBrush(ForegroundId, Brushes.Black);
            var text = new FormattedText(Convert.ToString(Content, CultureInfo.CurrentCulture) ?? "", CultureInfo.CurrentCulture, FlowDirection,
                new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, foreground, VisualTreeHelper.GetDpi(this).PixelsPerDip)
            {
                MaxTextWidth = Math.Max(1, rect.Width - 8),
                MaxTextHeight = Math.Max(1, rect.Height - 4),
                TextAlignment = TextAlignment.Center,
                Trimming = TextTrimming.CharacterEllipsis
            };
            drawingContext.DrawText(text, new Point(4, Math.Max(2, (rect.Height - text.Height) / 2)));
        }
    }

    public class DiagramConnector : DiagramItem
    {
        public ConnectorType Type { get; set; } = ConnectorType.Straight;
        public DiagramItem BeginItem { get; set; }
        public DiagramItem EndItem { get; set; }
    }

    /// <summary>
    /// This stub only draws and lays out the items. Unlike the real DiagramControl, it has no
    /// selecting, dragging, resizing or text editing with the mouse.
    /// </summary>
    public class DiagramControl : HostControl
    {
        private readonly DiagramCanvas canvas;
        private readonly ScrollViewer scroller;
        private readonly ScaleTransform zoom = new ScaleTransform(1, 1);

        public DiagramControl()
        {
            canvas = new DiagramCanvas(this) { LayoutTransform = zoom, Background = Brushes.White };
            scroller = new ScrollViewer { Content = canvas, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            HostedChild = scroller;
            Items.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (DiagramItem item in e.OldItems)
                        canvas.Children.Remove(item);
                if (e.NewItems != null)
                    foreach (DiagramItem item in e.NewItems)
                        if (!(item is DiagramConnector) && item.Parent == null)
                            canvas.Children.Add(item);
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                    canvas.Children.Clear();
                canvas.InvalidateMeasure();
                canvas.InvalidateVisual();
            };
        }

        public ObservableCollection<DiagramItem> Items { get; } = new ObservableCollection<DiagramItem>();

        public Alignment TreeLayoutAlignment { get; set; } = Alignment.Center;

        public double ZoomFactor
        {
            get => zoom.ScaleX;
            set
            {
                zoom.ScaleX = value;
                zoom.ScaleY = value;
            }
        }

        /// <summary>
        /// Places the shapes in layers: roots (shapes no connector ends at) on top, each shape one layer under
        /// the first shape that connects to it; the shapes of a layer side by side, aligned by TreeLayoutAlignment.
        /// </summary>
        public void ApplyTreeLayout(IEnumerable<DiagramShape> roots = null)
        {
            var shapes = Items.OfType<DiagramShape>().ToList();
            var connectors = Items.OfType<DiagramConnector>().ToList();
            var children = shapes.ToDictionary(s => s, s => connectors.Where(c => c.BeginItem == s).Select(c => c.EndItem).OfType<DiagramShape>().Distinct().ToList());
            var rootList = roots?.ToList() ?? shapes.Where(s => !connectors.Any(c => c.EndItem == s)).ToList();
            if (rootList.Count == 0 && shapes.Count > 0)
                rootList.Add(shapes[0]);
            var layers = new List<List<DiagramShape>>();
            var placed = new HashSet<DiagramShape>();
            var current = rootList.Where(placed.Add).ToList();
            while (current.Count > 0)
            {
                layers.Add(current);
                current = current.SelectMany(s => children[s]).Where(placed.Add).ToList();
            }
            var rest = shapes.Where(s => !placed.Contains(s)).ToList();
            if (rest.Count > 0)
                layers.Add(rest);
            const double gapX = 40, gapY = 60;
            double widest = layers.Count == 0 ? 0 : layers.Max(l => l.Sum(s => s.Width + gapX));
            double y = 20;
            foreach (var layer in layers)
            {
                double width = layer.Sum(s => s.Width + gapX);
                double x = 20 + (TreeLayoutAlignment == Alignment.Center ? (widest - width) / 2 : TreeLayoutAlignment == Alignment.Far ? widest - width : 0);
                foreach (var shape in layer)
                {
                    shape.Position = new Point(x, y);
                    x += shape.Width + gapX;
                }
                y += layer.Max(s => s.Height) + gapY;
            }
            canvas.InvalidateMeasure();
            canvas.InvalidateVisual();
        }

        /// <summary>Zooms so that all shapes fit the visible area.</summary>
        public void FitToPage()
        {
            canvas.UpdateLayout();
            var extent = canvas.Extent();
            double width = scroller.ViewportWidth > 0 ? scroller.ViewportWidth : ActualWidth;
            double height = scroller.ViewportHeight > 0 ? scroller.ViewportHeight : ActualHeight;
            if (extent.Width <= 0 || extent.Height <= 0 || width <= 0 || height <= 0)
                return;
            ZoomFactor = Math.Min(1, Math.Min(width / extent.Width, height / extent.Height));
        }

        private sealed class DiagramCanvas : Panel
        {
            private readonly DiagramControl owner;

            public DiagramCanvas(DiagramControl owner)
            {
                this.owner = owner;
            }

            public Size Extent()
            {
                double width = 0, height = 0;
                foreach (DiagramItem item in InternalChildren)
                {
                    width = Math.Max(width, item.Position.X + item.Width + 20);
                    height = Math.Max(height, item.Position.Y + item.Height + 20);
                }
                return new Size(width, height);
            }

            protected override Size MeasureOverride(Size availableSize)
            {
                foreach (UIElement child in InternalChildren)
                    child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                return Extent();
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                foreach (DiagramItem item in InternalChildren)
                    item.Arrange(new Rect(item.Position, new Size(item.Width, item.Height)));
                return finalSize;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);
                foreach (var connector in owner.Items.OfType<DiagramConnector>())
                {
                    if (!(connector.BeginItem is DiagramItem begin) || !(connector.EndItem is DiagramItem end))
                        continue;
                    var pen = new Pen(connector.Stroke ?? Brushes.DimGray, connector.StrokeThickness);
                    // A line always runs from the bottom center of the begin item to the top
                    // center of the end item, whatever their places. The real control routes
                    // connectors between the shapes' connection points.
                    var from = new Point(begin.Position.X + begin.Width / 2, begin.Position.Y + begin.Height);
                    var to = new Point(end.Position.X + end.Width / 2, end.Position.Y);
                    drawingContext.DrawLine(pen, from, to);
                    DrawArrowHead(drawingContext, pen, from, to);
                }
            }

            private static void DrawArrowHead(DrawingContext drawingContext, Pen pen, Point from, Point to)
            {
                var direction = to - from;
                if (direction.Length < 1)
                    return;
                direction.Normalize();
                var side = new Vector(-direction.Y, direction.X);
                drawingContext.DrawLine(pen, to, to - direction * 8 + side * 4);
                drawingContext.DrawLine(pen, to, to - direction * 8 - side * 4);
            }
        }
    }
}
