// Stands in for DevExpress.Xpf.Docking (DevExpress 21.2): a DockLayoutManager whose LayoutGroups place LayoutPanels
// side by side (with splitters); a panel shows its Caption as a header and can be closed or auto-hidden.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.Docking
{
    public abstract class BaseLayoutItem : HostControl
    {
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(
            nameof(ItemWidth), typeof(GridLength), typeof(BaseLayoutItem), new PropertyMetadata(new GridLength(1, GridUnitType.Star), (d, e) => ((BaseLayoutItem)d).OwnerGroup?.Arrange()));

        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
            nameof(ItemHeight), typeof(GridLength), typeof(BaseLayoutItem), new PropertyMetadata(new GridLength(1, GridUnitType.Star), (d, e) => ((BaseLayoutItem)d).OwnerGroup?.Arrange()));

        public GridLength ItemWidth
        {
            get => (GridLength)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }

        public GridLength ItemHeight
        {
            get => (GridLength)GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }

        /// <summary>
        /// Caption is a plain property here, copied into the header once when the panel loads, so
        /// later changes are not shown and it cannot be a binding target; in DevExpress Caption is
        /// a dependency property and the header follows it.
        /// </summary>
        public object Caption { get; set; }

        internal LayoutGroup OwnerGroup { get; set; }
    }

    [ContentProperty("Content")]
    public class LayoutPanel : BaseLayoutItem
    {
        private readonly ContentControl body = new ContentControl { Focusable = false, HorizontalContentAlignment = HorizontalAlignment.Stretch, VerticalContentAlignment = VerticalAlignment.Stretch };
        private readonly TextBlock header = new TextBlock { Margin = new Thickness(4, 2, 4, 2), FontWeight = FontWeights.SemiBold };
        private bool closed;
        private bool autoHidden;

        public LayoutPanel()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            panel.Children.Add(body);
            HostedChild = panel;
            Loaded += (s, e) => header.Text = System.Convert.ToString(Caption);
        }

        public object Content
        {
            get => body.Content;
            set => body.Content = value;
        }

        public bool ShowCaption
        {
            get => header.Visibility == Visibility.Visible;
            set => header.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// AllowClose is ignored here, because the header has no close button; a DevExpress panel
        /// shows one when this is true.
        /// </summary>
        public bool AllowClose { get; set; } = true;

        /// <summary>A closed panel is not shown.</summary>
        public bool Closed
        {
            get => closed;
            set
            {
                closed = value;
                UpdateShown();
            }
        }

        /// <summary>An auto-hidden panel folds away to the side.</summary>
        public bool AutoHidden
        {
            get => autoHidden;
            // Setting AutoHidden here only collapses the panel within its group and leaves nothing
            // at the edge to bring it back, while DevExpress moves the panel to a tab at the side
            // of the layout.
            set
            {
                autoHidden = value;
                UpdateShown();
            }
        }

        private void UpdateShown()
        {
            Visibility = closed || autoHidden ? Visibility.Collapsed : Visibility.Visible;
            OwnerGroup?.Arrange();
        }
    }

    [ContentProperty("Items")]
    public class LayoutGroup : BaseLayoutItem
    {
        private readonly System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();

        public LayoutGroup()
        {
            HostedChild = grid;
            Items.CollectionChanged += (s, e) => Arrange();
        }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        public System.Collections.ObjectModel.ObservableCollection<BaseLayoutItem> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<BaseLayoutItem>();

        /// <summary>Puts the shown items in grid cells along the orientation, with splitters between them.</summary>
        internal void Arrange()
        {
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            int index = 0;
            foreach (var item in Items)
            {
                item.OwnerGroup = this;
                bool shown = item.Visibility == Visibility.Visible;
                if (index > 0 && shown)
                {
                    var splitter = new GridSplitter { ResizeBehavior = GridResizeBehavior.PreviousAndNext, HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
                    AddCell(splitter, new GridLength(4), index++);
                }
                var size = Orientation == Orientation.Horizontal ? item.ItemWidth : item.ItemHeight;
                AddCell(item, shown ? size : new GridLength(0), index++);
            }
        }

        private void AddCell(UIElement element, GridLength size, int index)
        {
            if (Orientation == Orientation.Horizontal)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
                System.Windows.Controls.Grid.SetColumn(element, index);
            }
            else
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = size });
                System.Windows.Controls.Grid.SetRow(element, index);
            }
            grid.Children.Add(element);
        }
    }

    [ContentProperty("LayoutRoot")]
    public class DockLayoutManager : HostControl
    {
        private LayoutGroup layoutRoot;

        public LayoutGroup LayoutRoot
        {
            get => layoutRoot;
            set
            {
                layoutRoot = value;
                HostedChild = value;
            }
        }
    }
}
