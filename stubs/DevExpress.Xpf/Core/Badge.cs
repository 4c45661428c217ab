// Stands in for DevExpress.Xpf.Core.Badge (DevExpress 21.2): a small content bubble shown over the top-right corner
// of the element it is attached to (Badge.Badge), drawn in the element's adorner layer.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public class Badge : ContentControl
    {
        public static readonly DependencyProperty BadgeProperty = DependencyProperty.RegisterAttached(
            "Badge", typeof(Badge), typeof(Badge), new PropertyMetadata(null, OnBadgeChanged));

        public Badge()
        {
            Background = Brushes.Red;
            Foreground = Brushes.White;
            FontSize = 10;
            Padding = new Thickness(4, 0, 4, 0);
            HorizontalContentAlignment = HorizontalAlignment.Center;
        }

        public static Badge GetBadge(DependencyObject element) => (Badge)element.GetValue(BadgeProperty);

        public static void SetBadge(DependencyObject element, Badge value) => element.SetValue(BadgeProperty, value);

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRoundedRectangle(Background, null, new Rect(RenderSize), RenderSize.Height / 2, RenderSize.Height / 2);
        }

        private static void OnBadgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is UIElement target) || !(e.NewValue is Badge badge))
                return;
            void Attach()
            {
                var layer = AdornerLayer.GetAdornerLayer(target);
                layer?.Add(new BadgeAdorner(target, badge));
            }
            if (target is FrameworkElement element && !element.IsLoaded)
                element.Loaded += (s, args) => Attach();
            else
                Attach();
        }

        private sealed class BadgeAdorner : Adorner
        {
            private readonly Badge badge;

            public BadgeAdorner(UIElement adorned, Badge badge) : base(adorned)
            {
                this.badge = badge;
                AddVisualChild(badge);
                IsHitTestVisible = false;
            }

            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index) => badge;

            protected override Size MeasureOverride(Size constraint)
            {
                badge.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                var size = badge.DesiredSize;
                badge.Arrange(new Rect(new Point(finalSize.Width - size.Width / 2, -size.Height / 2), size));
                return finalSize;
            }
        }
    }
}
