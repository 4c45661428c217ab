// Stands in for DevExpress.Xpf.Bars (DevExpress 21.2): bar items (button, static, edit, sub-menu items and
// separators) shown by ToolBarControl/StatusBarControl as WPF buttons, labels and menus, or as context-menu items.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
    public enum BarItemAlignment
    {
        Default,
        Near,
        Far
    }

    public enum BarItemDisplayMode
    {
        Default,
        Content,
        ContentAndGlyph
    }

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(BarItem item, object source) : base(null, source)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A list of bar items and separators (menus and toolbars hold these).</summary>
    public class BarItemCollection : ObservableCollection<object>
    {
    }

    public abstract class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            nameof(Content), typeof(object), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register(
            nameof(Glyph), typeof(ImageSource), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            nameof(IsVisible), typeof(bool), typeof(BarItem), new PropertyMetadata(true));

        public static readonly DependencyProperty AlignmentProperty = DependencyProperty.Register(
            nameof(Alignment), typeof(BarItemAlignment), typeof(BarItem), new PropertyMetadata(BarItemAlignment.Default));

        public static readonly DependencyProperty BarItemDisplayModeProperty = DependencyProperty.Register(
            nameof(BarItemDisplayMode), typeof(BarItemDisplayMode), typeof(BarItem), new PropertyMetadata(BarItemDisplayMode.Default));

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public ImageSource Glyph
        {
            get => (ImageSource)GetValue(GlyphProperty);
            set => SetValue(GlyphProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public BarItemAlignment Alignment
        {
            get => (BarItemAlignment)GetValue(AlignmentProperty);
            set => SetValue(AlignmentProperty, value);
        }

        /// <summary>
        /// BarItemDisplayMode is never read here, so items always show both glyph and content. In
        /// DevExpress, Content mode hides the glyph.
        /// </summary>
        public BarItemDisplayMode BarItemDisplayMode
        {
            get => (BarItemDisplayMode)GetValue(BarItemDisplayModeProperty);
            set => SetValue(BarItemDisplayModeProperty, value);
        }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemDoubleClick;

        internal void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this, this));

        internal void PerformDoubleClick() => ItemDoubleClick?.Invoke(this, new ItemClickEventArgs(this, this));

        /// <summary>A WPF element that shows this item on a bar.</summary>
        internal virtual FrameworkElement CreateBarElement()
        {
            var button = new Button { Padding = new Thickness(4, 1, 4, 1), Margin = new Thickness(1) };
            BindCommon(button);
            button.Content = BuildContent();
            button.Click += (s, e) => PerformClick();
            return button;
        }

        /// <summary>A menu item that shows this item in a context menu.</summary>
        internal virtual Control CreateMenuItem()
        {
            var menuItem = new MenuItem();
            BindCommon(menuItem);
            menuItem.SetBinding(HeaderedItemsControl.HeaderProperty, new Binding(nameof(Content)) { Source = this });
            if (Glyph != null)
                menuItem.Icon = new Image { Source = Glyph, Width = 16, Height = 16 };
            menuItem.Click += (s, e) => PerformClick();
            return menuItem;
        }

        protected void BindCommon(FrameworkElement element)
        {
            element.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(IsVisible)) { Source = this, Converter = new BooleanToVisibilityConverter() });
            element.SetBinding(UIElement.IsEnabledProperty, new Binding(nameof(IsEnabled)) { Source = this });
            element.SetBinding(FrameworkElement.ToolTipProperty, new Binding(nameof(ToolTip)) { Source = this });
            // Alignment is read once, when the element is built. Unlike DevExpress, a later change
            // does not move the item.
            if (Alignment == BarItemAlignment.Far)
                DockPanel.SetDock(element, Dock.Right);
        }

        protected FrameworkElement BuildContent()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            var image = new Image { MaxWidth = 16, MaxHeight = 16, Margin = new Thickness(0, 0, 3, 0) };
            image.SetBinding(Image.SourceProperty, new Binding(nameof(Glyph)) { Source = this });
            panel.Children.Add(image);
            var content = new ContentPresenter();
            content.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Content)) { Source = this });
            panel.Children.Add(content);
            return panel;
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarStaticItem : BarItem
    {
        internal override FrameworkElement CreateBarElement()
        {
            var label = new ContentControl { Margin = new Thickness(4, 1, 4, 1), VerticalAlignment = VerticalAlignment.Center };
            BindCommon(label);
            label.Content = BuildContent();
            return label;
        }
    }

    /// <summary>An item showing a value (Content/EditValue); double-clicking it raises ItemDoubleClick.</summary>
    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(BarEditItem), new PropertyMetadata(null));

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        internal override FrameworkElement CreateBarElement()
        {
            var label = new ContentControl { Margin = new Thickness(4, 1, 4, 1), VerticalAlignment = VerticalAlignment.Center };
            BindCommon(label);
            var panel = (StackPanel)BuildContent();
            // EditValue is only displayed here. DevExpress hosts an editor from EditSettings that
            // lets the user change the value.
            var value = new ContentPresenter { Margin = new Thickness(3, 0, 0, 0) };
            value.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(EditValue)) { Source = this });
            panel.Children.Add(value);
            label.Content = panel;
            label.MouseDoubleClick += (s, e) => PerformDoubleClick();
            return label;
        }
    }

    [ContentProperty("Items")]
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            Items.CollectionChanged += (s, e) => BarItemHost.AdoptItems(this, e);
        }

        public BarItemCollection Items { get; } = new BarItemCollection();

        protected override IEnumerator LogicalChildren => Items.GetEnumerator();

        internal override FrameworkElement CreateBarElement()
        {
            var menu = new Menu { Background = Brushes.Transparent, VerticalAlignment = VerticalAlignment.Center };
            BindCommon(menu);
            menu.Items.Add(CreateMenuItem());
            return menu;
        }

        internal override Control CreateMenuItem()
        {
            var menuItem = (MenuItem)base.CreateMenuItem();
            // Items are copied when the menu is built, so items added later do not appear in it,
            // unlike DevExpress.
            foreach (var item in Items)
                menuItem.Items.Add(BarItemHost.CreateMenuItem(item));
            return menuItem;
        }

        internal void AddChild(object item) => AddLogicalChild(item);

        internal void RemoveChild(object item) => RemoveLogicalChild(item);
    }

    /// <summary>A separator between bar or menu items.</summary>
    public class BarItemLinkSeparator : FrameworkContentElement
    {
    }

    public class BarItemSeparator : BarItemLinkSeparator
    {
    }

    internal static class BarItemHost
    {
        public static object CreateMenuItem(object item)
        {
            if (item is BarItem barItem)
                return barItem.CreateMenuItem();
            return new Separator();
        }

        public static FrameworkElement CreateBarElement(object item)
        {
            if (item is BarItem barItem)
                return barItem.CreateBarElement();
            if (item is BarItemLinkSeparator)
                return new Separator { Margin = new Thickness(2, 0, 2, 0) };
            return item as FrameworkElement ?? new ContentControl { Content = item };
        }

        public static void AdoptItems(BarSubItem owner, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                    owner.RemoveChild(item);
            if (e.NewItems != null)
                foreach (var item in e.NewItems)
                    owner.AddChild(item);
        }

        /// <summary>A context menu built from the items (null when there are none).</summary>
        public static ContextMenu CreateContextMenu(IEnumerable items)
        {
            var menu = new ContextMenu();
            foreach (var item in items)
                menu.Items.Add(CreateMenuItem(item));
            return menu.Items.Count == 0 ? null : menu;
        }
    }

    /// <summary>The bar controls: they show their bar items as WPF elements in a row.</summary>
    [ContentProperty("Items")]
    public abstract class BarContainerControlBase : ItemsControl
    {
        protected override bool IsItemItsOwnContainerOverride(object item) => false;

        protected override DependencyObject GetContainerForItemOverride() => new ContentPresenter();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var presenter = (ContentPresenter)element;
            var shown = BarItemHost.CreateBarElement(item);
            presenter.Content = shown;
            if (item is BarItem barItem && barItem.Alignment == BarItemAlignment.Far)
                DockPanel.SetDock(presenter, Dock.Right);
            presenter.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(Visibility)) { Source = shown });
        }
    }

    public class ToolBarControl : BarContainerControlBase
    {
        public ToolBarControl()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        }

        /// <summary>
        /// Neither flag is read here. In DevExpress they show the drag widget and the customization
        /// menu.
        /// </summary>
        public bool ShowDragWidget { get; set; } = true;
        public bool AllowCustomizationMenu { get; set; } = true;
    }

    public class StatusBarControl : BarContainerControlBase
    {
        public StatusBarControl()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.SetValue(DockPanel.LastChildFillProperty, false);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }
}
