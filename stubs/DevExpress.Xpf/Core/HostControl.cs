// Part of the DevExpress 21.2 stand-in: a Control that shows one WPF element as its only visual child, so a
// stand-in control can be built on the nearest WPF control while keeping its own API.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public abstract class HostControl : Control
    {
        private UIElement hostedChild;

        protected HostControl()
        {
            // The hosted element takes the focus, not the host.
            Focusable = false;
            IsTabStop = false;
        }

        protected UIElement HostedChild
        {
            get => hostedChild;
            set
            {
                if (hostedChild == value)
                    return;
                if (hostedChild != null)
                {
                    RemoveVisualChild(hostedChild);
                    RemoveLogicalChild(hostedChild);
                }
                hostedChild = value;
                if (hostedChild != null)
                {
                    AddLogicalChild(hostedChild);
                    AddVisualChild(hostedChild);
                }
                InvalidateMeasure();
            }
        }

        protected override int VisualChildrenCount => hostedChild == null ? 0 : 1;

        protected override Visual GetVisualChild(int index) => hostedChild;

        protected override System.Collections.IEnumerator LogicalChildren =>
            hostedChild == null ? base.LogicalChildren : new[] { hostedChild }.GetEnumerator();

        protected override Size MeasureOverride(Size constraint)
        {
            if (hostedChild == null)
                return new Size();
            hostedChild.Measure(constraint);
            return hostedChild.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            hostedChild?.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
