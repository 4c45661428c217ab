// Stands in for DevExpress.Xpf.LayoutControl (DevExpress 21.2): LayoutControl and LayoutGroup arrange their children
// in a row or a column (shown plainly, as a GroupBox, or as tabs), and LayoutItem shows a label beside or above
// its content, the labels of one group sharing a width.
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.LayoutControl
{
    public enum LayoutGroupView
    {
        Group,
        GroupBox,
        Tabs
    }

    public enum LayoutItemLabelPosition
    {
        Left,
        Top
    }

    [ContentProperty("Children")]
    public class LayoutGroup : HostControl
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            nameof(Orientation), typeof(Orientation), typeof(LayoutGroup), new PropertyMetadata(Orientation.Horizontal, (d, e) => ((LayoutGroup)d).panel.Orientation = (Orientation)e.NewValue));

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            nameof(View), typeof(LayoutGroupView), typeof(LayoutGroup), new PropertyMetadata(LayoutGroupView.Group, (d, e) => ((LayoutGroup)d).BuildRoot()));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(LayoutGroup), new PropertyMetadata(null, (d, e) => ((LayoutGroup)d).BuildRoot()));

        private readonly LinearPanel panel;
        private TabControl tabStrip;

        public LayoutGroup()
        {
            panel = new LinearPanel { Orientation = Orientation };
            panel.ChildrenChanged += () => { if (View == LayoutGroupView.Tabs) BuildTabs(); };
            System.Windows.Controls.Grid.SetIsSharedSizeScope(this, true);
            BuildRoot();
        }

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public LayoutGroupView View
        {
            get => (LayoutGroupView)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        /// <summary>
        /// The value is stored but never read in this stub, so no collapse button appears, unlike
        /// DevExpress, which lets the user collapse such a group.
        /// </summary>
        public bool IsCollapsible { get; set; }

        public UIElementCollection Children => panel.Children;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == PaddingProperty && HostedChild is FrameworkElement root)
                root.Margin = Padding;
        }

        private void BuildRoot()
        {
            if (panel == null)
                return;
            DetachPanel();
            FrameworkElement root;
            switch (View)
            {
                case LayoutGroupView.GroupBox:
                    root = new GroupBox { Header = Header, Content = panel, Margin = new Thickness(2) };
                    break;
                case LayoutGroupView.Tabs:
                    tabStrip = new TabControl();
                    tabStrip.SelectionChanged += (s, e) => panel.ShownIndex = Math.Max(0, tabStrip.SelectedIndex);
                    DockPanel.SetDock(tabStrip, Dock.Top);
                    var dock = new DockPanel();
                    dock.Children.Add(tabStrip);
                    dock.Children.Add(panel);
                    root = dock;
                    BuildTabs();
                    break;
                default:
                    panel.ShownIndex = -1;
                    root = panel;
                    break;
            }
            root.Margin = Padding;
            HostedChild = root;
        }

        private void DetachPanel()
        {
            if (panel.Parent is GroupBox box)
                box.Content = null;
            else if (panel.Parent is Panel parent)
                parent.Children.Remove(panel);
            else if (panel.Parent == this)
                HostedChild = null;
            tabStrip = null;
        }

        /// <summary>One tab per child, headed by the child group's Header; the panel shows the selected one.</summary>
        private void BuildTabs()
        {
            if (tabStrip == null)
                return;
            int selected = Math.Max(0, tabStrip.SelectedIndex);
            tabStrip.Items.Clear();
            foreach (UIElement child in panel.Children)
                tabStrip.Items.Add(new TabItem { Header = (child as LayoutGroup)?.Header ?? (child as LayoutItem)?.Label ?? "" });
            if (tabStrip.Items.Count > 0)
                tabStrip.SelectedIndex = Math.Min(selected, tabStrip.Items.Count - 1);
            panel.ShownIndex = Math.Max(0, tabStrip.SelectedIndex);
        }
    }

    public class LayoutControl : LayoutGroup
    {
        public static readonly DependencyProperty ScrollBarsProperty = DependencyProperty.Register(
            nameof(ScrollBars), typeof(ScrollBars), typeof(LayoutControl), new PropertyMetadata(ScrollBars.None));

        public LayoutControl()
        {
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// The value is stored but never read in this stub, so the control never scrolls, unlike
        /// DevExpress, which shows scroll bars as this property asks when the content does not fit.
        /// </summary>
        public ScrollBars ScrollBars
        {
            get => (ScrollBars)GetValue(ScrollBarsProperty);
            set => SetValue(ScrollBarsProperty, value);
        }
    }

    [Flags]
    public enum ScrollBars
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        Auto = 3
    }

    /// <summary>A label and its content.</summary>
    public class LayoutItem : ContentControl
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            nameof(Label), typeof(object), typeof(LayoutItem), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelPositionProperty = DependencyProperty.Register(
            nameof(LabelPosition), typeof(LayoutItemLabelPosition), typeof(LayoutItem), new PropertyMetadata(LayoutItemLabelPosition.Left, (d, e) => ((LayoutItem)d).BuildTemplate()));

        public LayoutItem()
        {
            Focusable = false;
            IsTabStop = false;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            VerticalContentAlignment = VerticalAlignment.Stretch;
            BuildTemplate();
        }

        public object Label
        {
            get => GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public LayoutItemLabelPosition LabelPosition
        {
            get => (LayoutItemLabelPosition)GetValue(LabelPositionProperty);
            set => SetValue(LabelPositionProperty, value);
        }

        private void BuildTemplate()
        {
            var grid = new FrameworkElementFactory(typeof(System.Windows.Controls.Grid));
            var label = new FrameworkElementFactory(typeof(ContentPresenter));
            label.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(LabelProperty));
            label.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            label.SetValue(MarginProperty, new Thickness(0, 0, 6, LabelPosition == LayoutItemLabelPosition.Top ? 2 : 0));
            label.SetValue(ContentPresenter.RecognizesAccessKeyProperty, false);
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ContentProperty));
            content.SetValue(ContentPresenter.ContentTemplateProperty, new TemplateBindingExtension(ContentTemplateProperty));
            content.SetValue(HorizontalAlignmentProperty, new TemplateBindingExtension(HorizontalContentAlignmentProperty));
            content.SetValue(VerticalAlignmentProperty, new TemplateBindingExtension(VerticalContentAlignmentProperty));
            if (LabelPosition == LayoutItemLabelPosition.Top)
            {
                grid.AppendChild(Definition(typeof(RowDefinition), RowDefinition.HeightProperty, GridLength.Auto));
                grid.AppendChild(Definition(typeof(RowDefinition), RowDefinition.HeightProperty, new GridLength(1, GridUnitType.Star)));
                content.SetValue(System.Windows.Controls.Grid.RowProperty, 1);
            }
            else
            {
                var labelColumn = Definition(typeof(ColumnDefinition), ColumnDefinition.WidthProperty, GridLength.Auto);
                labelColumn.SetValue(DefinitionBase.SharedSizeGroupProperty, "LayoutItemLabel");
                grid.AppendChild(labelColumn);
                grid.AppendChild(Definition(typeof(ColumnDefinition), ColumnDefinition.WidthProperty, new GridLength(1, GridUnitType.Star)));
                content.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);
            }
            grid.AppendChild(label);
            grid.AppendChild(content);
            Template = new ControlTemplate(typeof(LayoutItem)) { VisualTree = grid };
        }

        private static FrameworkElementFactory Definition(Type type, DependencyProperty size, GridLength length)
        {
            var definition = new FrameworkElementFactory(type);
            definition.SetValue(size, length);
            return definition;
        }
    }

    /// <summary>
    /// Places children in a row or column: each child gets its desired size, and the space left goes to the
    /// children that stretch along the line (in a row: all that stretch; in a column: those set to Stretch).
    /// With ShownIndex set, only that child is shown (tabs).
    /// </summary>
    internal sealed class LinearPanel : Panel
    {
        private int shownIndex = -1;

        public Orientation Orientation { get; set; } = Orientation.Vertical;

        public int ShownIndex
        {
            get => shownIndex;
            set
            {
                shownIndex = value;
                InvalidateMeasure();
            }
        }

        public event Action ChildrenChanged;

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            ChildrenChanged?.Invoke();
        }

        private bool Horizontal => Orientation == Orientation.Horizontal;

        private bool IsShown(int index) => shownIndex < 0 || index == shownIndex;

        private bool Stretches(UIElement child)
        {
            if (!(child is FrameworkElement element) || child.Visibility == Visibility.Collapsed)
                return false;
            if (Horizontal)
                return element.HorizontalAlignment == HorizontalAlignment.Stretch && double.IsNaN(element.Width);
            var source = DependencyPropertyHelper.GetValueSource(element, VerticalAlignmentProperty).BaseValueSource;
            return element.VerticalAlignment == VerticalAlignment.Stretch && double.IsNaN(element.Height)
                && (source == BaseValueSource.Local || source == BaseValueSource.Style || source == BaseValueSource.ImplicitStyleReference);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double along = 0, across = 0;
            var children = InternalChildren.Cast<UIElement>().ToList();
            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i];
                if (!IsShown(i))
                {
                    child.Measure(new Size(0, 0));
                    continue;
                }
                child.Measure(Horizontal ? new Size(double.PositiveInfinity, availableSize.Height) : new Size(availableSize.Width, double.PositiveInfinity));
                along += Horizontal ? child.DesiredSize.Width : child.DesiredSize.Height;
                across = Math.Max(across, Horizontal ? child.DesiredSize.Height : child.DesiredSize.Width);
            }
            // Measure again within the space there is, so stretching children can wrap or scroll.
            double available = Horizontal ? availableSize.Width : availableSize.Height;
            if (!double.IsInfinity(available) && along > available)
                foreach (var child in children.Where((c, i) => IsShown(i) && Stretches(c)))
                    child.Measure(availableSize);
            return Horizontal ? new Size(Math.Min(along, availableSize.Width), across) : new Size(across, Math.Min(along, availableSize.Height));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var children = InternalChildren.Cast<UIElement>().ToList();
            var shown = children.Where((c, i) => IsShown(i)).ToList();
            double total = Horizontal ? finalSize.Width : finalSize.Height;
            double fixedSize = shown.Where(c => !Stretches(c)).Sum(c => Horizontal ? c.DesiredSize.Width : c.DesiredSize.Height);
            var stretching = shown.Where(Stretches).ToList();
            double stretchDesired = stretching.Sum(c => Horizontal ? c.DesiredSize.Width : c.DesiredSize.Height);
            double share = stretching.Count == 0 ? 0 : Math.Max(0, total - fixedSize) / stretching.Count;
            bool shrink = total - fixedSize < stretchDesired && !Horizontal;
            double offset = 0;
            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i];
                if (!IsShown(i))
                {
                    child.Arrange(new Rect(0, 0, 0, 0));
                    continue;
                }
                double size = Horizontal ? child.DesiredSize.Width : child.DesiredSize.Height;
                if (Stretches(child))
                    size = shrink ? Math.Max(0, (total - fixedSize) * (stretchDesired == 0 ? 1.0 / stretching.Count : size / stretchDesired)) : Math.Max(size, share);
                child.Arrange(Horizontal ? new Rect(offset, 0, size, finalSize.Height) : new Rect(0, offset, finalSize.Width, size));
                offset += size;
            }
            return finalSize;
        }
    }
}
